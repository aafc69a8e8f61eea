// Stands in for UnityEngine.GameObject: components, active state (OnEnable/OnDisable), Find with the scene's holders, tags, SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab;
        bool active = true;
        /// <summary>
        /// The tag is a plain field in this stub, so any string is stored and compared as is,
        /// unlike Unity, whose tag setter throws for a tag that is not defined in the project.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            // Every object built through these constructors starts with a RectTransform as its
            // transform here, unlike Unity, which gives such objects a plain Transform.
            AddInternal(new RectTransform());
            Engine.Register(this);
            foreach (var t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }
        GameObject(bool bare) { }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool isStatic { get; set; }
        public bool CompareTag(string t) => tag == t;

        // ---- components ----
        void AddInternal(Component c) { c.gameObject = this; components.Add(c); }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            AddInternal(c);
            if (c is MonoBehaviour mb) Engine.Attached(mb);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        static readonly Dictionary<string, Type> engineTypes = new Dictionary<string, Type>();
        internal static bool IsEngineType(Type t) =>
            t.Assembly == typeof(Object).Assembly && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract
            && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && !typeof(Transform).IsAssignableFrom(t);

        Component Existing(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);

        public Component GetComponent(Type type)
        {
            if (destroyed) return null;
            var c = Existing(type);
            // A missing built-in component type is created, attached and returned here, unlike
            // Unity, where GetComponent gives null when no such component is attached.
            if (c == null && IsEngineType(type)) c = AddComponent(type);
            return c;
        }
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(string type)
        {
            var c = components.FirstOrDefault(x => !x.destroyed && (x.GetType().Name == type || x.GetType().FullName == type));
            if (c != null) return c;
            if (!engineTypes.TryGetValue(type, out var t))
                engineTypes[type] = t = typeof(Object).Assembly.GetTypes().FirstOrDefault(x => x.Name == type && IsEngineType(x));
            // The lookup by type name also creates a missing built-in component in this stub,
            // where Unity returns null.
            return t != null ? GetComponent(t) : null;
        }
        public Component[] GetComponents(Type type) => components.Where(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray();
        public T[] GetComponents<T>() => GetComponents(typeof(T)).Cast<T>().ToArray();

        public Component GetComponentInChildren(Type type) => GetComponentsInChildren(type, false).FirstOrDefault();
        public T GetComponentInChildren<T>() => (T)(object)GetComponentInChildren(typeof(T));
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            var list = new List<Component>();
            Collect(this, type, includeInactive, list);
            return list.ToArray();
        }
        static void Collect(GameObject go, Type type, bool inactive, List<Component> list)
        {
            if (!inactive && !go.activeInHierarchy) return;
            list.AddRange(go.GetComponents(type));
            foreach (var ch in go.transform.children.ToList()) Collect(ch.gameObject, type, inactive, list);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
        public Component GetComponentInParent(Type type)
        {
            for (var t = transform; t != null; t = t.parent)
            { var c = t.gameObject.Existing(type); if (c != null) return c; }
            return null;
        }
        public T GetComponentInParent<T>() => (T)(object)GetComponentInParent(typeof(T));

        // ---- active state ----
        public void SetActive(bool value)
        {
            if (value == active) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Engine.ActiveChanged(this, !was);
        }

        // ---- find ----
        public static GameObject Find(string name) => Engine.Find(name);
        public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
        /// <summary>
        /// A tag that is not defined yields an empty array here, and so null from FindWithTag,
        /// unlike Unity, which throws for an undefined tag.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.SceneObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

        // ---- messages ----
        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = Deliver(methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Engine.Print("SendMessage " + methodName + " has no receiver!");
        }
        public void BroadcastMessage(string methodName) => BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void BroadcastMessage(string methodName, object value) => BroadcastMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void BroadcastMessage(string methodName, SendMessageOptions options) => BroadcastMessage(methodName, null, options);
        public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (var go in Subtree().Where(g => g.activeInHierarchy).ToList()) received |= go.Deliver(methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Engine.Print("BroadcastMessage " + methodName + " has no receiver!");
        }
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            for (var t = transform; t != null; t = t.parent) received |= t.gameObject.Deliver(methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Engine.Print("SendMessage " + methodName + " has no receiver!");
        }

        bool Deliver(string methodName, object value)
        {
            bool received = false;
            foreach (var c in components.OfType<MonoBehaviour>().ToList())
            {
                if (c.destroyed) continue;
                var m = Engine.FindMethod(c.GetType(), methodName, value == null ? 0 : 1)
                        ?? (value == null ? null : Engine.FindMethod(c.GetType(), methodName, 0));
                if (m == null) continue;
                received = true;
                try
                {
                    var result = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
                    if (result is System.Collections.IEnumerator e) c.StartCoroutine(e);
                }
                catch (TargetInvocationException ex) { Engine.LogException(ex.InnerException); }
            }
            return received;
        }

        internal IEnumerable<GameObject> Subtree()
        {
            yield return this;
            foreach (var ch in transform.children.ToList())
                foreach (var g in ch.gameObject.Subtree()) yield return g;
        }

        // ---- cloning (Instantiate) ----
        internal GameObject CloneTree(Dictionary<object, object> map)
        {
            var g = new GameObject(true) { tag = tag, layer = layer, active = active };
            g.name = name;
            map[this] = g;
            foreach (var c in components)
            {
                if (c.destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                g.AddInternal(nc);
                map[c] = nc;
            }
            var t = g.transform;
            t.CopyLocal(transform);
            foreach (var ch in transform.children)
                if (!ch.destroyed) ch.gameObject.CloneTree(map).transform.AttachTo(t);
            return g;
        }

        internal void AfterInstantiate()
        {
            var all = Subtree().ToList();
            foreach (var g in all) Engine.Register(g);
            foreach (var g in all)
                foreach (var mb in g.components.OfType<MonoBehaviour>().ToList()) Engine.Attached(mb);
        }
    }
}
