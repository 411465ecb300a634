// Stand-in for the Unity engine's object model: objects, game objects, components, transforms and
// behaviours. The frame, the messages and Instantiate's copy live in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.All)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is dropped in this stub, while Unity keeps it in the attribute's header
        /// field.
        /// </summary>
        public HeaderAttribute(string header) { }
    }

    public class Object
    {
        internal bool destroyed;

        internal virtual bool Dead => destroyed;

        public virtual string name { get; set; }

        static bool IsNull(Object o) => o is null || o.Dead;

        /// <summary>A destroyed object equals null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => $"{name} ({GetType().Name})";

        public static T Instantiate<T>(T original) where T : Object => Engine.Instantiate(original, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Instantiate(original, parent);

        /// <summary>The game object goes at the end of the frame.</summary>
        public static void Destroy(Object obj) => Engine.destroyQueue.Add(obj);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            // This stub uses only RectTransform from the listed types and adds none of the other
            // types, while Unity adds a component of each listed type.
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            Engine.roots.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy);

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (Engine.started && !isAsset && activeInHierarchy)
                Engine.Wake(c);
            return c;
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy)
                Engine.ActiveChanged(this, !was);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject g, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !g.activeInHierarchy)
                return;
            found.AddRange(g.components.OfType<T>());
            foreach (var child in g.transform.children)
                Collect(child.gameObject, includeInactive, found);
        }

        /// <summary>Sends the message to every script of this object; the method may take the argument or nothing.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in components.OfType<MonoBehaviour>().ToArray())
                Engine.Send(c, methodName, value);
        }

        /// <summary>An active object by name, or by a path from a root ("A/B/C").</summary>
        public static GameObject Find(string name)
        {
            var path = name.Trim('/').Split('/');
            if (path.Length > 1)
            {
                var t = Engine.roots.FirstOrDefault(r => r.name == path[0] && r.activeSelf)?.transform;
                for (int i = 1; i < path.Length && t != null; i++)
                    t = t.children.FirstOrDefault(c => c.name == path[i] && c.gameObject.activeSelf);
                return t?.gameObject;
            }
            return Engine.Live().FirstOrDefault(g => g.name == name);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        internal override bool Dead => gameObject.Dead;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);

        public T GetComponentInParent<T>()
        {
            // This stub searches inactive parents too, while Unity's GetComponentInParent skips
            // inactive objects unless includeInactive is passed.
            for (var t = transform; t != null; t = t.parentT)
                if (t.GetComponent<T>() is T found)
                    return found;
            return default;
        }
    }

    /// <summary>Nothing in the game turns or scales, so positions add up through the parents.</summary>
    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localEulerAngles { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            get => parentT == null ? localPosition : parentT.position + localPosition;
            set => localPosition = parentT == null ? value : value - parentT.position;
        }

        /// <summary>
        /// These axes stay fixed whatever localEulerAngles holds, while in Unity they follow the
        /// object's rotation.
        /// </summary>
        public Vector3 forward => Vector3.forward;
        public Vector3 right => Vector3.right;
        public Vector3 up => Vector3.up;

        /// <summary>Setting the parent keeps the world position.</summary>
        public Transform parent { get => parentT; set => SetParent(value, true); }

        internal void SetParent(Transform value, bool keepWorld)
        {
            var world = position;
            bool was = gameObject.activeInHierarchy;
            Siblings.Remove(Self);
            parentT = value;
            Siblings.Add(Self);
            if (keepWorld)
                position = world;
            if (was != gameObject.activeInHierarchy)
                Engine.ActiveChanged(gameObject, !was);
        }

        IList Siblings => parentT != null ? parentT.children : gameObject.isAsset ? new List<GameObject>() : Engine.roots;

        object Self => parentT != null ? this : gameObject;

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        /// <summary>A child by name or path, inactive ones too.</summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/'))
                t = t?.children.FirstOrDefault(c => c.name == part);
            return t;
        }

        public void SetAsFirstSibling() { Siblings.Remove(Self); Siblings.Insert(0, Self); }

        public void SetAsLastSibling() { Siblings.Remove(Self); Siblings.Add(Self); }

        /// <summary>
        /// Rotation and scale are ignored here, while Unity applies the inverse of the full
        /// transform.
        /// </summary>
        public Vector3 InverseTransformPoint(Vector3 p) => p - position;
    }

    public class RectTransform : Transform
    {
        [field: SerializeField] public Vector2 sizeDelta { get; set; }
    }

    /// <summary>The game switches only animators on and off, so no message follows.</summary>
    public class Behaviour : Component
    {
        [field: SerializeField] public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Runs the routine at once up to its first yield; the frame resumes it.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);

        /// <summary>Stops the routine started with this very enumerator.</summary>
        public void StopCoroutine(IEnumerator routine) => Engine.routines.RemoveAll(r => r.owner == this && r.stack.Last() == routine);
    }

    public class Coroutine { }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }
}
