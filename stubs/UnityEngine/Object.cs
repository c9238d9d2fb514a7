// Stand-in for the Unity engine: objects, game objects, components and transforms.
// A destroyed object compares equal to null, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        /// <summary>
        /// Unlike the == above, this compares references only, so a destroyed object's Equals(null)
        /// gives false here, where Unity's Equals treats a destroyed object as null just as its ==
        /// does.
        /// </summary>
        public override bool Equals(object other) { return base.Equals(other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) { EngineHost.destroyQueue.Add(obj); }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj is Component ? ((Component)obj).gameObject : (GameObject)obj;
            go.transform.root.gameObject.scene = SceneManagement.SceneManager.dontDestroyOnLoad;
        }

        /// <summary>
        /// Only components from EngineHost are searched, so FindObjectsOfType&lt;GameObject&gt;()
        /// finds nothing in this stub, while Unity returns the game objects.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return EngineHost.ComponentsOf<Component>().FindAll(c => c is T).ConvertAll(c => (T)(object)c).ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] found = FindObjectsOfType<T>();
            return found.Length > 0 ? found[0] : null;
        }
    }

    public class ScriptableObject : Object { }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal SceneManagement.SceneData scene;
        internal bool woken;
        bool active = true;

        public Transform transform { get; private set; }
        /// <summary>
        /// Any string is accepted here, while Unity throws when a tag is set that the project does
        /// not define.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            scene = SceneManagement.SceneManager.NewObjectScene();
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            EngineHost.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            if (active == value || destroyed) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) EngineHost.ActivationChanged(this, !was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>Honours [RequireComponent]; outside scene loading an active object gets Awake and OnEnable at once.</summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponentOfType(req.type) == null) AddComponent(req.type);
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            EngineHost.ComponentAdded(c);
            return c;
        }

        Component GetComponentOfType(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T) return (T)(object)c;
            return default(T);
        }

        /// <summary>
        /// Checks this object and then each child depth first, whether it is active or not, while
        /// Unity's overload without arguments skips components on inactive game objects.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            if (found != null) return found;
            foreach (Transform child in transform.children)
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        /// <summary>Engine hook: the object became active in the hierarchy, before the scripts hear of it.</summary>
        internal virtual void OnActivated() { }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    /// <summary>2D transform: a local position and a rotation about z, in degrees; no scale.</summary>
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        internal float angle;

        public Transform parent { get; private set; }
        public Vector3 localPosition { get; set; }
        public Transform root { get { return parent == null ? this : parent.root; } }

        /// <summary>
        /// Keeps localPosition, so the world position moves with the new parent, while Unity's
        /// SetParent(parent) keeps the world position instead.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            if (parent != null) parent.children.Remove(this);
            parent = newParent;
            if (parent != null) parent.children.Add(this);
        }

        internal float worldAngle { get { return angle + (parent == null ? 0f : parent.worldAngle); } }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
            set { localPosition = parent == null ? value : Rotate(value - parent.position, -parent.worldAngle); }
        }

        public Quaternion rotation
        {
            get
            {
                double half = worldAngle * Math.PI / 360.0;
                return new Quaternion(0f, 0f, (float)Math.Sin(half), (float)Math.Cos(half));
            }
        }

        public Vector3 TransformPoint(Vector3 point) { return position + Rotate(point, worldAngle); }
        public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }

        static Vector3 Rotate(Vector3 p, float degrees)
        {
            double r = degrees * Math.PI / 180.0, c = Math.Cos(r), s = Math.Sin(r);
            return new Vector3((float)(p.x * c - p.y * s), (float)(p.x * s + p.y * c), p.z);
        }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnabled;

        /// <summary>Runs to the first yield at once; an inactive object cannot start one, as in Unity.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine);
            EngineHost.coroutines.Add(c);
            c.Step();
            return c;
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool finished;
        int yieldFrame;
        float resumeAt;
        bool realtime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }

        internal bool Ready
        {
            get
            {
                if (Time.frameCount <= yieldFrame) return false;
                return (realtime ? Time.unscaledTime : Time.time) >= resumeAt;
            }
        }

        internal void Step()
        {
            while (!finished)
            {
                IEnumerator top = stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { EngineHost.LogException(e); finished = true; return; }
                if (!moved)
                {
                    stack.Pop();
                    if (stack.Count == 0) finished = true;
                    continue;
                }
                object y = top.Current;
                // Only IEnumerator yields nest, so a yielded Coroutine falls through to the
                // next-frame wait below, whereas Unity waits until that coroutine finishes.
                if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
                yieldFrame = Time.frameCount;
                realtime = y is WaitForSecondsRealtime;
                resumeAt = 0f;
                if (y is WaitForSeconds) resumeAt = Time.time + ((WaitForSeconds)y).seconds;
                if (realtime) resumeAt = Time.unscaledTime + ((WaitForSecondsRealtime)y).seconds;
                return;
            }
        }
    }

    /// <summary>Waits in game time, which stops while Time.timeScale is 0.</summary>
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Waits in unscaled time.</summary>
    public sealed class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }
}
