using UnityEngine;
using System.Collections;

public class LoadingScreen : MonoBehaviour {


	public GameObject advertisement;
	// Use this for initialization
	void Start () {
		StartCoroutine(waithForStart());
		DontDestroyOnLoad(advertisement);
	}

	// Update is called once per frame
	void Update () {

	}

	IEnumerator waithForStart()
	{
		yield return new WaitForSeconds(6f);
		Application.LoadLevel("MainMenu");
	}
}
