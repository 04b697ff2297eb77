/*
 * One test a job (J1-J18 in JOBS.md), each through the start's scenes, commands and frame step.
 */
using System.Collections.Generic;
using System.Linq;
using GoogleMobileAds.Api;
using HighlightingSystem;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each fact drives one game job end to end through the GameTest harness: it changes scene with
/// GoTo or KickOff, sends "send", "button", "look", "axis" and "wait" commands through Run, and
/// then checks scene objects, the captured output or the save file. The base constructor has
/// already started a fresh game in a new save folder, so a test begins with default data unless it
/// calls Restart with save text or sets fields on Master before changing scene. Objects that the
/// game hides or changes on its first frames are looked up before StartMatch or Wait, while they
/// are still as loaded. Tests that end with NoExceptions fail if the captured output mentions an
/// exception.
/// </summary>
public class JobTests : GameTest
{
    [Fact]
    public void J1_GameStart_MasterIsKeptWithItsDataAndTheBannerLoads()
    {
        // Restart writes this text as the save file before the game starts again, so the master
        // must report hairIndex 1 from the file rather than its default; the short wait lets the
        // first frames run so the banner can load.
        Restart("{\"hairIndex\":1}");
        Wait(0.1f);
        // The reference is kept so that, after the move to scene 1, Assert.Same can show that the
        // same master object survived the scene change, and the single GameController tag shows
        // that no second one was created.
        gameControllerScript master = Master;
        Assert.Equal(1, master.hairIndex);
        BannerView banner = Get<requestBanner>("myAddGameObject").bannerView;
        Assert.Equal("ca-app-pub-0000000000000000/0000000000", banner.adUnitId);
        Assert.True(banner.isLoaded);
        GoTo(1);
        Wait(0.1f);
        Assert.Same(master, Master);
        Assert.Single(GameObject.FindGameObjectsWithTag("GameController"));
        NoExceptions();
    }

    [Fact]
    public void J2_Settings_VrModeFollowsAndTwinStickSteersTheHead()
    {
        // The VR setting is sent before the match scene loads, so the check after KickOff shows
        // the match picking it up from the master.
        Run("send GameController setVrEnabled true");
        KickOff();
        Wait(0.1f);
        Assert.True(Get<Cardboard>("CardboardMain").VRModeEnabled);
        // With twin stick on and the Horizontal axis held at 1, the head component is turned off
        // and the head is steered by the axis; the base sets the device orientation to identity,
        // so the expected yaw of 195 degrees, checked to one decimal place, comes from the axis
        // alone.
        Run("send GameController setVrEnabled false", "send GameController twinStickEnabler true", "axis Horizontal 1");
        Wait(0.1f);
        Assert.False(Get<Cardboard>("CardboardMain").VRModeEnabled);
        Assert.False(Get<CardboardHead>("Head").enabled);
        Assert.Equal(195, GameObject.Find("Head").transform.rotation.eulerAngles.y, 1);
    }

    [Fact]
    public void J3_SceneChange_GoesThroughTheLoadingScreenAndBack()
    {
        Wait(0.1f);
        // Asking for scene 3 passes first through the loading scene 2, which is already active
        // after a single frame.
        Run("send GameController goToScene 3");
        Engine.Step();
        Assert.Equal(2, ActiveScene);
        TextMesh percentage = Get<TextMesh>("percentageText");
        GameObject cube = GameObject.Find("DissolveCube");
        // The percentage text is read once per frame for as long as the loading scene stays
        // active; only on the first frame is the dissolve cube checked as hidden and the badge
        // clone as scaled to 0.1.
        List<string> shown = new List<string>();
        while (ActiveScene == 2)
        {
            Engine.Step();
            shown.Add(percentage.text);
            if (shown.Count == 1)
            {
                Assert.False(cube.GetComponent<Renderer>().enabled);
                Assert.Equal(0.1f, GameObject.Find("Exterior1(Clone)").transform.localScale.x);
            }
        }
        // Only the first four readings are checked, climbing in quarter steps from 0%, and the
        // loop ends as soon as scene 3 becomes active.
        Assert.Equal(new[] { "0%", "25%", "50%", "75%" }, shown.Take(4));
        Assert.Equal(3, ActiveScene);
        Assert.True(Get<requestBanner>("myAddGameObject").bannerView.isShown);

        // Going back from scene 3 lands on scene 0, so the loading scene 2 that was passed through
        // is not taken as the previous one.
        Run("send GameController goToPreviousScene", "wait 0.1");
        Assert.Equal(0, ActiveScene);
        GoTo(7);
        Wait(0.1f);
        // After several scene changes there is still a single banner object, and it is hidden in
        // the match scene although it was shown in scene 3.
        Assert.Single(GameObject.FindObjectsOfType<requestBanner>());
        Assert.False(Get<requestBanner>("myAddGameObject").bannerView.isShown);
        NoExceptions();
    }

    [Fact]
    public void J4_AvatarEditor_ChangesTheShownFaceAndSaves()
    {
        // The default hairIndex is 2, so PreviousHair leaves index 1, the second of three styles,
        // shown. "Sideways" is not a valid choice, so the editor logs "Invalid selection" without
        // throwing. The values are read straight from the save file without a quit or restart, so
        // each change must be written to the file at once.
        GoTo(1);
        Run("wait 0.1", "send AvatarEditor ChangeStyles PreviousHair", "send AvatarEditor ChangeStyles NextEyeColor",
            "send AvatarEditor ChangeStyles Sideways");
        Assert.Equal(new[] { false, true, false }, Shown("HairStyles"));
        Assert.All(GameObject.FindGameObjectsWithTag("EyeStyles"), eye => Assert.Equal(Color.cyan, eye.GetComponent<SpriteRenderer>().color));
        Assert.Equal(Color.cyan, Get<Image>("btnEyesColor").color);
        Assert.Contains("Invalid selection", Output);
        Assert.Equal(1, Saved("hairIndex"));
        Assert.Equal(3, Saved("colorEyeIndex"));
    }

    [Fact]
    public void J5_BadgeEditor_ChangesTheBadgeAndSaves()
    {
        // One Next on each of the three badge lists leaves each counter at 1, which shows the
        // second shape and logo and colours every shape green.
        GoTo(3);
        Run("wait 0.1", "send BadgeEditor ChangeStyles NextMainColor", "send BadgeEditor ChangeStyles NextShape",
            "send BadgeEditor ChangeStyles NextLogo");
        Assert.All(GameObject.FindGameObjectsWithTag("ExteriorStyles"), shape => Assert.Equal(Color.green, shape.GetComponent<SpriteRenderer>().color));
        Assert.Equal(Color.green, Get<Image>("btnMainColor").color);
        Assert.Equal(new[] { false, true, false }, Shown("ExteriorStyles"));
        Assert.Equal(new[] { false, true, false }, Shown("LogoStyles"));
        Assert.Equal(1, Saved("MainColorCounter"));
        Assert.Equal(1, Saved("ShapeExteriorCounter"));
        Assert.Equal(1, Saved("LogoCounter"));
    }

    [Fact]
    public void J6_Formation_MovesPlayersAndStatPointsAndSaves()
    {
        // FormationDefUp gives five defenders while the three lines still add up to ten, here
        // 5-4-1. StatsAttackUp takes one point from the pool, moving attack from 5 to 6 and the
        // pool from 22 to 21. The own-team spots shown are those numbered 1 to 7, 9, 10 and 13 of
        // fifteen.
        GoTo(4);
        Run("wait 0.1", "send FormationEditor ChangeStats FormationDefUp", "send FormationEditor ChangeStats StatsAttackUp");
        Assert.Equal(new[] { "5", "4", "1", "6", "21" },
            new[] { "numDef", "numMid", "numAttack", "gAttack", "pool" }.Select(label => Get<Text>(label).text));
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 9, 10, 13 },
            Enumerable.Range(1, 15).Where(n => Shown("OwnTeamRespawn")[n - 1]));
        Assert.Equal(5, Saved("DefNumberIndex"));
        Assert.Equal(6, Saved("AttackIndex"));
        Assert.Equal(21, Saved("poolIndex"));
    }

    [Fact]
    public void J7_SaveAndLoad_TheNextRunStartsWithWhatWasSaved()
    {
        // Restart with no text leaves the written file in place, so the new run must start with
        // the hair and formation saved before it, and both editors must show them again.
        GoTo(1);
        Run("wait 0.1", "send AvatarEditor ChangeStyles PreviousHair");
        GoTo(4);
        Run("wait 0.1", "send FormationEditor ChangeStats FormationDefUp");
        Restart();
        Assert.Equal(1, Master.hairIndex);
        Assert.Equal(5, Master.numDefenders);
        GoTo(1);
        Wait(0.1f);
        Assert.Equal(new[] { false, true, false }, Shown("HairStyles"));
        GoTo(4);
        Wait(0.1f);
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 9, 10, 13 }, Enumerable.Range(1, 15).Where(n => Shown("OwnTeamRespawn")[n - 1]));
    }

    [Fact]
    public void J8_Tutorial_ShowsOnePageAtATimeAndWraps()
    {
        // The pages are read once and compared by their order in that array; nextTutorial moves
        // the second page to the viewing spot and sends the others to the origin, and two steps
        // back from there wrap to the third page.
        GoTo(5);
        Wait(0.1f);
        GameObject[] pages = GameObject.FindGameObjectsWithTag("Tutorial");
        Vector3 spot = new Vector3(0, 1.5f, 3);
        Run("send Tutorial nextTutorial");
        Assert.Equal(new[] { Vector3.zero, spot, Vector3.zero }, pages.Select(page => page.transform.position));
        Run("send Tutorial previousTutorial", "send Tutorial previousTutorial");
        Assert.Equal(new[] { Vector3.zero, Vector3.zero, spot }, pages.Select(page => page.transform.position));
    }

    [Fact]
    public void J9_ControlMapping_ShowsTheHeldButton()
    {
        // The text names the held button and still names it after release, so it shows the last
        // button pressed rather than only one held down.
        GoTo(6);
        Run("button PS4 X down", "wait 0.04");
        Assert.Equal("PS4 X", Get<TextMesh>("Controls").text);
        Run("button PS4 X up", "wait 0.04");
        Assert.Equal("PS4 X", Get<TextMesh>("Controls").text);
    }

    [Fact]
    public void J10_KickOff_SpawnsBothTeamsAndShowsThePlayersFace()
    {
        // Hair3 is found right after the scene loads, before its objects start. With default save
        // data the own team fields nine players and the opponents ten, each keeper belongs to its
        // own side, and the rig starts near (10, 0.5, 6).
        GoTo(7);
        GameObject hair = GameObject.Find("Hair3");
        Wait(0.1f);
        Assert.Equal(new[] { "(1)", "(2)", "(4)", "(5)", "(6)", "(7)", "(9)", "(10)", "(13)" },
            Own.Select(p => p.GetComponent<OwnTeamMovController>().numberPlayer));
        Assert.Equal(new[] { "(1)", "(2)", "(4)", "(5)", "(6)", "(7)", "(9)", "(10)", "(12)", "(14)" },
            Enemies.Select(p => p.GetComponent<enemyMovController>().numberPlayer));
        Assert.True(GameObject.Find("HomeKeeper(Clone)").GetComponent<EnemyGoalieScript>().myTeamGoalie);
        Assert.False(GameObject.Find("AwayKeeper(Clone)").GetComponent<EnemyGoalieScript>().myTeamGoalie);
        Assert.NotNull(Ball);
        AssertNear(new Vector3(10, 0.5f, 6), GameObject.Find("PlayerObjects").transform.position);
        Assert.True(hair.GetComponent<Renderer>().enabled);
        Assert.Equal(Color.yellow, hair.GetComponent<SpriteRenderer>().color);
        AssertNear(new Vector3(0, 9, 51), GameObject.Find("Exterior1(Clone)").transform.position);
        NoExceptions();
    }

    [Fact]
    public void J11_PlayerControl_ChargedKickSendsTheBallWhereTheHeadLooks()
    {
        // The rig stands 0.7 behind the ball on the z axis and looks towards it with yaw 180,
        // which attaches the ball and hides the arrow. Holding kick for 0.5 s charges the shot to
        // 100 percent, and the release sends the ball along negative z faster than 10.
        KickOff();
        GameObject rig = GameObject.Find("CardboardMain");
        rig.transform.position = Ball.transform.position + new Vector3(0, 0.05f, -0.7f);
        Run("look 180 0", "wait 0.1");
        Assert.True(rig.GetComponent<VrHeadMove>().isBallAttached);
        Assert.False(Get<SpriteRenderer>("BallArrow").enabled);
        Run("button btnKick down", "wait 0.5");
        Assert.Equal(100, rig.GetComponent<VrHeadMove>().percentageAttack);
        Run("button btnKick up", "wait 0.1");
        Assert.False(rig.GetComponent<VrHeadMove>().isBallAttached);
        Assert.True(Ball.GetComponent<Rigidbody>().velocity.z < -10);
        NoExceptions();
    }

    [Fact]
    public void J12_Possession_AFreeBallSticksToItsToucherWhoYells()
    {
        // Asking for a new enemy team before the scene loads makes the match roll one. The yell
        // text, the faces HUD and both outlines are found before StartMatch, because
        // GameObject.Find only returns active objects and the HUD is hidden on start.
        Master.newEnemyTeam = true;
        GoTo(7);
        TextMesh yell = Get<TextMesh>("commentsOther");
        GameObject faces = GameObject.Find("UIFaces");
        GameObject playerOutline = GameObject.Find("Eye2 outline"), enemyOutline = GameObject.Find("EnemyEye1 outline");
        StartMatch();
        GameObject enemy = Enemies[0];
        // The ball is put 0.7 ahead of the first enemy, yet once attached it is held about 2 units
        // from that player on the ground plane, checked to one decimal place.
        PlaceBall(enemy.transform.position.x, enemy.transform.position.z + 0.7f);
        Wait(0.1f);
        Assert.True(enemy.GetComponent<enemyMovController>().isBallAttached);
        Vector3 gap = Ball.transform.position - enemy.transform.position;
        Assert.Equal(2, new Vector3(gap.x, 0, gap.z).magnitude, 1);
        Assert.Equal("Its Mine!", yell.text);
        Assert.True(faces.activeSelf);
        Assert.True(playerOutline.GetComponent<Renderer>().enabled);
        Assert.True(enemyOutline.GetComponent<Renderer>().enabled);
        Wait(1);
        Assert.False(faces.activeSelf);
        NoExceptions();
    }

    [Fact]
    public void J13_AI_AnOwnPlayerTakesTheKickOffAndDribblesTowardsTheEnemyGoal()
    {
        // Own players attack the goal at negative z, so within three seconds of kick off an own
        // player must hold the ball and have carried it past z −3.
        KickOff();
        Wait(3);
        Assert.Contains(Own, p => p.GetComponent<OwnTeamMovController>().isBallAttached);
        Assert.True(Ball.transform.position.z < -3);
        NoExceptions();
    }

    [Fact]
    public void J14_OutOfPlay_AGoalScoresAndRestartsFromTheCentre()
    {
        // A ball at rest at z −49.5 is past the goal line of the end own players attack. Within a
        // frame the goal is announced and its sound played; 1.1 s later the screen fade has
        // started, one own goal is counted and the ball is back near (0.5, 0.5), and the score
        // text follows a little later.
        KickOff();
        PlaceBall(0, -49.5f);
        Wait(0.04f);
        Assert.Contains("Goal! team 1", Output);
        Assert.Contains("sound: goal", Output);
        Wait(1.1f);
        Assert.True(Get<Image>("FadeIOImage").color.a > 0);
        Assert.Equal(1, Master.OwnGoal);
        AssertNear(new Vector3(0.5f, 0, 0.5f), Flat(Ball.transform.position));
        Wait(0.1f);
        Assert.Equal("1-0", Get<TextMesh>("Score").text);
        NoExceptions();
    }

    [Fact]
    public void J15_Clock_HalfTimeAtFortyFiveAndFullTimeAtNinety()
    {
        KickOff();
        // The minutes live on the master and the seconds on the clock's timerScript, so setting
        // both puts the clock two seconds short of 45 minutes; one frame later it still reads
        // 44:58.
        Master.minsPlayed = 44;
        Get<timerScript>("Clock").secs = 58;
        Wait(0.04f);
        Assert.Equal("44:58", Get<TextMesh>("Clock").text);
        Assert.True(WaitUntil(() => ActiveScene == 8, 3));
        Assert.Contains("First Half", Output);
        Assert.Contains("sound: whistle", Output);

        // Returning to the match plays the second-half sound; 89:59 must then reach full time,
        // scene 9, within three seconds and reset the minutes played to 0.
        GoTo(7);
        Engine.Step();
        Assert.Contains("sound: secondHalf", Output);
        Master.minsPlayed = 89;
        Get<timerScript>("Clock").secs = 59;
        Assert.True(WaitUntil(() => ActiveScene == 9, 3));
        Assert.Contains("Second Half", Output);
        Assert.Equal(0, Master.minsPlayed);
    }

    [Fact]
    public void J16_Result_AWinOffersAHarderMatchWithANewEnemyTeam()
    {
        // The goals are set before the result scene loads, so a 2-1 win must show the winner text
        // and the harder-match button and mark that a new enemy team is due.
        Master.OwnGoal = 2;
        Master.EnemyGoal = 1;
        GoTo(9);
        Wait(0.1f);
        Assert.NotNull(GameObject.Find("Winner"));
        Assert.NotNull(GameObject.Find("btnHarder"));
        Assert.Null(GameObject.Find("YouLost"));
        Assert.True(Master.newEnemyTeam);
        // Taking the next match reaches scene 7 within 0.3 s, where the enemy is rolled with
        // attack, defense and speed of 5 each, a colour is set and the flag is cleared.
        Run("send GameController goToSceneNextMatch 7", "wait 0.3");
        Assert.Equal(7, ActiveScene);
        Assert.Equal(new[] { 5, 5, 5 }, new[] { Master.enemyAttack, Master.enemyDefense, Master.enemySpeed });
        Assert.False(Master.newEnemyTeam);
        Assert.NotEqual(default(Color), Master.EnemyTeamColor);
    }

    [Fact]
    public void J17_MatchHud_ArrowPassButtonBarsBillboardsAndAnimators()
    {
        // Saving main colour 1 before kick off makes the match read it, so the ball arrow over a
        // held ball turns green, the colour that counter gives the badge.
        Master.MainColorCounter = 1;
        Master.Save();
        KickOff();
        GameObject mate = Own[0];
        PlaceBall(mate.transform.position.x, mate.transform.position.z - 0.7f);
        // With a teammate holding the ball, the ask-pass button is fully shown, the shot bar is
        // collapsed to 0.1 by 0.1 and the run bar is full; holding kick for 0.2 s opens the bar to
        // 100 by 30 with a value of at least 2.
        Run("look 90 0", "wait 0.1");
        Assert.True(mate.GetComponent<OwnTeamMovController>().isBallAttached);
        Assert.Equal(Color.green, Get<SpriteRenderer>("BallArrow").color);
        Assert.Equal(1, Get<CanvasRenderer>("btnAskPass").alpha);
        Assert.Equal(new Vector2(0.1f, 0.1f), Get<RectTransform>("SliderShot").sizeDelta);
        Assert.Equal(100, Get<Slider>("SliderRun").value);
        Run("button btnKick down", "wait 0.2");
        Assert.Equal(new Vector2(100, 30), Get<RectTransform>("SliderShot").sizeDelta);
        Assert.True(Get<Slider>("SliderShot").value >= 2);
        // The mate's sprite is the child whose parent is the mate; after "look 90 0" its yaw is
        // 90, and every sprite's animator Speed must equal that sprite's mySpeed.
        GameObject sprite = Object.FindObjectsOfType<EnemySpriteController>().First(s => s.transform.parent == mate.transform).gameObject;
        Assert.Equal(90, sprite.transform.rotation.eulerAngles.y, 1);
        Assert.Equal(new[] { "Angle", "Speed", "TowardsMe", "defeated" }, sprite.GetComponent<Animator>().parameters.Keys);
        Assert.True((float)sprite.GetComponent<Animator>().parameters["Speed"] > 0);
        Assert.All(Object.FindObjectsOfType<EnemySpriteController>(), s => Assert.Equal(s.mySpeed, s.GetComponent<Animator>().parameters["Speed"]));
        NoExceptions();
    }

    [Fact]
    public void J18_MainMenu_SponsorsTakeTurnsTheSphereFlashesTheCameraFacesTheGoal()
    {
        // Over the menu's cycle exactly one sponsor board stands at (4.5, 4.5, 13) after one
        // second, none after a further 2.6 s, and one again 1.5 s later, when the sphere has begun
        // flashing.
        Wait(1);
        Assert.Single(Sponsors(), board => board.transform.position == new Vector3(4.5f, 4.5f, 13));
        Assert.False(Get<Highlighter>("Sphere").flashing);
        Wait(2.6f);
        Assert.DoesNotContain(Sponsors(), board => board.transform.position == new Vector3(4.5f, 4.5f, 13));
        Wait(1.5f);
        Assert.Single(Sponsors(), board => board.transform.position == new Vector3(4.5f, 4.5f, 13));
        Assert.True(Get<Highlighter>("Sphere").flashing);
        Transform menuCamera = GameObject.Find("MenuCamera").transform;
        // The menu camera must look straight at the first team's goal, to within 0.001 of the unit
        // direction.
        AssertNear((GameObject.Find("GoalTeam1").transform.position - menuCamera.position).normalized, menuCamera.forward, 0.001f);
    }

    private static GameObject[] Sponsors() { return GameObject.FindGameObjectsWithTag("Sponsors"); }
}
