/*
 * Runs the match clock. Every 1/TimerMultiplier seconds, AddSecs adds one game second; at 60
 * seconds it rolls over into a minute and writes the minutes to
 * gameControllerScript.theMaster.minsPlayed. Update reads minsPlayed back each frame and shows the
 * time as MM:SS on a TextMesh. At minute 45 it whistles, fades out and loads scene 8; at minute 90
 * it fades out, and secondHalf resets the minutes and loads scene 9.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class timerScript : MonoBehaviour {
    public int secs, mins;
    GameObject theBall;
	// Use this for initialization
	void Start () {
		theBall = GameObject.FindGameObjectWithTag ("Ball");
	}
	/// <summary>
	/// With 3, a game second lasts 1/3 s, so a 45-minute half takes 2700 × 1/3 = 900 s, or 15 real
	/// minutes at timeScale 1.
	/// </summary>
	public float TimerMultiplier=3.0f;
	private bool once=true;
	private float pause=0.000001f;
	// Update is called once per frame
	
	void Update () {
		if (theBall == null) {
			theBall  = GameObject.FindGameObjectWithTag ("Ball");
		}

        // The shared value wins over the local count, so minutes set elsewhere show up here.
        if (gameControllerScript.theMaster != null)
            mins = gameControllerScript.theMaster.minsPlayed;

        // Pads single digits with a zero: 5 minutes and 7 seconds displays as "05:07".
        if (secs < 10) {
			if (mins < 10) {
				GetComponent<TextMesh> ().text = "0" + mins + ":" + "0" + secs;
			} else {
				GetComponent<TextMesh> ().text = "" + mins + ":" + "0" + secs;
			}
		}else{
			if (mins < 10) {
				GetComponent<TextMesh> ().text = "0" + mins + ":" + "" + secs;
			} else {
				GetComponent<TextMesh> ().text = "" + mins + ":" + "" + secs;
			}
		}
		// once is cleared here and set again inside AddSecs, so only one AddSecs is pending at a
		// time and each tick schedules the next.
		if (once) {
			once = false;

			InvokeRealTime ("AddSecs", 1 / TimerMultiplier);

		}
		if (mins == 45) {
			Debug.Log ("First Half");
			theBall.GetComponent<SoundFXControllerScript> ().whistleFX ();
			fadeIOScreen.theFadeScreen.fadeToBlack ();
			InvokeRealTime ("firstHalf", 0.1f);
			// Moving straight to 46 and storing it keeps this branch from running again on the
			// next frame.
			mins = 46;
            gameControllerScript.theMaster.minsPlayed = mins;
        } else if (mins == 90) {
			Debug.Log ("Second Half");
			fadeIOScreen.theFadeScreen.fadeToBlack ();
			InvokeRealTime ("secondHalf", 0.6f); 
			// As at 45, moving on to 91 keeps this branch from running again.
			mins = 91;
            gameControllerScript.theMaster.minsPlayed = mins;
		}
	}
	private void AddSecs(){
		once=true;
		secs=secs+1;
		if(secs>=60){
			secs=0;
			mins++;
            if (gameControllerScript.theMaster != null)
                gameControllerScript.theMaster.minsPlayed = mins;

        }
	}
	private void firstHalf()
	{

		fadeIOScreen.theFadeScreen.fadeToCamera ();
		GameObject.FindGameObjectWithTag ("Ball").GetComponent<sideScripts> ().playerInitialPositions ();
		GameObject.FindGameObjectWithTag("Ball").GetComponent<sideScripts>().takeBallFromAll();
         SceneManager.LoadScene(8);
	}
	private void secondHalf()
	{
		mins = 0;
        gameControllerScript.theMaster.minsPlayed = mins;
        fadeIOScreen.theFadeScreen.fadeToCamera ();
		GameObject.FindGameObjectWithTag ("Ball").GetComponent<sideScripts> ().playerInitialPositions ();
		GameObject.FindGameObjectWithTag("Ball").GetComponent<sideScripts>().takeBallFromAll();
        SceneManager.LoadScene(9);
    }
	/// <summary>
	/// Invoke counts in scaled time, so multiplying by timeScale keeps the delay in real seconds.
	/// Example: at timeScale 0.5, 1/3 s becomes 1/6 scaled s, which passes in 1/3 real s.
	/// </summary>
	public void InvokeRealTime(string name, float duration){
		
		Invoke (name, duration*Time.timeScale);	
	}
}
