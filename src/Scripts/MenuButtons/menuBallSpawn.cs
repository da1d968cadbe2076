using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class menuBallSpawn : MonoBehaviour {

    string menuMode;
    public MenuNavigation menuScript;
    public GameObject ball;
    public List<Sprite> Shapes = new List<Sprite>();
    public List<GameObject> menuBalls = new List<GameObject>();

    bool started;
    float spawnRate = 4f;
    float fallSpeed = 100f;

    void Start () {
        started = false;
	}
	
	/// <summary>
	/// Starts one Playing chain on entering MENU; started blocks a second chain until it is
	/// cleared.
	/// </summary>
	void Update () {

        if (getState() == Cannon.gameState.MENU && started == false) {
            menuMode = menuScript.menuMode;
            started = true;
            StartCoroutine(Playing());
        } else {
            menuMode = menuScript.menuMode;
        }

        if (getState() == Cannon.gameState.START) {
            // Copies first, because removing from menuBalls while iterating over it would break
            // the enumerator.
            List<GameObject> toDelete = new List<GameObject>();
            foreach (GameObject ball in menuBalls) {
                toDelete.Add(ball);
            }

            foreach (GameObject ball in toDelete) {
                menuBalls.Remove(ball);
                Destroy(ball);
            }
            started = false;
        }

    }

    /// <summary>
    /// Each pass waits, spawns for the current mode, then starts a new pass; the chain ends only
    /// when the state is START after the wait.
    /// </summary>
    IEnumerator Playing() {
        if (menuMode == "chaos" || menuMode == "mixed" || menuMode == "shape") {
            spawnRate = 2f;
        }

        if (menuMode == "airstrike") {
            spawnRate = 4f;
        }

        // spawnRate is spawns per second: 2 waits 0.5 s, 4 waits 0.25 s. Any other mode keeps the
        // previous rate.
        yield return new WaitForSeconds(1f / spawnRate);
        if (getState() == Cannon.gameState.MENU) {

            // Mixed spawns one ball of each kind per pass, so two balls per wait.
            if (menuMode == "mixed") {
                SpawnBall("chaos");
                SpawnBall("airstrike");
            }

            if (menuMode == "chaos") {
                SpawnBall("chaos");
            }

            if (menuMode == "airstrike") {
                SpawnBall("airstrike");
            }

            if (menuMode == "shape") {
                SpawnBall("shape");
            }

        }

        if (getState() == Cannon.gameState.START) {
            started = false;
            yield break;
        }


        // Each pass runs as a separate coroutine rather than a loop inside this one.
        StartCoroutine(Playing());
    }

    void SpawnBall(string mode) {
        if (mode == "chaos") {
            // Size also sets mass (size + 1): a ball of size 3 has mass 4 and gains less speed
            // from the same push.
            float size = Random.Range(1f, 4.5f);

            // Integer overload: randPosX is one of -4 to 3, because the upper bound is excluded.
            float randPosX = Random.Range(-4, 4);   
            GameObject newBall = Instantiate(ball, new Vector3(randPosX, 6.5f, 0), transform.rotation);
            newBall.transform.localScale = new Vector3(size, size, 1);
            newBall.GetComponent<Rigidbody2D>().mass = size + 1;

            // The x difference is zero and the y difference is -20, so the normalized direction is
            // (0, -1) and the push is fallSpeed straight down.
            Vector2 direction = (new Vector3(transform.position.x, transform.position.y - 20, 0) - transform.position);
            newBall.GetComponent<Rigidbody2D>().AddForce(direction.normalized * fallSpeed);
            menuBalls.Add(newBall);

        }

        if (mode == "airstrike") {


            // Airstrike balls keep the prefab's scale and mass.
            float randPosX = Random.Range(-4, 4);
            GameObject newBall = Instantiate(ball, new Vector3(randPosX, 6.5f, 0), transform.rotation);

            Vector2 direction = (new Vector3(transform.position.x, transform.position.y - 20, 0) - transform.position);
            newBall.GetComponent<Rigidbody2D>().AddForce(direction.normalized * fallSpeed);
            menuBalls.Add(newBall);
        }

        if (mode == "shape") {

            float size = Random.Range(1f, 4.5f);

            float randPosX = Random.Range(-4, 4);
            GameObject newBall = Instantiate(ball, new Vector3(randPosX, 6.5f, 0), transform.rotation);
            Vector2 direction = (new Vector3(transform.position.x, transform.position.y - 20, 0) - transform.position);

            newBall.transform.localScale = new Vector3(size, size, 1);
            // Combines the z part of a random rotation with this spawner's w.
            newBall.transform.rotation = new Quaternion(0, 0, Random.rotation.z, transform.rotation.w);
            newBall.GetComponent<Rigidbody2D>().mass = size + 1;
            // Shapes must not be empty; the int range excludes Shapes.Count, so the index stays in
            // bounds.
            newBall.GetComponent<SpriteRenderer>().sprite = Shapes[Random.Range(0,Shapes.Count)];
            newBall.GetComponent<Rigidbody2D>().AddForce(direction.normalized * fallSpeed);
            newBall.GetComponent<SpriteRenderer>().color = new Color32(201, 201, 201, 255);
            menuBalls.Add(newBall);
        }
        
    }

    /// <summary>
    /// Requires a Cannon component on the main camera.
    /// </summary>
    Cannon.gameState getState() {
        return Camera.main.GetComponent<Cannon>().state;
    }
}
