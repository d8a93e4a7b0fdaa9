/*
 * An archer enemy that, on Start, finds the scene's GameManager and SamuraiHero by name, registers
 * its collision handler and mirrors its speed for the left side. After half a second it plays its
 * strike and launches an arrow. A hit from an active samurai strike plays its death animation once
 * and adds score.
 */
using UnityEngine;
using System.Collections;

public class ArrowMan : EnemyMove
{
    public GameObject arrow;
    public GameObject obj;

    // Use this for initialization
    void Start()
    {
        animationDie = "EnemyArrowManDie";
        Debug.Log("Top");
        gameManager = GameObject.Find("GameManager").GetComponent<EnemyRespawn>();
        samurai = GameObject.Find("SamuraiHero").GetComponent<SamuraiMovement>();
        element.onCollision = new OTObject.ObjectDelegate(collision);
        if (side == Side.left)
        {
            // Negates speed, e.g. 300 becomes 300 - 600 = -300.
            speed -= 2 * speed;
        }
        StartCoroutine(instanitateBullet(0.5f));
    }

    public override void collision(OTObject obj)
    {
        if (obj.collisionObject.gameObject.GetComponent<SamuraiHit>() && obj.collisionObject.gameObject.GetComponent<SamuraiHit>().isHitActive)
        {
            element.GetComponent<OTAnimatingSprite>().animationFrameset = animationDie;
            Debug.Log("Doslo");
            element.position = new Vector2(element.position.x - moveAnimationsCoefficientDie, element.position.y);
            element.GetComponent<OTAnimatingSprite>().speed = 2.0f;
            element.GetComponent<OTAnimatingSprite>().PlayOnce();
            // Detaching the handler stops the same kill from scoring again.
            element.onCollision = null;
            gameManager.upgradeScore(10);
        }
    }

    IEnumerator instanitateBullet(float n)
    {
        yield return new WaitForSeconds(n);
        GetComponent<OTAnimatingSprite>().animationFrameset = "EnemyArrowManStrike";
        GetComponent<OTAnimatingSprite>().PlayOnce();
        // The ArrowFly on obj then moves 1200 units per second toward negative x.
        obj.GetComponent<ArrowFly>().speed = -1200f;
    }
}
