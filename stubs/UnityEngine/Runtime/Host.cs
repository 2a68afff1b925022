// Stand-in for the Unity engine: the host side (Host API, frame loop, messages, scenes) plus Time and Input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine.Advertisements;

namespace UnityEngine
{
    // What Unity's player does: the stand-in-only entry points a host (example, tests) calls.
    public static class Host
    {
        public const string PersistentDataPathVariable = "UNITY_PERSISTENT_DATA_PATH";
        public const string HostsVariable = "UNITY_WWW_HOSTS";
        public static readonly List<string> Log = new List<string>();

        public static void Reset()
        {
            // Objects made by OnDestroy handlers are destroyed too; anything left after a few rounds goes without messages.
            for (int round = 0; round < 5 && Engine.objects.Count > 0; round++)
                foreach (GameObject g in Engine.objects.ToArray()) if (g.tr.parentT == null) Engine.DestroyNow(g);
            foreach (GameObject g in Engine.objects) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
            Engine.objects.Clear();
            Engine.pendingDestroy.Clear();
            Engine.coroutines.Clear();
            Engine.invokes.Clear();
            Engine.scenes.Clear();
            Engine.prefabs.Clear();
            Engine.bundles.Clear();
            Engine.pendingScene = null;
            Engine.asyncLoads.Clear();
            Engine.sceneName = "";
            Engine.frame = 0;
            Time.Reset();
            Input.Clear();
            PlayerPrefs.Reload();
            Advertisement.Reset();
            lock (Log) Log.Clear();
        }

        public static void RegisterScene(string name, Action build) { Engine.scenes[name] = build; }
        public static void RegisterPrefab(string name, Object prefab) { Engine.prefabs[name] = prefab; }
        public static void RegisterAssetBundle(string url, AssetBundle bundle) { Engine.bundles[url] = bundle; }

        public static GameObject NewPrefab(string name, Action<GameObject> build = null)
        {
            Engine.assetDepth++;
            try
            {
                var go = new GameObject(name);
                build?.Invoke(go);
                return go;
            }
            finally { Engine.assetDepth--; }
        }

        public static void Build(Action build)
        {
            Engine.deferDepth++;
            try { build(); }
            finally { Engine.deferDepth--; }
            if (Engine.deferDepth == 0)
                foreach (GameObject g in Engine.objects.ToArray()) Engine.RefreshSelf(g);
        }

        public static void LoadScene(string name) { Engine.LoadSceneNow(name); }

        public static void RunFrames(int count, float deltaTime = 0.02f)
        {
            for (int i = 0; i < count; i++) Engine.Frame(deltaTime);
        }

        internal static void Write(string line)
        {
            Console.WriteLine(line);
            lock (Log) Log.Add(line);
        }
    }

    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>(); // live scene objects, creation order
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        internal static readonly Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();
        internal static readonly List<AsyncOperation> asyncLoads = new List<AsyncOperation>();
        internal static string pendingScene, sceneName = "";
        internal static int assetDepth, deferDepth, frame;
        internal static bool inFrame, inFixedUpdate, inEndOfFrame;

        // ---- frame loop ----
        internal static void Frame(float dt)
        {
            frame++;
            inFrame = true;
            Time.Advance(dt);
            Input.NewFrame();
            try
            {
                LoadPendingScene();
                foreach (MonoBehaviour b in Behaviours())
                    if (b.onEnabled && !b.started && !b.destroyed)
                    {
                        b.started = true;
                        if (Call(b, "Start") is IEnumerator e) b.StartCoroutine(e);
                    }
                inFixedUpdate = true;
                // FixedUpdate runs exactly once per frame, whatever dt is. Unity runs it zero or
                // more times per frame to keep pace with fixedDeltaTime.
                foreach (MonoBehaviour b in Behaviours()) if (b.started && b.onEnabled && !b.destroyed) Call(b, "FixedUpdate");
                inFixedUpdate = false;
                foreach (MonoBehaviour b in Behaviours()) if (b.started && b.onEnabled && !b.destroyed) Call(b, "Update");
                foreach (var inv in invokes.ToArray())
                {
                    if (Time.exactTime < inv.at - 1e-6) continue;
                    invokes.Remove(inv);
                    if (!Object.IsNull(inv.owner)) CallInvoke(inv.owner, inv.method);
                }
                foreach (Coroutine c in coroutines.ToArray()) if (!c.waitEndOfFrame && c.Ready()) c.Step();
                foreach (MonoBehaviour b in Behaviours()) if (b.started && b.onEnabled && !b.destroyed) Call(b, "LateUpdate");
                inEndOfFrame = true;
                foreach (Coroutine c in coroutines.ToArray()) if (c.waitEndOfFrame && c.Ready()) c.Step();
                inEndOfFrame = false;
                coroutines.RemoveAll(c => c.done);
                foreach (Object o in pendingDestroy.ToArray()) DestroyNow(o);
                pendingDestroy.Clear();
                foreach (AsyncOperation op in asyncLoads.ToArray()) op.Tick();
                LoadPendingScene();
            }
            finally { inFrame = inFixedUpdate = inEndOfFrame = false; }
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject g in objects) foreach (Component c in g.components) if (c is MonoBehaviour b) list.Add(b);
            return list;
        }

        internal static List<Object> FindAll(Type type)
        {
            var list = new List<Object>();
            foreach (GameObject g in objects)
            {
                if (g.destroyed || !g.activeInHierarchy) continue;
                if (type.IsInstanceOfType(g)) list.Add(g);
                foreach (Component c in g.components) if (!c.destroyed && type.IsInstanceOfType(c)) list.Add(c);
            }
            return list;
        }

        // ---- lifecycle ----
        // Awake on first activation, OnEnable/OnDisable following activeInHierarchy and enabled.
        internal static void Refresh(GameObject g)
        {
            if (g == null || g.isAsset || g.destroyed || deferDepth > 0) return;
            RefreshSelf(g);
            foreach (Transform c in g.tr.children.ToArray()) Refresh(c.go);
        }
        internal static void RefreshSelf(GameObject g)
        {
            foreach (Component c in g.components.ToArray()) if (c is MonoBehaviour b) RefreshBehaviour(b);
        }
        internal static void RefreshBehaviour(MonoBehaviour b)
        {
            GameObject g = b.go;
            if (g == null || g.isAsset || g.destroyed || g.dying || b.destroyed || deferDepth > 0) return;
            bool active = g.activeInHierarchy;
            if (active && !b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
                if (b.destroyed || g.destroyed) return;
                active = g.activeInHierarchy;
            }
            bool want = active && b.enabledFlag && b.awoken;
            if (want && !b.onEnabled) { b.onEnabled = true; Call(b, "OnEnable"); }
            else if (!want && b.onEnabled) { b.onEnabled = false; Call(b, "OnDisable"); }
            if (!active) StopCoroutines(b);
        }

        // ---- destroy ----
        internal static void Destroy(Object o)
        {
            if (Object.IsNull(o) || pendingDestroy.Contains(o)) return;
            pendingDestroy.Add(o);
        }

        internal static void DestroyNow(Object o)
        {
            if (Object.IsNull(o)) return;
            if (o is GameObject g)
            {
                if (g.dying) return;
                var all = new List<GameObject>();
                Collect(g, all);
                foreach (GameObject x in all) x.dying = true;
                foreach (GameObject x in all)
                    foreach (Component c in x.components.ToArray())
                        if (c is MonoBehaviour b && b.onEnabled) { b.onEnabled = false; Call(b, "OnDisable"); }
                foreach (GameObject x in all)
                    foreach (Component c in x.components.ToArray())
                        if (c is MonoBehaviour b && b.awoken) Call(b, "OnDestroy");
                foreach (GameObject x in all)
                {
                    foreach (Component c in x.components) { c.destroyed = true; if (c is MonoBehaviour b) StopCoroutines(b); }
                    x.destroyed = true;
                    objects.Remove(x);
                }
                g.tr.parentT?.children.Remove(g.tr);
            }
            else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (o is Component c)
            {
                if (c is MonoBehaviour b)
                {
                    if (b.onEnabled) { b.onEnabled = false; Call(b, "OnDisable"); }
                    if (b.awoken) Call(b, "OnDestroy");
                    StopCoroutines(b);
                }
                c.destroyed = true;
                c.go?.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void Collect(GameObject g, List<GameObject> into)
        {
            into.Add(g);
            foreach (Transform c in g.tr.children) Collect(c.go, into);
        }

        // ---- messages (by name, most-derived declaration, any access) ----
        static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();

        static MethodInfo[] Declared(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out MethodInfo[] found)) return found;
            found = new MethodInfo[0];
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var ms = Array.FindAll(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly), m => m.Name == name);
                if (ms.Length > 0) { found = ms; break; }
            }
            return methodCache[(type, name)] = found;
        }

        static MethodInfo Pick(Type type, string name, int args)
        {
            MethodInfo[] ms = Declared(type, name);
            return Array.Find(ms, m => m.GetParameters().Length == args) ?? Array.Find(ms, m => m.GetParameters().Length <= 1);
        }

        // Calls the message on b; the argument (if any) is converted to the parameter's type. Exceptions are logged, as Unity does.
        internal static object Call(MonoBehaviour b, string name, object arg = null, bool hasArg = false)
        {
            MethodInfo m = Pick(b.GetType(), name, hasArg ? 1 : 0);
            return m == null ? null : Invoke(b, m, arg);
        }

        static object Invoke(MonoBehaviour b, MethodInfo m, object arg)
        {
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { Convert(arg, ps[0].ParameterType) };
            try { return m.Invoke(b, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        static object Convert(object v, Type t)
        {
            if (v == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t.IsInstanceOfType(v)) return v;
            if (t.IsEnum) return Enum.Parse(t, v.ToString());
            return System.Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
        }

        internal static void SendMessage(GameObject g, string name, object arg, bool hasArg)
        {
            bool received = false;
            foreach (Component c in g.components.ToArray())
            {
                if (!(c is MonoBehaviour b) || b.destroyed) continue;
                MethodInfo m = Pick(b.GetType(), name, hasArg ? 1 : 0);
                if (m == null) continue;
                received = true;
                Invoke(b, m, arg);
            }
            if (!received) Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        static void CallInvoke(MonoBehaviour b, string name)
        {
            MethodInfo m = Array.Find(Declared(b.GetType(), name), x => x.GetParameters().Length == 0);
            if (m == null) Debug.LogError("Trying to Invoke method: " + b.GetType().Name + "." + name + " couldn't be called.");
            else Invoke(b, m, null);
        }

        internal static void Invoke(MonoBehaviour b, string name, float delay) { invokes.Add((b, name, Time.exactTime + delay)); }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (owner.go == null || !owner.go.activeInHierarchy || owner.destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(owner, routine);
            coroutines.Add(c);
            c.Step();
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines) if ((object)c.owner == owner) c.done = true;
        }

        // ---- scenes ----
        internal static void LoadSceneNow(string name)
        {
            pendingScene = null;
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && g.tr.parentT == null && !g.keepOnLoad) DestroyNow(g);
            sceneName = name;
            if (scenes.TryGetValue(name, out Action build)) Host.Build(build);
            else Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
        }

        static void LoadPendingScene()
        {
            if (pendingScene != null) LoadSceneNow(pendingScene);
        }
    }

    public static class Time
    {
        internal static double exactTime, realTime;
        static float delta;
        internal static void Reset() { exactTime = realTime = 0; delta = 0; timeScale = 1f; }
        internal static void Advance(float dt)
        {
            delta = dt * timeScale;
            exactTime += delta;
            realTime += dt;
        }
        public static float deltaTime { get { return Engine.inFixedUpdate ? fixedDeltaTime : delta; } }
        public static float time { get { return (float)exactTime; } }
        /// <summary>
        /// Advances only by the dt the host passes to each frame. Unity follows the wall clock.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)realTime; } }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>(), nextDown = new HashSet<KeyCode>(), nextUp = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

        // Stand-in: the host presses or releases a key; GetKeyDown/GetKeyUp see it during the next frame only.
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && held.Add(key)) nextDown.Add(key);
            if (!pressed && held.Remove(key)) nextUp.Add(key);
        }
        public static void SetMouseButton(int button, bool pressed) { SetKey(KeyCode.Mouse0 + button, pressed); }

        internal static void NewFrame()
        {
            down = nextDown; up = nextUp;
            nextDown = new HashSet<KeyCode>(); nextUp = new HashSet<KeyCode>();
        }
        internal static void Clear() { held.Clear(); down.Clear(); up.Clear(); nextDown.Clear(); nextUp.Clear(); }
    }
}
