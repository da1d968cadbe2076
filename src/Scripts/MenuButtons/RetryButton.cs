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

        if (getState() == "mixed") {
            chaos = true;
            airstrike = true;
            shape = true;
        } else if (getState() == "chaos") {
            chaos = true;
            airstrike = false;
            shape = false;
        } else if (getState() == "airstrike") {
            chaos = false;
            airstrike = true;
            shape = false;
        } else if (getState() == "shape") {
            chaos = false;
            airstrike = false;
            shape = true;
        }

        countdownText.SetActive(true);
        mainMenu.SetActive(false);
        gameOverScreen.SetActive(false);

        Camera.GetComponent<Cannon>().Play(chaos, airstrike, shape);

    }

    string getState() {
        return menuScript.menuMode;
    }
}
