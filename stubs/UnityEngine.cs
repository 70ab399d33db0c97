// Stand-in for the Unity engine, which can't run here: only the engine members this game's scripts
// call, each doing its plain work, and Host, which plays the engine's part of running a scene's frames.
// It prints what a player would see change.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static Object FindObjectOfType(Type type)
        {
            return FindObjectsOfType(type).FirstOrDefault();
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            Component[] found = Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
            Object[] result = (Object[])Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return result;
        }

        public static implicit operator bool(Object obj)
        {
            // Only a null check; Unity's version also gives false for an object that has been
            // destroyed.
            return !ReferenceEquals(obj, null);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awake, started;

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public void SendMessage(string method_name, object value = null)
        {
            gameObject.SendMessage(method_name, value);
        }

        public void SendMessage(string method_name, SendMessageOptions options)
        {
            gameObject.send(method_name, null, options);
        }

        // Calls the method of that name, if this component has one; a method that yields runs as a coroutine.
        internal bool call(string method_name, object value)
        {
            MethodInfo method = GetType().GetMethod(method_name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (method == null)
            {
                return false;
            }
            object[] args = method.GetParameters().Length == 0 ? null : new object[] { value };
            if (method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null) is IEnumerator routine)
            {
                ((MonoBehaviour)this).StartCoroutine(routine);
            }
            return true;
        }
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Host.routine started = new Host.routine { steps = routine, frame = -1 };
            Host.routines.Add(started);
            Host.step(started);
        }

        public void Invoke(string method_name, float time)
        {
            Host.invokes.Add((this, method_name, Time.time + time));
        }

        public static void print(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform = new Transform();
        internal List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            Host.objects.Add(this);
        }

        /// <summary>
        /// No parents exist in this stub, so this is the object's own flag; in Unity it is also
        /// false under an inactive parent.
        /// </summary>
        public bool activeInHierarchy { get { return active; } }

        /// <summary>
        /// Unlike Unity, hiding calls no OnDisable on the components; showing wakes them as Unity
        /// does, with Awake only the first time.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            active = value;
            Console.WriteLine((value ? "shown: " : "hidden: ") + name);
            if (value)
            {
                foreach (Component component in components.ToArray())
                {
                    Host.wake(component);
                }
            }
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            // Unity runs Awake and OnEnable inside AddComponent on an active object; here they
            // wait for the next Host.frame or SetActive(true).
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public void SendMessage(string method_name, object value = null)
        {
            send(method_name, value, SendMessageOptions.RequireReceiver);
        }

        // As in Unity, an inactive object receives no messages.
        internal void send(string method_name, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component component in active ? components.ToArray() : new Component[0])
            {
                received |= component.call(method_name, value);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Console.WriteLine("SendMessage " + method_name + " has no receiver!");
            }
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // Any string works as a tag here; Unity throws for a tag that is not defined in its
            // tag list.
            return Host.objects.FirstOrDefault(o => o.active && o.tag == tag);
        }
    }

    public class Transform
    {
        public Vector3 localPosition;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("sound: " + clip.name);
        }
    }

    public class Animator : Component
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        /// <summary>
        /// Every name is stored here; Unity warns and keeps nothing for a parameter its controller
        /// lacks.
        /// </summary>
        public void SetBool(string bool_name, bool value)
        {
            bools[bool_name] = value;
        }

        public bool GetBool(string bool_name)
        {
            return bools.TryGetValue(bool_name, out bool value) && value;
        }
    }

    public class Camera : Component
    {
        public static Camera main
        {
            get
            {
                GameObject camera = GameObject.FindGameObjectWithTag("MainCamera");
                return camera == null ? null : camera.GetComponent<Camera>();
            }
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public enum ScreenOrientation { Portrait, Landscape }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1280, where Unity reports the real screen's width in pixels.
        /// </summary>
        public static int width = 1280;
        public static int sleepTimeout;
        public static ScreenOrientation orientation;
    }

    public class HideInInspector : Attribute { }

    public static class Time
    {
        static float scale = 1f;

        // Game time: it moves by each frame's length times timeScale.
        public static float time { get; internal set; }

        public static float timeScale
        {
            get { return scale; }
            set
            {
                if (scale != value)
                {
                    Console.WriteLine("time scale: " + value);
                }
                scale = value;
            }
        }
    }

    public static class Mathf
    {
        public static float Clamp01(float value)
        {
            return Math.Clamp(value, 0f, 1f);
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        // The upper bound is excluded.
        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }
    }

    public static class Application
    {
        /// <summary>
        /// The order in which scenes were first opened, not Unity's build index; before any scene
        /// the empty active name gives -1.
        /// </summary>
        public static int loadedLevel { get { return SceneManager.scenes.IndexOf(SceneManager.GetActiveScene().name); } }

        public static void OpenURL(string url)
        {
            Console.WriteLine("open url: " + url);
        }

        public static void LoadLevel(int index)
        {
            // Only the active name changes; unlike Unity, no objects are destroyed or built, so
            // the old scene's objects keep running.
            SceneManager.activate(SceneManager.scenes[index]);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // A scene load: progress rises over a few frames to 0.9 and holds there until allowSceneActivation.
    public class AsyncOperation
    {
        string scene;
        int frames;
        public float progress { get; private set; }
        public bool isDone { get; private set; }
        public bool allowSceneActivation = true;

        internal AsyncOperation(string scene)
        {
            this.scene = scene;
        }

        internal void step()
        {
            if (progress < 0.9f)
            {
                // Fixed timing, unlike Unity's real load: 0.25, 0.5, 0.75, then 0.9 on the fourth
                // step, and one more step finishes once activation is allowed.
                progress = Math.Min(0.9f, ++frames * 0.25f);
            }
            else if (allowSceneActivation)
            {
                progress = 1f;
                isDone = true;
                SceneManager.loading.Remove(this);
                SceneManager.activate(scene);
            }
        }
    }

    // Kept in a key=value file in the working folder, so that values last from one run to the next.
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, int> values = File.Exists(file)
            ? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            Console.WriteLine("saved: " + key + " = " + value);
            // Written to the file on every SetInt, where Unity writes on quit or PlayerPrefs.Save.
            save();
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            values.Clear();
            save();
        }

        static void save()
        {
            File.WriteAllLines(file, values.Select(pair => pair.Key + "=" + pair.Value));
        }
    }

    // Not Unity's: the host's calls. open_scene starts an empty scene for the host to build; frame runs one frame.
    public static class Host
    {
        public const float frame_length = 1f / 32f;
        internal class routine { internal IEnumerator steps; internal int frame; internal float until; }
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<routine> routines = new List<routine>();
        internal static List<(MonoBehaviour target, string method_name, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        static int frames;

        public static void open_scene(string scene)
        {
            objects.Clear();
            routines.Clear();
            invokes.Clear();
            SceneManager.loading.Clear();
            SceneManager.activate(scene);
        }

        public static void frame()
        {
            frames++;
            // Each frame is a fixed 1/32 s; Unity's frame time follows the real frame rate.
            Time.time += frame_length * Time.timeScale;
            List<Component> live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList();
            foreach (Component component in live.Where(c => !c.awake))
            {
                wake(component);
            }
            foreach (Component component in live.Where(c => !c.started))
            {
                component.started = true;
                component.call("Start", null);
            }
            foreach (Component component in live)
            {
                component.call("Update", null);
            }
            foreach (var invoke in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(invoke);
                invoke.target.call(invoke.method_name, null);
            }
            routines.ToList().ForEach(step);
            SceneManager.loading.ToList().ForEach(operation => operation.step());
        }

        public static void run(float seconds)
        {
            for (float time = 0f; time < seconds; time += frame_length)
            {
                frame();
            }
        }

        // Awake the first time, then OnEnable.
        internal static void wake(Component component)
        {
            if (!component.awake)
            {
                component.awake = true;
                component.call("Awake", null);
            }
            component.call("OnEnable", null);
        }

        // One step of a coroutine: a null yield waits a frame, WaitForSeconds waits game time.
        internal static void step(routine routine)
        {
            if (routine.frame == frames || Time.time < routine.until)
            {
                return;
            }
            routine.frame = frames;
            if (!routine.steps.MoveNext())
            {
                routines.Remove(routine);
            }
            else if (routine.steps.Current is WaitForSeconds wait)
            {
                routine.until = Time.time + wait.seconds;
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static string active = "";
        internal static List<string> scenes = new List<string>();
        internal static List<AsyncOperation> loading = new List<AsyncOperation>();

        public static Scene GetActiveScene()
        {
            return new Scene { name = active };
        }

        public static AsyncOperation LoadSceneAsync(string scene)
        {
            AsyncOperation operation = new AsyncOperation(scene);
            loading.Add(operation);
            return operation;
        }

        internal static void activate(string scene)
        {
            active = scene;
            if (!scenes.Contains(scene))
            {
                scenes.Add(scene);
            }
            Console.WriteLine("scene loaded: " + scene);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        string shown;

        public string text
        {
            get { return shown; }
            set
            {
                if (shown != value)
                {
                    Console.WriteLine(gameObject.name + ": " + value);
                }
                shown = value;
            }
        }
    }

    public class Image : Component
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }
}
