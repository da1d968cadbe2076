/*
 * Toggles global audio between silent and full volume. The button's alpha shows the state: opaque
 * when muted and faint (45) when not.
 */
using UnityEngine;
using UnityEngine.UI;

public class muteButton : MonoBehaviour {

    public bool isMuted;

	void Start () {
        isMuted = false;
        AudioListener.volume = 1;
        gameObject.GetComponent<Image>().color = new Color32(255, 255, 255, 45);
    }
	
	void Update () {
    }

    public void Mute() {
        isMuted = !isMuted;
        if (isMuted) {
            AudioListener.volume = 0;
            gameObject.GetComponent<Image>().color = new Color32(255, 255, 255, 255);

        } else {
            AudioListener.volume = 1;
            gameObject.GetComponent<Image>().color = new Color32(255, 255, 255, 45);
        }
    }
}
