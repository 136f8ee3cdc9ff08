// Stand-in for the Unity engine (not the engine): a plain in-memory model of the parts of its API
// that the game's scripts call, so they build and run on .NET. Nothing is rendered, no physics or
// audio runs. Engine.Step is the frame loop that the engine would run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        // As in Unity, a destroyed object compares equal to null.
        static bool Dead(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static void Destroy(Object obj)
        {
            // Takes effect at once and leaves child objects in place; Unity waits until the end of
            // the frame and destroys the children too.
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                GameObject.all.Remove(go);
                go.components.ForEach(c => c.destroyed = true);
            }
        }

        /// <summary>
        /// Marks any object, child or root, as kept; Unity keeps only root objects across loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => (target as GameObject ?? ((Component)target).gameObject).kept = true;

        /// <summary>Copies the original's GameObject and its components (not its children).</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject from = original as GameObject ?? ((Component)(Object)original).gameObject;
            var copy = new GameObject(from.name + "(Clone)") { tag = from.tag };
            copy.SetActive(from.activeSelf);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            T result = copy as T;
            foreach (Component c in from.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)c.MemberwiseClone();
                copy.Add(clone);
                if (ReferenceEquals(c, original)) result = (T)(Object)clone;
            }
            return result;
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public readonly Transform transform;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            Add(transform = new Transform());
            all.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            Add(c);
            return c;
        }

        internal void Add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour m)
            {
                m.started = false;
                // Awake runs here even when the object is inactive; Unity waits until the object
                // is first activated.
                m.Call("Awake");
            }
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Calls the named method, public or not, on each MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName, object value)
        {
            // A method that no component has is skipped without a word; Unity's SendMessage logs
            // an error by default when nothing receives it.
            foreach (var m in components.OfType<MonoBehaviour>().ToArray()) m.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal void Call(string method, params object[] args) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);

        public void StartCoroutine(IEnumerator routine) => Engine.Start(this, routine);

        public void StopCoroutine(string methodName) =>
            Engine.routines.RemoveAll(r => r.Owner == this && r.Body.GetType().Name.StartsWith("<" + methodName + ">"));

        public void StopAllCoroutines() => Engine.routines.RemoveAll(r => r.Owner == this);

        public void Invoke(string methodName, float time) => StartCoroutine(Later(methodName, time));

        IEnumerator Later(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Call(methodName);
        }
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent { get; private set; }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Matches direct children by name only; Unity's Find also takes paths separated by
        /// slashes.
        /// </summary>
        public Transform Find(string n) => children.Find(c => c.name == n);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            parent?.children.Remove(this);
            // worldPositionStays is ignored, and position stays a plain value that ignores the
            // parent, unlike Unity, where moving a parent moves its children.
            parent = p;
            p?.children.Add(this);
        }
    }

    public class Material : Object { }
    public class AudioClip : Object { }
    public class Collider : Component { }

    public class Renderer : Component
    {
        public Material material;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        // One physics step of 0.02 s on a mass of 1.
        public void AddForce(Vector3 force) => velocity += force * 0.02f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Makes no sound, and isPlaying stays true for good; in Unity it turns false when a clip
        /// that does not loop ends.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static Quaternion identity => new Quaternion { w = 1 };
    }

    public static class Mathf
    {
        public static int CeilToInt(float f) => (int)Math.Ceiling(f);
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        internal static double now, realNow;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static bool HasKey(string key) => ints.ContainsKey(key);
        public static void DeleteAll() => ints.Clear();
        /// <summary>
        /// Writes nothing, unlike Unity, which saves the values to disk.
        /// </summary>
        public static void Save() { }
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL " + url);
        /// <summary>
        /// Only prints; Unity's Quit ends the player.
        /// </summary>
        public static void Quit() => Console.WriteLine("Application.Quit");
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>The frame loop: the engine's own part.</summary>
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour Owner;
            public IEnumerator Body;
            public double Due;
        }

        internal static readonly List<Routine> routines = new List<Routine>();

        internal static void Start(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { Owner = owner, Body = body };
            routines.Add(r);
            Advance(r);
        }

        // Runs the routine to its next yield and works out when that wait is over.
        static void Advance(Routine r)
        {
            if (!r.Body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            r.Due = r.Body.Current switch
            {
                WaitForSeconds w => Time.now + w.seconds,
                WaitForSecondsRealtime w => Time.realNow + w.seconds,
                _ => Time.now,
            };
        }

        /// <summary>
        /// Runs one frame of that much real time: Start and Update of each enabled behaviour whose
        /// object is active, then the coroutines and Invokes whose wait is over, then a pending
        /// scene load.
        /// </summary>
        public static void Step(float seconds)
        {
            double scaled = seconds * (double)Time.timeScale;
            Time.deltaTime = (float)scaled;
            Time.now += scaled;
            Time.realNow += seconds;
            foreach (var go in GameObject.all.ToArray())
            {
                foreach (var b in go.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (!b.enabled || !go.activeInHierarchy) continue;
                    if (!b.started)
                    {
                        b.started = true;
                        b.Call("Start");
                    }
                    b.Call("Update");
                }
            }
            foreach (var r in routines.ToArray())
            {
                if (!r.Owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if ((r.Body.Current is WaitForSecondsRealtime ? Time.realNow : Time.now) >= r.Due - 1e-6 && routines.Contains(r)) Advance(r);
            }
            SceneManagement.SceneManager.Finish();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        /// <summary>The scenes in build order, set by the engine's part.</summary>
        public static List<string> BuildOrder = new List<string>();
        /// <summary>Lets the engine's part create the new scene's objects.</summary>
        public static event Action<Scene> sceneLoaded;
        static Scene active;
        static string pending;

        public static Scene GetActiveScene() => active;
        public static void LoadScene(string sceneName) => pending = sceneName;
        public static void LoadScene(int sceneBuildIndex) => pending = BuildOrder[sceneBuildIndex];

        // A load takes effect at the end of the frame.
        internal static void Finish()
        {
            if (pending == null) return;
            foreach (var go in GameObject.all.ToArray())
            {
                if (!go.kept) Object.Destroy(go);
            }
            active = new Scene { name = pending, buildIndex = BuildOrder.IndexOf(pending) };
            pending = null;
            sceneLoaded?.Invoke(active);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.AI { }
