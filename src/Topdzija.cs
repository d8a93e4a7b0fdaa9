/*
 * Cannon enemy built on EnemyMove. On Start it sets its death frameset, looks up the score keeper
 * and the hero, hooks its collision handler and schedules one shot 0.6 s later. The shot aims the
 * barrel at the hero, plays the fire frames and spawns a bullet with the barrel's rotation. A hit
 * from an active SamuraiHit plays the death animation once, unhooks the handler and adds 10 score.
 */
using UnityEngine;
using System.Collections;

public class Topdzija : EnemyMove {
	public GameObject baseTop;
	public GameObject top;
	public GameObject topg;
	public GameObject bullet;
	public Topdzija() {}
	private void Start(){
		animationDie = "EnemyTopdzijaDeath2";
		Debug.Log ("Top");
		gameManager = GameObject.Find ("GameManager").GetComponent<EnemyRespawn>();
		samurai = GameObject.Find ("SamuraiHero").GetComponent<SamuraiMovement>();
		element.onCollision = collision;

		
		if (side==Side.left) {
			// This negates speed, so 3 becomes -3, reversing direction on the left side.
			speed -=2 * speed;		
		} 
		StartCoroutine (instanitateBullet(0.6f));
	}

	public override void collision (OTObject obj)
	{

		if(obj.collisionObject.gameObject.GetComponent<SamuraiHit>() && obj.collisionObject.gameObject.GetComponent<SamuraiHit> ().isHitActive){
			element.GetComponent<OTAnimatingSprite>().animationFrameset = animationDie;
			Debug.Log ("Doslo");
			
			element.position = new Vector2(element.position.x - moveAnimationsCoefficientDie, element.position.y);
			element.GetComponent<OTAnimatingSprite>().PlayOnce();
			// Unhooking stops later contacts from replaying death or scoring again.
			element.onCollision = null;
			gameManager.upgradeScore(10);
		}
	}

	private IEnumerator instanitateBullet(float n){
		yield return new WaitForSeconds (n);
		topg.GetComponent<OTSprite> ().RotateTowards (samurai.GetComponent<OTSprite>());
		topg.GetComponent<OTSprite> ().rotation -= 90;
		topg.GetComponent<OTAnimatingSprite>().animationFrameset = "EnemyTopFire";
		topg.GetComponent<OTAnimatingSprite> ().PlayOnce ();
		// The bullet spawns 70 units left of the barrel and copies its rotation below.
		GameObject bulletinst = Instantiate(bullet,new Vector2(topg.transform.position.x-70,topg.transform.position.y),Quaternion.identity) as GameObject;
		bulletinst.GetComponent<Bullet> ().enabled = true;
		bulletinst.GetComponent<OTSprite> ().rotation = topg.GetComponent<OTSprite> ().rotation;
		
		
		
	}

	public void setPositionAgain(){
		// This snaps barrel and base back to fixed coordinates, writing only when they differ.
		if (topg.GetComponent<OTSprite> ().position != new Vector2 (747, -267)) {
			topg.GetComponent<OTSprite> ().position = new Vector2 (747, -267);	
		}

		if (baseTop.GetComponent<OTSprite> ().position != new Vector2 (761, -292.5f)) {
			baseTop.GetComponent<OTSprite> ().position = new	Vector2 (761, -292.5f);
		}
	
	}
}
