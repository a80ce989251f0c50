// Stand-in for the Unity engine (UnityEngine), not Unity's code: Object, GameObject, Component,
// Behaviour, MonoBehaviour and Transform, written from the calls the game's scripts make.
// The frame loop and the message calls live in World.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private string _name;

        internal bool IsDestroyed;

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = x is null || x.IsDestroyed;
            bool yNull = y is null || y.IsDestroyed;
            if (xNull || yNull)
                return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && IsDestroyed;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }

        public static Object Instantiate(Object original)
        {
            var prefab = original as GameObject;
            if (prefab == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            // Only prefabs made by CreatePrefab can be copied, and each copy is built anew by its
            // factory. Unity clones any Object, including scene objects and components.
            if (prefab.Factory == null)
                throw new NotSupportedException("The stand-in instantiates prefabs only: " + prefab.name);
            GameObject clone = null;
            World.Build(() => clone = prefab.Factory());
            clone.name = prefab.name + "(Clone)";
            return clone;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static void Destroy(Object obj)
        {
            World.QueueDestroy(obj);
        }

        /// <summary>
        /// The delay t is ignored, and the object is queued as by Destroy(obj). Unity waits t
        /// seconds first.
        /// </summary>
        public static void Destroy(Object obj, float t)
        {
            World.QueueDestroy(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            World.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // The root of the hierarchy is kept even when target is a child. Unity keeps only root
            // objects and warns for the others.
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
                go.transform.root.gameObject.KeptOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (var go in World.Objects.ToList())
                if (go.activeInHierarchy)
                    foreach (var c in go.Components)
                        if (type.IsInstanceOfType(c))
                            return c;
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        internal Func<GameObject> Factory;
        internal bool KeptOnLoad;
        private bool _activeSelf = true;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (var type in components)
                AddComponent(type);
        }

        private GameObject(string name, bool inWorld)
        {
            this.name = name;
            var t = new Transform();
            t.Attach(this);
            Components.Add(t);
            if (inWorld)
                World.Objects.Add(this);
        }

        /// <summary>A prefab as Resources.Load returns it: outside the world, built anew by each Instantiate.</summary>
        internal static GameObject CreatePrefab(string name, Func<GameObject> factory)
        {
            return new GameObject(name, false) { Factory = factory };
        }

        public Transform transform
        {
            get { return (Transform)Components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (IsDestroyed || !_activeSelf || Factory != null)
                    return false;
                var parent = transform.parent;
                return parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
                return;
            _activeSelf = value;
            if (value && activeInHierarchy)
                World.OnActivated(this);
        }

        public bool CompareTag(string value)
        {
            return tag == value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(required.m_Type) == null)
                    AddComponent(required.m_Type);
            var component = (Component)Activator.CreateInstance(type, true);
            component.Attach(this);
            Components.Add(component);
            World.OnComponentAdded(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return Components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.IsDestroyed);
        }

        public T[] GetComponents<T>()
        {
            return Components.Where(c => c is T && !c.IsDestroyed).Cast<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var result = new List<T>();
            Collect(this, includeInactive, result);
            return result.ToArray();
        }

        private static void Collect<T>(GameObject go, bool includeInactive, List<T> result)
        {
            if (!includeInactive && !go.activeInHierarchy)
                return;
            result.AddRange(go.GetComponents<T>());
            foreach (var child in go.transform.Children.ToList())
                Collect(child.gameObject, includeInactive, result);
        }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var found = t.gameObject.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }

        /// <summary>
        /// options is ignored, so RequireReceiver and DontRequireReceiver act alike here. In Unity,
        /// RequireReceiver logs an error when no component has the method.
        /// </summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            foreach (var c in Components.ToList())
                if (c is MonoBehaviour && !c.IsDestroyed)
                    World.Call(c, methodName, value == null ? new object[0] : new[] { value });
        }

        /// <summary>
        /// Compares the whole name only. Unity's Find also takes a path such as parent/child.
        /// </summary>
        public static GameObject Find(string name)
        {
            return World.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        /// <summary>
        /// A tag that is not defined gives null here, unlike Unity, which throws a UnityException.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return World.Objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public class Component : Object
    {
        private GameObject _gameObject;

        internal void Attach(GameObject owner)
        {
            _gameObject = owner;
        }

        public GameObject gameObject
        {
            get { return _gameObject; }
        }

        public Transform transform
        {
            get { return _gameObject.transform; }
        }

        public override string name
        {
            get { return _gameObject.name; }
            set { _gameObject.name = value; }
        }

        public string tag
        {
            get { return _gameObject.tag; }
            set { _gameObject.tag = value; }
        }

        public T GetComponent<T>()
        {
            return _gameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return _gameObject.GetComponent(type);
        }

        public T[] GetComponents<T>()
        {
            return _gameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return _gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return _gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return _gameObject.GetComponentInParent<T>();
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            _gameObject.SendMessage(methodName, value, options);
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field, so setting it runs no code of its own. Unity's enabled property calls
        /// OnEnable or OnDisable.
        /// </summary>
        public bool enabled = true;

        public bool isActiveAndEnabled
        {
            get { return enabled && gameObject.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool Awoken;
        internal bool Started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return World.StartCoroutine(this, routine);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return World.StartCoroutine(this, (IEnumerator)World.Call(this, methodName, new object[0]));
        }

        public void Invoke(string methodName, float time)
        {
            World.Invoke(this, methodName, time);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public sealed class Coroutine
    {
        internal IEnumerator Routine;
        internal MonoBehaviour Owner;
        internal bool Done;
        internal object Waiting;
        internal float ResumeTime;
        internal int ResumeFrame;
    }

    public class Transform : Component, IEnumerable
    {
        private Transform _parent;
        internal readonly List<Transform> Children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value); }
        }

        /// <summary>
        /// The local position, rotation and scale stay as they were, so the world position moves
        /// with the new parent. Unity's SetParent keeps the world position by default.
        /// </summary>
        public void SetParent(Transform value)
        {
            if (_parent != null)
                _parent.Children.Remove(this);
            _parent = value;
            if (value != null)
                value.Children.Add(this);
            if (gameObject.activeInHierarchy)
                World.OnActivated(gameObject);
        }

        public Transform root
        {
            get { return _parent == null ? this : _parent.root; }
        }

        public int childCount
        {
            get { return Children.Count; }
        }

        public Transform GetChild(int index)
        {
            return Children[index];
        }

        /// <summary>
        /// Searches direct children only, by exact name. Unity's Transform.Find also follows paths
        /// such as a/b.
        /// </summary>
        public Transform Find(string childName)
        {
            return Children.FirstOrDefault(c => c.name == childName);
        }

        public Vector3 position
        {
            // Parent scale is left out of the world position, unlike Unity, where the parents'
            // localScale scales child offsets.
            get { return _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition; }
            set { localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position); }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }

        public void LookAt(Vector3 worldPosition)
        {
            rotation = Quaternion.LookRotation(worldPosition - position);
        }

        public IEnumerator GetEnumerator()
        {
            return Children.ToList().GetEnumerator();
        }
    }
}
