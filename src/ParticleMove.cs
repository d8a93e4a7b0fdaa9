/*
 * Slides an element along x at a fixed speed and destroys this object once x reaches
 * finalXCordinate or less. Start negates the speed for the left side (speed − 2·speed = −speed).
 */
using UnityEngine;

public class ParticleMove : MonoBehaviour {
	public Transform element;
	public float speed;
	private float _speed;
	public float finalXCordinate;
	public float backToXCordinate;
	public enum Side {
		left,right
	}
	public Side side = Side.right;
	// Use this for initialization
	void Start () {
		if (side == Side.left) 
			speed -=2*speed;
	}
	
	// Update is called once per frame
	void Update () {	
		element.position = new Vector3(element.position.x+speed*Time.deltaTime,element.position.y,element.position.z);
		if (element.position.x <= finalXCordinate){
			Destroy(gameObject);
		}
	}
}
