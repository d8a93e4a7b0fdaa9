/*
 * Counts how many times the menu has been shown in this process and decides whether to show an ad:
 * at counts 2, 5 and 8, then at every multiple of 3 above 10.
 */
using UnityEngine;

public class PlayHavenControl{
	public static int numberOfMenuShowen=0;
	public static void incrementMenuShow(){
				numberOfMenuShowen++;
	}
	public static bool isCommercialReddy(){
		if (numberOfMenuShowen == 2 || numberOfMenuShowen == 5 || numberOfMenuShowen == 8)
						return true;

		if (numberOfMenuShowen > 10 && numberOfMenuShowen % 3 == 0)
						return true;

		return false;
		}

}
