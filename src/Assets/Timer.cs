/*
 * Measures a run's score as seconds survived and keeps one high score per menu mode in
 * PlayerPrefs. New records go to leaderboards and achievements through Unity's Social API, backed
 * by Google Play Games. Update follows the Cannon state on the main camera: MENU shows the mode's
 * best, START zeroes score, and INGAME adds frame time unless paused. END compares score with the
 * mode's record every frame and fills the game-over texts. ColourBlend reads the public score
 * field.
 */
using UnityEngine;
using System;
using GooglePlayGames;
using UnityEngine.UI;

// getter and setter for score time and highscore
public class Timer : MonoBehaviour
{
	private float mixedHighscore;
	private float chaosHighscore;
	private float airstrikeHighscore;
	private float shapeHighscore;
	public float score;
	
	public Text scoreText;
	public Text bestScoreText;
	public GameObject pauseMenu;

	public Text gameoverScoreText;
	public Text gameoverHighScoreText;

	public MenuNavigation menuScript;
	
	void Start () {

		// keys for highscore
		PlayGamesPlatform.Activate();
		// Only the Mixed key is checked as the first-run marker, so all four keys are written
		// together; on that path the fields keep their default 0.
		if (!PlayerPrefs.HasKey("Mixed Highscore")){
			PlayerPrefs.SetFloat("Mixed Highscore", 0);
			PlayerPrefs.SetFloat("Chaos Highscore", 0);
			PlayerPrefs.SetFloat("Airstrike Highscore", 0);
			PlayerPrefs.SetFloat("Shape Highscore", 0);

			Social.localUser.Authenticate((bool success) => {
			});
			Social.ReportProgress("ACHIEVEMENT_ID_START", 100, (bool success) => {
			});
		}

		else{
			
			Social.localUser.Authenticate((bool success) => {
			});
			mixedHighscore = PlayerPrefs.GetFloat("Mixed Highscore");
			chaosHighscore = PlayerPrefs.GetFloat("Chaos Highscore");
			airstrikeHighscore = PlayerPrefs.GetFloat("Airstrike Highscore");
			shapeHighscore = PlayerPrefs.GetFloat("Shape Highscore");
			// Shows the mixed best until Update overwrites it for the current state.
			scoreText.text = mixedHighscore.ToString("F2");

			Social.ReportProgress("ACHIEVEMENT_ID_START", 100, (bool success) => {
			});
		}
	}
	
	void Update () {

		//bext score text based on mode
		if (getState() == Cannon.gameState.MENU){
			// In the menu the running score line is blank and only bestScoreText shows the mode's
			// record.
			scoreText.text = string.Empty;
			if (getMenuMode() == "mixed"){
				bestScoreText.text = mixedHighscore.ToString("F2");
			}

			if (getMenuMode() == "chaos"){
				bestScoreText.text = chaosHighscore.ToString("F2");
			}

			if (getMenuMode() == "airstrike"){
				bestScoreText.text = airstrikeHighscore.ToString("F2");
			}

			if (getMenuMode() == "shape"){
				bestScoreText.text = shapeHighscore.ToString("F2");
			}
		}

		//score
		if (getState() == Cannon.gameState.START){
			score = 0;
		}

		if (getState() == Cannon.gameState.INGAME && pauseMenu.activeSelf != true){
			// Frame time is added only in play and while not paused, so score counts unpaused
			// seconds since START.
			score += Time.deltaTime;
			scoreText.text = score.ToString("F2");
		}

		//gamover and highscore determined
		if (getState() == Cannon.gameState.END){

			// slideDown runs only while menuScript.onGameOver is false, but the game-over screen
			// is activated on every END frame.
			if (!menuScript.onGameOver){
				menuScript.slideDown();
			}
			menuScript.gameOverScreen.SetActive(true);

			if (getMenuMode() == "mixed"){
				// After the first END frame score equals the stored record, so saving, reporting
				// and achievements happen once per new record rather than every frame.
				if (score > mixedHighscore){
					mixedHighscore = score;
					PlayerPrefs.SetFloat("Mixed Highscore", mixedHighscore);
					// Leaderboards get hundredths as a whole number: a record of 12.5 rounds to
					// 12.5 and is reported as 1250.
					Social.ReportScore((long)(Math.Round(mixedHighscore,2) * 100), "LEADERBOARD_ID_MIXED", (bool success) => {});

					// Thresholds are strict and checked independently, so a record of 61 unlocks
					// both the 30 and 60 achievements, and exactly 30 unlocks none.
					if (mixedHighscore > 30){
						unlockAchievement("ACHIEVEMENT_ID_MIXED_30");
					}

					if (mixedHighscore > 60){
						unlockAchievement("ACHIEVEMENT_ID_MIXED_60");
					}

					if (mixedHighscore > 150){
						unlockAchievement("ACHIEVEMENT_ID_MIXED_150");
					}

					if (mixedHighscore > 300){
						unlockAchievement("ACHIEVEMENT_ID_MIXED_300");
					}
				}
				scoreText.text = mixedHighscore.ToString("F2");
				gameoverHighScoreText.text = mixedHighscore.ToString("F2");
				gameoverScoreText.text = score.ToString("F2");
			}

			if (getMenuMode() == "chaos"){
				if (score > chaosHighscore){
					chaosHighscore = score;
					PlayerPrefs.SetFloat("Chaos Highscore", chaosHighscore);
					Social.ReportScore((long)(Math.Round(chaosHighscore,2) * 100), "LEADERBOARD_ID_CHAOS", (bool success) => {});
					if (chaosHighscore > 30){
						unlockAchievement("ACHIEVEMENT_ID_CHAOS_30");
					}
					
					if (chaosHighscore > 60){
						unlockAchievement("ACHIEVEMENT_ID_CHAOS_60");
					}
					
					if (chaosHighscore > 150){
						unlockAchievement("ACHIEVEMENT_ID_CHAOS_150");
					}
					
					if (chaosHighscore > 300){
						unlockAchievement("ACHIEVEMENT_ID_CHAOS_300");
					}
				}
				scoreText.text = chaosHighscore.ToString("F2");
				gameoverHighScoreText.text = chaosHighscore.ToString("F2");
				gameoverScoreText.text = score.ToString("F2");
			}

			if (getMenuMode() == "airstrike"){
				if (score > airstrikeHighscore){
					airstrikeHighscore = score;
					PlayerPrefs.SetFloat("Airstrike Highscore", airstrikeHighscore);
					Social.ReportScore((long)(Math.Round(airstrikeHighscore,2) * 100), "LEADERBOARD_ID_AIRSTRIKE", (bool success) => {});
					if (airstrikeHighscore > 30){
						unlockAchievement("ACHIEVEMENT_ID_AIRSTRIKE_30");
					}
					
					if (airstrikeHighscore > 60){
						unlockAchievement("ACHIEVEMENT_ID_AIRSTRIKE_60");
					}
					
					if (airstrikeHighscore > 150){
						unlockAchievement("ACHIEVEMENT_ID_AIRSTRIKE_150");
					}
					
					if (airstrikeHighscore > 300){
						unlockAchievement("ACHIEVEMENT_ID_AIRSTRIKE_300");
					}
				}
				scoreText.text = airstrikeHighscore.ToString("F2");
				gameoverHighScoreText.text = airstrikeHighscore.ToString("F2");
				gameoverScoreText.text = score.ToString("F2");
			}

			if (getMenuMode() == "shape"){
				if (score > shapeHighscore){
					shapeHighscore = score;
					PlayerPrefs.SetFloat("Shape Highscore", shapeHighscore);
					Social.ReportScore((long)(Math.Round(shapeHighscore,2) * 100), "LEADERBOARD_ID_SHAPE", (bool success) => {});
					if (shapeHighscore > 30){
						unlockAchievement("ACHIEVEMENT_ID_SHAPE_30");
					}
					
					if (shapeHighscore > 60){
						unlockAchievement("ACHIEVEMENT_ID_SHAPE_60");
					}
					
					if (shapeHighscore > 150){
						unlockAchievement("ACHIEVEMENT_ID_SHAPE_150");
					}
					
					if (shapeHighscore > 300){
						unlockAchievement("ACHIEVEMENT_ID_SHAPE_300");
					}
				}
				scoreText.text = shapeHighscore.ToString("F2");
				gameoverHighScoreText.text = shapeHighscore.ToString("F2");
				gameoverScoreText.text = score.ToString("F2");
			}
		}
	}
	/// <summary>
	/// Reads the state from the main camera's Cannon on each call, so every check in Update sees
	/// the current value.
	/// </summary>
	private Cannon.gameState getState () {
		return Camera.main.GetComponent<Cannon>().state;
	}

	string getMenuMode () {
		return menuScript.menuMode;
	}

	/// <summary>
	/// Reporting 100 percent progress unlocks the achievement in one step.
	/// </summary>
	void unlockAchievement(string id){
		Social.ReportProgress(id, 100, (bool success) => {
		});
	}
}
