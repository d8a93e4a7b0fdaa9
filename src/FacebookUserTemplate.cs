/*
 * Displays one leaderboard row and sends a Facebook app request to that row's user. setParameters
 * fills the labels and shows the invite button only when the score text is empty, which
 * FacebookManager uses for friends without a score. Tapping invite sends a request to the stored
 * id alone.
 */
using UnityEngine;

public class FacebookUserTemplate : MonoBehaviour {

	public OTTextSprite name;
	public OTTextSprite number;
	public OTTextSprite score;
	public OTSprite invite;
	public string id;


	// Use this for initialization
	void Start () {
		this.invite.onInput = InviteUser;
	}
	



	// Update is called once per frame
	void Update () {
	
	}



	public void setParameters(string _name,string _score,string _id,int num)
	{

		this.name.text = _name;
		this.score.text = _score;
		this.id = _id;
		this.number.text = num.ToString();
		if(!_score.Equals(string.Empty))
		{	
			this.invite.gameObject.SetActive(false);
		}
		else
		{
			this.invite.gameObject.SetActive(true);
		}
	}

	public void InviteUser(OTObject obj)
	{
		if (Input.touchCount > 0 &&
		    Input.GetTouch (0).phase == TouchPhase.Began || Input.GetMouseButtonDown(0))
		{
			Debug.Log("Invite User"+name);
			string[] a ={this.id};
			FB.AppRequest("Come to play Dragon Of Samurai!",a, string.Empty,null,null,"Try to beat my score.","Dragon Of Samurai",appRequestCallback);
		}
	}
	private void appRequestCallback (FBResult result) 
	{
	}
}
