/*
 * Animates the result label counting up from zero to the player's score, adding a fixed amount
 * each frame so that the count takes about four seconds at thirty frames per second.
 */
using UnityEngine;

public class ResultScore : MonoBehaviour {
    private float velocityScore;
    private Player playerScript;
    public UILabel label;
    private float calculateTime=4;
    private int total;
    private int multiple=7;
    private int destance;
    private float dt;

	// Use this for initialization
	void Start () {
        playerScript = Player.sharedPlayer();
        label = this.gameObject.GetComponent<UILabel>();
        destance = (int)playerScript.score;
        total = 0;
        dt = 0.033333335f;
        // The step per frame is score / 4 seconds * (1/30): a score of 1200 gives 10 per frame, so
        // the count finishes in 120 frames.
        velocityScore = destance * 1.0f / calculateTime * 1.0f*dt;
        Debug.Log(destance + "   " + velocityScore + "   " + calculateTime);
    }
	
	// Update is called once per frame
	void Update (){
        if (total < destance){
            total += Mathf.Max(1, (int)velocityScore);
            if (total > destance){
                total = destance;
            }
        }
        label.text = "得分:"+total;
	}
}
