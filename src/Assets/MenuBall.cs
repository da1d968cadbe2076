/*
 * Once a menu ball falls to y -1.65 or below, fades its sprite to transparent over fadeTime
 * seconds, then removes it from the spawner's menuBalls list and destroys it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MenuBall : MonoBehaviour {
	private float timer = 0;
	private float fadeTime = 0.5f;
	private Color32 start;
	private Color32 end;
	private menuBallSpawn menuSpawnScript;
	private string prevMenu;

	void Start () {
		start = GetComponent<SpriteRenderer>().color;
		end = new Color32(start.r, start.g, start.b, 0);
		menuSpawnScript = GameObject.FindGameObjectWithTag("UI").GetComponent<menuBallSpawn>();
	}

	void Update () {
		if (transform.position.y <= -1.65){
			ColourFade(start, end, fadeTime);
		}
	}

	//fade colour and destory at end
	void ColourFade (Color32 start, Color32 end, float fadeTime) {
		if (timer <= 1) {
			timer += Time.deltaTime / fadeTime;
			GetComponent<SpriteRenderer>().color = Color.Lerp (start, end, timer);
		}

		if (timer > 1) {
			// Removed from the list before Destroy so the spawner's list does not keep the
			// destroyed ball.
			menuSpawnScript.menuBalls.Remove (gameObject);
			Destroy(gameObject);
		}
	}
}
