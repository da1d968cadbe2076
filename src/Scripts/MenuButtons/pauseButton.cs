/*
 * Toggles the pause screen. On opening it records each spawned ball's velocity, and on closing it
 * writes the velocities back. It also hides the mode text while paused.
 */
using System.Collections.Generic;
using UnityEngine;

public class pauseButton : MonoBehaviour {

    public GameObject pausedScreen;
    public Sprite pauseSprite;
    public GameObject modeText;

    List<Vector2> savedVelo;
    public BallSpawn spawnScript;

 
	void Start () {

         
	}

	
	void Update () {
		
	}

    public void Pause() {
        pausedScreen.SetActive(!pausedScreen.activeSelf);
        if (pausedScreen.activeSelf) {
            savedVelo = new List<Vector2>();
            // Velocities are stored in spawnedBalls order, so the list must not change between
            // pause and resume for the indices to match.
            foreach (GameObject ball in spawnScript.spawnedBalls) {
                savedVelo.Add(ball.GetComponent<Rigidbody2D>().velocity);
            }
            modeText.SetActive(false);
        } else {
            foreach (GameObject ball in spawnScript.spawnedBalls) {
                // IndexOf finds each ball's position, which is also its index into savedVelo.
                ball.GetComponent<Rigidbody2D>().velocity = savedVelo[spawnScript.spawnedBalls.IndexOf(ball)];
            }
            modeText.SetActive(true);
        }



    }
}
