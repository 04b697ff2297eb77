using UnityEngine;
using UnityEngine.UI;

public class scoreScript : MonoBehaviour {

	// Score value
	int OwnGoal=0;
	int EnemyGoal=0;

	// set value into 0 and make it as singletron
	public static scoreScript theScore = null;

	// Use this for initialization
	void Start () {
	}

	void Awake() {
		// if no score is available, create 
		if (theScore == null) {
			theScore = this;
		} else if (theScore != this) {
			// if there was already a score in the scene, delete this one so the existing one stays the only one
			Destroy (gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
		GetComponent <TextMesh>().text = OwnGoal + "-" + EnemyGoal;
		// get the score value from gamecontroller
		if (gameControllerScript.theMaster != null) {
			OwnGoal = gameControllerScript.theMaster.OwnGoal;
			EnemyGoal = gameControllerScript.theMaster.EnemyGoal;
		}
	}

	// change score value
	public void addScore (bool OwnTeam){
		// give own goal, add a goal
		if (OwnTeam) {
			OwnGoal = OwnGoal+1;
			gameControllerScript.theMaster.OwnGoal = OwnGoal;
		}else{
			EnemyGoal = EnemyGoal+1;
			gameControllerScript.theMaster.EnemyGoal = EnemyGoal;
		}
	}
}
