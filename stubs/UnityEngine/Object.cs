// Stands in for the Unity engine: Object, GameObject, Component, Behaviour, Instantiate and attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static long lastId;
        internal readonly long id = ++lastId;
        internal bool destroyed;

        public virtual string name { get; set; } = "";

        /// <summary>A destroyed object equals null, like in the engine.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;

        public override bool Equals(object other) => ReferenceEquals(this, other) || (other == null && destroyed);

        public override int GetHashCode() => id.GetHashCode();

        public override string ToString() => name + " (" + GetType().FullName + ")";

        /// <summary>Takes effect at the end of the current frame.</summary>
        public static void Destroy(Object obj) => Engine.DestroyLater(obj);

        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            // The whole hierarchy is kept through its root even when a child is passed, while
            // Unity applies DontDestroyOnLoad only to root objects and warns otherwise.
            if (go != null)
                go.transform.root.gameObject.keep = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Clone(original, null);
        }

        /// <summary>
        /// The rotation argument is ignored here, unlike Unity, which gives the copy that rotation;
        /// the copy keeps the source's euler angles and takes only the position.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Clone(original, position);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in Engine.FindAll(type))
                return o;
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (Object o in Engine.FindAll(typeof(T)))
                found.Add((T)o);
            return found.ToArray();
        }

        // Instantiate: a deep copy of the hierarchy; references into it are remapped to the copies.
        static Object Clone(Object original, Vector3? position)
        {
            // Only game objects and components can be copied here, while Unity's Instantiate also
            // copies other engine objects such as ScriptableObjects; anything else throws
            // ArgumentException.
            if (!(original is GameObject) && !(original is Component))
                throw new ArgumentException("Instantiate copies game objects and components only");
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy;
            Engine.suspend++;
            try
            {
                copy = CopyTree(source, null, map);
                copy.name = source.name + "(Clone)";
                copy.transform.localPosition = position ?? source.transform.position;
                foreach (KeyValuePair<object, object> pair in map)
                {
                    if (pair.Key is Component c && !(c is Transform))
                        CopyFields(c, (Component)pair.Value, map);
                }
            }
            finally
            {
                Engine.suspend--;
            }
            Engine.WakeTree(copy);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.activeSelf };
            map[source] = go;
            Transform st = source.transform;
            Transform t = st is RectTransform ? go.AddComponent<RectTransform>() : go.transform;
            map[st] = t;
            t.localPosition = st.localPosition;
            t.eulerAngles = st.eulerAngles;
            if (parent != null)
            {
                t.parentT = parent;
                parent.children.Add(t);
            }
            foreach (Component c in source.components)
            {
                if (!(c is Transform))
                {
                    var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                    go.Attach(cc);
                    map[c] = cc;
                }
            }
            foreach (Transform child in st.children)
                CopyTree(child.gameObject, t, map);
            return go;
        }

        // Engine types: every field but [NonSerialized] ones. Scripts: the serialized fields only.
        static void CopyFields(Component source, Component copy, Dictionary<object, object> map)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(all))
                {
                    // Unlike Unity, a public or [SerializeField] field of a type Unity cannot
                    // serialize, such as a Dictionary or a class without [Serializable], is copied
                    // here as the same reference. A serializable class instance is also shared
                    // rather than deep-copied, so the original and the clone hold one object.
                    bool serialized = engineType || ((f.IsPublic || f.IsDefined(typeof(SerializeField), false))
                        && !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType));
                    if (serialized && !f.IsDefined(typeof(NonSerializedAttribute), false))
                        f.SetValue(copy, Remap(f.GetValue(source), map));
                }
            }
            if (source is Behaviour b)
                ((Behaviour)copy).on = b.on;
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value is Object o)
                return map.TryGetValue(o, out object mapped) ? mapped : o;
            if (value is Array array)
            {
                var result = (Array)array.Clone();
                if (!array.GetType().GetElementType().IsValueType)
                {
                    for (int i = 0; i < result.Length; i++)
                        result.SetValue(Remap(array.GetValue(i), map), i);
                }
                return result;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var result = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    result.Add(Remap(item, map));
                return result;
            }
            return value;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool keep;

        /// <summary>
        /// Any string is accepted as a tag here, while Unity throws for a tag not defined in the
        /// project; the layer likewise takes any int, where Unity only allows 0 to 31.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            Engine.Register(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parentT)
                {
                    if (!t.gameObject.active)
                        return false;
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value || destroyed)
                return;
            bool was = activeInHierarchy;
            active = value;
            Engine.ActivityChanged(this, was);
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            Engine.Register(c);
        }

        /// <summary>Adding a RectTransform replaces the Transform. Adding a ParticleSystem also
        /// adds its ParticleSystemRenderer.</summary>
        public T AddComponent<T>() where T : Component
        {
            if (typeof(Transform).IsAssignableFrom(typeof(T)))
            {
                if (typeof(T) == typeof(RectTransform) && !(transform is RectTransform))
                    transform.ReplaceBy(new RectTransform());
                return transform as T;
            }
            var c = (T)Activator.CreateInstance(typeof(T), true);
            Attach(c);
            if (c is ParticleSystem && GetComponent<ParticleSystemRenderer>() == null)
                Attach(new ParticleSystemRenderer());
            if (c is MonoBehaviour b)
                Engine.WakeBehaviour(b);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t)
                    return t;
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T t)
                    found.Add(t);
            }
            return found.ToArray();
        }

        /// <summary>Self and descendants on active objects, depth first in child order.</summary>
        public T GetComponentInChildren<T>()
        {
            T[] found = Collect<T>(true);
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() => Collect<T>(false);

        T[] Collect<T>(bool firstOnly)
        {
            var found = new List<T>();
            var stack = new Stack<Transform>();
            stack.Push(transform);
            while (stack.Count > 0 && !(firstOnly && found.Count > 0))
            {
                Transform t = stack.Pop();
                if (!t.gameObject.activeInHierarchy)
                    continue;
                found.AddRange(t.gameObject.GetComponents<T>());
                for (int i = t.children.Count - 1; i >= 0; i--)
                    stack.Push(t.children[i]);
            }
            return found.ToArray();
        }

        /// <summary>Self and ancestors on active objects.</summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parentT)
            {
                T found = t.gameObject.activeInHierarchy ? t.gameObject.GetComponent<T>() : default(T);
                if (found != null)
                    return found;
            }
            return default(T);
        }

        /// <summary>First active object with that name.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.FindAll(typeof(GameObject)))
            {
                if (go.name == name)
                    return go;
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] found = FindGameObjectsWithTag(tag);
            return found.Length > 0 ? found[0] : null;
        }

        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var found = new List<GameObject>();
            foreach (GameObject go in Engine.FindAll(typeof(GameObject)))
            {
                if (go.tag == tag)
                    found.Add(go);
            }
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }

        public override string name
        {
            get { return go != null ? go.name : base.name; }
            set { if (go != null) go.name = value; else base.name = value; }
        }

        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
        public bool CompareTag(string tag) => go.tag == tag;
    }

    public class Behaviour : Component
    {
        internal bool on = true;

        /// <summary>Switching it on an active object calls OnEnable or OnDisable.</summary>
        public bool enabled
        {
            get { return on; }
            set
            {
                if (on != value)
                {
                    on = value;
                    Engine.EnabledChanged(this);
                }
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
