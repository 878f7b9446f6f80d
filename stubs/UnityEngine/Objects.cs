// Stand-in for the Unity engine's object model (UnityEngine namespace): objects, game objects,
// components, transforms and the behaviour lifecycle. Only the members that src/ and host/ call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static implicit operator bool(Object o) => !Dead(o);
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object u ? this == u : o == null && Dead(this);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Copies the object with its children and components, references inside pointing at the copies.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = source.CloneTree(map);
            foreach (Object o in map.Values) Engine.Remap(o, map);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Refresh(copy);
            return (T)map[original];
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj) Engine.ScheduleDestroy(obj, t);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        public GameObject gameObject => this;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        /// <summary>
        /// Without a name the object is called "GameObject"; Unity's default is "New Game Object".
        /// </summary>
        public GameObject(string name = "GameObject", params Type[] types)
        {
            this.name = name;
            transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            Engine.roots.Add(this);
            foreach (Type t in types.Where(t => t != typeof(RectTransform))) AddComponent(t);
        }

        /// <summary>
        /// Components copy the object's name once, so renaming the object later leaves them behind;
        /// in Unity a component's name is always its object's.
        /// </summary>
        void Attach(Component c) { c.gameObject = this; c.name = name; components.Add(c); }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed &&
            (transform.parent == null ? Engine.roots.Contains(this) : transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            Engine.Refresh(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() =>
            activeInHierarchy && GetComponent<T>() is T c ? c
            : transform.children.Select(t => t.gameObject.GetComponentInChildren<T>()).FirstOrDefault(x => x != null);
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            Attach(c);
            Engine.Refresh(this);
            return c;
        }

        public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        /// <summary>
        /// A tag that no active object carries gives an empty array, and FindWithTag null, even if
        /// the tag is undefined; Unity throws for undefined tags.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.Objects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

        internal GameObject CloneTree(Dictionary<Object, Object> map, Transform parent = null)
        {
            var copy = new GameObject(parent == null ? name + "(Clone)" : name) { tag = tag, active = active };
            copy.components.Clear();
            foreach (Component c in components) copy.components.Add((Component)(map[c] = c.CloneFor(copy)));
            copy.transform = (Transform)map[transform];
            copy.transform.parent = parent;
            if (parent != null) { Engine.roots.Remove(copy); parent.children.Add(copy.transform); }
            map[this] = copy;
            foreach (Transform child in transform.children) child.gameObject.CloneTree(map, copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component CloneFor(GameObject owner)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = owner;
            return c;
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken, started, on;

        public bool enabled
        {
            get => isEnabled;
            set { isEnabled = value; if (gameObject != null) Engine.Refresh(gameObject); }
        }

        internal override Component CloneFor(GameObject owner)
        {
            var b = (Behaviour)base.CloneFor(owner);
            b.awoken = b.started = b.on = false;
            return b;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.GetComponent<T>() is T c) return c;
            return default;
        }

        public void Invoke(string methodName, float time) => Engine.Schedule(this, methodName, time, 0f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.Schedule(this, methodName, time, repeatRate);
        public static void print(object message) => Console.WriteLine(message);
    }

    public class Transform : Component
    {
        public Transform parent { get; internal set; }
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            // Parent localScale is ignored here; in Unity a scaled parent also stretches its
            // children's world offsets.
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p) => SetParent(p, true);
        /// <summary>
        /// Only position and rotation are kept; Unity's SetParent also adjusts localScale to keep
        /// the world scale.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            Quaternion turn = rotation;
            parent?.children.Remove(this);
            Engine.roots.Remove(gameObject);
            parent = p;
            if (p == null) Engine.roots.Add(gameObject); else p.children.Add(this);
            if (worldPositionStays) { position = world; rotation = turn; }
            Engine.Refresh(gameObject);
        }

        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        internal override Component CloneFor(GameObject owner)
        {
            var t = (Transform)base.CloneFor(owner);
            t.children = new List<Transform>();
            return t;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        /// <summary>
        /// Always at (0, 0) with sizeDelta as its size; in Unity the corner follows the pivot and
        /// the size follows the anchors too.
        /// </summary>
        public Rect rect => new Rect(0, 0, sizeDelta.x, sizeDelta.y);
    }
}
