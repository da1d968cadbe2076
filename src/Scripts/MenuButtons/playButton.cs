/*
 * Starts a game from the main menu. It hides the leaderboard button and menu, shows the countdown,
 * and passes the inspector's three mode flags to Cannon.Play.
 */
using UnityEngine;

public class playButton : MonoBehaviour {

    public GameObject Camera;
    public GameObject mainMenu;
    public GameObject countdownText;
    public GameObject leaderboardButton;

    public bool chaos;
    public bool airstrike;
    public bool shape;

    public void onHit() {

        this.leaderboardButton.SetActive(false);

        countdownText.SetActive(true);
        mainMenu.SetActive(false);

        Camera.GetComponent<Cannon>().Play(chaos, airstrike, shape);

    }
}
