/*
 * Runs a secondary cannon that fires at the nearest ball tagged "Ball" lying more than 1.31 units
 * above it, and can turn to face that ball. It fires only while active and while the pause menu is
 * hidden. Each frame Update looks up the target; Fire then launches a bullet with a force toward
 * it. The DestroyBullet coroutine uses the canFire flag to space out shots and removes each bullet
 * later. MoveOn and MoveOff move the cannon between x of ±4 and ±2.53 and switch active on or off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class extraCannon : MonoBehaviour {

    /// <summary>
    /// Seconds that canFire stays false after a shot, so shots come at least 0.18 s apart.
    /// </summary>
    float timeToFire = 0.18f;
    float fireSpeed = 300f;
    float bulletSize = 1f;
    bool canFire = true;

    public bool active;
    public GameObject spawnPos;
    public GameObject bullet;

    public GameObject pauseMenu;

    public bool rotating;
    public float rotationOffset;

    void Start () {
    }
	void Update () {

        GameObject closest = FindClosestBall();
        if (active == true && canFire == true && pauseMenu.activeSelf == false && closest != null) {
            Fire();
        }

        if (rotating == true && closest != null) {
            // The vector points from the ball to the spawn point. For example, a ball straight
            // above gives (0,-1) and an angle of -90, to which rotationOffset is added.
            Vector3 direction = spawnPos.transform.position - closest.transform.position;
            direction.Normalize();
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;

            transform.rotation = Quaternion.Euler(0f, 0f, angle + rotationOffset);
        }
	}
    void Fire() {
        GameObject newBullet = Instantiate(bullet, spawnPos.transform.position, transform.rotation);
        // The two-argument Vector3 sets the z scale to 0.
        newBullet.transform.localScale = new Vector3(bulletSize, bulletSize);
        Vector2 direction = FindClosestBall().transform.position - spawnPos.transform.position;
        newBullet.gameObject.GetComponent<Rigidbody2D>().AddForce(direction.normalized * fireSpeed);
        StartCoroutine(DestroyBullet(newBullet));

    }
    GameObject FindClosestBall() {

        GameObject[] balls;
        balls = GameObject.FindGameObjectsWithTag("Ball");

        GameObject closest = null;
        float distance = Mathf.Infinity;
        Vector3 position = transform.position;
        foreach (GameObject go in balls) {
            Vector3 diff = go.transform.position - position;
            float curDistance = diff.sqrMagnitude;
            // Squared distance skips the square root but keeps the same order. Only balls more
            // than 1.31 units above this cannon count, so null comes back when none qualify.
            if (curDistance < distance && diff.y > 1.31f) {
                closest = go;
                distance = curDistance;
            }
        }
        return closest;
    }
    /// <summary>
    /// A bullet lives 0.18 + 1.5 = 1.68 s. Firing opens again after the first wait, while the
    /// bullet still exists.
    /// </summary>
    IEnumerator DestroyBullet(GameObject bullet) {
        canFire = false;
        yield return new WaitForSeconds(timeToFire);
        canFire = true;
        yield return new WaitForSeconds(1.5f);
        Destroy(bullet);

    }

    public void MoveOn() {

        Vector3 end;
        // An x of exactly -4 goes to -2.53; any other x goes to +2.53.
        if (transform.localPosition.x == -4) {
            end = new Vector3(-2.53f, transform.localPosition.y, transform.localPosition.z);
        } else {
            end = new Vector3(2.53f, transform.localPosition.y, transform.localPosition.z);
        }

        
        // The loop runs inside one call, so the cannon reaches end before the method returns
        // rather than moving over several frames.
        while (transform.localPosition != end) {
            float dist = 3000 * Time.deltaTime;
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, end, dist);
        }

        active = true;
    }

    public void MoveOff() {

        Vector3 end;
        // An x of exactly -2.53 returns to -4; any other x goes to +4.
        if (transform.localPosition.x == -2.53f) {
            end = new Vector3(-4, transform.localPosition.y, transform.localPosition.z);
        } else {
            end = new Vector3(4, transform.localPosition.y, transform.localPosition.z);
        }

        while (transform.localPosition != end) {
            float dist = 3000 * Time.deltaTime;
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, end, dist);
        }

        active = false;
    }
}
