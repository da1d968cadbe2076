/*
 * Shows the Play Games leaderboard for the menu's current mode. Update picks the id every frame
 * from menuMode, and displayLeaderboard uses whichever id was picked last.
 */
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using Blitz;

public class leaderboardButton : MonoBehaviour {

    public MenuNavigation menuScript;
    /// <summary>
    /// Stays null until a known mode is seen; an unknown mode keeps the previous id.
    /// </summary>
    string id;
    Image buttonImage;

	void Start () {
        buttonImage = GetComponent<Image>();
	}

    void Update() {
        if (getMenuMode() == "mixed") {
            id = GPGSIds.leaderboard_mixed_highscore;
        }

        if (getMenuMode() == "chaos") {
            id = GPGSIds.leaderboard_chaos_highscore;
        }

        if (getMenuMode() == "airstrike") {
            id = GPGSIds.leaderboard_airstrike_leaderboard;
        }

        if (getMenuMode() == "shape") {
            // Unlike the other modes, shape uses a literal here and not a GPGSIds constant.
            id = "YOUR_LEADERBOARD_SHAPE_ID";
        }
    }

    public void displayLeaderboard() {
        PlayGamesPlatform.Instance.ShowLeaderboardUI(id);
    }

    string getMenuMode() {
        return menuScript.menuMode;
    }
}
