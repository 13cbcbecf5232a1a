// Stand-in for the Unity engine's object model: Object (destroyed objects equal null), GameObject,
// Component, Behaviour and MonoBehaviour with the messages the engine sends by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// As in Unity, a destroyed object equals null and tests false, but here the flag is set only
    /// when the engine's end-of-frame pass kills the object.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => o is Object u && u == this;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) => Engine.destroyQueue.Add(obj);

        /// <summary>Keeps a root object when another scene is loaded.</summary>
        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).keep = true;

        /// <summary>Clones the prefab with its children, components and their field values, and wakes
        /// the clone at once.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only GameObject originals work here. Unity also takes a component and returns the
            // clone's matching component, but this cast throws for one.
            GameObject clone = Clone((GameObject)(Object)original, null);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Engine.Wake(clone);
            return (T)(Object)clone;
        }

        static GameObject Clone(GameObject source, Transform parent)
        {
            var go = new GameObject(source.name + (parent == null ? "(Clone)" : ""))
            { tag = source.tag, activeSelf = source.activeSelf };
            go.transform.SetParent(parent, false);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Skip(1))
            {
                // A shallow copy, so lists and references still point at the prefab's objects.
                // Unity deep-copies serialized fields and redirects references within the prefab
                // to the clone.
                var copy = (Component)c.MemberwiseClone();
                copy.gameObject = go;
                if (copy is MonoBehaviour mb) { mb.awoken = mb.started = false; Engine.behaviours.Add(mb); }
                go.components.Add(copy);
            }
            foreach (Transform child in source.transform.children) Clone(child.gameObject, go.transform);
            return go;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        internal bool keep;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value && !Engine.building) Engine.Wake(this);
        }

        /// <summary>Awake runs at once when this object is active in the hierarchy.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour mb)
            {
                Engine.behaviours.Add(mb);
                if (activeInHierarchy && !Engine.building) Engine.Awake(mb);
            }
            return c;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>() where T : class
        {
            var found = new List<T>();
            void Collect(GameObject go)
            {
                if (!go.activeInHierarchy) return;
                found.AddRange(go.components.OfType<T>());
                foreach (Transform child in go.transform.children) Collect(child.gameObject);
            }
            Collect(this);
            return found.ToArray();
        }

        /// <summary>Calls the method of that name on every script of this object.</summary>
        public void SendMessage(string methodName)
        {
            if (!activeInHierarchy) return;
            // A script without the method is skipped silently, while Unity by default logs an
            // error when no script receives the message.
            foreach (var mb in components.OfType<MonoBehaviour>().ToList()) Engine.Call(mb, methodName);
        }

        /// <summary>Active objects only.</summary>
        public static GameObject Find(string name) =>
            Engine.objects.FirstOrDefault(o => o.name == name && !o.destroyed && o.activeInHierarchy);

        /// <summary>
        /// Any tag string is accepted, while Unity throws for a tag that is not defined.
        /// </summary>
        public static GameObject FindWithTag(string tag) =>
            Engine.objects.FirstOrDefault(o => o.tag == tag && !o.destroyed && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public new string name => gameObject.name;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() where T : class => gameObject.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal object wait;
        internal int frame;
        internal float until;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Calls the method after the delay, on scaled time.</summary>
        public void Invoke(string methodName, float time) =>
            Engine.invokes.Add((this, methodName, Time.time + time));

        public void CancelInvoke(string methodName) =>
            Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);

        public Coroutine StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)Engine.Find(GetType(), methodName).Invoke(this, null));

        /// <summary>Runs up to the first yield at once; the engine resumes it after Update.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { routine = routine, owner = this };
            Engine.Step(co);
            return co;
        }
    }
}
