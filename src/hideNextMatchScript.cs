/*
 * Sets up the result screen: a win shows the winner text and next-match button and flags a new
 * enemy team, anything else shows the loss text.
 */
using UnityEngine;

public class hideNextMatchScript : MonoBehaviour {

    GameObject nextButton;
    GameObject youWin;
    GameObject YouLost;
    // Use this for initialization
    void Start ()
    {
        nextButton = GameObject.Find("btnHarder");
        youWin = GameObject.Find("Winner");
        YouLost = GameObject.Find("YouLost");

        // A draw counts as a loss, hiding the next-match button.
        if(gameControllerScript.theMaster.EnemyGoal <  gameControllerScript.theMaster.OwnGoal)
        {
            YouLost.SetActive(false);
            gameControllerScript.theMaster.newEnemyTeam = true;
        }
        else
        {
            youWin.SetActive(false);
            nextButton.SetActive(false);
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
