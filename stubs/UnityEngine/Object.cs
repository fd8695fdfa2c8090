// Stand-in for the Unity engine (not Unity's code): Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform, with Unity's life cycle, coroutines and Invoke timers run by Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);

        /// <summary>Done at the end of the frame, as in Unity.</summary>
        public static void Destroy(Object obj)
        {
            if (!Dead(obj)) Engine.destroyQueue.Add(obj);
        }

        public static void DontDestroyOnLoad(Object obj) => ((obj as Component)?.gameObject ?? (GameObject)obj).keep = true;

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null, false);

        /// <summary>
        /// Only a GameObject can be cloned here: any other Object, such as a component, fails the
        /// cast, whereas Unity clones the component's GameObject and returns the copy's matching
        /// component.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
            => (T)(Object)Engine.Clone((GameObject)(Object)original, parent, worldPositionStays);

        /// <summary>
        /// Gives the bare name, while Unity's ToString adds the type in parentheses after it.
        /// </summary>
        public override string ToString() => name;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep, rooted;
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; internal set; } = true;
        public int layer;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Add(typeof(Transform));
            if (Engine.building == 0) transform.SetParent(null);
        }

        /// <summary>False for a loaded prefab, which stays outside the scene.</summary>
        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null ? rooted : transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Refresh(this);
        }

        internal Component Add(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            var c = (T)Add(typeof(T));
            Engine.Refresh(this);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>An active object whose path from its root is, or ends with, the given path.</summary>
        public static GameObject Find(string path)
            => Engine.Objects().FirstOrDefault(g => g.activeInHierarchy && ("/" + Engine.PathOf(g)).EndsWith("/" + path));
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public bool CompareTag(string tag) => go.tag == tag;
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set { m_Enabled = value; Engine.Refresh(go); }
        }

        public bool isActiveAndEnabled => enabled && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnabled;

        /// <summary>Runs to its first yield at once.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine(this, routine);
            Engine.Run(c.Step);
            if (!c.done) Engine.coroutines.Add(c);
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine == null) return;
            routine.done = true;
            Engine.coroutines.Remove(routine);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
            => Engine.invokes.Add(new Engine.Timer { owner = this, method = methodName, next = Engine.time + time, rate = repeatRate });

        public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.owner == this);

        public static void print(object message) => Debug.Log(message);
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object wait;
        int frame;
        double until;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool Ready => wait is Coroutine c ? c.done : Engine.frameCount > frame && Engine.time >= until - 1e-6;

        internal void Step()
        {
            done = true;
            while (stack.Count > 0)
            {
                if (!stack.Peek().MoveNext())
                {
                    stack.Pop();
                    continue;
                }
                object y = stack.Peek().Current;
                if (y is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                wait = y;
                frame = Engine.frameCount;
                until = y is WaitForSeconds w ? Engine.time + w.seconds : 0;
                done = false;
                return;
            }
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => _parent;
            set => SetParent(value);
        }

        /// <summary>The parent's world position plus the local one; scale does not move children.</summary>
        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent == null ? value : value - _parent.position;
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            Detach();
            _parent = p;
            if (p != null) p.children.Add(this);
            else
            {
                Engine.roots.Add(go);
                go.rooted = true;
            }
            if (worldPositionStays) position = world;
            Engine.Refresh(go);
        }

        internal void Detach()
        {
            if (_parent != null) _parent.children.Remove(this);
            Engine.roots.Remove(go);
            go.rooted = false;
            _parent = null;
        }

        /// <summary>Inactive children too; '/' separates the names of a path.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string n in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == n);
                if (t == null) return null;
            }
            return t;
        }

        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < childCount; i++) yield return GetChild(i);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SpaceAttribute : Attribute
    {
        /// <summary>
        /// The height is dropped, whereas Unity's attribute keeps it in a public height field for
        /// the Inspector.
        /// </summary>
        public SpaceAttribute(float height) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        /// <summary>
        /// The text is dropped, whereas Unity's attribute keeps it in a public tooltip field.
        /// </summary>
        public TooltipAttribute(string tooltip) { }
    }
}
