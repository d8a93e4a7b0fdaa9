/*
 * Holds one leaderboard row's name, score text and Facebook id, set together through setParameter;
 * the score is empty for friends without a score.
 */
using UnityEngine;

public class FacebookUser  {

	public string _name;
	public string _score;
	public string userId;
	// Use this for initialization
	void Start () {
	
	}
	

	public void setParameter(string name,string score,string id)
	{
		this._name = name;
		this._score = score;
		this.userId = id;
	}

	public void InviteUser(OTObject obj)
	{
		if (Input.touchCount > 0 &&
		    Input.GetTouch (0).phase == TouchPhase.Began || Input.GetMouseButtonDown(0))
		{
			Debug.Log("Invite User" + this.userId);
		}
	}

	public string toString()
	{
		return this.userId;
	}
}
