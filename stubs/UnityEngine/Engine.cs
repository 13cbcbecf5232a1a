// Stand-in for the Unity player loop and scene loading. A host (the example) registers a builder for
// each scene, loads the first one and runs frames; each frame calls Start, FixedUpdate with the
// physics step, Update, Invoke and coroutines, LateUpdate and OnGUI, then ends pending destroys and
// scene loads. A frame is a fixed 1/60 s, so runs are repeatable.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Runs the stub's objects frame by frame for the host. Unity has no public class by this name:
    /// its player loop runs inside the engine, and scripts never call it.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static bool building;
        static float fixedTime;

        public static string sceneName { get; private set; }
        public static bool hasQuit { get; internal set; }
        public static IEnumerable<GameObject> allObjects => objects.Where(o => !o.destroyed);

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>A new start: every object, timer and pending load goes, and the settings and
        /// PlayerPrefs are read again.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) Kill(go);
            objects.Clear(); behaviours.Clear(); destroyQueue.Clear(); invokes.Clear(); coroutines.Clear(); loads.Clear();
            Time.timeScale = 1; Time.time = fixedTime = 0; Time.frameCount = 0;
            hasQuit = false;
            Input.Clear();
            PlayerPrefs.Load();
        }

        /// <summary>Removes the objects of the old scene, builds the named one and wakes it.</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.keep).ToList()) Kill(go);
            building = true;
            try { scenes[name](); } finally { building = false; }
            sceneName = name;
            Console.WriteLine("scene " + name);
            foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToList()) Wake(go);
        }

        /// <summary>Runs one frame of 1/60 s.</summary>
        public static void Frame()
        {
            Time.frameCount++;
            Time.time += Time.deltaTime;
            RunStarts();
            fixedTime += Time.deltaTime;
            while (fixedTime >= Time.fixedDeltaTime - 1e-5f)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                Broadcast("FixedUpdate");
                Physics.Step();
                Time.inFixedStep = false;
                RunStarts();
            }
            Broadcast("Update");
            foreach (var inv in invokes.Where(i => i.time <= Time.time).ToList())
            {
                // One that an earlier call of this frame cancelled is gone from the list.
                if (invokes.Remove(inv) && inv.owner != null) Call(inv.owner, inv.method);
            }
            RunCoroutines(false);
            RunStarts();
            Broadcast("LateUpdate");
            GUI.drawn.Clear();
            Broadcast("OnGUI");
            RunCoroutines(true);
            foreach (Object o in destroyQueue.ToList()) if (o != null) Kill(o);
            destroyQueue.Clear();
            foreach (AsyncOperation op in loads.ToList())
            {
                if (op.progress >= 0.9f && op.allowSceneActivation)
                {
                    loads.Remove(op);
                    LoadScene(op.scene);
                    op.progress = 1;
                }
                else op.progress = Math.Min(0.9f, op.progress + 0.1f);
            }
            Input.EndFrame();
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour mb in behaviours.Where(b => b.awoken && !b.started && Runs(b)).ToList())
            {
                mb.started = true;
                Call(mb, "Start");
            }
        }

        static bool Runs(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToList())
                if (mb.started && Runs(mb)) Call(mb, message);
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.owner == null || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
                bool ready = co.wait switch
                {
                    WaitForEndOfFrame => endOfFrame,
                    WaitForSeconds => !endOfFrame && Time.time >= co.until,
                    AsyncOperation op => !endOfFrame && op.isDone,
                    _ => !endOfFrame,
                };
                if (ready && co.frame < Time.frameCount) Step(co);
            }
        }

        internal static void Step(Coroutine co)
        {
            coroutines.Remove(co);
            if (!co.routine.MoveNext()) return;
            co.wait = co.routine.Current;
            co.frame = Time.frameCount;
            if (co.wait is WaitForSeconds w) co.until = Time.time + w.seconds;
            coroutines.Add(co);
        }

        /// <summary>Awake for every script not yet awake on the object and its active children.</summary>
        internal static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) Awake(mb);
            foreach (Transform child in go.transform.children.ToList()) Wake(child.gameObject);
        }

        internal static void Awake(MonoBehaviour mb)
        {
            if (mb.awoken) return;
            mb.awoken = true;
            // Unity sends OnEnable right after Awake to an enabled script. This stub sends no
            // OnEnable here, and no OnDisable anywhere.
            Call(mb, "Awake");
        }

        /// <summary>
        /// Unity sends OnDestroy to each script of a destroyed object. Kill only marks objects and
        /// components destroyed and calls no message.
        /// </summary>
        static void Kill(Object o)
        {
            if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); return; }
            var go = (GameObject)o;
            foreach (Transform child in go.transform.children.ToList()) Kill(child.gameObject);
            go.transform.SetParent(null, false);
            go.destroyed = true;
            foreach (Component comp in go.components) comp.destroyed = true;
            objects.Remove(go);
            behaviours.RemoveAll(b => b.destroyed);
        }

        internal static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name);
            return methods[(type, name)] = found;
        }

        /// <summary>Calls a message method by name, with the argument where it takes one.</summary>
        internal static void Call(MonoBehaviour mb, string name, object arg = null)
        {
            MethodInfo m = Find(mb.GetType(), name);
            if (m == null) return;
            // An exception thrown by a script escapes from here and ends the frame early. Unity
            // instead logs it and goes on with the other scripts.
            try { m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// Fixed at 0.02 s and read-only here, while Unity lets scripts set it.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;
        /// <summary>
        /// Always the time at the start of the frame, even inside FixedUpdate, where Unity gives
        /// the fixed-step time instead.
        /// </summary>
        public static float time { get; internal set; }
        internal static int frameCount;
        internal static bool inFixedStep;
        /// <summary>
        /// A constant 1/60 s and internal here, while in Unity it is public and measured from the
        /// real frame.
        /// </summary>
        internal static float unscaledDeltaTime => 1 / 60f;
        /// <summary>The frame's 1/60 s on scaled time; the fixed step inside FixedUpdate.</summary>
        public static float deltaTime => inFixedStep ? fixedDeltaTime : unscaledDeltaTime * timeScale;
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>Progress rises 0.1 a frame and stops at 0.9 until activation is allowed.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        public float progress { get; internal set; }
        public bool allowSceneActivation = true;
        internal bool isDone => progress >= 1;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { scene = sceneName };
            Engine.loads.Add(op);
            return op;
        }
    }
}
