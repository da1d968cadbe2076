/*
 * Slides the menu panels. Horizontal slides step through the game modes one 800-unit page at a
 * time and set menuMode, which other buttons read. Vertical slides move the menu, start screen,
 * game-over screen and score row together by about 1333 units. The slide methods only record
 * targets and set a direction flag; Update then moves the panels at 3000 units per second and
 * clears the flag on arrival. Escape slides back one mode or away from the game-over screen.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuNavigation : MonoBehaviour {

    /// <summary>
    /// Each Update branch runs only when its own flag is the only one set.
    /// </summary>
    bool moveRight, moveLeft;
    public bool moveUp;
    bool moveDown;
    /// <summary>
    /// Units per second, so an 800-unit horizontal slide takes about 0.27 s.
    /// </summary>
    float speed = 3000f;

    Vector3 start, end, gameOverEnd, startEnd, scoreEnd;

    public string menuMode;
    public GameObject menuObject;
    public GameObject startScreen ;
    public GameObject gameOverScreen;
    public bool onGameOver;
    public GameObject scoreRow;

    /// <summary>
    /// The list order sets the page order: index 0 is mixed and index 3 is shape. slideRight and
    /// slideLeft move by one index.
    /// </summary>
    List<string> Modes = new List<string>();

    void Start () {
        Modes.Add("mixed");
        Modes.Add("chaos");
        Modes.Add("airstrike");
        Modes.Add("shape");
        menuMode = Modes[0];
	}

    void Update () {

        // Escape is ignored on the first mode and while any slide runs, so this slideLeft never
        // goes below index 0.
        if (Input.GetKeyDown(KeyCode.Escape) && menuMode != "mixed" && !onGameOver && !moveRight && !moveLeft && !moveUp && !moveDown) {
            slideLeft();
        }

        // Escape on the game-over screen slides up, but not while a downward slide is still
        // running.
        if (Input.GetKeyDown(KeyCode.Escape) && onGameOver && !moveDown) {
            slideUp();
        }

        if (moveRight == true && moveLeft == false && moveUp == false && moveDown == false) {
            float dist = speed * Time.deltaTime;
            menuObject.GetComponent<RectTransform>().localPosition = Vector3.MoveTowards(menuObject.GetComponent<RectTransform>().localPosition, end, dist);

            // MoveTowards lands exactly on the target once it is within one step, so the exact
            // comparison ends the slide.
            if (menuObject.GetComponent<RectTransform>().localPosition.x == end.x) {
                moveRight = false;
            }
        }

        if (moveLeft == true && moveRight == false && moveUp == false && moveDown == false) {
            float dist = speed * Time.deltaTime;
            menuObject.GetComponent<RectTransform>().localPosition = Vector3.MoveTowards(menuObject.GetComponent<RectTransform>().localPosition, end, dist);
            
            if (menuObject.GetComponent<RectTransform>().localPosition.x == end.x) {
                moveLeft = false;
            }
        }

        if (moveUp == true && moveLeft == false && moveRight == false && moveDown == false) {
            float dist = speed * Time.deltaTime;
            menuObject.GetComponent<RectTransform>().localPosition = Vector3.MoveTowards(menuObject.GetComponent<RectTransform>().localPosition, end, dist);
            // The other three panels move by the same step each frame, but only menuObject's
            // arrival ends the slide.
            gameOverScreen.GetComponent<RectTransform>().localPosition = Vector3.MoveTowards(gameOverScreen.GetComponent<RectTransform>().localPosition, gameOverEnd, dist);
            startScreen.GetComponent<RectTransform>().localPosition = Vector3.MoveTowards(startScreen.GetComponent<RectTransform>().localPosition, startEnd, dist);
            scoreRow.GetComponent<RectTransform>().localPosition = Vector3.MoveTowards(scoreRow.GetComponent<RectTransform>().localPosition, scoreEnd, dist);

            if (menuObject.GetComponent<RectTransform>().localPosition.y == end.y) {
                moveUp = false;
            }
        }

        if (moveDown == true && moveLeft == false && moveUp == false && moveRight == false) {
            float dist = speed * Time.deltaTime;
            menuObject.GetComponent<RectTransform>().localPosition = Vector3.MoveTowards(menuObject.GetComponent<RectTransform>().localPosition, end, dist);
            gameOverScreen.GetComponent<RectTransform>().localPosition = Vector3.MoveTowards(gameOverScreen.GetComponent<RectTransform>().localPosition, gameOverEnd, dist);
            startScreen.GetComponent<RectTransform>().localPosition = Vector3.MoveTowards(startScreen.GetComponent<RectTransform>().localPosition, startEnd, dist);
            scoreRow.GetComponent<RectTransform>().localPosition = Vector3.MoveTowards(scoreRow.GetComponent<RectTransform>().localPosition, scoreEnd, dist);

            if (menuObject.GetComponent<RectTransform>().localPosition.y == end.y) {
                moveDown = false;
            }
        }
    }

    public void slideRight() {
        start = menuObject.GetComponent<RectTransform>().localPosition;
        // The int cast truncates x toward zero before the offset. For example, x = -799.6 gives
        // end x = -799 - 800 = -1599.
        end = new Vector3((int)menuObject.GetComponent<RectTransform>().localPosition.x - 800, menuObject.GetComponent<RectTransform>().localPosition.y, menuObject.GetComponent<RectTransform>().localPosition.z);

        // Call this only when a next mode exists; from index 3 the lookup would run past the list.
        menuMode = Modes[Modes.IndexOf(menuMode) + 1];

        moveRight = true;
    }

    public void slideLeft() {
        start = menuObject.GetComponent<RectTransform>().localPosition;
        end = new Vector3((int)menuObject.GetComponent<RectTransform>().localPosition.x + 800, menuObject.GetComponent<RectTransform>().localPosition.y, menuObject.GetComponent<RectTransform>().localPosition.z);

        menuMode = Modes[Modes.IndexOf(menuMode) - 1];

        moveLeft = true;
    }

    public void slideUp() {
        start = menuObject.GetComponent<RectTransform>().localPosition;
        // Subtracts 1333.3 from the menu's y and 1333.333 from the other panels' y. Those three
        // targets are built with z set to 0.
        end = new Vector3((int)menuObject.GetComponent<RectTransform>().localPosition.x, menuObject.GetComponent<RectTransform>().localPosition.y -1333.3f, menuObject.GetComponent<RectTransform>().localPosition.z);
        startEnd = new Vector3(startScreen.GetComponent<RectTransform>().localPosition.x , startScreen.GetComponent<RectTransform>().localPosition.y - 1333.333f);
        scoreEnd = new Vector3(scoreRow.GetComponent<RectTransform>().localPosition.x, scoreRow.GetComponent<RectTransform>().localPosition.y - 1333.333f);
        gameOverEnd = new Vector3(gameOverScreen.GetComponent<RectTransform>().localPosition.x, gameOverScreen.GetComponent<RectTransform>().localPosition.y - 1333.333f);

        moveUp = true;
        // Clearing onGameOver lets the Escape mode-slide branch in Update work again.
        if (onGameOver) {
            onGameOver = false;
        }
    }

    public void slideDown() {
        start = menuObject.GetComponent<RectTransform>().localPosition;
        // Adds the same offsets in the other direction. Unlike slideUp, it does not change
        // onGameOver.
        end = new Vector3((int)menuObject.GetComponent<RectTransform>().localPosition.x, menuObject.GetComponent<RectTransform>().localPosition.y + 1333.3f, menuObject.GetComponent<RectTransform>().localPosition.z);
        startEnd = new Vector3(startScreen.GetComponent<RectTransform>().localPosition.x, startScreen.GetComponent<RectTransform>().localPosition.y + 1333.333f);
        scoreEnd = new Vector3(scoreRow.GetComponent<RectTransform>().localPosition.x, scoreRow.GetComponent<RectTransform>().localPosition.y + 1333.333f);
        gameOverEnd = new Vector3(gameOverScreen.GetComponent<RectTransform>().localPosition.x, gameOverScreen.GetComponent<RectTransform>().localPosition.y + 1333.333f);

        moveDown = true;
    }
}
