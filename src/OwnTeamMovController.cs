/*
 * Drives one computer-controlled teammate. Each frame it re-reads the ball, enemy goal, camera rig
 * and both team lists, works out whether its side holds the ball, who touched it last and which
 * ally is nearest to it, then pushes its Rigidbody. Without the ball it chases, returns to its
 * start point or moves to its attacking point. With the ball it charges, passes or shoots, using a
 * roll refreshed by Invoke every 0.8 seconds. Collisions resolve tackles from Defense and Attack
 * plus a random term, and the defeated state is cleared later by Invoke.
 */
using UnityEngine;
public class OwnTeamMovController : MonoBehaviour
{
    public float moveSpeed = 5;
    public bool isBallAttached;
    public bool defeated;
    /// <summary>
    /// Seconds before notDefeated clears the defeated state.
    /// </summary>
    public float timeDefeated = 5;
    public bool ImGoingRight;
    public Vector3 myGazeDirection = Vector3.zero;
    public bool activateRaycast;
    /// <summary>
    /// Range of the ball raycast, also used as the length when aiming LookAt.
    /// </summary>
    public float sight = 20;
    public bool isRunning;
    private float runningMultiplier = 1;
    private bool defeatOnce = true;
    private bool InvokeRandomOnce = true;
    private GameObject enemyGoal;
    private GameObject myCardboardMainCamera;
    private GameObject theBall;
    private GameObject[] myPlayers;
    private float closestEnemy = 1000;
    public Vector3 initialPosition= Vector3.zero;
    private Vector3 towardsInitialPosition = Vector3.zero;
    private Vector3 directionPlayer, directionBall;
    /// <summary>
    /// Knockback distance applied to the other body after a contact: 0.5 when this player loses, 1
    /// otherwise.
    /// </summary>
    private float newAttack = 2;
    public float Attack = 6;
    public float Defense = 6;
    /// <summary>
    /// A roll in 0..99 set by randomChanceSel. It stays 0 until the first roll fires.
    /// </summary>
    private int randomDecision;
    public float RunChance = 80;
    public float PassChance = 95;
    private int whatPlayerPass;
    /// <summary>
    /// When set, the ball holder skips charging and passes straight away.
    /// </summary>
    public bool Pass2Player;
    public bool TeamInPossession;
    private GameObject[] enemyPlayers, attackingPositions;
    /// <summary>
    /// Must hold the player's number between its first and last characters. Start parses that
    /// middle part and matches attacking spawn names against the whole string.
    /// </summary>
    public string numberPlayer = "0";
    public Vector3 attackingPosition = Vector3.zero;
    private Vector3 towardsAttackingPosition = Vector3.zero;
    private bool imGoingForBall;
    private float closestAllyToBall = 100;
    private GameObject closestAlly;
    private string closestAllyString;
    public int myIntNumberPlayer;
    public GameObject miniMap;
    private bool myTeamLastTouched;

    // Start is called before the first frame update
    void Start()
    {
        myCardboardMainCamera = GameObject.Find("CardboardMain");
        // Stats come from the shared store and override inspector values.
        Attack = gameControllerScript.theMaster.Attack;
        Defense = gameControllerScript.theMaster.Defense;
        moveSpeed = gameControllerScript.theMaster.Speed;
        theBall = GameObject.FindGameObjectWithTag("Ball");
        enemyGoal = GameObject.Find("GoalTeam2");
        initialPosition = transform.position;
        attackingPositions = GameObject.FindGameObjectsWithTag("OwnTeamRespawn");

        // Picks the OwnTeamRespawn object whose name contains both this player's string and
        // "Attack". If several match, the last one wins. If none match, attackingPosition keeps
        // its previous value.
        foreach (GameObject attPosition in attackingPositions)
        {
            if (attPosition.name.Contains(numberPlayer) && attPosition.name.Contains("Attack"))
            {
                attackingPosition = attPosition.transform.position;
            }
        }

        // Strips the first and last characters before parsing: for "a12b", Substring(1, 2) yields
        // "12" and 12 is stored. A string shorter than two characters makes Substring throw.
        myIntNumberPlayer = int.Parse(numberPlayer.Substring(1,numberPlayer.Length-2));
    }

    // Update is called once per frame
    void Update()
    {
        if(isRunning)
        {
            // Running scales every movement force by 1.5.
            runningMultiplier = 1.5f;
        }
        else
        {
            runningMultiplier = 1;
        }

        // These are looked up again every frame, so objects created or replaced at runtime are
        // used.
        enemyGoal = GameObject.Find("GoalTeam2");
        myCardboardMainCamera = GameObject.Find("CardboardMain");
        theBall = GameObject.FindGameObjectWithTag("Ball");
        myPlayers = GameObject.FindGameObjectsWithTag("TeamPlayer");
        enemyPlayers = GameObject.FindGameObjectsWithTag("TeamEnemy");


        //Determine if my team has possession of the ball
        TeamInPossession = false;
        foreach (GameObject player in myPlayers)
        {
            // Any teammate holding the ball, or this player holding it, marks the team as in
            // possession.
            if(player.GetComponent<OwnTeamMovController>().isBallAttached || isBallAttached)
            {
                TeamInPossession = true;
            }
        }
        // The camera rig holding the ball also counts as own-team possession.
        if(myCardboardMainCamera.GetComponent<VrHeadMove>().isBallAttached)
        {
            TeamInPossession = true;
        }

        // The last toucher's name decides the side: names containing "Own" or "Cardboard" count as
        // ours, and anything else counts as the opponents'.
        if (theBall.GetComponent<BallAttatchmentScript>().lastToTouch.name.Contains("Own") || theBall.GetComponent<BallAttatchmentScript>().lastToTouch.name.Contains("Cardboard"))
        {
            myTeamLastTouched = true;
        }
        else
        {
            myTeamLastTouched = false;
        }


        // Reset to 100 each frame, so enemies farther than 100 units are never recorded.
        // Mathf.Sqrt of sqrMagnitude is the plain distance.
        closestEnemy = 100;
        //Determine Closest Enemy
        foreach (GameObject enemy in enemyPlayers)
        {
            if(closestEnemy > Mathf.Sqrt((transform.position - enemy.transform.position).sqrMagnitude))
            {
                closestEnemy = Mathf.Sqrt((transform.position - enemy.transform.position).sqrMagnitude);
            }
        }

        //Determine Closest ally to the ball
        closestAllyToBall = 100;
        // Records the number string of the ally nearest the ball. If no ally is within 100 units,
        // closestAllyString keeps last frame's value.
        foreach (GameObject ally in myPlayers)
        {
            if (closestAllyToBall > Mathf.Sqrt((ally.transform.position - theBall.transform.position).sqrMagnitude))
            {
                closestAllyToBall = Mathf.Sqrt((ally.transform.position - theBall.transform.position).sqrMagnitude);
                closestAllyString = ally.GetComponent<OwnTeamMovController>().numberPlayer;
            }
        }        
        // Only the nearest ally that is not already holding the ball chases it.
        if(numberPlayer.Equals(closestAllyString) && !isBallAttached)
        {
            imGoingForBall=true;
        }
        else
        {
            imGoingForBall = false;
        }

        // Also chases when within 10 units and the opponents touched last, whichever ally is
        // nearest.
        if (Mathf.Sqrt((transform.position - theBall.transform.position).sqrMagnitude) < 10 && !myTeamLastTouched)
        {
            imGoingForBall = true;
        }

        // These overwrite the inspector values every frame. randomDecision is 0..99, so
        // randomDecision <= 100 always holds and the holder charges unless Pass2Player is set. The
        // pass branch is reached only through Pass2Player.
        RunChance = 100;
        PassChance = 10;

        //calculate the direction towards the ball and towards the camera        
        if (!defeated)
        {
            if (!isBallAttached)
            {
                directionPlayer = myCardboardMainCamera.transform.position - transform.position;
                directionBall = theBall.transform.position - transform.position;
                towardsInitialPosition = initialPosition - transform.position;
                towardsAttackingPosition = attackingPosition - transform.position;                

                if(activateRaycast)
                {
                    Debug.DrawRay(transform.position, directionBall);
                }
                // When the team does not hold the ball, the player checks its line of sight to the
                // ball.
                if(!TeamInPossession)
                {
                    RaycastHit hit;
                    // If the ray hits something other than the ball first, no force is applied
                    // this frame. If it hits nothing within sight, the player heads back to its
                    // initial position.
                    if (Physics.Raycast(transform.position, directionBall.normalized, out hit, sight))
                    {
                        //detect which has collided
                        if (hit.collider.gameObject == theBall)
                        {
                            if (imGoingForBall)
                            {
                                // Flattening y keeps the chase on the ground plane.
                                directionBall.y = 0;
                                // Scaling by Time.deltaTime keeps the push per second steady
                                // across frame rates. With moveSpeed 5, walking, and a 0.02 s
                                // frame, the factor is 5 × 0.02 × 10000 = 1000.
                                GetComponent<Rigidbody>().AddForce(directionBall.normalized * runningMultiplier * moveSpeed * Time.deltaTime * 10000);
                                myGazeDirection = directionBall.normalized;
                            }
                            else
                            {
                                // When not chasing, the player moves up to the attacking spot if
                                // our side touched last, and falls back otherwise.
                                if (myTeamLastTouched)
                                {
                                    myGazeDirection = towardsAttackingPosition.normalized;
                                    GetComponent<Rigidbody>().AddForce(towardsAttackingPosition.normalized * runningMultiplier * moveSpeed * Time.deltaTime * 10000);
                                }
                                else
                                {
                                    myGazeDirection = towardsInitialPosition.normalized;
                                    GetComponent<Rigidbody>().AddForce(towardsInitialPosition.normalized * runningMultiplier * moveSpeed * Time.deltaTime * 10000);
                                }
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
                    // When the team has the ball, the player moves to its attacking spot.
                    myGazeDirection = towardsAttackingPosition.normalized;
                    GetComponent<Rigidbody>().AddForce(towardsAttackingPosition.normalized * runningMultiplier * moveSpeed * Time.deltaTime * 10000);
                }

                if (activateRaycast)
                {
                }

                // Faces the flattened gaze direction, so the body only turns about the vertical
                // axis.
                transform.LookAt(transform.position + new Vector3(myGazeDirection.x, 0, myGazeDirection.z).normalized * sight);
            }
            else
            {
                //calculate the direction towards the enemy goal
                directionPlayer = enemyGoal.transform.position - transform.position; 

                //Draw a ray from the ball towards the goal to display on scene window
                Debug.DrawRay(theBall.transform.position, directionPlayer.normalized);

                // Schedules one roll at a time. The flag stays false until randomChanceSel runs
                // 0.8 s later and resets it, so the decision refreshes at that rate while holding
                // the ball.
                if (InvokeRandomOnce)
                {
                    Invoke("randomChanceSel", 0.8f);
                    InvokeRandomOnce = false;
                }

                if (randomDecision <= RunChance && !Pass2Player)
                {
                    //ball goes with me
                    //charge goal
                    GetComponent<Rigidbody>().AddForce(directionPlayer.normalized * runningMultiplier * moveSpeed * Time.deltaTime * 10000);

                }
                else
                {
                    if (randomDecision <= PassChance || Pass2Player)
                    {
                        // Integer Random.Range excludes its upper bound, so the result is
                        // 0..Length. The extra value Length selects the camera rig instead of a
                        // teammate.
                        whatPlayerPass = UnityEngine.Random.Range(0, myPlayers.Length + 1);
                        if (whatPlayerPass == myPlayers.Length || Pass2Player)
                        {
                            if (isBallAttached)
                            {
                                // For a pass to the rig, multiplying by -100 turns the force so it
                                // points from the ball toward the camera.
                                faceOperations(true, false, true, string.Empty, "Captain! Pass!", myIntNumberPlayer);
                                directionPlayer = theBall.transform.position - myCardboardMainCamera.transform.position;
                                theBall.GetComponent<BallAttatchmentScript>().someoneHasMe = false;
                                isBallAttached = false;
                                // Flipping y before normalising inverts the vertical part: with
                                // the camera above the ball, the push goes downward instead of up
                                // toward it.
                                directionPlayer.y = directionPlayer.y * (-1);
                                // Power grows with distance: 25 units gives 25 × 4 / 100 = 1, and
                                // with Attack 6 the force magnitude is 1 × 100 × 6 = 600.
                                float passPower = (directionPlayer.magnitude * 4) / 100;                                
                                theBall.GetComponent<Rigidbody>().AddForce(directionPlayer.normalized * passPower * -100 * Attack);
                            }
                        }
                        else
                        {
                            // A target at this player's own position is taken to be this player
                            // and gets no pass.
                            if (myPlayers[whatPlayerPass].transform.position != transform.position)
                            {
                                faceOperations(true, false, true, string.Empty, "Pass!", myIntNumberPlayer);
                                directionPlayer = theBall.transform.position - myPlayers[whatPlayerPass].transform.position;
                                theBall.GetComponent<BallAttatchmentScript>().someoneHasMe = false; //Removing the association to this player.
                                isBallAttached = false;
                                float passPower = (directionPlayer.magnitude * 4) / 100;
                                theBall.GetComponent<Rigidbody>().AddForce(directionPlayer.normalized * passPower * -100 * Attack);
                            }
                        }
                    }                    
                }

                float goalDistance = Mathf.Sqrt((transform.position - enemyGoal.transform.position).sqrMagnitude);

                // Shoots only within 20 units, with a chance that rises as the goal gets closer or
                // Attack grows. At 15 units with Attack 6, rolls of 10..99 shoot.
                if (randomDecision >(goalDistance - Attack)&& goalDistance < 20)
                {
                    //Shoot
                    faceOperations(true, false, true, string.Empty, "Im going for Goal!", myIntNumberPlayer);
                    directionPlayer = theBall.transform.position - enemyGoal.transform.position;
                    theBall.GetComponent<BallAttatchmentScript>().someoneHasMe = false;    //Removing the association to this player.
                    isBallAttached = false;
                    // Adds a random lift of up to distance/300 to the normalised y, so a 15-unit
                    // shot rises by at most 0.05.
                    Vector3 shotDirection = new Vector3(directionPlayer.normalized.x, directionPlayer.normalized.y + UnityEngine.Random.Range(0,Mathf.Sqrt(directionPlayer.sqrMagnitude)/300), directionPlayer.normalized.z);
                    // Negating the ball-minus-goal direction sends the ball toward the goal.
                    theBall.GetComponent<Rigidbody>().AddForce(shotDirection * -100 * Attack);
                }

                //Ray draw
                if (activateRaycast)
                {                    
                    Debug.DrawLine(transform.position, transform.position + new Vector3(directionPlayer.x, 0, directionPlayer.z).normalized * sight, Color.red);                    
                }

                transform.LookAt(transform.position + new Vector3(directionPlayer.x, 0, directionPlayer.z).normalized * sight);
            }
        }
        else
        {
            // defeatOnce keeps a single notDefeated call pending, instead of one per frame while
            // defeated. The ball is dropped at the same time.
            if (defeatOnce)
            {
                Invoke("notDefeated", timeDefeated);
                defeatOnce = false;
                isBallAttached = false;
            }
        }
    }

    /// <summary>
    /// Ends the defeated state and re-arms the one-shot scheduling in Update.
    /// </summary>
    void notDefeated()
    {
        defeated = false;
        defeatOnce = true;
    }

    private void randomChanceSel()
    {
        randomDecision = UnityEngine.Random.Range(0, 100);
        InvokeRandomOnce = true;
    }

    /// <summary>
    /// Enter, stay and exit all run the same resolution, so a contact can be re-resolved every
    /// physics step while the bodies touch.
    /// </summary>
    void OnCollisionEnter(Collision col)
    {
        doTheCollision(col);        
    }

    void OnCollisionStay(Collision col)
    {      
        doTheCollision(col);
    }

    void OnCollisionExit(Collision col)
    {        
        doTheCollision(col);
    }

    void doTheCollision(Collision col)
    {
        // Contacts with the ball, field and plane are ignored by name.
        if (!col.gameObject.name.Contains("Ball") && !col.gameObject.name.Contains("Field") && !col.gameObject.name.Contains("Plane"))
        {
            if (col.gameObject.name.Contains("Enemy") && !defeated)
            {
                if (!col.gameObject.GetComponent<enemyMovController>().defeated)
                {
                    // Integer Random.Range(-5, 5) gives -5..4. With Defense 6 against enemy Attack
                    // 6, a roll of -1 gives -1, so this player drops the ball and is defeated. A
                    // roll of 0 or more defeats the enemy instead.
                    newAttack = Defense - col.gameObject.GetComponent<enemyMovController>().Attack + UnityEngine.Random.Range(-5, 5);
                    if (newAttack < 0)
                    {
                        if (isBallAttached)
                            theBall.GetComponent<BallAttatchmentScript>().someoneHasMe = false;    //Removing the association to this player.
                        isBallAttached = false;
                        defeated = true;
                        newAttack = 0.5f;
                    }
                    else
                    {
                        newAttack = 1;
                        col.gameObject.GetComponent<enemyMovController>().defeated = true;
                    }
                }
                else
                {
                    newAttack = 1;
                }
                Vector3 difNormalized = (transform.position - col.gameObject.transform.position).normalized;
                // Pushes the other body straight away from this player by newAttack units.
                col.gameObject.transform.position = col.gameObject.transform.position - (difNormalized * newAttack);
            }
            else
            {
                // Touching a teammate has no effect.
                if (col.gameObject.name.Contains("Own") && !defeated)
                {

                }
                else
                {
                    if (col.gameObject.name.Contains("Cardboard") && !defeated)
                    {
                        // Contact with the camera rig while it lacks the ball hands the ball over.
                        // This player drops it, yells and is defeated, and the rig is nudged 0.5
                        // units away.
                        if (!col.gameObject.GetComponent<VrHeadMove>().isBallAttached || defeated)
                        {
                            faceOperations(true, true, true, string.Empty, "Here's the ball Cap!", myIntNumberPlayer);
                            if (isBallAttached)
                                theBall.GetComponent<BallAttatchmentScript>().someoneHasMe = false;    //Removing the association to this player.
                            isBallAttached = false;
                            defeated = true;
                            newAttack = 0.5f;
                            Vector3 difNormalized = (transform.position - col.gameObject.transform.position).normalized;
                            col.gameObject.transform.position = col.gameObject.transform.position - (difNormalized * newAttack);
                        }
                    }
                }

            }

        }
    }

    /// <summary>
    /// Shows or hides the face panels and sets the yell texts through faceController, changing the
    /// enemy face only for numbers above zero. It then schedules hideFaces 0.9 s later, and looks
    /// up StageController on each call.
    /// </summary>
    void faceOperations(bool FaceEnabler, bool MyFace, bool OtherFace, string myComment, string otherComment, int numberEnemy)
    {
        GameObject.Find("StageController").GetComponent<faceController>().toggleFacesOnOff(FaceEnabler,MyFace,OtherFace);
        GameObject.Find("StageController").GetComponent<faceController>().changeYells(myComment, otherComment);
        if(numberEnemy >0 ){GameObject.Find("StageController").GetComponent<faceController>().changeEnemyFace(numberEnemy);}
        Invoke("hideFaces",0.9f);
    }

    void hideFaces()
    {
        GameObject.Find("StageController").GetComponent<faceController>().toggleFacesOnOff(false, false, false);
    }

}
