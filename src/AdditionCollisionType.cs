/*
 * Marks an object with a collision kind; arrows and bullets damage the hero on samurai.
 */
using UnityEngine;

public class AdditionCollisionType : MonoBehaviour
{
    public enum CollisonsType
    {
        samurai,
        floor
    };
    public CollisonsType type;
	// Use this for initialization
	void Start () {
	
	}

    // Update is called once per frame
    void Update()
    {

    }
}
