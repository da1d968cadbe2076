/*
 * Spawns falling objects and powerups during play, reading the game state each frame from the
 * Cannon component on the main camera. When the state becomes INGAME, Update starts a Play
 * coroutine that restarts itself and spawns one object per interval in the current mode. Update
 * also picks a new mode on score multiples of roundTime and launches a powerup on multiples of 15.
 * The modeWait and powerupWait flags, reset by delay coroutines, stop these firing repeatedly
 * while the score stays on the same value. Every spawned object goes into spawnedBalls, which
 * drives slow-motion drag, off-screen culling, pause freezing and clearing at END; BallCollision
 * also removes balls from this list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BallSpawn : MonoBehaviour
{
    private float spawnRate;
    public GameObject ball;
    public GameObject powerup;
    public GameObject pauseMenu;
    public GameObject cannon;
    public string prevMode;
    public string setMode;
    private bool started;
    public List<GameObject> Shapes = new List<GameObject>();
    public List<GameObject> spawnedBalls = new List<GameObject>();
    public List<string> gameModes = new List<string>();
    public Timer timer;
    public Text modeText;
    private float roundTime = 20;
    private float ctimer = 0;
    private bool modeWait = true;
    private bool powerupWait = true;
    // Use this for initialization
    private void Start()
    {
        modeText.gameObject.SetActive(false);
    }

    // Update is called once per frame
    private void Update()
    {
        //Checking Game State
        if (getState() == Cannon.gameState.START)
        {
            // Resetting here during the countdown makes each round start at 2 spawns per second.
            spawnRate = 2f;
        }

        // started makes the Play chain start once per round; it is cleared again at END.
        if (getState() == Cannon.gameState.INGAME && !started && !pauseMenu.activeSelf)
        {
            started = true;
            // The mode alert only shows when there is more than one mode to switch between.
            if (gameModes.Count > 1)
                StartCoroutine(alert(setMode, 5));
            StartCoroutine(Play());
        }

        // The score stays on a multiple for a whole second, so modeWait blocks further picks for 5
        // s. For example, a score of 40 gives 40 % 20 == 0 and triggers a pick.
        if (getState() == Cannon.gameState.INGAME && started && !pauseMenu.activeSelf && modeWait)
        {
            // Change mode for every 20 seconds
            if ((int)timer.score % roundTime == 0 
                && (int)timer.score != 0)
            {
                // The pick can repeat the current mode; SpawnBall only alerts when the mode
                // differs from prevMode.
                setMode = gameModes[Random.Range(0, gameModes.Count)];
                modeWait = false;
                StartCoroutine(modePause(5.0f));
            }

            // Spawn Powerup every 15 seconds
            if ((int)timer.score % 15 == 0
                && (int)timer.score != 0 && powerupWait)
            {
                // The flag stays false for 15 s, so only one powerup spawns per multiple of 15.
                powerupWait = false;
                spawnPowerup();
                StartCoroutine(powerupPause(15.0f));
            }
        }

        if (getState() == Cannon.gameState.END)
        {
            //Destroy all balls
            List<GameObject> toRemove = new List<GameObject>();
            // The list is copied first because removing items while enumerating the same list
            // would throw.
            foreach (GameObject item in spawnedBalls)
                toRemove.Add(item);
            foreach (GameObject item in toRemove)
            {
                spawnedBalls.Remove(item);
                Destroy(item);
            }

            // END is handled for a single frame here before the state drops back to PRESTART.
            Camera.main.GetComponent<Cannon>().state = Cannon.gameState.PRESTART;
            started = false;
            modeText.gameObject.SetActive(false);
        }

        // The loop iterates over a copy because the culling below removes items from spawnedBalls.
        foreach (var item in new List<GameObject>(spawnedBalls))
        {

            // slow mo if powerup enable
            if (Camera.main.GetComponent<Cannon>().slowMotion)
            {
                item.GetComponent<Rigidbody2D>().drag = 3;
            }
            else
            {
                item.GetComponent<Rigidbody2D>().drag = 0;
            }

            // remove stray items on the screen
            if (Mathf.Abs(item.transform.position.x - cannon.transform.position.x) > 4.3f
                || item.transform.position.y > 7.5f
                || item.transform.position.y < -5)
            {
                // Only objects tagged "Ball" are culled; objects with other tags stay in the list.
                if (item.tag == "Ball")
                {
                    Destroy(item);
                    spawnedBalls.Remove(item);
                }
            }

            //stop every balls and powerups if pause and resume from where you left it
            if (pauseMenu.activeSelf)
            {
                // Freezing every constraint holds objects in place while paused; releasing them
                // lets them resume.
                item.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
            }
            else
            {
                item.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
            }

        } // end for
    } // End update()

    private IEnumerator Play()
    {

        // The spawn rate rises with score: above 60 it is 2.5 per second (a 0.4 s wait), and above
        // 90 it is 3 (about 0.33 s).
        if (timer.score > 60)
            spawnRate = 2.5f;
        if (timer.score > 90)
            spawnRate = 3.0f;

        //Frames per 1 second, in coroutine slower balls spawn, this was the only fix 
        //to get single ball per 1 sec one frame = 1 obj, therefore is the only solution
        //to get 2 sec per 1 ball spawn
        yield return new WaitForSeconds(1 / spawnRate);

        // Spawning is skipped while paused or in slow motion, but the chain below keeps running.
        if (getState() == Cannon.gameState.INGAME && !pauseMenu.activeSelf 
            && !Camera.main.GetComponent<Cannon>().slowMotion)
        {
            SpawnBall(setMode);
        }

        // Leaving INGAME ends the chain, and Update starts a new one next round once started is
        // reset.
        if(getState() != Cannon.gameState.INGAME )
        {
            // Hide previous mode text.
            modeText.gameObject.SetActive(false);
            yield break;
        }

        // Restarting the coroutine re-reads the score, so the spawn rate is recalculated before
        // every wait.
        StartCoroutine(Play());
    }

    // Spawn normal falling objects
    private void SpawnBall(string mode)
    {
        // change mode if stage is different from previous and 
        if (mode != prevMode)
        {
            // The new mode's name flashes for about 6 s.
            StartCoroutine(alert(mode, 5));
            prevMode = mode;
        }

        // Chaos mode spawn effect
        if(mode == "chaos")
        {
            // The float overload gives sizes from 1 to 4.5, and mass is size + 1, so larger balls
            // are heavier.
            float size = Random.Range(1, 4.5f);
            // Both arguments are ints, so this uses the int overload with an exclusive maximum,
            // giving whole positions from -4 to 3.
            float randPosition = Random.Range(-4, 4);
            //Spawning of falling objects
            GameObject item = Instantiate(ball,
                             new Vector3(randPosition, 6.5f, 0),
                              transform.rotation);
            item.transform.localScale = new Vector3(size, size, 1);
            item.GetComponent<Rigidbody2D>().mass = size + 1;
            // The direction runs from this spawner's position to the cannon, not from the ball's
            // spawn point, so every ball in a mode gets the same push.
            Vector2 dir = (cannon.transform.position - transform.position);
            item.GetComponent<Rigidbody2D>().AddForce(dir.normalized * 15);         

            spawnedBalls.Add(item);            
        }

        //airstrike mode style effect
        if(mode == "airstrike")
        {
            // Airstrike keeps the prefab's scale and mass but pushes harder (35 versus 15).
            float randPosition = Random.Range(-4, 4);
            //Spawning of falling objects
            GameObject item = Instantiate(ball,
                             new Vector3(randPosition, 6.5f, 0),
                              transform.rotation);

            Vector2 dir = (cannon.transform.position - transform.position);
            item.GetComponent<Rigidbody2D>().AddForce(dir.normalized * 35);

            spawnedBalls.Add(item);
        }

        //shape mode spawn effect
        if(mode == "shape")
        {
            // Shape mode picks a random prefab from Shapes, so Shapes must hold at least one
            // entry.
            float size = Random.Range(1, 4.5f);
            float randPosition = Random.Range(-4, 4);

            //Spawning of falling objects
            GameObject item = Instantiate(Shapes[Random.Range(0, Shapes.Count)],
                         new Vector3(randPosition, 6.5f, 0),
                          transform.rotation);

            item.transform.localScale = new Vector3(size, size, 1);
            item.transform.rotation = new Quaternion(0, 0, Random.rotation.z, transform.rotation.w);
            item.GetComponent<Rigidbody2D>().mass = size + 1;
            Vector2 dir = (cannon.transform.position - transform.position);
            item.GetComponent<Rigidbody2D>().AddForce(dir.normalized * 10);

            spawnedBalls.Add(item);
        }
    }

    private void spawnPowerup()
    {
        float startingX, targetX;
        float startingY = Random.Range(-1f, 3f);
        float targetY = Random.Range(-1f, 3f);

        // The side is a coin flip: above 0.5 the powerup starts on the right and crosses to the
        // left.
        float randSpawn = Random.Range(0.0f, 1.0f);

        if (randSpawn > 0.5f)
        {
            startingX = 4;
            targetX = -4;
        }
        else
        {
            startingX = -4;
            targetX = 4;
        }

        GameObject item = Instantiate(powerup,
                     new Vector3(startingX, startingY, 0),
                     transform.rotation);

        // For example, a start of (4, 0) and a target of (-4, 2) give a direction of (-8, 2),
        // which is normalized before the force is applied.
        Vector2 dir = new Vector2(targetX, targetY) - new Vector2(startingX, startingY);
        item.GetComponent<Rigidbody2D>().AddForce(dir.normalized * 10);

        // Powerups share the ball list, so they are frozen on pause and cleared at END too.
        spawnedBalls.Add(item);
    }

    // Display mode text on screen with a flashing effect for a short time
    private IEnumerator alert(string text, int count)
    {
        modeText.gameObject.SetActive(true);
        
        // The loop runs while count >= 0, so a count of 5 gives 6 red/white flashes of 1 s each.
        while(count >= 0)
        {
            modeText.text = text.ToUpper();
            modeText.color = new Color32(255, 0, 0, 255);
            yield return new WaitForSeconds(0.5f);
            modeText.color = new Color32(255, 255, 255, 255);
            yield return new WaitForSeconds(0.5f);
            count--;
        }

        modeText.text = string.Empty;
        modeText.gameObject.SetActive(false);
        yield break;
    }

    //pauses for time in coroutine
    private IEnumerator modePause(float time)
    {
        yield return new WaitForSeconds(time);
        modeWait = true;
    }

    //pauses for time in coroutine
    private IEnumerator powerupPause(float time)
    {
        yield return new WaitForSeconds(time);
        powerupWait = true;
    }

    //returns state from cannon
    private Cannon.gameState getState()
    {
        // The Cannon component is looked up on the main camera on every call.
        return Camera.main.GetComponent<Cannon>().state;
    }

}
