/*
 * Moves a fire projectile horizontally by speed per second and destroys it once x is at or below
 * finalXCordinate. On hitting the samurai it applies damage and shifts itself back. It also clears
 * its collision handler, so it can hit only once.
 */
using UnityEngine;

public class Fire : EnemyMove {



	// Update is called once per frame
	void Update () {
		element.position = new Vector2 (element.position.x + speed * Time.deltaTime, element.position.y);
				if (element.position.x <= finalXCordinate) {
						Destroy (gameObject );
				}
	}
	public override void collision(OTObject obj) {
		if(obj.collisionObject.gameObject.GetComponent<AdditionCollisionType>() && 
		   obj.collisionObject.gameObject.GetComponent<AdditionCollisionType>().type == AdditionCollisionType.CollisonsType.samurai )
		{
			samurai.setSamuraiHit(damage);
			element.position = new Vector2(element.position.x-moveAnimationsCoefficient,element.position.y);
			element.onCollision = null;
		}
	}
}
