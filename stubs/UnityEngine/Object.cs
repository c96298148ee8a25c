// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, RectTransform) with only the members the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal readonly int id = ++lastId;
        internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool Alive(Object o) { return (object)o != null && !o.destroyed; }

        public static implicit operator bool(Object o) { return Alive(o); }

        public static bool operator ==(Object a, Object b)
        {
            return (!Alive(a) && !Alive(b)) || ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object o) { return base.Equals(o); }

        public override int GetHashCode() { return id; }

        internal Object Copy() { return (Object)MemberwiseClone(); }

        public static void DontDestroyOnLoad(Object o)
        {
            (o as GameObject ?? ((Component)o).gameObject).Root().kept = true;
        }

        public static void DestroyImmediate(Object o)
        {
            if (!o) return;
            // Destroying a GameObject here sends its scripts neither OnDisable nor OnDestroy, and
            // destroying a single component sends no OnDestroy; Unity sends OnDisable and
            // OnDestroy in both cases.
            if (o is GameObject go)
            {
                go.transform.parent = null;
                foreach (var g in go.Tree(false).ToList()) g.Remove();
            }
            else if (o is Component c)
            {
                if (c is Behaviour b && b.enabled && c.awoken && c.gameObject.activeInHierarchy) EngineLoop.Send(c, "OnDisable");
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else o.destroyed = true;
        }

        /// <summary>
        /// Only a GameObject original works in this stub, and a component original ends in a null
        /// reference; Unity also accepts a component and returns the matching component on the
        /// copy.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var go = original as GameObject;
            return (T)(Object)Clone(go, go.transform.position, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Clone((GameObject)original, position, rotation);
        }

        // Copies the object and its children; references between the copied parts point at the copies.
        static GameObject Clone(GameObject original, Vector3 position, Quaternion? rotation)
        {
            var map = new Dictionary<Object, Object>();
            var root = CopyTree(original, map);
            root.name = original.name + "(Clone)";
            root.transform.localPosition = position;
            if (rotation.HasValue) root.transform.localRotation = rotation.Value;
            foreach (var copy in map.Values.OfType<Component>())
                for (var t = copy.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(copy) is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(copy, mapped);
            if (root.activeInHierarchy) root.Wake();
            return root;
        }

        static GameObject CopyTree(GameObject g, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(g.name, (Transform)g.transform.Copy()) { tag = g.tag, layer = g.layer };
            copy.activeSelf = g.activeSelf;
            map[g] = copy;
            map[g.transform] = copy.transform;
            foreach (var c in g.components.Where(c => c != g.transform))
            {
                // MemberwiseClone copies every field, private and non-serialized ones included,
                // whereas Unity's Instantiate copies only serialized fields.
                var cc = (Component)c.Copy();
                cc.awoken = cc.started = false;
                cc.gameObject = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (var child in g.transform.children)
            {
                var cc = CopyTree(child.gameObject, map);
                cc.transform.parentTransform = copy.transform;
                copy.transform.children.Add(cc.transform);
            }
            return copy;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = EngineLoop.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
            var result = Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return (Object[])result;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return (T[])FindObjectsOfType(typeof(T));
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, new Transform()) { }

        internal GameObject(string name, Transform transform)
        {
            this.name = name;
            this.transform = transform;
            transform.gameObject = this;
            transform.children = new List<Transform>();
            transform.parentTransform = null;
            components.Add(transform);
            EngineLoop.objects.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && ((object)transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public static GameObject Find(string name)
        {
            return EngineLoop.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        }

        public T AddComponent<T>() where T : Component
        {
            var c = (T)Activator.CreateInstance(typeof(T), true);
            c.gameObject = this;
            if (c is RectTransform rect)
            {
                rect.TakePlaceOf(transform);
                components[components.IndexOf(transform)] = rect;
                transform = rect;
                return c;
            }
            components.Add(c);
            EngineLoop.FillSerialized(c);
            if (activeInHierarchy) EngineLoop.Wake(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return Tree(true).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was == activeInHierarchy) return;
            if (value)
            {
                Wake();
                return;
            }
            foreach (var c in Tree(true).SelectMany(g => g.components).ToList())
            {
                if (c is Behaviour b && b.enabled && c.awoken) EngineLoop.Send(c, "OnDisable");
                EngineLoop.routines.RemoveAll(r => r.owner == c);
            }
        }

        // Awake (first time only) and OnEnable for the components of this object and its active children.
        internal void Wake()
        {
            foreach (var c in Tree(true).SelectMany(g => g.components).ToList())
            {
                if (!c.awoken) EngineLoop.Wake(c);
                else if (c is Behaviour b && b.enabled) EngineLoop.Send(c, "OnEnable");
            }
        }

        internal GameObject Root()
        {
            return (object)transform.parent == null ? this : transform.parent.gameObject.Root();
        }

        // This object, then its children depth first in the order they were parented.
        internal IEnumerable<GameObject> Tree(bool activeOnly)
        {
            yield return this;
            foreach (var child in transform.children.ToList())
                if (!activeOnly || child.gameObject.activeSelf)
                    foreach (var g in child.gameObject.Tree(activeOnly)) yield return g;
        }

        internal void Remove()
        {
            destroyed = true;
            foreach (var c in components) c.destroyed = true;
            EngineLoop.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }

        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (awoken && gameObject.activeInHierarchy) EngineLoop.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var r = new Coroutine { owner = this, routine = routine };
            EngineLoop.Step(r);
            return r;
        }

        public void Invoke(string methodName, float time)
        {
            EngineLoop.invokes.Add(new EngineLoop.PendingInvoke { owner = this, method = methodName, due = Time.time + time });
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>
        /// World position here only adds up the parents' local positions and ignores their rotation
        /// and scale, which Unity's Transform applies.
        /// </summary>
        public Vector3 position
        {
            get { return (object)parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = (object)parentTransform == null ? value : value - parentTransform.position; }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        // Setting the parent keeps the world position.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                // Only the world position is kept on reparenting here; Unity's parent setter also
                // keeps world rotation and scale.
                var world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }

        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        internal void TakePlaceOf(Transform old)
        {
            localPosition = old.localPosition;
            localRotation = old.localRotation;
            localScale = old.localScale;
            parentTransform = old.parentTransform;
            parentTransform?.children.Remove(old);
            parentTransform?.children.Add(this);
            children = old.children;
            foreach (var child in children) child.parentTransform = this;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object waitFor;
        internal float until;
        internal int frame;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    [AttributeUsage(AttributeTargets.Method)] public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
}
