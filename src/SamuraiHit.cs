using UnityEngine;

public class SamuraiHit : MonoBehaviour {
	public OTSprite hit;
	public bool isHitActive=false;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
}
