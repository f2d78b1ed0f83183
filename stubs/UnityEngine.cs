// Stand-in for the Unity engine (UnityEngine): not Unity, only the members the game's scripts use,
// doing the engine's work that they rely on. The host in example/ drives it through Engine: it
// builds each scene's objects, runs the frames and says what is touched.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        // Near-equal, as Unity's; Equals and GetHashCode stay exact so a Vector3 can key a table.
        public static bool operator ==(Vector3 a, Vector3 b) { Vector3 d = a - b; return d.x * d.x + d.y * d.y + d.z * d.z < 9.99999944E-11f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector3 v && x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z); }
        public override int GetHashCode() { return HashCode.Combine(x, y, z); }
        /// <summary>
        /// Prints every digit of each component, whereas Unity rounds each component to a fixed few
        /// decimals.
        /// </summary>
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", x, y, z); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color red { get { return new Color(1, 0, 0, 1); } }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0}, {1}, {2}, {3})", r, g, b, a); }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
        public static float Abs(float f) { return Math.Abs(f); }
    }

    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Only a GameObject can be cloned in this stub, and the rotation is ignored. Unity also
        /// accepts a component, clones its object and returns the copy's component.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject clone = Engine.Clone((GameObject)(Object)original);
            clone.name = original.name + "(Clone)";
            clone.transform.position = position;
            Engine.Awaken(clone);
            return (T)(Object)clone;
        }

        /// <summary>
        /// Only a GameObject can be destroyed here; a component cast fails. Unity's Destroy of a
        /// component removes just that component.
        /// </summary>
        public static void Destroy(Object obj) { Engine.doomed.Add((GameObject)obj); }

        public static void DestroyImmediate(Object obj) { Engine.Remove((GameObject)obj); }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true, inScene = true;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        /// <summary>
        /// Only sets the flag in this stub; Unity also calls OnEnable or OnDisable on the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value) { active = value; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (inScene && !Engine.loading)
                Engine.Awaken(this, c);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

        public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws. Host's
        /// Find relies on this to fall back from names to tags.
        /// </summary>
        public static GameObject FindWithTag(string tag) { return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        internal Component CloneTo(GameObject go) { Component c = (Component)MemberwiseClone(); c.gameObject = go; return c; }
    }

    public class Transform : Component
    {
        Vector3 world;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localEulerAngles;
        public Vector3 localScale = Vector3.one;

        // The world position is kept exactly as set; children move along with it.
        public Vector3 position
        {
            get { return world; }
            set { Vector3 d = value - world; world = value; foreach (Transform c in children) c.position += d; }
        }

        /// <summary>
        /// Ignores the parent's rotation and scale in this stub, unlike Unity, where both transform
        /// the local position.
        /// </summary>
        public Vector3 localPosition
        {
            get { return parentTransform == null ? world : world - parentTransform.world; }
            set { position = parentTransform == null ? value : parentTransform.world + value; }
        }

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }

        public void SetParent(Transform p)
        {
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            parentTransform = p;
            if (p != null)
                p.children.Add(this);
        }

        public void Rotate(Vector3 eulers) { localEulerAngles += eulers; }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = this, routine = routine };
            if (co.Step())
                Engine.coroutines.Add(co);
            return co;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resume;

        internal bool Step()
        {
            try
            {
                if (!routine.MoveNext())
                    return false;
            }
            catch (Exception e)
            {
                Engine.Report(e);
                return false;
            }
            // Any yielded value other than WaitForSeconds, a yielded Coroutine included, resumes
            // on the next frame here. Unity waits for a yielded coroutine to finish.
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            resume = wait == null ? 0 : Time.time + wait.seconds;
            return true;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation { }

    public class Collider : Component { }

    public class Material
    {
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) { return state == name; }
    }

    // Stands in for the animation assets too: Play(state) is how the host says a state was entered.
    public class Animator : Behaviour
    {
        public readonly SortedDictionary<string, object> parameters = new SortedDictionary<string, object>();
        public string state = "";
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public void Play(string stateName) { state = stateName; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = state }; }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public int timesPlayed;
        public void Play() { timesPlayed++; }
    }

    public struct Ray
    {
        public Vector3 origin;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        // No geometry: the collider under the touched point is the one the host says.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            Collider c = Engine.touched;
            bool hit = c != null && c.gameObject.inScene && c.gameObject.activeInHierarchy;
            hitInfo = new RaycastHit { collider = hit ? c : null };
            return hit;
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { return Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        public Ray ScreenPointToRay(Vector3 pos) { return new Ray { origin = pos }; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum TouchPhase { Ended }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static int touchCount { get { return Engine.touched != null ? 1 : 0; } }
        /// <summary>
        /// A tap shows as one touch already in phase Ended at position (0, 0). Unity reports a
        /// Began phase first and the real screen position.
        /// </summary>
        public static Touch[] touches { get { return Enumerable.Repeat(new Touch { phase = TouchPhase.Ended }, touchCount).ToArray(); } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetMouseButtonDown(int button) { return Engine.mouseButton == button; }
        public static bool GetKeyDown(string name) { return Engine.key == name; }
    }

    public static class Debug
    {
        static string last;
        static int repeats;

        // Consecutive identical lines collapse into one with a count, as the console's Collapse.
        public static void Log(object message)
        {
            string line = message == null ? "Null" : Convert.ToString(message, CultureInfo.InvariantCulture);
            if (line == last)
            {
                repeats++;
                return;
            }
            Flush();
            last = line;
            Console.Out.WriteLine(line);
        }

        internal static void Flush()
        {
            if (repeats > 0)
                Console.Out.WriteLine("  (x" + (repeats + 1) + ")");
            repeats = 0;
            last = null;
        }
    }

    /// <summary>
    /// Only ints are kept, in memory until Engine.Reset, whereas Unity's PlayerPrefs also holds
    /// floats and strings and keeps them across runs.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) { int v; return ints.TryGetValue(key, out v) ? v : 0; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteAll() { ints.Clear(); }
    }

    public static class Application
    {
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.quit = true;
        }

        public static void OpenURL(string url) { Debug.Log("Opened URL: " + url); }
    }

    public enum NetworkDisconnection { LostConnection }

    public static class Social
    {
        public static SocialPlatforms.ISocialPlatform Active { get; set; }
        public static SocialPlatforms.ILocalUser localUser { get { return Active.localUser; } }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
    }

    // The host's side of the engine: scenes, frames and what the player touches.
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool loading;
        internal static string pendingScene;
        public static Action<string> sceneBuilder;
        public static string sceneName;
        public static Collider touched;
        public static int mouseButton = -1;
        public static string key;
        public static bool quit;
        public static IEnumerable<GameObject> sceneObjects { get { return objects.Where(o => o.activeInHierarchy); } }

        public static void Reset()
        {
            objects.Clear();
            doomed.Clear();
            coroutines.Clear();
            pendingScene = null;
            Time.time = 0;
            PlayerPrefs.DeleteAll();
            quit = false;
            Debug.Flush();
            PhotonNetwork.Reset();
            GooglePlayGames.PlayGamesPlatform.Reset();
        }

        public static void Load(string name)
        {
            foreach (GameObject o in objects)
                o.inScene = false;
            objects.Clear();
            coroutines.Clear();
            sceneName = name;
            Debug.Log("Scene loaded: " + name);
            loading = true;
            sceneBuilder(name);
            loading = false;
            // Awake is called here on every object built, active or not. Unity calls it on an
            // inactive object only once that object is activated.
            foreach (GameObject o in objects.ToList())
                Awaken(o);
        }

        // Takes an object with its children out of the scene, as a prefab.
        public static GameObject Prefab(GameObject go)
        {
            objects.Remove(go);
            go.inScene = false;
            foreach (Transform c in go.transform.children)
                Prefab(c.gameObject);
            return go;
        }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            List<MonoBehaviour> scripts = Scripts();
            foreach (MonoBehaviour s in scripts)
                if (Alive(s) && !s.started)
                {
                    s.started = true;
                    Call(s, "Start");
                }
            foreach (MonoBehaviour s in scripts)
                if (Alive(s))
                    Call(s, "Update");
            foreach (Coroutine co in coroutines.ToList())
                if (Alive(co.owner) && Time.time >= co.resume && !co.Step())
                    coroutines.Remove(co);
            foreach (GameObject o in doomed)
                Remove(o);
            doomed.Clear();
            if (pendingScene != null)
            {
                string next = pendingScene;
                pendingScene = null;
                Load(next);
            }
        }

        // The scene's scripts, in the order their objects were made.
        static List<MonoBehaviour> Scripts() { return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList(); }

        static bool Alive(MonoBehaviour s) { return s.enabled && s.gameObject.inScene && s.gameObject.activeInHierarchy; }

        internal static void Remove(GameObject go)
        {
            objects.Remove(go);
            go.inScene = false;
            go.transform.SetParent(null);
            foreach (Transform c in go.transform.children.ToList())
                Remove(c.gameObject);
        }

        internal static GameObject Clone(GameObject original)
        {
            GameObject go = new GameObject(original.name) { tag = original.tag, active = original.active };
            go.transform.position = original.transform.position;
            go.transform.localEulerAngles = original.transform.localEulerAngles;
            go.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
                go.components.Add(c.CloneTo(go));
            foreach (Transform child in original.transform.children)
                Clone(child.gameObject).transform.SetParent(go.transform);
            return go;
        }

        internal static void Awaken(GameObject go)
        {
            foreach (Component c in go.components.ToList())
                Awaken(go, c);
            foreach (Transform child in go.transform.children.ToList())
                Awaken(child.gameObject);
        }

        internal static void Awaken(GameObject go, Component c)
        {
            if (c is MonoBehaviour)
                Call(c, "Awake");
        }

        static MethodInfo Method(Type type, string name)
        {
            for (; type != null; type = type.BaseType)
            {
                MethodInfo m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
                if (m != null)
                    return m;
            }
            return null;
        }

        // Calls a script's method by name if it has one, passing the argument where it takes one;
        // an exception is printed and the frame goes on, as in Unity.
        internal static void Call(Component c, string name, params object[] args)
        {
            MethodInfo m = Method(c.GetType(), name);
            if (m == null)
                return;
            try
            {
                m.Invoke(c, args.Take(m.GetParameters().Length).ToArray());
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
        }

        internal static void Report(Exception e)
        {
            Debug.Log(e.GetType().Name + ": " + e.Message + " (in " + e.TargetSite?.DeclaringType?.Name + "." + e.TargetSite?.Name + ")");
        }

        // Sends a message by name to every active script of the scene.
        internal static void Broadcast(string name, params object[] args)
        {
            foreach (MonoBehaviour s in Scripts())
                if (Alive(s))
                    Call(s, name, args);
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> l in listeners.ToList()) l(arg0); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene is replaced at the end of the frame.
        public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }
        /// <summary>
        /// Unloads nothing in this stub, and the returned operation carries no state; Unity unloads
        /// the named scene.
        /// </summary>
        public static AsyncOperation UnloadSceneAsync(string sceneName) { return new AsyncOperation(); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        string userName { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IScore
    {
        long value { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
    }
}

namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
        public double length;
    }

    // A clip takes 0.1 s of game time to prepare, then plays for its length; nothing is shown.
    public class VideoPlayer : Behaviour
    {
        VideoClip current;
        float readyAt = float.PositiveInfinity;
        float startedAt;
        bool playing;
        /// <summary>
        /// Only a field in this stub and never starts the clip, whereas Unity plays the clip on
        /// enable when this is set.
        /// </summary>
        public bool playOnAwake = true;

        public VideoClip clip
        {
            get { return current; }
            set { if (value != current) { playing = false; readyAt = float.PositiveInfinity; } current = value; }
        }

        public void Prepare() { readyAt = Math.Min(readyAt, Time.time + 0.1f); }

        public void Play()
        {
            Prepare();
            playing = true;
            startedAt = Math.Max(Time.time, readyAt);
        }

        public bool isPlaying { get { return playing && current != null && Time.time >= startedAt && Time.time - startedAt < current.length; } }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Behaviour
    {
        public string text;
        public int fontSize = 14;
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
    }

    public class Toggle : Behaviour
    {
        /// <summary>
        /// A plain field here: changing it fires no onValueChanged, as Unity's Toggle does.
        /// </summary>
        public bool isOn;
    }

    public class Slider : Behaviour
    {
        public class SliderEvent : UnityEvent<float> { }
        float current;
        public SliderEvent onValueChanged = new SliderEvent();
        /// <summary>
        /// Not clamped in this stub, and listeners are called even when the value is unchanged.
        /// Unity clamps to the slider's range and calls them only on a change.
        /// </summary>
        public float value { get { return current; } set { current = value; onValueChanged.Invoke(value); } }
    }

    public class Scrollbar : Behaviour
    {
        public class ScrollEvent : UnityEvent<float> { }
        float current;
        public ScrollEvent onValueChanged = new ScrollEvent();
        /// <summary>
        /// Unlike Unity, which clamps to 0–1 and calls listeners only on a change, this stub does
        /// neither.
        /// </summary>
        public float value { get { return current; } set { current = value; onValueChanged.Invoke(value); } }
    }

    public class InputField : Behaviour
    {
        public class OnChangeEvent : UnityEvent<string> { }
        string current = "";
        public OnChangeEvent onValueChanged = new OnChangeEvent();

        // A new text fires onValueChanged; the same text again does not.
        public string text
        {
            get { return current; }
            set { if (value == current) return; current = value; onValueChanged.Invoke(value); }
        }
    }
}
