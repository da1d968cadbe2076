/*
 * Gives the powerup a random sprite whose name becomes its type. A Bullet hitting it sets the
 * matching flag on the camera's Cannon for 8 seconds, after which it leaves the BallSpawn list and
 * is destroyed. Before collection it is also destroyed when it leaves the field or the game ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// powerups to spawn, a sprite is randomly chosen from the list and assigned
public class Powerup : MonoBehaviour
{
	public List<Sprite> Sprites	= new List<Sprite>();
	public string type;
	private BallSpawn spawnScript;
	private Cannon powerUps;
	private bool bigBullets;
	private bool fastBullets;
	private bool slowMotion;
	private bool extraCannon;
	public extraCannon extra1;
	public extraCannon extra2;
	
	void Start () {
		//find objects
		this.extra1 = GameObject.FindGameObjectWithTag("Extra1").GetComponent<extraCannon>();
		this.extra2 = GameObject.FindGameObjectWithTag("Extra2").GetComponent<extraCannon>();

		//select powerup type
		var selectedSprite = Sprites[Random.Range(0, Sprites.Count)];
		GetComponent<SpriteRenderer>().sprite = selectedSprite;
		// type is compared with bigBullets, fastBullets, slowMotion and extraCannon, so sprite
		// names must match those strings; any other name does nothing on collection.
		type = selectedSprite.name;
	}
	
	void Update () {
		//find objects
		powerUps = Camera.main.GetComponent<Cannon>();
		spawnScript = Camera.main.GetComponent<BallSpawn>();
		bigBullets = powerUps.bigBullets;
		fastBullets = powerUps.fastBullets;
		slowMotion = powerUps.slowMotion;
		extraCannon = powerUps.extraCannon;

		//stops falling beyond playable field
		if (transform.position.x > 6 || transform.position.x < -6 || transform.position.y < -6 || getState() == Cannon.gameState.END ) {
			// Only visible powerups are removed here, so a collected, hidden one survives until
			// powerupOff finishes; destroying it early would stop that coroutine.
			if (GetComponent<SpriteRenderer>().enabled == true){
				spawnScript.spawnedBalls.Remove(gameObject);
				Destroy(gameObject);
			}
		}
	}
	
	void OnTriggerEnter2D (Collider2D other) {
		if (other.tag == "Bullet"){
			// Hidden rather than destroyed so powerupOff keeps running, and the disabled collider
			// stops a second bullet from triggering it.
			hideObject();

			//if specified powerup is collected, activate
			if (type == "bigBullets"){
				powerUps.bigBullets = true;
			}
			
			if (type == "fastBullets"){
				powerUps.fastBullets = true;
			}
			
			if (type == "slowMotion"){
				powerUps.slowMotion = true;
				
			}

			if (type == "extraCannon"){
				powerUps.extraCannon = true;
				extra1.MoveOn();
				extra2.MoveOn();
			}

			//powerup is only active for 8 seconds
			StartCoroutine(powerupOff());
		}
	}

	IEnumerator powerupOff(){
		yield return new WaitForSeconds (8);
		// Update refreshed the cached flags during the wait, so each flag is cleared only if
		// Cannon still has it set.
		if (type == "bigBullets" && bigBullets == true){
			powerUps.bigBullets = false;
		}
		
		if (type == "fastBullets" && fastBullets == true){
			powerUps.fastBullets = false;
		}
		
		if (type == "slowMotion" && slowMotion == true){
			powerUps.slowMotion = false;
		}

		if (type == "extraCannon" && extraCannon == true){
			powerUps.extraCannon = false;
			extra1.MoveOff();
			extra2.MoveOff();
		}

		spawnScript.spawnedBalls.Remove(gameObject);
		Destroy(gameObject);
	}

	//method to hide object
	void hideObject(){
		GetComponent<SpriteRenderer>().enabled = false;
		GetComponent<CircleCollider2D>().enabled = false;
	}

	//game state method
	Cannon.gameState getState () {
		return powerUps.state;
	}
}
