using UnityEngine;

public class FloorMove : MonoBehaviour {

	OTSprite floor;
	// Use this for initialization
	void Start () {
		floor = gameObject.GetComponent<OTSprite> ();
		new OTTween(floor,4f,OTEasing.Linear).Tween("position",new Vector2(-1985,-259.69f));
	}
	
	// Update is called once per frame
	void Update () {
	}
}
