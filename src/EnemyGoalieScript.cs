/*
 * Runs a goalkeeper-style AI for the "TeamEnemy" side each frame using Rigidbody forces. Without
 * the ball it either chases a nearby ball that its ray can see or heads back to its start point.
 * While holding the ball it re-rolls a random number about every 0.8 s, and that number chooses
 * between running toward a goal, passing to a random player, or shooting. Update looks up the
 * goals, camera, ball and both rosters by name and tag every frame, so those scene objects must
 * exist. myTeamGoalie flips the possession and last-touch flags and swaps the target goal and pass
 * roster. Collisions run stat contests that set defeated flags, and notDefeated clears this
 * object's flag after timeDefeated seconds.
 */
using UnityEngine;


public class EnemyGoalieScript : MonoBehaviour
{
    public float Attack = 10f;
    public float Defense = 15f;
    public float moveSpeed = 5f;
    /// <summary>
    /// Update sets this back to 20 every frame, so a value set in the inspector does not last.
    /// </summary>
    public float RunChance = 20; // 0-100
    /// <summary>
    /// Update sets this to 100 every frame; any roll above RunChance and up to this value passes.
    /// </summary>
    public float PassChance = 95; // 0-PassChance
    /// <summary>
    /// Delay in seconds before the scheduled notDefeated call clears defeated.
    /// </summary>
    public float timeDefeated = 5;
    /// <summary>
    /// Length of the ray that checks whether the ball is visible, and the length of the gaze line
    /// used for LookAt and the debug draw.
    /// </summary>
    public float sight = 20;
    /// <summary>
    /// Cleared here on a pass, a shot or a lost contest; it also counts toward team possession even
    /// if no teammate holds the ball.
    /// </summary>
    public bool isBallAttached;
    public bool defeated;
    /// <summary>
    /// Facing used while not holding the ball; its y part is dropped before LookAt.
    /// </summary>
    public Vector3 myGazeDirection = Vector3.zero;
    public bool ImGoingRight;
    /// <summary>
    /// Only turns the red Debug.DrawLine gaze lines on or off.
    /// </summary>
    public bool activateRaycast;
    /// <summary>
    /// When true, runningMultiplier becomes 1.5, which scales the return-home and run-with-ball
    /// forces.
    /// </summary>
    public bool isRunning;
    private float runningMultiplier=1;
	private GameObject enemyGoal;
    private GameObject OwnGoal;
    private GameObject myCardboardMainCamera;
    private GameObject theBall;
    /// <summary>
    /// Guard so notDefeated is scheduled only once per defeat; notDefeated sets it back to true.
    /// </summary>
    private bool defeatOnce = true;
    /// <summary>
    /// Guard so only one randomChanceSel call is pending at a time; while the ball is held this
    /// gives a new roll about every 0.8 s.
    /// </summary>
    private bool InvokeRandomOnce = true;
    /// <summary>
    /// Distance to the nearest TeamPlayer object; it starts each frame at a cap of 100.
    /// </summary>
    private float closestEnemy = 1000;
    /// <summary>
    /// Home point taken in Start; the goalie is pushed back toward it whenever it is not chasing.
    /// </summary>
    private Vector3 initialPosition = Vector3.zero;
    private Vector3 towardsInitialPosition = Vector3.zero;
    /// <summary>
    /// Contest margin in doTheCollision, then reused as the push distance (0.5 or 1).
    /// </summary>
    private float newAttack = 2;
    private GameObject[] myPlayers;
    private Vector3 directionPlayer, directionBall;
    /// <summary>
    /// Roll from 0 to 99. It starts at 0, which is at most RunChance, so until the first roll lands
    /// a ball carrier runs toward the goal.
    /// </summary>
    private int randomDecision;
    private int whatPlayerPass;
    public string numberPlayer="(0)";
    private GameObject[] enemyPlayers;
    private Vector3 attackingPosition = Vector3.zero;
    private Vector3 towardsAttackingPosition = Vector3.zero;
    /// <summary>
    /// True when this goalie or any enemyMovController on its team holds the ball; inverted when
    /// myTeamGoalie is set.
    /// </summary>
    private bool TeamInPossession;
    public int myIntNumberPlayer;
    private GameObject[] attackingPositions;
    /// <summary>
    /// True only when the ball is within 10 units and the team does not have it.
    /// </summary>
    private bool imGoingForBall;
    /// <summary>
    /// Distance from the ball to the nearest teammate; closestAllyString keeps that teammate's
    /// numberPlayer.
    /// </summary>
    private float closestAllyToBall = 100;
    private GameObject closestAlly;
    private string closestAllyString;
    private GameObject miniMap;
    /// <summary>
    /// Taken from whether the ball's lastToTouch name contains "Enemy"; inverted when myTeamGoalie
    /// is set.
    /// </summary>
    private bool myTeamLastTouched;
    /// <summary>
    /// Switches sides: it inverts the possession and last-touch flags, aims runs at OwnGoal, and
    /// passes to TeamPlayer objects.
    /// </summary>
    public bool myTeamGoalie;

    /// <summary>
    /// Caches scene references and the home position; Update looks most of them up again each
    /// frame.
    /// </summary>
    void Start()
    {
        myCardboardMainCamera = GameObject.Find("CardboardMain");
        theBall = GameObject.FindGameObjectWithTag("Ball");
        enemyGoal = GameObject.Find("GoalTeam1");
        initialPosition = transform.position;
        // Collects OpposingTeamRespawn objects.
        attackingPositions = GameObject.FindGameObjectsWithTag("OpposingTeamRespawn");
    }

    void Update()
    {
        // The multiplier is set again each frame, so changes to isRunning take effect right away.
        if (isRunning)
        {
            runningMultiplier = 1.5f;
        }
        else
        {
            runningMultiplier = 1f;
        }
        // Looking these up every frame keeps the references current if the objects are replaced,
        // at the cost of a Find for each one.
        enemyGoal = GameObject.Find("GoalTeam1");
        OwnGoal = GameObject.Find("GoalTeam2");
        myCardboardMainCamera = GameObject.Find("CardboardMain");
        
        theBall = GameObject.FindGameObjectWithTag("Ball");
        myPlayers = GameObject.FindGameObjectsWithTag("TeamEnemy");
        enemyPlayers = GameObject.FindGameObjectsWithTag("TeamPlayer");
        // Reset first, then set to true if any teammate holds the ball or this goalie does. Every
        // TeamEnemy object must have an enemyMovController, or the GetComponent call returns null
        // and its use throws.
        TeamInPossession = false;
        foreach (GameObject player in myPlayers)
        {
            if (player.GetComponent <enemyMovController> ().isBallAttached || isBallAttached)
            {
                TeamInPossession = true;
            }
        }

        // The ball's lastToTouch must be set before this runs, or reading its name throws.
        if (theBall.GetComponent<BallAttatchmentScript> ().lastToTouch.name.Contains("Enemy"))
        {
            myTeamLastTouched = true;
        }
        else
        {
            myTeamLastTouched = false;
        }

        if (myTeamGoalie)
        {
            TeamInPossession = !TeamInPossession;
            myTeamLastTouched = !myTeamLastTouched;
        }

        // Players farther than 100 units leave the value at 100; Sqrt of sqrMagnitude is just the
        // distance.
        closestEnemy = 100;
        foreach (GameObject player in enemyPlayers)
        {
            if (closestEnemy > Mathf.Sqrt((transform.position - player.transform.position).sqrMagnitude))
            {
                closestEnemy = Mathf.Sqrt((transform.position - player.transform.position).sqrMagnitude);
            }
        }

        closestAllyToBall = 100;
        foreach (GameObject player in myPlayers)
        {
            // Keeps the smallest distance from a teammate to the ball and records that teammate's
            // numberPlayer string.
            if (closestAllyToBall > Mathf.Sqrt((player.transform.position - theBall.transform.position).sqrMagnitude))
            {
                closestAllyToBall = Mathf.Sqrt((player.transform.position - theBall.transform.position).sqrMagnitude);
                closestAllyString = player.GetComponent<enemyMovController>().numberPlayer;
            }
        }

        float dist = Mathf.Sqrt((transform.position - theBall.transform.position).sqrMagnitude);
        // Example: the ball is 8 units away and the team does not have it, so the goalie chases;
        // at 12 units, or when the team has it, the goalie returns home.
        if (dist <= 10 && !TeamInPossession)
        {
            imGoingForBall = true;
        }
        else
        {
            imGoingForBall = false;
        }

        RunChance = 20;
        PassChance = 100;

        if (!defeated)
        {
            if (!isBallAttached)
            {
                // Points at the camera; in the free-ball case this value is used by the final
                // LookAt of the frame, which runs after the gaze LookAt below.
                directionPlayer = myCardboardMainCamera.transform.position - transform.position; // with Gaze
                directionBall = theBall.transform.position - transform.position;

                towardsInitialPosition = initialPosition - transform.position;
                towardsAttackingPosition = attackingPosition - transform.position;
                if (!TeamInPossession)
                {
                    RaycastHit hit;
                    // Chases only if the first thing the ray hits within sight is the ball. If the
                    // ray hits something else, no force is applied this frame. If it hits nothing,
                    // the goalie heads home.
                    if (Physics.Raycast(transform.position, directionBall.normalized, out hit, sight))
                    {
                        if (hit.collider.gameObject == theBall)
                        {
                            
                            if (imGoingForBall)
                            {
                                // Setting y to zero keeps the push horizontal. The chase uses 2 in
                                // place of runningMultiplier: with moveSpeed 5 and deltaTime 0.02,
                                // the force is 5*2*0.02*10000 = 2000.
                                directionBall.y = 0;
                                GetComponent<Rigidbody>().AddForce(directionBall.normalized * 2 * moveSpeed * Time.deltaTime * 10000);
                                myGazeDirection = directionBall.normalized;
                            }
                            else
                            {
                                // The ball is visible but out of chase range, so the goalie
                                // returns to its start point.
                                myGazeDirection = towardsInitialPosition.normalized;
                                GetComponent<Rigidbody>().AddForce(towardsInitialPosition.normalized * runningMultiplier * moveSpeed * Time.deltaTime * 10000);
                            }
                        }
                    }
                    else
                    {
                        myGazeDirection = towardsInitialPosition.normalized;
                        GetComponent<Rigidbody>().AddForce(towardsInitialPosition.normalized * runningMultiplier * moveSpeed * Time.deltaTime * 10000);
                    } 
                }
                else
                {
                        // The team already has the ball, so the goalie stays home.
                        myGazeDirection = towardsInitialPosition.normalized;
                        GetComponent<Rigidbody>().AddForce(towardsInitialPosition.normalized * runningMultiplier * moveSpeed * Time.deltaTime * 10000);
     
                }


                if (activateRaycast)
                {
                    Debug.DrawLine(transform.position, transform.position+new Vector3(myGazeDirection.x,0f,myGazeDirection.z).normalized*sight,Color.red);
                }
                // Looks at a point level with itself so the body turns only around its vertical
                // axis.
                transform.LookAt(transform.position + new Vector3(myGazeDirection.x, 0f, myGazeDirection.z).normalized * sight);



            }
            else if (isBallAttached)
            {
                // A normal goalie runs toward GoalTeam1; in myTeamGoalie mode it runs toward
                // GoalTeam2.
                if (!myTeamGoalie)
                {
                    directionPlayer = enemyGoal.transform.position - transform.position;
                }
                else
                {
                    directionPlayer = OwnGoal.transform.position - transform.position;
                }

                // Schedules one re-roll 0.8 s ahead; until it fires, the last roll keeps choosing
                // the action each frame.
                if (InvokeRandomOnce)
                {
                    Invoke("randomChanceSel", 0.8f);
                    InvokeRandomOnce = false;
                }

                // Example with the reset values (RunChance 20, PassChance 100): a roll of 15 runs
                // with the ball, and a roll of 60 passes.
                if (randomDecision <= RunChance)
                {
                    GetComponent<Rigidbody>().AddForce(directionPlayer.normalized * runningMultiplier * moveSpeed * Time.deltaTime * 10000);
                }
                else if (randomDecision <= PassChance)
                {
                    if (!myTeamGoalie)
                    {
                        // Needs at least two teammates. Random.Range with int bounds excludes the
                        // upper value. If the pick is this goalie (same position), nothing happens
                        // and the next frame picks again.
                        if (myPlayers.Length > 1)
                        {
                            whatPlayerPass = Random.Range(0, myPlayers.Length);
                            if (myPlayers[whatPlayerPass].transform.position != transform.position)
                            {
                                faceOperations(true, false, true, "", "Lets Pass Through!", myIntNumberPlayer);// isFaceEnabled,own?,enemy?,yourWords,enemyWords,whatEnemy
                                // This vector points from the receiver to the ball, so the -100
                                // factor below turns the kick toward the receiver.
                                directionPlayer = theBall.transform.position - myPlayers[whatPlayerPass].transform.position;
                                // Releases the ball on both sides before kicking so it is no
                                // longer attached.
                                theBall.GetComponent<BallAttatchmentScript>().someoneHasMe = false;
                                isBallAttached = false;
                                // Pass strength grows with distance: a receiver 25 units away
                                // gives 25*4/100 = 1, so with Attack 10 the force is 1*100*10 =
                                // 1000.
                                float passPower = (directionPlayer.magnitude * 4 / 100);
                                theBall.GetComponent<Rigidbody>().AddForce(directionPlayer.normalized * passPower * -100 * Attack);
                            }
                        }
                    }
                    else 
                    {
                        // In myTeamGoalie mode the goalie passes to a random TeamPlayer; no
                        // self-position check is needed because it is not in that roster.
                        if (enemyPlayers.Length > 1)
                        {
                            whatPlayerPass = Random.Range(0, enemyPlayers.Length);
                            faceOperations(true, false, true, "", "Lets Pass Through!", myIntNumberPlayer);// isFaceEnabled,own?,enemy?,yourWords,enemyWords,whatEnemy
                            directionPlayer = theBall.transform.position - enemyPlayers[whatPlayerPass].transform.position;
                            theBall.GetComponent<BallAttatchmentScript>().someoneHasMe = false;
                            isBallAttached = false;
                            float passPower = (directionPlayer.magnitude * 4 / 100);
                            theBall.GetComponent<Rigidbody>().AddForce(directionPlayer.normalized * passPower * -100 * Attack);
                        }
                    }
                }
                else
                {
                    faceOperations(true, false, true, "", "Try to stop THIS!", myIntNumberPlayer);// isFaceEnabled,own?,enemy?,yourWords,enemyWords,whatEnemy
                    // Shot direction runs from the goal to the ball and is negated in the force,
                    // so the ball goes toward enemyGoal.
                    directionPlayer = theBall.transform.position - enemyGoal.transform.position;
                    theBall.GetComponent<BallAttatchmentScript>().someoneHasMe = false;
                    isBallAttached = false;
                    // Adds a random upward lift of up to distance/300; from 30 units that is at
                    // most 0.1 on top of the unit direction.
                    Vector3 directionPlayerRandom = new Vector3(directionPlayer.normalized.x, directionPlayer.normalized.y + Random.Range(0f, Mathf.Sqrt(directionPlayer.sqrMagnitude) / 300f), directionPlayer.normalized.z);
                    theBall.GetComponent<Rigidbody>().AddForce(directionPlayerRandom * -100 * Attack);
                }
            }
            if (activateRaycast)
            {
                Debug.DrawLine(transform.position, transform.position + new Vector3(directionPlayer.x, 0f, directionPlayer.z).normalized * sight, Color.red);
            }
            // The last facing update of the frame, so directionPlayer decides where the body ends
            // up pointing.
            transform.LookAt(transform.position + new Vector3(directionPlayer.x, 0f, directionPlayer.z).normalized * sight);
        }
        else
        {
            // While defeated the goalie does nothing, except that recovery is scheduled once and
            // the ball flag is dropped.
            if (defeatOnce)
            {
                Invoke("notDefeated", timeDefeated);
                defeatOnce = false;
                isBallAttached = false;
            }
        }


    }


    /// <summary>
    /// Called through Invoke after timeDefeated; it ends the defeat and re-arms the guard for the
    /// next one.
    /// </summary>
    private void notDefeated()
    {
        defeated = false;
        defeatOnce = true;
    }

    /// <summary>
    /// The int overload of Random.Range gives 0 to 99. It also re-arms InvokeRandomOnce so Update
    /// can schedule the next roll.
    /// </summary>
    private void randomChanceSel()
    {
        randomDecision = Random.Range(0, 100);
        InvokeRandomOnce = true;
    }

    /// <summary>
    /// Enter, Stay and Exit all share one handler, so a contest can run on every physics step while
    /// the two objects touch.
    /// </summary>
    private void OnCollisionEnter(Collision col)
    {
        doTheCollision(col);
    }
    private void OnCollisionStay(Collision col)
    {
        doTheCollision(col);
    }
    private void OnCollisionExit(Collision col)
    {
        doTheCollision(col);
    }

    private void doTheCollision(Collision col)
    {
        // Contact with the ball, the field or a plane, matched by name, causes no contest.
        if (!col.gameObject.name.Contains("Ball") && !col.gameObject.name.Contains("Field") && !col.gameObject.name.Contains("Plane"))
        {
            // The margin is Defense minus the opponent's Attack plus a random int from -5 to 4.
            // Example: Defense 15, Attack 18 and a roll of 1 give -2, so the goalie loses, drops
            // the ball and the push is 0.5. Otherwise the opponent is defeated and pushed 1 unit.
            if (col.gameObject.name.Contains("Own") && !defeated)
            {
                if (!col.gameObject.GetComponent<OwnTeamMovController>().defeated)
                {
                    newAttack = Defense - col.gameObject.GetComponent<OwnTeamMovController>().Attack + Random.Range(-5, 5);
                    if (newAttack < 0)
                    {
                        if (isBallAttached)
                            theBall.GetComponent<BallAttatchmentScript>().someoneHasMe = false;
                        isBallAttached = false;
                        defeated = true;
                        newAttack = (0.5f);
                    }
                    else
                    {
                        newAttack = 1;
                        col.gameObject.GetComponent<OwnTeamMovController>().defeated = true;
                    }
                }
                else
                {
                    // An opponent that is already defeated is only pushed aside.
                    newAttack = 1;
                }
                Vector3 ColDirection = (transform.position - col.gameObject.transform.position).normalized;
                // Moves the other object directly by its transform, newAttack units away from the
                // goalie.
                col.gameObject.transform.position = col.gameObject.transform.position - ColDirection * newAttack;
            }
            else if (col.gameObject.name.Contains("Enemy") && !defeated) // friendly fire
            {
                // A teammate is pushed 1 unit only if it is not holding the ball.
                if (!col.gameObject.GetComponent<enemyMovController>().isBallAttached)
                {
                    newAttack = 1;
                    Vector3 ColDirection = (transform.position - col.gameObject.transform.position).normalized;
                    col.gameObject.transform.position = col.gameObject.transform.position - ColDirection * newAttack;
                }

            }
            else if (col.gameObject.name.Contains("Cardboard") && !defeated)
            {
                if (!col.gameObject.GetComponent<VrHeadMove>().defeated)
                {
                    // Same contest as with "Own" objects, against the VR player's Attack, with
                    // reaction faces shown for each result.
                    newAttack = Defense - col.gameObject.GetComponent<VrHeadMove>().Attack + Random.Range(-5, 5);
                    if (newAttack < 0)
                    {
                        faceOperations(true, true, true, "Lets Go!", "How did he?!", myIntNumberPlayer);// isFaceEnabled,own?,enemy?,yourWords,enemyWords,whatEnemy

                        if (isBallAttached)
                            theBall.GetComponent<BallAttatchmentScript>().someoneHasMe = false;
                        isBallAttached = false;
                        defeated = true;
                        newAttack = (0.5f);
                    }
                    else
                    {
                        faceOperations(true, true, true, "!!!", "You have to try better than that!", myIntNumberPlayer);// isFaceEnabled,own?,enemy?,yourWords,enemyWords,whatEnemy
                        newAttack = 1;
                        col.gameObject.GetComponent<VrHeadMove>().defeated = true;
                    }
                }
                else
                {
                    newAttack = 1;
                }
                Vector3 ColDirection = (transform.position - col.gameObject.transform.position).normalized;
                // Subtracting a negative step moves the goalie itself newAttack units away from
                // the player, not the player.
                transform.position = transform.position - ColDirection * (-newAttack);
            }

        }
    }

    /// <summary>
    /// Looks up StageController on every call. The enemy face changes only for numberEnemy above 0.
    /// Each call schedules its own hideFaces 0.9 s later.
    /// </summary>
    private void faceOperations(bool FaceEnabler, bool MyFace, bool OtherFace, string myComment, string otherComment, int numberEnemy)
    {
        GameObject.Find("StageController").GetComponent<faceController>().toggleFacesOnOff(FaceEnabler, MyFace, OtherFace);
        GameObject.Find("StageController").GetComponent<faceController>().changeYells(myComment, otherComment);
        if (numberEnemy > 0)
        {
            GameObject.Find("StageController").GetComponent<faceController>().changeEnemyFace(numberEnemy);
        }
        Invoke("hideFaces", 0.9f);
    }
    /// <summary>
    /// Turns off all faces.
    /// </summary>
    private void hideFaces()
    {
        GameObject.Find("StageController").GetComponent<faceController>().toggleFacesOnOff(false, false, false);
    }
}
