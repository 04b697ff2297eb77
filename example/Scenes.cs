/*
 * The game's scenes, built in code in place of the engine's scene files: just the objects, names,
 * tags, components and inspector values that the scripts look up. Missing art is a blank
 * placeholder: a renderer with no sprite, a sound with only a name.
 */
using HighlightingSystem;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Scenes
{
    /// <summary>
    /// The number of numbered variants each face part and badge shape gets: sprites 1 to 3.
    /// </summary>
    private const int StylesEach = 3;

    /// <summary>
    /// The keys are build indices, so LoadScene(7) builds Match; loading an index with no entry
    /// throws KeyNotFoundException in SwitchScene.
    /// </summary>
    public static void Register()
    {
        Engine.Scenes[0] = MainMenu;
        Engine.Scenes[1] = AvatarEditor;
        Engine.Scenes[2] = LoadingScreen;
        Engine.Scenes[3] = BadgeEditor;
        Engine.Scenes[4] = FormationEditor;
        Engine.Scenes[5] = Tutorial;
        Engine.Scenes[6] = Controls;
        Engine.Scenes[7] = Match;
        Engine.Scenes[8] = HalfTime;
        Engine.Scenes[9] = Result;
    }

    private static GameObject Make(string name, Vector3 position, GameObject parent = null, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        // The parent is set before localPosition, so the given position is relative to the parent,
        // or to the world when there is none.
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = position;
        return go;
    }

    private static GameObject Make(string name) { return Make(name, Vector3.zero); }

    private static GameObject Sprite(string name, string tag = "Untagged", GameObject parent = null)
    {
        GameObject go = Make(name, Vector3.zero, parent, tag);
        go.AddComponent<SpriteRenderer>();
        return go;
    }

    /// <summary>
    /// Returns the Image rather than the object, so callers can store it directly in Image fields
    /// such as buttonPass.
    /// </summary>
    private static Image Button(string name) { return Make(name).AddComponent<Image>(); }

    private static GameObject Label(string name)
    {
        GameObject go = Make(name);
        go.AddComponent<Text>();
        return go;
    }

    /// <summary>
    /// Adds a Rigidbody with the given mass and drag and a SphereCollider of the given radius: 80,
    /// 2.5 and 0.5 for people; 0.45, 0.8 and 0.45 for the ball.
    /// </summary>
    private static void Body(GameObject go, float mass, float drag, float radius)
    {
        Rigidbody body = go.AddComponent<Rigidbody>();
        body.mass = mass;
        body.drag = drag;
        go.AddComponent<SphereCollider>().radius = radius;
    }

    // Every scene holds one; the first becomes the master, which rolls the first enemy team.
    private static void GameController()
    {
        // The object is named and tagged GameController, and every one is made with newEnemyTeam
        // set.
        Make("GameController", Vector3.zero, null, "GameController").AddComponent<gameControllerScript>().newEnemyTeam = true;
    }

    // A face's style sprites; each outer eye is named after its eye.
    private static void Face(GameObject parent, string prefix)
    {
        for (int i = 1; i <= StylesEach; i++)
        {
            // With prefix "" this makes Hair1 to Hair3 tagged HairStyles; with "Enemy" it makes
            // EnemyHair1 to EnemyHair3 tagged EnemyHairStyles, so the two faces' parts differ by
            // tag.
            Sprite(prefix + "Hair" + i, prefix + "HairStyles", parent);
            Sprite(prefix + "Brow" + i, prefix + "BrowStyles", parent);
            Sprite(prefix + "Eye" + i, prefix + "EyeStyles", parent);
            // For i = 2 and no prefix this gives "Eye2 outline", tagged EyesExternalStyles.
            Sprite(prefix + "Eye" + i + " outline", prefix + "EyesExternalStyles", parent);
            Sprite(prefix + "Nose" + i, prefix + "NoseStyles", parent);
            Sprite(prefix + "Mouth" + i, prefix + "MouthStyles", parent);
        }
    }

    // A team badge's shapes and logos.
    private static void Badge(string prefix)
    {
        for (int i = 1; i <= StylesEach; i++)
        {
            // Badge objects are made at the scene root; prefix "Enemy" gives EnemyExterior1,
            // tagged EnemyExteriorStyles.
            Sprite(prefix + "Exterior" + i, prefix + "ExteriorStyles");
            Sprite(prefix + "Logo" + i, prefix + "LogoStyles");
        }
    }

    // Where the own team's player n (1-5 defence, 6-10 midfield, 11-15 attack) starts; the enemy's
    // mirror it at -z.
    private static Vector3 Spot(int n)
    {
        // x comes from the place in a line of five: n = 7 gives (6 % 5 - 2) * 10 = -10. z comes
        // from the line: 6 / 5 = 1 picks 20, so the result is (-10, 0.5, 20). n = 1 gives (-20,
        // 0.5, 35) and n = 15 gives (20, 0.5, 6).
        return new Vector3(((n - 1) % 5 - 2) * 10, 0.5f, new[] { 35, 20, 6 }[(n - 1) / 5]);
    }

    private static void MainMenu()
    {
        GameController();
        // Same name and position as Match's GoalTeam1.
        Make("GoalTeam1", new Vector3(0, 0, 50));
        Make("MenuCamera", new Vector3(0, 2, -10)).AddComponent<MainMenufollowGoalScript>();
        GameObject boards = Make("SponsorBoards");
        boards.AddComponent<RollRandomAdd>();
        // All three boards share one position under SponsorBoards and carry the tag Sponsors.
        for (int i = 1; i <= 3; i++) Make("SponsorBoard" + i, new Vector3(0, 3, -13), boards, "Sponsors").AddComponent<MeshRenderer>();
        Make("Highlight").AddComponent<HighLightController>();
        GameObject sphere = Make("Sphere", new Vector3(0, 1, 5));
        sphere.AddComponent<MeshRenderer>();
        sphere.AddComponent<Highlighter>();
    }

    private static void AvatarEditor()
    {
        GameController();
        Make("AvatarEditor").AddComponent<avatarChangerScript>();
        Face(null, "");
        Button("btnHairColor");
        Button("btnEyesColor");
        Button("btnBrowsColor");
    }

    private static void LoadingScreen()
    {
        GameController();
        Make("LoadingScreen").AddComponent<LoadingScreenScript>();
        Make("percentageText").AddComponent<TextMesh>();
        Make("LoadingLogo").AddComponent<LoadingLogoScript>();
        GameObject cube = Make("DissolveCube");
        cube.AddComponent<MeshRenderer>();
        cube.AddComponent<CustomDissolve>();
        // The loading screen also builds the unprefixed badge sprites.
        Badge("");
    }

    private static void BadgeEditor()
    {
        GameController();
        Make("BadgeEditor").AddComponent<LogoChangerScript>();
        Badge("");
        Button("btnMainColor");
        Button("btn2ndColor");
    }

    private static void FormationEditor()
    {
        GameController();
        formationStageControllerScript editor = Make("FormationEditor").AddComponent<formationStageControllerScript>();
        // Each of the seven fields gets its own Label object with the same name.
        editor.numDef = Label("numDef");
        editor.numMid = Label("numMid");
        editor.numAttack = Label("numAttack");
        editor.pool = Label("pool");
        editor.gAttack = Label("gAttack");
        editor.gDefense = Label("gDefense");
        editor.gSpeed = Label("gSpeed");
        for (int n = 1; n <= 15; n++)
            Make("OwnTeamPlayerSpawnPoint (" + n + ")", Spot(n), null, "OwnTeamRespawn").AddComponent<MeshRenderer>();
    }

    private static void Tutorial()
    {
        GameController();
        Make("Tutorial").AddComponent<tutorialScript>();
        // The pages stand 1.5 up at z = 3, 6 and 9, all tagged Tutorial.
        for (int i = 1; i <= 3; i++) Make("TutorialPage" + i, new Vector3(0, 1.5f, 3 * i), null, "Tutorial");
    }

    private static void Controls()
    {
        GameController();
        GameObject controls = Make("Controls");
        ControlMapping mapping = controls.AddComponent<ControlMapping>();
        // The TextMesh sits on the Controls object itself, and hideMyText starts true.
        mapping.myText = controls.AddComponent<TextMesh>();
        mapping.hideMyText = true;
    }

    private static void HalfTime()
    {
        GameController();
    }

    private static void Result()
    {
        GameController();
        Make("Result").AddComponent<hideNextMatchScript>();
        Button("btnHarder");
        Sprite("Winner");
        Sprite("YouLost");
    }

    private static void Match()
    {
        GameController();
        GameObject stage = Make("StageController");
        StageControllerScript stageScript = stage.AddComponent<StageControllerScript>();
        stage.AddComponent<faceController>();
        // The players, keepers and ball exist here only as templates stored in
        // StageControllerScript's fields; the lambdas run inside MakePrefab so their objects stay
        // out of the world.
        stageScript.theHomeTeamPlayer = Engine.MakePrefab(() => FieldPlayer("OwnPlayer", "TeamPlayer", "OwnLocators"));
        stageScript.theOpposingPlayer = Engine.MakePrefab(() => FieldPlayer("EnemyPlayer", "TeamEnemy", "EnemyLocators"));
        stageScript.theHomeTeamGoalie = Engine.MakePrefab(() => Keeper("HomeKeeper"));
        stageScript.theOpposingGoalie = Engine.MakePrefab(() => Keeper("AwayKeeper"));
        stageScript.theBall = Engine.MakePrefab(Ball);

        // Spawn names give numberPlayer after the first 24 (own) or 22 (enemy) characters.
        for (int n = 1; n <= 15; n++)
        {
            // Enemy spots mirror the own spots through z = 0: n = 11 gives own (-20, 0.5, 6) and
            // enemy (-20, 0.5, -6).
            Vector3 own = Spot(n), enemy = new Vector3(own.x, own.y, -own.z);
            Make("OwnTeamPlayerSpawnPoint (" + n + ")", own, null, "OwnTeamRespawn");
            // Attack points shift 30 along z toward the other side: for n = 11 the own one is
            // (-20, 0.5, -24) and the enemy one is (-20, 0.5, 24). They share the respawn tags
            // with the spawn points.
            Make("OwnTeamAttackPoint (" + n + ")", own + new Vector3(0, 0, -30), null, "OwnTeamRespawn");
            Make("EnemyPlayerSpawnPoint (" + n + ")", enemy, null, "OpposingTeamRespawn");
            Make("EnemyAttackPoint (" + n + ")", enemy + new Vector3(0, 0, 30), null, "OpposingTeamRespawn");
        }
        // The keepers spawn 3 units in front of the goals at z = 50 and z = -50.
        Make("OwnTeamGoalieSpawnPoint", new Vector3(0, 0.5f, 47));
        Make("EnemyGoalieSpawnPoint", new Vector3(0, 0.5f, -47));
        Make("EnemyTeam");
        Make("OwnTeam");

        // The inner Make runs first, so PlayerObjects exists at the root and CardboardMain becomes
        // its child.
        GameObject rig = Make("CardboardMain", Vector3.zero, Make("PlayerObjects"));
        rig.AddComponent<Cardboard>();
        rig.AddComponent<VrHeadMove>();
        Body(rig, 80, 2.5f, 0.5f);
        // Head sits 1.2 above the rig, tagged Head; CardboardHead turns it to the orientation that
        // the look command sets.
        Make("Head", new Vector3(0, 1.2f, 0), rig, "Head").AddComponent<CardboardHead>();

        Make("GoalTeam1", new Vector3(0, 0, 50));
        Make("GoalTeam2", new Vector3(0, 0, -50));
        Sprite("GoalKick");
        Sprite("CornerKick");
        Sprite("SideThrow");
        Sprite("GoalUI");

        // Both faces hang under UIFaces; their parts differ only in prefix and tag, and each face
        // has its own shirt sprite and comment text.
        GameObject faces = Make("UIFaces");
        GameObject myFace = Make("MyFace", Vector3.zero, faces);
        Face(myFace, "");
        Sprite("OwnShirt", "OwnShirts", myFace);
        Make("commentsPlayer", Vector3.zero, myFace).AddComponent<TextMesh>();
        GameObject enemyFace = Make("EnemyFace", Vector3.zero, faces);
        Face(enemyFace, "Enemy");
        Sprite("EnemyShirt", "EnemyShirts", enemyFace);
        Make("commentsOther", Vector3.zero, enemyFace).AddComponent<TextMesh>();
        // Match builds both the unprefixed badge and the Enemy badge.
        Badge("");
        Badge("Enemy");

        GameObject score = Make("Score");
        score.AddComponent<TextMesh>();
        score.AddComponent<scoreScript>();
        GameObject clock = Make("Clock");
        clock.AddComponent<TextMesh>();
        clock.AddComponent<timerScript>();
        GameObject fade = Make("FadeIOImage");
        fade.AddComponent<Image>();
        fade.AddComponent<fadeIOScreen>();
        GameObject music = Make("Music");
        music.AddComponent<AudioSource>();
        musicControllerScript songs = music.AddComponent<musicControllerScript>();
        // Each AudioClip is built from a name alone, which is all the music and sound scripts
        // receive.
        songs.firstTime = new AudioClip("firstHalf");
        songs.secondTime = new AudioClip("secondHalf");

        runBarScript bars = Make("RunBar").AddComponent<runBarScript>();
        foreach (string slider in new[] { "SliderShot", "SliderRun" })
        {
            GameObject go = Make(slider);
            // Both sliders are plain objects with a Slider and a RectTransform, and nothing here
            // ties them to runBarScript.
            go.AddComponent<Slider>();
            go.AddComponent<RectTransform>();
        }
        bars.buttonPass = Button("btnAskPass");
        // buttonPass is the Image made by Button, and the CanvasRenderer goes on that same object.
        bars.buttonPass.gameObject.AddComponent<CanvasRenderer>();
        Image stick = Button("MobileSingleJoystick");
        stick.gameObject.AddComponent<Joystick>();
        // BallArrow is a child of the rig, so it moves with the player.
        GameObject arrow = Make("BallArrow", Vector3.zero, rig);
        arrow.AddComponent<SpriteRenderer>();
        arrow.AddComponent<followBallScript>();
    }

    // Prefabs: a field player with its sprite and locator, a keeper with its sprite, the ball.
    private static GameObject FieldPlayer(string name, string tag, string locatorTag)
    {
        GameObject player = Make(name, Vector3.zero, null, tag);
        // The tag picks the movement script: only TeamPlayer gets OwnTeamMovController, and every
        // other tag gets enemyMovController.
        if (tag == "TeamPlayer") player.AddComponent<OwnTeamMovController>();
        else player.AddComponent<enemyMovController>();
        Body(player, 80, 2.5f, 0.5f);
        // Each person's sprite is a child named Sprite that holds the Animator, the sprite
        // controller and the billboard script.
        GameObject sprite = Sprite("Sprite", "Untagged", player);
        sprite.AddComponent<Animator>();
        sprite.AddComponent<EnemySpriteController>();
        sprite.AddComponent<myBillboardScript>();
        // The locator floats 3 above the player and carries the side's locator tag and a
        // MeshRenderer.
        Make("Locator", new Vector3(0, 3, 0), player, locatorTag).AddComponent<MeshRenderer>();
        return player;
    }

    private static GameObject Keeper(string name)
    {
        GameObject keeper = Make(name);
        // Both keepers get EnemyGoalieScript and no tag, whichever side they play for.
        keeper.AddComponent<EnemyGoalieScript>();
        Body(keeper, 80, 2.5f, 0.5f);
        GameObject sprite = Sprite("Sprite", "Untagged", keeper);
        sprite.AddComponent<Animator>();
        sprite.AddComponent<GolieSpriteController>();
        sprite.AddComponent<myBillboardScript>();
        return keeper;
    }

    private static GameObject Ball()
    {
        // The ball carries the attachment, side and sound scripts on one object tagged Ball; its
        // Body is the lightest, with 0.45 mass and 0.8 drag.
        GameObject ball = Make("Ball", Vector3.zero, null, "Ball");
        ball.AddComponent<BallAttatchmentScript>();
        ball.AddComponent<sideScripts>();
        SoundFXControllerScript sounds = ball.AddComponent<SoundFXControllerScript>();
        sounds.shoot = new AudioClip("shoot");
        sounds.whistle = new AudioClip("whistle");
        sounds.goal = new AudioClip("goal");
        Body(ball, 0.45f, 0.8f, 0.45f);
        return ball;
    }
}
