// Stands in for Unity's player loop: the scene, Instantiate's copying, the frame's callbacks, destroys and trigger contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>What Unity's player does with the scene; the host calls Frame once a frame.</summary>
    public static class Engine
    {
        /// <summary>The scene's root objects, in the order they were made.</summary>
        public static List<GameObject> roots = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>Set by Application.Quit: the host stops its loop.</summary>
        public static bool quit;

        internal static MethodInfo FindMethod(Type t, string name)
        {
            if (methods.TryGetValue((t, name), out MethodInfo m)) return m;
            for (Type b = t; b != null && m == null && b != typeof(Component); b = b.BaseType)
                foreach (MethodInfo mi in b.GetMethods(All)) if (mi.Name == name) { m = mi; break; }
            return methods[(t, name)] = m;
        }

        static void Call(Component c, string name, params object[] args)
        {
            MethodInfo m = FindMethod(c.GetType(), name);
            if (m == null) return;
            try { m.Invoke(c, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            var stack = new Stack<GameObject>();
            for (int i = roots.Count - 1; i >= 0; i--) stack.Push(roots[i]);
            while (stack.Count > 0)
            {
                GameObject g = stack.Pop();
                if (g.destroyed || !g.activeSelf) continue;
                yield return g;
                var children = g.transform.children;
                for (int i = children.Count - 1; i >= 0; i--) stack.Push(children[i].gameObject);
            }
        }

        internal static void Wake(Component c)
        {
            if (c is MonoBehaviour m)
            {
                if (!m.awoken) { m.awoken = true; Call(m, "Awake"); }
                if (m.enabled) Call(m, "OnEnable");
            }
        }
        /// <summary>Awake and OnEnable for an object and its active children that just went live.</summary>
        internal static void WakeUp(GameObject g)
        {
            foreach (Component c in g.components.ToArray()) Wake(c);
            foreach (Transform t in g.transform.children.ToArray()) if (t.gameObject.activeSelf) WakeUp(t.gameObject);
        }
        internal static void Broadcast(GameObject g, string name)
        {
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour m && m.awoken && (m.enabled || name == "OnDestroy")) Call(m, name);
            foreach (Transform t in g.transform.children.ToArray()) if (t.gameObject.activeSelf || name == "OnDestroy") Broadcast(t.gameObject, name);
        }
        internal static void SetLive(GameObject g, bool live, bool wasLive)
        {
            Mark(g, live);
            if (live && !wasLive && g.activeInHierarchy) WakeUp(g);
        }
        static void Mark(GameObject g, bool live)
        {
            g.live = live;
            foreach (Transform t in g.transform.children) Mark(t.gameObject, live);
        }

        /// <summary>One frame: pending Starts, a fixed step with its trigger contacts, Update, LateUpdate, then the frame's destroys.</summary>
        public static void Frame()
        {
            var all = new List<MonoBehaviour>();
            foreach (GameObject g in LiveObjects())
                foreach (Component c in g.components) if (c is MonoBehaviour m) all.Add(m);
            foreach (MonoBehaviour m in all)
                if (!m.started && Runs(m)) { m.started = true; Call(m, "Start"); }
            // Every frame counts as exactly 1/60 s here, so deltaTime and the running time advance
            // in fixed steps, while Unity measures the real length of each frame.
            Time.deltaTime = 1f / 60;
            // FixedUpdate runs exactly once per frame here, while Unity runs it zero or more times
            // per frame to keep a fixed physics timestep.
            foreach (MonoBehaviour m in all) if (m.started && Runs(m)) Call(m, "FixedUpdate");
            Triggers();
            foreach (MonoBehaviour m in all) if (m.started && Runs(m)) Call(m, "Update");
            foreach (MonoBehaviour m in all) if (m.started && Runs(m)) Call(m, "LateUpdate");
            Time.time += Time.deltaTime;
            while (destroyQueue.Count > 0)
            {
                Object o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                if (o.destroyed) continue;
                if (o is GameObject g)
                {
                    if (g.live && g.activeInHierarchy) Broadcast(g, "OnDisable");
                    if (g.live) Broadcast(g, "OnDestroy");
                    if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
                    roots.Remove(g);
                    Kill(g);
                }
                else if (o is Component c)
                {
                    // A destroyed component gets no OnDisable or OnDestroy call here, while Unity
                    // calls both on a MonoBehaviour it destroys.
                    c.gameObject.components.Remove(c);
                    c.destroyed = true;
                }
                else o.destroyed = true;
            }
        }
        static bool Runs(MonoBehaviour m) { return m.enabled && !m.destroyed && m.gameObject.activeInHierarchy; }
        static void Kill(GameObject g)
        {
            g.destroyed = true;
            foreach (Component c in g.components) c.destroyed = true;
            foreach (Transform t in g.transform.children) Kill(t.gameObject);
        }

        static void Triggers()
        {
            var colliders = new List<Collider>();
            foreach (GameObject g in LiveObjects())
                foreach (Component c in g.components) if (c is Collider col && col.enabled) colliders.Add(col);
            var now = new HashSet<(Collider, Collider)>();
            foreach (Collider a in colliders)
            {
                Component receiver = null;
                foreach (Component c in a.gameObject.components) if (FindMethod(c.GetType(), "OnTriggerEnter") != null) receiver = c;
                if (receiver == null) continue;
                foreach (Collider b in colliders)
                {
                    // Any two enabled colliders on different objects whose boxes overlap count as
                    // touching, whatever isTrigger says and with no Rigidbody needed; Unity sends
                    // trigger messages only when one of the pair is a trigger and a Rigidbody is
                    // involved.
                    if (b.gameObject == a.gameObject || !a.bounds.Intersects(b.bounds)) continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b)) && !a.destroyed && a.gameObject.activeInHierarchy)
                        foreach (Component c in a.gameObject.components.ToArray()) Call(c, "OnTriggerEnter", b);
                }
            }
            // A pair that stops overlapping just drops out of this set: OnTriggerStay and
            // OnTriggerExit, which Unity also sends, are never called here.
            touching = now;
        }

        /// <summary>Instantiate as Unity does: a new hierarchy with new components whose serialized fields are copied.</summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject src = original is Component oc ? oc.gameObject : (GameObject)original;
            GameObject copy = CloneObject(src, map);
            foreach (var pair in map)
                if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            roots.Add(copy);
            copy.transform.localPosition = position ?? src.transform.position;
            copy.transform.localRotation = rotation ?? src.transform.rotation;
            copy.name = src.name + "(Clone)";
            if (copy.activeSelf) WakeUp(copy);
            return original is Component ? map[original] : copy;
        }
        static GameObject CloneObject(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            roots.Remove(g);
            g.tag = src.tag; g.layer = src.layer;
            map[src] = g;
            map[src.transform] = g.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = g;
                g.components.Add(n);
                map[c] = n;
            }
            foreach (Transform t in src.transform.children)
            {
                GameObject child = CloneObject(t.gameObject, map);
                child.transform.Attach(g.transform);
            }
            g.active = src.activeSelf;
            return g;
        }
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool engineType = from.GetType().Assembly == typeof(Engine).Assembly;
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(All))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || f.Name == "children" || f.Name == "parentT") continue;
                    if (!engineType && !f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                    object v = Copy(f.GetValue(from), f.FieldType, map, out bool ok);
                    if (ok) f.SetValue(to, v);
                }
        }
        static object Copy(object v, Type type, Dictionary<Object, Object> map, out bool ok)
        {
            ok = true;
            if (v == null || v is string || type.IsValueType) return v;
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (v is Gradient gr) return gr.Copy();
            if (v is Array a && a.Rank == 1)
            {
                Type et = type.GetElementType();
                Array n = Array.CreateInstance(et, a.Length);
                for (int i = 0; i < a.Length; i++) { object e = Copy(a.GetValue(i), et, map, out bool eok); if (eok) n.SetValue(e, i); }
                return n;
            }
            if (v is IList l && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = type.GetGenericArguments()[0];
                var n = (IList)Activator.CreateInstance(type);
                foreach (object e in l) n.Add(Copy(e, et, map, out bool _));
                return n;
            }
            if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly)
            {
                object n = Activator.CreateInstance(type, true);
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(All))
                        if (f.IsPublic || f.IsDefined(typeof(SerializeField)))
                        {
                            object e = Copy(f.GetValue(v), f.FieldType, map, out bool eok);
                            if (eok) f.SetValue(n, e);
                        }
                return n;
            }
            ok = false;
            return null;
        }
    }
}
