// The host's part of the Unity engine stand-in: it plays the Unity player. It keeps every object,
// sends the messages in Unity's order, runs the frame loop, coroutines, Invoke timers, scene loads
// and destroys, and lets the host (tests, the example) register scenes and assets and feed input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static partial class EngineHost
    {
        internal const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        // Hooks for the other stand-ins: static state to clear, physics, mouse messages, tweens.
        internal static event Action Resetting;
        internal static event Action<float> FixedStep;
        internal static event Action MouseStep;
        internal static event Action<float> TweenStep;

        private static readonly List<GameObject> s_Objects = new List<GameObject>();
        private static readonly List<Behaviour> s_Behaviours = new List<Behaviour>();
        private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        private static readonly List<InvokeTimer> s_Invokes = new List<InvokeTimer>();
        private static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        private static readonly List<AsyncOperation> s_Loads = new List<AsyncOperation>();
        private static readonly List<object> s_Deferred = new List<object>();
        private static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
        private static readonly List<string> s_Log = new List<string>();
        private static string s_PendingScene;
        private static int s_Suspended;
        private static float s_FixedTime;

        private class InvokeTimer
        {
            public MonoBehaviour owner;
            public string method;
            public float time;
            public float repeat;
        }

        internal static string activeScene = "";

        // True once Application.Quit has been called.
        public static bool QuitRequested { get; internal set; }

        // The last address Application.OpenURL opened.
        public static string LastOpenedURL { get; internal set; }

        // Every line Debug wrote since the last Reset.
        public static string[] LogLines
        {
            get { lock (s_Log) { return s_Log.ToArray(); } }
        }

        internal static void WriteLog(string line)
        {
            lock (s_Log)
            {
                s_Log.Add(line);
                Console.WriteLine(line);
            }
        }

        // Forgets every object, scene, asset, timer, log line, key and input state.
        public static void Reset()
        {
            Resetting?.Invoke();
            foreach (GameObject go in s_Objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) { c.destroyed = true; }
            }
            s_Objects.Clear();
            s_Behaviours.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_Destroys.Clear();
            s_Scenes.Clear();
            s_Loads.Clear();
            s_Deferred.Clear();
            s_Suspended = 0;
            s_PendingScene = null;
            s_FixedTime = 0f;
            activeScene = "";
            lock (s_Log) { s_Log.Clear(); }
            QuitRequested = false;
            LastOpenedURL = null;
            Time.Reset();
            Input.Reset();
            Screen.width = 1920;
            Screen.height = 1080;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Resources.Reset();
            PlayerPrefs.DeleteAll();
        }

        // A scene is code that builds its objects; its behaviours wake once it is built.
        public static void RegisterScene(string name, Action build)
        {
            s_Scenes[name] = build;
        }

        // Makes an object loadable with Resources.Load(path).
        public static void AddAsset(string path, Object asset)
        {
            Resources.Add(path, asset);
        }

        // A prefab asset at a Resources path: its scripts never run; Instantiate makes live copies.
        // Build its children under it before adding their components.
        public static GameObject MakePrefab(string path)
        {
            var go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
            go.isAsset = true;
            s_Objects.Remove(go);
            Resources.Add(path, go);
            return go;
        }

        // Swaps to the scene at once (the player's first load).
        public static void LoadScene(string name)
        {
            SwapScene(name);
        }

        public static void Step(float deltaTime = 0.02f)
        {
            Time.BeginFrame(deltaTime);
            Input.BeginFrame();
            ProcessSceneLoads();
            foreach (Behaviour b in s_Behaviours.ToArray())
            {
                if (b.enableSent && !b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Call(b, "Start", null);
                }
            }
            s_FixedTime += Time.deltaTime;
            // Unlike Unity, which caps the time one frame can give to physics with
            // Time.maximumDeltaTime, every fixed step that a long frame covers runs here. For
            // example, Step(1f) with a fixedDeltaTime of 0.02 gives 50 FixedUpdate calls.
            while (s_FixedTime >= Time.fixedDeltaTime - 1e-5f)
            {
                s_FixedTime -= Time.fixedDeltaTime;
                float saved = Time.deltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Broadcast("FixedUpdate", null);
                FixedStep?.Invoke(Time.fixedDeltaTime);
                Time.deltaTime = saved;
            }
            MouseStep?.Invoke();
            Broadcast("Update", null);
            RunCoroutines(false);
            RunInvokes();
            TweenStep?.Invoke(Time.deltaTime);
            Broadcast("LateUpdate", null);
            GUI.BeginFrame();
            Broadcast("OnGUI", null);
            RunCoroutines(true);
            ProcessDestroys();
            Input.EndFrame();
        }

        // Runs frames for the given (unscaled) seconds, or until Application.Quit.
        public static void Run(float seconds, float deltaTime = 0.02f)
        {
            for (float t = 0f; t < seconds - 1e-4f && !QuitRequested; t += deltaTime) { Step(deltaTime); }
        }

        // Runs frames, letting real time pass, until the condition holds (work on other threads,
        // web requests) or the real-time limit passes. Returns the condition.
        public static bool RunUntil(Func<bool> condition, float realSeconds = 10f, float deltaTime = 0.02f)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(realSeconds);
            while (!condition())
            {
                if (DateTime.UtcNow > end || QuitRequested) { return false; }
                Step(deltaTime);
                System.Threading.Thread.Sleep(2);
            }
            return true;
        }

        public static void PressKey(KeyCode key)
        {
            Input.Queue(() => Input.KeyEvent(key, true));
        }

        public static void ReleaseKey(KeyCode key)
        {
            Input.Queue(() => Input.KeyEvent(key, false));
        }

        public static void MouseDown(Vector2 screenPoint, int button = 0)
        {
            Input.Queue(() => Input.MouseEvent(screenPoint, button, true));
        }

        public static void MouseUp(Vector2 screenPoint, int button = 0)
        {
            Input.Queue(() => Input.MouseEvent(screenPoint, button, false));
        }

        public static void MoveMouse(Vector2 screenPoint)
        {
            Input.Queue(() => Input.mousePosition = screenPoint);
        }

        public static void SetMouseAxes(float x, float y)
        {
            Input.mouseX = x;
            Input.mouseY = y;
        }

        public static void SetAcceleration(Vector3 acceleration)
        {
            Input.acceleration = acceleration;
        }

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        public static void SetInternetReachability(NetworkReachability reachability)
        {
            Application.internetReachability = reachability;
        }

        // The phone leaves (true) or comes back to (false) the app.
        public static void PauseApplication(bool paused)
        {
            Broadcast("OnApplicationPause", paused);
        }

        internal static void Register(GameObject go)
        {
            s_Objects.Add(go);
        }

        internal static void Register(Behaviour b)
        {
            s_Behaviours.Add(b);
        }

        internal static List<GameObject> SceneObjects()
        {
            s_Objects.RemoveAll(o => o.destroyed);
            return new List<GameObject>(s_Objects);
        }

        internal static void SuspendActivation()
        {
            s_Suspended++;
        }

        internal static void ResumeActivation()
        {
            if (--s_Suspended > 0) { return; }
            object[] deferred = s_Deferred.ToArray();
            s_Deferred.Clear();
            foreach (object o in deferred)
            {
                if (o is Behaviour b) { Activate(b); }
                else { ActivateHierarchy((GameObject)o); }
            }
        }

        internal static void ActivationChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (now == was) { return; }
            if (now) { ActivateHierarchy(go); }
            else { DeactivateHierarchy(go); }
        }

        internal static void ActivateHierarchy(GameObject go)
        {
            if (s_Suspended > 0) { s_Deferred.Add(go); return; }
            if (!go.activeInHierarchy) { return; }
            foreach (Component c in go.components.ToArray())
            {
                if (c is Behaviour b) { Activate(b); }
            }
            foreach (Transform child in go.transform) { ActivateHierarchy(child.gameObject); }
        }

        private static void DeactivateHierarchy(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb) { StopCoroutines(mb); }
                if (c is Behaviour b) { Deactivate(b); }
            }
            foreach (Transform child in go.transform) { DeactivateHierarchy(child.gameObject); }
        }

        // Awake once the object is first active, then OnEnable when enabled.
        internal static void Activate(Behaviour b)
        {
            if (s_Suspended > 0) { s_Deferred.Add(b); return; }
            if (b.destroyed || !b.gameObject.activeInHierarchy) { return; }
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake", null);
            }
            if (b.enabled && !b.enableSent && b.gameObject.activeInHierarchy && !b.destroyed)
            {
                b.enableSent = true;
                Call(b, "OnEnable", null);
            }
        }

        internal static void Deactivate(Behaviour b)
        {
            if (!b.enableSent) { return; }
            b.enableSent = false;
            Call(b, "OnDisable", null);
        }

        private static MethodInfo FindMethod(Type type, string name, bool withArgument)
        {
            string key = type.FullName + ":" + name + ":" + withArgument;
            if (s_Methods.TryGetValue(key, out MethodInfo found)) { return found; }
            for (Type t = type; t != null && t != typeof(Behaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(AnyInstance | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethod) { continue; }
                    int count = m.GetParameters().Length;
                    if (count == (withArgument ? 1 : 0) || (found == null && count <= 1)) { found = m; }
                }
                if (found != null) { break; }
            }
            s_Methods[key] = found;
            return found;
        }

        // Calls a message by name on one component, any access level. False when it has none.
        internal static bool Call(Component c, string name, object argument)
        {
            MethodInfo m = FindMethod(c.GetType(), name, argument != null);
            if (m == null) { return false; }
            try
            {
                object[] args = m.GetParameters().Length == 1 ? new object[] { argument } : null;
                object result = m.Invoke(c, args);
                if (result is IEnumerator routine && c is MonoBehaviour mb) { mb.StartCoroutine(routine); }
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
            }
            return true;
        }

        internal static void LogException(Exception e)
        {
            WriteLog("Exception: " + e);
        }

        private static void Broadcast(string name, object argument)
        {
            foreach (Behaviour b in s_Behaviours.ToArray())
            {
                if (b.enableSent && (b.started || argument != null) && b.isActiveAndEnabled) { Call(b, name, argument); }
            }
            s_Behaviours.RemoveAll(b => b.destroyed);
        }

        internal static void SendQuit()
        {
            QuitRequested = true;
            foreach (Behaviour b in s_Behaviours.ToArray())
            {
                if (b.enableSent) { Call(b, "OnApplicationQuit", null); }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            s_Coroutines.Add(co);
            Advance(co);
            return co;
        }

        private static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in s_Coroutines)
            {
                if (co.owner == owner) { co.stopped = true; }
            }
        }

        private static void Advance(Coroutine co)
        {
            co.lastFrame = Time.frameCount;
            while (true)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    LogException(e);
                    co.done = true;
                    return;
                }
                if (co.stopped) { return; }
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { co.done = true; return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction))
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.waitingOn = y;
                if (y is WaitForSeconds w) { co.resumeTime = Time.time + w.seconds; }
                return;
            }
        }

        private static bool Ready(Coroutine co, bool endOfFrame)
        {
            object w = co.waitingOn;
            if (w is WaitForEndOfFrame) { return endOfFrame; }
            if (endOfFrame || co.lastFrame == Time.frameCount) { return false; }
            if (w is WaitForSeconds) { return Time.time >= co.resumeTime - 1e-5f; }
            if (w is AsyncOperation op) { return op.isDone; }
            if (w is CustomYieldInstruction custom) { return !custom.keepWaiting; }
            if (w is Coroutine other) { return other.done || other.stopped; }
            return true;
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.owner.destroyed) { co.stopped = true; }
                if (co.done || co.stopped || !Ready(co, endOfFrame)) { continue; }
                Advance(co);
            }
            s_Coroutines.RemoveAll(co => co.done || co.stopped);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            s_Invokes.Add(new InvokeTimer { owner = owner, method = method, time = Time.time + time, repeat = repeat });
        }

        private static void RunInvokes()
        {
            foreach (InvokeTimer timer in s_Invokes.ToArray())
            {
                if (timer.owner.destroyed) { s_Invokes.Remove(timer); continue; }
                if (Time.time < timer.time - 1e-5f || !s_Invokes.Contains(timer)) { continue; }
                if (timer.repeat > 0f) { timer.time += timer.repeat; }
                else { s_Invokes.Remove(timer); }
                // If the owner has no method of that name, Call returns false and nothing is
                // logged, unlike Unity, which logs that the invoked method couldn't be called.
                Call(timer.owner, timer.method, null);
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            s_Destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        private static void ProcessDestroys()
        {
            foreach (KeyValuePair<Object, float> pair in s_Destroys.ToArray())
            {
                if (Time.time < pair.Value - 1e-5f) { continue; }
                s_Destroys.Remove(pair);
                DestroyNow(pair.Key);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) { return; }
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) { DeactivateHierarchy(go); }
                go.transform.SetParent(null, false);
                DestroyHierarchy(go);
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b)
                {
                    Deactivate(b);
                    if (b.awoken) { Call(b, "OnDestroy", null); }
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void DestroyHierarchy(GameObject go)
        {
            foreach (Transform child in go.transform) { DestroyHierarchy(child.gameObject); }
            foreach (Component c in go.components.ToArray())
            {
                if (c is Behaviour b && b.awoken) { Call(b, "OnDestroy", null); }
                c.destroyed = true;
            }
            go.destroyed = true;
        }

        internal static bool HasScene(string name)
        {
            if (s_Scenes.ContainsKey(name)) { return true; }
            Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
            return false;
        }

        internal static void QueueLoad(string name)
        {
            s_PendingScene = name;
        }

        internal static void QueueLoad(AsyncOperation op)
        {
            s_Loads.Add(op);
        }

        private static void ProcessSceneLoads()
        {
            if (s_PendingScene != null)
            {
                string name = s_PendingScene;
                s_PendingScene = null;
                SwapScene(name);
            }
            foreach (AsyncOperation op in s_Loads.ToArray())
            {
                if (!op.Advance()) { continue; }
                s_Loads.Remove(op);
                SwapScene(op.sceneName);
                op.Finish();
            }
        }

        // Destroys every object not kept with DontDestroyOnLoad and builds the new scene.
        private static void SwapScene(string name)
        {
            foreach (GameObject go in SceneObjects())
            {
                if (go.transform.parent == null && !go.keepOnLoad && !go.isAsset) { DestroyNow(go); }
            }
            activeScene = name;
            SuspendActivation();
            try
            {
                s_Scenes[name]();
            }
            finally
            {
                ResumeActivation();
            }
        }
    }
}
