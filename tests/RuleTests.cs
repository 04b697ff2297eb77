/*
 * The rules, branches and error paths that the jobs rest on, related cases grouped.
 */
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test checks one game rule or edge case that the jobs depend on, driving the match scene or
/// an editor through the GameTest harness and then reading component fields, the master or the save
/// file. Many tests set an Attack value on a player, move it onto the ball or another player, and
/// step a single frame so that the contact happens at a known moment. EnemyWithTheBall and
/// PlayerWithTheBall put the ball with a known holder first and assert it, so a failed setup shows
/// up in the helper rather than later in the test. Theories cover each side of a rule with
/// InlineData rows.
/// </summary>
public class RuleTests : GameTest
{
    [Theory]
    [InlineData(30, true)]
    [InlineData(-30, false)]
    public void Tackle_AttackAgainstTheHoldersDefenseDecidesWhoHasTheBall(float attack, bool challengerWins)
    {
        // An attack of 30 against the holder's defense wins the ball and marks the holder
        // defeated; −30 leaves it with the holder and marks the challenger defeated. Putting the
        // challenger on the ball and stepping one frame makes the contact happen at once.
        KickOff();
        enemyMovController holder = EnemyWithTheBall();
        OwnTeamMovController challenger = Own[0].GetComponent<OwnTeamMovController>();
        challenger.Attack = attack;
        challenger.transform.position = Ball.transform.position;
        Engine.Step();
        Assert.Equal(challengerWins, challenger.isBallAttached);
        Assert.Equal(!challengerWins, holder.isBallAttached);
        Assert.Equal(challengerWins, holder.defeated);
        Assert.Equal(!challengerWins, challenger.defeated);
    }

    [Fact]
    public void Player_RecoversFromALostTackleAfterTimeDefeatedAndTacklesAgain()
    {
        // The player loses the tackle at −30 and is defeated; after 5.1 s the player recovers, and
        // a second tackle at 30 wins the ball, so defeat wears off and does not block later
        // tackles.
        KickOff();
        enemyMovController holder = EnemyWithTheBall();
        VrHeadMove player = Get<VrHeadMove>("CardboardMain");
        player.Attack = -30;
        player.transform.position = Ball.transform.position;
        Engine.Step();
        Assert.True(player.defeated);
        Assert.True(holder.isBallAttached);
        Wait(5.1f);
        Assert.False(player.defeated);
        player.Attack = 30;
        player.transform.position = Ball.transform.position;
        Engine.Step();
        Assert.True(player.isBallAttached);
    }

    // The first opponent takes the ball.
    private static enemyMovController EnemyWithTheBall()
    {
        // The ball is put 0.7 ahead of the first enemy on the z axis, and 0.06 s is enough for it
        // to attach.
        enemyMovController holder = Enemies[0].GetComponent<enemyMovController>();
        PlaceBall(holder.transform.position.x, holder.transform.position.z + 0.7f);
        Wait(0.06f);
        Assert.True(holder.isBallAttached);
        return holder;
    }

    // The rig takes the ball as in J11.
    private static VrHeadMove PlayerWithTheBall()
    {
        VrHeadMove player = Get<VrHeadMove>("CardboardMain");
        player.transform.position = Ball.transform.position + new Vector3(0, 0.05f, -0.7f);
        Run("look 180 0", "wait 0.1");
        Assert.True(player.isBallAttached);
        return player;
    }

    [Fact]
    public void Tackle_ATeammateTouchingThePlayersBallIsPushedAway()
    {
        KickOff();
        VrHeadMove player = PlayerWithTheBall();
        OwnTeamMovController mate = Own[0].GetComponent<OwnTeamMovController>();
        // A teammate 0.5 behind the player's ball is pushed off as defeated rather than taking it,
        // so a player never loses the ball to their own side.
        mate.transform.position = Ball.transform.position + new Vector3(0, 0, -0.5f);
        Engine.Step();
        Assert.True(mate.defeated);
        Assert.True(player.isBallAttached);
    }

    [Fact]
    public void Tackle_AKeeperWhoWonTheBallKeepsItWhenAFieldPlayerTouchesIt()
    {
        KickOff();
        EnemyWithTheBall();
        EnemyGoalieScript keeper = Get<EnemyGoalieScript>("AwayKeeper(Clone)");
        keeper.Attack = 30;
        keeper.transform.position = Ball.transform.position;
        Wait(0.04f);
        Assert.True(keeper.isBallAttached);
        OwnTeamMovController mate = Own[0].GetComponent<OwnTeamMovController>();
        // The mate is placed 0.7 past the ball on the side away from the keeper, so it touches the
        // ball without touching the keeper; the keeper must still hold it.
        mate.transform.position = Ball.transform.position + (Ball.transform.position - keeper.transform.position).normalized * 0.7f;
        Engine.Step();
        Assert.False(mate.isBallAttached);
        Assert.True(keeper.isBallAttached);
    }

    [Fact]
    public void Tackle_AClashBetweenPlayersWithoutTheBallLeavesItWithItsHolder()
    {
        KickOff();
        VrHeadMove player = PlayerWithTheBall();
        OwnTeamMovController mate = Own[0].GetComponent<OwnTeamMovController>();
        enemyMovController enemy = Enemies[0].GetComponent<enemyMovController>();
        mate.Attack = 30;
        // The two players collide 0.5 apart far from the ball; with attack 30 the mate defeats the
        // enemy, and the player who holds the ball keeps it.
        mate.transform.position = new Vector3(-20, 0.5f, 30);
        enemy.transform.position = new Vector3(-19.5f, 0.5f, 30);
        Engine.Step();
        Assert.True(enemy.defeated);
        Assert.True(player.isBallAttached);
    }

    [Fact]
    public void Tackle_APlayerAndAnOpponentInContactRollOnce()
    {
        KickOff();
        VrHeadMove player = Get<VrHeadMove>("CardboardMain");
        enemyMovController enemy = Enemies[0].GetComponent<enemyMovController>();
        // The player starts 0.3 from an enemy and loses the roll; across the 0.06 s of frames it
        // is pushed only once, ending about 1.3 apart, rather than being rolled and pushed on each
        // frame of contact.
        player.Attack = -30;
        player.transform.position = enemy.transform.position + new Vector3(0.3f, 0, 0);
        Wait(0.06f);
        Assert.True(player.defeated);
        Assert.Equal(1.3f, (player.transform.position - enemy.transform.position).magnitude, 1);
    }

    [Fact]
    public void Kick_WithoutTheBallLeavesItWithItsHolder()
    {
        KickOff();
        enemyMovController holder = EnemyWithTheBall();
        // Holding and releasing kick while an enemy holds the ball leaves it attached to that
        // enemy with almost no speed.
        Run("button btnKick down", "wait 0.2", "button btnKick up", "wait 0.04");
        Assert.True(holder.isBallAttached);
        Assert.True(Ball.GetComponent<Rigidbody>().velocity.magnitude < 0.01f);
    }

    [Fact]
    public void Sprites_FlipToTheSideOfTheViewerAndOfTheBall()
    {
        KickOff();
        OwnTeamMovController mate = Own[0].GetComponent<OwnTeamMovController>();
        // Both players are defeated, and each is turned a different way: the mate to yaw 135 and
        // the keeper to identity with the ball 3 units on its negative x side; after one frame
        // both sprites are flipped.
        mate.defeated = true;
        mate.transform.rotation = Quaternion.Euler(0, 135, 0);
        EnemyGoalieScript keeper = Get<EnemyGoalieScript>("AwayKeeper(Clone)");
        keeper.defeated = true;
        keeper.transform.rotation = Quaternion.identity;
        PlaceBall(keeper.transform.position.x - 3, keeper.transform.position.z);
        Engine.Step();
        Assert.True(SpriteOf(mate).flipX);
        Assert.True(SpriteOf(keeper).flipX);
    }

    private static SpriteRenderer SpriteOf(Component player)
    {
        // It returns the first SpriteRenderer whose direct parent is the player, so each player is
        // expected to have one such child.
        return Object.FindObjectsOfType<SpriteRenderer>().First(s => s.transform.parent == player.transform);
    }

    [Fact]
    public void AvatarEditor_WrapsAroundBothWays()
    {
        GoTo(1);
        // From the default hairIndex 2, NextHair reaches a slot that shows none of the three
        // styles, and a second NextHair wraps back to the first style. Two steps back from the
        // first eye reach the third, and three steps back through the brow colours give gray, with
        // one step forward giving white.
        Run("wait 0.1", "send AvatarEditor ChangeStyles NextHair");
        Assert.Equal(new[] { false, false, false }, Shown("HairStyles"));
        Run("send AvatarEditor ChangeStyles NextHair");
        Assert.Equal(new[] { true, false, false }, Shown("HairStyles"));
        Run("send AvatarEditor ChangeStyles PreviousEye", "send AvatarEditor ChangeStyles PreviousEye");
        Assert.Equal(new[] { false, false, true }, Shown("EyeStyles"));
        Assert.Equal(new[] { false, false, true }, Shown("EyesExternalStyles"));
        for (int i = 0; i < 3; i++) Run("send AvatarEditor ChangeStyles PreviousBrowColor");
        Assert.Equal(Color.gray, Get<Image>("btnBrowsColor").color);
        Run("send AvatarEditor ChangeStyles NextBrowColor");
        Assert.Equal(Color.white, Get<Image>("btnBrowsColor").color);
    }

    [Fact]
    public void BadgeEditor_WrapsAroundBothWays()
    {
        GoTo(3);
        // PreviousShape from the first shape wraps to the third, while PreviousLogo reaches the
        // slot with no logo and NextLogo returns to the first; one step back from main colour 0
        // gives gray.
        Run("wait 0.1", "send BadgeEditor ChangeStyles PreviousShape", "send BadgeEditor ChangeStyles PreviousLogo");
        Assert.Equal(new[] { false, false, true }, Shown("ExteriorStyles"));
        Assert.Equal(new[] { false, false, false }, Shown("LogoStyles"));
        Run("send BadgeEditor ChangeStyles NextLogo", "send BadgeEditor ChangeStyles PreviousMainColor");
        Assert.Equal(new[] { true, false, false }, Shown("LogoStyles"));
        Assert.Equal(Color.gray, Get<Image>("btnMainColor").color);
    }

    [Fact]
    public void Formation_KeepsOneToFiveInEachLine()
    {
        GoTo(4);
        // A second FormationDefUp and a FormationMidUp leave 5-4-1 unchanged. Five steps down put
        // defenders at 1, and the freed places end up with the strikers, at 5; MidDown leaves
        // midfielders at 4.
        Run("wait 0.1", "send FormationEditor ChangeStats FormationDefUp", "send FormationEditor ChangeStats FormationDefUp",
            "send FormationEditor ChangeStats FormationMidUp");
        Assert.Equal(new[] { 5, 4, 1 }, new[] { Master.numDefenders, Master.numMidFielders, Master.numStrikers });
        for (int i = 0; i < 5; i++) Run("send FormationEditor ChangeStats FormationDefDown");
        Run("send FormationEditor ChangeStats FormationMidDown");
        Assert.Equal(new[] { 1, 4, 5 }, new[] { Master.numDefenders, Master.numMidFielders, Master.numStrikers });
        Assert.Equal("5", Get<Text>("numAttack").text);
    }

    [Fact]
    public void Stats_ComeFromThePoolAndNoneWhenItIsEmpty()
    {
        GoTo(4);
        Wait(0.1f);
        // Attack starts at 5 with a pool of 22, so 22 steps up give attack 27 and an empty pool; a
        // further StatsDefUp then leaves defense at 5, while StatsDefDown returns one point:
        // defense 4, pool 1.
        for (int i = 0; i < 22; i++) Run("send FormationEditor ChangeStats StatsAttackUp");
        Run("send FormationEditor ChangeStats StatsDefUp");
        Assert.Equal(new[] { 27, 5, 0 }, new[] { Master.Attack, Master.Defense, Master.pool });
        Run("send FormationEditor ChangeStats StatsDefDown");
        Assert.Equal(new[] { 27, 4, 1 }, new[] { Master.Attack, Master.Defense, Master.pool });
        Assert.Equal("1", Get<Text>("pool").text);
    }

    [Fact]
    public void Stats_AreLockedWhenComingFromHalfTime()
    {
        // Passing through the half-time scene 8 first locks the stats, keeping attack at 5 and the
        // pool at 22, while the formation still changes to five defenders.
        GoTo(8);
        GoTo(4);
        Run("wait 0.1", "send FormationEditor ChangeStats StatsAttackUp", "send FormationEditor ChangeStats FormationDefUp");
        Assert.Equal(new[] { 5, 22 }, new[] { Master.Attack, Master.pool });
        Assert.Equal(5, Master.numDefenders);
    }

    [Fact]
    public void SaveFile_ABrokenOneIsIgnored()
    {
        // Text that is not JSON leaves the defaults in place, with hairIndex 2, and nothing is
        // logged as an exception.
        Restart("{ this is not json");
        Wait(0.1f);
        Assert.Equal(2, Master.hairIndex);
        NoExceptions();
    }

    [Fact]
    public void SaveFile_QuittingSavesTheMaster()
    {
        Wait(0.1f);
        Master.Speed = 9;
        // Quitting must write the master out, and its Speed appears in the file as speedIndex.
        Engine.Quit();
        Assert.Equal(9, Saved("speedIndex"));
    }

    [Theory]
    [InlineData(0, -49.5f, "", 0.5f, 0.5f, 1, 0)]
    [InlineData(0, 49.5f, "", 0.5f, 0.5f, 0, 1)]
    [InlineData(10, -49.5f, "TeamPlayer", -7, -44, 0, 0)]
    [InlineData(10, -49.5f, "TeamEnemy", -28.13f, -47.83f, 0, 0)]
    [InlineData(10, 49.5f, "TeamPlayer", -28.13f, 47.37f, 0, 0)]
    [InlineData(10, 49.5f, "TeamEnemy", -7, 44, 0, 0)]
    [InlineData(-29.5f, 12, "TeamPlayer", -28, 12, 0, 0)]
    [InlineData(29.5f, -12, "TeamEnemy", 28, -12, 0, 0)]
    public void OutOfPlay_GoalGoalKickCornerAndThrowInAtEachEnd(float x, float z, string lastTouch, float ballX, float ballZ, int ownGoals, int enemyGoals)
    {
        KickOff();
        // An empty string leaves the last toucher as kick off set it; otherwise the first object
        // with that tag is set as the last to touch. Goals at z −49.5 and 49.5 count for own and
        // enemy sides and restart near (0.5, 0.5). Going out at x 10 past an end gives a goal kick
        // or a corner by who touched last: at −49.5 an own touch restarts at (−7, −44) and an
        // enemy touch at (−28.13, −47.83). Over a side line at x ±29.5 the ball comes back in at x
        // ±28.
        if (lastTouch != "") Ball.GetComponent<BallAttatchmentScript>().lastToTouch = GameObject.FindGameObjectsWithTag(lastTouch)[0];
        PlaceBall(x, z);
        Wait(1.04f);
        AssertNear(new Vector3(ballX, 0, ballZ), Flat(Ball.transform.position), 0.1f);
        Assert.Equal(new[] { ownGoals, enemyGoals }, new[] { Master.OwnGoal, Master.EnemyGoal });
        // The restart runs once: a ball moved on in play stays where it was moved.
        PlaceBall(25, 0);
        Wait(0.1f);
        AssertNear(new Vector3(25, 0, 0), Flat(Ball.transform.position));
        NoExceptions();
    }

    [Theory]
    [InlineData("TeamPlayer", "TeamEnemy")]
    [InlineData("TeamEnemy", "TeamPlayer")]
    public void ThrowIn_TheTeamThatDidNotPutTheBallOutTakesIt(string lastTouch, string taker)
    {
        KickOff();
        // After the ball goes over the side line at (29.5, −12), within 3.1 s a player of the
        // other side must stand within 0.1 of (29, −12) on the ground plane to take the throw.
        Ball.GetComponent<BallAttatchmentScript>().lastToTouch = GameObject.FindGameObjectsWithTag(lastTouch)[0];
        PlaceBall(29.5f, -12);
        Wait(3.1f);
        Assert.Contains(GameObject.FindGameObjectsWithTag(taker), p => (Flat(p.transform.position) - new Vector3(29, 0, -12)).magnitude < 0.1f);
    }

    [Theory]
    [InlineData(4, 3)]
    [InlineData(2, 3)]
    public void KickOff_EveryOwnPlayerHasASpotOfItsOwn(int defenders, int midfielders)
    {
        // For each saved line-up of defenders and midfielders, the nine own field players must
        // each get a different spot and a different number.
        Restart("{\"DefNumberIndex\":" + defenders + ",\"MidNumberIndex\":" + midfielders + "}");
        KickOff();
        Assert.Equal(9, Own.Length);
        Assert.Equal(Own.Length, Own.Select(p => p.transform.position).Distinct().Count());
        Assert.Equal(Own.Length, Own.Select(p => p.GetComponent<OwnTeamMovController>().numberPlayer).Distinct().Count());
    }

    [Fact]
    public void KickOff_AnEnemyLineUpOfTwoDefendersAndTwoMidfieldersStarts()
    {
        GoTo(7);
        StageControllerScript stage = Get<StageControllerScript>("StageController");
        // A 2-2 enemy line-up is set on the stage before the match starts. StartMatch runs on a
        // background thread that is joined with a five-second limit, so a spawn that never ends
        // fails the test instead of hanging it, and the thread being background means it cannot
        // keep the process running.
        stage.EnemyDefPlayers = 2;
        stage.EnemyMidPlayers = 2;
        Thread kickOff = new Thread(StartMatch) { IsBackground = true };
        kickOff.Start();
        Assert.True(kickOff.Join(5000));
        Assert.Equal(9, Enemies.Length);
    }

    [Fact]
    public void NoLogoBadge_TheLoadingScreenAndTheMatchShowTheShapesAlone()
    {
        GoTo(3);
        // Choosing the logo-less slot leaves the match with the faces HUD hidden and exactly two
        // badge shapes, placed at z 51 and −51.
        Run("wait 0.1", "send BadgeEditor ChangeStyles PreviousLogo");
        GoTo(7);
        GameObject faces = GameObject.Find("UIFaces");
        StartMatch();
        Assert.False(faces.activeSelf);
        Transform[] shapes = Object.FindObjectsOfType<Transform>().Where(t => t.name.Contains("Exterior") && t.name.EndsWith("(Clone)")).ToArray();
        Assert.Equal(new[] { 51f, -51f }, shapes.Select(t => t.position.z));
        NoExceptions();
    }

    [Theory]
    [InlineData(5, 7, "05:07")]
    [InlineData(5, 30, "05:30")]
    [InlineData(12, 7, "12:07")]
    public void Clock_PadsSingleDigitsWithAZero(int mins, int secs, string shown)
    {
        KickOff();
        // Minutes come from the master and seconds from the clock, and after one frame each is
        // shown as two digits, so 5 and 7 read as "05:07".
        Master.minsPlayed = mins;
        Get<timerScript>("Clock").secs = secs;
        Engine.Step();
        Assert.Equal(shown, Get<TextMesh>("Clock").text);
    }

    [Fact]
    public void Result_ADrawIsNoWin()
    {
        // A 1-1 draw counts as a loss: the lost text is shown, neither the winner text nor the
        // harder-match button appears, and no new enemy team is asked for.
        Master.OwnGoal = 1;
        Master.EnemyGoal = 1;
        Master.newEnemyTeam = false;
        GoTo(9);
        Wait(0.1f);
        Assert.NotNull(GameObject.Find("YouLost"));
        Assert.Null(GameObject.Find("Winner"));
        Assert.Null(GameObject.Find("btnHarder"));
        Assert.False(Master.newEnemyTeam);
    }

    [Fact]
    public void EnemyTeam_IsRolledWhenAskedAndKeptOtherwise()
    {
        Master.newEnemyTeam = true;
        GoTo(7);
        // The shirt is found before StartMatch; the rolled colour must be neither default nor
        // white and must be worn by the shirt, and the flag is cleared, so the next visit to the
        // match reuses the same colour.
        SpriteRenderer shirt = Get<SpriteRenderer>("EnemyShirt");
        StartMatch();
        Color rolled = Master.EnemyTeamColor;
        Assert.NotEqual(default(Color), rolled);
        Assert.NotEqual(Color.white, rolled);
        Assert.Equal(rolled, shirt.color);
        Assert.False(Master.newEnemyTeam);
        GoTo(7);
        shirt = Get<SpriteRenderer>("EnemyShirt");
        StartMatch();
        Assert.Equal(rolled, shirt.color);
    }

    [Fact]
    public void Opponent_ChasesAFreeBallNearby()
    {
        KickOff();
        enemyMovController chaser = Enemies[0].GetComponent<enemyMovController>();
        // A free ball 6 units ahead of the first enemy must be reached and attached within two
        // seconds.
        PlaceBall(chaser.transform.position.x, chaser.transform.position.z + 6);
        Assert.True(WaitUntil(() => chaser.isBallAttached, 2));
    }

    [Fact]
    public void Keeper_CatchesAFreeBallNearItsGoal()
    {
        KickOff();
        // A free ball at rest at (0, −44), near the goal at negative z, must be caught by the away
        // keeper within 1.5 s.
        PlaceBall(0, -44);
        EnemyGoalieScript keeper = Get<EnemyGoalieScript>("AwayKeeper(Clone)");
        Assert.True(WaitUntil(() => keeper.isBallAttached, 1.5f));
        NoExceptions();
    }

    [Fact]
    public void OwnPlayer_ShootsWhenNearTheEnemyGoal()
    {
        GoTo(7);
        TextMesh yell = Get<TextMesh>("commentsOther");
        StartMatch();
        GameObject shooter = Own.Last();
        // The last own player, with attack 30, is put at z −33 with the ball 0.7 further towards
        // the enemy goal; once it yells about going for goal the ball is released, and a moment
        // later it moves along negative z faster than 5.
        shooter.GetComponent<OwnTeamMovController>().Attack = 30;
        shooter.transform.position = new Vector3(0, 0.5f, -33);
        PlaceBall(0, -33.7f);
        Assert.True(WaitUntil(() => yell.text == "Im going for Goal!", 3));
        Assert.False(shooter.GetComponent<OwnTeamMovController>().isBallAttached);
        Wait(0.04f);
        Assert.True(Ball.GetComponent<Rigidbody>().velocity.z < -5);
    }

    [Fact]
    public void AskingForThePass_TheMateWithTheBallPassesToThePlayer()
    {
        KickOff();
        GameObject mate = Own[0], rig = GameObject.Find("CardboardMain");
        PlaceBall(mate.transform.position.x, mate.transform.position.z - 0.7f);
        Wait(0.1f);
        Assert.True(mate.GetComponent<OwnTeamMovController>().isBallAttached);
        // Asking for the pass sets Pass2Player on every own player, and the mate holding the ball
        // lets it go with a velocity that has a positive part towards the rig on the ground plane.
        Run("button btnAsk down", "wait 0.04");
        Assert.All(Own, p => Assert.True(p.GetComponent<OwnTeamMovController>().Pass2Player));
        Assert.False(mate.GetComponent<OwnTeamMovController>().isBallAttached);
        Vector3 towardsPlayer = Flat(rig.transform.position - Ball.transform.position);
        Assert.True(Vector3.Dot(Ball.GetComponent<Rigidbody>().velocity, towardsPlayer) > 0);
    }

    [Fact]
    public void Running_SpendsStaminaThatComesBack()
    {
        KickOff();
        GameObject rig = GameObject.Find("CardboardMain");
        VrHeadMove player = rig.GetComponent<VrHeadMove>();
        // Running for two seconds while looking along yaw 180 moves the rig past z 0 and spends
        // stamina; 4.5 s after letting go, some of it must have come back.
        Run("look 180 0", "button btnRun down", "wait 2");
        Assert.True(rig.transform.position.z < 0);
        int spent = player.percentageRun;
        Assert.True(spent < 100);
        Run("button btnRun up", "wait 4.5");
        Assert.True(player.percentageRun > spent);
    }

    [Fact]
    public void VrMode_MovesByTheAxes()
    {
        Run("send GameController setVrEnabled true");
        KickOff();
        GameObject rig = GameObject.Find("CardboardMain");
        // The rig starts near z 6, so holding the Vertical axis for one second while looking along
        // yaw 180 must carry it below z 3 in VR mode too.
        Run("look 180 0", "axis Vertical 1", "wait 1");
        Assert.True(rig.transform.position.z < 3);
        NoExceptions();
    }
}
