/*
 * Fades the attached Image from startColour to endColour in a loop.
 */
using UnityEngine;
using UnityEngine.UI;
public class bgPanelFade : MonoBehaviour {

    float timer = 0f;
    public Color32 startColour;
    public Color32 endColour;

    void Start () {
		
	}
	
	void Update () {
        if (timer <= 1) {

            ColourFade(startColour, endColour, 5f);


        } else {
            timer = 0f;
        }

	}

    void ColourFade(Color32 start, Color32 end, float fadeTime) {
        
        if (timer <= 1) {
            // With fadeTime 5, timer goes from 0 to 1 in about 5 s. Once it passes 1, Update
            // resets it and the colour jumps back to the start.
            timer += Time.deltaTime / fadeTime;
            GetComponent<Image>().color = Color.Lerp(start, end, timer);
        }
    }
}
