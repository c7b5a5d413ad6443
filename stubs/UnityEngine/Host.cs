// Plain stand-in for the Unity engine: the host's side, a frame loop on simulated time that sends the
// scripts their messages, loads the scenes a host registers and delivers what the player or device does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal class Invocation { public string method; public float due; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static int building;
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        private static string pendingLevel;
        private static bool inFrame;

        /// <summary>Frame length in seconds of simulated time.</summary>
        public static float FrameTime = 0.02f;
        public static TextWriter Out = Console.Out;
        public static readonly List<string> OpenedUrls = new List<string>();
        public static readonly System.Collections.Concurrent.ConcurrentQueue<string> Log = new System.Collections.Concurrent.ConcurrentQueue<string>();
        public static int QualityLevel;
        public static bool QuitRequested;
        public static string OperatingSystem = "Android OS 8.1.0 / API-27";
        /// <summary>Counts the engine's resets, so plug-in services start afresh with it.</summary>
        public static int Generation { get; private set; }

        /// <summary>Starts a clean engine: no objects, time 0, input released, prefs read from the data folder.</summary>
        public static void Reset(string dataPath)
        {
            foreach (GameObject go in objects.ToList()) go.destroyed = true;
            objects.Clear(); scenes.Clear(); loads.Clear(); OpenedUrls.Clear(); Log.Clear(); Exceptions.Clear();
            Generation++;
            pendingLevel = null; building = 0; inFrame = false; QualityLevel = 0; QuitRequested = false;
            Time.Reset();
            Input.Reset();
            // A fixed seed makes each reset give the same random sequence; Unity seeds differently
            // on each run.
            Random.InitState(1);
            AudioListener.volume = 1f;
            Application.persistentDataPath = dataPath;
            Application.loadedLevelName = "";
            Directory.CreateDirectory(dataPath);
            PlayerPrefs.Load();
        }

        internal static void Print(string line)
        {
            Log.Enqueue(line);
            Out.WriteLine(line);
        }

        /// <summary>The active objects of the scene, in the order they were made.</summary>
        public static IEnumerable<GameObject> Objects { get { return objects.Where(g => g.Live).ToList(); } }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>An asset outside the scene: it gets no messages and Find does not see it.</summary>
        public static GameObject Prefab(string name) { return new GameObject(name) { isAsset = true }; }

        internal static void RequestLoad(string name)
        {
            if (inFrame) pendingLevel = name;
            else LoadLevel(name);
        }

        public static void LoadLevel(string name)
        {
            if (!scenes.TryGetValue(name, out Action build)) throw new ArgumentException("No scene registered as " + name);
            foreach (GameObject go in objects.Where(g => g.InScene && g.transform.parent == null && !g.keptOnLoad && !g.isAsset).ToList())
                go.DestroyHierarchy();
            Application.loadedLevelName = name;
            Print("Level loaded: " + name);
            int first = objects.Count;
            building++;
            try { build(); }
            finally { building--; }
            foreach (GameObject go in objects.Skip(first).ToList())
                if (go.transform.parent == null && go.Live) WakeHierarchy(go);
        }

        internal static AsyncOperation LoadAsync(string name)
        {
            var op = new AsyncOperation(name);
            loads.Add(op);
            return op;
        }

        /// <summary>Runs frames for the given seconds of simulated (unscaled) time.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames && !QuitRequested; i++) Frame();
        }

        public static void Frame()
        {
            inFrame = true;
            try
            {
                Time.Advance(FrameTime);
                StartPending();
                while (Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
                {
                    Time.fixedTime += Time.fixedDeltaTime;
                    Time.inFixedStep = true;
                    foreach (Behaviour b in Running()) Call(b, "FixedUpdate");
                    Time.inFixedStep = false;
                }
                foreach (Behaviour b in Running()) Call(b, "Update");
                foreach (MonoBehaviour m in AllBehaviours().OfType<MonoBehaviour>().ToList())
                {
                    foreach (Invocation inv in m.Invocations.Where(i => i.due <= Time.time + 1e-5f).ToList())
                    {
                        if (m.destroyed) break;
                        m.Invocations.Remove(inv);
                        MethodInfo method = Find(m.GetType(), inv.method, 0);
                        if (method != null) Invoke(method, m, null);
                    }
                    if (!m.gameObject.Live) continue;
                    foreach (Coroutine co in m.Coroutines.ToList())
                    {
                        if (m.destroyed) break;
                        if (co.Ready) Guard(co.Step, m, "coroutine");
                        if (co.done) m.Coroutines.Remove(co);
                    }
                }
                foreach (AsyncOperation op in loads.ToList())
                    if (op.allowSceneActivation) { loads.Remove(op); pendingLevel = op.level; op.Finish(); }
                foreach (Behaviour b in Running()) Call(b, "LateUpdate");
            }
            finally { inFrame = false; Input.EndFrame(); }
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                LoadLevel(level);
            }
        }

        /// <summary>Delivers a message to every script on the object, as a tap, a trigger or a collision does.</summary>
        public static void SendMessage(GameObject target, string message, object arg = null)
        {
            if (!target.Live) return;
            inFrame = true;
            try
            {
                foreach (Component c in target.components.ToList())
                {
                    MethodInfo m = Find(c.GetType(), message, arg == null ? 0 : 1);
                    if (m == null || c.destroyed) continue;
                    object[] args = null;
                    if (arg != null)
                    {
                        Type p = m.GetParameters()[0].ParameterType;
                        args = new[] { arg is string s && p != typeof(string) ? Convert.ChangeType(s, p, System.Globalization.CultureInfo.InvariantCulture) : arg };
                    }
                    object result = Invoke(m, c, args);
                    if (result is IEnumerator routine && c is MonoBehaviour mb) Guard(() => mb.StartCoroutine(routine), c, message);
                }
            }
            finally { inFrame = false; }
            if (pendingLevel != null) { string level = pendingLevel; pendingLevel = null; LoadLevel(level); }
        }

        /// <summary>The player leaves: every script hears OnApplicationQuit and the prefs are written.</summary>
        public static void Quit()
        {
            // Only OnApplicationQuit is sent here; Unity then tears the scene down and sends
            // OnDisable and OnDestroy as well.
            foreach (Behaviour b in AllBehaviours()) Call(b, "OnApplicationQuit");
            PlayerPrefs.Save();
            QuitRequested = true;
        }

        private static IEnumerable<Behaviour> AllBehaviours()
        {
            return objects.Where(g => g.Live).SelectMany(g => g.components).OfType<Behaviour>().Where(b => b.awoken).ToList();
        }

        private static IEnumerable<Behaviour> Running()
        {
            foreach (Behaviour b in AllBehaviours())
                if (b.started && b.enabled && !b.destroyed && b.gameObject.Live) yield return b;
        }

        private static void StartPending()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                var pending = AllBehaviours().Where(b => !b.started && b.enabled).ToList();
                if (pending.Count == 0) return;
                foreach (Behaviour b in pending)
                {
                    if (b.started || b.destroyed || !b.enabled || !b.gameObject.Live) continue;
                    b.started = true;
                    Call(b, "Start");
                }
            }
        }

        internal static Dictionary<Behaviour, bool> LiveStates(GameObject go)
        {
            var states = new Dictionary<Behaviour, bool>();
            Collect(go.transform, states);
            return states;
        }

        private static void Collect(Transform t, Dictionary<Behaviour, bool> states)
        {
            foreach (Component c in t.gameObject.components) if (c is Behaviour b) states[b] = t.gameObject.Live;
            foreach (Transform child in t.children) Collect(child, states);
        }

        internal static void Dispatch(Dictionary<Behaviour, bool> before)
        {
            if (building > 0) return;
            foreach (var pair in before)
            {
                Behaviour b = pair.Key;
                bool now = !b.destroyed && b.gameObject.Live;
                if (now && !pair.Value) Wake(b);
                else if (!now && pair.Value && b.awoken)
                {
                    if (b.enabled) Call(b, "OnDisable");
                    (b as MonoBehaviour)?.Coroutines.Clear();
                }
            }
        }

        internal static void WakeHierarchy(GameObject go)
        {
            foreach (Behaviour b in LiveStates(go).Where(p => p.Value).Select(p => p.Key).ToList()) Wake(b);
        }

        internal static void Wake(Component c)
        {
            if (building > 0 || !(c is Behaviour b) || c.destroyed || !c.gameObject.Live) return;
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (b.enabled && !b.destroyed && b.gameObject.Live) Call(b, "OnEnable");
        }

        internal static void Call(Behaviour b, string message)
        {
            MethodInfo m = Find(b.GetType(), message, 0);
            if (m == null) return;
            object result = Invoke(m, b, null);
            // Any message that returns an IEnumerator becomes a coroutine here, Awake, Update,
            // FixedUpdate and LateUpdate included, whereas Unity refuses to run those as
            // coroutines.
            if (result is IEnumerator routine && b is MonoBehaviour mb) Guard(() => mb.StartCoroutine(routine), b, message);
        }

        /// <summary>A script's exception is logged, as Unity's console does, and the loop goes on.</summary>
        internal static object Invoke(MethodInfo m, object target, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Exception(target, m.Name, e.InnerException); return null; }
        }

        internal static void Guard(Action action, object target, string context)
        {
            try { action(); }
            catch (System.Exception e) when (!(e is TargetInvocationException)) { Exception(target, context, e); }
        }

        private static void Exception(object target, string context, System.Exception e)
        {
            Print("Exception in " + target.GetType().Name + "." + context + ": " + e.GetType().Name + ": " + e.Message);
            if (Environment.GetEnvironmentVariable("HOST_TRACE") != null) Print(e.StackTrace);
            Exceptions.Add(e);
        }

        /// <summary>Exceptions the scripts threw since the engine started.</summary>
        public static readonly List<System.Exception> Exceptions = new List<System.Exception>();

        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo Find(Type type, string name, int parameters)
        {
            if (methods.TryGetValue((type, name, parameters), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
            methods[(type, name, parameters)] = found;
            return found;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private object waitingFor;
        private float resumeAt;
        internal bool done;

        internal Coroutine(IEnumerator routine) { stack.Push(routine); }

        internal bool Ready
        {
            get
            {
                if (waitingFor is WaitForSeconds) return Time.time + 1e-5f >= resumeAt;
                if (waitingFor is AsyncOperation op) return op.isDone;
                if (waitingFor is Coroutine co) return co.done;
                return true;
            }
        }

        internal void Step()
        {
            waitingFor = null;
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                if (!top.MoveNext()) { stack.Pop(); continue; }
                object current = top.Current;
                if (current is IEnumerator nested) { stack.Push(nested); continue; }
                waitingFor = current;
                if (current is WaitForSeconds wait) resumeAt = Time.time + wait.seconds;
                return;
            }
            done = true;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal readonly string level;
        public bool allowSceneActivation = true;
        public bool isDone { get; private set; }
        public float progress { get; private set; }

        /// <summary>
        /// Progress reads 0.9 from the start and stays there until Finish; Unity's climbs from 0
        /// while the scene loads.
        /// </summary>
        internal AsyncOperation(string level) { this.level = level; progress = 0.9f; }
        internal void Finish() { isDone = true; progress = 1f; }
    }
}
