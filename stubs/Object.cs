// Stand-in for the Unity engine's object model (UnityEngine): objects, components, transforms and the
// attributes the scripts use. Not an engine: it lets the game's scripts run as Unity would call them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal virtual bool alive => true;

        public static bool operator ==(Object a, Object b) => a is null || !a.alive ? b is null || !b.alive : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// The cast to GameObject means destroying a component throws InvalidCastException here.
        /// Unity removes just that component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0) => Host.Destroy((GameObject)obj, t);
        /// <summary>
        /// Takes only a GameObject. Unity also accepts a component and keeps that component's whole
        /// GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj) => ((GameObject)obj).kept = true;
        public static Object[] FindObjectsOfType(Type type) => Host.Find(type);

        public static GameObject Instantiate(GameObject original, Transform parent) => Host.Clone(original, parent, null);

        /// <summary>
        /// The rotation argument is ignored here, while Unity applies it to the copy.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent) =>
            Host.Clone(original, parent, position);
    }

    public class GameObject : Object
    {
        public int layer;
        public string tag = "Untagged";
        internal bool active = true, destroyed, asset, kept;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name = "GameObject", params Type[] types)
        {
            this.name = name;
            transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Host.Attach(this, transform);
            Host.Created(this);
            foreach (var type in types.Where(t => t != typeof(RectTransform))) AddComponent(type);
        }

        internal override bool alive => !destroyed;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            var was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Host.Activate(this, value);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(need.type.IsInstanceOfType)) AddComponent(need.type);
            var component = (Component)Activator.CreateInstance(type, true);
            Host.Attach(this, component);
            Host.Added(component);
            return component;
        }

        public static GameObject Find(string name) =>
            Host.Find(typeof(Transform)).Cast<Transform>().Select(t => t.gameObject).FirstOrDefault(go => go.name == name);

        public void SendMessage(string method, object value = null) => Host.Send(new[] { this }, method, value);

        public void SendMessageUpwards(string method, object value = null) =>
            Host.Send(transform.Ancestors().Select(t => t.gameObject), method, value);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool alive => gameObject.alive;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        public void StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
        public void StopCoroutine(IEnumerator routine) => Host.StopCoroutine(routine);
        public void Invoke(string method, float time) => Host.Invoke(this, method, time);
        public static void print(object message) => Console.WriteLine(message);
    }

    public class Transform : Component, IEnumerable
    {
        [SerializeField] Vector3 _local;
        public Vector3 localScale = Vector3.one;
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }

        public Vector3 position
        {
            // World position here is only the sum of local offsets up the parent chain. Unlike
            // Unity, parent rotation and scale are not applied.
            get => parent == null ? _local : parent.position + _local;
            set => _local = parent == null ? value : value - parent.position;
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public void SetParent(Transform newParent)
        {
            var world = position;
            Link(newParent);
            position = world;
        }

        internal void Link(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        internal IEnumerable<Transform> Ancestors()
        {
            for (var t = this; t != null; t = t.parent) yield return t;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class RequireComponent : Attribute
    {
        internal readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }
}
