// Stand-in of the Unity engine (not Unity's code): objects, components, transforms and their
// lifecycle, with only the members the game and the Player call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        string _name;
        internal bool destroyed;
        public virtual string name { get => _name; set => _name = value; }

        /// <summary>
        /// A destroyed object is false here, but == null still compares references only, unlike
        /// Unity, whose == overload also reports destroyed objects as null.
        /// </summary>
        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        /// <summary>Takes effect at the end of the frame; null does nothing.</summary>
        public static void Destroy(Object obj)
        {
            if (obj != null) Engine.destroyQueue.Add(obj);
        }

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null, false);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Instantiate(original, parent, false);

        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object
        {
            return (T)(Object)Clone(original, t => t.SetParent(parent, instantiateInWorldSpace));
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)(Object)Clone(original, t =>
            {
                t.SetParent(parent, false);
                t.position = position;
                t.localRotation = rotation;
            });
        }

        static GameObject Clone(Object original, Action<Transform> place)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            // Only a GameObject can be cloned in this stub, so passing a component throws an
            // InvalidCastException; Unity clones that component's whole GameObject and returns the
            // copied component.
            var source = (GameObject)original;
            var map = new Dictionary<Object, Object>();
            var clone = CloneTree(source, map);
            clone.name = source.name + "(Clone)";
            // Only public instance fields are copied, so private fields marked for serialization
            // keep their defaults in the clone, unlike Unity, which copies every serialized field.
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                foreach (var field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (field.DeclaringType.Assembly == typeof(Object).Assembly && field.DeclaringType.IsAssignableFrom(typeof(MonoBehaviour))) continue;
                    // A UnityEvent field keeps the clone's own fresh event, so no listeners carry
                    // over; Unity copies an event's persistent listeners.
                    if (typeof(UnityEventBase).IsAssignableFrom(field.FieldType)) continue;
                    // Values that are not engine objects, such as lists, are shared with the
                    // original rather than copied as Unity's serialization would.
                    object value = field.GetValue(pair.Key);
                    if (value is Object o && map.TryGetValue(o, out var inClone)) value = inClone;
                    field.SetValue(pair.Value, value);
                }
            Engine.roots.Add(clone);
            place(clone.transform);
            foreach (var c in map.Values.OfType<MonoBehaviour>()) Engine.behaviours.Add(c);
            Engine.Wake(clone);
            return clone;
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, source.transform is RectTransform, false)
            {
                tag = source.tag, layer = source.layer, activeSelf = source.activeSelf
            };
            var t = go.transform;
            t.localPosition = source.transform.localPosition;
            t.localScale = source.transform.localScale;
            t.localRotation = source.transform.localRotation;
            if (t is RectTransform rect) rect.sizeDelta = ((RectTransform)source.transform).sizeDelta;
            map[source] = go;
            map[source.transform] = t;
            foreach (var c in source.components.Where(c => !(c is Transform)))
                map[c] = go.Add(c.GetType());
            foreach (var child in source.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(t, false);
            return go;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool template;
        public Transform transform;
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; internal set; } = true;

        public GameObject(string name) : this(name, false, true) { }

        internal GameObject(string name, bool rect, bool inScene)
        {
            this.name = name;
            transform = rect ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            if (inScene) Engine.roots.Add(this);
        }

        public bool activeInHierarchy =>
            !template && !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component => (T)Add(typeof(T));

        internal Component Add(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb && !template && Engine.InScene(this))
            {
                Engine.behaviours.Add(mb);
                Engine.Wake(this);
            }
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            void Collect(GameObject go)
            {
                if (!go.activeSelf) return;
                found.AddRange(go.components.OfType<T>());
                foreach (var child in go.transform.children.ToList()) Collect(child.gameObject);
            }
            Collect(this);
            return found.ToArray();
        }

        /// <summary>An active object by name; a name with '/' is a path from a root object.</summary>
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            if (path.Length > 1)
            {
                var root = Engine.roots.FirstOrDefault(r => r.name == path[0] && r.activeInHierarchy);
                var found = root?.transform.Find(string.Join("/", path.Skip(1)));
                return found != null && found.gameObject.activeInHierarchy ? found.gameObject : null;
            }
            return Engine.AllObjects().FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject?.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(routine, this);
        public void StopCoroutine(Coroutine routine) => Engine.StopCoroutine(routine);
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent => _parent;
        public Transform root => _parent == null ? this : _parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>A parent's position plus the local one; parents' scale and rotation are left out.</summary>
        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent == null ? value : value - _parent.position;
        }

        /// <summary>
        /// The world rotation is just the local one and ignores parents, unlike Unity, which
        /// composes the parents' rotations.
        /// </summary>
        public Quaternion rotation { get => localRotation; set => localRotation = value; }
        public Vector3 right => localRotation * Vector3.right;
        public void Rotate(Vector3 eulers) => localRotation = Quaternion.Euler(localRotation.eulerAngles + eulers);

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            if (_parent != null) _parent.children.Remove(this);
            else Engine.roots.Remove(gameObject);
            _parent = p;
            if (p != null) p.children.Add(this);
            else if (!gameObject.template) Engine.roots.Add(gameObject);
            if (worldPositionStays) position = world;
            Engine.Wake(gameObject);
        }

        /// <summary>A child by name or by a path of names, active or not.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/'))
                if ((t = t.children.FirstOrDefault(c => c.name == part)) == null) return null;
            return t;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
