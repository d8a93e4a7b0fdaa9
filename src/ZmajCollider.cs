/*
 * Hooks the sprite's collision callback so any touched object carrying EnemyMove is made to die
 * through setZmajDie.
 */
using UnityEngine;

public class ZmajCollider : MonoBehaviour {
	public OTSprite element;
	public ZmajCollider() {}
	// Use this for initialization
	void Start () {
		element.onCollision = collision;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void collision(OTObject obj){
		if (obj.collisionObject.gameObject.GetComponent<EnemyMove> ()) {
			obj.collisionObject.gameObject.GetComponent<EnemyMove>().setZmajDie();
		}
	}
}
