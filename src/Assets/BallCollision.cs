/*
 * Gives each ball health from its x scale, lowers it by each bullet's x scale on bullet contact,
 * and darkens its sprite toward black as health falls. When health reaches zero, the ball removes
 * itself from the spawner's list, plays the pop sound and destroys itself. Contact with a "Track"
 * object ends the game through the Cannon's state.
 */
using System.Collections.Generic;
using UnityEngine;

public class BallCollision : MonoBehaviour
{
    private int maxHealth;
    private int currentHealth;
    private int hitDamage;
    private float timer;
    public AudioSource popSound;
    public BallSpawn spawnScript;

    // Use this for initialization
    private void Start()
    {
        popSound = Camera.main.GetComponent<AudioSource>();
        // The int cast applies to the scale before the multiply, so scale 2.7 gives (int)2.7 = 2,
        // then 2 * 5 = 10 health.
        maxHealth = (int)transform.localScale.x * 5;
        currentHealth = maxHealth;
        spawnScript = Camera.main.GetComponent<BallSpawn>();
    }
    // Update is called once per frame
    private void Update()
    {
        // Death is checked here rather than in the trigger, so the ball is removed on the frame
        // after the fatal hit.
        if (currentHealth <= 0)
        {
            spawnScript.spawnedBalls.Remove(gameObject);
            popSound.Play();
            Destroy(gameObject);
        }
    }

    // Handle interactions of the ball
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Track")
        {
            Camera.main.GetComponent<Cannon>().state = Cannon.gameState.END;
        }

        if (other.tag == "Bullet")
        {
            hitDamage = (int)other.transform.localScale.x;
            currentHealth = currentHealth - hitDamage;

            // Health as a fraction of the maximum maps to a grey level, e.g. 6 of 10 gives 0.6 *
            // 255 = 153.
            float value = ((float)currentHealth / maxHealth) * 255;

            byte colour = (byte)value;

            GetComponent<SpriteRenderer>().color = new Color32(colour, colour, colour, 255);
        }
    }

    // Fades the colour of the ball
    private void ColourFade(Color32 start, Color32 end, float fadeTime)
    {
        if (timer <= 1)
        {
            timer += Time.deltaTime / fadeTime;
            GetComponent<SpriteRenderer>().color = Color.Lerp(start, end, timer);
        }
    }
}
