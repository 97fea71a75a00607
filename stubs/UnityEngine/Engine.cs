// A plain stand-in for the Unity engine, which is not rebuilt here: the frame loop that the host
// drives, and the engine's static services.
namespace UnityEngine
{
    public static class Engine
    {
        // The host's scene builders, by build index.
        public static Action[] Scenes;
        // Set by Application.Quit: the host ends the run.
        public static bool QuitRequested;
        internal static readonly List<GameObject> objects = new();
        internal static readonly HashSet<GameObject> destroyed = new();
        internal static int? sceneToLoad;

        // The current scene's objects go and the host's builder for build index n makes the new ones.
        public static void Load(int n)
        {
            objects.Clear();
            destroyed.Clear();
            sceneToLoad = null;
            Scenes[n]();
        }

        // Takes a prefab out of the scene: Instantiate copies it, the frame loop does not run it.
        public static GameObject Asset(GameObject prefab)
        {
            objects.Remove(prefab);
            return prefab;
        }

        // One frame: Start for new scripts, bodies moved, Update, then InvokeRepeating; at the end,
        // destroyed objects leave and a requested scene loads.
        public static void Frame(float seconds = 1f / 60)
        {
            Time.deltaTime = seconds * Time.timeScale;
            var live = objects.Where(o => o.activeInHierarchy).ToList();
            var scripts = live.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var script in scripts)
            {
                if (!script.started && script.gameObject.activeInHierarchy)
                {
                    script.started = true;
                    script.Call("Start", null);
                }
            }
            foreach (var o in live)
            {
                if (o.GetComponent<Rigidbody2D>() is { } body)
                    o.transform.position += body.velocity * Time.deltaTime;
            }
            foreach (var script in scripts)
            {
                if (script.started && script.gameObject.activeInHierarchy)
                    script.Call("Update", null);
            }
            foreach (var script in scripts)
                script.RunInvokes();
            foreach (var o in destroyed)
            {
                objects.Remove(o);
                o.transform.SetParent(null);
            }
            destroyed.Clear();
            Input.buttons.Clear();
            if (sceneToLoad is int n)
                Load(n);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        // The frame's time times timeScale.
        public static float deltaTime { get; internal set; }
    }

    public static class Input
    {
        internal static readonly HashSet<string> buttons = new();
        static readonly Dictionary<string, float> axes = new();

        // The host presses a button: GetButtonDown is true in the next frame only.
        public static void PressButton(string buttonName) => buttons.Add(buttonName);
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        public static bool GetButtonDown(string buttonName) => buttons.Contains(buttonName);
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    }

    // Kept for the run only.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new();
        public static int GetInt(string key) => ints.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Random
    {
        static System.Random random = new();
        public static void InitState(int seed) => random = new System.Random(seed);
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
        // Both ends are included.
        public static float Range(float minInclusive, float maxInclusive) =>
            minInclusive + (maxInclusive - minInclusive) * (random.Next() / (float)(int.MaxValue - 1));
    }

    public static class Application
    {
        // A folder beside the running program.
        public static string dataPath => Path.Combine(AppContext.BaseDirectory, "Data");
        public static void Quit() => Engine.QuitRequested = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Takes effect at the end of the frame.
        public static void LoadScene(int sceneBuildIndex) => Engine.sceneToLoad = sceneBuildIndex;
    }
}
