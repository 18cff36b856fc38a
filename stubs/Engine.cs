// Stand-in for the Unity engine, which is not here: objects, components, the life cycle,
// coroutines, Invoke, the frame loop and the list of scene builders that the host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        /// <summary>
        /// Destruction happens at once, where Unity delays it until after the current Update loop,
        /// so later code in the same frame no longer finds the object.
        /// </summary>
        public static void Destroy(Object obj) => Engine.Destroy(obj);
        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        internal bool kept, destroyed;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }
        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            Engine.Refresh(this);
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            Engine.Refresh(this);
            return c;
        }
        /// <summary>
        /// Matches the whole name only; Unity's GameObject.Find also takes a path with slashes.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        /// <summary>
        /// An unknown tag simply gives null in this stub, where Unity throws for a tag that is not
        /// defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        public void SendMessage(string methodName, object value = null)
        {
            // With a value, a one-parameter method is tried first and the parameterless one only
            // if that is missing; when no script has the method nothing is reported, where Unity's
            // default SendMessage logs an error.
            foreach (var c in components.OfType<MonoBehaviour>().ToArray())
                if (value == null || !Engine.Call(c, methodName, value))
                    Engine.Call(c, methodName);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get => on;
            set { on = value; if (this is MonoBehaviour b) Engine.Sync(b); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live;
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.Run(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => Engine.Run(this, (IEnumerator)Engine.Find(this, methodName, 0)?.Invoke(this, null), methodName);
        public void StopCoroutine(string methodName) => Engine.Stop(c => c.owner == this && c.name == methodName);
        public void StopAllCoroutines() => Engine.Stop(c => c.owner == this);
        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Coroutine { owner = this, name = methodName, until = Engine.time + time, frame = Engine.frame });
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;
        internal double until;
        internal int frame;
        internal bool done;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>What the host drives: the scene builders by build index, and one frame at a time.</summary>
    public static class Engine
    {
        public static readonly List<Action> scenes = new List<Action>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Coroutine> invokes = new List<Coroutine>();
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static int frame, scene, toLoad = -1;
        internal static double time;
        static bool building;
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>Input.GetKeyDown(key) is true during the next frame.</summary>
        public static void PressKey(KeyCode key) => pressed.Add(key);

        /// <summary>One frame of 1/30 s: Start, Update, coroutines, Invoke, LateUpdate, then a pending scene load.</summary>
        public static void Frame()
        {
            LoadPending();
            frame++;
            time += Time.deltaTime;
            down = new HashSet<KeyCode>(pressed);
            pressed.Clear();
            var all = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in all) if (b.live && !b.started) { b.started = true; Call(b, "Start"); }
            foreach (var b in all) if (b.live && b.started) Call(b, "Update");
            foreach (var c in coroutines.ToArray()) if (!c.done && Due(c)) Step(c);
            coroutines.RemoveAll(c => c.done);
            foreach (var i in invokes.ToArray())
                if (i.owner.gameObject.destroyed) invokes.Remove(i);
                else if (Due(i)) { invokes.Remove(i); Call(i.owner, i.name); }
            foreach (var b in all) if (b.live && b.started) Call(b, "LateUpdate");
            LoadPending();
        }

        /// <summary>Destroys every object, kept ones too, and sets time back: a fresh start.</summary>
        public static void Reset()
        {
            foreach (var o in objects.Where(o => o.transform.parent == null).ToList()) Destroy(o);
            coroutines.Clear();
            invokes.Clear();
            pressed.Clear();
            down.Clear();
            frame = 0;
            time = 0;
            toLoad = -1;
            Time.timeScale = 1;
            AudioListener.volume = 1;
        }

        static void Load(int index)
        {
            foreach (var o in objects.Where(o => o.transform.parent == null && !o.kept).ToList()) Destroy(o);
            scene = index;
            building = true;
            try { scenes[index](); }
            finally { building = false; }
            foreach (var o in objects.ToList()) Refresh(o);
        }

        static void LoadPending()
        {
            int index = toLoad;
            toLoad = -1;
            if (index >= 0) Load(index);
        }

        static bool Due(Coroutine c) => frame > c.frame && time >= c.until - 1e-6;

        internal static Coroutine Run(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            var c = new Coroutine { owner = owner, routine = routine, name = name };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
            }
            catch (Exception e) { Report(e); c.done = true; return; }
            c.frame = frame;
            // Any yield other than WaitForSeconds, a yielded Coroutine included, waits one frame
            // only; Unity waits for a yielded Coroutine to finish.
            c.until = time + ((c.routine.Current as WaitForSeconds)?.seconds ?? 0);
        }

        internal static void Stop(Predicate<Coroutine> which)
        {
            foreach (var c in coroutines) if (which(c)) c.done = true;
        }

        internal static void Refresh(GameObject o)
        {
            if (building) return;
            foreach (var b in Subtree(o).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList()) Sync(b);
        }

        static List<GameObject> Subtree(GameObject o)
        {
            var list = new List<GameObject> { o };
            foreach (var child in o.transform.children.ToList()) list.AddRange(Subtree(child.gameObject));
            return list;
        }

        /// <summary>Awake and OnEnable when a script first becomes active, OnDisable when it stops being so.</summary>
        internal static void Sync(MonoBehaviour b)
        {
            if (building || !b.gameObject.components.Contains(b)) return;
            bool active = b.gameObject.activeInHierarchy;
            if (active && !b.awoken) { b.awoken = true; Call(b, "Awake"); }
            bool on = active && b.enabled;
            if (on != b.live) { b.live = on; Call(b, on ? "OnEnable" : "OnDisable"); }
            if (!active) Stop(c => c.owner == b);
        }

        internal static void Destroy(Object obj)
        {
            if (obj is GameObject o && !o.destroyed)
            {
                var all = Subtree(o);
                foreach (var g in all) g.destroyed = true;
                // Destroyed scripts get OnDisable if they were live but never OnDestroy, which
                // Unity also calls.
                foreach (var b in all.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList()) Sync(b);
                objects.RemoveAll(g => g.destroyed);
                o.transform.parent?.children.Remove(o.transform);
            }
            else if (obj is Component c && c.gameObject.components.Remove(c) && c is MonoBehaviour b)
            {
                Stop(x => x.owner == b);
                if (b.live) { b.live = false; Call(b, "OnDisable"); }
            }
        }

        internal static MethodInfo Find(object target, string name, int arity)
        {
            var key = (target.GetType(), name, arity);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == arity);
            return m;
        }

        /// <summary>Calls a script's method by name, as the engine does; an exception is printed and the game goes on.</summary>
        public static bool Call(object target, string name, params object[] args)
        {
            var m = Find(target, name, args.Length);
            if (m == null) return false;
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            return true;
        }

        static void Report(Exception e) => Console.WriteLine(e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());
    }
}
