// Stand-in for the Unity engine (namespace UnityEngine), which can't be had here: a plain scene, frame loop, 2D
// physics and values with only the members that Blitz's scripts and its start call. Engine is not Unity's API:
// it is this stand-in's scene and frame loop, which the start runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        static List<(MonoBehaviour owner, IEnumerator routine, double resume)> routines = new List<(MonoBehaviour, IEnumerator, double)>();
        static HashSet<GameObject> destroyed = new HashSet<GameObject>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static double time;

        // a new, empty scene
        public static void Reset()
        {
            objects.Clear(); routines.Clear(); destroyed.Clear(); touching.Clear();
            time = 0;
            Random.InitState(0);
            Input.mousePosition = Vector3.zero; Input.mouseDown = false; Input.keyDown = KeyCode.None;
            AudioListener.volume = 1;
            Advertisements.Advertisement.gameId = null;
            Social.Active = null;
        }

        // one frame: Start, physics, Update, coroutines, then the destroyed objects leave the scene
        public static void Frame()
        {
            time += Time.deltaTime;
            var behaviours = objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in behaviours.Where(b => !b.hasStarted && b.enabled && b.gameObject.activeInHierarchy))
            {
                b.hasStarted = true;
                Call(b, "Start");
            }
            Physics();
            foreach (var b in behaviours.Where(b => b.hasStarted && b.enabled && b.gameObject.activeInHierarchy))
                Call(b, "Update");
            foreach (var r in routines.Where(r => r.resume <= time + 1e-6).ToList())
            {
                routines.Remove(r);
                Step(r.owner, r.routine);
            }
            foreach (var g in destroyed)
            {
                objects.Remove(g);
                routines.RemoveAll(r => r.owner.gameObject == g);
            }
            destroyed.Clear();
            Input.keyDown = KeyCode.None;
        }

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            try
            {
                if (routine.MoveNext())
                    routines.Add((owner, routine, time + (routine.Current is WaitForSeconds wait ? wait.seconds : 1e-3)));
            }
            catch (Exception e) { Report(e); }
        }

        internal static void Destroy(GameObject g) => destroyed.Add(g);

        internal static IEnumerable<GameObject> Live => objects.Where(g => g.activeInHierarchy);

        static void Physics()
        {
            // Bodies move once per 1/60 s frame here, while Unity runs physics in fixed steps of
            // 0.02 s, so a frame may hold several steps or none.
            foreach (var body in Live.Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null).ToList())
                body.Step();
            var colliders = Live.SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            // Any two enabled colliders that start overlapping get OnTriggerEnter2D, with no
            // Rigidbody2D or trigger flag needed as in Unity, and circles are tested as boxes.
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (colliders[i].Overlaps(colliders[j]) && now.Add((colliders[i], colliders[j])) && !touching.Contains((colliders[i], colliders[j])))
                    {
                        Enter(colliders[i], colliders[j]);
                        Enter(colliders[j], colliders[i]);
                    }
            touching = now;
        }

        static void Enter(Collider2D collider, Collider2D other)
        {
            foreach (var b in collider.gameObject.components.OfType<MonoBehaviour>().ToList())
                Call(b, "OnTriggerEnter2D", other);
        }

        static void Call(MonoBehaviour b, string message, params object[] args)
        {
            try { b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        // an exception from a script is printed and the frame goes on, as the engine does
        static void Report(Exception e) => Console.WriteLine(e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());
    }

    /// <summary>
    /// Unity's Object overloads == so that a destroyed object equals null; this stub has no such
    /// overload, so a reference to a destroyed object stays non-null.
    /// </summary>
    public class Object
    {
        public string name;

        /// <summary>
        /// Unlike Unity's, this copy leaves out the original's children and is active even when the
        /// original is not; components are copied field by field, so a list a script holds is
        /// shared with the original, where Unity gives the clone its own serialized copy.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            foreach (var c in original.components.Where(c => !(c is Transform)))
                copy.Attach(c.Copy());
            copy.transform.localPosition = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = original.transform.localScale;
            return copy;
        }

        public static void Destroy(GameObject obj) => Engine.Destroy(obj);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        bool active = true;

        // a Transform type among the components (RectTransform) takes the place of the plain Transform
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Attach(new Transform());
            foreach (var type in components)
                Attach((Component)Activator.CreateInstance(type));
            Engine.objects.Add(this);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            if (c is Transform t)
            {
                components.Remove(transform);
                transform = t;
            }
            components.Add(c);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => active = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Engine.Live.FirstOrDefault(g => g.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Live.FirstOrDefault(g => g.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live.Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        /// <summary>
        /// A plain field here: setting it keeps the local position, so the object moves, while
        /// Unity's parent setter keeps the world position; position also ignores the parent's
        /// scale, which Unity applies.
        /// </summary>
        public Transform parent;

        // a child moves and turns round with its parent
        public Vector3 position => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
    }

    public class RectTransform : Transform { }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool hasStarted;

        /// <summary>
        /// Returns nothing, where Unity's returns a Coroutine; as in Unity, the routine runs to its
        /// first yield at once.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 1/60 s per frame, where Unity measures each frame's real length.
        /// </summary>
        public static float deltaTime => 1f / 60;
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseDown; // set by the start
        public static KeyCode keyDown; // set by the start for one frame
        /// <summary>
        /// Only button 0 can read as held in this stub, unlike Unity, which also reports buttons 1
        /// and 2.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && mouseDown;
        public static bool GetKeyDown(KeyCode key) => key == keyDown;
    }

    // an orthographic camera on a portrait screen of 480 x 800 pixels that shows 13.4 world units up and down
    public class Camera : Behaviour
    {
        const float width = 480, height = 800, unitsPerPixel = 13.4f / height;
        public Color backgroundColor;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 p) =>
            transform.position + new Vector3((p.x - width / 2) * unitsPerPixel, (p.y - height / 2) * unitsPerPixel, p.z);

        public Vector3 WorldToScreenPoint(Vector3 p) =>
            new Vector3((p.x - transform.position.x) / unitsPerPixel + width / 2, (p.y - transform.position.y) / unitsPerPixel + height / 2, p.z - transform.position.z);
    }

    public enum RigidbodyConstraints2D { None, FreezeAll }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1, drag, gravityScale = 1;
        RigidbodyConstraints2D frozen;

        public RigidbodyConstraints2D constraints
        {
            get => frozen;
            set
            {
                frozen = value;
                if (value == RigidbodyConstraints2D.FreezeAll)
                    velocity = Vector2.zero;
            }
        }

        // a force applied for one physics step of 0.02 s
        public void AddForce(Vector2 force) => velocity = velocity + force * (0.02f / mass);

        internal void Step()
        {
            if (frozen == RigidbodyConstraints2D.FreezeAll)
                return;
            velocity = (velocity + new Vector2(0, -9.81f * gravityScale * Time.deltaTime)) * (1 / (1 + drag * Time.deltaTime));
            transform.localPosition = transform.localPosition + (Vector3)(velocity * Time.deltaTime);
        }
    }

    // a box of size, scaled by the transform
    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Overlaps(Collider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position, sa = transform.localScale, sb = other.transform.localScale;
            return Mathf.Abs(a.x - b.x) * 2 < size.x * Mathf.Abs(sa.x) + other.size.x * Mathf.Abs(sb.x)
                && Mathf.Abs(a.y - b.y) * 2 < size.y * Mathf.Abs(sa.y) + other.size.y * Mathf.Abs(sb.y);
        }
    }

    public class CircleCollider2D : Collider2D { }

    public class Sprite : Object { }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class AudioClip : Object { }

    // there is no sound device here: Play prints which sound played
    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play()
        {
            if (AudioListener.volume > 0)
                Console.WriteLine("sound: " + clip?.name);
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    // kept in a small text file in the working folder
    public static class PlayerPrefs
    {
        const string file = "playerprefs.txt";

        static Dictionary<string, float> Load() => File.Exists(file)
            ? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(p => p[0], p => float.Parse(p[1], CultureInfo.InvariantCulture))
            : new Dictionary<string, float>();

        public static bool HasKey(string key) => Load().ContainsKey(key);
        public static float GetFloat(string key) => Load().TryGetValue(key, out var value) ? value : 0;

        public static void SetFloat(string key, float value)
        {
            var prefs = Load();
            prefs[key] = value;
            File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value.ToString("R", CultureInfo.InvariantCulture)));
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Mathf
    {
        public const float Rad2Deg = 57.29578f, Infinity = float.PositiveInfinity;
        public static float Abs(float f) => Math.Abs(f);
        public static float Sqrt(float f) => (float)Math.Sqrt(f);
        public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
    }

    public static class Random
    {
        static System.Random random = new System.Random(0);

        public static void InitState(int seed) => random = new System.Random(seed);
        public static int Range(int min, int max) => min < max ? random.Next(min, max) : min;
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);

        // a uniformly random turn
        public static Quaternion rotation
        {
            get
            {
                double u = random.NextDouble(), v = random.NextDouble() * 2 * Math.PI, w = random.NextDouble() * 2 * Math.PI;
                return new Quaternion((float)(Math.Sqrt(1 - u) * Math.Sin(v)), (float)(Math.Sqrt(1 - u) * Math.Cos(v)), (float)(Math.Sqrt(u) * Math.Sin(w)), (float)(Math.Sqrt(u) * Math.Cos(w)));
            }
        }
    }
}
