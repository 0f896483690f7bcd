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
        string _name = "";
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
        internal bool? seen; // last visibility (OnBecameInvisible)

        internal GameObject(string name, bool prefab)
        {
            this.name = name; isprefab = prefab;
            transform = new RectTransform();
            transform.attach(this);
            comps.Add(transform);
            if (!prefab) Engine.objects.Add(this);
        }


        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value && !Engine.building && inscene && activeInHierarchy) Engine.awaketree(this);
        }

        public Component AddComponent(Type t)
        {
            if (typeof(Transform).IsAssignableFrom(t)) return transform;
            var c = (Component)Activator.CreateInstance(t, true);
            c.attach(this);
            comps.Add(c);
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
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var r = new List<T>();
            void walk(GameObject g) { if (!includeInactive && !g.activeInHierarchy) return; r.AddRange(g.GetComponents<T>()); foreach (var k in g.transform.kids) walk(k.gameObject); }
            walk(this);
            return r.ToArray();
        }
        Component inchildren(Type t, bool self)
        {
            if (!self && !activeInHierarchy) return null;
            foreach (var c in comps) if (!c.destroyed && t.IsInstanceOfType(c)) return c;
            foreach (var k in transform.kids) { var c = k.gameObject.inchildren(t, false); if (c != null) return c; }
            return null;
        }

        public static GameObject Find(string name)
        {
            foreach (var g in Engine.live()) if (g.name == name && g.activeInHierarchy) return g;
            return null;
        }
    }

    public class Component : Object
    {
        GameObject go;
        public override string name { get => go?.name; set { if (go != null) go.name = value; } }
        internal override bool dead => destroyed || go == null || go.destroyed;
    }

    public class Behaviour : Component
    {
    }

    // Message methods (Awake, Start, Update, OnTriggerEnter2D, OnBecameInvisible) are found by name; none is declared here.
    public class MonoBehaviour : Behaviour
    {
    }

    public enum Space { World, Self }

    public class Transform : Component
    {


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

        public Vector3 position
        {
            get => parentt == null ? lpos : parentt.position + rotz(mul(parentt.lossyScale, lpos), parentt.weuler.z);
            set => lpos = parentt == null ? value : div(rotz(value - parentt.position, -parentt.weuler.z), parentt.lossyScale);
        }
        public Vector3 eulerAngles
        {
            get => norm(weuler);
            set => leuler = parentt == null ? value : value - parentt.weuler;
        }

        public void Translate(Vector3 translation, Space space)
        {
            position = position + (space == Space.Self ? rotz(translation, weuler.z) : translation);
        }
    }

    public class RectTransform : Transform
    {
    }
}
