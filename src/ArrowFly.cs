/*
 * Moves a projectile along x each frame and removes it once it reaches finalXCordinate. On contact
 * it either damages the hero or is cut down by an active samurai strike.
 */
using UnityEngine;

public class ArrowFly : EnemyMove
{
    void Update()
    {
        element.position = new Vector2(element.position.x + speed * Time.deltaTime, element.position.y);
        // The bound is checked from above, which suits a projectile moving leftward, as ArrowMan
        // sets with a negative speed.
        if (element.position.x <= finalXCordinate)
        {
            Destroy(gameObject);
        }
    }

    public override void collision(OTObject obj)
    {
        if (obj.collisionObject.gameObject.GetComponent<AdditionCollisionType>() && obj.collisionObject.gameObject.GetComponent<AdditionCollisionType>().type ==
            AdditionCollisionType.CollisonsType.samurai)
        {
            samurai.setSamuraiHit(damage);
            element.position = new Vector2(element.position.x - moveAnimationsCoefficient, element.position.y);
            // Clearing the handler stops later contacts from firing before the destroyed object is
            // removed at frame end.
            element.onCollision = null;
            Destroy(gameObject);
        }
        else if (obj.collisionObject.gameObject.GetComponent<SamuraiHit>() && obj.collisionObject.gameObject.GetComponent<SamuraiHit>().isHitActive)
        {
            element.position = new Vector2(element.position.x - moveAnimationsCoefficientDie, element.position.y);
            element.onCollision = null;
            Destroy(gameObject);
        }
    }
}
