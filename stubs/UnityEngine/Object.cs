// Stand-in for the Unity engine: UnityEngine.Object (fake null, Destroy, Instantiate, FindObjectOfType) and ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // Fake null: a destroyed object equals null.
        internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object obj) { Engine.Destroy(obj); }
        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (IsNull(go)) return;
            if (go.transform.parent != null) { Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects."); return; }
            go.keepOnLoad = true;
        }

        public static Object Instantiate(Object original) { return Cloner.Instantiate(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Instantiate(original, position, rotation); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Instantiate(original, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Cloner.Instantiate(original, position, rotation); }

        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in Engine.FindAll(type)) return o;
            return null;
        }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object[] FindObjectsOfType(Type type) { return Engine.FindAll(type).ToArray(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return Engine.FindAll(typeof(T)).ConvertAll(o => (T)o).ToArray(); }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
        public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Cloner.Create(type); }
    }

    // Object creation and Instantiate's copies.
    internal static class Cloner
    {
        static readonly Func<object, object> shallow = (Func<object, object>)typeof(object)
            .GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).CreateDelegate(typeof(Func<object, object>));
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // Parameterless constructor if there is one, else an uninitialised object (field initialisers don't run).
        internal static object Create(Type type)
        {
            ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try { return ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        static IEnumerable<FieldInfo> AllFields(Type t)
        {
            for (; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields)) if (!f.IsLiteral) yield return f;
        }

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject root = original as GameObject ?? (original as Component)?.gameObject;
            if (root == null)
            {
                Object copy = original is ScriptableObject ? (Object)DeepCopy(original, new Dictionary<object, object>(ReferenceEqualityComparer.Instance), true) : (Object)shallow(original);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var gos = new List<GameObject>();
            Collect(root, gos);
            foreach (GameObject g in gos)
            {
                // Each clone comes from MemberwiseClone, so every field, private and
                // non-serialized ones included, carries over to the copy. Unity's Instantiate
                // copies only serialized fields.
                map[g] = shallow(g);
                foreach (Component c in g.components) map[c] = shallow(c);
            }
            foreach (object clone in new List<object>(map.Values)) Remap(clone, map);
            foreach (GameObject g in gos)
            {
                var cg = (GameObject)map[g];
                cg.keepOnLoad = false;
                cg.isAsset = Engine.assetDepth > 0;
                foreach (Component c in cg.components) if (c is MonoBehaviour b) b.ResetState();
                if (!cg.isAsset) Engine.objects.Add(cg);
            }
            var croot = (GameObject)map[root];
            croot.name = root.name + "(Clone)";
            Transform t = croot.transform;
            t.parentT = null;
            t.localPosition = position ?? root.transform.position;
            t.localRotation = rotation ?? root.transform.rotation;
            Engine.Refresh(croot);
            return (Object)map[original];
        }

        static void Collect(GameObject g, List<GameObject> into)
        {
            into.Add(g);
            foreach (Transform c in g.transform.children) Collect(c.gameObject, into);
        }

        // References into the copied hierarchy point to the copies; arrays and lists are copied.
        static void Remap(object clone, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in AllFields(clone.GetType()))
            {
                if (f.FieldType.IsValueType) continue;
                object v = f.GetValue(clone);
                if (v == null) continue;
                if (map.TryGetValue(v, out object m)) f.SetValue(clone, m);
                else if (v is Array a)
                {
                    var copy = (Array)a.Clone();
                    if (a.Rank == 1 && !a.GetType().GetElementType().IsValueType)
                        for (int i = 0; i < copy.Length; i++) { object e = copy.GetValue(i); if (e != null && map.TryGetValue(e, out object me)) copy.SetValue(me, i); }
                    f.SetValue(clone, copy);
                }
                else if (v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(Dictionary<,>))
                    f.SetValue(clone, Activator.CreateInstance(v.GetType(), v));
                else if (v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
                {
                    var list = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object e in (IList)v) list.Add(e != null && map.TryGetValue(e, out object me) ? me : e);
                    f.SetValue(clone, list);
                }
            }
        }

        // Deep copy for ScriptableObjects: plain objects, arrays and lists copied; engine objects, strings, delegates, types shared.
        static object DeepCopy(object v, Dictionary<object, object> map, bool root = false)
        {
            if (v == null || v is string || v is Delegate || v is MemberInfo || (!root && v is Object)) return v;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || t.IsPointer) return v;
            if (map.TryGetValue(v, out object done)) return done;
            if (v is Array a)
            {
                var ca = (Array)a.Clone();
                map[v] = ca;
                if (a.Rank == 1 && !t.GetElementType().IsPrimitive)
                    for (int i = 0; i < ca.Length; i++) ca.SetValue(DeepCopy(ca.GetValue(i), map), i);
                return ca;
            }
            object copy = shallow(v);
            map[v] = copy;
            foreach (FieldInfo f in AllFields(t))
            {
                if (f.FieldType.IsPrimitive || f.FieldType.IsEnum || f.FieldType == typeof(string)) continue;
                object fv = f.GetValue(copy), nv = DeepCopy(fv, map);
                if (!ReferenceEquals(fv, nv)) f.SetValue(copy, nv);
            }
            return copy;
        }
    }
}
