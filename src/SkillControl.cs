/*
 * Pages through three groups of store boxes, showing one box at a time. The three menu sprites
 * each pick a group and show its first box, and the next button steps to the following box in the
 * current group, wrapping to the first. currentInRow is the shared index into whichever array
 * currentActiveStill selects, so every group switch resets it to 0.
 */
using UnityEngine;

public class SkillControl : MonoBehaviour {
	public OTSprite[] utilites;
	public OTSprite[] powerUp;
	public OTSprite[] store;
	public OTSprite utilitesMenu;
	public OTSprite powerUpMenu;
	public OTSprite storeMenu;
	/// <summary>
	/// Starts at 0 and currentActiveStill defaults to utilites, its first enum value, which matches
	/// the box Start shows.
	/// </summary>
	private int currentInRow;
	public enum ActiveSkill{utilites,powerUp,store};
	public ActiveSkill currentActiveStill;
	public OTSprite nextButton;
	// Use this for initialization
	void Start () {
		nextButton.onInput=NextBox;
		utilitesMenu.onInput=Utilites;
		powerUpMenu.onInput=PowerUp;
		storeMenu.onInput=Store;
		utilites[currentInRow].gameObject.SetActive(true);

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Acts only on a fresh touch or mouse press, hides every box, then advances with wraparound;
	/// with 3 boxes the index goes 0, 1, 2, 0.
	/// </summary>
	public void NextBox(OTObject obj){
		if ( Input.touchCount > 0  &&
		    Input.GetTouch (0).phase == TouchPhase.Began || Input.GetMouseButtonDown(0)) {
			hideAllBox ();
			switch (currentActiveStill) {
			case ActiveSkill.powerUp:
				if(currentInRow+1<powerUp.Length){
					currentInRow++;
				}else
					currentInRow=0;
				powerUp[currentInRow].gameObject.SetActive(true);
				break;
			case ActiveSkill.store:
				if(currentInRow+1<store.Length){
					currentInRow++;
				}else
					currentInRow=0;
				store[currentInRow].gameObject.SetActive(true);
				break;
				
			case ActiveSkill.utilites:
				if(currentInRow+1<utilites.Length){
					currentInRow++;
				}else
					currentInRow=0;
				utilites[currentInRow].gameObject.SetActive(true);
				break;
			}
		}
	}
	/// <summary>
	/// Same pattern in each menu handler: hide all boxes, reset the index, show the group's first
	/// box and remember the group.
	/// </summary>
	public void Store(OTObject obj){
		if ( Input.touchCount > 0  &&
		    Input.GetTouch (0).phase == TouchPhase.Began || Input.GetMouseButtonDown(0)) {
			hideAllBox ();
			currentInRow=0;
			store[currentInRow].gameObject.SetActive(true);
			currentActiveStill=ActiveSkill.store;
		}
	}

	public void Utilites(OTObject obj){
		if ( Input.touchCount > 0  &&
		    Input.GetTouch (0).phase == TouchPhase.Began || Input.GetMouseButtonDown(0)) {
			hideAllBox ();
			currentInRow=0;
			utilites[currentInRow].gameObject.SetActive(true);
			currentActiveStill=ActiveSkill.utilites;
		}
	}
	
	public void PowerUp(OTObject obj){
		if ( Input.touchCount > 0  &&
		    Input.GetTouch (0).phase == TouchPhase.Began || Input.GetMouseButtonDown(0)) {
			hideAllBox ();
			currentInRow=0;
			powerUp[currentInRow].gameObject.SetActive(true);
			currentActiveStill=ActiveSkill.powerUp;
		}
	}

	/// <summary>
	/// Deactivates every box in all three groups, so after any handler at most one box is visible.
	/// </summary>
	private void hideAllBox(){
		for (int i=0; i<powerUp.Length; i++) {
						powerUp [i].gameObject.SetActive (false);
				}
		for (int i=0; i<utilites.Length; i++) {
			utilites [i].gameObject.SetActive (false);
		}
		for (int i=0; i<store.Length; i++) {
			store [i].gameObject.SetActive (false);
		}
	}
}
