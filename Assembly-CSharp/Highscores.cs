/*
 * Holds run scores in static fields and talks to Google Play Games. CalculateFinalScore combines
 * distance and bananas, SignUpAndroid signs the user in, and SubmitScoreAndroid reports to a
 * leaderboard, signing in first when needed. Global resets these statics between runs.
 */
using UnityEngine;


public class Highscores : MonoBehaviour
{
	public static Highscores instance;
	
	public static int bestScore;
	public static int bestSession;
	
	public static float scoreFactor = 2;
	
	public static float progressScore = 0;
	
	public static int progressScoreI;
	
	public static int bananaScore;
	
	public static int finalScore;
	
	private static int totalBananas;
	
	public static int CalculateFinalScore()
	{
		// Each banana counts 10, so a distance of 500 with 7 bananas gives 570.
		finalScore = progressScoreI + bananaScore*10;
		return finalScore;
	}
	
	private void AddBananas(int bananas) {
		PlayerPrefs.SetInt("TotalBananas", totalBananas + bananas);
	}

	
	public void SignUpAndroid()
	{
				GooglePlayGames.PlayGamesPlatform.Activate();
				
				Social.localUser.Authenticate((bool success) => {
					if (success) {
						
						Debug.Log ("success" );
						Social.ShowLeaderboardUI();
						// After a sign-in, an open highscores or options panel is closed and the
						// previous GUI is reshown.
						if(Global.instance.CurrentMenuState == Global.MenuState.eHighscores)
						{
							Global.instance.ToggleHighscoreGUI();
							Global.instance.TogglePreviousGUI();
							
						}
						else if(Global.instance.CurrentMenuState == Global.MenuState.eOptions)
						{
							Global.instance.ToggleOptionsGUI();
							Global.instance.TogglePreviousGUI();
							
						}
					} else {
						Debug.Log ("nope!");
					}
				});
	}
	
	public static void SubmitScoreAndroid(int score)
	{
		GooglePlayGames.PlayGamesPlatform.Activate();
		
		if(Social.localUser.authenticated )
		{
			// The reported value is recomputed by CalculateFinalScore, and the result callback
			// does nothing.
			Social.ReportScore(CalculateFinalScore(), "YOUR_LEADERBOARD_ID", (bool success) => {return;});
		
		}else{
			Social.localUser.Authenticate((bool successAuth) => {
				if (successAuth) {
					Social.ReportScore(CalculateFinalScore(), "YOUR_LEADERBOARD_ID", (bool success) => {return;});
				
				} else {
					Debug.Log ("nope!");
				}
			});
		}
		
		
	}
	
}
