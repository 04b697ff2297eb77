/*
 * Watches the ball this component sits on (timerScript fetches it from the Ball-tagged object) and
 * works out what happens when the ball leaves the field. Past a goal line, the ball counts as a
 * goal if it is inside the goal mouth and low enough; otherwise it is a goal kick or a corner,
 * decided by which team touched it last. Past a touchline, it is a side throw. Each case shows a
 * sprite and, one second later through Invoke, runs a handler that stops the ball, takes it from
 * everyone, fades to black and moves the ball. A second after that, the handler fades back,
 * repositions the players and hides the sprites. The GoalOnce, GoalKickOnce and addOnce flags stop
 * a single event from firing twice.
 */
using UnityEngine;

public class sideScripts : MonoBehaviour {
	/// <summary>
	/// The x limits mark the touchlines and the z limits mark the goal lines; anything outside them
	/// is out of play.
	/// </summary>
	public float minX=-29f;
	public float maxX=29f;	
	private float capturedZ;
    public float minZ = -49;
	public float maxZ = 49;
	/// <summary>
	/// Open x range counted as inside the goal at the z &lt; minZ end; the Goal2 pair does the same
	/// at the z &gt; maxZ end.
	/// </summary>
	public float Goal1X1=-2.6f;
	public float Goal1X2=3f;
	public float Goal2X1=-3f;
	public float Goal2X2=3f;
	private GameObject[] myPlayers;
	private GameObject[] enemyPlayers;
	private GameObject closestPlayerGO;
	private GameObject closestEnemyGO;
	/// <summary>
	/// Lets only one score be added per goal. goal1 and goal2 clear it, and fadeToCamera sets it
	/// again.
	/// </summary>
	private bool addOnce=true;
	private bool myTeamLastTouched;
	/// <summary>
	/// A goal clears GoalOnce and an out-of-play call clears GoalKickOnce; each needs both set.
	/// An event is therefore scheduled once and blocks the others until goalkickEnabler or
	/// goalEnabler runs, 1.001 s later.
	/// </summary>
	private bool GoalKickOnce = true;
	private bool GoalOnce = true;
	private GameObject theBall;
	private GameObject myCardboardMainCamera;
	
	private GameObject goalKick;
	private GameObject cornerKick;
	private GameObject sideThrow;
	private GameObject goal;


	// Use this for initialization
	void Start () {
		myPlayers=GameObject.FindGameObjectsWithTag("TeamPlayer");
		enemyPlayers=GameObject.FindGameObjectsWithTag("TeamEnemy");
		theBall=GameObject.FindGameObjectWithTag("Ball");
		myCardboardMainCamera = GameObject.Find ("CardboardMain");

		goalKick=GameObject.Find("GoalKick");
		cornerKick=GameObject.Find("CornerKick");
		sideThrow=GameObject.Find("SideThrow");
		goal=GameObject.Find("GoalUI");

		goal.GetComponent<SpriteRenderer>().enabled=false;
		sideThrow.GetComponent<SpriteRenderer>().enabled=false;
		cornerKick.GetComponent<SpriteRenderer>().enabled=false;
		goalKick.GetComponent<SpriteRenderer>().enabled=false;

	}
	
	// Update is called once per frame
	void Update () {
		// A last toucher whose name contains "Own" or "Cardboard" (the VR player's object) counts
		// as the player's team. This decides goal kick versus corner and who takes a throw. While
		// the ball itself is the last toucher (after takeBallFromAll), the toucher before the
		// stoppage still decides.
		if(theBall.GetComponent<BallAttatchmentScript>().lastToTouch.name.Contains("Own")||theBall.GetComponent<BallAttatchmentScript>().lastToTouch.name.Contains("Cardboard")){
			myTeamLastTouched=true;
		}else if(theBall.GetComponent<BallAttatchmentScript>().lastToTouch!=this.gameObject){
			myTeamLastTouched=false;
		}

		// The goal lines are tested before the touchlines, so a ball past both is treated as
		// crossing the goal line.
		if(this.transform.position.z<minZ)
		{//Goals vs GoalKick
			// Example: at z = -50, x = 0 and y = 1.5 is a goal; x = 5 gives a goal kick or a
			// corner. While the ball stays past the line, this block runs every frame, but
			// goal1 is scheduled only once, until goalkickEnabler sets GoalOnce again.
			if(this.transform.position.x>Goal1X1&&this.transform.position.x<Goal1X2&&this.transform.position.y<2.1f){
				if(GoalKickOnce && GoalOnce){
					theBall.GetComponent<SoundFXControllerScript>().goalFX();
					GoalOnce=false;
					Debug.Log("Goal! team 1");
					goal.GetComponent<SpriteRenderer>().enabled=true;
					Invoke ("goal1",1.0f);
					Invoke ("goalkickEnabler",1.001f);
				}
			}else{
				if(GoalOnce && GoalKickOnce){
					theBall.GetComponent<SoundFXControllerScript>().whistleFX();
					GoalKickOnce=false;

					// At this end, a last touch by the player's team gives a goal kick and an
					// enemy touch gives a corner; the other end reverses this.
					if(myTeamLastTouched){
						goalKick.GetComponent<SpriteRenderer>().enabled=true;
						Invoke ("goalkick1",1.0f);
						Invoke ("goalEnabler",1.001f);
					}else{
						cornerKick.GetComponent<SpriteRenderer>().enabled=true;
						Invoke ("goalEnabler",1.001f);
						Invoke ("cornerkick1",1.0f);
					}
				}

			}
		}else if(this.transform.position.z>maxZ){
			if(this.transform.position.x>Goal2X1 && this.transform.position.x<Goal2X2 &&this.transform.position.y<2.1f){
				if(GoalKickOnce && GoalOnce){
					theBall.GetComponent<SoundFXControllerScript>().goalFX();
					GoalOnce=false;
					Debug.Log("Goal! team 2");
					goal.GetComponent<SpriteRenderer>().enabled=true;
					Invoke ("goal2",1.0f);
					Invoke ("goalkickEnabler",1.001f);
				}
			}else{
				if(GoalOnce && GoalKickOnce){
					theBall.GetComponent<SoundFXControllerScript>().whistleFX();
					GoalKickOnce=false;

					if(myTeamLastTouched){
						cornerKick.GetComponent<SpriteRenderer>().enabled=true;
						Invoke ("goalEnabler",1.001f);
						Invoke ("cornerkick2",1.0f);
					}else{
						goalKick.GetComponent<SpriteRenderer>().enabled=true;
						Invoke ("goalkick2",1.0f);
						Invoke ("goalEnabler",1.001f);
					}

				}

			}
		}else if(this.transform.position.x<minX)
		{//SideThrows
			// Like the other out-of-play calls, side throws need GoalOnce and clear GoalKickOnce,
			// so sidekick1 is scheduled once while the ball is out.
			sideThrow.GetComponent<SpriteRenderer>().enabled=true;
			if(GoalOnce && GoalKickOnce){
				GoalKickOnce=false;
				Invoke ("sidekick1",1.0f);
				Invoke ("goalEnabler",1.001f);
			}

		}else if(this.transform.position.x>maxX){
			sideThrow.GetComponent<SpriteRenderer>().enabled=true;
			if(GoalOnce && GoalKickOnce){
				GoalKickOnce=false;
				Invoke("sidekick2",1.0f);
				Invoke ("goalEnabler",1.001f);
			}
		}
	
	}
	/// <summary>
	/// Public because timerScript calls it at half time. It puts every player back at its stored
	/// initial position and the VR player at the stage spawn point.
	/// </summary>
	public void playerInitialPositions(){
		foreach (GameObject theGO in myPlayers)
		{
			theGO.transform.position=theGO.GetComponent<OwnTeamMovController>().initialPosition;
		}
		foreach (GameObject theGO in enemyPlayers)
		{
			theGO.transform.position=theGO.GetComponent<enemyMovController>().initialPosition;
		}
		myCardboardMainCamera.transform.position=GameObject.Find("StageController").GetComponent<StageControllerScript>().thePlayerSpawnPoint.transform.position;
	}
	private void playerAttackPositions(){
		foreach (GameObject theGO in myPlayers)
		{
			theGO.transform.position=theGO.GetComponent<OwnTeamMovController>().attackingPosition;
		}
		foreach (GameObject theGO in enemyPlayers)
		{
			theGO.transform.position=theGO.GetComponent<enemyMovController>().attackingPosition;
		}
		myCardboardMainCamera.transform.position=GameObject.Find("StageController").GetComponent<StageControllerScript>().thePlayerAttackPoint;
	}

	/// <summary>
	/// Linear search over each team for the nearest player to the ball. The starting distance of
	/// 100 means a player farther than 100 units is never picked, and the previous choice is kept.
	/// </summary>
	private void closest2Players(){
		float minDistance=100;
		foreach (GameObject thePlayer in enemyPlayers)
		{
			if(minDistance>Mathf.Sqrt((this.transform.position-thePlayer.transform.position).sqrMagnitude)){
				minDistance=Mathf.Sqrt((this.transform.position-thePlayer.transform.position).sqrMagnitude);
				closestEnemyGO=thePlayer;
			}
		}
		minDistance=100;
		foreach (GameObject thePlayer in myPlayers)
		{
			if(minDistance>Mathf.Sqrt((this.transform.position-thePlayer.transform.position).sqrMagnitude)){
				minDistance=Mathf.Sqrt((this.transform.position-thePlayer.transform.position).sqrMagnitude);
				closestPlayerGO=thePlayer;
			}
		}
	}

	/// <summary>
	/// Clears possession and sets defeated on every player and on the VR player, and stops both the
	/// VR player and the ball. lastToTouch becomes the ball itself, which leaves the team check as
	/// it was.
	/// </summary>
	public void takeBallFromAll(){
		foreach (GameObject thePlayer in myPlayers)
		{
			thePlayer.GetComponent<OwnTeamMovController>().isBallAttached=false;
			thePlayer.GetComponent<OwnTeamMovController>().defeated=true;
		}
		foreach (GameObject thePlayer in enemyPlayers)
		{
			thePlayer.GetComponent<enemyMovController>().isBallAttached=false;
			thePlayer.GetComponent<enemyMovController>().defeated=true;
		}
		myCardboardMainCamera.GetComponent<VrHeadMove>().isBallAttached=false;
		myCardboardMainCamera.GetComponent<VrHeadMove>().defeated=true;
		myCardboardMainCamera.GetComponent<Rigidbody>().velocity=Vector3.zero;
		theBall.GetComponent<BallAttatchmentScript>().someoneHasMe=false;
		theBall.GetComponent<BallAttatchmentScript>().lastToTouch=this.gameObject;
		theBall.GetComponent<Rigidbody>().velocity=Vector3.zero;
	}
	/// <summary>
	/// Ends the fade-out, hides all four event sprites and re-arms addOnce for the next goal.
	/// </summary>
	public void fadeToCamera(){
		fadeIOScreen.theFadeScreen.fadeToCamera ();

	
		goal.GetComponent<SpriteRenderer>().enabled=false;
		sideThrow.GetComponent<SpriteRenderer>().enabled=false;
		cornerKick.GetComponent<SpriteRenderer>().enabled=false;
		goalKick.GetComponent<SpriteRenderer>().enabled=false;
		addOnce = true;
	}
	public void fadeToInitialPosition(){
		playerInitialPositions();
	}
	public void fadeToAttackPosition(){
		playerAttackPositions();
	}
	/// <summary>
	/// addScore(true) is for the goal at the z &lt; minZ end, and goal2 passes false. Moving the
	/// ball near the centre takes it off the goal line, which stops further detection.
	/// </summary>
	public void goal1(){
		GetComponent<Rigidbody> ().velocity = Vector3.zero;
		this.transform.position = new Vector3 (0.5f, 0.5f, 0.5f);
		takeBallFromAll ();
		fadeIOScreen.theFadeScreen.fadeToBlack ();
		if(addOnce){
			scoreScript.theScore.addScore(true);
			addOnce=false;
		}
		Invoke ("fadeToCamera",1f);
		Invoke ("fadeToInitialPosition",1f);
	}
	public void goal2(){
		GetComponent<Rigidbody> ().velocity = Vector3.zero;
		takeBallFromAll ();
		this.transform.position=new Vector3(0.5f,0.5f,0.5f);
		fadeIOScreen.theFadeScreen.fadeToBlack ();
		if(addOnce){
			scoreScript.theScore.addScore(false);
			addOnce=false;
		}
		Invoke ("fadeToCamera",1f);
		Invoke ("fadeToInitialPosition",1f);
	}
	/// <summary>
	/// If the player's team touched last, the nearest enemy takes the throw, otherwise the nearest
	/// teammate. It runs 1.0001 s after the handler, just after fadeToAttackPosition (1 s), so
	/// those positions do not overwrite the taker.
	/// </summary>
	public void sidekickTaker1(){
		
		if (myTeamLastTouched) {
			closestEnemyGO.transform.position = new Vector3 (minX, 1, capturedZ);
		} else {
			closestPlayerGO.transform.position = new Vector3 (minX, 1, capturedZ);
		}
	}
	public void sidekickTaker2(){
		
		if (myTeamLastTouched) {
			closestEnemyGO.transform.position = new Vector3 (maxX, 1, capturedZ);
		} else {
			closestPlayerGO.transform.position = new Vector3 (maxX, 1, capturedZ);
		}
	}
	/// <summary>
	/// closest2Players runs after the ball is placed at minX + 1, so distances are measured from
	/// the throw spot.
	/// </summary>
	public void sidekick1(){		
		capturedZ = this.transform.position.z;
		takeBallFromAll ();
		fadeIOScreen.theFadeScreen.fadeToBlack();
		Invoke ("fadeToAttackPosition",1f);
		Invoke ("fadeToCamera",1f);
		GetComponent<Rigidbody> ().velocity = Vector3.zero;
		this.transform.position=new Vector3(minX +1,1,capturedZ);
		closest2Players ();
		Invoke ("sidekickTaker1",1.0001f);
	}
	public void sidekick2(){		
		capturedZ = this.transform.position.z;
		takeBallFromAll ();
		fadeIOScreen.theFadeScreen.fadeToBlack ();
		Invoke ("fadeToCamera",1f);
		Invoke ("fadeToAttackPosition",1f);
		GetComponent<Rigidbody> ().velocity = Vector3.zero;
		this.transform.position = new Vector3 (maxX -1, 1, capturedZ);
		closest2Players ();
		Invoke ("sidekickTaker2",1.0001f);
	}
	/// <summary>
	/// The ball is placed at a fixed spot 5 units inside the minZ goal line; goalkick2 mirrors it
	/// at z = 44.
	/// </summary>
	public void goalkick1(){
		fadeIOScreen.theFadeScreen.fadeToBlack ();
		Invoke ("fadeToCamera",1f);
		takeBallFromAll();
		Invoke ("fadeToAttackPosition",1f);
		GetComponent<Rigidbody>().velocity=Vector3.zero;
		this.transform.position = new Vector3 (-7, 1, -44);
	}
	public void goalkick2(){
		fadeIOScreen.theFadeScreen.fadeToBlack ();
		Invoke ("fadeToCamera",1f);
		takeBallFromAll();
		Invoke ("fadeToAttackPosition",1f);
		GetComponent<Rigidbody>().velocity=Vector3.zero;
		this.transform.position = new Vector3 (-7, 1, 44);
	}
	/// <summary>
	/// goalEnabler restores GoalKickOnce after an out-of-play event, and goalkickEnabler restores
	/// GoalOnce after a goal.
	/// </summary>
	public void goalEnabler(){
		GoalKickOnce = true;
	}
	public void goalkickEnabler(){
		GoalOnce = true;
	}
	/// <summary>
	/// The ball goes to a fixed corner spot near minX and minZ; capturedZ holds a fixed value that
	/// sidekickTaker1 uses as the taker's z.
	/// </summary>
	public void cornerkick1(){
        capturedZ = -49.83f;
		takeBallFromAll ();
		fadeIOScreen.theFadeScreen.fadeToBlack ();
		Invoke ("fadeToCamera",1f);
		Invoke ("Team1AttackTeam2DefensePositions",1f);
		GetComponent<Rigidbody>().velocity=Vector3.zero;
        transform.position = new Vector3(-28.13f, 1, -47.83f);
		closest2Players();
		Invoke ("sidekickTaker1",1.0001f);
	}
	/// <summary>
	/// This also calls sidekickTaker1, so the taker is placed on the minX side.
	/// </summary>
	public void cornerkick2(){
		capturedZ = 49.37f;
		takeBallFromAll ();
		fadeIOScreen.theFadeScreen.fadeToBlack ();
		Invoke ("fadeToCamera",1f);
		Invoke ("Team1DefenseTeam2AttackPositions",1f);
		GetComponent<Rigidbody>().velocity=Vector3.zero;
        transform.position = new Vector3(-28.13f, 1, 47.37f);
		closest2Players ();
		Invoke ("sidekickTaker1",1.0001f);
	}
	/// <summary>
	/// Enemies go to their initial spots, while the player's team and the VR player move to their
	/// attacking positions.
	/// </summary>
	public void Team1AttackTeam2DefensePositions(){
		foreach (GameObject theGO in enemyPlayers)
		{
			theGO.transform.position=theGO.GetComponent<enemyMovController>().initialPosition;
		}
		foreach (GameObject theGO in myPlayers)
		{
			theGO.transform.position=theGO.GetComponent<OwnTeamMovController>().attackingPosition;
		}
		myCardboardMainCamera.transform.position=GameObject.Find("StageController").GetComponent<StageControllerScript>().thePlayerAttackPoint;
	}
	public void Team1DefenseTeam2AttackPositions(){
		foreach (GameObject theGO in myPlayers)
		{
			theGO.transform.position=theGO.GetComponent<OwnTeamMovController>().initialPosition;
		}
		myCardboardMainCamera.transform.position=GameObject.Find("StageController").GetComponent<StageControllerScript>().thePlayerSpawnPoint.transform.position;
		foreach (GameObject theGO in enemyPlayers)
		{
			theGO.transform.position=theGO.GetComponent<enemyMovController>().attackingPosition;
		}
	}

}
