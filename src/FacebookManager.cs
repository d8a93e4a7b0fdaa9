/*
 * Runs the Facebook login and the friends leaderboard popup in the menu. Start wires the button
 * handlers, then either initializes the SDK or goes straight to SetInit. Login or profile replies
 * flow through LogginFinish and APICallback into a /me request, then a /app/scores request.
 * Leaderboards merges that scores reply with the friends list into finalyUser.
 * showLeaderboardsNext pages finalyUser six entries at a time onto the facebookTemplate rows, and
 * lastUser is the shared cursor that Competition resets and NextSixt advances.
 */
using System;
using System.Collections.Generic;
using Facebook.MiniJSON;
using Facebook;
using UnityEngine;


public class FacebookManager : MonoBehaviour {

	/// <summary>
	/// Row widgets for one page; showLeaderboardsNext indexes up to six of them, so at least six
	/// must be assigned.
	/// </summary>
	public FacebookUserTemplate[] facebookTemplate;
	/// <summary>
	/// Index in finalyUser of the first entry of the next page; it is set to the end of the page
	/// just shown.
	/// </summary>
	public int lastUser=0;
	public OTSprite offlineButton;
	public OTSprite loginButton;
	public OTSprite externLoginButton;
	public OTSprite comptetetionButton;
	public OTSprite nextButton;
	/// <summary>
	/// Static so it can be read outside this object; it holds the player's own score from the
	/// /app/scores reply and stays 0 if the player has no entry.
	/// </summary>
	public static int myScore=0;
	public OTTextSprite status;
	public OTTextSprite name;
	public OTSprite exitPopUp;

	public GameObject facebookPopUp;
	public GameObject competitonPopUp;
	/// <summary>
	/// usersID, usersName and usersScore hold only entries from /app/scores, while allUsersID and
	/// allUsersName hold the player and then every friend, aligned by index.
	/// </summary>
	List<string> usersID = new List<string>();
	List<string> allUsersID = new List<string>();
	List<string> usersName = new List<string>();
	List<string> allUsersName = new List<string>();
	List<float> usersScore = new List<float>();
	/// <summary>
	/// Combined rows: scored entries in reply order, followed by friends with an empty score
	/// string.
	/// </summary>
	List<FacebookUser> finalyUser = new List<FacebookUser>();
	public bool isFirst=true;
	
	// Use this for initialization
	void Start () {
		loginButton.onInput=Login;
		externLoginButton.onInput=Login;
		offlineButton.onInput=Offline;
		this.nextButton.onInput=NextSixt;
		this.comptetetionButton.onInput=Competition;
		this.exitPopUp.onInput=HideCommpetition;
		
		// The saved flag is set by LogginFinish after a successful login, so later launches
		// initialize the SDK without a button press, with SetInit as the init callback.
		if(!FB.IsLoggedIn&&PlayerPrefs.GetInt("facebookInit",0)==1)
		{
			FB.Init(SetInit,HideUnity);
		}

		// An existing session skips init and goes straight to the profile request.
		if (FB.IsLoggedIn) {
			SetInit();
		}

	}


	void Update () {
	}

	// Logovanje na facebook.

	void SetInit()
	{
		status.text="INICIJALIZOVAN!";
		// Without a session this asks for login with email and publish permissions. Otherwise it
		// requests the player's id and first name and up to 1000 friends, whose reply goes to
		// APICallback.
		if(!FB.IsLoggedIn)
		{
			FB.Login("email,publish_actions", LogginFinish);
		}
		else
		{
			Debug.Log("Logovan");
			FB.API("/me?fields=id,first_name,friends.limit(1000).fields(first_name,id,picture)", HttpMethod.GET, APICallback);
			externLoginButton.gameObject.SetActive(false);
		}
		
	}
	private void HideUnity(bool isGameShown)
	{
	}
	private void LogginFinish(FBResult result) {
		status.text="Logovan!";
				// An error or a login that did not produce a session stops here, so the
				// facebookInit flag is saved only after a real login.
				if (result.Error != null) {
						status.text="GRESKA!";
						return;
				}
				else if (!FB.IsLoggedIn) 
				{
						status.text="Nije logovan";
						return;
				}
				else
				{
						status.text="Uspesno";
				}
				FB.API ("/me?fields=id,first_name,friends.limit(1000).fields(first_name,id,picture)", HttpMethod.GET, APICallback);
				PlayerPrefs.SetInt("facebookInit",1);
	}

	void APICallback(FBResult result)
	{
				if (result.Error != null) {
						status.text="GRESKA!";
						return;
				}
				else if (!FB.IsLoggedIn) 
				{
						// Unlike an error, a missing session does not return, so the reply is
						// still parsed below.
						status.text="Nije logovan";
				}
				else
				{
						status.text="Uspesno";
				}
				
				// The first_name from the profile reply fills both the status and name labels, and
				// the competition button is enabled.
				Dictionary<string, string> dict = Util.DeserializeJSONProfile(result.Text);
				string name = dict ["first_name"];
				
				status.text = "Moje ime: " + name;
				Debug.Log("My name: " + name);
				
				
				this.name.text = name;
				this.comptetetionButton.gameObject.SetActive(true);
				
				externLoginButton.gameObject.SetActive(false);
				
				// The player is added first, so index 0 of both lists is the player. Each friend
				// entry is then cast to a dictionary, and its id and first_name are appended in
				// the same order, keeping the two lists aligned.
				allUsersID.Add(FB.UserId);
				allUsersName.Add(name);
				List<object> users =  Util.DeserializeJSONFriends(result.Text);
				foreach(object friend in users)
				{
						
						Dictionary<string, object> user = (Dictionary<string,object>)friend;
						
						Debug.Log("name: " + (string)user["first_name"] + " -> " + (string)user["id"]);
						allUsersID.Add((string)user["id"]);
						allUsersName.Add((string)user["first_name"]);
						
						
				}
				
				// Scores are fetched only after the friends list is built, because Leaderboards
				// needs allUsersID to add friends who have no score.
				FB.API("/app/scores",HttpMethod.GET,Leaderboards);
								
				
	}

	void HideCommpetition(OTObject obj)
	{
		// && binds tighter than ||, so this reads as a touch that has just begun or a mouse press
		// this frame; every button handler here uses the same test.
		if (Input.touchCount > 0 &&
		    Input.GetTouch (0).phase == TouchPhase.Began || Input.GetMouseButtonDown(0))
		{

			competitonPopUp.SetActive(false);
		}
	}
	void Login(OTObject obj)
	{
		if (Input.touchCount > 0 &&
		    Input.GetTouch (0).phase == TouchPhase.Began || Input.GetMouseButtonDown(0))
		{
			// Login always starts from FB.Init, whose callback SetInit performs the actual login;
			// the popup closes at once.
			FB.Init(SetInit,HideUnity);
			facebookPopUp.SetActive(false);
		}
	}

	void Offline(OTObject obj)
	{
		if (Input.touchCount > 0 &&
		    Input.GetTouch (0).phase == TouchPhase.Began || Input.GetMouseButtonDown(0))
		{
			// Closes the popup without touching Facebook.
			facebookPopUp.SetActive(false);
		}
	}

	void Leaderboards( FBResult fbres)
	{
			// A reply that is not a JSON object or has no data leaves list empty, so only unscored
			// friends get added below.
			Dictionary<string, object> dict = Json.Deserialize (fbres.Text) as Dictionary<string, object>;
			object scoresh;
			List<object> list = new List<object>();
			if (dict != null && dict.TryGetValue ("data", out scoresh)) {
						list = (List<object>)scoresh;
				}

		Debug.Log ("Duzina liste: " + list.ToString());
			foreach (object score in list)
			{
					Dictionary<string, object> scorea = (Dictionary<string, object>) score;
					
					// Each entry must hold a user object with id and name and a numeric score. The
					// score is kept as a float in usersScore and as text in the FacebookUser row.
					Dictionary<string, object> user = (Dictionary<string, object>) scorea["user"];
					
					Debug.Log("User Name: " + user["id"] + "score: " + scorea["score"]);
					
					if(FB.UserId.Equals(user["id"]))
					{
						Debug.Log( user["name"].ToString() + " -> " + scorea["score"].ToString());
						usersID.Add(user["id"].ToString());
						usersName.Add(user["name"].ToString());
						usersScore.Add(float.Parse(scorea["score"].ToString()));
						FacebookUser fu = new FacebookUser();
						fu.setParameter(user["name"].ToString(),scorea["score"].ToString(),user["id"].ToString());
						finalyUser.Add(fu);
						// The player's own score is parsed again as an int into the static
						// myScore.
						myScore=int.Parse(scorea["score"].ToString());
						Debug.Log("PRONADJEN SAM: " + myScore);
						
					}
					else // sve ostale osobe koje su igrali
					{
						usersID.Add(user["id"].ToString());
						usersName.Add(user["name"].ToString());
						usersScore.Add(float.Parse(scorea["score"].ToString()));
						
						
						FacebookUser fu = new FacebookUser();
						fu.setParameter(user["name"].ToString(),scorea["score"].ToString(),user["id"].ToString());
						finalyUser.Add(fu);
						
						if(user["id"].ToString().Equals(FB.UserId))
						{
							myScore=0;
							Debug.Log ("PRONADJEN, bez skora");
							
						}
						
					}

			}
			// ii walks allUsersName in step with allUsersID, so it rises on both branches. Friends
			// already in usersID are skipped, and the rest are appended with an empty score, which
			// makes their row show the invite button.
			int ii = 0;
				foreach(string id in this.allUsersID)
				{
					// ako nisi igrao algoritam

					if(isUserPlayedGame(id)==true)
					{
						ii++;
						continue;
					}
					FacebookUser fuu = new FacebookUser();
					fuu.setParameter(allUsersName[ii],string.Empty,id);
					finalyUser.Add(fuu);
					ii++;
				}
		showLeaderboardsNext ();

	}

	/// <summary>
	/// Linear search of the scored ids; the merge above therefore compares every friend against
	/// every score entry.
	/// </summary>
	public bool isUserPlayedGame(string id)
	{
		foreach(string idd in this.usersID)
		{
			if(id.Equals(idd))
				return true;
		}
		return false;
	}

	public void showLeaderboardsNext()
	{
		// All rows are hidden first, so a short last page leaves no stale rows visible.
		for(int i=0;i<facebookTemplate.Length;i++)
		{
			this.facebookTemplate[i].gameObject.SetActive(false);
		}
		int start =0;
		int end = 0;
		start = this.lastUser;
		// A page holds at most six entries. With 14 entries and lastUser 6, end is 12; with
		// lastUser 12, end is 14 and only two rows are shown.
		if(this.lastUser+6<this.finalyUser.Count)
		{
			end =this.lastUser + 6;
		} 
		else
		{
			end =this.finalyUser.Count;
		}
		int tmp = 0;
		for(int i=start; i<end;i++)
		{
			this.facebookTemplate[tmp].gameObject.SetActive(true);
			// Each shown row fades in over 2 seconds. The number passed is i+1, the position in
			// finalyUser, not in the page.
			OTTween tw = new OTTween(this.facebookTemplate[tmp],2, OTEasing.Linear) ;
			tw.Tween("alpha",0,1,OTEasing.Linear);
			this.facebookTemplate[tmp].setParameters(this.finalyUser[i]._name,
			                                         this.finalyUser[i]._score,
			                                         this.finalyUser[i].userId,
			                                         i+1);
			tmp ++;
		}
		this.lastUser = end;
	}

	public void NextSixt(OTObject obj)
	{
		if (Input.touchCount > 0 &&
		    Input.GetTouch (0).phase == TouchPhase.Began || Input.GetMouseButtonDown(0))
		{
			// Once lastUser reaches the end, presses do nothing; only Competition starts paging
			// again from the top.
			if(this.lastUser<this.finalyUser.Count)
				showLeaderboardsNext();
		}
	}

	public void Competition(OTObject obj)
	{
		if (Input.touchCount > 0 &&
		    Input.GetTouch (0).phase == TouchPhase.Began || Input.GetMouseButtonDown(0))
		{
			// Resetting the cursor makes the popup open on the first six entries every time.
			this.lastUser = 0;


			this.competitonPopUp.SetActive(true);
			
			this.showLeaderboardsNext();
		}
	}
	

	
	public void ScoreCallback(FBResult result)
	{
		
	}



}
