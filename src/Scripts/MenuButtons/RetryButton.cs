/*
 * Restarts a game from the game-over screen. It turns the menu's current mode into the three mode
 * flags and hands them to Cannon.Play on the camera object, after showing the countdown and hiding
 * the menus.
 */
using UnityEngine;

public class RetryButton : MonoBehaviour {

    public GameObject Camera;
    public GameObject gameOverScreen;
    public GameObject countdownText;
    public GameObject mainMenu;
    public MenuNavigation menuScript;

    public bool chaos;
    public bool airstrike;
    public bool shape;


    void Start () {
		
	}
	
	void Update () {
		
	}

    public void onHit() {

        // A mode outside these four leaves the flags at their previous or inspector values.
        if (getMenuMode() == "mixed") {
            chaos = true;
            airstrike = true;
            shape = true;
        } else if (getMenuMode() == "chaos") {
            chaos = true;
            airstrike = false;
            shape = false;
        } else if (getMenuMode() == "airstrike") {
            chaos = false;
            airstrike = true;
            shape = false;
        } else if (getMenuMode() == "shape") {
            chaos = false;
            airstrike = false;
            shape = true;
        }

        countdownText.SetActive(true);
        mainMenu.SetActive(false);
        gameOverScreen.SetActive(false);

        // The Camera object must carry a Cannon component.
        Camera.GetComponent<Cannon>().Play(chaos, airstrike, shape);

    }

    string getMenuMode() {
        return menuScript.menuMode;
    }
}
