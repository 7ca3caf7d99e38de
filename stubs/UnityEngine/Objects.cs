// Stand-in for the Unity engine: objects, their components and the game's scripts, written from
// how the scripts use them. A destroyed object equals null, as the engine's do.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool _destroyed;

        public string name { get; set; }

        /// <summary>A live copy of the object with its children and components.</summary>
        public static GameObject Instantiate(GameObject original) { return Host.Copy(original); }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) { Host.gDestroy.Add(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.root._keep = true;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a._destroyed, bNull = b is null || b._destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object obj) { return obj != null; }
        public override bool Equals(object other) { return this == other as Object; }
        public override int GetHashCode() { return base.GetHashCode(); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal bool _keep;
        internal bool _prefab;

        public string tag;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            Add(typeof(Transform));
            Host.gObjects.Add(this);
        }

        public Transform transform { get; private set; }
        public bool activeInHierarchy { get { return _activeSelf && (transform._parent == null || transform._parent.gameObject.activeInHierarchy); } }

        internal GameObject root { get { return transform._parent == null ? this : transform._parent.gameObject.root; } }
        /// <summary>In a scene: not destroyed and not part of a prefab.</summary>
        internal bool live { get { return !_destroyed && !root._prefab; } }
        internal List<MonoBehaviour> scripts { get { return _components.OfType<MonoBehaviour>().ToList(); } }
        internal List<GameObject> children { get { return Host.gObjects.FindAll(go => go.transform._parent == transform); } }

        public void SetActive(bool value) { _activeSelf = value; }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in _components)
                if (c is T t)
                    return t;
            return null;
        }

        public T AddComponent<T>() where T : Component { return (T)Add(typeof(T)); }

        internal Component Add(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c._gameObject = this;
            if (c is Transform t)
            {
                _components.Remove(transform);
                transform = t;
            }
            _components.Add(c);
            return c;
        }

        /// <summary>A live, active object with the tag, else null.</summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Host.Active<Transform>().FirstOrDefault(t => t.CompareTag(tag))?.gameObject;
        }
    }

    public class Component : Object
    {
        internal GameObject _gameObject;

        public GameObject gameObject { get { return _gameObject; } }
        public Transform transform { get { return _gameObject.transform; } }
        public string tag { get { return _gameObject.tag; } }

        public bool CompareTag(string tag) { return _gameObject.tag == tag; }
        public T GetComponent<T>() where T : class { return _gameObject.GetComponent<T>(); }
    }

    /// <summary>Position and rotation are in the world; a parent only groups and deactivates.</summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = new Quaternion(0, 0, 0, 1);
        [NonSerialized] internal Transform _parent;

        public void SetParent(Transform parent) { _parent = parent; }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;

        public Rect rect { get { return new Rect(0, 0, sizeDelta.x, sizeDelta.y); } }
    }

    /// <summary>A script: the engine calls its methods by name (Awake, Start, Update and the rest).</summary>
    public class MonoBehaviour : Component
    {
        [NonSerialized] internal bool _awoken;
        [NonSerialized] internal bool _started;

        public static void print(object message) { Debug.Log(message); }
    }

    public class StateMachineBehaviour
    {
    }
}
