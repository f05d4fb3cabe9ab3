// Stand-in for the Unity engine (not Unity's code): objects, components and their lifetime.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661
    public class Object
    {
        internal bool destroyed;
        public string name;

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        // As in Unity, a destroyed object compares equal to null and converts to false.
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (!Alive(a) && !Alive(b));
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Takes only a GameObject and queues it, while Unity's Destroy also accepts components and
        /// an optional delay.
        /// </summary>
        public static void Destroy(GameObject obj) => Engine.destroying.Add(obj);
        public static void DontDestroyOnLoad(GameObject target) => target.transform.root.gameObject.dontDestroy = true;
        public static T FindObjectOfType<T>() where T : Component => Engine.Active<T>().FirstOrDefault();
    }
#pragma warning restore CS0660, CS0661

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;
        internal bool dontDestroy;
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }
        public bool activeInHierarchy => activeSelf && (ReferenceEquals(transform.parent, null) || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        /// <summary>
        /// Matches the name only, while Unity's Find also accepts a slash-separated hierarchy path.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
        /// <summary>
        /// An undefined tag gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    /// <summary>
    /// Position and rotation relative to the parent: a child keeps its offset and turns with its
    /// parent's z rotation.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent { get; private set; }

        public Transform root => ReferenceEquals(parent, null) ? this : parent.root;
        float ParentAngle => ReferenceEquals(parent, null) ? 0 : parent.rotation.eulerAngles.z;
        /// <summary>
        /// Keeps the world position but not the world rotation, which Unity's SetParent also keeps
        /// by default.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parent = newParent;
            position = world;
        }
        public Vector3 position
        {
            // Parent scale is not applied here, unlike Unity.
            get => ReferenceEquals(parent, null) ? localPosition : parent.position + Turn(localPosition, ParentAngle);
            set => localPosition = ReferenceEquals(parent, null) ? value : Turn(value - parent.position, -ParentAngle);
        }
        public Quaternion rotation
        {
            get => Quaternion.Euler(localRotation.eulerAngles.x, localRotation.eulerAngles.y, localRotation.eulerAngles.z + ParentAngle);
            set => localRotation = Quaternion.Euler(value.eulerAngles.x, value.eulerAngles.y, value.eulerAngles.z - ParentAngle);
        }
        static Vector3 Turn(Vector3 v, float degrees)
        {
            float cos = System.MathF.Cos(degrees * Mathf.Deg2Rad), sin = System.MathF.Sin(degrees * Mathf.Deg2Rad);
            return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
        }
    }
}
