// Stands in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform, RectTransform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Stubs;

namespace UnityEngine
{
    public class Object
    {
        static int ids;
        internal readonly int id = ++ids;
        internal bool destroyed;
        string _name = "";
        public virtual string name { get => _name; set => _name = value; }
        internal virtual bool dead => destroyed;
        public override string ToString() => name;

        static bool alive(Object o) => !ReferenceEquals(o, null) && !o.dead;
        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (ReferenceEquals(a, null)) return !alive(b);
            if (ReferenceEquals(b, null)) return !alive(a);
            return false;
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => alive(o);
        public override bool Equals(object o) => o is Object u ? this == u : (o == null && !alive(this));
        public override int GetHashCode() => id;

        public static T Instantiate<T>(T original) where T : Object => (T)Engine.instantiate(original);
        public static void Destroy(Object obj) { if (!ReferenceEquals(obj, null)) Engine.destroy(obj); }
        public static T FindObjectOfType<T>() where T : Object { var a = FindObjectsOfType<T>(); return a.Length > 0 ? a[0] : null; }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var r = new List<T>();
            foreach (var g in Engine.live())
            {
                if (!g.activeInHierarchy) continue;
                if (g is T tg) { r.Add(tg); continue; }
                foreach (var c in g.comps) if (c is T t) r.Add(t);
            }
            return r.ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool active = true, isprefab, placeholder;
        internal bool? seen; // last visibility (OnBecameInvisible)
        public Transform transform { get; }

        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool prefab)
        {
            this.name = name; isprefab = prefab;
            // Every GameObject gets a RectTransform here. In Unity, only UI objects do, and other
            // objects get a plain Transform.
            transform = new RectTransform();
            transform.attach(this);
            comps.Add(transform);
            if (!prefab) Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parentt == null || transform.parentt.gameObject.activeInHierarchy);
        internal GameObject root { get { var t = transform; while (t.parentt != null) t = t.parentt; return t.gameObject; } }
        internal bool inscene => !destroyed && !root.isprefab;

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value && !Engine.building && inscene && activeInHierarchy) Engine.awaketree(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type t)
        {
            if (typeof(Transform).IsAssignableFrom(t)) return transform;
            var c = (Component)Activator.CreateInstance(t, true);
            c.attach(this);
            comps.Add(c);
            // Outside a running frame, or while a scene is being built, Awake waits for a later
            // awakeall pass. Unity calls Awake inside AddComponent.
            if (c is MonoBehaviour mb && Engine.running && !Engine.building && inscene && activeInHierarchy) Engine.awake(mb);
            return c;
        }

        internal Component find(Type t)
        {
            foreach (var c in comps) if (!c.destroyed && t.IsInstanceOfType(c)) return c;
            if (placeholder && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && t.Assembly == typeof(GameObject).Assembly)
                return AddComponent(t);
            return null;
        }
        public T GetComponent<T>() { var c = find(typeof(T)); return c == null ? default : (T)(object)c; }
        public Component GetComponent(Type t) => find(t);
        public bool TryGetComponent<T>(out T component) { component = GetComponent<T>(); return component != null; }
        public T[] GetComponents<T>()
        {
            var r = new List<T>();
            foreach (var c in comps) if (!c.destroyed && c is T t) r.Add(t);
            return r.ToArray();
        }
        public T GetComponentInChildren<T>()
        {
            var c = inchildren(typeof(T), true);
            if (c == null && placeholder) c = find(typeof(T));
            return c == null ? default : (T)(object)c;
        }
        Component inchildren(Type t, bool self)
        {
            if (!self && !activeInHierarchy) return null;
            foreach (var c in comps) if (!c.destroyed && t.IsInstanceOfType(c)) return c;
            foreach (var k in transform.kids) { var c = k.gameObject.inchildren(t, false); if (c != null) return c; }
            return null;
        }

        /// <summary>
        /// The name is compared as a whole, so a path containing '/' matches only an object
        /// literally named that way. Unity walks the hierarchy for such paths.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (var g in Engine.live()) if (g.name == name && g.activeInHierarchy) return g;
            return null;
        }
    }

    public class Component : Object
    {
        GameObject go;
        internal void attach(GameObject g) { go = g; }
        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        public override string name { get => go?.name; set { if (go != null) go.name = value; } }
        internal override bool dead => destroyed || go == null || go.destroyed;
        public T GetComponent<T>() => go.GetComponent<T>();
        public bool TryGetComponent<T>(out T component) => go.TryGetComponent(out component);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    // Message methods (Awake, Start, Update, OnTriggerEnter2D, OnBecameInvisible) are found by name; none is declared here.
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
    }

    public class Transform : Component
    {
        internal Transform parentt;
        internal readonly List<Transform> kids = new List<Transform>();
        internal Vector3 lpos, leuler, lscale = new Vector3(1, 1, 1);

        public int childCount => kids.Count;
        public Transform GetChild(int i) => kids[i];
        public Transform root => parentt == null ? this : parentt.root;

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, parentt)) return;
            for (var t = p; t != null; t = t.parentt) if (t == this) return;
            Vector3 wp = position, we = weuler, ws = lossyScale;
            parentt?.kids.Remove(this);
            parentt = p;
            p?.kids.Add(this);
            if (worldPositionStays) { position = wp; eulerAngles = we; lscale = div(ws, p == null ? new Vector3(1, 1, 1) : p.lossyScale); }
        }

        static float norm(float a) { a %= 360f; if (a < 0) a += 360f; return a; }
        static Vector3 norm(Vector3 e) => new Vector3(norm(e.x), norm(e.y), norm(e.z));
        static float dv(float a, float b) => b == 0 ? 0 : a / b;
        static Vector3 div(Vector3 a, Vector3 b) => new Vector3(dv(a.x, b.x), dv(a.y, b.y), dv(a.z, b.z));
        static Vector3 mul(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        static Vector3 rotz(Vector3 v, float deg)
        {
            double r = deg * Math.PI / 180.0, c = Math.Cos(r), s = Math.Sin(r);
            return new Vector3((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
        }
        internal Vector3 weuler => parentt == null ? leuler : parentt.weuler + leuler;

        public Vector3 localPosition { get => lpos; set => lpos = value; }
        public Vector3 position
        {
            // Only the parent's z Euler angle is applied, and parent angles add component by
            // component. So rotations about x or y never move children here, unlike Unity's full
            // 3D rotation.
            get => parentt == null ? lpos : parentt.position + rotz(mul(parentt.lossyScale, lpos), parentt.weuler.z);
            set => lpos = parentt == null ? value : div(rotz(value - parentt.position, -parentt.weuler.z), parentt.lossyScale);
        }
        public Vector3 localScale { get => lscale; set => lscale = value; }
        public Vector3 lossyScale => parentt == null ? lscale : mul(parentt.lossyScale, lscale);
        public Vector3 localEulerAngles { get => norm(leuler); set => leuler = value; }
        public Vector3 eulerAngles
        {
            get => norm(weuler);
            set => leuler = parentt == null ? value : value - parentt.weuler;
        }

        public void Translate(Vector3 translation) => position = position + rotz(translation, weuler.z);
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
        public void Rotate(Vector3 eulers) => leuler = leuler + eulers;
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
    }
}
