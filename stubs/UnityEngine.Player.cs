// Stand-in for the UnityEngine engine, part 2: the frame loop that the host drives, scene loading,
// and the engine's static services (time, input, screen, saved preferences, resources, logs).
// Nothing is rendered: GUI drawing is dropped and the host's "show" lists the GUI objects instead.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The frame loop. Each frame: Start on new scripts, FixedUpdate per 0.02 s of game time, Update,
    /// coroutines, OnGUI, due destroys, then a requested scene load. Messages are found on each script
    /// by name, as Unity does.
    /// </summary>
    public static class Player
    {
        private const float FixedStep = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<Tuple<Type, string>, MethodInfo> messages = new Dictionary<Tuple<Type, string>, MethodInfo>();
        private static float fixedTime;
        private static int frame;

        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float since;
            public int frame;
        }

        /// <summary>
        /// Host hook: the live objects, in the order they came alive.
        /// </summary>
        public static IEnumerable<GameObject> LiveObjects { get { return objects.ToArray(); } }

        /// <summary>
        /// Host hook: destroys every live object and starts the clock again.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject obj in objects.ToArray()) obj.Kill();
            routines.Clear();
            doomed.Clear();
            Input.keysDown.Clear();
            Application.pendingLevel = null;
            Time.time = 0;
            Time.timeScale = 1;
            fixedTime = 0;
        }

        /// <summary>
        /// Host hook: runs one frame of the given real length; the input, if any, is raised after the
        /// frame's Start calls, as an input library's own Update raises it.
        /// </summary>
        public static void Frame(float seconds, Action input = null)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Each("Start");
            if (input != null) input();
            for (fixedTime += Time.deltaTime; fixedTime >= FixedStep; fixedTime -= FixedStep) Each("FixedUpdate");
            Each("Update");
            foreach (Routine routine in routines.ToArray())
            {
                WaitForSeconds wait = routine.body.Current as WaitForSeconds;
                if (!routine.owner) routines.Remove(routine);
                else if (routine.frame < frame && (wait == null || Time.time - routine.since >= wait.seconds)) Resume(routine);
            }
            Each("OnGUI");
            foreach (KeyValuePair<Object, float> entry in doomed.ToArray())
            {
                if (entry.Value > Time.time) continue;
                doomed.Remove(entry);
                entry.Key.Kill();
            }
            Input.keysDown.Clear();
            if (Application.pendingLevel != null) Load(Application.pendingLevel);
        }

        private static void Load(string level)
        {
            Application.pendingLevel = null;
            foreach (GameObject obj in objects.ToArray()) if (obj.transform.parent == null) obj.Kill();
            routines.Clear();
            doomed.Clear();
            Console.WriteLine("scene: " + level);
            Activate(Application.sceneBuilder(level));
            Each("OnLevelWasLoaded");
        }

        /// <summary>
        /// Makes the hierarchies live, then runs Awake and OnEnable on them.
        /// </summary>
        internal static void Activate(IEnumerable<GameObject> roots)
        {
            List<GameObject> woken = new List<GameObject>();
            foreach (GameObject root in roots) Collect(root, woken);
            foreach (GameObject obj in woken)
            {
                obj.live = true;
                objects.Add(obj);
            }
            foreach (GameObject obj in woken)
                foreach (Component component in obj.components.ToArray()) Wake(component);
        }

        private static void Collect(GameObject obj, List<GameObject> into)
        {
            into.Add(obj);
            foreach (Transform child in obj.transform.children) Collect(child.gameObject, into);
        }

        internal static void Wake(Component component)
        {
            Call(component, "Awake");
            Behaviour behaviour = component as Behaviour;
            if (behaviour != null && behaviour.enabled) Call(component, "OnEnable");
        }

        private static void Each(string message)
        {
            foreach (MonoBehaviour script in objects.ToArray().SelectMany(o => o.components.ToArray()).OfType<MonoBehaviour>())
            {
                if (!script.enabled || script.destroyed) continue;
                if (message == "Start")
                {
                    if (script.started) continue;
                    script.started = true;
                }
                else if (!script.started && message != "OnLevelWasLoaded") continue;
                Call(script, message);
            }
        }

        /// <summary>
        /// Calls the message if the script has it. As in Unity, an exception is logged and the loop
        /// goes on.
        /// </summary>
        internal static void Call(Component target, string message)
        {
            Tuple<Type, string> key = Tuple.Create(target.GetType(), message);
            MethodInfo method;
            if (!messages.TryGetValue(key, out method))
            {
                method = key.Item1.GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
                messages[key] = method;
            }
            if (method == null) return;
            try
            {
                method.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        internal static void DestroyLater(Object obj, float delay)
        {
            doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        /// <summary>
        /// Runs the routine to its first yield now; WaitForSeconds counts game time, any other yield
        /// waits one frame.
        /// </summary>
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Resume(new Routine { owner = owner, body = body });
        }

        private static void Resume(Routine routine)
        {
            routines.Remove(routine);
            if (!routine.body.MoveNext()) return;
            routine.since = Time.time;
            routine.frame = frame;
            routines.Add(routine);
        }
    }

    public static class Application
    {
        internal static string pendingLevel;

        /// <summary>
        /// Host hook: builds the named scene and returns its root objects.
        /// </summary>
        public static Func<string, IEnumerable<GameObject>> sceneBuilder;

        /// <summary>
        /// A local network by default; a test may make it unreachable.
        /// </summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>
        /// The load happens at the end of the frame: the old scene is destroyed, the new one built,
        /// and OnLevelWasLoaded sent.
        /// </summary>
        public static void LoadLevel(string name)
        {
            pendingLevel = name;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }

        public static float time { get; internal set; }

        public static float timeScale { get; set; } = 1;
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        /// <summary>
        /// Host hook: the key is down during the next frame.
        /// </summary>
        public static void PressKey(KeyCode key)
        {
            keysDown.Add(key);
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1024;

        public static int height { get; private set; } = 768;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class GUI
    {
        public static Color color { get; set; } = Color.white;

        /// <summary>
        /// Nothing is rendered here.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image)
        {
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("error: " + message);
        }
    }

    /// <summary>
    /// Loads Resources/NAME.xml from the program's folder as a TextAsset.
    /// </summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".xml");
            return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
        }
    }

    /// <summary>
    /// Integer preferences kept in memory; Save writes them to the file that Open named, and Open
    /// reads them back.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        private static string file;

        /// <summary>
        /// Host hook: uses this file, reading what it holds.
        /// </summary>
        public static void Open(string path)
        {
            file = path;
            values.Clear();
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] pair = line.Split('\t');
                values[pair[0]] = int.Parse(pair[1], CultureInfo.InvariantCulture);
            }
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllLines(file, values.Select(pair => pair.Key + "\t" + pair.Value.ToString(CultureInfo.InvariantCulture)));
        }
    }
}
