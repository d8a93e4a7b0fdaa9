/*
 * Turns one of several sprites at 400 degrees per second. After each full turn it moves to the
 * next sprite, wrapping to the first, and snaps the first three sprites to the angles in
 * rotations, in reverse order.
 */
using UnityEngine;

public class RotationElement : MonoBehaviour {
	public OTSprite [] rotationsElement;
	private int currentRotations=0;
	public float [] rotations;
	float rotationleft=360;
	float rotationspeed = 400f;
	// Use this for initialization
	void Start () {

	}
	public void tweenFinish1(OTTween tween)
	{

	}
	// Update is called once per frame
	void Update () {

		float turn = rotationspeed  * Time.deltaTime;

		if (turn < rotationleft){
				rotationleft -= turn;
		}else{
			// Needs at least three sprites and three angles, since the reset writes indexes 0 to 2
			// directly.
			currentRotations++;
			if(currentRotations>=rotationsElement.Length)
				currentRotations=0;
			turn=0;
			
			rotationsElement[0].gameObject.transform.localEulerAngles = new Vector3(0,0,rotations[2]);
			rotationsElement[1].gameObject.transform.localEulerAngles = new Vector3(0,0,rotations[1]);
			rotationsElement[2].gameObject.transform.localEulerAngles = new Vector3(0,0,rotations[0]);
			rotationleft=360f;
			}

		rotationsElement[currentRotations].gameObject.transform.Rotate(0,0,turn);
	}
}
