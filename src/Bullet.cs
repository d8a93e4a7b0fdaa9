/*
 * Moves a bullet along its sprite's rotation offset by 5 degrees and handles hits exactly as
 * ArrowFly does: it damages the hero, or vanishes when struck.
 */
using UnityEngine;

public class Bullet : EnemyMove
{   

    void Update()
    {
        // Splits speed times frame time into x and y parts; e.g. rotation 175 gives 180 degrees,
        // so dx = -speed·dt and dy = 0.
        float dx = speed * Time.deltaTime * Mathf.Cos((element.rotation+5) * Mathf.PI / 180);
        float dy = speed * Time.deltaTime * Mathf.Sin((element.rotation+5) * Mathf.PI / 180);
        element.position = new Vector2(element.position.x + dx, element.position.y + dy);
        // Only x is checked, so a bullet is removed at the left bound whatever its height.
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
