/*
 * Moves a pot along x once SamuraiMovement.isReadyForStart is true, with the speed negated for the
 * left side, and destroys it at or left of finalXCordinate. When it enters a collider marked as
 * floor while the samurai's shield is off, it applies its no-jump or no-attack effect to the
 * samurai.
 */
using UnityEngine;

public class Pot : MonoBehaviour
{
	public enum Side
	{
		left,
		right}
	;

	public enum TypeOfPot
	{
		noJump,
		noAttack}
	;

	public TypeOfPot type;
	public OTSprite element;
	public float speed;
	private float _speed;
	public float finalXCordinate;
	public SamuraiMovement samurai;
	public Side side = Side.right;

	// Use this for initialization
	void Start ()
	{
		element.onEnter = collisionTop;
		if (side == Side.left)
			speed -= 2 * speed;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!SamuraiMovement.isReadyForStart)
			return; 

		element.position = new Vector2 (element.position.x + speed * Time.deltaTime, element.position.y);
		if (element.position.x <= finalXCordinate) {
			Destroy (gameObject);
		}
	}

	public void collisionTop (OTObject obj)
	{
		// Needs both an AdditionCollisionType component on the collided object and a type of
		// floor.
		if (!samurai.shieldActive && obj.collisionObject.gameObject.GetComponent<AdditionCollisionType> () && obj.collisionObject.gameObject.GetComponent<AdditionCollisionType> ().type == AdditionCollisionType.CollisonsType.floor) {
		
			if (type == TypeOfPot.noJump)
				samurai.potNoJump ();
			else
				samurai.potNoAttack ();
		}

	}
}
