// Stands in for Unity's UnityEngine objects: Object, GameObject, Component, Behaviour, MonoBehaviour and their attributes.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object b ? this == b : (o == null && !this); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object o)
        {
            if (o) Engine.destroyQueue.Add(o);
        }
        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Engine.Clone(original, position, rotation); }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool isPrefab;
        internal bool live;
        internal bool active = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; internal set; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = Array.IndexOf(types, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.roots.Add(this);
            live = true;
            foreach (Type t in types) if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
        }
        /// <summary>A prefab: lives outside the scene, gets no callbacks and is not found by Find (the host makes these).</summary>
        public static GameObject CreatePrefab(string name, params Type[] types)
        {
            var g = new GameObject(name, Array.IndexOf(types, typeof(RectTransform)) >= 0 ? new[] { typeof(RectTransform) } : new Type[0]);
            Engine.roots.Remove(g);
            g.isPrefab = true;
            g.live = false;
            foreach (Type t in types) if (t != typeof(RectTransform)) g.AddComponent(t);
            return g;
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            if (!value && was && live) Engine.Broadcast(this, "OnDisable");
            active = value;
            if (value && !was && activeInHierarchy && live) Engine.WakeUp(this);
        }

        public Component AddComponent(Type t)
        {
            var c = (Component)Activator.CreateInstance(t, true);
            c.gameObject = this;
            components.Add(c);
            if (live && activeInHierarchy) Engine.Wake(c);
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t) return t;
            return default(T);
        }
        public T GetComponentInChildren<T>()
        {
            if (activeInHierarchy) { T t = GetComponent<T>(); if (t != null) return t; }
            foreach (Transform c in transform)
            {
                T t = c.gameObject.GetComponentInChildren<T>();
                if (t != null) return t;
            }
            return default(T);
        }

        public void SendMessage(string method) { SendMessage(method, null, false); }
        public void SendMessage(string method, object value) { SendMessage(method, value, true); }
        void SendMessage(string method, object value, bool hasValue)
        {
            foreach (var c in components.ToArray())
            {
                MethodInfo m = Engine.FindMethod(c.GetType(), method);
                // When no component has the method nothing happens here, while Unity's default
                // SendMessage option logs an error for a message without a receiver.
                if (m == null) continue;
                var ps = m.GetParameters();
                object[] args = ps.Length == 0 ? null : new object[] { hasValue ? Convert.ChangeType(value, ps[0].ParameterType) : null };
                try { m.Invoke(c, args); }
                catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            }
        }

        /// <summary>Active scene objects only, by name or by path ("a/b/c").</summary>
        public static GameObject Find(string name)
        {
            string[] path = name.Trim('/').Split('/');
            foreach (GameObject r in Engine.roots.ToArray())
            {
                GameObject g = FindIn(r, path[0]);
                if (g == null) continue;
                if (path.Length == 1) return g;
                Transform t = g.transform.Find(string.Join("/", path, 1, path.Length - 1));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
        static GameObject FindIn(GameObject g, string name)
        {
            if (!g.activeSelf || g.destroyed) return null;
            if (g.name == name) return g;
            foreach (Transform c in g.transform)
            {
                GameObject f = FindIn(c.gameObject, name);
                if (f != null) return f;
            }
            return null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var l = new List<GameObject>();
            foreach (GameObject g in Engine.LiveObjects()) if (g.tag == tag) l.Add(g);
            return l.ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here, so switching it calls neither OnEnable nor OnDisable, while Unity's
        /// enabled property calls them on a live, active object.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started, awoken;
    }
}
