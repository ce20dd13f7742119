/*
 * Draws the player's score and coin count with immediate-mode GUI, plus one button that toggles
 * between pausing and resuming by posting the matching notification through the shared
 * notification center. The paues flag records the state that the last press chose, so successive
 * presses alternate PauseGame and ReturnGame.
 */
using UnityEngine;

public class UIButten : MonoBehaviour {
    private bool paues;
    private Player playerScript;
    private NotificationCenter pauseCenter;

	// Use this for initialization
	void Start () {
        playerScript = Player.sharedPlayer();
        pauseCenter = NotificationCenter.DefaultCenter;
	}
	
	// Update is called once per frame
	void Update () {
        
	}

    void OnGUI(){
        // The score is cast to int for display, and 25 is the text field's maximum length.
        GUI.TextField(new Rect(10, 10, 100, 20), ("Score:"+(int)playerScript.score), 25);
        GUI.TextField(new Rect(10, 30, 100, 20), ("Coin:" + playerScript.coin), 25);

        if (GUI.Button(new Rect(1150, 475, 50, 50), "Pause") == true){
            if(paues==false){
                PauseGame();
            }
            else if(paues==true){
                ReturnGame();
            }
        }
    }

    void PauseGame(){
        paues = true;
        Debug.Log("PauseGame");
        pauseCenter.PostNotification(this,"PauseGame", null);   
    }

    void ReturnGame(){
        paues = false;
        Debug.Log("ReturnGame");
        pauseCenter.PostNotification(this, "ReturnGame", null);
    }
}
