/*
 * Holds the ladder of missions, where the current level indexes a description, a type code, a
 * requirement and a coin reward from parallel arrays. Completing a mission adds its reward to the
 * saved coins and stores the next level in "levelMission". The mission type is kept in a static
 * field that each constructor call overwrites, so it always follows the most recently built
 * Mission.
 */
using UnityEngine;

public class Mission{
	public bool isOneMissionComplted;
	public int currentLevel;
	/// <summary>
	/// Shared by every instance; the constructor overwrites it with the type of its level.
	/// </summary>
	public static TypeOfMission typeofMission = TypeOfMission.kills;
	private string missionMessage;
	public enum TypeOfMission{
		meters,kills,hits,buildings
		
	};
	public string [] missionDescription = {
		"Kill over 1o enemies\nin a game",
		"Reach over 3oo meters", 
		"Make over 5 hits\nin a row",
		"Jump on 3 buildings\nin a game",
		"Kill over 15 enemies\nin a game",
		"Reach over 5oo meters",
		"Make over 1o hits\nin a row",
		"Jump on 5 buildings\nin a game",
		
		"Kill over 2o enemies\nin a game",
		"Reach over 7oo meters",
		"Make over 12 hits\nin a row",
		"Jump on 7 buildings\nin a game",
		
		"Kill over 25 enemies\nin a game",
		"Reach over 8oo meters",
		"Make over 15 hits\nin a row",
		"Jump on 8 buildings\nin a game",
		
		"Kill over 3o enemies\nin a game",
		"Reach over 9oo meters",
		"Make over 16 hits\nin a row",
		"Jump on 1o buildings\nin a game",
		
		"Kill over 35 enemies\nin a game",
		"Reach over 1ooo meters",
		"Make over 18 hits\nin a row",
		"Jump on 11 buildings\nin a game",
		
		"Kill over 4o enemies\nin a game",
		"Reach over 11oo meters",
		"Make over 2o hits\nin a row",
		"Jump on 12 buildings\nin a game",
		
		"Kill over 45 enemies\nin a game",
		"Reach over 12oo meters",
		"Make over 22 hits\nin a row",
		"Jump on 13 buildings\nin a game",
		
		"Kill over 5o enemies\nin a game",
		"Reach over 13oo meters",
		"Make over 25 hits\nin a row",
		"Jump on 14 buildings\nin a game",
		
		"Kill over 6o enemies\nin a game",
		"Reach over 15oo meters",
		"Make over 3o hits\nin a row",
		"Jump on 16 buildings\nin a game",
		
		"Kill over 7o enemies\nin a game",
		"Reach over 17oo meters",
		"Make over 35 hits\nin a row",
		"Jump on 2o buildings\nin a game",
		
		"Kill over 8o enemies\nin a game",
		"Reach over 19oo meters",
		"Make over 4o hits\nin a row",
		"Jump on 25 buildings\nin a game",
		
		"Kill over 85 enemies\nin a game",
		"Reach over 22oo meters",
		"Make over 42 hits\nin a row",
		"Jump on 27 buildings\nin a game",
		
		"Kill over 9o enemies\nin a game",
		"Reach over 25oo meters",
		"Make over 45 hits\nin a row",
		"Jump on 3o buildings\nin a game",
		
		"Kill over 1oo enemies\nin a game",
		"Reach over 3ooo meters",
		"Make over 5o hits\nin a row",
		"Jump on 35 buildings\nin a game",
		"Missions Completed"
	};
	/// <summary>
	/// Codes follow the enum order, 0 meters, 1 kills, 2 hits, 3 buildings. Example: level 1 is
	/// code 0, "Reach over 3oo meters", with requirement 300 and reward 60.
	/// </summary>
	public int [] typeofMissionInt = {
		1,
		0,
		2,
		3,
		1,
		0,
		2,
		3,
		1,
		0,
		2,
		3,
		1,
		0,
		2,
		3,
		1,
		0,
		2,
		3,
		1,
		0,
		2,
		3,
		1,
		0,
		2,
		3,
		1,
		0,
		2,
		3,
		1,
		0,
		2,
		3,
		1,
		0,
		2,
		3,
		1,
		0,
		2,
		3,
		1,
		0,
		2,
		3,
		1,
		0,
		2,
		3,
		1,
		0,
		2,
		3,
		1,
		0,
		2,
		3,
		0


		
	};
	public int[] missionRewards = {
		50,
		60,
		70,
		80,

		100,
		120,
		140,
		140,

		160,
		170,
		180,
		200,

		210,
		220,
		230,
		240,

		250,
		260,
		270,
		280,

		300,
		310,
		320,
		330,
		
		340,
		350,
		360,
		370,
		
		370,
		370,
		370,
		370,

		370,
		370,
		380,
		380,

		400,
		410,
		420,
		430,

		450,
		460,
		470,
		480,



		500,
		510,
		520,
		525,
		530,
		535,
		545,
		550,
		560,
		565,
		570,
		580,
		600,
		610,
		620,
		630,
		600
		
		
	};
	public int [] missionRequirements= {
		10,
		300,
		5,
		3,
		15,
		500,
		10,
		5,
		20,
		700,
		12,
		7,

		25,
		800,
		15,
		8,
		30,
		900,
		16,
		10,
		

		35,
		1000,
		18,
		11,
		

		40,
		1100,
		20,
		12,
		

		45,
		1200,
		22,
		13,
		
		50,
		1300,
		25,
		14,
		
		60,
		1500,
		30,
		16,
		
		70,
		1700,
		35,
		20,

		80,
		1900,
		40,
		25,

		85,
		2200,
		42,
		27,

		90,
		2500,
		45,
		30,

		100,
		3000,
		50,
		35,
		2000
	};
	/// <summary>
	/// The level must be a valid index into typeofMissionInt.
	/// </summary>
	public Mission(int currentLevel){

		this.currentLevel=currentLevel;
		typeofMission=(TypeOfMission)typeofMissionInt[this.currentLevel] ;
		Debug.Log("current level : " + typeofMission);
	}
	public string getMission(){
		return missionDescription[currentLevel];
		
	}
	/// <summary>
	/// Returns the description one level back, so it fits after a completion has advanced the
	/// level; it needs currentLevel to be at least 1.
	/// </summary>
	public string getMissionCompleted(){
		return missionDescription[currentLevel-1];
		
	}
	/// <summary>
	/// A value at or above the requirement counts as done. Example at level 0 with 12 kills: 12 ≥
	/// 10, so coins rise by 50 and "levelMission" is saved as 1, since the += runs before the save.
	/// </summary>
	public  bool isMetersCompleted(int meters){
		if (meters >= missionRequirements [currentLevel]) {
			Debug.Log ("Done");
					isOneMissionComplted = true;	
				
			PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt ("coins", 0) + missionRewards [currentLevel]);
			PlayerPrefs.SetInt ("levelMission", currentLevel += 1);
						return true;
		
				}
		return false;
	}
	public  bool isKillsCompleted(int kills){
		if (kills >= missionRequirements[currentLevel]) {
			Debug.Log("Done");
			isOneMissionComplted=true;

			PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins",0)+missionRewards[currentLevel]);
			PlayerPrefs.SetInt("levelMission",currentLevel+=1);
					 return true;
		
		}
		return false;
	}
	public string getRewardDesc(){
		return ""+missionRewards[currentLevel];
	}
}
