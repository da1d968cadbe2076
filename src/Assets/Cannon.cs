/*
 * Runs the game state machine and the firing. Play fills BallSpawn's mode list, picks the starting
 * mode, sets START and runs a countdown that switches to INGAME and enables firing. While INGAME
 * and the mouse is held, Update fires a bullet from the "FireSpot" object along the barrel, with
 * size, speed and cooldown set by the powerup flags. DestroyBullet holds canFire false for the
 * cooldown and destroys the bullet later. At END, Update shows the menu UI, shows an ad when one
 * is ready and sets MenuNavigation's onGameOver; BallSpawn then moves the state to PRESTART.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class Cannon : MonoBehaviour
{
    /// <summary>
    /// MENU is set equal to PRESTART, so the two names are the same value and comparisons cannot
    /// tell them apart.
    /// </summary>
    public enum gameState { PRESTART = 0, MENU = PRESTART, START, INGAME, END };

    public GameObject bullet, cannon;
    public GameObject pauseButton, leaderboardButton, mainMenu, pauseMenu;
    public Vector2 fireDirection;
    public bool canFire, bigBullets, fastBullets, extraCannon, slowMotion;
    public gameState state;
    public Text countdownText;
    public AudioSource dingSound;
    private float fireSpeed = 300.0f, timeToFire = 0.18f, bulletSize = 1.0f;
    public BallSpawn ballSpawnScript;

    // Use this for initialization
    private void Start()
    {
        Advertisement.Initialize("YOUR_GAME_ID");
        state = gameState.PRESTART;
        Debug.Log("State: " + state);
        canFire = false;
        pauseButton.SetActive(false);
    }

    // Update is called once per frame
    private void Update()
    {
        //reset effects of powerups at a certain state
        if (state == gameState.START)
        {
            // Powerup effects are cleared during START, which covers the whole countdown before
            // INGAME.
            bigBullets = false;
            fastBullets = false;
            slowMotion = false;
            extraCannon = false;

        }

        //shooting of bullet
        if (state == gameState.INGAME && Input.GetMouseButton(0) && canFire && !pauseMenu.activeSelf)
        {
            // Bullet settings are recalculated on every shot from the current flags.
            if (bigBullets == true)
            {
                bulletSize = 2.5f;
                fireSpeed = 400.0f;
                timeToFire = 0.27f;
            }
            else
            {
                bulletSize = 1.0f;
                fireSpeed = 300.0f;
                timeToFire = 0.18f;
            }
            if (fastBullets == true)
            {
                fireSpeed = 500.0f;
                timeToFire = 0.10f;
            }
            else
            {
                fireSpeed = 300.0f;
                timeToFire = 0.18f;
            }
            //bullet spawning
            Vector3 pos = GameObject.Find("FireSpot").transform.position;
            GameObject clone = Instantiate(bullet, pos, cannon.transform.rotation);
            clone.transform.localScale = new Vector3(bulletSize, bulletSize);

            // The direction points from the cannon's pivot to the fire spot, so bullets leave
            // along the barrel.
            fireDirection = -(cannon.transform.position - pos);
            clone.gameObject.GetComponent<Rigidbody2D>().AddForce(fireDirection.normalized * fireSpeed);
            // This coroutine sets canFire false at once, so the next Update cannot fire again
            // until the cooldown ends.
            StartCoroutine(DestroyBullet(clone));
        }

        //at game ending state
        if (state == gameState.END)
        {
            //changing from state to state
            mainMenu.SetActive(true);
            pauseButton.SetActive(false);
            pauseMenu.SetActive(false);
            leaderboardButton.SetActive(true);

            countdownText.gameObject.SetActive(true);
            Debug.Log("State: " + state);

            //video ads
            if (Advertisement.IsReady())
                Advertisement.Show();
           
            mainMenu.GetComponent<MenuNavigation>().onGameOver = true;
        }
    }

    //coroutine timer for bullet destroying
    private IEnumerator DestroyBullet(GameObject bullet)
    {
        // timeToFire is read when the wait starts, using the value set for this shot; the bullet
        // lives about timeToFire + 1.5 s in total.
        canFire = false;
        yield return new WaitForSeconds(timeToFire);
        canFire = true;
        yield return new WaitForSeconds(1.5f);
        Destroy(bullet);
    }

    //entering the playing state
    public void Play(bool chaosMode, bool airstrikeMode, bool shapeMode)
    {
        //create a clone list and just use that list
        List<string> toRemove = new List<string>();
        // Copying and then removing each entry empties gameModes before it is refilled from the
        // flags.
        foreach (string item in ballSpawnScript.gameModes)
            toRemove.Add(item);

        //after copy the list, destroy the "game modes list"
        foreach (string item in toRemove)
            ballSpawnScript.gameModes.Remove(item);

        //get the enabled game modes
        if (chaosMode)
            ballSpawnScript.gameModes.Add("chaos");

        if (airstrikeMode)
            ballSpawnScript.gameModes.Add("airstrike");

        if (shapeMode)
            ballSpawnScript.gameModes.Add("shape");

        //randomizes mode 
        ballSpawnScript.setMode
            = ballSpawnScript.gameModes[Random.Range(0, ballSpawnScript.gameModes.Count)];
        // prevMode matches the first mode so SpawnBall does not alert for it. At least one mode
        // must be enabled, since the pick above indexes into the list.
        ballSpawnScript.prevMode = ballSpawnScript.setMode;

        //start playing
        state = gameState.START;
        StartCoroutine(Countdown());
    }

    //simple countdown text
    private IEnumerator Countdown()
    {
        countdownText.gameObject.SetActive(true);
        countdownText.enabled = true;

        countdownText.text = "3";
        dingSound.Play();
        yield return new WaitForSeconds(1.0f);
        countdownText.text = "2";
        dingSound.Play();
        yield return new WaitForSeconds(1.0f);
        countdownText.text = "1";
        dingSound.Play();
        yield return new WaitForSeconds(1.0f);
        countdownText.text = "GO!";
        yield return new WaitForSeconds(0.5f);
        countdownText.text = string.Empty;
        
        // INGAME begins about 3.5 s after Play, and only then can the player fire and BallSpawn
        // start spawning.
        state = gameState.INGAME;
        canFire = true;
        countdownText.gameObject.SetActive(false);
        pauseButton.SetActive(true);
    }
}
