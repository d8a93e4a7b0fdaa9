/*
 * Runs the pre-game shop, where saved coins buy up to five levels of each of six skills. Start
 * wires each button to its buy handler, shows the coin balance and resets all six saved skill
 * levels to 0. Each buy handler checks the level cap and the current price, then raises the level
 * and saves it under its skill key. It also lights one coin icon per level, deducts the price and
 * shows the next price. Play hides ads and loads the LoadlLevel scene.
 */
using UnityEngine;

public class ItemPreGameShop : MonoBehaviour {

	public OTSprite shield;
	public OTSprite jump;
	public OTSprite attack;
	public OTSprite dragon;
	public OTSprite noJump;
	public OTSprite noAttack;

	public OTSprite goButton;
	
	/// <summary>
	/// Base prices; each level bought adds a fixed step, which is 50 for shield, 30 for jump and
	/// attack, 80 for dragon and 20 for both potions.
	/// </summary>
	public int shieldPrice=200;
	public int jumpPrice=100;
	public int attackPrice=100;
	public int dragonPrice=300;
	public int noJumpPrice=50;
	public int noAttackPrice=50;
	
	/// <summary>
	/// Levels bought on this screen, from 0 to 5; they also index the coin icon arrays, which
	/// therefore need at least five entries.
	/// </summary>
	public int shieldCurrent=0;
	public int jumpCurrent=0;
	public int attackCurrent=0;
	public int dragonCurrent=0;
	public int noJumpCurrent=0;
	public int noAttackCurrent=0;
	
	public OTTextSprite _shieldPrice;
	public OTTextSprite _jumpPrice;
	public OTTextSprite _attackPrice;
	public OTTextSprite _dragonPrice;
	public OTTextSprite _noJumpPrice;
	public OTTextSprite _noAttackPrice;
	public OTTextSprite coin;
	public OTSprite[] shieldCoin;
	public OTSprite[] jumpCoin;
	public OTSprite[] attackCoin;
	public OTSprite[] dragonCoin;
	public OTSprite[] noJumpCoin;
	public OTSprite[] noAttackCoin;
	public GameObject gg;
	// Use this for initialization
	void Start () {
		shield.onInput = buyShield;
		jump.onInput = buyJump;
		attack.onInput = buyAttack;
		dragon.onInput = buyDragon;
		noJump.onInput = buyPotNoJump;
		noAttack.onInput = buyPotNoAttack;
		this.goButton.onInput = Play;
		this.coin.text = string.Empty + PlayerPrefs.GetInt("coins",0);
		// Levels from earlier visits are cleared, so only what is bought here carries into the
		// level. Each key joins skill with the enum value's name.
		PlayerPrefs.SetInt("skill" + BoxSkill.TypeSkill.speed,0);
		PlayerPrefs.SetInt("skill" + BoxSkill.TypeSkill.dragon,0);
		PlayerPrefs.SetInt("skill" + BoxSkill.TypeSkill.invisibility,0);
		PlayerPrefs.SetInt("skill" + BoxSkill.TypeSkill.jump,0);
		PlayerPrefs.SetInt("skill" + BoxSkill.TypeSkill.potNoAttack,0);
		PlayerPrefs.SetInt("skill" + BoxSkill.TypeSkill.potNoJump,0);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void buyShield(OTObject obj)
	{
		if (Input.touchCount > 0 &&
		    Input.GetTouch (0).phase == TouchPhase.Began || Input.GetMouseButtonDown(0))
		{

			// Only levels 0 to 4 may buy, so five purchases is the cap.
			if(this.shieldCurrent> 4)
				return;



			// The shield price at the current level is 200, 250, 300, 350 and then 400, so all
			// five cost 1500. A purchase that would make the balance negative changes nothing.
			if(PlayerPrefs.GetInt("coins",0)-(this.shieldPrice + 50*this.shieldCurrent)<0)
			{
				return;
			}
			
			this.shieldCurrent++;
			// The shield is saved under the invisibility key.
			PlayerPrefs.SetInt("skill" + BoxSkill.TypeSkill.invisibility,this.shieldCurrent);
			for(int i=0;i<this.shieldCurrent;i++)
			this.shieldCoin[i].gameObject.SetActive(true);
			// After the increment, Current-1 gives back the same price that was checked above, so
			// the deduction matches it; the label then shows the next level's price.
			PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins",0)-(this.shieldPrice + 50*(this.shieldCurrent-1)));
			this._shieldPrice.text = string.Empty + (this.shieldPrice + 50*this.shieldCurrent);
			this.coin.text = string.Empty + PlayerPrefs.GetInt("coins",0);
			
			
		}
	}
	
	void buyJump(OTObject obj)
	{
		if (Input.touchCount > 0 &&
		    Input.GetTouch (0).phase == TouchPhase.Began || Input.GetMouseButtonDown(0))
		{

			if(this.jumpCurrent> 4)
				return;



			if(PlayerPrefs.GetInt("coins",0)-(this.jumpPrice + 30*this.jumpCurrent)<0)
			{
				return;
			}
			
			this.jumpCurrent++;
			PlayerPrefs.SetInt("skill" + BoxSkill.TypeSkill.jump,this.jumpCurrent);
			for(int i=0;i<this.jumpCurrent;i++)
				this.jumpCoin[i].gameObject.SetActive(true);
			PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins",0)-(this.jumpPrice + 30*(this.jumpCurrent-1)));
			this._jumpPrice.text = string.Empty + (this.jumpPrice + 30*this.jumpCurrent);
			this.coin.text = string.Empty + PlayerPrefs.GetInt("coins",0);
			
			
		}
	}
	
	void buyAttack(OTObject obj)
	{
		if (Input.touchCount > 0 &&
		    Input.GetTouch (0).phase == TouchPhase.Began || Input.GetMouseButtonDown(0))
		{

			if(this.attackCurrent> 4)
				return;



			if(PlayerPrefs.GetInt("coins",0)-(this.attackPrice + 30*this.attackCurrent)<0)
			{
				return;
			}
			
			this.attackCurrent++;
			// Attack is saved under the speed key.
			PlayerPrefs.SetInt("skill" + BoxSkill.TypeSkill.speed,this.attackCurrent);
			for(int i=0;i<this.attackCurrent;i++)
				this.attackCoin[i].gameObject.SetActive(true);
			PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins",0)-(this.attackPrice + 30*(this.attackCurrent-1)));
			this._attackPrice.text = string.Empty + (this.attackPrice + 30*this.attackCurrent);
			this.coin.text = string.Empty + PlayerPrefs.GetInt("coins",0);
			
			
		}
	}
	
	void buyDragon(OTObject obj)
	{
		if (Input.touchCount > 0 &&
		    Input.GetTouch (0).phase == TouchPhase.Began || Input.GetMouseButtonDown(0))
		{

			if(this.dragonCurrent> 4)
				return;



			// Dragon levels cost 300, 380, 460, 540 and 620.
			if(PlayerPrefs.GetInt("coins",0)-(this.dragonPrice + 80*this.dragonCurrent)<0)
			{
				return;
			}
			
			this.dragonCurrent++;
			PlayerPrefs.SetInt("skill" + BoxSkill.TypeSkill.dragon,this.dragonCurrent);
			for(int i=0;i<this.dragonCurrent;i++)
				this.dragonCoin[i].gameObject.SetActive(true);
			PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins",0)-(this.dragonPrice + 80*(this.dragonCurrent-1)));
			this._dragonPrice.text = string.Empty + (this.dragonPrice + 80*this.dragonCurrent);
			this.coin.text = string.Empty + PlayerPrefs.GetInt("coins",0);
			
			
		}
	}
	
	void buyPotNoJump(OTObject obj)
	{
		if (Input.touchCount > 0 &&
		    Input.GetTouch (0).phase == TouchPhase.Began || Input.GetMouseButtonDown(0))
		{

			if(this.noJumpCurrent> 4)
				return;


			Debug.Log("CEna : " + this.noJumpPrice + " -> " + this.noJumpCurrent + " -> " + (this.noJumpPrice + 20*this.noJumpCurrent));
			// No-jump potion levels cost 50, 70, 90, 110 and 130; the no-attack potion uses the
			// same steps.
			if(PlayerPrefs.GetInt("coins",0)-(this.noJumpPrice + 20*this.noJumpCurrent)<0)
			{
				return;
			}
			
			this.noJumpCurrent++;
			PlayerPrefs.SetInt("skill" + BoxSkill.TypeSkill.potNoJump,this.noJumpCurrent);
			for(int i=0;i<this.noJumpCurrent;i++)
				this.noJumpCoin[i].gameObject.SetActive(true);
			PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins",0)-(this.noJumpPrice + 20*(this.noJumpCurrent-1)));
			this._noJumpPrice.text = string.Empty + (this.noJumpPrice + 20*this.noJumpCurrent);
			this.coin.text = string.Empty + PlayerPrefs.GetInt("coins",0);
			
			
		}
	}
	
	void buyPotNoAttack(OTObject obj)
	{
		if (Input.touchCount > 0 &&
		    Input.GetTouch (0).phase == TouchPhase.Began || Input.GetMouseButtonDown(0))
		{

			if(this.noAttackCurrent> 4)
				return;



			if(PlayerPrefs.GetInt("coins",0)-(this.noAttackPrice + 20*this.noAttackCurrent)<0)
			{
				return;
			}
			
			this.noAttackCurrent++;
			PlayerPrefs.SetInt("skill" + BoxSkill.TypeSkill.potNoAttack,this.noAttackCurrent);
			for(int i=0;i<this.noAttackCurrent;i++)
				this.noAttackCoin[i].gameObject.SetActive(true);
			PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins",0)-(this.noAttackPrice + 20*(this.noAttackCurrent-1)));
			this._noAttackPrice.text = string.Empty + (this.noAttackPrice + 20*this.noAttackCurrent);
			this.coin.text = string.Empty + PlayerPrefs.GetInt("coins",0);
			
			
		}
	}


	void Play(OTObject obj)
	{
		if (Input.touchCount > 0 &&
		    Input.GetTouch (0).phase == TouchPhase.Began || Input.GetMouseButtonDown(0))
		{
			AdvertisementHandler.HideAds();
			Application.LoadLevel("LoadlLevel");
		}
	}
}
