// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour, Transform/RectTransform and the built-in components (they keep what is set).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go?.tr; } }
        public override string name { get { return go != null ? go.name : base.name; } set { if (go != null) go.name = value; else base.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }

        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return go.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
        public void SendMessage(string methodName) { go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;
        public bool enabled
        {
            get { return enabledFlag; }
            set { if (enabledFlag == value) return; enabledFlag = value; if (this is MonoBehaviour b) Engine.RefreshBehaviour(b); }
        }
        public bool isActiveAndEnabled { get { return go != null && go.activeInHierarchy && enabledFlag; } }
    }

    public class MonoBehaviour : Behaviour
    {
        // Engine state: Awake done, Start done, inside OnEnable..OnDisable.
        internal bool awoken, started, onEnabled;
        internal void ResetState() { awoken = started = onEnabled = false; }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            object r = value == null ? Engine.Call(this, methodName) : Engine.Call(this, methodName, value, true);
            return r is IEnumerator e ? StartCoroutine(e) : null;
        }
        public void StopAllCoroutines() { Engine.StopCoroutines(this); }
        public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time); }
        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }
        public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }

        public Vector3 lossyScale { get { return parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl); } }
        public Quaternion rotation
        {
            get { return parentT == null ? localRot : parentT.rotation * localRot; }
            set { localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }
        public Vector3 position
        {
            get { return parentT == null ? localPos : parentT.position + parentT.rotation * Vector3.Scale(parentT.lossyScale, localPos); }
            set
            {
                if (parentT == null) { localPos = value; return; }
                Vector3 s = parentT.lossyScale, p = Quaternion.Inverse(parentT.rotation) * (value - parentT.position);
                localPos = new Vector3(s.x == 0 ? 0 : p.x / s.x, s.y == 0 ? 0 : p.y / s.y, s.z == 0 ? 0 : p.z / s.z);
            }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public void Rotate(Vector3 eulers) { localRot = localRot * Quaternion.Euler(eulers); }
        public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }

        public Transform parent { get { return parentT; } set { SetParent(value, true); } }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position, scl = lossyScale;
            Quaternion rot = rotation;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScl = new Vector3(ps.x == 0 ? 0 : scl.x / ps.x, ps.y == 0 ? 0 : scl.y / ps.y, ps.z == 0 ? 0 : scl.z / ps.z);
            }
            Engine.Refresh(go);
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        /// <summary>
        /// A root transform always reports 0 here, while Unity returns its position among the
        /// scene's root objects.
        /// </summary>
        public int GetSiblingIndex() { return parentT == null ? 0 : parentT.children.IndexOf(this); }
        public void SetSiblingIndex(int index)
        {
            // A root transform is left where it is here, while Unity reorders it among the scene's
            // root objects.
            if (parentT == null) return;
            List<Transform> sib = parentT.children;
            sib.Remove(this);
            sib.Insert(Math.Max(0, Math.Min(index, sib.Count)), this);
        }

        // Relative path from this transform's children, inactive ones included.
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                t = t.children.Find(c => c.go.name == part);
                if (t == null) return null;
            }
            return t;
        }
        public Transform FindChild(string n) { return Find(n); }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }

    // Every Transform is a RectTransform; anchoredPosition is the local x/y (anchors at the parent's pivot).
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        /// <summary>
        /// This returns exactly the material that was set; in Unity, reading material gives the
        /// renderer its own copy of the shared material.
        /// </summary>
        public Material material { get; set; }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class LineRenderer : Renderer
    {
        public readonly List<Vector3> positions = new List<Vector3>();
        public float startWidth, endWidth;
        /// <summary>
        /// The list grows to fit any index here, while Unity logs an out-of-bounds error for an
        /// index at or beyond positionCount.
        /// </summary>
        public void SetPosition(int index, Vector3 position)
        {
            while (positions.Count <= index) positions.Add(Vector3.zero);
            positions[index] = position;
        }
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
    }
    public class Material : Object { }

    public class ParticleSystem : Component
    {
        public bool enableEmission { get; set; } = true;
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class Animator : Behaviour
    {
        // Stand-in: the parameters set (a trigger reads as a true bool) and the last state played.
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public string playedState;
        public float speed { get; set; } = 1f;
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }
        public void SetTrigger(string name) { parameters[name] = true; }
        /// <summary>
        /// The layer and normalized time are ignored here; Unity uses them to choose the layer and
        /// the starting point within the state.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) { playedState = stateName; }
    }
    public class RuntimeAnimatorController : Object { }
    public class AnimatorOverrideController : RuntimeAnimatorController { }

    public class AudioClip : Object { }
    public class AudioSource : Behaviour
    {
        // Stand-in: what would be heard.
        public readonly List<AudioClip> oneShots = new List<AudioClip>();
        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { oneShots.Add(clip); }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (Object o in Engine.FindAll(typeof(Camera)))
                    if (((Camera)o).enabled && ((Camera)o).tag == "MainCamera") return (Camera)o;
                return null;
            }
        }
        public float farClipPlane { get; set; } = 1000f;
        public float fieldOfView { get; set; } = 60f;
    }

    public enum LightShadows { None, Hard, Soft }
    public class Light : Behaviour
    {
        public LightShadows shadows { get; set; }
        public float intensity { get; set; } = 1f;
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
    }
}
