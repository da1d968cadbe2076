/*
 * Opens the platform's achievements UI when the button is hit.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class achievementButton : MonoBehaviour {

    void Start () {
		
	}
	
	void Update () {
		
	}

    public void onHit() {
        Social.ShowAchievementsUI();
    }
}
