/*
 * Stand-in for the engine's player loop: the world of objects, the scene table that the start fills
 * (build index -> code that makes the scene's objects), script messages by exact name, Invoke,
 * Destroy at the end of the frame, scene loads, and one frame step (0.02 s: one FixedUpdate, one
 * physics step, one Update). An exception thrown by a script is printed as one line starting with
 * "Exception" and the frame goes on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;

        // Where Debug.Log, sounds, scene changes and script exceptions are printed.
        public static TextWriter Out = Console.Out;

        public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();

        internal static readonly List<GameObject> world = new List<GameObject>();
        internal static bool buildingAsset;
        internal static int activeScene;
        internal static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
        internal static int sceneToLoad = -1;

        private static readonly List<GameObject> toDestroy = new List<GameObject>();
        private static readonly List<Invocation> invocations = new List<Invocation>();
        private static List<MonoBehaviour> waitingToWake;
        private static long frame, invokeCount;
        private static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

        private class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float due;
            public long order;
        }

        // Drops every object without messages and starts time, input and randomness afresh.
        public static void Reset(int seed = 0)
        {
            foreach (GameObject go in world) go.destroyed = true;
            world.Clear();
            toDestroy.Clear();
            invocations.Clear();
            loading.Clear();
            sceneToLoad = -1;
            frame = 0;
            Time.Set(0);
            Input.Clear();
            Physics.contacts.Clear();
            Random.generator = new System.Random(seed);
        }

        public static void LoadFirstScene(int index) { SwitchScene(index); }

        // Builds an object that is not in the world: a prefab, found by nothing and run only as clones.
        public static GameObject MakePrefab(Func<GameObject> build)
        {
            buildingAsset = true;
            try { return build(); }
            finally { buildingAsset = false; }
        }

        /// <summary>
        /// Each Step runs FixedUpdate exactly once and Update once, whereas Unity runs FixedUpdate
        /// zero or several times per frame as elapsed time demands.
        /// </summary>
        public static void Step()
        {
            frame++;
            Time.Set(frame * (double)FrameTime);
            RunStarts();
            foreach (MonoBehaviour b in Running()) Send(b, "FixedUpdate");
            Physics.Simulate(FrameTime);
            RunStarts();
            foreach (MonoBehaviour b in Running()) Send(b, "Update");
            RunInvocations();
            Input.EndFrame();
            EndOfFrame();
        }

        // The engine quits: every running script gets OnDisable.
        public static void Quit()
        {
            // On quitting, Unity also sends OnApplicationQuit before OnDisable and OnDestroy after
            // it; this stub sends only OnDisable.
            foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>())
                if (b.awoken && b.enabled) Send(b, "OnDisable");
        }

        internal static IEnumerable<GameObject> ActiveObjects()
        {
            return world.Where(go => go.activeInHierarchy);
        }

        private static List<MonoBehaviour> Running()
        {
            return Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.started && b.enabled).ToList();
        }

        private static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>())
                {
                    if (b.awoken && !b.started && b.enabled && !b.IsGone && b.gameObject.activeInHierarchy)
                    {
                        b.started = true;
                        any = true;
                        Send(b, "Start");
                    }
                }
            }
        }

        // Awake then OnEnable, at once, or when the scene or clone being built is complete.
        internal static void Wake(MonoBehaviour b)
        {
            if (waitingToWake != null) { waitingToWake.Add(b); return; }
            if (b.awoken || b.IsGone || !b.gameObject.activeInHierarchy) return;
            b.awoken = true;
            Send(b, "Awake");
            if (b.enabled) Send(b, "OnEnable");
        }

        private static void BuildThenWake(Action build)
        {
            List<MonoBehaviour> outer = waitingToWake;
            List<MonoBehaviour> built = new List<MonoBehaviour>();
            waitingToWake = built;
            try { build(); }
            finally
            {
                waitingToWake = outer;
                foreach (MonoBehaviour b in built) Wake(b);
            }
        }

        // Calls the script's method of that name, public or private, with the argument if it takes
        // one. Returns whether the script has such a method.
        internal static bool Send(MonoBehaviour b, string name, object argument = null, bool convert = false)
        {
            MethodInfo[] found = Methods(b.GetType(), name);
            if (found.Length == 0) return false;
            MethodInfo method = found.FirstOrDefault(m => m.GetParameters().Length == (argument == null ? 0 : 1)) ?? found[0];
            ParameterInfo[] parameters = method.GetParameters();
            object[] args = new object[parameters.Length];
            if (parameters.Length == 1 && argument != null)
                args[0] = convert && !parameters[0].ParameterType.IsInstanceOfType(argument)
                    ? Convert.ChangeType(argument, parameters[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture)
                    : argument;
            try { method.Invoke(b, args); }
            catch (TargetInvocationException e) { Report(b, name, e.InnerException); }
            catch (Exception e) { Report(b, name, e); }
            return true;
        }

        private static void Report(MonoBehaviour b, string name, Exception e)
        {
            string message = (e.Message ?? "").Replace('\n', ' ').Replace('\r', ' ');
            Out.WriteLine("Exception in " + b.GetType().Name + "." + name + ": " + e.GetType().Name + ": " + message);
        }

        private static MethodInfo[] Methods(Type type, string name)
        {
            MethodInfo[] found;
            if (!methods.TryGetValue((type, name), out found))
            {
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1));
                found = list.ToArray();
                methods[(type, name)] = found;
            }
            return found;
        }

        internal static void Schedule(MonoBehaviour target, string method, float delay)
        {
            invocations.Add(new Invocation { target = target, method = method, due = Time.time + delay, order = invokeCount++ });
        }

        private static void RunInvocations()
        {
            long scheduledBefore = invokeCount;
            while (true)
            {
                Invocation next = invocations.Where(i => i.order < scheduledBefore && i.due <= Time.time + 1e-4f)
                    .OrderBy(i => i.due).ThenBy(i => i.order).FirstOrDefault();
                if (next == null) return;
                invocations.Remove(next);
                if (next.target == null) continue;
                if (!Send(next.target, next.method)) Debug.Log("Trying to Invoke method: " + next.target.GetType().Name + "." + next.method + " couldn't be called.");
            }
        }

        internal static void DestroyAtEndOfFrame(GameObject go)
        {
            if (!toDestroy.Contains(go)) toDestroy.Add(go);
        }

        private static void DestroyNow(GameObject go)
        {
            if (go.destroyed) return;
            List<GameObject> tree = go.Tree().ToList();
            foreach (MonoBehaviour b in go.Behaviours())
            {
                if (b.awoken && b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnDisable");
                if (b.awoken) Send(b, "OnDestroy");
            }
            foreach (GameObject part in tree)
            {
                part.destroyed = true;
                world.Remove(part);
            }
            go.transform.SetParentKeepingLocal(null);
            invocations.RemoveAll(i => i.target.IsGone);
        }

        private static void EndOfFrame()
        {
            List<GameObject> list = toDestroy.ToList();
            toDestroy.Clear();
            foreach (GameObject go in list) DestroyNow(go);
            foreach (AsyncOperation operation in loading.ToList())
            {
                operation.progress = Math.Min(1f, operation.progress + 0.25f);
                if (operation.progress >= 1f)
                {
                    operation.isDone = true;
                    loading.Remove(operation);
                    sceneToLoad = operation.sceneIndex;
                }
            }
            if (sceneToLoad >= 0)
            {
                int index = sceneToLoad;
                sceneToLoad = -1;
                SwitchScene(index);
            }
        }

        // Every object not kept by DontDestroyOnLoad is destroyed, then the scene is built.
        private static void SwitchScene(int index)
        {
            foreach (GameObject go in world.Where(o => ReferenceEquals(o.transform.parent, null) && !o.keptOnLoad).ToList())
                DestroyNow(go);
            activeScene = index;
            BuildThenWake(Scenes[index]);
            Out.WriteLine("scene " + index);
        }

        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            Dictionary<object, object> copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = null;
            BuildThenWake(() =>
            {
                copy = CloneTree(original, null, copies);
                foreach (KeyValuePair<object, object> pair in copies.ToList())
                    if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, copies);
                copy.name = original.name + "(Clone)";
                copy.transform.position = position;
                copy.transform.rotation = rotation;
            });
            return copy;
        }

        private static GameObject CloneTree(GameObject original, Transform parent, Dictionary<object, object> copies)
        {
            GameObject copy = new GameObject(original.name);
            copy.tag = original.tag;
            copy.active = original.active;
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            copy.transform.SetParentKeepingLocal(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                Component made = (Component)Activator.CreateInstance(component.GetType());
                copies[component] = made;
                if (component is Behaviour) ((Behaviour)made).enabledFlag = ((Behaviour)component).enabledFlag;
                copy.Attach(made);
            }
            foreach (Transform child in original.transform.children)
                CloneTree(child.gameObject, copy.transform, copies);
            return copy;
        }

        // Public fields are copied; references to parts of the original point to their copies. What a
        // read-only field holds (the Animator's parameters) stays the copy's own.
        private static void CopyFields(Component from, Component to, Dictionary<object, object> copies)
        {
            // Only public fields are copied, while Unity's Instantiate also copies private
            // [SerializeField] fields; lists and arrays here end up shared by original and clone,
            // where Unity gives the clone its own copies.
            foreach (FieldInfo field in from.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (field.IsInitOnly) continue;
                object value = field.GetValue(from);
                object copied;
                if (value != null && copies.TryGetValue(value, out copied)) value = copied;
                field.SetValue(to, value);
            }
        }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float fixedTime { get; private set; }
        /// <summary>
        /// Always 0.02 here; in Unity, deltaTime outside FixedUpdate is the measured length of the
        /// last frame.
        /// </summary>
        public static float deltaTime { get { return Engine.FrameTime; } }
        /// <summary>
        /// timeScale is stored but never read, so time advances 0.02 s per step whatever its value;
        /// in Unity it scales time.
        /// </summary>
        public static float timeScale { get; set; } = 1;

        internal static void Set(double seconds)
        {
            time = (float)seconds;
            fixedTime = (float)seconds;
        }
    }

    /// <summary>
    /// Only the four arrow keys exist here, while Unity's KeyCode has many more.
    /// </summary>
    public enum KeyCode { LeftArrow, RightArrow, UpArrow, DownArrow }

    // Buttons, keys and axes, set by the start; CrossPlatformInputManager reads the same table.
    public static class Input
    {
        private static readonly HashSet<string> held = new HashSet<string>(), released = new HashSet<string>();
        private static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>
        /// A button that was never pressed gives false here, whereas Unity throws an
        /// ArgumentException for a button name missing from its input settings.
        /// </summary>
        public static bool GetButton(string buttonName) { return held.Contains(buttonName); }

        public static bool GetButtonUp(string buttonName) { return released.Contains(buttonName); }

        public static bool GetKey(KeyCode key) { return keys.Contains(key); }

        // Where no value is set, the arrow keys feed the two movement axes, as the engine's default
        // input settings do.
        public static float GetAxis(string axisName)
        {
            float value;
            if (axes.TryGetValue(axisName, out value)) return value;
            // The arrow keys give -1, 0 or 1 at once here, whereas Unity's GetAxis eases keyboard
            // input toward that value over a few frames.
            if (axisName == "Horizontal") return (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0);
            if (axisName == "Vertical") return (GetKey(KeyCode.UpArrow) ? 1 : 0) - (GetKey(KeyCode.DownArrow) ? 1 : 0);
            // An unknown axis gives 0 here, whereas Unity throws an ArgumentException for an axis
            // that is not in its input settings.
            return 0;
        }

        public static void SetButton(string buttonName, bool down)
        {
            if (down) held.Add(buttonName);
            else if (held.Remove(buttonName)) released.Add(buttonName);
        }

        public static void SetKey(KeyCode key, bool down)
        {
            if (down) keys.Add(key);
            else keys.Remove(key);
        }

        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        internal static void EndFrame() { released.Clear(); }

        internal static void Clear()
        {
            held.Clear();
            released.Clear();
            keys.Clear();
            axes.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Out.WriteLine(message); }

        /// <summary>
        /// These draw nothing here, whereas Unity draws such lines in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir) { }

        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class Application
    {
        /// <summary>
        /// This is a settable field here, set by the start, whereas in Unity it is a read-only
        /// property.
        /// </summary>
        public static string persistentDataPath = "";

        public static void LoadLevel(int index) { SceneManagement.SceneManager.LoadScene(index); }
    }

    public class AsyncOperation
    {
        internal int sceneIndex;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    // Public fields to and from JSON, handed on to System.Text.Json.
    public static class JsonUtility
    {
        private static readonly System.Text.Json.JsonSerializerOptions options = new System.Text.Json.JsonSerializerOptions { IncludeFields = true };

        /// <summary>
        /// System.Text.Json also writes and reads public properties, which Unity's JsonUtility
        /// leaves out.
        /// </summary>
        public static string ToJson(object obj) { return System.Text.Json.JsonSerializer.Serialize(obj, obj.GetType(), options); }

        public static T FromJson<T>(string json)
        {
            try { return System.Text.Json.JsonSerializer.Deserialize<T>(json, options); }
            catch (System.Text.Json.JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message, e); }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { buildIndex = Engine.activeScene }; }

        // Takes effect at the end of the frame.
        public static void LoadScene(int sceneBuildIndex) { Engine.sceneToLoad = sceneBuildIndex; }

        // Progress rises over a few frames, then the same switch as LoadScene.
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            AsyncOperation operation = new AsyncOperation { sceneIndex = sceneBuildIndex };
            Engine.loading.Add(operation);
            return operation;
        }
    }
}
