// Stand-in for the Unity engine, its UI and scene manager: the members the scripts call, and PlayerLoop,
// the host's call that runs frames. It renders and plays nothing; a scene load records its index.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class GameObject : Object
    {
        public bool activeSelf { get; private set; } = true;
        List<Component> components = new();

        public GameObject(string name) => this.name = name;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.name = name;
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                PlayerLoop.behaviours.Add(behaviour);
                if (activeSelf) behaviour.Enable();
            }
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            activeSelf = value;
            // Deactivation drops the object's coroutines but calls no OnDisable, unlike Unity,
            // which calls it on each enabled script.
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
            {
                if (value) behaviour.Enable();
                else PlayerLoop.routines.RemoveAll(routine => routine.owner == behaviour);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here: changing it calls no OnEnable or OnDisable, unlike Unity's enabled
        /// property; it only decides whether later frames start and update the script.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        bool awake;
        internal bool started;

        internal void Enable()
        {
            if (!awake) Call("Awake");
            awake = true;
            if (enabled) Call("OnEnable");
        }

        // Lifecycle methods are private, so they are found by name, as Unity does.
        internal void Call(string method) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);

        public void StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = this, steps = routine };
            PlayerLoop.routines.Add(coroutine);
            coroutine.Resume();
        }

        public void Invoke(string methodName, float time) =>
            PlayerLoop.invokes.Add((this, methodName, PlayerLoop.time + time));

        public static void print(object message) => Console.WriteLine(message);
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator steps;
        double until;

        /// <summary>
        /// Any other yield, such as a nested enumerator, resumes on the next frame, unlike Unity,
        /// which runs a yielded enumerator to its end first.
        /// </summary>
        internal bool ready => PlayerLoop.time >= until && !(steps.Current is AsyncOperation { isDone: false });

        internal void Resume()
        {
            if (!steps.MoveNext()) PlayerLoop.routines.Remove(this);
            else until = PlayerLoop.time + ((steps.Current as WaitForSeconds)?.seconds ?? 0);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AsyncOperation
    {
        public float progress;
        public bool isDone;
        internal int sceneBuildIndex;

        // Rises a tenth a frame to 0.9, then finishes and loads the scene on the next frame.
        internal void Advance()
        {
            if (progress < 0.9f)
            {
                progress = Math.Min(0.9f, progress + 0.1f);
                return;
            }
            progress = 1;
            isDone = true;
            PlayerLoop.loading.Remove(this);
            SceneManager.LoadScene(sceneBuildIndex);
        }
    }

    public class Sprite : Object { }

    public struct Vector3 { }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    public enum RuntimePlatform { Android }

    public enum KeyCode { Escape }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;
        /// <summary>
        /// Settable and relative here, unlike Unity, where the platform fixes it and scripts can
        /// only read it.
        /// </summary>
        public static string persistentDataPath = "save";
        public static bool hasQuit;

        [Obsolete("Use SceneManager.LoadScene")]
        public static void LoadLevel(int index) => SceneManager.LoadScene(index);

        [Obsolete("Use SceneManager.LoadSceneAsync")]
        public static AsyncOperation LoadLevelAsync(int index)
        {
            var operation = new AsyncOperation { sceneBuildIndex = index };
            PlayerLoop.loading.Add(operation);
            return operation;
        }

        public static void Quit()
        {
            // Only sets the flag and prints, where Unity closes the player.
            hasQuit = true;
            Console.WriteLine("application quit");
        }
    }

    public static class Input
    {
        public static KeyCode? held;

        public static bool GetKey(KeyCode key) => held == key;
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> values = new();

        /// <summary>
        /// Values live only in memory for this process, unlike Unity, which keeps them on the
        /// device between runs.
        /// </summary>
        public static void SetInt(string key, int value) => values[key] = value;
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.WriteLine("error: " + message);
    }

    public static class JsonUtility
    {
        static JsonSerializerOptions options = new() { IncludeFields = true };

        /// <summary>
        /// System.Text.Json here also writes public properties, which Unity's JsonUtility skips.
        /// </summary>
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    // A device: it only reports the sound it plays.
    public class AudioSource : Behaviour
    {
        public void Play() => Console.WriteLine("sound: " + name);
    }

    // Host side: runs the frames of Unity's player loop, each a fixed step of game time.
    public static class PlayerLoop
    {
        public const float step = 0.02f;
        internal static List<MonoBehaviour> behaviours = new();
        internal static List<Coroutine> routines = new();
        internal static List<(MonoBehaviour owner, string method, double due)> invokes = new();
        internal static List<AsyncOperation> loading = new();
        internal static double time;

        public static void Run(float seconds)
        {
            for (var frame = 0; frame < Math.Round(seconds / step); frame++) Frame();
        }

        public static void Frame()
        {
            time += step * Time.timeScale;
            foreach (var operation in loading.ToArray()) operation.Advance();
            var active = behaviours.Where(behaviour => behaviour.enabled && behaviour.gameObject.activeSelf).ToArray();
            foreach (var behaviour in active.Where(behaviour => !behaviour.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (var behaviour in active) behaviour.Call("Update");
            foreach (var routine in routines.ToArray())
                if (routines.Contains(routine) && routine.ready) routine.Resume();
            foreach (var call in invokes.ToArray())
            {
                if (call.due > time) continue;
                invokes.Remove(call);
                call.owner.Call(call.method);
            }
        }

        // A new scene: the last one's objects and calls are gone.
        public static void Reset()
        {
            behaviours.Clear();
            routines.Clear();
            invokes.Clear();
            loading.Clear();
            time = 0;
            Time.timeScale = 1;
            Application.hasQuit = false;
            SceneManager.active = default;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Text : Behaviour
    {
        public string text;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        internal static Scene active;

        public static void LoadScene(int sceneBuildIndex)
        {
            active.buildIndex = sceneBuildIndex;
            Console.WriteLine("scene " + sceneBuildIndex + " loaded");
        }

        public static Scene GetActiveScene() => active;
    }
}
