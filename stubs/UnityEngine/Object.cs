// Stand-in for the Unity engine: objects, components and their hierarchy. Only the members that the
// game's scripts call, plain: every transform is a RectTransform, and positions ignore scale and rotation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        internal virtual bool Alive => !destroyed;
        static bool IsAlive(Object o) => !(o is null) && o.Alive;

        // As in Unity, a destroyed object compares equal to null and converts to false.
        public static implicit operator bool(Object o) => IsAlive(o);
        public static bool operator ==(Object a, Object b) => IsAlive(a) ? ReferenceEquals(a, b) : !IsAlive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        internal Object Copy() => (Object)MemberwiseClone();

        public static GameObject Instantiate(GameObject original) => original.Clone();
        /// <summary>
        /// Destroys at once in this stub. Unity defers Destroy until after the current frame's
        /// update, so the object stays usable for the rest of that frame.
        /// </summary>
        public static void Destroy(GameObject obj) => obj.DestroyTree();

        public static T FindObjectOfType<T>() where T : Object
        {
            return GameObject.Live().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal override bool Alive => gameObject.Alive;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.components.OfType<T>().ToArray();
        public T[] GetComponentsInChildren<T>() => gameObject.InChildren<T>().ToArray();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            all.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour b && activeInHierarchy)
                Engine.Awake(b);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Only wakes behaviours here. Unlike Unity, OnEnable and OnDisable are never sent.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            foreach (var b in InChildren<MonoBehaviour>())
                Engine.Awake(b);
        }

        public static GameObject Find(string name) => Live().FirstOrDefault(g => g.name == name);

        internal static List<GameObject> Live() => all.Where(g => g.activeInHierarchy).ToList();

        // Like Unity, the inactive part of the hierarchy is left out.
        internal IEnumerable<T> InChildren<T>()
        {
            if (!activeInHierarchy)
                yield break;
            foreach (var c in components.OfType<T>())
                yield return c;
            foreach (var child in transform.children.ToList())
                foreach (var c in child.gameObject.InChildren<T>())
                    yield return c;
        }

        internal void DestroyTree()
        {
            foreach (var child in transform.children.ToList())
                child.gameObject.DestroyTree();
            transform.parent?.children.Remove(transform);
            destroyed = true;
            all.Remove(this);
        }

        // Copies this object, its components and children; references inside the copied tree point at the copies.
        internal GameObject Clone()
        {
            // Every field is copied here, private ones included. Unity's Instantiate copies only
            // serialized fields and leaves the others at their initial values.
            var map = new Dictionary<Object, Object>();
            CopyInto(map);
            foreach (var copy in map.Values)
                Remap(copy, map);
            var root = (GameObject)map[this];
            root.transform._parent = null;
            all.AddRange(map.Values.OfType<GameObject>());
            foreach (var b in map.Values.OfType<MonoBehaviour>())
                b.awoken = b.started = false;
            root.SetActive(root.activeSelf);
            return root;
        }

        void CopyInto(Dictionary<Object, Object> map)
        {
            map[this] = Copy();
            foreach (var c in components)
                map[c] = c.Copy();
            foreach (var child in transform.children)
                child.gameObject.CopyInto(map);
        }

        static void Remap(Object copy, Dictionary<Object, Object> map)
        {
            object Map(object v) => v is Object o && map.TryGetValue(o, out var m) ? m : v;
            for (var t = copy.GetType(); t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var value = f.GetValue(copy);
                    if (value is Array array)
                    {
                        var copied = (Array)array.Clone();
                        for (int i = 0; i < copied.Length; i++)
                            copied.SetValue(Map(copied.GetValue(i)), i);
                        f.SetValue(copy, copied);
                    }
                    else if (value is IList list)
                    {
                        var copied = (IList)Activator.CreateInstance(value.GetType());
                        foreach (var e in list)
                            copied.Add(Map(e));
                        f.SetValue(copy, copied);
                    }
                    else
                        f.SetValue(copy, Map(value));
                }
        }
    }

    public class Transform : Component
    {
        internal Transform _parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation;

        public Transform parent => _parent;

        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent == null ? value : value - _parent.position;
        }

        // Keeps the world position, as Unity's SetParent does by default.
        public void SetParent(Transform p)
        {
            var world = position;
            _parent?.children.Remove(this);
            _parent = p;
            p?.children.Add(this);
            position = world;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchorMin;
        public Vector2 anchorMax;

        public Vector2 anchoredPosition
        {
            // Simply the local x and y here. In Unity it is measured from the anchors, so it
            // generally differs from localPosition.
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }
}
