/*
 * Ends the current game by setting the main camera's Cannon state to END.
 */
using UnityEngine;
public class quitButton : MonoBehaviour {

    Cannon cannonScript;


    void Start() {
        // Camera.main must carry a Cannon component at Start.
        cannonScript = Camera.main.GetComponent<Cannon>();

    }

    void Update() {

    }
    public void onHit() {
        cannonScript.state = Cannon.gameState.END;
    }
}
