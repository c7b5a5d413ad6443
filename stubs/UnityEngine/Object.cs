// Plain stand-in for the Unity engine: objects, components and the hierarchy, no more than the scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        public static implicit operator bool(Object o) { return Alive(o); }

        public static bool operator ==(Object a, Object b)
        {
            bool aLive = Alive(a), bLive = Alive(b);
            if (!aLive || !bLive) return aLive == bLive;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        public static Object Instantiate(Object original)
        {
            var go = original as GameObject;
            var component = original as Component;
            if (go == null && component != null) go = component.gameObject;
            if (go == null) return Cloner.CloneObject(original);
            GameObject copy = Cloner.CloneHierarchy(go, out var map);
            return component != null ? map[component] : copy;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Instantiate(original);
            Transform t = copy is GameObject g ? g.transform : (copy as Component)?.transform;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return copy;
        }

        public static void Destroy(Object obj)
        {
            if (!Alive(obj)) return;
            if (obj is GameObject go) go.DestroyHierarchy();
            else if (obj is Component c) c.gameObject.RemoveComponent(c);
            else obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keptOnLoad = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keptOnLoad;
        internal bool isAsset;
        private bool active = true;

        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.Attach(this);
            components.Add(transform);
            Host.objects.Add(this);
        }

        internal bool InScene { get { return !destroyed && !transform.root.gameObject.isAsset; } }
        internal bool Live { get { return InScene && activeInHierarchy; } }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            var before = Host.LiveStates(this);
            active = value;
            Host.Dispatch(before);
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components) if (c is T t) return t;
            return null;
        }

        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

        public T[] GetComponents<T>() where T : class { return components.OfType<T>().ToArray(); }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (components.All(c => !req.requiredType.IsInstanceOfType(c))) AddComponent(req.requiredType);
            var c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            components.Add(c);
            if (Live) Host.Wake(c);
            return c;
        }

        internal void RemoveComponent(Component c)
        {
            if (c is Behaviour b && Live && b.awoken && b.enabled) Host.Call(b, "OnDisable");
            components.Remove(c);
            c.destroyed = true;
        }

        internal void DestroyHierarchy()
        {
            foreach (Transform child in transform.children.ToList()) child.gameObject.DestroyHierarchy();
            if (Live)
                foreach (Component c in components)
                    if (c is Behaviour b && b.awoken && b.enabled) Host.Call(b, "OnDisable");
            foreach (Component c in components) { c.destroyed = true; (c as MonoBehaviour)?.StopAll(); }
            if (transform.parent != null) transform.parent.children.Remove(transform);
            destroyed = true;
            Host.objects.Remove(this);
        }

        public static GameObject Find(string name)
        {
            return Host.objects.FirstOrDefault(g => g.name == name && g.Live);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Host.objects.FirstOrDefault(g => g.tag == tag && g.Live);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Host.objects.Where(g => g.tag == tag && g.Live).ToArray();
        }
    }

    public class Component : Object
    {
        private GameObject owner;

        internal virtual void Attach(GameObject go) { owner = go; }

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public T GetComponent<T>() where T : class { return owner.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;
        internal bool awoken, started;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (awoken && gameObject.Live) Host.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        private readonly List<Host.Invocation> invocations = new List<Host.Invocation>();
        private readonly List<Coroutine> coroutines = new List<Coroutine>();

        internal void StopAll() { invocations.Clear(); coroutines.Clear(); }
        internal List<Host.Invocation> Invocations { get { return invocations; } }
        internal List<Coroutine> Coroutines { get { return coroutines; } }

        public void Invoke(string methodName, float time)
        {
            invocations.Add(new Host.Invocation { method = methodName, due = Time.time + time });
        }

        public void CancelInvoke(string methodName) { invocations.RemoveAll(i => i.method == methodName); }

        public bool IsInvoking(string methodName) { return invocations.Any(i => i.method == methodName); }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)Host.Find(GetType(), methodName, 0).Invoke(this, null));
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine(routine);
            coroutines.Add(co);
            co.Step();
            if (co.done) coroutines.Remove(co);
            return co;
        }

        public static void print(object message) { Debug.Log(message); }
    }

    /// <summary>Copies a hierarchy the way Instantiate does: serialized fields, with references inside the copy pointing at the copy.</summary>
    internal static class Cloner
    {
        internal static Object CloneObject(Object original)
        {
            var copy = (Object)Activator.CreateInstance(original.GetType(), true);
            foreach (FieldInfo f in Fields(original.GetType(), true)) f.SetValue(copy, f.GetValue(original));
            copy.name = original.name + "(Clone)";
            return copy;
        }

        internal static GameObject CloneHierarchy(GameObject original, out Dictionary<Object, Object> map)
        {
            map = new Dictionary<Object, Object>();
            var pairs = new List<KeyValuePair<Component, Component>>();
            Host.building++;
            GameObject copy;
            try
            {
                copy = Copy(original, null, map, pairs);
                copy.name = original.name + "(Clone)";
                foreach (var pair in pairs)
                {
                    bool engineType = pair.Key.GetType().Assembly == typeof(Object).Assembly;
                    foreach (FieldInfo f in Fields(pair.Key.GetType(), engineType))
                        f.SetValue(pair.Value, CopyValue(f.GetValue(pair.Key), map));
                    if (pair.Key is Behaviour b) ((Behaviour)pair.Value).enabled = b.enabled;
                }
            }
            finally { Host.building--; }
            if (copy.Live && Host.building == 0) Host.WakeHierarchy(copy);
            return copy;
        }

        private static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            if (!source.activeSelf) go.SetActive(false);
            map[source] = go;
            Transform t = go.transform, s = source.transform;
            map[s] = t;
            if (parent != null) { t.parentTransform = parent; parent.children.Add(t); }
            t.localPosition = s.localPosition; t.localRotation = s.localRotation; t.localScale = s.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.Attach(go);
                go.components.Add(cc);
                map[c] = cc;
                pairs.Add(new KeyValuePair<Component, Component>(c, cc));
            }
            foreach (Transform child in s.children) Copy(child.gameObject, t, map, pairs);
            return go;
        }

        private static IEnumerable<FieldInfo> Fields(Type type, bool all)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (all || (f.IsPublic && !f.IsNotSerialized) || f.IsDefined(typeof(SerializeField), true))
                        yield return f;
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            Type type = value.GetType();
            if (type.IsArray)
            {
                var source = (Array)value;
                Array copy = Array.CreateInstance(type.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++) copy.SetValue(CopyValue(source.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && type.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            if (type.IsClass && type.IsSerializable && type != typeof(string) && !type.Assembly.GetName().Name.StartsWith("System"))
            {
                object copy = Activator.CreateInstance(type, true);
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    f.SetValue(copy, CopyValue(f.GetValue(value), map));
                return copy;
            }
            return value;
        }
    }
}
