/*
 * Drives one opposing-team footballer. Start copies stats from gameControllerScript.theMaster and
 * finds its attacking spot. Each Update re-finds the ball, goal, camera rig and both teams, then
 * pushes the Rigidbody toward the ball, the start point or the attacking spot. While carrying the
 * ball, a delayed 0–99 roll picks running or passing, and a shot may fire near the goal.
 * Collisions with opponents compare Defense with their Attack plus noise to set a defeated flag,
 * which notDefeated clears after timeDefeated. Popups go through the faceController on
 * StageController and are hidden 0.9 s later.
 */
using UnityEngine;

public class enemyMovController : MonoBehaviour {
    public float Attack = 6f;
    public float Defense = 6f;
    public float moveSpeed = 5f;

    /// <summary>
    /// Both thresholds are compared against randomDecision (0–99) and are overwritten with 100 and
    /// 10 every Update, so inspector values do not persist past the first frame.
    /// </summary>
    public float RunChance = 80f;
    public float PassChance = 95f;
    /// <summary>
    /// Seconds that pass between becoming defeated and notDefeated clearing the flag.
    /// </summary>
    public float timeDefeated=5f;
    /// <summary>
    /// Maximum raycast distance for spotting the ball, and the length of the debug and look-at
    /// lines.
    /// </summary>
    public float sight = 20f;
    public bool isBallAttached;
    /// <summary>
    /// While true, Update skips all movement and decisions. It is set by losing a collision
    /// contest, and as a public field it can be set from outside.
    /// </summary>
    public bool defeated;
    public Vector3 myGazeDirection = Vector3.zero;
    public bool ImGoingRight;
    /// <summary>
    /// Only toggles drawing of debug lines in the Scene view; it has no effect on behaviour.
    /// </summary>
    public bool activateRaycast;
    public bool isRunning;
    
    GameObject enemyGoal;
    GameObject myCardboardMainCamera;
    GameObject theBall;
    GameObject[] myPlayers;
    Vector3 directionPlayer;
    Vector3 directionBall;
    /// <summary>
    /// Last 0–99 roll from randomChanceSel. It stays 0 until the first roll lands, so a new carrier
    /// initially satisfies the run check.
    /// </summary>
    int randomDecision;
    int whatPlayerPass;
    GameObject[] enemyPlayers;
    bool TeamInPossession;
    float runningMultiplier = 1f;

    /// <summary>
    /// Keeps notDefeated from being scheduled more than once per defeat; it is reset when the
    /// recovery fires.
    /// </summary>
    bool defeatOnce=true;

    /// <summary>
    /// Allows only one pending randomChanceSel at a time, so the carrier re-rolls about every 0.8
    /// s.
    /// </summary>
    bool InvokeRandomOnce =true;

    float closestEnemy = 1000f;
    public Vector3 initialPosition = Vector3.zero;
    Vector3 towardsInitialPosition = Vector3.zero;

    /// <summary>
    /// Distance in world units that a collision shoves a body: 0.5 when this player loses, 1
    /// otherwise.
    /// </summary>
    float newAttack = 2f;
    public int myIntNumberPlayer;
    /// <summary>
    /// Expected in the form "(n)". It is matched against respawn names and parsed into
    /// myIntNumberPlayer.
    /// </summary>
    public string numberPlayer = "(0)";
    GameObject[] attackingPositions;
    public Vector3 attackingPosition = Vector3.zero;
    Vector3 towardsAttackingPosition = Vector3.zero;
    float closestAllyToBall = 100f;
    bool imGoingForBall = false;
    GameObject closestAlly;
    string closestAllyString;
    GameObject miniMap;
    bool myTeamLastTouched;
	// Use this for initialization
	void Start () {
        myCardboardMainCamera = GameObject.Find("CardboardMain");
        Attack = gameControllerScript.theMaster.enemyAttack;
        Defense = gameControllerScript.theMaster.enemyDefense;
        moveSpeed = gameControllerScript.theMaster.enemySpeed;
        theBall = GameObject.FindGameObjectWithTag("Ball");
        enemyGoal = GameObject.Find("GoalTeam1");
        initialPosition = this.transform.position;
        attackingPositions = GameObject.FindGameObjectsWithTag("OpposingTeamRespawn");
        foreach(GameObject respawnPlace in attackingPositions)
        {
            // The respawn name must contain both this player's "(n)" and "Attack". If several
            // match, the last one wins. If none match, attackingPosition keeps its inspector
            // value.
            if(respawnPlace.name.Contains(numberPlayer)&&respawnPlace.name.Contains("Attack")){
                attackingPosition = respawnPlace.transform.position;
            }
        }
        // Strips the surrounding characters: "(3)" gives Substring(1, 1) = "3" and therefore 3.
        // int.Parse throws if the inner text is not an integer.
        myIntNumberPlayer = int.Parse(numberPlayer.Substring(1, numberPlayer.Length - 2));
	}

    // Update is called once per frame
    void Update() {
        if (isRunning)
        {
            runningMultiplier = 1.5f;
        }
        else
        {
            runningMultiplier = 1f;
        }
        enemyGoal = GameObject.Find("GoalTeam1");
        myCardboardMainCamera = GameObject.Find("CardboardMain");
        theBall = GameObject.FindGameObjectWithTag("Ball");
        myPlayers = GameObject.FindGameObjectsWithTag("TeamEnemy");
        enemyPlayers = GameObject.FindGameObjectsWithTag("TeamPlayer");
        // Set to true if this player or any object tagged TeamEnemy has the ball attached.
        TeamInPossession = false;
        foreach (GameObject teammate in myPlayers)
        {
            if (teammate.GetComponent<enemyMovController>().isBallAttached == true||this.isBallAttached == true)
            {
                TeamInPossession = true;
            }
        }

        // Any lastToTouch name containing "Enemy" counts as this team.
        if (theBall.GetComponent<BallAttatchmentScript>().lastToTouch.name.Contains("Enemy"))
        {
            myTeamLastTouched = true;
        }
        else { myTeamLastTouched = false; }

        // Starting at 100 caps the search, so opponents farther than 100 units are never recorded.
        closestEnemy = 100f;
        foreach (GameObject enemy in enemyPlayers)
        {
            if (closestEnemy > Mathf.Sqrt((this.transform.position - enemy.transform.position).sqrMagnitude))
            {
                closestEnemy = Mathf.Sqrt((this.transform.position - enemy.transform.position).sqrMagnitude);
            }
        }
        // Finds which teammate is nearest the ball. If none is within 100 units, closestAllyString
        // keeps its previous frame's value.
        closestAllyToBall = 100f;
        foreach (GameObject ally in myPlayers)
        {
            if (closestAllyToBall > Mathf.Sqrt((ally.transform.position - theBall.transform.position).sqrMagnitude))
            {
                closestAllyToBall = Mathf.Sqrt((ally.transform.position - theBall.transform.position).sqrMagnitude);
                closestAllyString = ally.GetComponent<enemyMovController>().numberPlayer;
            }
        }
        // Only the nearest non-carrying player chases, unless the next check also applies.
        if (numberPlayer.Equals(closestAllyString) && isBallAttached == false)
        {
            imGoingForBall = true;
        }
        else { imGoingForBall = false; }

        // Within 10 units of a ball last touched by the other team, this player chases regardless
        // of who is nearest.
        if (Mathf.Sqrt((this.transform.position - theBall.transform.position).sqrMagnitude) < 10f && !myTeamLastTouched)
        {
            imGoingForBall = true;
        }
        RunChance = 100f;
        PassChance = 10f;

        if (defeated == false)
        {
            if (isBallAttached == false)
            {

                directionPlayer = myCardboardMainCamera.transform.position - this.transform.position;
                directionBall = theBall.transform.position - this.transform.position;
                towardsInitialPosition = initialPosition - this.transform.position;
                towardsAttackingPosition = attackingPosition - this.transform.position;
                if (TeamInPossession == false)
                {
                    RaycastHit hit;
                    //move towards ball, and check its eminence//
                    if (Physics.Raycast(this.transform.position, directionBall.normalized, out hit, sight))
                    {
                        if (hit.collider.gameObject == theBall)
                        {
                            if (imGoingForBall)
                            {
                                // Flattening keeps the push horizontal.
                                directionBall.y = 0f;
                                // The force scales with frame time: moveSpeed 5 × running 1.5 ×
                                // 0.016 s × 10000 gives 1200 per frame.
                                GetComponent<Rigidbody>().AddForce(directionBall.normalized * runningMultiplier * moveSpeed * Time.deltaTime * 10000f);
                                myGazeDirection = directionBall.normalized;
                               
                               
                            }
                            else if (myTeamLastTouched) {
                                myGazeDirection = towardsAttackingPosition.normalized;
                                GetComponent<Rigidbody>().AddForce(towardsAttackingPosition.normalized * runningMultiplier * moveSpeed * Time.deltaTime * 10000f);
                            }
                            else{
                                myGazeDirection = towardsInitialPosition.normalized;
                                GetComponent<Rigidbody>().AddForce(towardsInitialPosition.normalized * runningMultiplier * moveSpeed * Time.deltaTime * 10000f);
                            }
                        }
                    }
                    else
                    {
                        myGazeDirection = towardsInitialPosition.normalized;
                        GetComponent<Rigidbody>().AddForce(towardsInitialPosition.normalized * runningMultiplier * moveSpeed * Time.deltaTime * 10000f);
                    }
                }
                else
                {
                    // While a teammate holds the ball, this player moves up to its attacking spot.
                    myGazeDirection = towardsAttackingPosition.normalized;
                    GetComponent<Rigidbody>().AddForce(towardsAttackingPosition.normalized * runningMultiplier * moveSpeed * Time.deltaTime * 10000f);
                }

                if (activateRaycast)
                {
                    Debug.DrawLine(transform.position, transform.position + new Vector3(myGazeDirection.x, 0f, myGazeDirection.z).normalized * sight, Color.red);
                }
                // Faces along the flattened gaze. This is overridden later in the same frame by
                // the look-at that uses directionPlayer.
                transform.LookAt(transform.position + new Vector3(myGazeDirection.x, 0f, myGazeDirection.z).normalized * sight);
            }
            else if (isBallAttached == true)
            {
                // directionPlayer is reused here as the vector to the goal.
                directionPlayer = enemyGoal.transform.position - this.transform.position;
                if (InvokeRandomOnce == true)
                {
                    // The roll lands 0.8 s later. Until then the previous roll drives the choice.
                    Invoke("randomChanceSel", 0.8f);
                    InvokeRandomOnce = false;
                }

                if (randomDecision <= RunChance)
                {
                    GetComponent<Rigidbody>().AddForce(directionPlayer.normalized * runningMultiplier * moveSpeed * Time.deltaTime * 10000f);

                }
                else if (randomDecision <= PassChance)
                {
                    // Random.Range with ints excludes the upper bound. The pick can be this
                    // player, which the position comparison then skips.
                    whatPlayerPass = Random.Range(0, myPlayers.Length);
                    if (myPlayers[whatPlayerPass].transform.position != this.transform.position)
                    {
                        
                        faceOperations(true, false, true, string.Empty, "Lets Pass Through!", myIntNumberPlayer);
                        // The vector runs from the teammate to the ball, so the negative force
                        // below sends the ball toward the teammate.
                        directionPlayer = theBall.transform.position - myPlayers[whatPlayerPass].transform.position;
                        theBall.GetComponent<BallAttatchmentScript>().someoneHasMe = false;
                        isBallAttached = false;

                        // Scales with distance: 25 units gives 1.0, and with Attack 6 the applied
                        // force magnitude is 600.
                        float passPower = (directionPlayer.magnitude * 4f) / 100f;


                        theBall.GetComponent<Rigidbody>().AddForce((directionPlayer.normalized) * passPower * -100f * Attack);
                    }
                }

                //shoot if close enough
                float magOppGoal = Mathf.Sqrt((this.transform.position - enemyGoal.transform.position).sqrMagnitude);
                // The shot needs a roll above distance minus Attack while within 20 units. At 15
                // units with Attack 6, any roll above 9 shoots. This check also runs in a frame
                // where a pass just happened.
                if (randomDecision > magOppGoal - Attack && magOppGoal < 20f)
                {



                    faceOperations(true, false, true, string.Empty, "Try to stop THIS!",myIntNumberPlayer);
                    directionPlayer = theBall.transform.position - enemyGoal.transform.position;
                    theBall.GetComponent<BallAttatchmentScript>().someoneHasMe = false;
                    isBallAttached = false;
                    // Adds random lift of up to distance/300 to the aim, at most 0.05 at 15 units.
                    Vector3 newDirPlayer = new Vector3(directionPlayer.normalized.x, directionPlayer.normalized.y + Random.Range(0f, Mathf.Sqrt(directionPlayer.sqrMagnitude) / 300f), directionPlayer.normalized.z);

                    theBall.GetComponent<Rigidbody>().AddForce(newDirPlayer * -100f * Attack);
                }
            }
            if (activateRaycast)
            {
                Debug.DrawLine(transform.position, transform.position + new Vector3(directionPlayer.x, 0f, directionPlayer.z).normalized * sight, Color.red);
            }
            // In the non-carrying branch directionPlayer points at the camera rig, so the player
            // ends up facing it. While carrying, the player faces the goal.
            transform.LookAt(transform.position + new Vector3(directionPlayer.x, 0f, directionPlayer.z).normalized * sight);
        }
        else
        {
            // Drops the ball and schedules recovery only once per defeat.
            if (defeatOnce == true)
            {
                isBallAttached = false;
                Invoke("notDefeated", timeDefeated);
                defeatOnce = false;
            }
        }
    }

    void notDefeated()
    {
        defeated = false;
        // Re-arms the one-time scheduling so a later defeat can be timed again.
        defeatOnce = true;
    }
    void randomChanceSel()
    {
        randomDecision = Random.Range(0, 100);
        // Re-arms the invoke so the carrier can request its next roll.
        InvokeRandomOnce = true;
    }
    /// <summary>
    /// All three callbacks share one handler, so contests repeat on every physics step of contact.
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

        // Contacts with the ball, field or plane are ignored by name.
        if (!col.gameObject.name.Contains("Ball") && !col.gameObject.name.Contains("Field") && !col.gameObject.name.Contains("Plane"))
        {
            if (col.gameObject.name.Contains("Own") && defeated == false)
            {
                if (col.gameObject.GetComponent<OwnTeamMovController>().defeated == false)
                { 

                    // Random.Range(-5, 5) with ints yields -5 to 4. With Defense 6 against Attack
                    // 8, the result is -2 plus noise, and a negative total means this player
                    // loses.
                    newAttack = Defense - col.gameObject.GetComponent<OwnTeamMovController>().Attack + Random.Range(-5, 5);

                    if (newAttack < 0f)
                    {
                        if (isBallAttached)
                            theBall.GetComponent<BallAttatchmentScript>().someoneHasMe = false;
                        isBallAttached = false;
                        defeated = true;
                        // Losing still shoves the other player, but only by 0.5.
                        newAttack = 0.5f;
                    }
                    else
                    {
                        
                        newAttack = 1f;
                        // Winning defeats the other player and shoves them 1 unit.
                        col.gameObject.GetComponent<OwnTeamMovController>().defeated = true; 
                    }
                    

                }
                else
                {
                    newAttack = 1f;
                }
               
                // wallDir points from the other body toward this one, so subtracting it moves the
                // other body directly away. This moves the transform, not the physics.
                Vector3 wallDir = (this.transform.position - col.gameObject.transform.position).normalized;
                col.gameObject.transform.position = col.gameObject.transform.position - (wallDir * newAttack);
            }
            else if (col.gameObject.name.Contains("Enemy") && defeated == false)
            {


                // A teammate is nudged aside only when it is not carrying the ball.
                if (col.gameObject.GetComponent<enemyMovController>().isBallAttached == false) //running exchange
                {
                    newAttack = 1f;
                    Vector3 wallDir = (this.transform.position - col.gameObject.transform.position).normalized;
                    col.gameObject.transform.position = col.gameObject.transform.position - (wallDir * newAttack);
                }
            }
            else if (col.gameObject.name.Contains("Cardboard") && defeated == false && col.gameObject.GetComponent<VrHeadMove>().defeated == false)
            {
                
                // Runs the same contest as against field players, here with the VR player's
                // Attack.
                newAttack = Defense - col.gameObject.GetComponent<VrHeadMove>().Attack + Random.Range(-5, 5);
                if (newAttack < 0f)
                {

                    faceOperations(true, true, true, "Lets Go!", "How did he?!",myIntNumberPlayer);

                    if (isBallAttached)
                        theBall.GetComponent<BallAttatchmentScript>().someoneHasMe = false;
                    isBallAttached = false;
                    defeated = true;
                    newAttack = 0.5f;
                }
                else
                {
                    faceOperations(true,true,true,"!!!","You have to try better than that!",myIntNumberPlayer);

                    newAttack = 1f;
                    col.gameObject.GetComponent<VrHeadMove>().defeated = true;

                }
                 Vector3 wallDir = (this.transform.position - col.gameObject.transform.position).normalized;
                 // Subtracting a negative multiple moves this player away from the VR player by
                 // newAttack units.
                 this.transform.position = this.transform.position - (wallDir * -newAttack);

                
            }
        }
    }

    /// <summary>
    /// Shows faces and yells. The enemy face changes only for a positive player number, and each
    /// call queues its own hideFaces.
    /// </summary>
    void faceOperations(bool FaceEnabler,bool MyFace, bool OtherFace, string myComment, string otherComment,int numberEnemy)
    {
        
        GameObject.Find("StageController").GetComponent<faceController>().toggleFacesOnOff(FaceEnabler,MyFace,OtherFace);
        GameObject.Find("StageController").GetComponent<faceController>().changeYells(myComment,otherComment);
        if (numberEnemy > 0) { GameObject.Find("StageController").GetComponent<faceController>().changeEnemyFace(numberEnemy); }
        Invoke("hideFaces",0.9f);

    }
    void hideFaces()
    {
        // Turns all faces off. Every earlier faceOperations call leads to one of these after 0.9
        // s.
        GameObject.Find("StageController").GetComponent<faceController>().toggleFacesOnOff(false, false, false);

    }

}
