/*
 * Counts games played and continues used in PlayerPrefs and reports Social achievements at fixed
 * thresholds, along with score bands for a high score. Check_Achivements_A and Check_Achivements_C
 * each increment and save their counter before testing it, so each call counts one event. Unlike
 * Check_Achivements_B, they report only the single band the new count falls in.
 */
using UnityEngine;

public class Game_Achivement : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	
	}

	public void Check_Achivements_A()
	{
		// A missing key reads as 0, so the first call stores 1.
		int played_games = PlayerPrefs.GetInt("games_played");
		played_games++;
		
		PlayerPrefs.SetInt("games_played", played_games);
		// Counts 1 to 4 report nothing, and each range excludes its upper bound, so the 25th game
		// reports only the second band.
		if (played_games >= 5 && played_games < 25)
		{
			// A progress of 100 marks the achievement complete, and the callback ignores whether
			// reporting succeeded.
			Social.ReportProgress("ACHIEVEMENT_ID_RETIARIUS", 100, (bool success) => { });

		}else
		if (played_games >= 25 && played_games < 50)
		{
			
			Social.ReportProgress("ACHIEVEMENT_ID_LOCUSTAE", 100, (bool success) => { });
		}else
			if (played_games >= 50 && played_games < 100)
		{
			
			Social.ReportProgress("ACHIEVEMENT_ID_SECUTOR", 100, (bool success) => { });
		}else
			if (played_games >= 100)
		{
			
			Social.ReportProgress("ACHIEVEMENT_ID_SPICULUM", 100, (bool success) => { });
		}
	}

	public void Check_Achivements_B(int high_score)
	{
		// Every band reached is reported, the lower ones too, so a score past several bands unlocks
		// them all; scores below 100 report nothing.
		if (high_score >= 100)
		{
			
			Social.ReportProgress("ACHIEVEMENT_ID_100", 100, (bool success) => { });
		}
		if (high_score >= 300)
		{
			
			Social.ReportProgress("ACHIEVEMENT_ID_300", 100, (bool success) => { });
		}
		if (high_score >= 500)
		{
			
			Social.ReportProgress("ACHIEVEMENT_ID_500", 100, (bool success) => { });
		}
		if (high_score >= 1000)
		{
			
			Social.ReportProgress("ACHIEVEMENT_ID_1000", 100, (bool success) => { });
		}
		if (high_score >= 1500)
		{
			
			Social.ReportProgress("ACHIEVEMENT_ID_1500", 100, (bool success) => { });
		}
	}

	public void Check_Achivements_C()
	{
		int continue_used = PlayerPrefs.GetInt("continue_used");
		continue_used++;
		
		PlayerPrefs.SetInt("continue_used", continue_used);
		// The bands are 10-19, 20-29, 30-49 and 50 and up, and fewer than 10 continues report
		// nothing.
		if (continue_used >= 10 && continue_used < 20)
		{
			
			Social.ReportProgress("ACHIEVEMENT_ID_MIRMILLO", 100, (bool success) => { });
		}else
			if (continue_used >= 20 && continue_used < 30)
		{
			
			Social.ReportProgress("ACHIEVEMENT_ID_THRAEX", 100, (bool success) => { });
		}else
			if (continue_used >= 30 && continue_used < 50)
		{
			
			Social.ReportProgress("ACHIEVEMENT_ID_GALLUS", 100, (bool success) => { });
		}else
			if (continue_used >= 50)
		{
			
			Social.ReportProgress("ACHIEVEMENT_ID_HOPLOMACHUS", 100, (bool success) => { });
		}
	}
}
