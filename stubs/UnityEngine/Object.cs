// Stand-in for Unity's scene graph (Object, GameObject, Component, Behaviour, MonoBehaviour, Transform):
// only the members that the game's scripts call, plus the blank placeholders for missing assets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's object model for the game's tests: objects register with Engine, a
    /// destroyed object compares equal to null, and a blank placeholder GameObject creates whatever
    /// component or named child is asked of it.
    /// </summary>
    public class Object
    {
        internal bool destroyed;
        string objectName = "";

        // Unity's runtime reads and writes code-page encodings such as GB2312; .NET needs them registered.
        static Object() { System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance); }

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName() { return objectName; }
        internal virtual void SetName(string value) { objectName = value; }

        // Unity's "fake null": a destroyed object equals null and is false as a bool.
        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

        public override int GetHashCode() { return base.GetHashCode(); }

        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0);
        }

        public static void Destroy(Object obj, float t)
        {
            if (!IsNull(obj)) Engine.pendingDestroy.Add((obj, Time.time + t));
        }

        public static Object Instantiate(Object original) { return Clone(original); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original); }

        /// <summary>
        /// Unity clones any Object, with all its components and children. This stub accepts only a
        /// GameObject and throws for anything else, and the copy carries only a fresh Transform and
        /// the blank flag.
        /// </summary>
        static Object Clone(Object original)
        {
            GameObject source = original as GameObject;
            if (source == null) throw new ArgumentException("Only prefabs can be instantiated here");
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.blank = source.blank;
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool blank;
        internal bool isAsset;
        bool selfActive = true;

        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return selfActive; } }

        public bool activeInHierarchy
        {
            get { return selfActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (!value && activeInHierarchy)
            {
                // Unity stops the coroutines of every script on an object that goes inactive.
                selfActive = false;
                foreach (GameObject go in Subtree())
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour mb) mb.coroutines.Clear();
            }
            selfActive = value;
        }

        internal IEnumerable<GameObject> Subtree()
        {
            yield return this;
            foreach (Transform child in transform.children.ToList())
                foreach (GameObject go in child.gameObject.Subtree())
                    yield return go;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T), false); }

        internal Component AddComponent(Type type, bool fillFields)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            Scene.InitLists(c);
            if (fillFields) Scene.FillFields(c);
            if (c is MonoBehaviour mb)
            {
                Engine.behaviours.Add(mb);
                Engine.Call(mb, "Awake");
            }
            return c;
        }

        public T GetComponent<T>() where T : class { return (T)(object)GetComponent(typeof(T)); }

        internal Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            // A blank placeholder gives the component that a real prefab would hold.
            return blank ? AddComponent(type, true) : null;
        }

        public T[] GetComponents<T>() where T : class
        {
            return components.Where(c => !c.destroyed).OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>() where T : class
        {
            foreach (GameObject go in Subtree())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                    if (c is T found && !c.destroyed) return found;
            }
            if (!blank) return null;
            // Unity returns null when no child holds the component. A blank object here instead
            // makes a child named after the type and returns that child's component.
            return transform.FindChild(typeof(T).Name).gameObject.GetComponent<T>();
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToList())
                if (c is MonoBehaviour mb) Engine.Call(mb, methodName, value);
        }

        public void BroadcastMessage(string methodName, object value)
        {
            foreach (GameObject go in Subtree().ToList())
                if (go.activeInHierarchy) go.SendMessage(methodName, value);
        }
    }

    public class Component : Object
    {
        GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
            internal set { owner = value; }
        }

        public Transform transform { get { return owner == null ? null : owner.transform; } }

        internal override string GetName() { return owner == null ? base.GetName() : owner.name; }

        internal override void SetName(string value)
        {
            if (owner == null) base.SetName(value); else owner.name = value;
        }

        public T GetComponent<T>() where T : class { return owner.GetComponent<T>(); }

        public T[] GetComponents<T>() where T : class { return owner.GetComponents<T>(); }

        public T GetComponentInChildren<T>() where T : class { return owner.GetComponentInChildren<T>(); }

        public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }

        public void BroadcastMessage(string methodName, object value) { owner.BroadcastMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Coroutine
    {
        internal readonly IEnumerator routine;
        internal float resumeAt;

        internal Coroutine(IEnumerator routine) { this.routine = routine; }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine(routine);
            coroutines.Add(co);
            Engine.Step(this, co);
            return co;
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public sealed class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                // Local values are kept, as NGUI's widgets expect.
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        /// <summary>
        /// This stub matches direct children by exact name only, while Unity's Find also follows
        /// slash-separated paths. On a blank object a missing child is created rather than returned
        /// as null.
        /// </summary>
        public Transform FindChild(string childName)
        {
            foreach (Transform child in children)
                if (child.name == childName && !child.destroyed) return child;
            if (!gameObject.blank) return null;
            GameObject go = new GameObject(childName);
            go.blank = true;
            go.transform.parent = this;
            return go.transform;
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
        }

        public Vector3 lossyScale
        {
            get
            {
                Vector3 s = parentTransform == null ? Vector3.one : parentTransform.lossyScale;
                return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
            }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles.x, eulerAngles.y, eulerAngles.z); }

        // Moves by a distance in world units along the object's own axes.
        public void Translate(Vector3 translation)
        {
            Vector3 world = rotation * translation;
            if (parentTransform == null)
            {
                localPosition += world;
                return;
            }
            Vector3 local = Quaternion.Inverse(parentTransform.rotation) * world;
            Vector3 s = parentTransform.lossyScale;
            localPosition += new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
        }
    }
}
