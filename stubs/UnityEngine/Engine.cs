// Stand-in only (not Unity's): the engine's loop — scene registry, life cycle, coroutines, Invoke, Destroy, scene loading, holders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Drives every scene object by hand. Objects register themselves, and MonoBehaviour messages
    /// are found by reflection and cached per type, name and argument count. Each Frame advances
    /// Time, then calls Start, FixedUpdate and Update, runs due Invokes and coroutines, then
    /// LateUpdate, end-of-frame coroutines and finally due Destroys. While LoadScene runs the
    /// SceneLoader, Loading is set and new behaviours are queued, then woken together once the
    /// scene is built. Prefabs sit outside the scene: they get no messages, are not found and are
    /// not destroyed by loads. Reset clears all of this state and the static helpers between tests.
    /// </summary>
    public static class Engine
    {
        public static Action<string> SceneLoader;
        public static Action<string> Print = Console.WriteLine;
        public static bool Loading;
        public static bool QuitRequested;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> deferred = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<(Object obj, float time)> destroys = new List<(Object, float)>();
        static readonly HashSet<GameObject> holders = new HashSet<GameObject>();
        internal static string activeScene = "";
        const float Epsilon = 1e-4f;   // float time sums (0.02 * n) land a hair short of the due time

        class InvokeEntry { public MonoBehaviour Owner; public string Name; public float Time; public float Repeat; }

        // ---- registry ----
        static readonly HashSet<GameObject> registered = new HashSet<GameObject>();
        internal static void Register(GameObject go) { if (registered.Add(go)) objects.Add(go); }
        static bool IsPrefab(GameObject go) => go.transform.root.gameObject.isPrefab;
        static bool InScene(GameObject g) => !g.destroyed && !IsPrefab(g);
        internal static IEnumerable<GameObject> SceneObjects() => objects.Where(InScene).ToList();
        static bool Alive(MonoBehaviour mb) => !mb.destroyed && mb.attached && !IsPrefab(mb.gameObject);

        public static void MarkHolder(GameObject go) => holders.Add(go);

        /// Stand-in: takes an object out of the scene as a prefab (an asset: no life cycle, not found, kept across scene loads).
        public static GameObject MakePrefab(GameObject go) { go.isPrefab = true; return go; }
        /// Stand-in: a new empty prefab root to build a prefab under.
        public static GameObject NewPrefab(string name) { var g = new GameObject(name); g.isPrefab = true; return g; }

        // ---- life cycle ----
        internal static void Attached(MonoBehaviour mb)
        {
            if (IsPrefab(mb.gameObject)) return;
            mb.attached = true;
            behaviours.Add(mb);
            if (Loading) { deferred.Add(mb); return; }
            if (mb.gameObject.activeInHierarchy) AwakeAndEnable(mb);
        }

        static void AwakeAndEnable(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            foreach (var g in Changed(go).ToList())
                foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (!Alive(mb)) continue;
                    if (nowActive)
                    {
                        if (Loading && !mb.awoken) continue;
                        AwakeAndEnable(mb);
                    }
                    else
                    {
                        if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
                        StopCoroutines(mb, c => true);
                    }
                }
        }
        // the objects of the subtree whose activeInHierarchy follows go's (those active themselves, under active ones)
        static IEnumerable<GameObject> Changed(GameObject go)
        {
            yield return go;
            foreach (var ch in go.transform.children.ToList())
                if (ch.gameObject.activeSelf)
                    foreach (var g in Changed(ch.gameObject)) yield return g;
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (!Alive(mb) || !mb.gameObject.activeInHierarchy) return;
            if (mb.enabled) AwakeAndEnable(mb);
            else if (mb.awoken) Call(mb, "OnDisable");
        }

        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name, args), out var found)) return found;
            MethodInfo m = null;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            return methods[(type, name, args)] = m;
        }

        /// Calls a message method by name (any visibility); an IEnumerator result starts as a coroutine. Exceptions are logged, as Unity does.
        internal static object Call(MonoBehaviour mb, string name, params object[] args)
        {
            var m = FindMethod(mb.GetType(), name, args.Length);
            if (m == null) return null;
            try
            {
                var r = m.Invoke(mb, args.Length == 0 ? null : args);
                if (r is IEnumerator e) StartCoroutine(mb, e, name);
                return r;
            }
            catch (TargetInvocationException ex) { LogException(ex.InnerException); return null; }
        }

        internal static void LogException(Exception ex)
        {
            Print("Exception: " + ex.GetType().Name + ": " + ex.Message + "\n" + ex.StackTrace);
        }

        /// Stand-in: sends OnApplicationFocus(focus) to every active behaviour.
        public static void ApplicationFocus(bool focus)
        {
            foreach (var mb in behaviours.ToList())
                if (Alive(mb) && mb.isActiveAndEnabled) Call(mb, "OnApplicationFocus", focus);
        }

        /// Stand-in: a collision sent by the host or a test: OnCollisionEnter(Collision) on target's active behaviours.
        public static void Collide(GameObject target, GameObject other)
        {
            foreach (var mb in target.components.OfType<MonoBehaviour>().ToList())
                if (Alive(mb) && mb.isActiveAndEnabled) Call(mb, "OnCollisionEnter", new Collision(other));
        }

        // ---- the frame ----
        public static void Frame(float dt = 0.02f)
        {
            Time.Advance(dt);
            foreach (var mb in Live())
                if (!mb.started && mb.awoken && Live(mb)) { mb.started = true; Call(mb, "Start"); }
            // Unlike Unity, which calls FixedUpdate once per elapsed fixed step (possibly none or
            // several in a frame), FixedUpdate runs exactly once each Frame whatever dt is.
            foreach (var mb in Live()) if (mb.started && Live(mb)) Call(mb, "FixedUpdate");
            foreach (var mb in Live()) if (mb.started && Live(mb)) Call(mb, "Update");
            RunInvokes();
            foreach (var c in coroutines.ToList())
                if (!c.Done && !c.EndOfFrame && Due(c)) Step(c);
            foreach (var mb in Live()) if (mb.started && Live(mb)) Call(mb, "LateUpdate");
            foreach (var c in coroutines.ToList())
                if (!c.Done && c.EndOfFrame) { c.EndOfFrame = false; Step(c); }
            coroutines.RemoveAll(c => c.Done);
            RunDestroys();
            Input.EndFrame();
        }

        public static void Run(float seconds, float dt = 0.02f)
        {
            float end = Time.unscaledTime + seconds - dt * 0.01f;
            while (Time.unscaledTime < end && !QuitRequested) Frame(dt);
        }

        static List<MonoBehaviour> Live() => behaviours.Where(Live).ToList();
        static bool Live(MonoBehaviour mb) => Alive(mb) && mb.isActiveAndEnabled;

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { Owner = owner, Routine = routine, MethodName = methodName };
            c.Stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static bool Due(Coroutine c)
        {
            if (c.WaitingFor != null) return c.WaitingFor.Done;
            return Time.frameCount >= c.ResumeFrame && Time.time >= c.ResumeTime - Epsilon;
        }

        static void Step(Coroutine c)
        {
            c.WaitingFor = null; c.ResumeTime = float.NegativeInfinity;
            while (!c.Done)
            {
                var top = c.Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { LogException(ex); more = false; c.Stack.Clear(); }
                if (!more)
                {
                    if (c.Stack.Count > 0) c.Stack.Pop();
                    if (c.Stack.Count == 0) c.Done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { c.Stack.Push(nested); continue; }
                if (y is Coroutine other) { if (other.Done) continue; c.WaitingFor = other; return; }
                if (y is WaitForSeconds w) c.ResumeTime = Time.time + w.seconds;
                if (y is WaitForEndOfFrame) { c.EndOfFrame = true; return; }
                c.ResumeFrame = Time.frameCount + 1;
                return;
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var c in coroutines.ToList())
                if (c.Owner == (object)owner && which(c)) c.Done = true;
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour mb, string name, float time, float repeat) =>
            invokes.Add(new InvokeEntry { Owner = mb, Name = name, Time = Time.time + time, Repeat = repeat });
        internal static void CancelInvoke(MonoBehaviour mb, string name) =>
            invokes.RemoveAll(i => i.Owner == (object)mb && (name == null || i.Name == name));
        internal static bool IsInvoking(MonoBehaviour mb, string name) =>
            invokes.Any(i => i.Owner == (object)mb && (name == null || i.Name == name));

        static void RunInvokes()
        {
            foreach (var i in invokes.ToList())
            {
                if (!invokes.Contains(i)) continue;
                if (i.Owner.destroyed) { invokes.Remove(i); continue; }
                if (i.Time > Time.time + Epsilon) continue;
                if (i.Repeat > 0) i.Time += i.Repeat; else invokes.Remove(i);
                if (FindMethod(i.Owner.GetType(), i.Name, 0) == null)
                    Print("Trying to Invoke method: " + i.Owner.GetType().Name + "." + i.Name + " couldn't be called.");
                else Call(i.Owner, i.Name);
            }
        }

        // ---- Destroy ----
        internal static void ScheduleDestroy(Object obj, float t) => destroys.Add((obj, Time.time + t));

        static void RunDestroys()
        {
            foreach (var d in destroys.ToList())
                if (d.time <= Time.time + Epsilon) { destroys.Remove(d); if (!d.obj.destroyed) DestroyNow(d.obj); }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                var all = go.Subtree().ToList();
                foreach (var g in all)
                    if (g.activeInHierarchy)
                        foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
                            if (Alive(mb) && mb.awoken && mb.enabled) Call(mb, "OnDisable");
                foreach (var g in all)
                    foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
                        if (Alive(mb) && mb.awoken) Call(mb, "OnDestroy");
                go.transform.Detach();
                foreach (var g in all)
                {
                    foreach (var c in g.components) Dead(c);
                    g.destroyed = true;
                    objects.Remove(g);
                    registered.Remove(g);
                }
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb && Alive(mb) && mb.awoken)
                {
                    if (mb.isActiveAndEnabled) Call(mb, "OnDisable");
                    Call(mb, "OnDestroy");
                }
                c.gameObject?.components.Remove(c);
                Dead(c);
            }
            else if (obj is Transform) Print("Can't destroy Transform component of '" + obj.name + "'.");
            else obj.destroyed = true;
        }

        static void Dead(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb)
            {
                behaviours.Remove(mb);
                StopCoroutines(mb, x => true);
                CancelInvoke(mb, null);
            }
        }

        // ---- scenes ----
        public static void LoadScene(string name)
        {
            foreach (var g in SceneObjects().Where(g => g.transform.parent == null && !g.dontDestroyOnLoad).ToList())
                if (!g.destroyed) DestroyNow(g);
            destroys.RemoveAll(d => d.obj.destroyed);
            holders.RemoveWhere(h => h.destroyed);
            activeScene = name;
            Loading = true;
            deferred.Clear();
            try { SceneLoader?.Invoke(name); }
            finally { Loading = false; }
            var list = deferred.ToList();
            deferred.Clear();
            foreach (var mb in list)
                if (Alive(mb) && mb.gameObject.activeInHierarchy) AwakeAndEnable(mb);
        }

        public static void Reset()
        {
            foreach (var g in objects.ToList()) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
            objects.Clear(); registered.Clear(); behaviours.Clear(); deferred.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear(); holders.Clear();
            activeScene = ""; Loading = false; QuitRequested = false;
            PlayerPrefs.Reload();
            Time.ResetClock();
            Input.Reset();
            Resources.Clear();
            Application.ResetPlatform();
            RenderSettings.skybox = null;
            Caching.CleanCache();
        }

        // ---- Find ----
        static bool UnderHolder(Transform t)
        {
            for (; t != null; t = t.parent) if (holders.Contains(t.gameObject)) return true;
            return false;
        }

        internal static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (!name.Contains('/'))
                return objects.FirstOrDefault(g => g.name == name && InScene(g) && g.activeInHierarchy);
            bool fromRoot = name.StartsWith("/");
            var parts = name.Trim('/').Split('/');
            var rest = string.Join("/", parts.Skip(1));
            foreach (var g in objects) // a lookup below a holder creates objects, then returns at once
            {
                if (g.name != parts[0] || (fromRoot && g.transform.parent != null) || !InScene(g) || !g.activeInHierarchy) continue;
                var t = rest.Length == 0 ? g.transform : FindBelow(g.transform, rest);
                if (t != null) return t.gameObject;
            }
            return null;
        }

        internal static Transform FindBelow(Transform from, string path)
        {
            Transform t = from;
            foreach (var part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                var next = t.children.FirstOrDefault(c => !c.destroyed && c.name == part);
                if (next == null)
                {
                    // Unlike Unity's GameObject.Find, which only searches, a missing path step
                    // below an object marked with MarkHolder is created here as a new child, so
                    // such lookups always succeed.
                    if (!UnderHolder(t)) return null;
                    var g = new GameObject(part);
                    g.transform.SetParent(t, false);
                    next = g.transform;
                }
                t = next;
            }
            return t;
        }
    }
}
