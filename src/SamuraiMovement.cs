/*
 * Drives the player character in a side-scroller. On-screen sprites, touch, mouse and keyboard
 * input start jumps, double jumps and strikes. Update then advances a small state machine held in
 * currentJump that moves the sprite vertically each frame and drags the hit boxes, collision
 * sprite and foot sprite with it. Other scripts change health, the shield and dragon powers, and
 * the timed no-jump and no-attack effects through the public methods. Start reads purchased skill
 * levels before it measures the health bar, wires the input callbacks and tweens the character to
 * its start spot, and the static isReadyForStart turns true only when that tween ends.
 */
using UnityEngine;
using System.Collections;

public class SamuraiMovement : MonoBehaviour {
	public OTSprite samurai;
	private bool jump;
	public float runVectorY;
	public float coeficientOfJump=190;
	public OTSprite jumpInput;
	public OTSprite jumpInputTwo;
	public OTSprite jumpInputThree;
	public OTSprite jumpInputFour;
	public OTSprite jumpInputFive;
	public OTSprite jumpInputSix;
	public float coeficientOfDoubeJump=300;
	public OTSprite SamuraiStrikeJoyistick;
	public float attackCooldown=1f;
	private bool isAvailable=true;
	private bool isAttack;
	public SamuraiHit[] samuraiHit;
	public OTSprite  samuraiCollision;
	public OTSprite samuraiFoot;
	/// <summary>
	/// Vertical movement state. run means grounded or standing on a building, up and doubleJump
	/// rise, down falls, and die falls to the ground and then becomes died, which Update leaves
	/// untouched.
	/// </summary>
	public Jump currentJump=Jump.run;
	public enum Jump{up,down,run,doubleJump,die,died,none}
	public OTSprite progressBarHealth;
	/// <summary>
	/// Full width of the health bar, captured in Start before any damage, and the base for scaling
	/// the bar to current health.
	/// </summary>
	private float healthProgressX;
	public float currentHealth=100f;
	public float maxHealth=100f;
	/// <summary>
	/// Static, so other scripts can read it without a reference; it stays false until the intro run
	/// tween finishes.
	/// </summary>
	public static bool isReadyForStart;
	public bool shieldActive=false;
	public bool shieldAvailable;
	public OTSprite shieldSamurai;
	public OTAnimatingSprite buttonShield;
	/// <summary>
	/// Seconds the shield lasts; each invisibility skill level adds 2.
	/// </summary>
	private int shieldDurations=5;
	public bool zmajActive=false;
	public bool zmajAvailable;
	public OTAnimatingSprite zmajSamurai;
	public OTAnimatingSprite buttonZmaj;
	private int zmajDurations=5;
	public bool isEnemyNoJumpActive=false;
	public bool isEnemyNoAttackActive=false;
	/// <summary>
	/// Delay before another strike is allowed; each speed skill level takes off 0.03, so 5 levels
	/// give 0.45 seconds.
	/// </summary>
	private float coolDownAttack=0.6f;
	/// <summary>
	/// Countdown lengths in seconds for the no-attack and no-jump effects; each matching skill
	/// level removes one.
	/// </summary>
	private int potNoAttackDurations=9;
	private int potNoJumpDurations=9;
	public bool isDubleJumpUsed=false;
	public EnemyRespawn gameManager;
	public int currentScoreForHits;
	/// <summary>
	/// Target heights, computed at takeoff as the current height plus the jump or double-jump
	/// coefficient.
	/// </summary>
	public float endOfJump;
	public float endOfDoubleJump;
	public OTTextSprite potEffect;
	public OTAnimatingSprite samuraiJumoDownParticle;
	public bool isOnBuildings=false;
	/// <summary>
	/// Number of building landings, checked against a buildings-type mission.
	/// </summary>
	public int stayOnBuildingNumber;
	public OTSprite damageBackground;
	public OTSprite splatt1;
	public OTSprite splatt2;
	// Use this for initialization
	void Start () {

		buttonShield.onInput = ActiveShield;
		buttonZmaj.onInput = ActiveZmaj;
		readParametersFromPrefs (); //ova mora da biide prvo za da se povika setvanje na maxHealth
		// Setting maxHealth equal to currentHealth makes the bar start full, because currentHealth
		// times healthProgressX/maxHealth is exactly healthProgressX.
		maxHealth = currentHealth;
		healthProgressX = progressBarHealth.size.x;

		progressBarHealth.size = new Vector2 (calculateHealtProgressBar(currentHealth), progressBarHealth.size.y);



		                                      
		// Ground level; landing and death both compare the height against it.
		runVectorY = samurai.transform.position.y;


		jumpInput.onInput = JumpSamurai;
		jumpInputTwo.onInput = JumpSamurai;
		jumpInputThree.onInput = JumpSamurai;
		jumpInputFour.onInput = JumpSamurai;
		jumpInputFive.onInput = JumpSamurai;
		jumpInputSix.onInput = JumpSamurai;
		SamuraiStrikeJoyistick.onInput = SamuraiStrike;
		isReadyForStart = false;
		OTTween tween;
		// One-second linear run to the fixed start position; onRunFinish fires when it ends.
		tween = new OTTween(samurai, 1f, OTEasing.Linear).Tween("position",  new Vector2(-312.44f,-183.4f)); //start runa za samuraj da trci prema fiksnata pozicija
		tween.onTweenFinish = onRunFinish;
	}
	
	// Update is called once per frame
	void Update () {


		if (shieldActive) {  //postavi na suridnata pozicija
			shieldSamurai.position = new Vector2 (samurai.position.x - 95, samurai.position.y - 30);
		}

		// Keyboard jump only starts a jump from run or building state; while up, down or
		// doubleJump it does nothing here.
		if(Input.GetKey(KeyCode.UpArrow) && !isEnemyNoJumpActive && currentJump != Jump.die && currentJump != Jump.died){       //core of jump
			if (currentJump == Jump.up ||
			    currentJump == Jump.down ||
			    currentJump == Jump.doubleJump) {
			} else if (currentJump != Jump.up) {
				endOfJump = samurai.position.y + coeficientOfJump;
				// A strike animation in progress is never replaced by a movement animation; the
				// same check guards every animation change below.
				if (!samurai.GetComponent<OTAnimatingSprite> ().animationFrameset.Equals ("AnimarionStrike2")) {
					samurai.GetComponent<OTAnimatingSprite> ().animationFrameset = "AnimarionJumAll2";
					samurai.GetComponent<OTAnimatingSprite> ().PlayOnce ();
				}
				currentJump = Jump.up;
			}
		}

		// Holding Up after the character passes y -100 in a first jump turns it into a double
		// jump; the state then leaves up, so this fires once per takeoff.
		if(samurai.position.y >= -100 && Input.GetKey(KeyCode.UpArrow) && currentJump == Jump.up){
			if (!samurai.GetComponent<OTAnimatingSprite> ().animationFrameset.Equals ("AnimarionStrike2")) {
				samurai.GetComponent<OTAnimatingSprite> ().speed = 0.8f;
				samurai.GetComponent<OTAnimatingSprite> ().animationFrameset = "AnimarionDoubleJump2";
				samurai.GetComponent<OTAnimatingSprite> ().PlayOnce ();
			}
			endOfDoubleJump = samurai.position.y + coeficientOfDoubeJump;
			currentJump = Jump.doubleJump;
			isDubleJumpUsed = true;
		}

		// The coin count is stored when the strike starts so StrikeFinish can tell whether the
		// strike earned anything.
		if (Input.GetKeyDown (KeyCode.Space) && !isEnemyNoAttackActive  && isAvailable && !samurai.GetComponent<OTAnimatingSprite> ().animationFrameset.Equals ("AnimarionStrike2")) {
			currentScoreForHits = gameManager.getCoins();
			isAvailable=false;
			StartCoroutine(cooldown());
			SamuraiStrikeJoyistick.tintColor=Color.gray;
			samurai.GetComponent<OTAnimatingSprite> ().onAnimationFinish = StrikeFinish;
			samurai.GetComponent<OTAnimatingSprite> ().speed = 1f;
			samurai.GetComponent<OTAnimatingSprite> ().animationFrameset = "AnimarionStrike2"; //strike
			samurai.GetComponent<OTAnimatingSprite> ().PlayOnce ();
			isAttack = true;

			for (int i = 0; i < samuraiHit.Length; i++) {
				samuraiHit[i].isHitActive=true;
			}
		}
		//jump goe alezanje
		if(currentJump==Jump.up){
		// Rises at 700 units/s until 20 below the target, then at 100 units/s. For example, a
		// takeoff at -183 with coefficient 190 gives endOfJump 7, and the fast phase ends near
		// -13.
		if (samurai.position.y < endOfJump - 20) {
			samurai.position = new Vector2 (samurai.position.x, samurai.position.y + (700 * Time.deltaTime));
				} 
		if (samurai.position.y >= endOfJump - 20) {
			samurai.position = new Vector2 (samurai.position.x, samurai.position.y + (100 * Time.deltaTime));
				}


					// Passing the target switches to falling and plays the jump animation
					// backward.
					if (samurai.position.y > endOfJump) {
						currentJump = Jump.down;
							if (!samurai.GetComponent<OTAnimatingSprite> ().animationFrameset.Equals ("AnimarionStrike2")) {
								samurai.GetComponent<OTAnimatingSprite> ().animationFrameset = "AnimarionJumAll2"; //premhitan na jump
								samurai.GetComponent<OTAnimatingSprite> ().speed = 1f;
								samurai.GetComponent<OTAnimatingSprite> ().PlayOnceBackward ();
							} 

					}
					// Hit boxes and the collision sprite follow only the character's height and
					// keep their own x; the foot sits 140 units lower.
					for (int i = 0; i < samuraiHit.Length; i++) {
						samuraiHit [i].gameObject.GetComponent<OTSprite> ().position = new Vector2 (samuraiHit [i].gameObject.GetComponent<OTSprite> ().position.x, samurai.position.y);
					}
					samuraiCollision.position = new Vector2 (samuraiCollision.position.x, samurai.position.y);
					samuraiFoot.position = new Vector2 (samuraiCollision.position.x, samurai.position.y - 140);
		} else if(currentJump==Jump.down){ //ako e vo procesot na padjanje
			samurai.position=new Vector2(samurai.position.x,samurai.position.y-(800*Time.deltaTime));

			// Landing compares the transform's y against ground and snaps to 20 above it. It
			// clears isOnBuildings, allows a fresh double jump and plays the dust particle, which
			// switches itself off when its animation ends.
			if (samurai.gameObject.transform.position.y <= runVectorY) {
				samurai.position = new Vector2 (samurai.position.x, runVectorY + 20);
				isOnBuildings=false;
				currentJump = Jump.run;
				isDubleJumpUsed=false;
				samuraiJumoDownParticle.gameObject.SetActive(true);
				samuraiJumoDownParticle.onAnimationFinish=JumpParticleFisnih;
				samuraiJumoDownParticle.Play();
				if (!samurai.GetComponent<OTAnimatingSprite> ().animationFrameset.Equals ("AnimarionStrike2")) {
					samurai.GetComponent<OTAnimatingSprite> ().animationFrameset = "AnimarionRun2"; //running
					samurai.GetComponent<OTAnimatingSprite> ().speed = 1.5f;
					samurai.GetComponent<OTAnimatingSprite> ().PlayLoop (); //running
				}
			}
			for (int i = 0; i < samuraiHit.Length; i++) {
				samuraiHit[i].gameObject.GetComponent<OTSprite>().position=new Vector2(samuraiHit[i].gameObject.GetComponent<OTSprite>().position.x,samurai.position.y);
			}
			samuraiCollision.position = new Vector2 (samuraiCollision.position.x, samurai.position.y);
			samuraiFoot.position = new Vector2 (samuraiCollision.position.x, samurai.position.y - 140);
		}else if(currentJump==Jump.doubleJump){ //double jump goe alezanje
			// The double jump rises at 600 units/s until 80 below its target, then at 120 units/s.
			if (samurai.position.y < endOfDoubleJump - 80) {
				samurai.position = new Vector2 (samurai.position.x, samurai.position.y + (600 * Time.deltaTime));
					} 
			if (samurai.position.y >= endOfDoubleJump - 80) {
				samurai.position = new Vector2 (samurai.position.x, samurai.position.y + (120 * Time.deltaTime));
					}
			if (samurai.position.y > endOfDoubleJump) {
						currentJump = Jump.down;
							if (!samurai.GetComponent<OTAnimatingSprite> ().animationFrameset.Equals ("AnimarionStrike2")) {
								samurai.GetComponent<OTAnimatingSprite> ().animationFrameset = "AnimarionJumAll2"; //premhitan na jump
								samurai.GetComponent<OTAnimatingSprite> ().speed = 1f;
								samurai.GetComponent<OTAnimatingSprite> ().PlayOnceBackward ();
							}
						}
					for (int i = 0; i < samuraiHit.Length; i++) {
						samuraiHit [i].gameObject.GetComponent<OTSprite> ().position = new Vector2 (samuraiHit [i].gameObject.GetComponent<OTSprite> ().position.x, samurai.position.y);
					}
					samuraiCollision.position = new Vector2 (samuraiCollision.position.x, samurai.position.y);
					samuraiFoot.position = new Vector2 (samuraiCollision.position.x, samurai.position.y - 140);
		}else if(currentJump==Jump.die){ //DIEEEEEEEE
			// The character falls at 800 units/s until below ground, then becomes died, so
			// setGameOver is called once.
			if(samurai.gameObject.transform.position.y<runVectorY){
				currentJump=Jump.died;
				isDubleJumpUsed=false;
				gameManager.setGameOver();
			}else
				samurai.position=new Vector2(samurai.position.x,samurai.position.y-(800*Time.deltaTime));
			for (int i = 0; i < samuraiHit.Length; i++) {
				samuraiHit[i].gameObject.GetComponent<OTSprite>().position=new Vector2(samuraiHit[i].gameObject.GetComponent<OTSprite>().position.x,samurai.position.y);
			}
			samuraiCollision.position = new Vector2 (samuraiCollision.position.x, samurai.position.y);
			samuraiFoot.position = new Vector2 (samuraiCollision.position.x, samurai.position.y - 140);


		}else if(currentJump==Jump.died){

		}
		
	}
	/// <summary>
	/// Tells an enemy with an EnemyMove component to die, but only while a strike is in progress;
	/// isAttack is set at the strike and cleared in StrikeFinish.
	/// </summary>
	public void Kolizija(OTObject obj){
		if (obj.collisionObject.gameObject.GetComponent<EnemyMove>()&&isAttack) {
				obj.collisionObject.gameObject.GetComponent<EnemyMove>().setEnemyDie();
			}
	}
	/// <summary>
	/// Shared handler for all six jump buttons, acting only on a fresh touch or mouse press. From
	/// run it starts a normal jump, and the takeoff particle plays only within 30 units of ground,
	/// so not when leaving a building. In the air it allows one double jump per takeoff.
	/// </summary>
	public void JumpSamurai(OTObject obj){
		if (((Input.touchCount > 0  &&
			Input.GetTouch (0).phase == TouchPhase.Began)|| Input.GetMouseButtonDown(0)) && currentJump != Jump.died && currentJump != Jump.die) {

			if (!isEnemyNoJumpActive && currentJump != Jump.up &&
		    currentJump != Jump.down &&
		    currentJump != Jump.doubleJump) {
				if (samurai.gameObject.transform.position.y >= runVectorY - 30) {
					if (samurai.gameObject.transform.position.y <= runVectorY + 30) {
						samuraiJumoDownParticle.gameObject.SetActive (true);
						samuraiJumoDownParticle.onAnimationFinish = JumpParticleFisnih;
						samuraiJumoDownParticle.Play ();
					}
				}
				endOfJump = samurai.position.y + coeficientOfJump;
				samurai.GetComponent<OTAnimatingSprite> ().animationFrameset = "AnimarionJumAll2";
				samurai.GetComponent<OTAnimatingSprite> ().PlayOnce ();
				currentJump = Jump.up;

				isDubleJumpUsed = false;
		} else {
				// A double jump can start while rising or falling, but not during another double
				// jump.
				if (!isDubleJumpUsed) {
					if (currentJump == Jump.up || currentJump == Jump.down) {
						if(currentJump != Jump.doubleJump){
						endOfDoubleJump = samurai.position.y + coeficientOfDoubeJump;
						samurai.GetComponent<OTAnimatingSprite> ().speed = 0.8f;	
						samurai.GetComponent<OTAnimatingSprite> ().animationFrameset = "AnimarionDoubleJump2";
						samurai.GetComponent<OTAnimatingSprite> ().PlayOnce ();
						currentJump = Jump.doubleJump;
						isDubleJumpUsed = true;
						}
					}
		}
		}
		}
	}

	/// <summary>
	/// Touch or mouse strike with the same effects as the Space key path in Update; it is gated by
	/// isAvailable, which cooldown restores.
	/// </summary>
	public void SamuraiStrike(OTObject obj){
		if (((Input.touchCount > 1 &&
		    Input.GetTouch (0).phase == TouchPhase.Began)|| Input.GetMouseButtonDown(0) && !samurai.GetComponent<OTAnimatingSprite> ().animationFrameset.Equals ("AnimarionStrike2")) &&
		    !isEnemyNoAttackActive  && isAvailable) {
			currentScoreForHits = gameManager.getCoins();
			Debug.Log("Uzeto: "+currentScoreForHits);
			isAvailable=false;
			StartCoroutine(cooldown());
			SamuraiStrikeJoyistick.tintColor=Color.gray;
			samurai.GetComponent<OTAnimatingSprite> ().onAnimationFinish = StrikeFinish;
			samurai.GetComponent<OTAnimatingSprite> ().speed = 1f;
			samurai.GetComponent<OTAnimatingSprite> ().animationFrameset = "AnimarionStrike2"; //strike
			samurai.GetComponent<OTAnimatingSprite> ().PlayOnce ();
			isAttack=true;
			for (int i = 0; i < samuraiHit.Length; i++) {
				samuraiHit[i].isHitActive=true;
			}
		}
	}

	/// <summary>
	/// An unchanged coin count since the strike began means it earned nothing, so the hit streak is
	/// reset. The callback is cleared at the end so later animations do not run it again.
	/// </summary>
	void StrikeFinish(OTObject obj){
		Debug.Log(currentScoreForHits+"odnos"+gameManager.getCoins());
		if(currentScoreForHits==gameManager.getCoins())
			gameManager.resetHits();
		isAttack = false;
		for (int i = 0; i < samuraiHit.Length; i++) {
			samuraiHit[i].isHitActive=false;
		}
		samurai.GetComponent<OTAnimatingSprite> ().animationFrameset = "AnimarionRun2"; //running
		samurai.GetComponent<OTAnimatingSprite> ().speed = 1.5f;
		samurai.GetComponent<OTAnimatingSprite> ().PlayLoop (); //running
		samurai.GetComponent<OTAnimatingSprite> ().onAnimationFinish = null;
	}
	/// <summary>
	/// Returns to the looping run animation and detaches itself from the animation finish callback.
	/// </summary>
	void DoubleFinish(OTObject obj){
		samurai.GetComponent<OTAnimatingSprite> ().animationFrameset = "AnimarionRun2"; //running
		samurai.GetComponent<OTAnimatingSprite> ().speed = 1.5f;
		samurai.GetComponent<OTAnimatingSprite> ().PlayLoop (); //running
		samurai.GetComponent<OTAnimatingSprite> ().onAnimationFinish = null;
	}

	void JumpParticleFisnih(OTObject obj){
		samuraiJumoDownParticle.gameObject.SetActive(false);
	}
	/// <summary>
	/// Ignored while shieldActive is set (the dragon sets it too) or while dying. Shows two splats
	/// that fade over 2 seconds, the second one 0.3 seconds later, then lowers health. At zero or
	/// below, the state changes to die and Update handles the fall.
	/// </summary>
	public void setSamuraiHit(float damage){
		if (shieldActive || currentJump == Jump.died || currentJump==Jump.die)
			return;
		splatt1.gameObject.SetActive (true);
		new OTTween (splatt1, 2, OTEasing.BounceOut).Tween ("alpha", 1, 0, OTEasing.Linear);
		splatt2.gameObject.SetActive (true);
		StartCoroutine (splatt ());
				currentHealth -= damage;

				setHealthProgressBar ();
				if (currentHealth <= 0) {
					currentJump = Jump.die;
				}
	}
	/// <summary>
	/// Linear scale: a bar 300 wide with maxHealth 100 gives 3 per point, so 40 health gives a
	/// width of 120.
	/// </summary>
	public float calculateHealtProgressBar(float n){
		float konstanta = healthProgressX / maxHealth;
		return n * konstanta;
	}
	public void setHealthProgressBar(){
		progressBarHealth.size = new Vector2(calculateHealtProgressBar(currentHealth),progressBarHealth.size.y); 
	}
	/// <summary>
	/// Landing on a building sets run in every case, but the landing count, the mission check and
	/// the run animation are skipped during a strike. A buildings mission is reported complete once
	/// the count satisfies isKillsCompleted.
	/// </summary>
	public void stayOnBuilding(){
		if (currentJump == Jump.die || currentJump == Jump.died)
			return;
		currentJump = Jump.run;
		if(!samurai.GetComponent<OTAnimatingSprite> ().animationFrameset.Equals ("AnimarionStrike2")){
			isOnBuildings=true;
			stayOnBuildingNumber++;
			if(!gameManager.mission.isOneMissionComplted && Mission.typeofMission==Mission.TypeOfMission.buildings && gameManager.mission.isKillsCompleted(stayOnBuildingNumber)){
				gameManager.missionPanelDescritpion.text=gameManager.mission.getMissionCompleted();
				gameManager.reportMissionSucces();
			}
			samurai.GetComponent<OTAnimatingSprite>().animationFrameset="AnimarionRun2"; //running
			samurai.GetComponent<OTAnimatingSprite>().speed=1.5f;
			samurai.GetComponent<OTAnimatingSprite>().PlayLoop(); //running
		}
	}

	/// <summary>
	/// Starts the fall back to ground; Update's down branch lands the character at runVectorY.
	/// </summary>
	public void jumpFromBuildingToGround(){
		if (currentJump == Jump.die || currentJump == Jump.died) {
			return;
				}
		isOnBuildings = false;
		currentJump = Jump.down;
		isDubleJumpUsed=false;
	}
	/// <summary>
	/// Allows strikes again after coolDownAttack seconds and restores the strike button tint that
	/// was grayed at the strike.
	/// </summary>
	public IEnumerator cooldown(){
		yield return new WaitForSeconds(coolDownAttack);
		isAvailable=true;
		SamuraiStrikeJoyistick.tintColor=Color.white;
	}
	public IEnumerator splatt(){
		yield return new WaitForSeconds(0.3f);
		new OTTween (splatt2, 2, OTEasing.BounceOut).Tween ("alpha", 1, 0, OTEasing.Linear);
	}
	public void potNoJump(){
		StartCoroutine(potNoJumpC());
	}
	/// <summary>
	/// Counts down whole seconds and shows the remaining count, so the default 9 shows 9 down to 1.
	/// If the duration reaches 0 the loop never runs and the effect ends at once.
	/// </summary>
	public IEnumerator potNoJumpC(){
		isEnemyNoJumpActive=true;
		potEffect.gameObject.SetActive(true);
		int i=potNoJumpDurations;
		while(i>0){
			potEffect.text="No jump for "+i;
			yield return new WaitForSeconds(1);
			i--;
		}
		potEffect.gameObject.SetActive(false);
		isEnemyNoJumpActive=false;
	}
	public void potNoAttack(){
		StartCoroutine(potNoAttackC());
	}
	public IEnumerator potNoAttackC(){
		isEnemyNoAttackActive=true;
		potEffect.gameObject.SetActive(true);
		int i=potNoAttackDurations;
		while(i>0){
			potEffect.text="No attack for "+i;
			yield return new WaitForSeconds(1);
			i--;
		}
		potEffect.gameObject.SetActive(false);
		isEnemyNoAttackActive=false;
	}

	/// <summary>
	/// Each loop applies one step per level stored under "skill" plus the skill's enum name. For
	/// example, jump level 3 raises coeficientOfDoubeJump from 300 to 360. The shield and dragon
	/// buttons appear and play their charge animation only when at least one level is owned, and
	/// that animation's end makes the power available.
	/// </summary>
	void readParametersFromPrefs(){
		for(int i=0;i<PlayerPrefs.GetInt("skill"+BoxSkill.TypeSkill.jump,0);i++){
			coeficientOfDoubeJump+=20;
		}
		for(int i=0;i<PlayerPrefs.GetInt("skill"+BoxSkill.TypeSkill.speed,0);i++){
			coolDownAttack-=0.03f;
		}
		for(int i=0;i<PlayerPrefs.GetInt("skill"+BoxSkill.TypeSkill.potNoAttack,0);i++){
			potNoAttackDurations-=1;
		}
		for(int i=0;i<PlayerPrefs.GetInt("skill"+BoxSkill.TypeSkill.potNoJump,0);i++){
			potNoJumpDurations-=1;
		}
		for(int i=0;i<PlayerPrefs.GetInt("skill"+BoxSkill.TypeSkill.invisibility,0);i++){
			shieldDurations+=2;
			buttonShield.gameObject.SetActive(true);
			buttonShield.Play();
			buttonShield.onAnimationFinish=shieldAvaliableTween;
		}
		for(int i=0;i<PlayerPrefs.GetInt("skill"+BoxSkill.TypeSkill.dragon,0);i++){
			zmajDurations+=2;
			buttonZmaj.gameObject.SetActive(true);
			buttonZmaj.Play();
			buttonZmaj.onAnimationFinish=zmajAvaliableTween;
		}
	}

	/// <summary>
	/// Works only when charged. It turns on every hit box, shows the shield and starts its timer,
	/// and clears shieldAvailable so it cannot be retriggered until recharged.
	/// </summary>
	void ActiveShield(OTObject obj){

		if (shieldAvailable) {
			if ( Input.touchCount > 0  &&
			    Input.GetTouch (0).phase == TouchPhase.Began || Input.GetMouseButtonDown(0)) {
				for (int i = 0; i < samuraiHit.Length; i++) {
					samuraiHit [i].isHitActive = true;
				}
				shieldSamurai.gameObject.SetActive (true);
				shieldActive = true;
				shieldAvailable = false;
				StartCoroutine (shieldDurationsTimer (shieldDurations));
			}
		}
	}
	public void shieldAvaliableTween(OTObject obj){
			shieldAvailable=true;
	}
	/// <summary>
	/// Waits time minus 3 seconds, then makes 15 alpha toggles 0.2 seconds apart (3 seconds), so
	/// the total equals time; 5 gives 2 seconds steady plus 3 blinking. It then turns everything
	/// off and replays the button's charge animation, which makes the shield available again when
	/// it ends.
	/// </summary>
	public IEnumerator shieldDurationsTimer(int time){
		yield return new WaitForSeconds(time-3);
		for(int i=0;i<15;i++){
			yield return new WaitForSeconds(0.2f);
			if(shieldSamurai.alpha==1)
				shieldSamurai.alpha=0.2f;
			else
				shieldSamurai.alpha=1;
		}
		shieldSamurai.alpha=1;
		for(int i=0;i<samuraiHit.Length;i++){
			samuraiHit[i].isHitActive=false;
		}
		shieldSamurai.gameObject.SetActive (false);
		shieldActive = false;
		buttonShield.Play();
		buttonShield.onAnimationFinish=shieldAvaliableTween;
	}

	/// <summary>
	/// Like the shield, but it also sets shieldActive so damage is ignored while the dragon is out,
	/// and it starts the dragon's own movement.
	/// </summary>
	void ActiveZmaj(OTObject obj){
		
		if (zmajAvailable) {
			if ( Input.touchCount > 0  &&
			    Input.GetTouch (0).phase == TouchPhase.Began || Input.GetMouseButtonDown(0)) {
				for (int i = 0; i < samuraiHit.Length; i++) {
					samuraiHit [i].isHitActive = true;
				}
				zmajSamurai.gameObject.SetActive (true);
				zmajActive=true;
				zmajAvailable = false;
				shieldActive=true;
				zmajSamurai.gameObject.GetComponent<ZmajMovement>().activeZmaj();
				StartCoroutine (zmajDurationsTimer (zmajDurations));
			}
		}
	}
	public void zmajAvaliableTween(OTObject obj){
		zmajAvailable=true;
	}
	/// <summary>
	/// The blink phase is 15 toggles of 0.25 seconds (3.75 seconds), so the dragon lasts time plus
	/// 0.75 seconds, or 5.75 for the default 5.
	/// </summary>
	public IEnumerator zmajDurationsTimer(int time){
		yield return new WaitForSeconds(time-3);
		for(int i=0;i<15;i++){
			yield return new WaitForSeconds(0.25f);
			if(zmajSamurai.alpha==1)
				zmajSamurai.alpha=0.5f;
			else
				zmajSamurai.alpha=1;
		}
		shieldActive=false;
		zmajSamurai.alpha=1;
		for(int i=0;i<samuraiHit.Length;i++){
			samuraiHit[i].isHitActive=false;
		}
		zmajSamurai.gameObject.GetComponent<ZmajMovement>().disableZmaj();
		zmajSamurai.gameObject.SetActive (false);
		zmajActive = false;
		buttonZmaj.Play();
		buttonZmaj.onAnimationFinish=zmajAvaliableTween;
	}
	public void onRunFinish(OTTween tween){
		isReadyForStart=true;
	}
	void DieningFinish(OTObject obj){
	}
}
