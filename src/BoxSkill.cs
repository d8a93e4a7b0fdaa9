/*
 * A shop box for one skill, whose level from 0 to 5 is stored in PlayerPrefs under "skill" plus
 * the enum name. Start and each purchase show one level sprite per owned level.
 */
using UnityEngine;

public class BoxSkill : MonoBehaviour
{
    public enum TypeSkill
    {
        speed,
        jump,
        potNoJump,
        potNoAttack,
        dragon,
        invisibility
    };
    public OTSprite upgrade;
    public int price;
    public OTSprite[] level;
    public TypeSkill currentActiveStill;

	// Use this for initialization
	void Start ()
    {
        // level must hold at least as many sprites as the stored level.
        for (int i = 0; i < PlayerPrefs.GetInt("skill" + currentActiveStill, 0); i++)
        {
            level[i].gameObject.SetActive(true);
        }
        upgrade.onInput = new OTObject.ObjectDelegate(Upgrade);
    }
	
	public void Upgrade (OTObject obj)
    {
        // && binds tighter than ||, so this reads as a began touch or a mouse press.
        if (Input.touchCount>0 && Input.GetTouch(0).phase == TouchPhase.Began || Input.GetMouseButtonDown(0))
        {
            Debug.Log("Radi: " + PlayerPrefs.GetInt("skill" + currentActiveStill, 0));
            // Example: level 2, 100 coins and a price of 40 give level 3 and 60 coins; spending
            // down to exactly 0 coins is allowed.
            if(PlayerPrefs.GetInt("skill" + currentActiveStill, 0)+1<=5 &&  PlayerPrefs.GetInt("coins", 0) - price >= 0)
            {
                PlayerPrefs.SetInt("skill" + currentActiveStill, PlayerPrefs.GetInt("skill" + currentActiveStill, 0) + 1);
                PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins", 0) - price);
            }
            for (int i = 0; i < PlayerPrefs.GetInt("skill"+currentActiveStill, 0); i++)
            {
                level[i].gameObject.SetActive(true);
            }
            GameObject.Find("MainMenu").GetComponent<MainMenuScript>().coins.text = "" + PlayerPrefs.GetInt("coins", 0);
        }
	}
}
