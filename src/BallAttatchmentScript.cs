/*
 * Keeps the ball stuck in front of whoever holds it and settles tackles when a player with a
 * different tag touches it. The collision callbacks all call doCollisionLogic. If the ball is
 * free, that method records the toucher in firstOwner. If the ball is already held, it rolls the
 * holder's Defense against the toucher's Attack and may hand firstOwner to the toucher. Each
 * frame, Update reads every field player's isBallAttached flag, places the ball ahead of
 * firstOwner (or ahead of the head for the VR rig) and rewrites the flags from firstOwner.
 * faceOperations shows reaction faces through the StageController and hides them 0.9 seconds
 * later.
 */
using UnityEngine;

public class BallAttatchmentScript : MonoBehaviour {

	/// <summary>
	/// Distance in world units at which the ball sits ahead of its holder, both when it first
	/// attaches and in every frame after.
	/// </summary>
	public float distanceManBallWhenCaptured = 2f;
	/// <summary>
	/// True while the ball is held. It is raised by Update from the players' flags and by
	/// doCollisionLogic, and lowered only in Update's no-holder branch.
	/// </summary>
	public bool someoneHasMe;
	/// <summary>
	/// Current holder; null while the ball is free, and read by Update whenever someoneHasMe is
	/// true.
	/// </summary>
	private GameObject firstOwner;
	/// <summary>
	/// Latest challenger while the ball is held; cleared on a handover or when the ball goes free.
	/// </summary>
	private GameObject secondOwner;
	/// <summary>
	/// Copy of the challenger's own defeated flag; a challenger already marked defeated starts no
	/// tackle.
	/// </summary>
	public bool defeated;
	private float resultBattle;
	private GameObject theHead;
	private bool challengerWon;
	private GameObject thePlayer;
	/// <summary>
	/// Distance a tackle loser, or a teammate bumping the ball, is shifted along a forward
	/// direction.
	/// </summary>
	public float jumpAfterDefeat = 2f;
	private GameObject miniMap;
	private GameObject[] enemyPlayers;
	private GameObject[] myPlayers;
	/// <summary>
	/// Holder recorded after each contact made while the ball was held; starts as the ball itself.
	/// </summary>
	public GameObject lastToTouch;

	// Use this for initialization
	void Start () {
		// These lookups run once, so objects with these names or tags created later are never seen
		// by this script.
		theHead = GameObject.Find ("Head");
		thePlayer = GameObject.Find ("CardboardMain");
		// enemyPlayers holds the TeamEnemy objects, read through enemyMovController, and myPlayers
		// holds the TeamPlayer objects, read through OwnTeamMovController; every object in each
		// list must carry that component.
		enemyPlayers = GameObject.FindGameObjectsWithTag ("TeamEnemy");
		myPlayers = GameObject.FindGameObjectsWithTag ("TeamPlayer");
		lastToTouch = gameObject;
	
	}
	
	// Update is called once per frame
	void Update () {


		// These loops only ever raise someoneHasMe; they never lower it.
		foreach (GameObject eachPlayer in enemyPlayers) {
			if(eachPlayer.GetComponent<enemyMovController>().isBallAttached == true){
				someoneHasMe = true;
			}
		}
		foreach (GameObject eachPlayer in myPlayers) {
			if(eachPlayer.GetComponent<OwnTeamMovController>().isBallAttached == true){
				someoneHasMe = true;
			}
		}


		// The ball is set distanceManBallWhenCaptured ahead on the ground plane at a fixed height
		// of 0.45, ignoring the forward vector's y. For example, a holder at (10, 0, 4) facing +x
		// with distance 2 puts the ball at (12, 0.45, 4).
		if (someoneHasMe) {
			if (!firstOwner.name.Contains("Cardboard")) {
				gameObject.transform.position = new Vector3 ((firstOwner.transform.position.x+(firstOwner.transform.forward.x*distanceManBallWhenCaptured)),.45f, 
					(firstOwner.transform.position.z+(firstOwner.transform.forward.z*distanceManBallWhenCaptured)));

			} else {
				// For the VR rig the head's forward is used, so the ball follows where the viewer
				// looks.
				gameObject.transform.position = new Vector3 ((theHead.transform.position.x+(theHead.transform.forward.x*distanceManBallWhenCaptured)),.45f, 
					(theHead.transform.position.z+(theHead.transform.forward.z*distanceManBallWhenCaptured)));
			}
		} else {
			firstOwner = null;
			secondOwner = null;
			someoneHasMe = false;
		}

		// Re-asserts the holder's flag every frame. The names are tested in order, so a name
		// containing Cardboard is handled as the rig even if it also contains Own or Enemy.
		if (firstOwner != null) {
			if(firstOwner.name.Contains("Cardboard")){
				firstOwner.GetComponent<VrHeadMove>().isBallAttached = true;
			}else if(firstOwner.name.Contains("Own")){
				firstOwner.GetComponent<OwnTeamMovController>().isBallAttached = true;
			}else if(firstOwner.name.Contains("Enemy")){
				firstOwner.GetComponent<enemyMovController>().isBallAttached = true;
			}else{
				// A holder whose name matches none of the three, such as a keeper, lands here, and
				// the flags of all field players and the rig are cleared.
				foreach (GameObject eachPlayer in enemyPlayers) {
					eachPlayer.GetComponent<enemyMovController>().isBallAttached = false;
				}
				foreach (GameObject eachPlayer in myPlayers) {
					eachPlayer.GetComponent<OwnTeamMovController>().isBallAttached = false;
				}
				thePlayer.GetComponent<VrHeadMove>().isBallAttached = false;
			}
		} else {
			// With no holder, no field player and not the rig is marked as carrying the ball.
			foreach (GameObject eachPlayer in enemyPlayers) {
				eachPlayer.GetComponent<enemyMovController>().isBallAttached = false;
			}
			foreach (GameObject eachPlayer in myPlayers) {
				eachPlayer.GetComponent<OwnTeamMovController>().isBallAttached = false;
			}
			thePlayer.GetComponent<VrHeadMove>().isBallAttached = false;
		}

	}
	/// <summary>
	/// Enter, Stay and Exit all run the same logic, so a contact is evaluated on every physics step
	/// it lasts, including the step on which it ends.
	/// </summary>
	void OnCollisionEnter(Collision col) {
		doCollisionLogic (col);

	}

	void OnCollisionStay(Collision col) {
		doCollisionLogic (col);
	}

	void OnCollisionExit(Collision col) {
		doCollisionLogic (col);
	}
	private void doCollisionLogic(Collision col){
		// Contacts with objects named Field are ignored silently, while contacts with Out and Goal
		// objects are only logged.
		if (!col.gameObject.name.Contains ("Field")) {
			if (!col.gameObject.name.Contains ("Out")) {
				if (!col.gameObject.name.Contains ("Goal")) {
					// Free ball: the toucher becomes the holder and the ball snaps ahead of it in
					// full 3D, including the forward y, until Update pins the height again.
					if (!someoneHasMe) {
						firstOwner = col.gameObject;
						gameObject.transform.position = firstOwner.transform.position + (firstOwner.transform.forward * distanceManBallWhenCaptured);
						someoneHasMe = true;
						if(firstOwner.name.Contains("Enemy")){
							firstOwner.GetComponent<enemyMovController>().isBallAttached = true;
							int numberToSendEnemy = firstOwner.GetComponent<enemyMovController>().myIntNumberPlayer;
							// Field players show the other face with a yell and their player
							// number, which selects the enemy face; the rig and the keeper pass 0,
							// so no enemy face is chosen.
							faceOperations(true,false,true, "","Its Mine!",numberToSendEnemy);
							// Assigning a GameObject to a bool uses Unity's implicit conversion,
							// which gives true while the object exists.
							someoneHasMe = firstOwner;
						}else if(firstOwner.name.Contains("Own")){
							firstOwner.GetComponent<OwnTeamMovController>().isBallAttached = true;
							int numberToSendOwn = firstOwner.GetComponent<OwnTeamMovController>().myIntNumberPlayer;
							faceOperations(true,false,true, "","I got It!",numberToSendOwn);
							someoneHasMe = firstOwner;
						}else if(firstOwner.name.Contains("Cardboard")){
							firstOwner.GetComponent<VrHeadMove>().isBallAttached = true;
							faceOperations(true,true,false, "Oh Yeah!","",0);
							someoneHasMe = firstOwner;
						}else if(firstOwner.name.Contains("Keeper")){
							firstOwner.GetComponent<EnemyGoalieScript>().isBallAttached = true;
							faceOperations(true,true,false, "Oh Yeah!","",0);
							someoneHasMe =firstOwner;
						}else{
							// A non-player toucher stays in firstOwner. Field-player flags are
							// cleared only if the Ball-tagged object's someoneHasMe reads false.
							enemyMovController[] everyEnemy = FindObjectsOfType<enemyMovController>();
							OwnTeamMovController[] everyOwnTeam = FindObjectsOfType<OwnTeamMovController>();
							GameObject theBall = GameObject.FindGameObjectWithTag ("Ball");
							// is nothing, set everyone who isnt attached to false
							if(!theBall.GetComponent<BallAttatchmentScript>().someoneHasMe){
								foreach(enemyMovController each in everyEnemy){
									each.isBallAttached = false;
								}
								foreach(OwnTeamMovController each in everyOwnTeam){
									each.isBallAttached = false;
								}

							}
						}
					} else {
						// Held ball: the toucher is a challenger, and the holder touching again
						// does nothing.
						secondOwner = col.gameObject;
						if (!firstOwner.name.Equals (secondOwner.name)) {
							if (!firstOwner.tag.Equals (secondOwner.tag)) {
								// checks who second player is to combat				
								if (secondOwner.name.Contains ("Enemy")) {
									// The challenger's own defeated flag decides whether it may
									// tackle; an object with an unrecognised name counts as
									// defeated and never tackles.
									defeated = secondOwner.GetComponent<enemyMovController> ().defeated;
								} else if (secondOwner.name.Contains ("Own")) {
									defeated = secondOwner.GetComponent<OwnTeamMovController> ().defeated;
								} else if (secondOwner.name.Contains ("Cardboard")) {
									defeated = secondOwner.GetComponent<VrHeadMove> ().defeated;
								}else if(secondOwner.name.Contains("Keeper")){
									defeated = secondOwner.GetComponent<EnemyGoalieScript>().defeated;
								} else {
									defeated = true;
								}
								//if the second person isnt defeated
								if (!defeated) {
									challengerWon = false;
									// checks who first player is to figure out whose legal to send out
									if (firstOwner.name.Contains ("Enemy")) {
										if (secondOwner.name.Contains ("Own")) {
											// The tackle score is the holder's Defense plus an
											// integer roll from -5 to 4 (the int overload of
											// Random.Range excludes the max) minus the
											// challenger's Attack. Above 0 the holder keeps the
											// ball; at 0 or below the challenger wins. For
											// example, Defense 10, roll -3 and Attack 8 give -1,
											// so possession changes.
											resultBattle = firstOwner.GetComponent<enemyMovController> ().Defense + Random.Range (-5, 5) - secondOwner.GetComponent<OwnTeamMovController> ().Attack;
											if (resultBattle > 0) {
												// The loser is flagged defeated and pushed
												// jumpAfterDefeat along its own forward direction.
												secondOwner.GetComponent<OwnTeamMovController> ().defeated = true;
												secondOwner.transform.position = secondOwner.transform.position +( secondOwner.transform.forward * jumpAfterDefeat);
												challengerWon = false;
											} else {
												// Challenger wins: the holder drops the ball and
												// challengerWon is set so that possession moves to the
												// challenger below.
												firstOwner.GetComponent<enemyMovController> ().defeated = true;
												firstOwner.transform.position = firstOwner.transform.position + (firstOwner.transform.forward * jumpAfterDefeat);
												firstOwner.GetComponent<enemyMovController> ().isBallAttached = false;
												secondOwner.GetComponent<OwnTeamMovController> ().isBallAttached = true;
												challengerWon = true;
											}

										} else if (secondOwner.name.Contains ("Cardboard")) {
											// Against the rig or the keeper, a holder win flags
											// the challenger defeated but moves the holder
											// forward.
											resultBattle = firstOwner.GetComponent<enemyMovController> ().Defense + Random.Range (-5, 5) - secondOwner.GetComponent<VrHeadMove> ().Attack;
											if (resultBattle > 0) {
												secondOwner.GetComponent<VrHeadMove> ().defeated = true;
												firstOwner.transform.position = firstOwner.transform.position + (firstOwner.transform.forward * jumpAfterDefeat);
												//nothingChanges
												challengerWon = false;
											} else {
												firstOwner.GetComponent<enemyMovController> ().defeated = true;
												firstOwner.transform.position = firstOwner.transform.position + (firstOwner.transform.forward * jumpAfterDefeat);
												firstOwner.GetComponent<enemyMovController> ().isBallAttached = false;
												secondOwner.GetComponent<VrHeadMove> ().isBallAttached = true;
												challengerWon = true;
											}
										} else if(secondOwner.name.Contains("Keeper")){
											resultBattle = firstOwner.GetComponent<enemyMovController> ().Defense + Random.Range (-5, 5) - secondOwner.GetComponent<EnemyGoalieScript> ().Attack;
											if (resultBattle > 0) {
												secondOwner.GetComponent<EnemyGoalieScript> ().defeated = true;
												firstOwner.transform.position = firstOwner.transform.position + (firstOwner.transform.forward * jumpAfterDefeat);
												//nothingChanges
												challengerWon = false;
											} else {
												firstOwner.GetComponent<enemyMovController> ().defeated = true;
												firstOwner.transform.position = firstOwner.transform.position + (firstOwner.transform.forward * jumpAfterDefeat);
												firstOwner.GetComponent<enemyMovController> ().isBallAttached = false;
												secondOwner.GetComponent<EnemyGoalieScript> ().isBallAttached = true;
												challengerWon = true;
											}
										}
									} else if (firstOwner.name.Contains ("Own")) {
										if (secondOwner.name.Contains ("Enemy")) {
											resultBattle = firstOwner.GetComponent<OwnTeamMovController> ().Defense + Random.Range (-5, 5) - secondOwner.GetComponent<enemyMovController> ().Attack;
											if (resultBattle > 0) {
												secondOwner.GetComponent<enemyMovController> ().defeated = true;
												secondOwner.transform.position = secondOwner.transform.position +( secondOwner.transform.forward * jumpAfterDefeat);
												//nothingChanges
												challengerWon = false;
											} else {
												firstOwner.GetComponent<OwnTeamMovController> ().defeated = true;
												firstOwner.transform.position = firstOwner.transform.position + (firstOwner.transform.forward * jumpAfterDefeat);
												firstOwner.GetComponent<OwnTeamMovController> ().isBallAttached = false;
												secondOwner.GetComponent<enemyMovController> ().isBallAttached = true;
												challengerWon = true;
											}
										} else if (secondOwner.name.Contains ("Cardboard")) {
											//just do something cause they cant beat us
											firstOwner.GetComponent<OwnTeamMovController> ().defeated = true;
											firstOwner.transform.position = firstOwner.transform.position + (firstOwner.transform.forward * jumpAfterDefeat);
											firstOwner.GetComponent<OwnTeamMovController> ().isBallAttached = false;
											secondOwner.GetComponent<VrHeadMove> ().isBallAttached = true;
											challengerWon = true;
										} else if ((secondOwner.name.Contains ("Keeper"))) {
											resultBattle = firstOwner.GetComponent<OwnTeamMovController> ().Defense + Random.Range (-5, 5) - secondOwner.GetComponent<EnemyGoalieScript> ().Attack;
											if (resultBattle > 0) {
												secondOwner.GetComponent<EnemyGoalieScript> ().defeated = true;
												firstOwner.transform.position = firstOwner.transform.position + (firstOwner.transform.forward * jumpAfterDefeat);
												//nothingChanges
												challengerWon = false;
											} else {
												firstOwner.GetComponent<OwnTeamMovController> ().defeated = true;
												firstOwner.transform.position = firstOwner.transform.position + (firstOwner.transform.forward * jumpAfterDefeat);
												firstOwner.GetComponent<OwnTeamMovController> ().isBallAttached = false;
												secondOwner.GetComponent<EnemyGoalieScript> ().isBallAttached = true;
												challengerWon = true;

											}
										}
									} else if (firstOwner.name.Contains ("Cardboard")) {
										if (secondOwner.name.Contains ("Enemy")) {
											// With the rig holding, its Defense is used; the enemy
											// challenger is moved on either outcome, and only the
											// defeated flag and possession differ.
											resultBattle = firstOwner.GetComponent<VrHeadMove> ().Defense + Random.Range (-5, 5) - secondOwner.GetComponent<enemyMovController> ().Attack;
											if (resultBattle > 0) {
												secondOwner.GetComponent<enemyMovController> ().defeated = true;
												secondOwner.transform.position = secondOwner.transform.position + (secondOwner.transform.forward * jumpAfterDefeat);
												//nothingChanges
												challengerWon = false;
											} else {
												firstOwner.GetComponent<VrHeadMove> ().defeated = true;
												secondOwner.transform.position = secondOwner.transform.position + (secondOwner.transform.forward * jumpAfterDefeat);
												firstOwner.GetComponent<VrHeadMove> ().isBallAttached = false;
												secondOwner.GetComponent<enemyMovController> ().isBallAttached = true;
												challengerWon = true;
											}

										} else if (secondOwner.name.Contains ("Own")) {
											secondOwner.GetComponent<OwnTeamMovController> ().defeated = true;
											secondOwner.transform.position = secondOwner.transform.position + (secondOwner.transform.forward * jumpAfterDefeat);
											//nothingChanges
											challengerWon = false;	
										} else if (secondOwner.name.Contains ("Keeper")) {
											resultBattle = firstOwner.GetComponent<VrHeadMove> ().Defense + Random.Range (-5, 5) - secondOwner.GetComponent<EnemyGoalieScript> ().Attack;
											if (resultBattle > 0) {
												secondOwner.GetComponent<EnemyGoalieScript> ().defeated = true;
												// The keeper is shifted along the reverse of the
												// head's forward on either outcome.
												secondOwner.transform.position = secondOwner.transform.position + (-1  * firstOwner.transform.forward * jumpAfterDefeat);
												//nothingChanges
												challengerWon = false;
											} else {
												firstOwner.GetComponent<VrHeadMove> ().defeated = true;
												secondOwner.transform.position = secondOwner.transform.position + (-1  * firstOwner.transform.forward * jumpAfterDefeat);
												firstOwner.GetComponent<VrHeadMove> ().isBallAttached = false;
												secondOwner.GetComponent<EnemyGoalieScript> ().isBallAttached = true;
												challengerWon = true;
											}
										}
									}
									// A challenger that won becomes the holder here, and its flag
									// is set by name; a keeper's flag was already set in its
									// branch. challengerWon is cleared before each tackle, so a
									// holder with no branch here (a keeper) keeps the ball.
									if (challengerWon == true) {
										firstOwner = secondOwner;
										secondOwner = null;
										someoneHasMe = true;
										if(firstOwner.name.Contains("Enemy")){
											firstOwner.GetComponent<enemyMovController>().isBallAttached = true;
										}else if(firstOwner.name.Contains("Own")){
											firstOwner.GetComponent<OwnTeamMovController>().isBallAttached = true;
										}else if(firstOwner.name.Contains("Cardboard")){
											firstOwner.GetComponent<VrHeadMove>().isBallAttached = true;
										}
									}
									// Keeps someoneHasMe true for as long as firstOwner exists.
									someoneHasMe = firstOwner;
								} else {
								}
								//if on the same team or nothing
							} else if ((!secondOwner.name.Contains ("Cardboard"))) {
								// Contact with the same tag pushes the teammate forward by
								// jumpAfterDefeat; the rig is never moved this way.
								secondOwner.transform.position = secondOwner.transform.position + (secondOwner.transform.forward * jumpAfterDefeat);
							}
						} else {
						
						}
						// Updated on every contact made while the ball is held, even when no
						// tackle happened.
						lastToTouch = firstOwner;
					}

				}else{
					Debug.Log ("Goal on " + col.gameObject.name);
				}
			} else {
				Debug.Log ("Out of bounds");
			}
		}
	}
	/// <summary>
	/// Each call shows the faces and queues a hide 0.9 s later. Invoke finds hideFaces by its name
	/// string, so renaming the method stops the faces from hiding. Rapid calls queue several hides,
	/// and an earlier hide can cut short faces shown by a later call.
	/// </summary>
	private void faceOperations(bool FaceEnabler, bool MyFace, bool OtherFace, string myComment, string otherComment, int numberEnemy){
		GameObject.Find ("StageController").GetComponent<faceController> ().toggleFacesOnOff (FaceEnabler, MyFace, OtherFace);
		GameObject.Find ("StageController").GetComponent<faceController> ().changeYells (myComment, otherComment);
		// Only positive numbers select an enemy face; the rig and the keeper pass 0.
		if(numberEnemy>0){
			GameObject.Find ("StageController").GetComponent<faceController> ().changeEnemyFace (numberEnemy);
		}
		Invoke ("hideFaces",.9f);
	}
	private void hideFaces(){
		// Turns every face off; runs only through the Invoke in faceOperations.
		GameObject.Find ("StageController").GetComponent<faceController> ().toggleFacesOnOff (false, false, false);
	}
}
