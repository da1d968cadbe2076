/*
 * Sets the main camera's background colour from the Cannon game state and the menu mode string in
 * menuScript. In MENU a self-restarting MenuFade coroutine cycles through the mode's palette. In
 * START the colour fades toward the mode's base colour, and in INGAME GameFade picks a palette
 * step from the Timer score. In END it fades back to m0. Every fade goes through ColourFade, which
 * advances the one shared timer field, so a caller starting a new segment resets timer first.
 */
using UnityEngine;
using System.Collections;

// Background color to blend from one to another every few seconds and loops
public class ColourBlend : MonoBehaviour
{
	private float timeToFade = 30f; //time between color transition
	private float menuFade = 2.5f; //fade speed of menu background
	public GameObject pauseMenu;
	private float restoreTime = 5; // fade time when snap is activated
	private bool menuFading; // menu loop activator
	private float score;
	/// <summary>
	/// Progress of the current fade from 0 to 1, shared by every caller of ColourFade.
	/// </summary>
	private float timer = 0;
	private Color32 start;
	private Color32 end;
	private GameObject timerObject;

	public MenuNavigation menuScript;

	void Start () {
		Camera.main.backgroundColor = m0;
		timerObject = GameObject.FindGameObjectWithTag("Timer");
		menuFading = false;
	}
	
	void Update () {

		//Menu Background colour looping
		if (Camera.main.GetComponent<Cannon>().state == Cannon.gameState.MENU && menuFading == false){
			// Set before starting the coroutine so Update launches only one MenuFade chain; the
			// chain keeps itself alive by restarting, and START clears the flag so the next visit
			// to the menu starts a new chain.
			menuFading = true;
			StartCoroutine(MenuFade());
		}

		//Menu transition to In game
		if (Camera.main.GetComponent<Cannon>().state == Cannon.gameState.START){
			menuFading = false;
			// timer is not reset here, and the start argument is the current background each
			// frame, so each frame covers a growing fraction of the remaining distance until timer
			// passes 1.
			if (getMenuMode() == "mixed"){
				ColourFade(Camera.main.backgroundColor, m0, 3f);
			}

			if (getMenuMode() == "chaos"){
				ColourFade(Camera.main.backgroundColor, c0, 3f);
			}

			if (getMenuMode() == "airstrike"){
				ColourFade(Camera.main.backgroundColor, a0, 3f);
			}

			if (getMenuMode() == "shape"){
				ColourFade(Camera.main.backgroundColor, s0, 3f);
			}
		}

		//In Game Colour change depending on time
		if (Camera.main.GetComponent<Cannon>().state == Cannon.gameState.INGAME && pauseMenu.activeSelf != true){
			if (getMenuMode() == "mixed"){
				GameFade(m0, m1, m2, m3, m4);
			}

			if (getMenuMode() == "chaos"){
				GameFade(c0, c1, c2, c3, c4);
			}

			if (getMenuMode() == "airstrike"){
				GameFade(a0, a1, a2, a3, a4);
			}

			if (getMenuMode() == "shape"){
				GameFade(s0, s1, s2, s3, s4);
			}
		}

		//Restore Background from Snap
		if (Camera.main.GetComponent<Cannon>().state == Cannon.gameState.END){
			// Fades from the current colour toward m0 over restoreTime seconds, whatever the mode,
			// continuing from timer as the previous fade left it.
			ColourFade(Camera.main.backgroundColor, m0, restoreTime);
		}
	}

	//Fade Colours Method
	void ColourFade (Color32 start, Color32 end, float fadeTime) {
		// Advances only while timer is at most 1; after that, calls do nothing until timer is
		// reset. Example: fadeTime 2.5 at 60 frames per second adds about 0.0067 per frame,
		// reaching 1 after about 150 frames; Color.Lerp clamps t, so an overshoot lands on end.
		if (timer <= 1) {
			timer += Time.deltaTime / fadeTime;
			Camera.main.backgroundColor = Color.Lerp (start, end, timer);
		}
	}

	//Score Method
	float getScore () {
		return timerObject.GetComponent<Timer>().score;
	}

	//Mixed Background colors and loop
	IEnumerator MenuFade(){

		// The mode branches are separate ifs, so a mid-cycle switch to a mode whose branch comes
		// later runs that branch in this same call; a restarted call outside MENU does nothing,
		// which ends the chain.
		if (Camera.main.GetComponent<Cannon>().state == Cannon.gameState.MENU){

			//Mixed Menu Colours
			if (getMenuMode() == "mixed"){

				Color32 sColour = Camera.main.backgroundColor;
				timer = 0;
				// Each segment calls ColourFade once per frame until the background reaches the
				// target, the state leaves MENU, or the mode is neither mixed nor more.
				while (Camera.main.backgroundColor != m1 && Camera.main.GetComponent<Cannon>().state == Cannon.gameState.MENU && ( getMenuMode() == "mixed" || getMenuMode () == "more")){
					ColourFade (sColour, m1, menuFade);
					yield return null; 
				}

				timer = 0;
				while (Camera.main.backgroundColor != m2 && Camera.main.GetComponent<Cannon>().state == Cannon.gameState.MENU && ( getMenuMode() == "mixed" || getMenuMode () == "more")){
					ColourFade (m1, m2, menuFade);
					yield return null; 
				}

				timer = 0;
				while (Camera.main.backgroundColor != m0 && Camera.main.GetComponent<Cannon>().state == Cannon.gameState.MENU && ( getMenuMode() == "mixed" || getMenuMode () == "more")){
					ColourFade (m2, m0, menuFade);
					yield return null; 
				}

				//loops indefinitely until game starts
				if (getMenuMode() == "mixed" || getMenuMode () == "more"){
					StartCoroutine(MenuFade());
				}
			}

			//Chaos Menu Colours
			if (getMenuMode() == "chaos"){

				Color32 sColour = Camera.main.backgroundColor;
				timer = 0;
				while (Camera.main.backgroundColor != c1 && Camera.main.GetComponent<Cannon>().state == Cannon.gameState.MENU && getMenuMode() == "chaos"){
					ColourFade (sColour, c1, menuFade);
					yield return null; 
				}

				timer = 0;
				while (Camera.main.backgroundColor != c2 && Camera.main.GetComponent<Cannon>().state == Cannon.gameState.MENU && getMenuMode() == "chaos"){
					ColourFade (c1, c2, menuFade);
					yield return null; 
				}

				timer = 0;
				while (Camera.main.backgroundColor != c3 && Camera.main.GetComponent<Cannon>().state == Cannon.gameState.MENU && getMenuMode() == "chaos"){
					ColourFade (c2, c3, menuFade);
					yield return null; 
				}

				timer = 0;
				while (Camera.main.backgroundColor != c0 && Camera.main.GetComponent<Cannon>().state == Cannon.gameState.MENU && getMenuMode() == "chaos"){
					ColourFade (c3, c0, menuFade);
					yield return null; 
				}

				//loops indefinitely until game starts
				if (getMenuMode() == "chaos" || getMenuMode () == "mixed"){
					// Also accepts mixed, so switching to mixed mid-cycle relaunches the
					// coroutine, which then takes the mixed branch; the airstrike restart likewise
					// accepts chaos.
					StartCoroutine(MenuFade());
				}
			}

			//Airstrike Menu Colours
			if (getMenuMode() == "airstrike"){
				
				Color32 sColour = Camera.main.backgroundColor;
				timer = 0;
				while (Camera.main.backgroundColor != a1 && Camera.main.GetComponent<Cannon>().state == Cannon.gameState.MENU && getMenuMode() == "airstrike"){
					ColourFade (sColour, a1, menuFade);
					yield return null; 
				}

				timer = 0;
				while (Camera.main.backgroundColor != a2 && Camera.main.GetComponent<Cannon>().state == Cannon.gameState.MENU && getMenuMode() == "airstrike"){
					ColourFade (a1, a2, menuFade);
					yield return null; 
				}

				timer = 0;
				while (Camera.main.backgroundColor != a3 && Camera.main.GetComponent<Cannon>().state == Cannon.gameState.MENU && getMenuMode() == "airstrike"){
					ColourFade (a2, a3, menuFade);
					yield return null; 
				}

				timer = 0;
				while (Camera.main.backgroundColor != a0 && Camera.main.GetComponent<Cannon>().state == Cannon.gameState.MENU && getMenuMode() == "airstrike"){
					ColourFade (a3, a0, menuFade);
					yield return null; 
				}

				//loops indefinitely until game starts
				if (getMenuMode() == "airstrike" || getMenuMode () == "chaos"){
					StartCoroutine(MenuFade());
				}
			}

			//Shape Menu Colours
			if (getMenuMode() == "shape"){

				Color32 sColour = Camera.main.backgroundColor;
				timer = 0;
				while (Camera.main.backgroundColor != s1 && Camera.main.GetComponent<Cannon>().state == Cannon.gameState.MENU && getMenuMode() == "shape"){
					ColourFade (sColour, s1, menuFade);
					yield return null; 
				}

				timer = 0;
				while (Camera.main.backgroundColor != s2 && Camera.main.GetComponent<Cannon>().state == Cannon.gameState.MENU && getMenuMode() == "shape"){
					ColourFade (s1, s2, menuFade);
					yield return null; 
				}

				timer = 0;
				while (Camera.main.backgroundColor != s3 && Camera.main.GetComponent<Cannon>().state == Cannon.gameState.MENU && getMenuMode() == "shape"){
					ColourFade (s2, s3, menuFade);
					yield return null; 
				}

				timer = 0;
				while (Camera.main.backgroundColor != s0 && Camera.main.GetComponent<Cannon>().state == Cannon.gameState.MENU && getMenuMode() == "shape"){
					ColourFade (s3, s0, menuFade);
					yield return null; 
				}

				//loops indefinitely until game starts
				StartCoroutine(MenuFade());
			}
		}
	}

	//In Game Fading Colours and logic for Methods
	void GameFade(Color32 one, Color32 two, Color32 three, Color32 four, Color32 five){
		// Resets timer on every frame whose whole-second score is a multiple of timeToFade.
		// Example: scores 30.0 to 30.99 truncate to 30, and 30 % 30 is 0, so timer stays 0 for
		// that second and the next fade runs from score 31.
		if ((int)getScore()%timeToFade == 0 || (int)getScore() == 0){
			timer = 0;
		}

		// Bands: up to 30 fades one to two, above 30 to 60 two to three, above 60 to 90 three to
		// four, above 90 to 120 four to five; past 120 no band matches and the colour stays where
		// it was.
		if (getScore() <= timeToFade ) {
			ColourFade (one, two, timeToFade);
		}
		
		if (getScore() > timeToFade && getScore() <= 2*timeToFade){
			ColourFade (two, three, timeToFade);
		}
		
		if (getScore() > 2*timeToFade && getScore() <= 3*timeToFade){
			ColourFade (three, four, timeToFade);
		}
		
		if (getScore() > 3*timeToFade && getScore() <= 4*timeToFade){
			ColourFade (four, five, timeToFade);
		}
	}
	
	//Mode get method
	string getMenuMode () {
		return menuScript.menuMode;
	}
///////////
	private Color32 m0 = new Color32 (115, 185, 185, 0); // Main 0
	private Color32 m1 = new Color32 (160, 114, 176, 0); // Main 1
	private Color32 m2 = new Color32 (72, 154, 98, 0); // Main 2
	private Color32 m3 = new Color32 (198, 131, 72, 0); // Main 3
	private Color32 m4 = new Color32 (137, 47, 47, 0); // Main 4

	/// <summary>
	/// Every group, the m set above included, has five colours. Index 0 is the base reached at the
	/// start of play and at the end of each menu cycle. The menu cycle visits 1 to 3 (only 1 and 2
	/// for m), and the in-game bands step through 1 to 4.
	/// </summary>
	private Color32 c0 = new Color32 (72, 154, 98, 0); // chaos
	private Color32 c1 = new Color32 (171, 214, 185, 0);
	private Color32 c2 = new Color32 (52, 107, 69, 0);
	private Color32 c3 = new Color32 (26, 189, 78, 0);
	private Color32 c4 = new Color32 (102, 133, 106, 0);

	private Color32 a0 = new Color32 (160, 114, 176, 0); // airstrike
	private Color32 a1 = new Color32 (186, 173, 212, 0);
	private Color32 a2 = new Color32 (90, 72, 128, 0);
	private Color32 a3 = new Color32 (76, 33, 175, 0);
	private Color32 a4 = new Color32 (129, 90, 119, 0);

	private Color32 s0 = new Color32 (185, 115, 115, 0); // shape
	private Color32 s1 = new Color32 (152, 66, 66, 0);
	private Color32 s2 = new Color32 (254, 184, 184, 0);
	private Color32 s3 = new Color32 (105, 19, 19, 0);
	private Color32 s4 = new Color32 (109, 63, 63, 0);
}
