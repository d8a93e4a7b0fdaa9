/*
 * A platform that, once SamuraiMovement.isReadyForStart is set, slides along x and is destroyed
 * past finalXCordinate. Landing on it with the SamuraiFoot collider calls stayOnBuilding, and
 * leaving it mid-jump drops the hero to the ground.
 */
using UnityEngine;

public class Building : MonoBehaviour
{
    public enum Side
    {
        left,
        right
    };

    public OTSprite element;
    public float speed;
    private float _speed;
    public float finalXCordinate;
    public SamuraiMovement samurai;
    public Side side = Building.Side.right;
    public bool isReadyForStart;
    // Use this for initialization
    void Start()
    {
        element.onEnter = new OTObject.ObjectDelegate(collisionTop);
        element.onExit = new OTObject.ObjectDelegate(collisionDownSamurai);
        if (side == Building.Side.left)
        {
            // Negates speed so left-side buildings travel the other way, e.g. 200 becomes -200.
            speed -= 2 * speed;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Reads the static flag on SamuraiMovement, not this class's isReadyForStart field.
        if (!SamuraiMovement.isReadyForStart)
        {
            return;
        }
        element.position = new Vector2(element.position.x + speed * Time.deltaTime, element.position.y);
        if (element.position.x <= finalXCordinate)
        {
            Destroy(gameObject);
        }
    }

    public void collisionTop(OTObject obj)
    {
        if (obj.collisionObject.gameObject.GetComponent<SamuraiFoot>())
        {
            samurai.stayOnBuilding();
        }
    }

    public void collisionDownSamurai(OTObject obj)
    {
        if (obj.collisionObject.gameObject.GetComponent<SamuraiFoot>())
        {
            // Leaving the top while no jump is active triggers nothing.
            if (samurai.currentJump != SamuraiMovement.Jump.none)
            {
                Debug.Log("Dole ");
                samurai.jumpFromBuildingToGround();
            }
        }
    }
}
