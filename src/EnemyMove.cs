/*
 * Moves an enemy sprite sideways once the samurai is ready, and destroys it when it reaches
 * finalXCordinate. Collisions come through the sprite's onCollision delegate, which Start sets.
 * Touching the samurai body deals damage and plays the strike frameset. Being touched by an active
 * SamuraiHit plays the die frameset and adds score. Either outcome clears the delegate, so at most
 * one of them happens. setZmajDie spawns a self-removing fire-strike animation where the enemy
 * stood, then destroys the enemy.
 */
using UnityEngine;

public class EnemyMove : MonoBehaviour {

    public OTSprite element;
    public enum Side {left,right};
    public Side side = Side.right;

    public float speed;
    private float _speed;

    public float damage = 20;
    public float finalXCordinate;
    public bool isKiller = true;

    public SamuraiMovement samurai;
    public string animatioStrike;
    public string animationDie;

    public bool isNeutral;
    public string header = "Neprijatelj";

    public EnemyRespawn gameManager;

    public bool isNeedAnimationsMove;
    public float moveAnimationsCoefficient;
    public float moveAnimationsCoefficientDie;

    public OTAnimatingSprite zmajFireStrike;
    public bool isReadyForStart;

    public bool isNeedCorections;
    public OTSprite correct;

    public bool isDie;
    public bool enemyOnBuilding;
    private bool isAttack;
    public bool haveSword;
    public float v2ForSword;

    void Start() {
        // Both objects are looked up by name. If either is missing, GameObject.Find returns null
        // and GetComponent throws here.
        this.gameManager = GameObject.Find("GameManager").GetComponent<EnemyRespawn>();
        this.samurai = GameObject.Find("SamuraiHero").GetComponent<SamuraiMovement>();      
        this.element.onCollision = collision;
        if (this.side == Side.left) {
            // Same sign flip as speed = -speed: 4 becomes -4.
            this.speed -= 2 * this.speed;
        }
    }
	
	void Update () {
        if (!SamuraiMovement.isReadyForStart) {
            return;
        }

        this.element.position = new Vector2(this.element.position.x + this.speed * Time.deltaTime, this.element.position.y);

        // Triggers on reaching or passing finalXCordinate from above, and removes the whole enemy
        // object.
        if (this.element.position.x <= this.finalXCordinate) {
            Destroy(this.gameObject);
        }
	}
    
    public virtual void collision(OTObject obj) {
        // The body check comes first and returns. A contact with the samurai body therefore never
        // also counts as a kill in the same call.
        if (obj.collisionObject.gameObject.GetComponent<AdditionCollisionType>() && obj.collisionObject.gameObject.GetComponent<AdditionCollisionType>().type == AdditionCollisionType.CollisonsType.samurai) {
            this.samurai.setSamuraiHit(this.damage);
            this.element.GetComponent<OTAnimatingSprite>().animationFrameset = this.animatioStrike;
            this.element.GetComponent<OTAnimatingSprite>().PlayOnce();
            this.element.position = new Vector2(this.element.position.x - this.moveAnimationsCoefficient, this.element.position.y);
            // Only a matching collision clears the handler; contacts with other objects leave it
            // active.
            this.element.onCollision = null;
            return;
        }
        // The component must exist and its isHitActive must be true; inactive hits are ignored.
        if (obj.collisionObject.gameObject.GetComponent<SamuraiHit>() && obj.collisionObject.gameObject.GetComponent<SamuraiHit>().isHitActive) {
            this.isDie = true;
            this.element.GetComponent<OTAnimatingSprite>().animationFrameset = this.animationDie;
            this.element.position = new Vector2(this.element.position.x - this.moveAnimationsCoefficientDie, this.element.position.y);
            this.element.GetComponent<OTAnimatingSprite>().PlayOnce();
            this.element.onCollision = null;
            // Each kill adds 10 points through the respawn manager.
            this.gameManager.upgradeScore(10);
            return;
        }

    }
    public void setEnemyDie() {
        // A timeScale of 0 makes Time.deltaTime 0, which halts the speed-based movement in Update
        // for every object.
        Time.timeScale = 0;
    }
    public void setZmajDie() {
        // If no manager was found, no effect is spawned, but the enemy is still destroyed below.
        if (this.gameManager) {
            GameObject ptGO = Instantiate(this.gameManager.zmajFireStrike.gameObject) as GameObject;
            ptGO.GetComponent<OTAnimatingSprite>().position = this.element.position;
            ptGO.GetComponent<OTAnimatingSprite>().Play();
            // The clone removes itself once its animation finishes, through destroyAnim.
            ptGO.GetComponent<OTAnimatingSprite>().onAnimationFinish = destroyAnim;
            
        }
        Destroy(this.gameObject);
    }
    public void destroyAnim(OTObject obj) {
        // Destroys the object that owns the finished sprite, which here is the spawned effect
        // clone.
        Destroy(obj.gameObject);
    }
    
    
}
