/*
 * Shows a random gameplay tip on the loading screen and switches to the Samuraj Projekat scene
 * after five seconds.
 */
using UnityEngine;
using System.Collections;


public class LoadLevel : MonoBehaviour {

	public UnityEngine.Camera camera;
	public GameObject wallpapaer;
	public OTTextSprite text;
	// Use this for initialization
	void Start () {
		this.setRandomMessage ();
		// The scene change waits in a coroutine, so the tip stays on screen for the full five
		// seconds.
		StartCoroutine(waithForLoading());
	}
	
	// Update is called once per frame
	void Update () {


	
	}

	IEnumerator waithForLoading()
	{
		yield return new WaitForSeconds(5f);
		Application.LoadLevel("Samuraj Projekat");
	}

	private void setRandomMessage()
	{
		// Random.Range with int arguments excludes the upper bound, so number is 0 to 8 and each
		// value matches one of the nine cases.
		int number =Random.Range (0, 9);
		switch(number)
		{
			case 0:
			{
				this.text.text = "You can buy dragon \nfrom our store.";
				break;
			}
			case 1:
			{
				this.text.text = "Use the double \njump to climb the\nbuilding.";
				break;
			}
			case 2:
			{
				this.text.text = "Each killed enemy\nbrings you three\ngold coins.";
				break;
			}
			case 3:
			{
				this.text.text = "Improve your samurai\nin the \"skills\" panel.";
				break;
			}
			case 4:
			{
				this.text.text = "Solving the mission\nbrings you additional\nbonuses.";
				break;
			}
			case 5:
			{
				this.text.text = "Try the shield and\nbecome  untouchable\nfor opponents.";
				break;
			}
			case 6:
			{
				this.text.text = "Avoid toxins that \nare in the scene.";
				break;
			}
			case 7:
			{
				this.text.text = "Connect to Facebook\nand compete and\nbeat your friends.";
				break;
			}
			case 8:
			{
				this.text.text = "Enemies who are\nplaying with fire,\ncan not be destroyed.";
				break;
			}

		}
	}
}
