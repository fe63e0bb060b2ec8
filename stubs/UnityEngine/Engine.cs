// Stand-in for the Unity engine (not Unity itself): the scene objects, the frame loop, time, input and
// the player, with only the members that the scripts in src/ call. The host drives it through
// Player.Frame, Input.Press, Input.Release and Input.PressKey.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Here a clone is a bare object named after the original plus "(Clone)", with only a
        /// Transform, unlike Unity, which copies the original's components and children. An
        /// original that is not a GameObject throws here, while Unity clones it too.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            if (original is not GameObject prefab)
                throw new ArgumentException("The Object you want to instantiate is null.");
            return new GameObject(prefab.name + "(Clone)");
        }

        /// <summary>Only textures are destroyed, and they hold no native memory here.</summary>
        public static void Destroy(Object obj) { }

        public static implicit operator bool(Object o) => o != null;
    }

    public class GameObject : Object
    {
        /// <summary>Every object of the scene, in the order it was made.</summary>
        public static readonly List<GameObject> All = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            Attach(new Transform());
            if (inScene) All.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// This only sets the flag; Unity also calls OnEnable or OnDisable on the object's scripts.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public static GameObject Find(string name) => All.Find(g => g.name == name && g.activeInHierarchy);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => transform.GetComponentsInChildren<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

        Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        /// <summary>Calls the named method on every script of the object, as UnitySendMessage does.</summary>
        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (var c in components.ToArray())
            {
                var m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (m == null) continue;
                received = true;
                Player.Invoke(c, m, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: changing it calls no OnEnable or OnDisable, unlike Unity's property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Player.StartRoutine(this, routine);
        public void StopCoroutine(IEnumerator routine) => Player.StopRoutine(this, routine);
    }

    /// <summary>Position and scale only; rotation is kept as the direction that LookAt gives.</summary>
    public class Transform : Component
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 forward = new Vector3(0, 0, 1);

        public Transform parent { get => parentTransform; set => SetParent(value); }

        public void SetParent(Transform p)
        {
            if (p == parentTransform) return;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition);
            set
            {
                if (parent == null) { localPosition = value; return; }
                Vector3 d = value - parent.position, s = parent.lossyScale;
                localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }

        public void LookAt(Transform target) => forward = (target.position - position).normalized;

        /// <summary>The components of this object and its descendants that are active in the hierarchy.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            if (gameObject.activeInHierarchy) Collect(found);
            return found.ToArray();
        }

        void Collect<T>(List<T> found)
        {
            found.AddRange(gameObject.components.OfType<T>());
            foreach (var c in children)
                if (c.gameObject.activeSelf) c.Collect(found);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    /// <summary>
    /// The frame loop, in Unity's order: Start once before the first Update, Update, resumed
    /// coroutines, LateUpdate, end-of-frame coroutines; only objects active in the hierarchy. A
    /// download finishes before the next frame.
    /// </summary>
    public static class Player
    {
        /// <summary>
        /// Every frame counts as 0.02 s times the time scale however long it really takes, unlike
        /// Unity, which measures the real frame time.
        /// </summary>
        public const float FrameTime = 0.02f;
        class Routine { public MonoBehaviour owner; public IEnumerator body; public object wait; public float left; public int stamp; }
        static readonly List<Routine> routines = new List<Routine>();
        static int stamp;

        public static void Frame()
        {
            WWW.WaitPending();
            int frameStart = ++stamp;
            Time.deltaTime = FrameTime * Time.timeScale;
            var scripts = GameObject.All.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
            foreach (var s in scripts)
                if (!s.started && Runs(s)) { s.started = true; Call(s, "Start"); }
            foreach (var s in scripts) if (s.started && Runs(s)) Call(s, "Update");
            Resume(r => r.stamp < frameStart && r.wait is not WaitForEndOfFrame && Ready(r));
            foreach (var s in scripts) if (s.started && Runs(s)) Call(s, "LateUpdate");
            int endOfFrame = ++stamp;
            Resume(r => r.stamp < endOfFrame && r.wait is WaitForEndOfFrame);
            Input.EndFrame();
        }

        static bool Runs(MonoBehaviour s) => s.enabled && s.gameObject.activeInHierarchy;

        static bool Ready(Routine r)
        {
            if (r.wait is WWW www) return www.isDone;
            if (r.wait is WaitForSeconds) return (r.left -= Time.deltaTime) <= 0;
            return true;
        }

        static void Resume(Func<Routine, bool> ready)
        {
            foreach (var r in routines.ToArray())
            {
                if (!routines.Contains(r)) continue;
                if (!r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (ready(r)) Step(r);
            }
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
        }

        internal static void StopRoutine(MonoBehaviour owner, IEnumerator body) =>
            routines.RemoveAll(r => r.owner == owner && r.body == body);

        static void Step(Routine r)
        {
            try
            {
                if (!r.body.MoveNext()) { routines.Remove(r); return; }
                r.wait = r.body.Current;
                r.left = r.wait is WaitForSeconds w ? w.seconds : 0;
                r.stamp = stamp;
            }
            catch (Exception e)
            {
                routines.Remove(r);
                Debug.LogException(e);
            }
        }

        static void Call(MonoBehaviour s, string message)
        {
            // A Start written as a coroutine is invoked and its enumerator dropped, so its body
            // never runs, whereas Unity runs it as a coroutine.
            var m = s.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (m != null) Invoke(s, m, null);
        }

        /// <summary>An exception in a script is logged and the frame goes on.</summary>
        internal static void Invoke(object target, MethodInfo m, object[] args)
        {
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public enum KeyCode { None, W }

    /// <summary>One pointer and the keyboard; what the host presses lasts for the next frame.</summary>
    public static class Input
    {
        static bool down, up;
        static KeyCode key;
        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetKeyDown(KeyCode k) => k == key;

        public static void Press(float x, float y)
        {
            mousePosition = new Vector3(x, y, 0);
            down = true;
        }

        public static void Release() => up = true;
        public static void PressKey(KeyCode k) => key = k;

        internal static void EndFrame()
        {
            down = up = false;
            key = KeyCode.None;
        }
    }

    public enum RuntimePlatform { OSXEditor, LinuxPlayer }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static event Action quitting;
        /// <summary>
        /// This only raises quitting, which ends the host's command loop; Unity closes the player.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1080 by 1920 screen, unlike Unity, which reports the device's size.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("error: " + message);
        public static void LogException(Exception e) => LogError(e.GetType().Name + ": " + e.Message);
    }

    public static class Resources
    {
        /// <summary>A prefab is the file Resources/PATH.prefab beside the assemblies; it is not in the scene.</summary>
        public static Object Load(string path) =>
            File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab"))
                ? new GameObject(Path.GetFileName(path), false) : null;
    }
}
