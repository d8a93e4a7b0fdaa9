/*
 * Makes a fireman enemy play its strike animation on a fixed interval. Awake starts the timer, and
 * LateUpdate calls fire once at least 0.7 seconds have passed; fire then resets the timer. For
 * example, a timer set at 10.0 fires at the first late update at or after 10.7.
 */
using UnityEngine;
using System.Collections;

public class Fireman : EnemyMove {

	public OTAnimatingSprite fireman;
	private float lastFireTime;
	private float need = 0.7f;
	// Use this for initialization
	void Awake()
	{
		lastFireTime = Time.time;
	}
	void LateUpdate () {
		if(Time.time -lastFireTime >= need) {
			fire();
		}
	}

	public void fire()
	{
		lastFireTime = Time.time;
		Debug.Log("Fire ");
		fireman.GetComponent<OTAnimatingSprite>().animationFrameset = "EnemyFiremanSrike";
		fireman.GetComponent<OTAnimatingSprite>().PlayOnce();
	}

	IEnumerator instanitateFire(float n)
	{
		Debug.Log ("Doslo!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
		while (true)
		{
			int i = 0;
			while (i < 20)  {     // while loop for 20 frames
				yield return new WaitForEndOfFrame();   // pause this coroutine until all rendering is done
				i++;
			}
			
			Debug.Log("Modul: " + lastFireTime%30);
			fireman.GetComponent<OTAnimatingSprite>().animationFrameset = "EnemyFiremanSrike";
			fireman.GetComponent<OTAnimatingSprite>().PlayOnce();
		}
	}
}
