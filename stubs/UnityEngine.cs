// Stand-in for the Unity engine's object model and player loop, which can't be had here: objects,
// components, the messages Unity sends them, Invoke, Destroy and scene loading, run frame by frame
// by the host through Engine.Frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        /// <summary>
        /// A destroyed object is false and equals null, as in Unity.
        /// </summary>
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (!a && !b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        /// <summary>
        /// Copies the object with its children and components; references inside the copy point at
        /// the copy's own parts. The copy is woken at once.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copy = Clone(original, null, map);
            copy.name = original.name + "(Clone)";
            // This copies every instance field declared from the component's own class down to,
            // but not including, Component, private unserialized ones too, and lists and other
            // non-Object references end up shared by original and copy; Unity copies only
            // serialized fields, deep-copies serializable lists and classes, and leaves other
            // fields as a new instance has them.
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform))
                    for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
                        foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            f.SetValue(pair.Value, Remap(f.GetValue(from), map));
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.WakeNew();
            return copy;
        }

        private static GameObject Clone(GameObject original, Transform parent, Dictionary<object, object> map)
        {
            var from = original.transform;
            var copy = new GameObject(original.name, from is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            map[original] = copy;
            map[from] = copy.transform;
            copy.transform.parent = parent;
            copy.transform.localPosition = from.localPosition;
            copy.transform.localRotation = from.localRotation;
            if (from is RectTransform rect)
            {
                ((RectTransform)copy.transform).anchoredPosition = rect.anchoredPosition;
                ((RectTransform)copy.transform).sizeDelta = rect.sizeDelta;
            }
            copy.activeSelf = original.activeSelf;
            foreach (var c in original.components.Where(c => !(c is Transform)))
                map[c] = copy.AddComponent(c.GetType());
            foreach (var child in from.children)
                Clone(child.gameObject, copy.transform, map);
            return copy;
        }

        private static object Remap(object value, Dictionary<object, object> map)
        {
            if (value is Object o && map.TryGetValue(o, out var mapped))
                return mapped;
            if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            return value;
        }

        public static void Destroy(Object obj, float t = 0)
        {
            Engine.Destroys.Add((obj, Time.time + t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.keep = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;
        internal bool live;

        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }

        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            if (!Engine.BuildingPrefab)
                Engine.Objects.Add(this);
            foreach (var type in components.Where(t => t != typeof(RectTransform)))
                AddComponent(type);
        }

        /// <summary>
        /// Adding a component to a live, active object sends neither Awake nor OnEnable here, and
        /// its first Start comes from the next Broadcast; Unity calls Awake and OnEnable inside
        /// AddComponent.
        /// </summary>
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!live || was == activeInHierarchy)
                return;
            if (was)
                Engine.Deactivate(this);
            else
                Engine.Activate(this);
        }
    }

    public class Component : Object
    {
        internal bool awoken;
        internal bool started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>
        /// Components on inactive children are included here, whereas Unity's parameterless
        /// GetComponentsInChildren skips inactive child objects.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>(gameObject.GetComponents<T>());
            foreach (var child in transform.children)
                found.AddRange(child.GetComponentsInChildren<T>());
            return found.ToArray();
        }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value)
                    return;
                _enabled = value;
                if (this is MonoBehaviour && gameObject.live && gameObject.activeInHierarchy)
                {
                    if (!awoken)
                    {
                        awoken = true;
                        Engine.Send(this, "Awake");
                    }
                    Engine.Send(this, value ? "OnEnable" : "OnDisable");
                }
            }
        }

        public bool isActiveAndEnabled => _enabled && !destroyed && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            Engine.Invokes.Add((this, methodName, Time.time + time));
        }
    }

    public class Transform : Component
    {
        private Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPosition;
        internal Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            get => _parent ? _parent.position + _parent.rotation * localPosition : localPosition;
            set => localPosition = _parent ? Quaternion.Inverse(_parent.rotation) * (value - _parent.position) : value;
        }

        public Quaternion rotation
        {
            get => _parent ? _parent.rotation * localRotation : localRotation;
            set => localRotation = _parent ? Quaternion.Inverse(_parent.rotation) * value : value;
        }

        public Vector3 forward => rotation * Vector3.forward;

        /// <summary>
        /// Setting the parent keeps the world position and rotation.
        /// </summary>
        public Transform parent
        {
            get => _parent;
            set
            {
                var p = position;
                var r = rotation;
                _parent?.children.Remove(this);
                _parent = value;
                _parent?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Transform root => _parent ? _parent.root : this;
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;

        /// <summary>
        /// The rect is always centred with sizeDelta as its size; Unity gets this only for a
        /// central pivot with anchors that meet, and otherwise accounts for the pivot and the
        /// anchor spread.
        /// </summary>
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }

    /// <summary>
    /// The player loop. One Frame call is one frame: Start where due, FixedUpdate, Update, the due
    /// Invokes, the NavMeshAgents, then the Destroys and the scene load left for the frame's end;
    /// a loaded scene's objects get Start before the next frame is shown.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<(Object target, float time)> Destroys = new List<(Object, float)>();
        internal static readonly List<(MonoBehaviour target, string method, float time)> Invokes = new List<(MonoBehaviour, string, float)>();
        internal static string PendingScene;
        internal static bool BuildingPrefab;
        private static readonly Dictionary<(Type, string), MethodInfo> Methods = new Dictionary<(Type, string), MethodInfo>();

        public static string Scene { get; private set; }

        /// <summary>
        /// The live objects of the scene and the ones kept by DontDestroyOnLoad, in creation order.
        /// </summary>
        public static IEnumerable<GameObject> All => Objects.Where(o => o.live).ToList();

        /// <summary>
        /// Builds a prefab: an object outside any scene, which gets no messages.
        /// </summary>
        public static GameObject Prefab(Func<GameObject> build)
        {
            BuildingPrefab = true;
            try
            {
                return build();
            }
            finally
            {
                BuildingPrefab = false;
            }
        }

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Broadcast(null);
            // FixedUpdate runs exactly once per frame whenever the time scale is above zero,
            // whereas Unity runs it on a fixed timestep, zero or more times a frame.
            if (Time.timeScale > 0)
                Broadcast("FixedUpdate");
            Broadcast("Update");
            foreach (var call in Invokes.Where(i => i.time <= Time.time).OrderBy(i => i.time).ToList())
            {
                Invokes.Remove(call);
                if (call.target)
                    Send(call.target, call.method);
            }
            foreach (var agent in Live<NavMeshAgent>())
                agent.Step(Time.deltaTime);
            foreach (var d in Destroys.Where(d => d.time <= Time.time).ToList())
            {
                Destroys.Remove(d);
                if (d.target)
                    DestroyNow(d.target);
            }
            if (PendingScene != null)
                Load();
        }

        internal static IEnumerable<T> Live<T>() => All.SelectMany(o => o.GetComponents<T>()).ToList();

        private static void Broadcast(string message)
        {
            foreach (var b in Live<MonoBehaviour>())
            {
                if (!b.isActiveAndEnabled)
                    continue;
                if (!b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                    if (!b.isActiveAndEnabled)
                        continue;
                }
                if (message != null)
                    Send(b, message);
            }
        }

        private static void Load()
        {
            var name = PendingScene;
            PendingScene = null;
            foreach (var o in Objects.Where(o => o.transform.parent == null && !o.keep).ToList())
                DestroyNow(o);
            Scene = name;
            SceneManager.Scenes[name]();
            Console.WriteLine("scene loaded: " + name);
            WakeNew();
            Broadcast(null);
        }

        internal static void WakeNew()
        {
            var fresh = Objects.Where(o => !o.live).ToList();
            foreach (var o in fresh)
                o.live = true;
            foreach (var o in fresh)
                if (o.transform.parent == null && o.activeSelf)
                    Activate(o);
        }

        /// <summary>
        /// Awake the first time, then OnEnable, for an object that has just become active, and its
        /// active children.
        /// </summary>
        internal static void Activate(GameObject go)
        {
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
                if (b.enabled && go.activeInHierarchy)
                    Send(b, "OnEnable");
            }
            foreach (var child in go.transform.children.ToList())
                if (child.gameObject.activeInHierarchy)
                    Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var b in go.components.OfType<MonoBehaviour>().Where(b => b.awoken && b.enabled).ToList())
                Send(b, "OnDisable");
            foreach (var child in go.transform.children.ToList())
                if (child.gameObject.activeSelf)
                    Deactivate(child.gameObject);
        }

        /// <summary>
        /// No OnDestroy message is sent to destroyed components or objects, including those cleared
        /// by a scene load, unlike Unity.
        /// </summary>
        private static void DestroyNow(Object target)
        {
            if (target is Component c)
            {
                if (c is MonoBehaviour b && b.awoken && b.isActiveAndEnabled)
                    Send(b, "OnDisable");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            var go = (GameObject)target;
            if (go.live && go.activeInHierarchy)
                Deactivate(go);
            go.transform.parent = null;
            MarkDestroyed(go);
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            Objects.Remove(go);
            foreach (var c in go.components)
                c.destroyed = true;
            foreach (var child in go.transform.children)
                MarkDestroyed(child.gameObject);
        }

        /// <summary>
        /// Calls a message or an invoked method by name, private and inherited ones included.
        /// </summary>
        internal static void Send(Component target, string method)
        {
            var type = target.GetType();
            if (!Methods.TryGetValue((type, method), out var m))
            {
                for (var t = type; m == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                    m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                Methods[(type, method)] = m;
            }
            // An exception from a message is rethrown and ends the frame, unlike Unity, which logs
            // it and goes on with the other scripts.
            try
            {
                // A Start that returns IEnumerator is called but its enumerator is never stepped,
                // whereas Unity runs it as a coroutine.
                m?.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}
