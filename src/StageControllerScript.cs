/*
 * Sets up a match when the scene starts. It clamps both teams' formation counts, shifts the
 * forward spawn points of the side without the ball, and moves the PlayerObjects group onto the
 * own team's spawn point whose name contains 14. It then instantiates both goalies, the ball and
 * every outfield player. Spawn points are found by tag and chosen by substrings of their names, so
 * the slot numbers in the scene's object names decide where each formation puts players. Each line
 * is filled by a while loop around a foreach, sharing the spawnedNumber counter that is reset
 * before each line; goBack sets the controller's towardsWhatLevel to 1 and loads a scene by index.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class StageControllerScript : MonoBehaviour {

    /// <summary>
    /// Prefabs instantiated in Start. Outfield players get an enemyMovController or
    /// OwnTeamMovController component set, and both goalies carry EnemyGoalieScript, whose
    /// myTeamGoalie flag tells the home goalie from the opposing one.
    /// </summary>
    public GameObject theOpposingPlayer;
    public GameObject theHomeTeamPlayer;
    public GameObject theOpposingGoalie;
    public GameObject theHomeTeamGoalie;

    public GameObject putPlayerObject;

    /// <summary>
    /// Ball prefab, instantiated once in Start at the fixed point (0.5, 0.5, 0.5).
    /// </summary>
    public GameObject theBall;

    /// <summary>
    /// Enemy formation. Start clamps defenders and midfielders to 1..5 and replaces
    /// EnemyAttackPlayers with what is left of ten, capped at 5, so the inspector value for
    /// attackers is never used.
    /// </summary>
    public int EnemyDefPlayers = 4;
    public int EnemyMidPlayers = 4;
    public int EnemyAttackPlayers = 2;

    /// <summary>
    /// Own formation. Start overwrites all three with counts from gameControllerScript.theMaster,
    /// clamps defenders and midfielders to 1..5, and sets attackers to what is left of nine, so the
    /// inspector values here are discarded.
    /// </summary>
    public int OwnDefPlayers = 4;
    public int OwnMidPlayers = 4;
    public int OwnAttackPlayers = 2;

    /// <summary>
    /// When true, the enemy's forward Spawn points with 12, 13 or 14 in their names move -10 on z.
    /// When false, the own team's matching points move +10 on z.
    /// </summary>
    public bool PlayerStartBall = true;

    /// <summary>
    /// Counter shared by all six spawning loops. It is reset to zero before each one, so it only
    /// counts players of the line being filled, and the while condition compares it against that
    /// line's size.
    /// </summary>
    private int spawnedNumber;

    private gameControllerScript gameController;

    private GameObject gameControllerObject;

    /// <summary>
    /// Filled in Start by tag. attackingPositions uses the same tag as theOwnTeamSpawnPoints, so
    /// both hold the own team's points, told apart by Spawn or Attack in the name.
    /// </summary>
    private GameObject[] theEnemySpawnPoints;
    private GameObject[] theOwnTeamSpawnPoints;
    private GameObject[] attackingPositions;

    /// <summary>
    /// Scene objects found by name. Every spawned outfield player is parented under one of them, so
    /// a missing object stops spawning at the first parent assignment.
    /// </summary>
    private GameObject EnemyParent;
    private GameObject OwnParent;
    /// <summary>
    /// Reused: first it refers to the PlayerObjects group, then to each outfield player just
    /// instantiated, ending on the last own-team attacker.
    /// </summary>
    private GameObject TheInsantiate; 
    private GameObject OwnGoalieSpawn;
    private GameObject EnemyGoalieSpawn;
    /// <summary>
    /// Reused for both goalies; after Start it refers to the opposing one.
    /// </summary>
    private GameObject goalie;
    /// <summary>
    /// Set in Start. The first is the own-team point whose name contains 14 and Spawn; the second
    /// is the position of the own-team point whose name contains 14 and Attack.
    /// </summary>
    public GameObject thePlayerSpawnPoint;
    public Vector3 thePlayerAttackPoint;

    // Use this for initialization
	void Start () {

	    Debug.Log("I run Start");

        spawnedNumber = 0;

        // If no object carries the tag, gameController stays null and Start carries on, since the
        // own counts below are read through the static theMaster instead.
        gameControllerObject = GameObject.FindGameObjectWithTag("GameController");

        if (gameControllerObject != null) {
            gameController = gameControllerObject.GetComponent<gameControllerScript>();
        }

        //Checks to see if the enemy setup will fit with the predefined maximums and minimums

        if (EnemyDefPlayers > 5) {
            // Any value above 5 becomes 5 and any below 1 becomes 1, so the enemy defence always
            // matches one of the five branches in its spawning loop.
            EnemyDefPlayers = 5;
        }
        else if (EnemyDefPlayers < 1) {
            EnemyDefPlayers = 1;
        }

        // Same 1..5 clamp for enemy midfielders.
        if (EnemyMidPlayers > 5) {
            EnemyMidPlayers = 5;
        }
        else if (EnemyMidPlayers < 1) {
            EnemyMidPlayers = 1;
        }

        // Worked example: 4 defenders and 4 midfielders leave 10 - 4 - 4 = 2 attackers. With 1 and
        // 1 the result is 8, which the cap below cuts to 5. With 5 and 5 it is 0, and the
        // attacking while loop never runs.
        EnemyAttackPlayers = 10 - EnemyDefPlayers - EnemyMidPlayers;

        if (EnemyAttackPlayers > 5) {
            EnemyAttackPlayers = 5;
        }

        //gets the own team to match the master information

        OwnDefPlayers = gameControllerScript.theMaster.numDefenders;
        // Read through the static gameControllerScript.theMaster, not through the gameController
        // found above. The striker count read on the next line is replaced a few lines further
        // down.
        OwnMidPlayers = gameControllerScript.theMaster.numMidFielders;
        OwnAttackPlayers = gameControllerScript.theMaster.numStrikers;

        //Checks to see if the own team setup will fit with the predefined maximums and minimums

        if (OwnDefPlayers > 5)
        {
            // Same 1..5 clamp as the enemy side, applied to the values taken from theMaster.
            OwnDefPlayers = 5;
        }
        else if (OwnDefPlayers < 1)
        {
            OwnDefPlayers = 1;
        }

        if (OwnMidPlayers > 5)
        {
            OwnMidPlayers = 5;
        }
        else if (OwnMidPlayers < 1)
        {
            OwnMidPlayers = 1;
        }

        // Overwrites the striker count from theMaster. Worked example: 4 defenders and 3
        // midfielders give 9 - 4 - 3 = 2 own attackers; 5 and 4 give 0, and the own attacking loop
        // is skipped.
        OwnAttackPlayers = 9 - OwnDefPlayers - OwnMidPlayers;




        // The order of these arrays decides which matching point each player takes and which one
        // the early break leaves unused.
        theEnemySpawnPoints = GameObject.FindGameObjectsWithTag("OpposingTeamRespawn");
        theOwnTeamSpawnPoints = GameObject.FindGameObjectsWithTag("OwnTeamRespawn");

        EnemyParent = GameObject.Find("EnemyTeam");
        OwnParent = GameObject.Find("OwnTeam");

        // Same tag as theOwnTeamSpawnPoints, so this holds the own team's Spawn and Attack points
        // together; the player search below keeps only names with Attack.
        attackingPositions = GameObject.FindGameObjectsWithTag("OwnTeamRespawn");

        //depending on a start bool will set player as attacking position

	    if (PlayerStartBall) {

	        // Runs before PlayerObjects is placed and before any player is spawned, so every later
	        // read sees the shifted positions. The moves change the scene objects themselves.
	        // Points whose names lack Spawn are not moved.
	        foreach (GameObject spawnP in theEnemySpawnPoints) {
	            if (spawnP.name.Contains("14") || spawnP.name.Contains("12") || spawnP.name.Contains("13")) {
                    if (spawnP.name.Contains("Spawn")) {
                        spawnP.transform.position += new Vector3(0, 0, -10);
                    }
	            }	
	        }

	    }
	    else {
            // Own forward Spawn points move +10 on z, the opposite direction to the enemy shift in
            // the other branch.
            foreach (GameObject ownTeamP in theOwnTeamSpawnPoints) {
                if (ownTeamP.name.Contains("14") || ownTeamP.name.Contains("12") || ownTeamP.name.Contains("13"))
                {
                    if (ownTeamP.name.Contains("Spawn"))
                    {
                        ownTeamP.transform.position += new Vector3(0, 0, 10);
                    }
                }
            }
	    }



        //places the player objects at the central spawn point

        foreach (GameObject ownTeamP in theOwnTeamSpawnPoints) {
            // Only a point with both 14 and Spawn qualifies, and if several match, the last in the
            // array wins. Because the shift has already run, when PlayerStartBall is false this
            // position includes the +10 on z.
            if (ownTeamP.name.Contains("14") && ownTeamP.name.Contains("Spawn")) {
                // PlayerObjects is looked up by name and moved, not instantiated; it must exist or
                // the next line throws.
                TheInsantiate = GameObject.Find("PlayerObjects");
                TheInsantiate.transform.position = ownTeamP.transform.position;
                thePlayerSpawnPoint = ownTeamP;
            }

            // Nested in the outer loop, so it runs once per own-team point and sets the same value
            // each time; the last point with 14 and Attack wins. If none matches,
            // thePlayerAttackPoint keeps its previous value.
            foreach (GameObject attackP in attackingPositions) {
                if (attackP.name.Contains("14") && attackP.name.Contains("Attack")) {
                    thePlayerAttackPoint = attackP.transform.position;
                }
            }
        }

        EnemyGoalieSpawn = GameObject.Find("EnemyGoalieSpawnPoint");
        OwnGoalieSpawn = GameObject.Find("OwnTeamGoalieSpawnPoint");

        // Both spawn points are read directly, so each must exist in the scene. myTeamGoalie true
        // marks the home goalie and false the opposing one, on the same component type.
        goalie = Instantiate(theHomeTeamGoalie, OwnGoalieSpawn.transform.position, Quaternion.identity) as GameObject;
        goalie.GetComponent<EnemyGoalieScript>().myTeamGoalie = true;

        goalie = Instantiate(theOpposingGoalie, EnemyGoalieSpawn.transform.position, Quaternion.identity) as GameObject;
        goalie.GetComponent<EnemyGoalieScript>().myTeamGoalie = false;

        // The ball is placed at a fixed point and its instance is not kept.
        Instantiate(theBall, new Vector3(0.5f, 0.5f, 0.5f), Quaternion.identity);

        spawnedNumber = 0;

        //Defender Spawning

        while (spawnedNumber < EnemyDefPlayers) {

            // The while re-runs the foreach until spawnedNumber reaches EnemyDefPlayers, and the
            // branch picks a set of defensive slots (1) to (5). If a pass finds fewer matching
            // points than needed, the next pass starts at the array's beginning and places more
            // players on points already used. One defender takes slot (3); the parentheses keep
            // names containing 13 from matching.
            if (EnemyDefPlayers == 1) {
                foreach (GameObject Spawns in theEnemySpawnPoints) {
                    if (Spawns.name.Contains("(3)")) {
                        if (Spawns.name.Contains("Spawn")) {
                            TheInsantiate = Instantiate(theOpposingPlayer, Spawns.transform.position, Quaternion.identity) as GameObject;
                            spawnedNumber = spawnedNumber + 1;
                            // Remove(0, 22) drops the first 22 characters of the spawn point's
                            // name and stores the rest as numberPlayer. A name shorter than 22
                            // characters makes Remove throw ArgumentOutOfRangeException.
                            TheInsantiate.GetComponent<enemyMovController>().numberPlayer = Spawns.name.Remove(0, 22);
                            TheInsantiate.transform.parent = EnemyParent.transform;
                        }
                    }
                    // Checked after every point, matched or not, so the pass stops the moment the
                    // line is full.
                    if (spawnedNumber >= EnemyDefPlayers) {
                        break;
                    }
                }
            }
            else if (EnemyDefPlayers == 2) {
                // Two defenders take slots (2) and (4), either side of the centre.
                foreach (GameObject Spawns in theEnemySpawnPoints) {
                    if (Spawns.name.Contains("(2)") || Spawns.name.Contains("(4)")) {
                        if (Spawns.name.Contains("Spawn")) {
                            TheInsantiate =
                                Instantiate(theOpposingPlayer, Spawns.transform.position, Quaternion.identity) as
                                    GameObject;
                            spawnedNumber = spawnedNumber + 1;
                            TheInsantiate.GetComponent<enemyMovController>().numberPlayer =
                                Spawns.name.Remove(0, 22);
                            TheInsantiate.transform.parent = EnemyParent.transform;
                        }
                    }
                    if (spawnedNumber >= EnemyDefPlayers) {
                        break;
                    }
                }
            }
            else if (EnemyDefPlayers == 3) {
                // Three defenders take slots (1), (3) and (5).
                foreach (GameObject Spawns in theEnemySpawnPoints) {
                    if (Spawns.name.Contains("(1)") || Spawns.name.Contains("(3)") || Spawns.name.Contains("(5)")) {
                        if (Spawns.name.Contains("Spawn")) {
                            TheInsantiate =
                                Instantiate(theOpposingPlayer, Spawns.transform.position, Quaternion.identity) as
                                    GameObject;
                            spawnedNumber = spawnedNumber + 1;
                            TheInsantiate.GetComponent<enemyMovController>().numberPlayer =
                                Spawns.name.Remove(0, 22);
                            TheInsantiate.transform.parent = EnemyParent.transform;
                        }
                    }
                    if (spawnedNumber >= EnemyDefPlayers) {
                        break;
                    }
                }
            }
            else if (EnemyDefPlayers == 4) {
                // Four defenders take (1), (2), (4) and (5), leaving the centre slot (3) empty.
                foreach (GameObject Spawns in theEnemySpawnPoints) {
                    if (Spawns.name.Contains("(1)") || Spawns.name.Contains("(2)") || Spawns.name.Contains("(4)") ||
                        Spawns.name.Contains("(5)")) {
                        if (Spawns.name.Contains("Spawn")) {
                            TheInsantiate =
                                Instantiate(theOpposingPlayer, Spawns.transform.position, Quaternion.identity) as
                                    GameObject;
                            spawnedNumber = spawnedNumber + 1;
                            TheInsantiate.GetComponent<enemyMovController>().numberPlayer =
                                Spawns.name.Remove(0, 22);
                            TheInsantiate.transform.parent = EnemyParent.transform;
                        }
                    }
                    if (spawnedNumber >= EnemyDefPlayers) {
                        break;
                    }
                }
            }
            else if (EnemyDefPlayers == 5) {
                // Five defenders use all five slots (1) to (5).
                foreach (GameObject Spawns in theEnemySpawnPoints) {
                    if (Spawns.name.Contains("(1)") || Spawns.name.Contains("(2)") || Spawns.name.Contains("(3)") ||
                        Spawns.name.Contains("(4)") || Spawns.name.Contains("(5)")) {
                        if (Spawns.name.Contains("Spawn")) {
                            TheInsantiate =
                                Instantiate(theOpposingPlayer, Spawns.transform.position, Quaternion.identity) as
                                    GameObject;
                            spawnedNumber = spawnedNumber + 1;
                            TheInsantiate.GetComponent<enemyMovController>().numberPlayer =
                                Spawns.name.Remove(0, 22);
                            TheInsantiate.transform.parent = EnemyParent.transform;
                        }
                    }
                    if (spawnedNumber >= EnemyDefPlayers) {
                        break;
                    }
                }
            }

        }

        // Reset so the midfield loop counts from zero.
        spawnedNumber = 0;

        //Midfield spawning

        while (spawnedNumber < EnemyMidPlayers) {

            // Midfield slots run from (6) to (10); 10 is matched without parentheses because a
            // two-digit number cannot be confused with a single-digit slot. One midfielder takes
            // (8).
            if (EnemyMidPlayers == 1) {
                foreach (GameObject Spawns in theEnemySpawnPoints) {
                    if (Spawns.name.Contains("(8)")) {
                        if (Spawns.name.Contains("Spawn")) {
                            TheInsantiate =
                                Instantiate(theOpposingPlayer, Spawns.transform.position, Quaternion.identity) as
                                    GameObject;
                            spawnedNumber = spawnedNumber + 1;
                            TheInsantiate.GetComponent<enemyMovController>().numberPlayer =
                                Spawns.name.Remove(0, 22);
                            TheInsantiate.transform.parent = EnemyParent.transform;
                        }
                    }
                    if (spawnedNumber >= EnemyMidPlayers) {
                        break;
                    }
                }
            }
            else if (EnemyMidPlayers == 2) {
                // Two midfielders take (7) and (9).
                foreach (GameObject Spawns in theEnemySpawnPoints) {
                    if (Spawns.name.Contains("(7)") || Spawns.name.Contains("(9)")) {
                        if (Spawns.name.Contains("Spawn")) {
                            TheInsantiate =
                                Instantiate(theOpposingPlayer, Spawns.transform.position, Quaternion.identity) as
                                    GameObject;
                            spawnedNumber = spawnedNumber + 1;
                            TheInsantiate.GetComponent<enemyMovController>().numberPlayer =
                                Spawns.name.Remove(0, 22);
                            TheInsantiate.transform.parent = EnemyParent.transform;
                        }
                    }
                    if (spawnedNumber >= EnemyMidPlayers) {
                        break;
                    }
                }
            }
            else if (EnemyMidPlayers == 3) {
                // Three midfielders take (6), (8) and 10.
                foreach (GameObject Spawns in theEnemySpawnPoints) {
                    if (Spawns.name.Contains("(6)") || Spawns.name.Contains("(8)") || Spawns.name.Contains("10")) {
                        if (Spawns.name.Contains("Spawn")) {
                            TheInsantiate =
                                Instantiate(theOpposingPlayer, Spawns.transform.position, Quaternion.identity) as
                                    GameObject;
                            spawnedNumber = spawnedNumber + 1;
                            TheInsantiate.GetComponent<enemyMovController>().numberPlayer =
                                Spawns.name.Remove(0, 22);
                            TheInsantiate.transform.parent = EnemyParent.transform;
                        }
                    }
                    if (spawnedNumber >= EnemyMidPlayers) {
                        break;
                    }
                }
            }
            else if (EnemyMidPlayers == 4) {
                // Four midfielders take (6), (7), (9) and 10, leaving (8) empty.
                foreach (GameObject Spawns in theEnemySpawnPoints) {
                    if (Spawns.name.Contains("(6)") || Spawns.name.Contains("(7)") || Spawns.name.Contains("(9)") ||
                        Spawns.name.Contains("10")) {
                        if (Spawns.name.Contains("Spawn")) {
                            TheInsantiate =
                                Instantiate(theOpposingPlayer, Spawns.transform.position, Quaternion.identity) as
                                    GameObject;
                            spawnedNumber = spawnedNumber + 1;
                            TheInsantiate.GetComponent<enemyMovController>().numberPlayer =
                                Spawns.name.Remove(0, 22);
                            TheInsantiate.transform.parent = EnemyParent.transform;
                        }
                    }
                    if (spawnedNumber >= EnemyMidPlayers) {
                        break;
                    }
                }
            }
            else if (EnemyMidPlayers == 5) {
                // Five midfielders use every slot from (6) to 10.
                foreach (GameObject Spawns in theEnemySpawnPoints) {

                    if (Spawns.name.Contains("(6)") || Spawns.name.Contains("(7)") || Spawns.name.Contains("(8)") ||
                        Spawns.name.Contains("(9)") || Spawns.name.Contains("10")) {
                        if (Spawns.name.Contains("Spawn")) {
                            TheInsantiate =
                                Instantiate(theOpposingPlayer, Spawns.transform.position, Quaternion.identity) as
                                    GameObject;
                            spawnedNumber = spawnedNumber + 1;
                            TheInsantiate.GetComponent<enemyMovController>().numberPlayer =
                                Spawns.name.Remove(0, 22);
                            TheInsantiate.transform.parent = EnemyParent.transform;
                        }
                    }
                    if (spawnedNumber >= EnemyMidPlayers) {
                        break;
                    }
                }
            }

        }

        // Reset so the attacking loop counts from zero; if EnemyAttackPlayers is 0 the loop below
        // is skipped.
        spawnedNumber = 0;

        //Attacking spawning

        while (spawnedNumber < EnemyAttackPlayers) {

            // Attacking slots are 11 to 15, the same numbers the kick-off shift used for 12, 13
            // and 14. One attacker takes 13.
            if (EnemyAttackPlayers == 1) {
                foreach (GameObject Spawns in theEnemySpawnPoints) {
                    if (Spawns.name.Contains("13")) {
                        if (Spawns.name.Contains("Spawn")) {
                            TheInsantiate =
                                Instantiate(theOpposingPlayer, Spawns.transform.position, Quaternion.identity) as
                                    GameObject;
                            spawnedNumber = spawnedNumber + 1;
                            TheInsantiate.GetComponent<enemyMovController>().numberPlayer =
                                Spawns.name.Remove(0, 22);
                            TheInsantiate.transform.parent = EnemyParent.transform;
                        }
                    }
                    if (spawnedNumber >= EnemyAttackPlayers) {
                        break;
                    }
                }
            }
            else if (EnemyAttackPlayers == 2) {
                // Two enemy attackers take 12 and 14.
                foreach (GameObject Spawns in theEnemySpawnPoints) {
                    if (Spawns.name.Contains("12") || Spawns.name.Contains("14")) {
                        if (Spawns.name.Contains("Spawn")) {
                            TheInsantiate =
                                Instantiate(theOpposingPlayer, Spawns.transform.position, Quaternion.identity) as
                                    GameObject;
                            spawnedNumber = spawnedNumber + 1;
                            TheInsantiate.GetComponent<enemyMovController>().numberPlayer =
                                Spawns.name.Remove(0, 22);
                            TheInsantiate.transform.parent = EnemyParent.transform;
                        }
                    }
                    if (spawnedNumber >= EnemyAttackPlayers) {
                        break;
                    }
                }
            }
            else if (EnemyAttackPlayers == 3) {
                // Three attackers take 11, 13 and 15.
                foreach (GameObject Spawns in theEnemySpawnPoints) {
                    if (Spawns.name.Contains("11") || Spawns.name.Contains("13") || Spawns.name.Contains("15")) {
                        if (Spawns.name.Contains("Spawn")) {
                            TheInsantiate =
                                Instantiate(theOpposingPlayer, Spawns.transform.position, Quaternion.identity) as
                                    GameObject;
                            spawnedNumber = spawnedNumber + 1;
                            TheInsantiate.GetComponent<enemyMovController>().numberPlayer =
                                Spawns.name.Remove(0, 22);
                            TheInsantiate.transform.parent = EnemyParent.transform;
                        }
                    }
                    if (spawnedNumber >= EnemyAttackPlayers) {
                        break;
                    }
                }
            }
            else if (EnemyAttackPlayers == 4) {
                // Four attackers take 11, 12, 14 and 15, leaving 13 empty.
                foreach (GameObject Spawns in theEnemySpawnPoints) {
                    if (Spawns.name.Contains("11") || Spawns.name.Contains("12") || Spawns.name.Contains("14") ||
                        Spawns.name.Contains("15")) {
                        if (Spawns.name.Contains("Spawn")) {
                            TheInsantiate =
                                Instantiate(theOpposingPlayer, Spawns.transform.position, Quaternion.identity) as
                                    GameObject;
                            spawnedNumber = spawnedNumber + 1;
                            TheInsantiate.GetComponent<enemyMovController>().numberPlayer =
                                Spawns.name.Remove(0, 22);
                            TheInsantiate.transform.parent = EnemyParent.transform;
                        }
                    }
                    if (spawnedNumber >= EnemyAttackPlayers) {
                        break;
                    }
                }
            }
            else if (EnemyAttackPlayers == 5) {
                // Five attackers use every slot from 11 to 15.
                foreach (GameObject Spawns in theEnemySpawnPoints) {
                    if (Spawns.name.Contains("11") || Spawns.name.Contains("12") || Spawns.name.Contains("13") ||
                        Spawns.name.Contains("14") || Spawns.name.Contains("15")) {
                        if (Spawns.name.Contains("Spawn")) {
                            TheInsantiate =
                                Instantiate(theOpposingPlayer, Spawns.transform.position, Quaternion.identity) as
                                    GameObject;
                            spawnedNumber = spawnedNumber + 1;
                            TheInsantiate.GetComponent<enemyMovController>().numberPlayer =
                                Spawns.name.Remove(0, 22);
                            TheInsantiate.transform.parent = EnemyParent.transform;
                        }
                    }
                    if (spawnedNumber >= EnemyAttackPlayers) {
                        break;
                    }
                }
            }

        }

        // Reset before the own team's defence; the own loops mirror the enemy ones but use the own
        // spawn points, home prefab, OwnTeamMovController and the OwnTeam parent.
        spawnedNumber = 0;

        //--------------------------OWN TEAM Spawn----------------------------------

        while (spawnedNumber < OwnDefPlayers) {

            // One own defender takes slot (3), with the same repeat-pass behaviour as the enemy
            // loops when too few points match.
            if (OwnDefPlayers == 1) {
                foreach (GameObject Spawns in theOwnTeamSpawnPoints) {
                    if (Spawns.name.Contains("(3)")) {
                        if (Spawns.name.Contains("Spawn")) {
                            TheInsantiate =
                                Instantiate(theHomeTeamPlayer, Spawns.transform.position, Quaternion.identity) as
                                    GameObject;
                            spawnedNumber = spawnedNumber + 1;
                            // Own-team names lose their first 24 characters rather than 22 before
                            // the rest is stored as numberPlayer; shorter names make Remove throw.
                            TheInsantiate.GetComponent<OwnTeamMovController>().numberPlayer =
                                Spawns.name.Remove(0, 24);
                            TheInsantiate.transform.parent = OwnParent.transform;
                        }
                    }
                    // The count is checked after every point so the pass ends once the line is
                    // full.
                    if (spawnedNumber >= OwnDefPlayers) {
                        break;
                    }
                }
            }
            else if (OwnDefPlayers == 2) {
                // Two own defenders take (2) and (4).
                foreach (GameObject Spawns in theOwnTeamSpawnPoints) {
                    if (Spawns.name.Contains("(2)") || Spawns.name.Contains("(4)")) {
                        if (Spawns.name.Contains("Spawn")) {
                            TheInsantiate =
                                Instantiate(theHomeTeamPlayer, Spawns.transform.position, Quaternion.identity) as
                                    GameObject;
                            spawnedNumber = spawnedNumber + 1;
                            TheInsantiate.GetComponent<OwnTeamMovController>().numberPlayer =
                                Spawns.name.Remove(0, 24);
                            TheInsantiate.transform.parent = OwnParent.transform;
                        }
                    }
                    if (spawnedNumber >= OwnDefPlayers) {
                        break;
                    }
                }
            }
            else if (OwnDefPlayers == 3) {
                // Three own defenders take (1), (3) and (5).
                foreach (GameObject Spawns in theOwnTeamSpawnPoints) {
                    if (Spawns.name.Contains("(1)") || Spawns.name.Contains("(3)") || Spawns.name.Contains("(5)")) {
                        if (Spawns.name.Contains("Spawn")) {
                            TheInsantiate =
                                Instantiate(theHomeTeamPlayer, Spawns.transform.position, Quaternion.identity) as
                                    GameObject;
                            spawnedNumber = spawnedNumber + 1;
                            TheInsantiate.GetComponent<OwnTeamMovController>().numberPlayer =
                                Spawns.name.Remove(0, 24);
                            TheInsantiate.transform.parent = OwnParent.transform;
                        }
                    }
                    if (spawnedNumber >= OwnDefPlayers) {
                        break;
                    }
                }
            }
            else if (OwnDefPlayers == 4) {
                // Four own defenders take (1), (2), (4) and (5).
                foreach (GameObject Spawns in theOwnTeamSpawnPoints) {
                    if (Spawns.name.Contains("(1)") || Spawns.name.Contains("(2)") || Spawns.name.Contains("(4)") ||
                        Spawns.name.Contains("(5)")) {
                        if (Spawns.name.Contains("Spawn")) {
                            TheInsantiate =
                                Instantiate(theHomeTeamPlayer, Spawns.transform.position, Quaternion.identity) as
                                    GameObject;
                            spawnedNumber = spawnedNumber + 1;
                            TheInsantiate.GetComponent<OwnTeamMovController>().numberPlayer =
                                Spawns.name.Remove(0, 24);
                            TheInsantiate.transform.parent = OwnParent.transform;
                        }
                    }
                    if (spawnedNumber >= OwnDefPlayers) {
                        break;
                    }
                }
            }
            else if (OwnDefPlayers == 5) {
                // Five own defenders use every slot from (1) to (5).
                foreach (GameObject Spawns in theOwnTeamSpawnPoints) {
                    if (Spawns.name.Contains("(1)") || Spawns.name.Contains("(2)") || Spawns.name.Contains("(3)") ||
                        Spawns.name.Contains("(4)") || Spawns.name.Contains("(5)")) {
                        if (Spawns.name.Contains("Spawn")) {
                            TheInsantiate =
                                Instantiate(theHomeTeamPlayer, Spawns.transform.position, Quaternion.identity) as
                                    GameObject;
                            spawnedNumber = spawnedNumber + 1;
                            TheInsantiate.GetComponent<OwnTeamMovController>().numberPlayer =
                                Spawns.name.Remove(0, 24);
                            TheInsantiate.transform.parent = OwnParent.transform;
                        }
                    }
                    if (spawnedNumber >= OwnDefPlayers) {
                        break;
                    }
                }
            }

        }

        // Reset before the own midfield.
        spawnedNumber = 0;

        //Midfield spawning

        while (spawnedNumber < OwnMidPlayers) {

            // One own midfielder takes (8).
            if (OwnMidPlayers == 1) {
                foreach (GameObject Spawns in theOwnTeamSpawnPoints) {
                    if (Spawns.name.Contains("(8)")) {
                        if (Spawns.name.Contains("Spawn")) {
                            TheInsantiate =
                                Instantiate(theHomeTeamPlayer, Spawns.transform.position, Quaternion.identity) as
                                    GameObject;
                            spawnedNumber = spawnedNumber + 1;
                            TheInsantiate.GetComponent<OwnTeamMovController>().numberPlayer =
                                Spawns.name.Remove(0, 24);
                            TheInsantiate.transform.parent = OwnParent.transform;
                        }
                    }
                    if (spawnedNumber >= OwnMidPlayers) {
                        break;
                    }
                }
            }
            else if (OwnMidPlayers == 2) {
                // Two own midfielders take (7) and (9).
                foreach (GameObject Spawns in theOwnTeamSpawnPoints) {
                    if (Spawns.name.Contains("(7)") || Spawns.name.Contains("(9)")) {
                        if (Spawns.name.Contains("Spawn")) {
                            TheInsantiate =
                                Instantiate(theHomeTeamPlayer, Spawns.transform.position, Quaternion.identity) as
                                    GameObject;
                            spawnedNumber = spawnedNumber + 1;
                            TheInsantiate.GetComponent<OwnTeamMovController>().numberPlayer =
                                Spawns.name.Remove(0, 24);
                            TheInsantiate.transform.parent = OwnParent.transform;
                        }
                    }
                    if (spawnedNumber >= OwnMidPlayers) {
                        break;
                    }
                }
            }
            else if (OwnMidPlayers == 3) {
                // Three own midfielders take (6), (8) and 10.
                foreach (GameObject Spawns in theOwnTeamSpawnPoints) {
                    if (Spawns.name.Contains("(6)") || Spawns.name.Contains("(8)") || Spawns.name.Contains("10")) {
                        if (Spawns.name.Contains("Spawn")) {
                            TheInsantiate =
                                Instantiate(theHomeTeamPlayer, Spawns.transform.position, Quaternion.identity) as
                                    GameObject;
                            spawnedNumber = spawnedNumber + 1;
                            TheInsantiate.GetComponent<OwnTeamMovController>().numberPlayer =
                                Spawns.name.Remove(0, 24);
                            TheInsantiate.transform.parent = OwnParent.transform;
                        }
                    }
                    if (spawnedNumber >= OwnMidPlayers) {
                        break;
                    }
                }
            }
            else if (OwnMidPlayers == 4) {
                // Four own midfielders take (6), (7), (9) and 10.
                foreach (GameObject Spawns in theOwnTeamSpawnPoints) {
                    if (Spawns.name.Contains("(6)") || Spawns.name.Contains("(7)") || Spawns.name.Contains("(9)") ||
                        Spawns.name.Contains("10")) {
                        if (Spawns.name.Contains("Spawn")) {
                            TheInsantiate =
                                Instantiate(theHomeTeamPlayer, Spawns.transform.position, Quaternion.identity) as
                                    GameObject;
                            spawnedNumber = spawnedNumber + 1;
                            TheInsantiate.GetComponent<OwnTeamMovController>().numberPlayer =
                                Spawns.name.Remove(0, 24);
                            TheInsantiate.transform.parent = OwnParent.transform;
                        }
                    }
                    if (spawnedNumber >= OwnMidPlayers) {
                        break;
                    }
                }
            }
            else if (OwnMidPlayers == 5) {
                // Five own midfielders use every slot from (6) to 10.
                foreach (GameObject Spawns in theOwnTeamSpawnPoints) {
                    if (Spawns.name.Contains("(6)") || Spawns.name.Contains("(7)") || Spawns.name.Contains("(8)") ||
                        Spawns.name.Contains("(9)") || Spawns.name.Contains("10")) {
                        if (Spawns.name.Contains("Spawn")) {
                            TheInsantiate =
                                Instantiate(theHomeTeamPlayer, Spawns.transform.position, Quaternion.identity) as
                                    GameObject;
                            spawnedNumber = spawnedNumber + 1;
                            TheInsantiate.GetComponent<OwnTeamMovController>().numberPlayer =
                                Spawns.name.Remove(0, 24);
                            TheInsantiate.transform.parent = OwnParent.transform;
                        }
                    }
                    if (spawnedNumber >= OwnMidPlayers) {
                        break;
                    }
                }
            }

        }

        // Reset before the own attack; when OwnAttackPlayers is zero or less the loop below is
        // skipped.
        spawnedNumber = 0;

        //Attacking spawning

        while (spawnedNumber < OwnAttackPlayers) {

            // No own-team attacker set includes slot 14, the point PlayerObjects was moved to. One
            // own attacker takes 13.
            if (OwnAttackPlayers == 1) {
                foreach (GameObject Spawns in theOwnTeamSpawnPoints) {
                    if (Spawns.name.Contains("13")) {
                        if (Spawns.name.Contains("Spawn")) {
                            TheInsantiate =
                                Instantiate(theHomeTeamPlayer, Spawns.transform.position, Quaternion.identity) as
                                    GameObject;
                            spawnedNumber = spawnedNumber + 1;
                            TheInsantiate.GetComponent<OwnTeamMovController>().numberPlayer =
                                Spawns.name.Remove(0, 24);
                            TheInsantiate.transform.parent = OwnParent.transform;
                        }
                    }
                    if (spawnedNumber >= OwnAttackPlayers) {
                        break;
                    }
                }
            }
            else if (OwnAttackPlayers == 2) {
                // Two own attackers take 12 and 13, unlike the enemy pair 12 and 14.
                foreach (GameObject Spawns in theOwnTeamSpawnPoints) {
                    if (Spawns.name.Contains("12") || Spawns.name.Contains("13")) {
                        if (Spawns.name.Contains("Spawn")) {
                            TheInsantiate =
                                Instantiate(theHomeTeamPlayer, Spawns.transform.position, Quaternion.identity) as
                                    GameObject;
                            spawnedNumber = spawnedNumber + 1;
                            TheInsantiate.GetComponent<OwnTeamMovController>().numberPlayer =
                                Spawns.name.Remove(0, 24);
                            TheInsantiate.transform.parent = OwnParent.transform;
                        }
                    }
                    if (spawnedNumber >= OwnAttackPlayers) {
                        break;
                    }
                }
            }
            else if (OwnAttackPlayers == 3) {
                // Three own attackers take 11, 13 and 15.
                foreach (GameObject Spawns in theOwnTeamSpawnPoints) {
                    if (Spawns.name.Contains("11") || Spawns.name.Contains("13") || Spawns.name.Contains("15")) {
                        if (Spawns.name.Contains("Spawn")) {
                            TheInsantiate =
                                Instantiate(theHomeTeamPlayer, Spawns.transform.position, Quaternion.identity) as
                                    GameObject;
                            spawnedNumber = spawnedNumber + 1;
                            TheInsantiate.GetComponent<OwnTeamMovController>().numberPlayer =
                                Spawns.name.Remove(0, 24);
                            TheInsantiate.transform.parent = OwnParent.transform;
                        }
                    }
                    if (spawnedNumber >= OwnAttackPlayers) {
                        break;
                    }
                }
            }
            else if (OwnAttackPlayers == 4) {
                // Four own attackers take 11, 12, 13 and 15.
                foreach (GameObject Spawns in theOwnTeamSpawnPoints) {
                    if (Spawns.name.Contains("11") || Spawns.name.Contains("12") || Spawns.name.Contains("13") ||
                        Spawns.name.Contains("15")) {
                        if (Spawns.name.Contains("Spawn")) {
                            TheInsantiate =
                                Instantiate(theHomeTeamPlayer, Spawns.transform.position, Quaternion.identity) as
                                    GameObject;
                            spawnedNumber = spawnedNumber + 1;
                            TheInsantiate.GetComponent<OwnTeamMovController>().numberPlayer =
                                Spawns.name.Remove(0, 24);
                            TheInsantiate.transform.parent = OwnParent.transform;
                        }
                    }
                    if (spawnedNumber >= OwnAttackPlayers) {
                        break;
                    }
                }
            }
            else if (OwnAttackPlayers == 5) {
                // Five own attackers match the same four slots as four. If each slot has one Spawn
                // point, the first pass places four, and the while loop starts a second pass that
                // puts the fifth on the first matching point again.
                foreach (GameObject Spawns in theOwnTeamSpawnPoints) {
                    if (Spawns.name.Contains("11") || Spawns.name.Contains("12") || Spawns.name.Contains("13") ||
                        Spawns.name.Contains("15")) {
                        if (Spawns.name.Contains("Spawn")) {
                            TheInsantiate =
                                Instantiate(theHomeTeamPlayer, Spawns.transform.position, Quaternion.identity) as
                                    GameObject;
                            spawnedNumber = spawnedNumber + 1;
                            TheInsantiate.GetComponent<OwnTeamMovController>().numberPlayer =
                                Spawns.name.Remove(0, 24);
                            TheInsantiate.transform.parent = OwnParent.transform;
                        }
                    }
                    if (spawnedNumber >= OwnAttackPlayers) {
                        break;
                    }
                }
            }

        }

        // Left at zero once every line is spawned.
        spawnedNumber = 0;

    }

    /// <summary>
    /// Looks the controller up by tag again instead of using the cached gameController field. It
    /// throws if no object carries the tag. It sets towardsWhatLevel to 1 before asking
    /// Application.LoadLevel for the scene at sceneIndex.
    /// </summary>
    void goBack(int sceneIndex) {
        GameObject.FindGameObjectWithTag("GameController").GetComponent<gameControllerScript>().towardsWhatLevel = 1;
        Application.LoadLevel(sceneIndex);
    }
}
