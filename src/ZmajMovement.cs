/*
 * Bobs the dragon sprite between yMin and yMax by coeficient units each frame, keeping the fire
 * sprite 30 units above it. Chained alpha tweens make the glow pulse. disableZmaj and activeZmaj
 * hide or show the glow, fire and collider together.
 */
using UnityEngine;
using System.Collections;

public class ZmajMovement : MonoBehaviour {
	public OTAnimatingSprite zmaj;
	public OTSprite imageEffect;
	public OTSprite zmajFire;
	public OTSprite zmajCollider;
	public float yMax = 70;
	public float yMin = -30;
	public float coeficient = 2;
	public bool isUp = true;
	public bool isActive =true;
	public bool isShowEffect = true;

	public ZmajMovement() {}
	// Use this for initialization
	void Start () {
		// This starts the pulse, and each finished 0.5 s tween starts the next through
		// EffectFinish and EffectFinish2.
		new OTTween(imageEffect, 0.5f, OTEasing.Linear)
			.Tween("alpha", 0, 1, OTEasing.Linear)
				.onTweenFinish = EffectFinish;
		zmajFire.gameObject.SetActive (true);
		zmajCollider.gameObject.SetActive (true);
	}
	
	// Update is called once per frame
	void Update () {

		zmajFire.position = new Vector2 (zmaj.position.x, zmaj.position.y + 30);
		if(isUp){
			zmaj.position = new Vector2(zmaj.position.x, zmaj.position.y + coeficient);

			// The turn happens only after overshooting: from y 70 one step of 2 gives 72, which is
			// above 70, so descent starts at 72.
			if(zmaj.position.y>yMax){
				isUp = false;
			}

			// Past half of yMax (35 by default) the glow is shown, unless disableZmaj has hidden it;
			// the downward branch never hides it.
			if(isShowEffect && zmaj.position.y>(yMax/2)){
				imageEffect.gameObject.SetActive(true);
			}
		}else{
			zmaj.position = new Vector2(zmaj.position.x, zmaj.position.y - coeficient);
			
			if(zmaj.position.y<yMin){
				isUp = true;
			}			
		}
	}

	private IEnumerator imageEffectShow(){
		while (isActive) {
			yield return new WaitForSeconds (0.2f);
			imageEffect.gameObject.SetActive(true);
			yield return new WaitForSeconds(0.2f);
			imageEffect.gameObject.SetActive(false);
		}

	}

	private IEnumerator setFire(){
		while (isActive) {
			yield return new WaitForSeconds(1f);
			zmajFire.gameObject.GetComponent<OTAnimatingSprite>().Play();
		}
	}

	public void disableZmaj(){
		isShowEffect = false;
		imageEffect.gameObject.SetActive (false);
		zmajFire.gameObject.SetActive (false);
		zmajCollider.gameObject.SetActive (false);
	}

	public void activeZmaj(){
		isShowEffect = true;
		imageEffect.gameObject.SetActive (true);
		zmajFire.gameObject.SetActive (true);
		zmajCollider.gameObject.SetActive (true);
	}

	public void EffectFinish(OTTween tween){
		// This fades in again from 0, then EffectFinish2 fades out, so the two alternate.
		new OTTween(imageEffect, 0.5f, OTEasing.Linear)
			.Tween("alpha", 0, 1, OTEasing.Linear)
				.onTweenFinish = EffectFinish2;

	}

	public void EffectFinish2(OTTween tween){
		new OTTween(imageEffect, 0.5f, OTEasing.Linear)
			.Tween("alpha", 1, 0, OTEasing.Linear)
				.onTweenFinish = EffectFinish;
		
	}



}
