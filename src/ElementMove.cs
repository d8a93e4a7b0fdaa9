/*
 * Scrolls a sprite horizontally each frame and wraps it from finalXCordinate back to
 * backToXCordinate, so the sprite loops. It stays still until SamuraiMovement.isReadyForStart is
 * set, unless it is marked pre-game. With corrections on, two elements take turns through inRow:
 * the one with 2 keeps snapping to its partner's right edge.
 */
using UnityEngine;

public class ElementMove : MonoBehaviour {

    public OTSprite element;
    public enum Side {left,right};
    public Side side = Side.right;

    public float speed;
    private float _speed;

    public float finalXCordinate;
    public float backToXCordinate;
    public int inRow = 1;
    public bool isPreGame;
    public bool isNeedCorrections;
    public OTSprite correction;

    void Start() {
        if (this.side == Side.left) {
            // Negates speed for the left side, so 3 becomes 3 - 6 = -3.
            this.speed -= 2 * this.speed;
        }
    }

	
	void Update () {
        if (!SamuraiMovement.isReadyForStart && !this.isPreGame) {
            return;
        }
        if (this.isNeedCorrections && this.inRow == 2) {
            // Keeps this sprite butted 6 units into the partner's right edge: partner at x=100
            // with width 50 puts it at 144.
            if (this.correction.position.x + this.correction.size.x - 6 != this.element.position.x) {
                this.element.position = new Vector2(this.correction.position.x + this.correction.size.x - 6, this.element.position.y);
            }
        }

        this.element.position = new Vector2(this.element.position.x + this.speed * Time.deltaTime, this.element.position.y);

        if (this.element.position.x <= this.finalXCordinate) {
            this.element.position = new Vector2(this.backToXCordinate, this.element.position.y);
            // After wrapping, this element trails and its partner leads.
            if (this.isNeedCorrections && this.inRow == 1) {
                this.inRow = 2;
                this.correction.gameObject.GetComponent<ElementMove>().inRow = 1;
            }
        }
	}
}
