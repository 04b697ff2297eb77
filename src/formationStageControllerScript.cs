/*
 * Runs a screen where the player sets a ten-player formation and spends stat points, keeping the
 * values in the persistent gameControllerScript.theMaster object. Start collects the spawn markers
 * tagged OwnTeamRespawn. It then calls updateValues, which pulls the master's counts and stats
 * into the Text labels and local fields and saves them, and refreshRoster, which shows one marker
 * mesh per player in each line. ChangeStats takes a selection string and either edits the master's
 * line counts or moves points between the pool and Attack, Defense or Speed. It then calls
 * updateValues and refreshRoster again, in that order, so the labels and markers show the change.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reads and writes gameControllerScript.theMaster directly, so that object must exist before Start
/// runs.
/// </summary>
public class formationStageControllerScript : MonoBehaviour
{
    /// <summary>
    /// Local copies of the line counts. updateValues overwrites them from the master, so the 4-4-2
    /// inspector defaults only matter until Start. refreshRoster clamps defenders and midfielders
    /// to 1..5 and derives the attackers from them.
    /// </summary>
    public int OwnDefPlayers = 4;
    public int OwnMidPlayers = 4;
    public int OwnAttackPlayers = 2;

    /// <summary>
    /// Mirrors of the master's stats, refreshed by updateValues; nothing else in this class changes
    /// them.
    /// </summary>
    public int Attack = 0;
    public int Defense = 0;
    public int Speed = 0;
    /// <summary>
    /// Every marker tagged OwnTeamRespawn, gathered once in Start; refreshRoster scans this whole
    /// array for each line, so markers added later are not seen.
    /// </summary>
    private GameObject[] theOwnTeamSpawnPoints;
    /// <summary>
    /// Counter of the markers shown for the line being drawn; refreshRoster resets it to zero
    /// before each of the three lines.
    /// </summary>
    private int spawnedNumber = 0;
    /// <summary>
    /// Label objects; each needs a Text component, which updateValues fetches and fills with the
    /// master's value as a string.
    /// </summary>
    public GameObject numDef;
    public GameObject numMid;
    public GameObject numAttack;
    /// <summary>
    /// Label for the unspent points from the master's pool, not a count of players.
    /// </summary>
    public GameObject pool;
    public GameObject gAttack;
    public GameObject gDefense;
    public GameObject gSpeed;
    


    void OnDisable()
    {
    }

    // Use this for initialization
    void Start() {
        
        // The markers must be gathered before refreshRoster scans them, and updateValues runs
        // first so the Own* fields hold the master's counts instead of the inspector defaults.
        theOwnTeamSpawnPoints = GameObject.FindGameObjectsWithTag("OwnTeamRespawn");
        updateValues();
        refreshRoster();
    }
    
    /// <summary>
    /// Each line maps its player count to a fixed set of slot numbers, matched as substrings of
    /// marker names; a marker also needs "Spawn" in its name to count.
    /// </summary>
    void refreshRoster()
    {
        // Clamp to 1..5 so every count has a slot pattern below; a loaded value of 7 becomes 5 and
        // 0 becomes 1.
        if (OwnDefPlayers > 5)
        {
            OwnDefPlayers = 5;
        }else if(OwnDefPlayers < 1)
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

        // Attackers fill the rest of ten players: 4 defenders and 4 midfielders give 2. With both
        // other lines clamped to 1..5, this ranges from 0 to 8.
        OwnAttackPlayers = 10 - OwnDefPlayers - OwnMidPlayers;
        // Hide every marker first so markers from the previous formation do not stay visible.
        foreach (GameObject theSpawn in theOwnTeamSpawnPoints)
        {
            theSpawn.GetComponent<MeshRenderer>().enabled = false;
        }

        spawnedNumber = 0;
        // The outer loop repeats a full scan while the counter is below the target; a scan ends
        // early through its break once enough markers are shown.
        while (spawnedNumber < OwnDefPlayers)
        {
            // Defender slots are (1) to (5), and each count's set is symmetric around (3): one
            // defender uses (3), three use (1), (3), (5), four use all but (3).
            if(OwnDefPlayers == 1)
            {
                foreach (GameObject theSpawn in theOwnTeamSpawnPoints)
                {
                    if (theSpawn.name.Contains("(3)") && theSpawn.name.Contains("Spawn"))
                    {
                        theSpawn.GetComponent<MeshRenderer>().enabled = true;
                        spawnedNumber++;
                    }
                    // Stop scanning once the target is reached so further matching markers stay
                    // hidden.
                    if (spawnedNumber >= OwnDefPlayers) { break; }
                }
            }
            else if (OwnDefPlayers == 2)
            {
                foreach (GameObject theSpawn in theOwnTeamSpawnPoints)
                {
                    if (theSpawn.name.Contains("(2)") || theSpawn.name.Contains("(4)"))
                    {
                        if (theSpawn.name.Contains("Spawn"))
                        {
                            theSpawn.GetComponent<MeshRenderer>().enabled = true;
                            spawnedNumber++;
                        }
                    }
                    if (spawnedNumber >= OwnDefPlayers) { break; }
                }
            }
            else if (OwnDefPlayers == 3)
            {
                foreach (GameObject theSpawn in theOwnTeamSpawnPoints)
                {
                    if (theSpawn.name.Contains("(1)") || theSpawn.name.Contains("(3)") || theSpawn.name.Contains("(5)"))
                    {
                        if (theSpawn.name.Contains("Spawn"))
                        {
                            theSpawn.GetComponent<MeshRenderer>().enabled = true;
                            spawnedNumber++;
                        }
                    }
                    if (spawnedNumber >= OwnDefPlayers) { break; }
                }
            }
            else if (OwnDefPlayers == 4)
            {
                foreach (GameObject theSpawn in theOwnTeamSpawnPoints)
                {
                    if (theSpawn.name.Contains("(1)") || theSpawn.name.Contains("(2)") || theSpawn.name.Contains("(4)") || theSpawn.name.Contains("(5)"))
                    {
                        if (theSpawn.name.Contains("Spawn"))
                        {
                            theSpawn.GetComponent<MeshRenderer>().enabled = true;
                            spawnedNumber++;
                        }
                    }
                    if (spawnedNumber >= OwnDefPlayers) { break; }
                }
            }
            else if (OwnDefPlayers == 5)
            {
                foreach (GameObject theSpawn in theOwnTeamSpawnPoints)
                {
                    if (theSpawn.name.Contains("(1)") || theSpawn.name.Contains("(2)") || theSpawn.name.Contains("(3)") || theSpawn.name.Contains("(4)") || theSpawn.name.Contains("(5)"))
                    {
                        if (theSpawn.name.Contains("Spawn"))
                        {
                            theSpawn.GetComponent<MeshRenderer>().enabled = true;
                            spawnedNumber++;
                        }
                    }
                    if (spawnedNumber >= OwnDefPlayers) { break; }
                }
            }
        }

        // Midfield repeats the scheme with slots (6) to (9) plus 10, centred on (8).
        spawnedNumber = 0;
        while (spawnedNumber < OwnMidPlayers)
        {
            if (OwnMidPlayers == 1)
            {
                foreach (GameObject theSpawn in theOwnTeamSpawnPoints)
                {
                    if (theSpawn.name.Contains("(8)") && theSpawn.name.Contains("Spawn"))
                    {
                        theSpawn.GetComponent<MeshRenderer>().enabled = true;
                        spawnedNumber++;
                    }
                    if (spawnedNumber >= OwnMidPlayers) { break; }
                }
            }
            else if (OwnMidPlayers == 2)
            {
                foreach (GameObject theSpawn in theOwnTeamSpawnPoints)
                {
                    if (theSpawn.name.Contains("(7)") || theSpawn.name.Contains("(9)"))
                    {
                        if (theSpawn.name.Contains("Spawn"))
                        {
                            theSpawn.GetComponent<MeshRenderer>().enabled = true;
                            spawnedNumber++;
                        }
                    }
                    if (spawnedNumber >= OwnMidPlayers) { break; }
                }
            }
            else if (OwnMidPlayers == 3)
            {
                foreach (GameObject theSpawn in theOwnTeamSpawnPoints)
                {
                    // Slot 10 is matched as the bare digits "10", not "(10)", so any name
                    // containing 10 qualifies.
                    if (theSpawn.name.Contains("(6)") || theSpawn.name.Contains("(8)") || theSpawn.name.Contains("10"))
                    {
                        if (theSpawn.name.Contains("Spawn"))
                        {
                            theSpawn.GetComponent<MeshRenderer>().enabled = true;
                            spawnedNumber++;
                        }
                    }
                    if (spawnedNumber >= OwnMidPlayers) { break; }
                }
            }
            else if (OwnMidPlayers == 4)
            {
                foreach (GameObject theSpawn in theOwnTeamSpawnPoints)
                {
                    if (theSpawn.name.Contains("(6)") || theSpawn.name.Contains("(7)") || theSpawn.name.Contains("(9)") || theSpawn.name.Contains("10"))
                    {
                        if (theSpawn.name.Contains("Spawn"))
                        {
                            theSpawn.GetComponent<MeshRenderer>().enabled = true;
                            spawnedNumber++;
                        }
                    }
                    if (spawnedNumber >= OwnMidPlayers) { break; }
                }
            }
            else if (OwnMidPlayers == 5)
            {
                foreach (GameObject theSpawn in theOwnTeamSpawnPoints)
                {
                    if (theSpawn.name.Contains("(6)") || theSpawn.name.Contains("(7)") || theSpawn.name.Contains("(8)") || theSpawn.name.Contains("(9)") || theSpawn.name.Contains("10"))
                    {
                        if (theSpawn.name.Contains("Spawn"))
                        {
                            theSpawn.GetComponent<MeshRenderer>().enabled = true;
                            spawnedNumber++;
                        }
                    }
                    if (spawnedNumber >= OwnMidPlayers) { break; }
                }
            }
        }

        // Attack uses slots 11 to 15, matched as bare digits and centred on 13; a count of 0 skips
        // this loop and shows no attacker markers.
        spawnedNumber = 0;
        while (spawnedNumber < OwnAttackPlayers)
        {
            if (OwnAttackPlayers == 1)
            {
                foreach (GameObject theSpawn in theOwnTeamSpawnPoints)
                {
                    if (theSpawn.name.Contains("13") && theSpawn.name.Contains("Spawn"))
                    {
                        theSpawn.GetComponent<MeshRenderer>().enabled = true;
                        spawnedNumber++;
                    }
                    if (spawnedNumber >= OwnAttackPlayers) { break; }
                }
            }
            else if (OwnAttackPlayers == 2)
            {
                foreach (GameObject theSpawn in theOwnTeamSpawnPoints)
                {
                    if (theSpawn.name.Contains("12") || theSpawn.name.Contains("14"))
                    {
                        if (theSpawn.name.Contains("Spawn"))
                        {
                            theSpawn.GetComponent<MeshRenderer>().enabled = true;
                            spawnedNumber++;
                        }
                    }
                    if (spawnedNumber >= OwnAttackPlayers) { break; }
                }
            }
            else if (OwnAttackPlayers == 3)
            {
                foreach (GameObject theSpawn in theOwnTeamSpawnPoints)
                {
                    if (theSpawn.name.Contains("11") || theSpawn.name.Contains("13") || theSpawn.name.Contains("15"))
                    {
                        if (theSpawn.name.Contains("Spawn"))
                        {
                            theSpawn.GetComponent<MeshRenderer>().enabled = true;
                            spawnedNumber++;
                        }
                    }
                    if (spawnedNumber >= OwnAttackPlayers) { break; }
                }
            }
            else if (OwnAttackPlayers == 4)
            {
                foreach (GameObject theSpawn in theOwnTeamSpawnPoints)
                {
                    if (theSpawn.name.Contains("11") || theSpawn.name.Contains("12") || theSpawn.name.Contains("14") || theSpawn.name.Contains("15"))
                    {
                        if (theSpawn.name.Contains("Spawn"))
                        {
                            theSpawn.GetComponent<MeshRenderer>().enabled = true;
                            spawnedNumber++;
                        }
                    }
                    if (spawnedNumber >= OwnAttackPlayers) { break; }
                }
            }
            else if (OwnAttackPlayers == 5)
            {
                foreach (GameObject theSpawn in theOwnTeamSpawnPoints)
                {
                    if (theSpawn.name.Contains("11") || theSpawn.name.Contains("12") || theSpawn.name.Contains("13") || theSpawn.name.Contains("14") || theSpawn.name.Contains("15"))
                    {
                        if (theSpawn.name.Contains("Spawn"))
                        {
                            theSpawn.GetComponent<MeshRenderer>().enabled = true;
                            spawnedNumber++;
                        }
                    }
                    if (spawnedNumber >= OwnAttackPlayers) { break; }
                }
            }
        }
    }

    /// <summary>
    /// Handles one named selection; a string matching no case changes nothing but still refreshes
    /// labels, saves and redraws the markers.
    /// </summary>
    public void ChangeStats (string Selection)
    {
        switch (Selection)
        {
            case "FormationDefUp":
                // Adding a defender needs room under 5 and a striker to give up. From 4-4-2 it
                // becomes 5-4-1, and a second press leaves 5-4-1 because strikers are not above 1.
                // Strikers are recomputed even when no count moved.
                if (gameControllerScript.theMaster.numDefenders < 5 && gameControllerScript.theMaster.numStrikers > 1)
                    gameControllerScript.theMaster.numDefenders ++;
                gameControllerScript.theMaster.numStrikers = 10 - gameControllerScript.theMaster.numDefenders - gameControllerScript.theMaster.numMidFielders;
                break;

            case "FormationDefDown":
                // Removing a defender needs at least 2 defenders and fewer than 5 strikers, since
                // the freed player becomes a striker.
                if (gameControllerScript.theMaster.numDefenders > 1 && gameControllerScript.theMaster.numStrikers < 5)
                    gameControllerScript.theMaster.numDefenders--;
                gameControllerScript.theMaster.numStrikers = 10 - gameControllerScript.theMaster.numDefenders - gameControllerScript.theMaster.numMidFielders;
                break;

            case "FormationMidUp":
                if (gameControllerScript.theMaster.numMidFielders < 5 && gameControllerScript.theMaster.numStrikers > 1)
                    gameControllerScript.theMaster.numMidFielders++;
                // If defenders plus midfielders fall under 5, strikers would exceed 5, so
                // midfielders are raised to close the gap: 1 defender and 3 midfielders becomes 1
                // and 4, leaving 5 strikers.
                if (gameControllerScript.theMaster.numDefenders + gameControllerScript.theMaster.numMidFielders < 5)
                {
                    gameControllerScript.theMaster.numMidFielders = 5 - gameControllerScript.theMaster.numDefenders;
                }
                gameControllerScript.theMaster.numStrikers = 10 - gameControllerScript.theMaster.numDefenders - gameControllerScript.theMaster.numMidFielders;
                break;

            case "FormationMidDown":
                if (gameControllerScript.theMaster.numMidFielders > 1 && gameControllerScript.theMaster.numStrikers < 5)
                    gameControllerScript.theMaster.numMidFielders--;

                if (gameControllerScript.theMaster.numDefenders + gameControllerScript.theMaster.numMidFielders < 5)
                {
                    gameControllerScript.theMaster.numMidFielders = 5 - gameControllerScript.theMaster.numDefenders;
                }
                gameControllerScript.theMaster.numStrikers = 10 - gameControllerScript.theMaster.numDefenders - gameControllerScript.theMaster.numMidFielders;
                break;
        }

        // Stat points move only when the previous scene index is not 8; the formation changes
        // above apply either way.
        if (gameControllerScript.theMaster.LastSceneIndex != 8)
        {
            switch (Selection)
            {
                case "StatsAttackUp":
                    // Each up step takes one point from the pool and each down step returns one,
                    // so Attack, Defense, Speed and pool keep a fixed sum (37 with the master's
                    // defaults 5, 5, 5, 22). Ups need a point left; downs need the stat above 0.
                    if (gameControllerScript.theMaster.pool > 0)
                    {
                        gameControllerScript.theMaster.Attack += 1;
                        gameControllerScript.theMaster.pool -= 1;
                    }
                    break;

                case "StatsAttackDown":
                    if (gameControllerScript.theMaster.Attack > 0)
                    {
                        gameControllerScript.theMaster.Attack -= 1;
                        gameControllerScript.theMaster.pool += 1;
                    }
                    break;

                case "StatsDefUp":
                    if (gameControllerScript.theMaster.pool > 0)
                    {
                        gameControllerScript.theMaster.Defense += 1;
                        gameControllerScript.theMaster.pool -= 1;
                    }
                    break;

                case "StatsDefDown":
                    if (gameControllerScript.theMaster.Defense > 0)
                    {
                        gameControllerScript.theMaster.Defense -= 1;
                        gameControllerScript.theMaster.pool += 1;
                    }
                    break;

                case "StatsSpeedUp":
                    if (gameControllerScript.theMaster.pool > 0)
                    {
                        gameControllerScript.theMaster.Speed += 1;
                        gameControllerScript.theMaster.pool -= 1;
                    }
                    break;

                case "StatsSpeedDown":
                    if (gameControllerScript.theMaster.Speed > 0)
                    {
                        gameControllerScript.theMaster.Speed -= 1;
                        gameControllerScript.theMaster.pool += 1;
                    }
                    break;
            }
        }

        // updateValues must come first: it copies the new counts into the Own* fields that
        // refreshRoster reads, and it saves the change.
        updateValues();
        refreshRoster();
    }

    

    /// <summary>
    /// Pushes the master's counts and stats into the labels and local fields, then writes them back
    /// and saves.
    /// </summary>
    void updateValues()
    {
        numDef.GetComponent<Text>().text = gameControllerScript.theMaster.numDefenders.ToString();
        numMid.GetComponent<Text>().text = gameControllerScript.theMaster.numMidFielders.ToString();
        numAttack.GetComponent<Text>().text = gameControllerScript.theMaster.numStrikers.ToString();
        gAttack.GetComponent<Text>().text = gameControllerScript.theMaster.Attack.ToString();
        gDefense.GetComponent<Text>().text = gameControllerScript.theMaster.Defense.ToString();
        gSpeed.GetComponent<Text>().text = gameControllerScript.theMaster.Speed.ToString();
        pool.GetComponent<Text>().text = gameControllerScript.theMaster.pool.ToString();

        OwnDefPlayers = gameControllerScript.theMaster.numDefenders;
        OwnMidPlayers = gameControllerScript.theMaster.numMidFielders;
        OwnAttackPlayers = gameControllerScript.theMaster.numStrikers;

        Attack = gameControllerScript.theMaster.Attack;
        Defense = gameControllerScript.theMaster.Defense;
        Speed = gameControllerScript.theMaster.Speed;

        // The values written back are the ones just read, so the master keeps its values and Save
        // persists its current state.
        gameControllerScript.theMaster.numDefenders = OwnDefPlayers;
        gameControllerScript.theMaster.numMidFielders = OwnMidPlayers;
        gameControllerScript.theMaster.numStrikers = OwnAttackPlayers;

        gameControllerScript.theMaster.Attack = Attack;
        gameControllerScript.theMaster.Defense = Defense;
        gameControllerScript.theMaster.Speed = Speed;
        // Save writes the file on every call, so each Start and each ChangeStats call writes to
        // disk.
        gameControllerScript.theMaster.Save();
    }

}
