/*
 * Builds the local leaderboard as a label column and a score column, read from localScore1 to
 * localScore10 and stopping at the first zero. For example, saved scores 500 and 300 give the
 * lines "1.. Local" and "2.. Local" against "500" and "300".
 */
using UnityEngine;

public class LeaderBoards  {


	public LeaderBoards()
	{
	}

	public string[] getLocalLeaderBoard()
	{
		string[] leaderBoardPlayers = new string[2];
		leaderBoardPlayers [0] = string.Empty;
		leaderBoardPlayers [1] = string.Empty;
		for(int i=1;i<=10;i++)
		{
			int currentScore = PlayerPrefs.GetInt ("localScore" + i,0);
			if(currentScore==0)
			{
			break;
			}
			leaderBoardPlayers[0] += i + ".. Local\n";
			leaderBoardPlayers[1] += string.Empty + currentScore + "\n";
			

		}

		return leaderBoardPlayers;
	}
}
