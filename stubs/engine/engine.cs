// Stands in for the Unity player loop: the Stubs.Engine control class (frames, scenes, prefabs, input, Instantiate/Destroy, scene wiring).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using Object = UnityEngine.Object;

namespace Stubs
{
    public static class Engine
    {
        public const float step = 1f / 60f;
        public const float screenwidth = 1920f, screenheight = 1080f;
        public static float time;
        public static int frame;
        public static string scene;
        public static string prefsfile;
        public static Vector3 mouse;
        public static event Action onreset;
        public static event Action tweenstep;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool building, running;
        internal static string pendingscene;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<GameObject> prefabs = new List<GameObject>();
        static List<Action> laters = new List<Action>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly List<KeyCode> presses = new List<KeyCode>();
        static string typed = "";
        static bool clicked;
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly Assembly stubs = typeof(Engine).Assembly;

        // Scene objects in creation order; safe while objects are added during the walk.
        internal static IEnumerable<GameObject> live()
        {
            for (int i = 0; i < objects.Count; i++) { var g = objects[i]; if (g.inscene) yield return g; }
        }

        public static void later(Action a) => laters.Add(a);
        public static void registerscene(string name, Action build) => scenes[name] = build;
        public static void press(KeyCode k) => presses.Add(k);
        public static void type(string s) => typed += s;
        public static void click() => clicked = true;
        public static GameObject prefab(string name) { var g = new GameObject(name, true); prefabs.Add(g); return g; }
        // marks an object as a blank placeholder: GetComponent<T>() of an engine type adds T when missing
        public static GameObject placeholder(GameObject g) { g.placeholder = true; return g; }

        public static void reset()
        {
            foreach (var g in objects) g.destroyed = true;
            foreach (var g in prefabs) kill(g);
            objects.Clear(); prefabs.Clear(); laters.Clear(); doomed.Clear(); presses.Clear(); touching.Clear();
            typed = ""; clicked = false; pendingscene = null; scene = null; building = running = false;
            time = 0; frame = 0; mouse = new Vector3(0, 0, 0);
            Input.clear(); EventSystem.selected = null; PlayerPrefs.forget();
            onreset?.Invoke();
        }

        public static void loadscene(string name)
        {
            foreach (var g in objects) if (g.inscene) kill(g);
            objects.RemoveAll(g => g.destroyed || g.root.isprefab);
            doomed.Clear(); touching.Clear(); EventSystem.selected = null;
            scene = name; pendingscene = null;
            if (!scenes.TryGetValue(name, out var build)) { Debug.LogError("Scene '" + name + "' is not registered"); return; }
            building = true;
            try { build(); } finally { building = false; }
            awakeall();
        }

        public static void runframe()
        {
            running = true;
            try
            {
                // Time advances by exactly one step per frame, so frame 60 gives time 1.0 however
                // much real time has passed. Unity instead measures real elapsed time.
                frame++; time = frame * step;
                var ls = laters; laters = new List<Action>();
                foreach (var a in ls) guard("a later callback", a);
                // input
                Input.down.Clear();
                var s = "";
                foreach (var k in presses)
                {
                    Input.down.Add(k); Input.helduntil[k] = time + 0.1f;
                    if (k == KeyCode.Return) s += "\n"; else if (k == KeyCode.Backspace) s += "\b";
                }
                presses.Clear();
                Input.inputString = typed + s; typed = "";
                Input.mousedown = clicked; clicked = false;
                EventSystem.tick();
                // Awake (catch-all), Start, Update
                awakeall();
                var mbs = behaviours();
                foreach (var mb in mbs)
                    if (!mb.started && mb.awoken && usable(mb)) { mb.started = true; send(mb, "Start"); }
                foreach (var mb in mbs)
                    if (mb.started && usable(mb)) send(mb, "Update");
                triggers();
                visibility();
                guard("tweens", () => tweenstep?.Invoke());
                // destroys, then a pending scene load
                var d = doomed.ToArray(); doomed.Clear();
                foreach (var o in d) kill(o);
                objects.RemoveAll(g => g.destroyed);
                if (pendingscene != null) loadscene(pendingscene);
            }
            finally { running = false; }
        }

        static bool usable(MonoBehaviour mb) => !mb.dead && mb.enabled && mb.gameObject.activeInHierarchy && mb.gameObject.inscene;

        static List<MonoBehaviour> behaviours()
        {
            var r = new List<MonoBehaviour>();
            foreach (var g in live())
                if (g.activeInHierarchy) foreach (var c in g.comps) if (c is MonoBehaviour mb && !c.destroyed) r.Add(mb);
            return r;
        }

        static void awakeall() { foreach (var mb in behaviours()) if (!mb.awoken && !mb.dead) awake(mb); }

        internal static void awaketree(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (var c in g.comps.ToArray()) if (c is MonoBehaviour mb && !mb.awoken && !mb.destroyed) awake(mb);
            foreach (var k in g.transform.kids.ToArray()) awaketree(k.gameObject);
        }

        internal static void awake(MonoBehaviour mb)
        {
            mb.awoken = true;
            // Here, null serialized references of engine types are filled with blank placeholders
            // before Awake runs. In Unity, an unassigned reference stays null.
            if (mb.GetType().Assembly != stubs) guard(mb.GetType().Name + " scene wiring", () => wire(mb, false));
            send(mb, "Awake");
        }

        static void guard(string what, Action a)
        {
            try { a(); }
            catch (Exception e) { Console.Error.WriteLine("Exception in " + what + ": " + e); }
        }

        // Message methods by name, private or public, cached per type.
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static void send(MonoBehaviour mb, string name, params object[] args)
        {
            var t = mb.GetType();
            if (!messages.TryGetValue((t, name), out var m))
            {
                for (var b = t; m == null && b != null && b != typeof(MonoBehaviour); b = b.BaseType)
                    foreach (var x in b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (x.Name == name && x.GetParameters().Length <= args.Length) { m = x; break; }
                messages[(t, name)] = m;
            }
            if (m == null) return;
            var a = m.GetParameters().Length == 0 ? null : args;
            try { m.Invoke(mb, a); }
            catch (TargetInvocationException e) { Console.Error.WriteLine("Exception in " + t.Name + "." + name + ": " + e.InnerException); }
        }

        static void sendall(GameObject g, string name, params object[] args)
        {
            foreach (var c in g.comps.ToArray()) if (c is MonoBehaviour mb && usable(mb)) send(mb, name, args);
        }

        // 2D triggers: boxes of the transforms' world scale; OnTriggerEnter2D when two start to overlap.
        static (Vector3, Vector3) box(GameObject g)
        {
            var p = g.transform.position; var s = g.transform.lossyScale;
            return (p, new Vector3(Math.Abs(s.x) / 2, Math.Abs(s.y) / 2, 0));
        }
        /// <summary>
        /// Two objects overlap when their axis-aligned boxes intersect on both x and y. Each box is
        /// centred on the object's position and sized by its absolute world scale, so collider
        /// shape, size, offset and rotation are ignored, unlike Unity's 2D physics.
        /// </summary>
        static bool overlap((Vector3 p, Vector3 h) a, (Vector3 p, Vector3 h) b) =>
            Math.Abs(a.p.x - b.p.x) < a.h.x + b.h.x && Math.Abs(a.p.y - b.p.y) < a.h.y + b.h.y;

        /// <summary>
        /// Any two enabled colliders on different objects can fire here, with no Rigidbody2D check
        /// as Unity has. Only OnTriggerEnter2D is sent from this pass.
        /// </summary>
        static void triggers()
        {
            var cols = new List<Collider2D>();
            foreach (var g in live())
                if (g.activeInHierarchy) foreach (var c in g.comps) if (c is Collider2D k && !k.destroyed && k.enabled) cols.Add(k);
            var now = new HashSet<(Collider2D, Collider2D)>();
            var fresh = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    if (cols[i].gameObject == cols[j].gameObject || !overlap(box(cols[i].gameObject), box(cols[j].gameObject))) continue;
                    var pr = cols[i].id < cols[j].id ? (cols[i], cols[j]) : (cols[j], cols[i]);
                    now.Add(pr);
                    if (!touching.Contains(pr)) fresh.Add(pr);
                }
            touching = now;
            foreach (var (a, b) in fresh)
            {
                if (!a.dead && !b.dead) sendall(a.gameObject, "OnTriggerEnter2D", b);
                if (!a.dead && !b.dead) sendall(b.gameObject, "OnTriggerEnter2D", a);
            }
        }

        // OnBecameInvisible when an object with a renderer or collider leaves the main camera's view.
        static void visibility()
        {
            var cam = Camera.main;
            if (cam == null) return;
            var cp = cam.transform.position;
            var view = (cp, new Vector3(cam.orthographicSize * cam.aspect, cam.orthographicSize, 0));
            var gone = new List<GameObject>();
            foreach (var g in live())
            {
                if (!g.activeInHierarchy) continue;
                bool shown = false;
                foreach (var c in g.comps) if (c is Renderer || c is Collider2D) { shown = true; break; }
                if (!shown) continue;
                bool inside = overlap(box(g), view);
                if (g.seen == true && !inside) gone.Add(g);
                g.seen = inside;
            }
            foreach (var g in gone) if (!g.destroyed) sendall(g, "OnBecameInvisible");
        }

        internal static void destroy(Object o) { if (!doomed.Contains(o)) doomed.Add(o); }

        static void kill(Object o)
        {
            if (o is GameObject g)
            {
                if (g.destroyed) return;
                g.transform.parentt?.kids.Remove(g.transform);
                g.transform.parentt = null;
                killtree(g);
            }
            else if (o is Transform t) kill(t.gameObject);
            else if (o is Component c) { c.destroyed = true; c.gameObject?.comps.Remove(c); }
            else o.destroyed = true;
        }
        static void killtree(GameObject g)
        {
            g.destroyed = true;
            foreach (var c in g.comps) c.destroyed = true;
            if (ReferenceEquals(EventSystem.selected, g)) EventSystem.selected = null;
            foreach (var k in g.transform.kids) killtree(k.gameObject);
        }

        // Instantiate: copies the object, its children and components; references inside the copy point at the copy.
        internal static Object instantiate(Object original)
        {
            if (original is GameObject g) return clone(g);
            if (original is Component c)
            {
                var map = new Dictionary<Object, Object>();
                clone(c.gameObject, map);
                return (Object)map[c];
            }
            // Other object kinds come out as fresh default instances that carry only the name.
            // Unity copies their serialized data.
            var o = (Object)Activator.CreateInstance(original.GetType(), true);
            o.name = original.name + "(Clone)";
            return o;
        }

        static GameObject clone(GameObject g) => clone(g, new Dictionary<Object, Object>());
        static GameObject clone(GameObject g, Dictionary<Object, Object> map)
        {
            if (g.root.isprefab) wireprefab(g);
            var pairs = new List<(Component, Component)>();
            var root = copytree(g, null, map, pairs);
            root.name = g.name + "(Clone)";
            var t = root.transform;
            t.lpos = g.transform.position; t.leuler = g.transform.weuler; t.lscale = g.transform.lossyScale;
            foreach (var (a, b) in pairs) copyfields(a, b, map);
            if (!building) awaketree(root);
            return root;
        }

        static GameObject copytree(GameObject g, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var n = new GameObject(g.name) { active = g.active, placeholder = g.placeholder };
            map[g] = n;
            var t = n.transform; var s = g.transform;
            map[s] = t;
            t.lpos = s.lpos; t.leuler = s.leuler; t.lscale = s.lscale;
            ((RectTransform)t).sizeDelta = ((RectTransform)s).sizeDelta;
            if (parent != null) { t.parentt = parent; parent.kids.Add(t); }
            foreach (var c in g.comps)
            {
                if (c is Transform || c.destroyed) continue;
                var k = (Component)Activator.CreateInstance(c.GetType(), true);
                k.attach(n); n.comps.Add(k);
                map[c] = k; pairs.Add((c, k));
            }
            foreach (var kid in s.kids) copytree(kid.gameObject, t, map, pairs);
            return n;
        }

        static readonly Dictionary<Type, FieldInfo[]> copyable = new Dictionary<Type, FieldInfo[]>();
        static FieldInfo[] fields(Type t)
        {
            if (copyable.TryGetValue(t, out var r)) return r;
            var l = new List<FieldInfo>();
            for (var b = t; b != null && b != typeof(MonoBehaviour) && b != typeof(Behaviour) && b != typeof(Component); b = b.BaseType)
                foreach (var f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    // the game's scripts: only what Unity serializes (public or [SerializeField]); engine components: their whole state
                    if (b.Assembly != stubs && ((!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || f.IsInitOnly)) continue;
                    l.Add(f);
                }
            return copyable[t] = l.ToArray();
        }

        static void copyfields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour fb) ((Behaviour)to).enabled = fb.enabled;
            foreach (var f in fields(from.GetType())) f.SetValue(to, remap(f.GetValue(from), map));
        }

        static object remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var c) ? c : o;
            if (v is UnityEngine.Events.UnityEventBase e) return e.copy();
            if (v is Array a)
            {
                var n = (Array)a.Clone();
                if (!a.GetType().GetElementType().IsValueType)
                    for (int i = 0; i < n.Length; i++) n.SetValue(remap(a.GetValue(i), map), i);
                return n;
            }
            if (v is IList l && v.GetType().IsGenericType)
            {
                var n = (IList)Activator.CreateInstance(v.GetType());
                foreach (var x in l) n.Add(remap(x, map));
                return n;
            }
            return v;
        }

        // Scene wiring: null public/[SerializeField] fields of Unity types get a blank placeholder named after the field.
        // A prefab's own null fields get placeholders that are assets too, shared by all its clones.
        static void wireprefab(GameObject g)
        {
            foreach (var c in g.comps) if (c is MonoBehaviour mb && !mb.awoken && mb.GetType().Assembly != stubs) { mb.awoken = true; wire(mb, true); }
            foreach (var k in g.transform.kids) wireprefab(k.gameObject);
        }

        static void wire(MonoBehaviour mb, bool asset)
        {
            for (var b = mb.GetType(); b != null && b.Assembly != stubs; b = b.BaseType)
                foreach (var f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)) continue;
                    var ft = f.FieldType;
                    if (ft.IsArray && fillable(ft.GetElementType()))
                    {
                        if (f.GetValue(mb) is Array a)
                            for (int i = 0; i < a.Length; i++)
                                if (a.GetValue(i) == null) a.SetValue(placeholder(ft.GetElementType(), f.Name + "[" + i + "]", asset), i);
                    }
                    else if (fillable(ft) && f.GetValue(mb) == null) f.SetValue(mb, placeholder(ft, f.Name, asset));
                }
        }

        static bool fillable(Type t) => t == typeof(GameObject) || (typeof(Object).IsAssignableFrom(t) && t.Assembly == stubs && !t.IsAbstract);

        static Object placeholder(Type t, string name, bool asset)
        {
            if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
            {
                var g = new GameObject(name, asset) { placeholder = true };
                if (asset) prefabs.Add(g);
                return t == typeof(GameObject) ? g : g.AddComponent(t);
            }
            var o = (Object)Activator.CreateInstance(t, true);
            o.name = name;
            return o;
        }
    }
}
