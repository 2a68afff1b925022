// Stand-in for the Unity engine: GameObject (components, activation, tags, Find, SendMessage).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal Transform tr;
        internal bool activeSelfFlag = true, isAsset, keepOnLoad, dying;
        string tagName = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            isAsset = Engine.assetDepth > 0;
            tr = new RectTransform();
            tr.go = this;
            components.Add(tr);
            if (!isAsset) Engine.objects.Add(this);
        }

        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is accepted here; Unity logs an error for a tag that is not defined and
        /// leaves the tag unchanged.
        /// </summary>
        public string tag { get { return tagName; } set { tagName = value; } }
        /// <summary>
        /// Any value is stored here, while Unity accepts only layers 0 to 31 and logs an error
        /// otherwise.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf { get { return activeSelfFlag; } }
        public bool activeInHierarchy { get { return activeSelfFlag && (tr.parentT == null || tr.parentT.go.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            activeSelfFlag = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type req in new[] { rc.m_Type0, rc.m_Type1 })
                    if (req != null && GetComponent(req) == null) AddComponent(req);
            var c = (Component)Cloner.Create(type);
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour b) Engine.RefreshBehaviour(b);
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components) if (!c.destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            CollectInChildren(this, includeInactive, list);
            return list.ToArray();
        }
        static void CollectInChildren<T>(GameObject g, bool includeInactive, List<T> into)
        {
            if (!includeInactive && !g.activeInHierarchy) return;
            into.AddRange(g.GetComponents<T>());
            foreach (Transform c in g.tr.children) CollectInChildren(c.go, includeInactive, into);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = tr; t != null; t = t.parentT)
            {
                if (!t.go.activeInHierarchy) continue;
                T c = t.go.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public void SendMessage(string methodName) { Engine.SendMessage(this, methodName, null, false); }
        public void SendMessage(string methodName, object value) { Engine.SendMessage(this, methodName, value, true); }

        // Active objects only; "A/B/C" is a path whose first name may be anywhere ("/A/..." = a root).
        public static GameObject Find(string name)
        {
            bool rooted = name.StartsWith("/");
            string[] parts = name.TrimStart('/').Split('/');
            foreach (GameObject g in Engine.objects)
            {
                if (g.destroyed || !g.activeInHierarchy || g.name != parts[parts.Length - 1]) continue;
                Transform t = g.tr;
                int i = parts.Length - 2;
                for (; i >= 0; i--)
                {
                    t = t.parentT;
                    if (t == null || t.go.name != parts[i]) break;
                }
                if (i < 0 && (!rooted || t.parentT == null)) return g;
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null here, while Unity throws an exception.
            foreach (GameObject g in Engine.objects) if (!g.destroyed && g.activeInHierarchy && g.tagName == tag) return g;
            return null;
        }
    }
}
