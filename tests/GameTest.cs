/*
 * Each test starts a fresh game through the start (example/) in a save folder of its own, with the
 * game's output captured. Tests share the engine stand-in's world, so they run one at a time.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    private readonly StringWriter output = new StringWriter();
    protected readonly string saveFolder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Engine.Out = output;
        Begin();
    }

    public void Dispose()
    {
        Engine.Reset();
        Engine.Out = Console.Out;
        Directory.Delete(saveFolder, true);
    }

    // Quits the game and starts it again from scene 0 with the same save folder, holding the given
    // text as the save file, if any.
    protected void Restart(string saveFile = null)
    {
        Engine.Quit();
        if (saveFile != null) File.WriteAllText(Path.Combine(saveFolder, "playerInfo.dat"), saveFile);
        Begin();
    }

    private void Begin()
    {
        Engine.Reset();
        CardboardHead.deviceOrientation = Quaternion.identity;
        Program.Start(saveFolder);
    }

    protected static gameControllerScript Master { get { return gameControllerScript.theMaster; } }

    protected string Output { get { return output.ToString(); } }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands) Program.Run(command);
    }

    protected static void Wait(float seconds) { Run(FormattableString.Invariant($"wait {seconds}")); }

    // Runs frames until the condition holds, for at most that long; tells whether it came to hold.
    protected static bool WaitUntil(Func<bool> condition, float seconds)
    {
        for (float t = 0; t < seconds && !condition(); t += Engine.FrameTime) Engine.Step();
        return condition();
    }

    protected static int ActiveScene { get { return SceneManager.GetActiveScene().buildIndex; } }

    // Asks for the scene from the current one and runs frames until it has loaded; its objects have
    // woken but not started.
    protected static void GoTo(int scene)
    {
        Run("send GameController goToScene " + scene);
        Engine.Step();
        for (int i = 0; i < 20 && SceneManager.GetActiveScene().buildIndex != scene; i++) Engine.Step();
        Assert.Equal(scene, SceneManager.GetActiveScene().buildIndex);
    }

    protected static T Get<T>(string objectName) { return GameObject.Find(objectName).GetComponent<T>(); }

    protected static bool[] Shown(string tag)
    {
        return GameObject.FindGameObjectsWithTag(tag).Select(go => go.GetComponent<Renderer>().enabled).ToArray();
    }

    protected int Saved(string field)
    {
        string json = File.ReadAllText(Path.Combine(saveFolder, "playerInfo.dat"));
        return JsonDocument.Parse(json).RootElement.GetProperty(field).GetInt32();
    }

    protected void NoExceptions() { Assert.True(!Output.Contains("Exception"), Output); }

    protected static GameObject Ball { get { return GameObject.FindGameObjectWithTag("Ball"); } }

    protected static GameObject[] Own { get { return GameObject.FindGameObjectsWithTag("TeamPlayer"); } }

    protected static GameObject[] Enemies { get { return GameObject.FindGameObjectsWithTag("TeamEnemy"); } }

    // Scene 7 after its first two frames: teams, keepers and ball spawned, the faces HUD set up and
    // hidden; the ball is still free.
    protected static void KickOff()
    {
        GoTo(7);
        StartMatch();
    }

    protected static void StartMatch()
    {
        Engine.Step();
        Engine.Step();
    }

    // Puts the ball, at rest, where it is asked.
    protected static void PlaceBall(float x, float z)
    {
        Ball.transform.position = new Vector3(x, 0.45f, z);
        Ball.GetComponent<Rigidbody>().velocity = Vector3.zero;
    }

    protected static Vector3 Flat(Vector3 v) { return new Vector3(v.x, 0, v.z); }

    protected static void AssertNear(Vector3 expected, Vector3 actual, float tolerance = 0.05f)
    {
        Assert.True((expected - actual).magnitude <= tolerance, "expected " + expected + " but was " + actual);
    }
}
