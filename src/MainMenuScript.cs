/*
 * Runs the main menu scene. Start reads saved progress from PlayerPrefs (mission level, coins,
 * local scores, daily-hunt counters), wires each OTSprite's onInput to a handler, may request a
 * PlayHaven placement, and may grant a once-per-UTC-day coin reward. The panel handlers slide the
 * mission, leaderboard and skills panels between an on-screen x of 198.7471 and an off-screen x of
 * 1500, and hide the daily-hunt texts while a panel is open. The hunterCooldown coroutine counts
 * down the seconds left in the UTC day and redraws the daily-hunt texts once a second.
 */
using UnityEngine;
using System;
using System.Collections;

public class MainMenuScript : MonoBehaviour {
	public OTSprite playButton;
	public OTSprite missionButton;
	public OTSprite missionButtonExit;
	public OTSprite missionPanel;
	public OTSprite leaderBoradPanel;
	public OTSprite leaderBoradButton;
	public OTTextSprite leaderBoradNames;
	public OTTextSprite leaderBoradScores;
	public OTSprite leaderBoradExit;
	public OTTextSprite[] listOfRecords;
	public OTSprite itemPopUp;
	public OTSprite commercialPopUp;
	public GameObject rewardPopUp;
	public OTSprite buttonForRewardPopUp;
	public OTSprite skillsButton;
	public OTSprite skillsPanel;
	
	public OTSprite skillsExit;
	
	public GameObject facebookLoginPopUp;
	public OTSprite missionReset;

	
	public OTTextSprite [] dialy;
	public OTTextSprite dialyHunt;
	public OTTextSprite dialyHunt2;
	public OTTextSprite dialyHunt3;
	public OTTextSprite dialyHuntReward;

	public OTTextSprite missionDescriptions;
	public OTTextSprite missionNumber;
	public OTTextSprite missionRewardDesc;
	public OTTextSprite coins;
	
	bool missionPanelShow= false;
	/// <summary>
	/// Static, so it survives scene reloads and stays true after the first Start in a process; it
	/// gates the DontDestroyOnLoad calls and the daily-reward check to that first showing.
	/// </summary>
	public static bool mainMenuShowen=false;
	public float hours;
	public float minutes;
	/// <summary>
	/// Seconds left until UTC midnight, set in Start and decremented once a second by
	/// hunterCooldown.
	/// </summary>
	public float seconds;
	public PlayHaven.PlayHavenContentRequester playHaven;
	public PlayHaven.PlayHavenContentRequester playHavenMoreGame;
	private string name = "Input Name";
	Mission mission;
	// Use this for initialization
	void Start () {
		if (!mainMenuShowen) {
			DontDestroyOnLoad(playHaven);
			DontDestroyOnLoad(playHavenMoreGame);
		}
		AdvertisementHandler.HideAds();
		// The saved "levelMission" picks the current mission, with 0 when nothing is stored.
		mission= new Mission(PlayerPrefs.GetInt("levelMission",0));
		coins.text=""+PlayerPrefs.GetInt("coins",0);
		
		playButton.onInput = PlayGame;
		
		missionButton.onInput = Missions;
		missionButtonExit.onInput = MissionsExit;
		Debug.Log(mission);
		missionDescriptions.text = mission.getMission();
		missionRewardDesc.text = mission.getRewardDesc();
		missionNumber.text = "MISSION: "+(mission.currentLevel+1);


		buttonForRewardPopUp.onInput = HideRewardPopUp;
		missionReset.onInput = MissionsReset;

		// Fades the mission button's tint to grey and back, looping without end.
		new OTTween(missionButton, 1f, OTEasing.Linear)
			.Tween("tintColor", new Color(0.5f, 0.5f, 0.5f), OTEasing.StrongOut)
				.PingPong().Loop();

		
		// The counter is raised before the readiness check, so the first menu show tests a count
		// of 1, which is never ready.
		PlayHavenControl.incrementMenuShow ();

		if (PlayHavenControl.isCommercialReddy ()) {
			// Example: count 24 is ready (above 10 and a multiple of 3) and 24 % 8 is 0, so the
			// more-games placement is requested. Count 15 is ready but 15 % 8 is 7, so the regular
			// placement is requested.
			if (PlayHavenControl.numberOfMenuShowen % 8 == 0) {
				playHavenMoreGame.Request ();
			} else {
				playHaven.Request ();
			}
				}
		
		
		
		leaderBoradButton.onInput = LeaderBoard;
		leaderBoradExit.onInput = LeaderBoardExit;
		LeaderBoards lboard = new LeaderBoards();
		// getLocalLeaderBoard is called once per field; index 0 fills the names text and index 1
		// fills the scores text.
		leaderBoradNames.text = lboard.getLocalLeaderBoard()[0];
		leaderBoradScores.text = lboard.getLocalLeaderBoard()[1];
		skillsButton.onInput = Skills;
		skillsExit.onInput = SkillsExit;
		
		Debug.Log("Time: "+DateTime.UtcNow);
		// The reward needs three things: the first Start in this process, a player who has played
		// before, and a stored "lastReward" that differs from today's UTC date as text. When all
		// hold, it adds 100 coins, saves today's date and zeroes both daily-hunt counters.
		if (!mainMenuShowen) {
						if (PlayerPrefs.GetInt ("firstPlay", 0) == 1) {
								if (!PlayerPrefs.GetString ("lastReward", "0").Equals (DateTime.UtcNow.Date.ToString ())) {
										rewardPopUp.SetActive (true);
										PlayerPrefs.SetString ("lastReward", DateTime.UtcNow.Date.ToString ());
										Debug.Log ("Upisano Novo Vreme: " + DateTime.UtcNow.Date.ToString ());
										PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt ("coins", 0) + 100);
										coins.text=""+PlayerPrefs.GetInt("coins",0);
										PlayerPrefs.SetInt ("todayHunt", 0);
										PlayerPrefs.SetInt ("todayHuntNeededFinished", 0);
								}
						
				}
		}
		// "firstPlay" becomes 1 only at the end of Start. So the very first launch shows this
		// popup and skips the daily reward, and later launches do the reverse.
		if (PlayerPrefs.GetInt ("firstPlay", 0) == 0) {
				facebookLoginPopUp.gameObject.SetActive(true);
		}
		Debug.Log("Do kraja dana: "+(24-DateTime.UtcNow.Hour)+":"+(60- DateTime.UtcNow.Minute)*60+":"+DateTime.UtcNow.Second);
		// Example at 13:20:15 UTC: (24−13)·3600 = 39600, minus 1200 is 38400, minus 15 is 38385
		// seconds, which is 10:39:45.
		seconds = (24 - DateTime.UtcNow.Hour )* 3600;
		seconds = seconds - DateTime.UtcNow.Minute*60;
		seconds =seconds - DateTime.UtcNow.Second;
		var timeSpan = TimeSpan.FromSeconds(seconds);
		// The countdown runs only while the daily hunt is unfinished; otherwise the hunt texts are
		// set once to a completed state and no coroutine starts.
		if(PlayerPrefs.GetInt("todayHuntNeededFinished",0)==0)
		StartCoroutine(hunterCooldown(seconds));
		else{
						dialyHunt.text = "Dialy hunter";
						dialyHunt3.text = "COMPLETED";
						dialyHunt2.text = string.Empty;
						dialyHuntReward.text =string.Empty;
				}
		Debug.Log("Do kraja dana sekundi: "+timeSpan.Hours+":"+ timeSpan.Minutes+":"+timeSpan.Seconds);
		setListOfRecords();
		PlayerPrefs.SetInt ("firstPlay", 1);
		mainMenuShowen = true;
	}
	
	// Update is called once per frame
	void Update () {
	}
	/// <summary>
	/// Each handler acts only in a frame where a touch begins or the left mouse button goes down.
	/// Here that counts one more game in "games" and opens the item popup.
	/// </summary>
	public void PlayGame (OTObject obj) {
		if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetMouseButtonDown(0))
		{

			AdvertisementHandler.ShowAds();
			PlayerPrefs.SetInt("games",PlayerPrefs.GetInt("games",0)+1);
			itemPopUp.gameObject.SetActive(true);
		}	
	}
	/// <summary>
	/// Opening a panel moves it on-screen in 0.5 s and sends the other two panels off-screen in 0.7
	/// s, so only one panel is shown at a time.
	/// </summary>
	public void Missions (OTObject obj) {
		if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetMouseButtonDown(0))
		{
			setDialyActive(false);

			new OTTween(missionPanel, 0.5f, OTEasing.ExpoInOut)
				.Tween("position", new Vector2(198.7471f, 46.39f));
			new OTTween(leaderBoradPanel, 0.7f, OTEasing.ExpoInOut)
				.Tween("position", new Vector2(1500, 46.39f));
			new OTTween(skillsPanel, 0.7f, OTEasing.ExpoInOut)
				.Tween("position", new Vector2(1500, 46.39f));
		}	
	}
	
	public void LeaderBoard (OTObject obj) {
		if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetMouseButtonDown(0))
		{
			setDialyActive(false);

			new OTTween(leaderBoradPanel, 0.5f, OTEasing.ExpoInOut)
				.Tween("position", new Vector2(198.7471f, 46.39f));
			new OTTween(missionPanel, 0.7f, OTEasing.ExpoInOut)
				.Tween("position", new Vector2(1500, 46.39f));
			new OTTween(skillsPanel, 0.7f, OTEasing.ExpoInOut)
				.Tween("position", new Vector2(1500, 46.39f));
		}	
	}
	public void Skills (OTObject obj) {
		if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetMouseButtonDown(0))
		{
			setDialyActive(false);

		
			new OTTween(skillsPanel, 0.5f, OTEasing.ExpoInOut)
				.Tween("position", new Vector2(198.7471f, 46.39f));
			new OTTween(leaderBoradPanel, 0.7f, OTEasing.ExpoInOut)
				.Tween("position", new Vector2(1500, 46.39f));
			new OTTween(missionPanel, 0.7f, OTEasing.ExpoInOut)
				.Tween("position", new Vector2(1500, 46.39f));
		}	
	}
	/// <summary>
	/// Closing a panel restores the daily-hunt texts hidden when it opened.
	/// </summary>
	public void MissionsExit (OTObject obj) {
		if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetMouseButtonDown(0))
		{
			setDialyActive(true);

			new OTTween(missionPanel, 0.7f, OTEasing.ExpoInOut)
				.Tween("position", new Vector2(1500, 46.39f));
		}	
	}
	
	public void LeaderBoardExit (OTObject obj) {
		if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetMouseButtonDown(0))
		{setDialyActive(true);

			new OTTween(leaderBoradPanel, 0.7f, OTEasing.ExpoInOut)
				.Tween("position", new Vector2(1500, 46.39f));
		}	
	}
	public void SkillsExit (OTObject obj) {
		if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetMouseButtonDown(0))
		{
			setDialyActive(true);

			new OTTween(skillsPanel, 0.7f, OTEasing.ExpoInOut)
				.Tween("position", new Vector2(1500, 46.39f));
		}	
	}

	/// <summary>
	/// Wipes saved progress: mission level, coins, the eight "localScore1"…"localScore8" entries
	/// and the six skill keys. It then redraws the mission, coin, leaderboard and records texts
	/// from the cleared values.
	/// </summary>
	public void MissionsReset (OTObject obj) {
		if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetMouseButtonDown(0))
		{
			PlayerPrefs.SetInt("levelMission",0);
			PlayerPrefs.SetInt("coins",0);
			mission.currentLevel=0;
			missionDescriptions.text = mission.getMission();
			missionRewardDesc.text = mission.getRewardDesc();
			missionNumber.text = "MISSION: "+(mission.currentLevel+1);
			coins.text=""+PlayerPrefs.GetInt("coins",0);
			for(int i=1;i<=8;i++)
			{	
				PlayerPrefs.SetInt("localScore"+i,0);
				
			}
			LeaderBoards lboard = new LeaderBoards();
			leaderBoradNames.text = lboard.getLocalLeaderBoard()[0];
			leaderBoradScores.text = lboard.getLocalLeaderBoard()[1];

			PlayerPrefs.SetInt("skill"+BoxSkill.TypeSkill.speed,0);
			PlayerPrefs.SetInt("skill"+BoxSkill.TypeSkill.dragon,0);
			PlayerPrefs.SetInt("skill"+BoxSkill.TypeSkill.invisibility,0);
			PlayerPrefs.SetInt("skill"+BoxSkill.TypeSkill.jump,0);
			PlayerPrefs.SetInt("skill"+BoxSkill.TypeSkill.potNoAttack,0);
			PlayerPrefs.SetInt("skill"+BoxSkill.TypeSkill.potNoJump,0);
			setListOfRecords();

		}	
	}

	public void HideRewardPopUp(OTObject obj){
		if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetMouseButtonDown(0))
		{
		rewardPopUp.SetActive(false);
		}
		}
	/// <summary>
	/// Loops until the coroutine is stopped or this object is destroyed. Each second it decrements
	/// the seconds field and redraws the texts, swapping every digit 0 for the letter o. Example:
	/// 10 h 0 min 5 s shows as "1o*o*5".
	/// </summary>
	IEnumerator hunterCooldown(float sec){
		while (true) {
	
						yield return new WaitForSeconds (1);
						var timeSpan = TimeSpan.FromSeconds (seconds--);
			string  text  = "Dialy hunter      of       "+timeSpan.Hours+"*"+ timeSpan.Minutes+"*"+timeSpan.Seconds;
			text = text.Replace('0','o');
			string  text2  = ""+PlayerPrefs.GetInt("todayHunt",0);
			text2 = text2.Replace('0','o');
			dialyHunt.text = text;
			dialyHunt2.text = text2;
			// Displays the saved daily target, or 100 when none is stored.
			string  text3  = ""+PlayerPrefs.GetInt("todayHuntNeeded",100);
			text3 = text3.Replace('0','o');
			dialyHunt3.text = text3;
			string text4 = "Reward 100 coins";
			text4 = text4.Replace('0','o');

			dialyHuntReward.text = text4;

				}
	}

	/// <summary>
	/// Needs at least four entries in listOfRecords: games played, the top local score
	/// ("localScore1"), enemies killed, and the mission level.
	/// </summary>
	public void setListOfRecords(){
		listOfRecords[0].text = ""+PlayerPrefs.GetInt("games",0);
		listOfRecords[1].text = ""+PlayerPrefs.GetInt("localScore"+1,0);
		listOfRecords[2].text = ""+PlayerPrefs.GetInt("killedEnemies",0);
		listOfRecords[3].text = ""+PlayerPrefs.GetInt("levelMission",0);
		}
	/// <summary>
	/// Shows or hides every daily-hunt text sprite together.
	/// </summary>
	private void setDialyActive(bool b){
		for (int i=0; i<dialy.Length; i++) {
						dialy[i].gameObject.SetActive (b);
				}
	}
	public void hideCommercialPopUp(){
		commercialPopUp.gameObject.SetActive(false);
	}

}	
