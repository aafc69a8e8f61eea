// Stands in for UnityEngine.Object: fake null, name, Instantiate (with reference remapping), Destroy at end of frame, FindObjectsOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Copies Unity's fake null: a destroyed object compares equal to null and converts to false.
    /// Instantiate clones a GameObject tree and then copies the fields of each component other than
    /// a Transform, redirecting references through the shared map to the cloned objects. An asset
    /// is cloned shallowly instead.
    /// </summary>
    public class Object
    {
        static int nextId;
        readonly int id = ++nextId;
        string objName = "";
        internal bool destroyed;
        internal bool dontDestroyOnLoad;

        public virtual string name { get { return objName; } set { objName = value; } }
        public int GetInstanceID() => id;
        public override string ToString() => name + " (" + GetType().FullName + ")";
        public override bool Equals(object o) => o is Object ob ? this == ob : (o == null && IsNull(this));
        public override int GetHashCode() => id;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        // ---- Instantiate ----
        public static Object Instantiate(Object original) => Clone(original, null, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, position, rotation, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) => Clone(original, position, rotation, parent);
        public static Object Instantiate(Object original, Transform parent) => Clone(original, null, null, parent);
        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, position, rotation, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, null, null, parent);

        static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {   // an asset (Material, Texture...): a shallow copy
                var copy = (Object)original.MemberwiseCloneObject();
                copy.destroyed = false;
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject clone = srcGo.CloneTree(map);
            clone.name = srcGo.name + "(Clone)";
            // copy the fields of every component, remapping references into the clone
            foreach (var pair in map.ToList())
                if (pair.Key is Component src && !(src is Transform))
                    CopyFields(src, (Component)pair.Value, map);
            Transform t = clone.transform;
            // With a parent but no position, worldPositionStays is true here, so the clone keeps
            // its world pose. Unity's Instantiate(original, parent) defaults to
            // instantiateInWorldSpace false, which keeps the local values instead.
            if (parent != null) t.SetParent(parent, position == null);
            if (position != null) { t.position = position.Value; t.rotation = rotation.Value; }
            clone.AfterInstantiate();
            return original is GameObject ? clone : (Object)map[original];
        }

        object MemberwiseCloneObject() => MemberwiseClone();

        /// <summary>
        /// Unity copies only serialized fields. This copies every instance field, private and
        /// non-serialized ones too, except those marked EngineState. A value Remap passes through
        /// unchanged, such as a Dictionary, ends up shared by the original and the clone.
        /// </summary>
        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(EngineStateAttribute), false)) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), f.FieldType, map));
                }
        }

        static object Remap(object v, Type fieldType, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : v;
            // listeners added at run time are not serialized: a clone's events start empty, as in Unity
            if (v is UnityEngine.Events.UnityEventBase) return Activator.CreateInstance(v.GetType(), true);
            if (v is Array a)
            {
                var na = (Array)a.Clone();
                if (!a.GetType().GetElementType().IsValueType)
                    for (int i = 0; i < na.Length; i++) na.SetValue(Remap(a.GetValue(i), null, map), i);
                return na;
            }
            if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in list) nl.Add(Remap(e, null, map));
                return nl;
            }
            // plain [Serializable] classes are copied like Unity's serializer does
            Type vt = v.GetType();
            if (!vt.IsValueType && vt.IsDefined(typeof(SerializableAttribute), false) && vt.Assembly != typeof(object).Assembly && !(v is Delegate))
            {
                object copy = Activator.CreateInstance(vt, true);
                CopyFields(v, copy, map);
                return copy;
            }
            return v;
        }

        // ---- Destroy ----
        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Engine.ScheduleDestroy(obj, t);
        }
        public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Engine.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.dontDestroyOnLoad = true;
        }

        // ---- Find ----
        public static Object[] FindObjectsOfType(Type type)
        {
            var result = new List<Object>();
            foreach (var go in Engine.SceneObjects())
                if (go.activeInHierarchy)
                {
                    if (type.IsInstanceOfType(go)) result.Add(go);
                    foreach (var c in go.components) if (type.IsInstanceOfType(c) && !c.destroyed) result.Add(c);
                }
            return result.ToArray();
        }
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
    }

    /// Marks engine bookkeeping fields that Instantiate must not copy.
    [AttributeUsage(AttributeTargets.Field)]
    internal class EngineStateAttribute : Attribute { }
}
