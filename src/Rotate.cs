/*
 * Spins an element clockwise at 400 degrees per second. After about one full turn it skips
 * rotation for one frame and starts counting again from 360.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{
	public OTSprite rotationsElement;
	float rotationleft=360;
	float rotationspeed = -400f;
	
	// Update is called once per frame
	void Update ()
	{
		
		float turn = rotationspeed  * Time.deltaTime;
		
		// turn is negative, so rotationleft shrinks each frame until it falls to or below turn.
		if (turn < rotationleft){
			rotationleft += turn;
		}else{
			
			turn=0;
			rotationleft=360f;
		}
		rotationsElement.gameObject.transform.Rotate(0,0,turn);
	}
}
