/*
 * Drives the player's head-steered movement and ball kicking each frame. Update reads buttons from
 * the VR controller's Fire inputs or from the on-screen cross-platform buttons. It then sets a run
 * multiplier, charges and releases kicks along the head's forward direction, tells every team
 * player whether a pass is wanted, and pushes the player's Rigidbody. Stamina drain, stamina
 * recovery and the end of a defeat are delayed Invoke calls, each guarded by a flag that its
 * callback re-arms, so one of each is pending at a time. Skills come from the shared
 * gameControllerScript.theMaster.
 */
using UnityEngine;

/* Example script for VR headset application.
 * This script controls the head player movement and also controls the kicking of the ball accordingly to the direction 
 * of the head. This script works both on VR mode and non-VR mode as the legacy.
 * */

public class VrHeadMove : MonoBehaviour {

    //Check if player is holdig the ball
    public bool isBallAttached = false;

    /// <summary>
    /// Set from outside this script; once true, Update schedules notDefeated to clear it after
    /// timeDefeated seconds.
    /// </summary>
    public bool defeated = false;
    GameObject miniMap;
    GameObject theBall, theHead;
    public bool isKicking = false, isRunning = false, isAsking = false, goleft = false, goright = false, goup = false, godown = false;
    public float timeDefeated = 5.0F;
    bool isKickReady = false, kickCharged = false;
    public bool isDebugging = false;
    GameObject[] myPlayers;
    /// <summary>
    /// Kick charge from 0 to 100. It grows by 5 each frame the kick button is held, so a full
    /// charge takes 20 frames whatever the frame rate. It returns to 0 on the first frame the
    /// button is up.
    /// </summary>
    public float percentageAttack = 0.0F;
    //Make the bar of run handles faster
    private float runningMultiplier = 1.0F;
    //Player will have just one top speed
    private float myTopSpeed = 10.0F;
    //Handle the velocity
    public int moveSpeed = 5;
    /// <summary>
    /// Stamina in percent. Running drains 1 about every 0.5 s, and recovery adds 1 every 2 s
    /// whenever stamina is below 100. Both can be pending together, so holding run nets about -1.5
    /// per second. At 10 or below, running gives no speed boost.
    /// </summary>
    public int percentageRun = 100;

    //Avoid multiples executions while consuming and giving back stamina
    bool onceRun = true;
    bool onceRecover = true;
    /// <summary>
    /// Guards the notDefeated Invoke so that one defeat schedules a single recovery.
    /// </summary>
    bool defeatOnce = true;

    // Initialize players skills
    public int Attack = 10, Defense = 6;

    /// <summary>
    /// Head yaw in degrees, used only in twin-stick mode, where this script rotates the head
    /// itself; it starts at 180 and the pitch stays 0.
    /// </summary>
    private float headHorizontal = 180.0F;
    private float headVertical = 0.0F;

    bool inhibitFinds = false;

    // Use this for initialization
    void Start()
    {
        theBall = GameObject.FindGameObjectWithTag("Ball");
        theHead = GameObject.Find("Head");
        // Skills are copied from theMaster, and any value below 1 falls back to 5.
        Attack = gameControllerScript.theMaster.Attack;
        Defense = gameControllerScript.theMaster.Defense;
        moveSpeed = gameControllerScript.theMaster.Speed;
        if(Attack < 1) Attack = 5; 
        if(Defense < 1) Defense = 5;
        if(moveSpeed < 1) moveSpeed = 5;
    }

    RectTransform rectBtnKick;
    RectTransform rectBtnRun;
    RectTransform rectBtnAskPass;
    RectTransform kickSlider;
    RectTransform runSlider;
    GameObject twinJoystick;
	// Update is called once per frame
	void Update () {
        // Re-finds the ball and head whenever either reference is missing, so they are picked up
        // on a later frame if they did not exist at Start.
        if (theBall == null || theHead == null)
        {
            theBall = GameObject.FindGameObjectWithTag("Ball");
            theHead = GameObject.Find("Head");
        }
        // VR mode reads the physical Fire buttons; otherwise the named on-screen buttons of the
        // cross-platform input are read.
        if (GetComponent<Cardboard>().VRModeEnabled)
        {
            isKicking = Input.GetButton("Fire1");
            isKickReady = Input.GetButtonUp("Fire1");
            isRunning = Input.GetButton("Fire2");
            isAsking = Input.GetButton("Fire3");
        } else
        {
            isKicking = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButton("btnKick");
            isKickReady = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButtonUp("btnKick");
            isRunning = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButton("btnRun");
            isAsking = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButton("btnAsk");
        }


        // Running multiplies force by 1.5 only while stamina is above 10. onceRun keeps a single
        // consumeStamina pending, and that callback re-arms the flag 0.5 s later.
        if(percentageRun > 10)
        {
            if (isRunning)
            {
                runningMultiplier = 1.5F;
                if(onceRun)
                {
                    onceRun = false;
                    Invoke("consumeStamina", 0.5F);
                }
            }
            else
            {
                runningMultiplier = 1.0F;
            }
        } else
        {
            runningMultiplier = 1.0F;
        }

        if (defeated && defeatOnce)
        {
            defeatOnce = false;
            Invoke("notDefeated", timeDefeated);
        }

        // Recovery is scheduled whether or not the player runs, one Invoke at a time, until
        // stamina reaches 100.
        if (percentageRun < 100 && onceRecover) {
            onceRecover = false;
            Invoke("recoverStamina", 2.0F);
        }

        // Holding kick charges. On the first frame without kick, a kick fires only if a charge
        // exists and the ball is attached; releasing without the ball just drops the charge.
        if (isKicking)
        {
            if (percentageAttack < 100) {
                percentageAttack += 5.0F;
            }
            kickCharged = true;
        } else if (kickCharged && isBallAttached)
        {
            GameObject.Find("StageController").GetComponent<faceController>().toggleFacesOnOff(true, true, false);
            GameObject.Find("StageController").GetComponent<faceController>().changeYells("Here I Go!", " ");
            Invoke("hideFaces", 0.9F);

            theBall.GetComponent<BallAttatchmentScript>().someoneHasMe = false;
            isBallAttached = false;
            // Direction is the head's forward plus a vertical offset of Random.Range(-(10-Attack),
            // 10-Attack)/20. This is the integer overload, so Attack 6 gives one of -0.20 to 0.15
            // in steps of 0.05, and Attack 10 gives no spread. Full charge with Attack 6 scales
            // the vector by 80*100/100*6 = 480.
            theBall.GetComponent<Rigidbody>().AddForce((theHead.transform.forward + new Vector3(0.0F, Random.Range(-(10 - Attack), 10 - Attack) / 20.0F, 0.0F)) * 80 * percentageAttack / 100 * Attack);
            kickCharged = false;
            percentageAttack = 0.0F;
        } else
        {
            kickCharged = false;
            percentageAttack = 0.0F;
        }

        // Every TeamPlayer is fetched again each frame, and its Pass2Player follows the ask
        // button: true while held, false otherwise. While held, the yell is shown and hideFaces is
        // scheduled again on every frame.
        myPlayers = GameObject.FindGameObjectsWithTag("TeamPlayer");
        if (isAsking)
        {
            GameObject.Find("StageController").GetComponent<faceController>().toggleFacesOnOff(true, true, false);
            GameObject.Find("StageController").GetComponent<faceController>().changeYells("Pass the Ball!", " ");
            Invoke("hideFaces", 0.9F);
            foreach (GameObject PL in myPlayers)
                PL.GetComponent<OwnTeamMovController>().Pass2Player = true;

        }
        else
        {
            foreach (GameObject PL in myPlayers)
                PL.GetComponent<OwnTeamMovController>().Pass2Player = false;
        }

            // Direction flags start from the arrow keys and are cleared at the end of Update, so
            // they never stay true between frames.
            goleft = false;
            goright = false;
            goup = false;
            godown = false;
            goleft = Input.GetKey(KeyCode.LeftArrow);
            goright = Input.GetKey(KeyCode.RightArrow);
            goup = Input.GetKey(KeyCode.UpArrow);
            godown = Input.GetKey(KeyCode.DownArrow);

            if (GetComponent<Cardboard>().VRModeEnabled)
            {
                // A 0.2 dead zone is applied on each stick axis.
                if (Input.GetAxis("Horizontal") < -0.2F)
                {
                    goleft = true;
                }
                else if (Input.GetAxis("Horizontal") > 0.2F)
                {
                    goright = true;
                }

                if (Input.GetAxis("Vertical") < -0.2F)
                {
                    godown = true;
                }
                else if (Input.GetAxis("Vertical") > 0.2F)
                {
                    goup = true;
                }

                // The flags only gate the push. The force itself uses the raw axis values relative
                // to the head, scaled by the run multiplier, moveSpeed, deltaTime and 17000.
                if (goright || goleft || godown || goup)
                {
                    float headDirZ = Input.GetAxis("Vertical");
                    float headDirX = Input.GetAxis("Horizontal");
                    GetComponent<Rigidbody>().AddForce((theHead.transform.forward * headDirZ + theHead.transform.right * headDirX) * runningMultiplier * moveSpeed * Time.deltaTime * 17000.0F);
                }

            } else if (!gameControllerScript.theMaster.twinStickEnabled)
            {
                // Without twin sticks, the player moves only while run is held, straight where the
                // head faces, and the single joystick is hidden every frame.
                if (isRunning)
                    GetComponent<Rigidbody>().AddForce(theHead.transform.forward * runningMultiplier * moveSpeed * Time.deltaTime * 17000.0F);
                moveTo360Positions();
            }
            else {
                // Twin-stick mode turns off the head tracking component so head rotation comes
                // from the stick. A horizontal stick beyond 0.8 turns the yaw by up to 3 degrees
                // per frame.
                theHead.GetComponent<CardboardHead>().enabled = false;

                if (Mathf.Abs(UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Horizontal")) > 0.8F)
                {
                    headHorizontal += 3.0F * UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Horizontal");
                    theHead.transform.rotation = Quaternion.Euler(headVertical, headHorizontal, 0.0F);
                }

                if (isRunning)
                    GetComponent<Rigidbody>().AddForce(theHead.transform.forward * runningMultiplier * moveSpeed * Time.deltaTime * 17000.0F);
            }

            goup = false;
            godown = false;
            goright = false;
            goleft = false;
    }

    void hideFaces()
    {
        GameObject.Find("StageController").GetComponent<faceController>().toggleFacesOnOff(false, false, false);
    }
    /// <summary>
    /// Ends a defeat and re-arms the guard so that a later defeat is scheduled again.
    /// </summary>
    void notDefeated()
    {
        defeated = false;
        defeatOnce = true;
    }
    /// <summary>
    /// Each stamina callback changes stamina by one and re-arms its flag so that Update can
    /// schedule the next step.
    /// </summary>
    void consumeStamina()
    {
        percentageRun -= 1;
        onceRun = true;
    }

    void recoverStamina()
    {
        percentageRun += 1;
        onceRecover = true;
    }

    /// <summary>
    /// Looks up the kick, run and ask-pass buttons and both sliders by name, and moves them to
    /// fixed anchored positions.
    /// </summary>
    void movetoSingleStickPositions()
    {
        rectBtnKick = GameObject.Find("btnKick").GetComponent<RectTransform>();
        rectBtnRun = GameObject.Find("btnRun").GetComponent<RectTransform>();
        rectBtnAskPass = GameObject.Find("btnAskPass").GetComponent<RectTransform>();
        kickSlider = GameObject.Find("SliderShot").GetComponent<RectTransform>();
        runSlider = GameObject.Find("SliderRun").GetComponent<RectTransform>();

        rectBtnKick.anchoredPosition = new Vector2(-1000.0F, 93.0F);
        rectBtnRun.anchoredPosition = new Vector2(-440.0F, 95.0F);
        rectBtnAskPass.anchoredPosition = new Vector2(-730.0F, 200.0F);
        kickSlider.anchoredPosition = new Vector2(25.0F, -450.0F);
        runSlider.anchoredPosition = new Vector2(208.0F, -450.0F);
    }
    /// <summary>
    /// Hides the on-screen single joystick's image and disables its input component.
    /// </summary>
    void moveTo360Positions()
    {
        twinJoystick = GameObject.Find("MobileSingleJoystick");
        twinJoystick.GetComponent<UnityEngine.UI.Image>().enabled = false;
        twinJoystick.GetComponent<UnityStandardAssets.CrossPlatformInput.Joystick>().enabled = false;
    }
}
