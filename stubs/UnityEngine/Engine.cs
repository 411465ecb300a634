// Stand-in for the Unity engine's player loop: waking objects, the frame with its messages,
// coroutines, the plain box physics, Instantiate's copy of what Unity serializes, and the calls the
// host (the example's player loop, the tests) makes to run it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static bool started;
        static int frame;
        static bool inFrame;
        static Dictionary<(Collider, Collider), bool> contacts = new Dictionary<(Collider, Collider), bool>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Exceptions thrown by the scripts' messages; each is written out and the frame goes on, as in Unity.</summary>
        public static int Exceptions { get; private set; }

        internal class Routine
        {
            public MonoBehaviour owner;
            public Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public int frame;
            public float until;
            public bool endOfFrame;
        }

        /// <summary>
        /// Empties the scene and every engine state, random numbers included; saved data and caches go
        /// under the given folder.
        /// </summary>
        public static void Reset(string dataFolder)
        {
            roots.Clear();
            destroyQueue.Clear();
            routines.Clear();
            contacts.Clear();
            started = false;
            frame = 0;
            Exceptions = 0;
            Time.time = 0;
            Application.Reset(dataFolder);
            Resources.assets.Clear();
            Social.Reset();
            RenderSettings.fogColor = Color.white;
            RenderTexture.active = null;
            Input.Reset();
            Random.Reset();
        }

        /// <summary>Wakes the built scene, parents before children, in the order built.</summary>
        public static void Start()
        {
            started = true;
            foreach (var root in roots.ToArray())
                if (root.activeSelf)
                    Walk(root, true, true);
        }

        /// <summary>Runs one frame.</summary>
        public static void Frame()
        {
            inFrame = true;
            Time.deltaTime = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 45);
            Time.time += Time.deltaTime;
            foreach (var m in Scripts().Where(m => !m.started))
                if (Alive(m))
                {
                    m.started = true;
                    Send(m, "Start");
                }
            Broadcast("FixedUpdate");
            Physics();
            Broadcast("Update");
            Resume(false);
            Broadcast("LateUpdate");
            Resume(true);
            foreach (var o in destroyQueue.ToArray())
                DestroyNow(o);
            destroyQueue.Clear();
            Input.EndFrame();
            inFrame = false;
            frame++;
        }

        /// <summary>The application goes to the background (true) or comes back (false).</summary>
        public static void ApplicationPause(bool paused) => Broadcast("OnApplicationPause", paused);

        public static void ApplicationFocus(bool focus) => Broadcast("OnApplicationFocus", focus);

        /// <summary>The pointer for the next frame: down, held, up, and whether it is over a button.</summary>
        public static void Pointer(Vector3 position, bool down, bool held, bool up, bool overUI)
        {
            Input.mousePosition = position;
            Input.down = down;
            Input.held = held;
            Input.up = up;
            Input.overUI = overUI;
        }

        /// <summary>A key pressed for the next frame.</summary>
        public static void Key(KeyCode key) => Input.key = key;

        static bool Alive(MonoBehaviour m) => !m.Dead && m.enabled && m.gameObject.activeInHierarchy;

        static void Broadcast(string message, object arg = null)
        {
            foreach (var m in Scripts())
                if (Alive(m) && m.started)
                    Send(m, message, arg);
        }

        internal static IEnumerable<GameObject> Live()
        {
            var found = new List<GameObject>();
            void Add(GameObject g)
            {
                if (!g.activeSelf)
                    return;
                found.Add(g);
                foreach (var child in g.transform.children)
                    Add(child.gameObject);
            }
            foreach (var root in roots)
                Add(root);
            return found;
        }

        static List<MonoBehaviour> Scripts() => Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => m.enabled).ToList();

        /// <summary>Calls the method of that name, whatever its access, with the argument or with none.</summary>
        internal static void Send(Component c, string name, object arg = null)
        {
            var type = c.GetType();
            if (!methods.TryGetValue((type, name), out var method))
            {
                for (var t = type; method == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                methods[(type, name)] = method;
            }
            if (method == null)
                return;
            try
            {
                method.Invoke(c, method.GetParameters().Length == 1 ? new[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                Exceptions++;
                Console.Error.WriteLine($"{e.InnerException.GetType().Name} in {type.Name}.{name}: {e.InnerException}");
            }
        }

        internal static void Wake(Component c)
        {
            if (c is MonoBehaviour m)
            {
                if (!m.awoken)
                {
                    m.awoken = true;
                    Send(m, "Awake");
                }
                if (m.enabled && m.gameObject.activeInHierarchy)
                    Send(m, "OnEnable");
            }
        }

        internal static void ActiveChanged(GameObject g, bool active)
        {
            if (started && !g.isAsset)
                Walk(g, active, true);
        }

        static void Walk(GameObject g, bool active, bool first)
        {
            if (!first && !g.activeSelf)
                return;
            foreach (var m in g.components.OfType<MonoBehaviour>().ToArray())
            {
                if (active && g.activeInHierarchy)
                    Wake(m);
                else if (!active && m.awoken && m.enabled)
                {
                    Send(m, "OnDisable");
                    routines.RemoveAll(r => r.owner == m);
                }
            }
            foreach (var child in g.transform.children.ToArray())
                Walk(child.gameObject, active, false);
        }

        static void DestroyNow(Object o)
        {
            if (o is GameObject g && !g.Dead)
            {
                if (g.activeInHierarchy && !g.isAsset)
                    Walk(g, false, true);
                g.activeSelf = false;
                g.transform.SetParent(null, false);
                roots.Remove(g);
                foreach (var t in g.GetComponentsInChildren<Transform>(true))
                    t.gameObject.destroyed = true;
            }
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            var r = new Routine { owner = owner };
            r.stack.Push(routine);
            routines.Add(r);
            Step(r);
            return new Coroutine();
        }

        /// <summary>Runs the routine to its next wait; a yielded IEnumerator runs nested to its end first.</summary>
        static void Step(Routine r)
        {
            while (r.stack.Count > 0)
            {
                var top = r.stack.Peek();
                if (!top.MoveNext())
                {
                    r.stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    r.stack.Push(nested);
                    continue;
                }
                r.endOfFrame = top.Current is WaitForEndOfFrame;
                r.frame = inFrame && !r.endOfFrame ? frame + 1 : frame;
                r.until = top.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
                return;
            }
            routines.Remove(r);
        }

        static void Resume(bool endOfFrame)
        {
            foreach (var r in routines.ToArray())
                if (r.endOfFrame == endOfFrame && r.frame <= frame && Time.time >= r.until && routines.Contains(r))
                {
                    if (r.owner.Dead || !r.owner.gameObject.activeInHierarchy)
                        routines.Remove(r);
                    else
                        Step(r);
                }
        }

        /// <summary>
        /// Moves each active rigidbody by its velocity, then tests its colliders as boxes against every
        /// other enabled collider of an active object outside its own hierarchy.
        /// </summary>
        static void Physics()
        {
            var live = Live().ToList();
            var colliders = live.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
            var now = new Dictionary<(Collider, Collider), bool>();
            foreach (var rb in live.SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
            {
                var v = rb.velocity;
                for (int i = 0; i < 3; i++)
                    if (rb.Frozen(i))
                        v[i] = 0;
                rb.position += v * Time.deltaTime;
                foreach (var a in rb.GetComponentsInChildren<Collider>().Where(c => c.enabled))
                    foreach (var b in colliders.Where(b => !b.transform.IsUnder(rb.transform)))
                    {
                        Vector3 pa = a.transform.position, pb = b.transform.position, overlap = default;
                        for (int i = 0; i < 3; i++)
                            overlap[i] = (a.size[i] + b.size[i]) / 2 - Math.Abs(pa[i] - pb[i]);
                        if (overlap.x < -1e-4f || overlap.y < -1e-4f || overlap.z < -1e-4f)
                            continue;
                        bool trigger = a.isTrigger || b.isTrigger;
                        now[(a, b)] = trigger;
                        if (trigger)
                        {
                            if (!contacts.ContainsKey((a, b)))
                            {
                                Tell(a, "OnTriggerEnter", b);
                                Tell(b, "OnTriggerEnter", a);
                            }
                            continue;
                        }
                        int axis = -1;
                        for (int i = 0; i < 3; i++)
                            if (!rb.Frozen(i) && (axis < 0 || overlap[i] < overlap[axis]))
                                axis = i;
                        if (axis >= 0 && overlap[axis] > 0)
                        {
                            float away = pa[axis] >= pb[axis] ? 1 : -1;
                            var p = rb.position;
                            p[axis] += away * overlap[axis];
                            rb.position = p;
                            if (v[axis] * away < 0)
                                v[axis] = 0;
                        }
                        string message = contacts.ContainsKey((a, b)) ? "OnCollisionStay" : "OnCollisionEnter";
                        Tell(a, message, new Collision { collider = b });
                        Tell(b, message, new Collision { collider = a });
                    }
                rb.velocity = v;
            }
            foreach (var pair in contacts.Where(p => !p.Value && !now.ContainsKey(p.Key)))
            {
                Tell(pair.Key.Item1, "OnCollisionExit", new Collision { collider = pair.Key.Item2 });
                Tell(pair.Key.Item2, "OnCollisionExit", new Collision { collider = pair.Key.Item1 });
            }
            contacts = now;
        }

        /// <summary>Collision and trigger messages reach the scripts of active objects only.</summary>
        static void Tell(Collider to, string message, object arg)
        {
            if (!to.Dead && to.gameObject.activeInHierarchy)
                to.gameObject.SendMessage(message, arg);
        }

        static bool IsUnder(this Transform t, Transform root)
        {
            for (; t != null; t = t.parentT)
                if (t == root)
                    return true;
            return false;
        }

        /// <summary>
        /// Copies what Unity serializes: public and [SerializeField] fields, [Serializable] class
        /// instances, lists and arrays, by value; references into the copied hierarchy point at the
        /// copies; materials are copied, so each renderer owns its own. Other fields keep the values
        /// the copy's constructor gave them.
        /// </summary>
        internal static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var source = original is Component oc ? oc.gameObject : (GameObject)(Object)original;
            var map = new Dictionary<Object, Object>();
            var copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component).ToList())
                CopyFields(pair.Key, pair.Value, map);
            copy.transform.SetParent(parent, false);
            if (started && copy.activeInHierarchy)
                Walk(copy, true, true);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.transform.GetType());
            copy.activeSelf = source.activeSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localEulerAngles = source.transform.localEulerAngles;
            copy.transform.localScale = source.transform.localScale;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(cc);
                map[c] = cc;
            }
            foreach (var child in source.transform.children)
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        static readonly object Skip = new object();

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField)))
                    {
                        var value = CopyValue(f.GetValue(from), map);
                        if (value != Skip)
                            f.SetValue(to, value);
                    }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Material m: return new Material(m);
                case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
                case string _: case ValueType _: return value;
                case Array a:
                    var array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++)
                        array.SetValue(CopyValue(a.GetValue(i), map), i);
                    return array;
                case IList list when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list)
                        copy.Add(CopyValue(item, map));
                    return copy;
            }
            if (!value.GetType().IsDefined(typeof(SerializableAttribute), false) || value is Delegate)
                return Skip;
            var instance = Activator.CreateInstance(value.GetType(), true);
            CopyFields(value, instance, map);
            return instance;
        }
    }
}
