/*
 * Points an indicator sprite at the ball and tints it with the color of the team whose player
 * holds it, reading both colors from faceController each frame. The team lists are fetched again
 * by tag until 9 enemies and 10 own players are found. The indicator is hidden while the VR player
 * object holds the ball.
 */
using UnityEngine;

public class followBallScript : MonoBehaviour
{

    /// <summary>
    /// Found by the name CardboardMain. Its VrHeadMove component decides whether the indicator
    /// shows.
    /// </summary>
    private GameObject thePlayer;
    private GameObject theBall;

    private Color HomeColor;
    private Color EnemyColor;
    private Color whatColor;


    private faceController myFaceController;

    private GameObject[] enemyPlayers;
    private GameObject[] myPlayers;

    // Use this for initialization
    void Start()
    {
        thePlayer = GameObject.Find("CardboardMain");
        // These may still be unset here, since faceController resolves its colors inside its own
        // Update. That is why Update reads them again every frame.
        HomeColor = FindObjectOfType<faceController>().OwnTeamColor;
        EnemyColor = FindObjectOfType<faceController>().EnemyTeamColor;
        enemyPlayers = GameObject.FindGameObjectsWithTag("TeamEnemy");
        myPlayers = GameObject.FindGameObjectsWithTag("TeamPlayer");

    }

    // Update is called once per frame
    void Update()
    {

        if (thePlayer == null)
        {
            thePlayer = GameObject.Find("CardboardMain");
        }

        HomeColor = FindObjectOfType<faceController>().OwnTeamColor;

        EnemyColor = FindObjectOfType<faceController>().EnemyTeamColor;

        // Below these counts the tag search repeats each frame. Once a count is reached, that
        // array is kept.
        if (enemyPlayers.Length < 9)
        {
            enemyPlayers = GameObject.FindGameObjectsWithTag("TeamEnemy");

        }

        if (myPlayers.Length < 10)
        {
            myPlayers = GameObject.FindGameObjectsWithTag("TeamPlayer");

        }

        // Own players are checked after enemies, so if both loops find a holder the home color
        // wins. If no one holds the ball, the sprite keeps its last color.
        foreach (GameObject o in enemyPlayers)
        {
            if (o.GetComponent<enemyMovController>().isBallAttached)
            {
                GetComponent<SpriteRenderer>().color = EnemyColor;
            }
        }

        foreach (GameObject o in myPlayers)
        {
            if (o.GetComponent<OwnTeamMovController>().isBallAttached)
            {
                GetComponent<SpriteRenderer>().color = HomeColor;
            }
        }

        if (theBall == null)
        {
            theBall = GameObject.FindGameObjectWithTag("Ball");

        }
        else
        {
            // LookAt aims the local forward axis at the ball. The 90 degree turn about local X
            // then lays the sprite along that direction.
            if (!thePlayer.GetComponent<VrHeadMove>().isBallAttached)
            {


                transform.gameObject.GetComponent<SpriteRenderer>().enabled = true;
                transform.LookAt(theBall.transform);
                transform.Rotate(90f, 0f, 0f);
            }
            else
            {
                transform.gameObject.GetComponent<SpriteRenderer>().enabled = false;
            }
        }

    }

    private Color colorChooser(int numberColor)
    {
        switch (numberColor)
        {
            case (0):
                whatColor = Color.red;
                break;

            case (1):
                whatColor = Color.green;
                break;
            case (2):
                whatColor = Color.yellow;
                break;

            case (3):
                whatColor = Color.cyan;
                break;
            case (4):
                whatColor = Color.blue;
                break;

            case (5):
                whatColor = Color.grey;
                break;
            case (6):
                whatColor = Color.white;
                break;
            case (7):
                whatColor = Color.magenta;
                break;
            case (8):
                whatColor = Color.cyan;
                break;
            case (9):
                whatColor = Color.gray;
                break;
            default:
                
                break;
        }

        return (whatColor);
    }
}
