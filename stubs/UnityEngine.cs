// Stand-in for the Unity engine: the scene of GameObjects and their components, as the game calls them.
// The frames are stepped by the host through UnityEngine.EngineHost (EngineHost.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        [NonSerialized] internal bool m_Destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.m_Destroyed, bNull = b is null || b.m_Destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static Object Instantiate(Object original) { return EngineHost.Clone(original); }
        public static T Instantiate<T>(T original) where T : Object { return (T)EngineHost.Clone(original); }
        public static void Destroy(Object obj) { EngineHost.Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { EngineHost.Destroy(obj, t); }
        public static implicit operator bool(Object o) { return o != null; }
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> m_Components = new List<Component>();
        [NonSerialized] internal bool m_IsAsset;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            m_IsAsset = asset;
            m_Components.Add(new Transform { gameObject = this });
            EngineHost.s_Objects.Add(this);
        }

        public Transform transform { get { return (Transform)m_Components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        internal bool IsLive { get { return !m_Destroyed && !transform.root.gameObject.m_IsAsset; } }

        /// <summary>
        /// Only sets the flag here; Unity also calls OnEnable or OnDisable on the object's
        /// behaviours when the state changes.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            m_Components.Add(c);
            if (IsLive) EngineHost.Awake(c);
            return c;
        }

        public T GetComponent<T>() { return m_Components.Where(c => !c.m_Destroyed).OfType<T>().FirstOrDefault(); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
        /// <summary>
        /// Includes components on inactive descendants, unlike Unity, where this overload skips
        /// inactive objects unless includeInactive is true.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            return transform.SelfAndDescendants().SelectMany(t => t.gameObject.m_Components)
                .Where(c => !c.m_Destroyed).OfType<T>().ToArray();
        }

        /// <summary>Calls the method of that name on every component of this object, private ones too.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // Also reaches inactive objects and stays silent when nothing receives the message,
            // unlike Unity, which sends nothing to inactive objects and by default logs an error
            // when there is no receiver.
            foreach (Component c in m_Components.ToArray())
            {
                MethodInfo m = EngineHost.FindMethod(c.GetType(), methodName);
                if (m == null) continue;
                m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
            }
        }

        /// <summary>
        /// The options are ignored, so RequireReceiver raises no error here as it would in Unity.
        /// </summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options) { SendMessage(methodName, value); }

        public static GameObject Find(string name)
        {
            // Compares the whole name, unlike Unity, which treats a name containing '/' as a path
            // through the hierarchy.
            return EngineHost.s_Objects.FirstOrDefault(g => g.IsLive && g.activeInHierarchy && g.name == name);
        }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null here, unlike Unity, which throws.
            return EngineHost.s_Objects.FirstOrDefault(g => g.IsLive && g.activeInHierarchy && g.tag == tag);
        }
    }

    public class Component : Object
    {
        [NonSerialized] private GameObject m_GameObject;
        /// <summary>
        /// The name is copied when the component is attached, so renaming the GameObject later
        /// leaves it stale, unlike Unity, where a component's name is its GameObject's name.
        /// </summary>
        public GameObject gameObject { get { return m_GameObject; } internal set { m_GameObject = value; name = value.name; } }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }

        /// <summary>SendMessage to this object, then to each of its parents up to the root.</summary>
        public void SendMessageUpwards(string methodName, object value = null)
        {
            for (Transform t = transform; t is object; t = t.parent) t.gameObject.SendMessage(methodName, value);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool m_Started;

        public void Invoke(string methodName, float time) { EngineHost.Schedule(this, methodName, time); }
        public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine); }
        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)EngineHost.FindMethod(GetType(), methodName).Invoke(this, null));
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour Owner;
        internal IEnumerator Routine;
        internal float WakeTime;
    }

    public class WaitForSeconds
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public class Transform : Component
    {
        [NonSerialized] private Transform m_Parent;
        [NonSerialized] internal readonly List<Transform> m_Children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return m_Parent; }
            // Keeps localPosition as it is, unlike Unity, whose parent setter keeps the world
            // position as SetParent(p, true) does.
            set
            {
                if (m_Parent is object) m_Parent.m_Children.Remove(this);
                m_Parent = value;
                if (value is object) value.m_Children.Add(this);
            }
        }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            parent = p;
            if (worldPositionStays) position = world;
        }
        public Transform root { get { return m_Parent is null ? this : m_Parent.root; } }
        public int childCount { get { return m_Children.Count; } }
        public Transform GetChild(int index) { return m_Children[index]; }

        /// <summary>Finds a child by name, or by a path of names joined by '/'.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.m_Children.FirstOrDefault(c => c.gameObject.name == part && !c.m_Destroyed);
                if (t is null) return null;
            }
            return t;
        }
        public Transform FindChild(string path) { return Find(path); }

        internal IEnumerable<Transform> SelfAndDescendants()
        {
            yield return this;
            foreach (Transform c in m_Children.ToList())
                foreach (Transform d in c.SelfAndDescendants()) yield return d;
        }

        public Vector3 position
        {
            get { return m_Parent is null ? localPosition : m_Parent.TransformPoint(localPosition); }
            set { localPosition = m_Parent is null ? value : m_Parent.InverseTransformPoint(value); }
        }
        public Vector3 TransformPoint(Vector3 p)
        {
            p = Rotate(localEulerAngles, Vector3.Scale(localScale, p), false) + localPosition;
            return m_Parent is null ? p : m_Parent.TransformPoint(p);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (m_Parent is object) p = m_Parent.InverseTransformPoint(p);
            p = Rotate(localEulerAngles, p - localPosition, true);
            return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
        }

        /// <summary>Turns v by the euler angles e (z, then x, then y), or back when inverse.</summary>
        internal static Vector3 Rotate(Vector3 e, Vector3 v, bool inverse)
        {
            float s = inverse ? -1f : 1f;
            Vector3 order = inverse ? new Vector3(e.y, e.x, e.z) : new Vector3(e.z, e.x, e.y);
            char[] axes = inverse ? new[] { 'y', 'x', 'z' } : new[] { 'z', 'x', 'y' };
            for (int i = 0; i < 3; i++)
            {
                float a = s * order[i] * Mathf.Deg2Rad, c = (float)Math.Cos(a), n = (float)Math.Sin(a);
                if (axes[i] == 'z') v = new Vector3(v.x * c - v.y * n, v.x * n + v.y * c, v.z);
                else if (axes[i] == 'x') v = new Vector3(v.x, v.y * c - v.z * n, v.y * n + v.z * c);
                else v = new Vector3(v.x * c + v.z * n, v.y, -v.x * n + v.z * c);
            }
            return v;
        }

        /// <summary>The object's own up and forward directions, in world space.</summary>
        public Vector3 up { get { return ToWorldDirection(new Vector3(0f, 1f, 0f)); } }
        public Vector3 forward { get { return ToWorldDirection(new Vector3(0f, 0f, 1f)); } }
        private Vector3 ToWorldDirection(Vector3 v)
        {
            v = Rotate(localEulerAngles, v, false);
            return m_Parent is null ? v : m_Parent.ToWorldDirection(v);
        }

        /// <summary>Turns by angle degrees about a unit axis, added to the euler angles (exact for turns about one axis).</summary>
        public void Rotate(Vector3 axis, float angle)
        {
            localEulerAngles = localEulerAngles + axis * angle;
        }
    }
}

namespace UnityEngine
{
    /// <summary>Plays a clip: it is playing from Play until Stop, or until the clip's length has passed unless it loops.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        [NonSerialized] private float m_StartTime = float.NaN;

        public void Play() { m_StartTime = EngineHost.s_Now; }
        public void Stop() { m_StartTime = float.NaN; }
        public bool isPlaying
        {
            get { return !float.IsNaN(m_StartTime) && (loop || EngineHost.s_Now < m_StartTime + clip.length); }
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size;
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver,
    }

    public struct AnimatorStateInfo
    {
        /// <summary>How many lengths (one second each) of the state have played.</summary>
        public float normalizedTime;
    }

    /// <summary>
    /// Plays the state machine's states: a bool set true starts the state it leads to from its beginning; while
    /// enabled, the state's time runs at speed. The host steps it each frame like a behaviour.
    /// </summary>
    public class Animator : MonoBehaviour
    {
        public float speed = 1f;
        private float m_StateTime;

        public void SetBool(string name, bool value)
        {
            if (value) m_StateTime = 0f;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { normalizedTime = m_StateTime };
        }

        void Update()
        {
            m_StateTime += Time.deltaTime * speed;
        }
    }
}
