// Stands in for Unity's Input, KeyCode and PlayerPrefs (kept in the file Stubs.Engine.prefsfile).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Stubs;

namespace UnityEngine
{
    public enum KeyCode
    {
        Backspace, Return, Space,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow,
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static readonly Dictionary<KeyCode, float> helduntil = new Dictionary<KeyCode, float>();
        internal static bool mousedown;
        public static string inputString { get; internal set; } = "";
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        /// <summary>
        /// After a press, GetKey stays true for 0.1 s of frame time. For example, a key pressed at
        /// frame 10 (time 0.1667) reads as held through frame 15. Unity reports a key as held until
        /// it is released.
        /// </summary>
        public static bool GetKey(KeyCode key) => down.Contains(key) || (helduntil.TryGetValue(key, out var t) && Engine.time < t - 1e-4f);
        /// <summary>
        /// Only button 0 can report a click; any other button always gives false here.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mousedown;
        public static Vector3 mousePosition => Engine.mouse;
        internal static void clear() { down.Clear(); helduntil.Clear(); mousedown = false; inputString = ""; }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> data = new Dictionary<string, object>();
        static string loaded;
        static bool isloaded;
        internal static void forget() { isloaded = false; }

        static string esc(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string unesc(string s)
        {
            var b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 >= s.Length) { b.Append(s[i]); continue; }
                char c = s[++i];
                b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return b.ToString();
        }
        static void load()
        {
            if (isloaded && loaded == Engine.prefsfile) return;
            isloaded = true; loaded = Engine.prefsfile;
            data.Clear();
            if (loaded == null || !File.Exists(loaded)) return;
            foreach (var line in File.ReadAllLines(loaded, Encoding.UTF8))
            {
                var p = line.Split('\t');
                if (p.Length != 3) continue;
                string k = unesc(p[0]), v = unesc(p[2]);
                var ci = CultureInfo.InvariantCulture;
                if (p[1] == "int" && int.TryParse(v, NumberStyles.Integer, ci, out var n)) data[k] = n;
                else if (p[1] == "float" && float.TryParse(v, NumberStyles.Float, ci, out var f)) data[k] = f;
                else if (p[1] == "string") data[k] = v;
            }
        }
        /// <summary>
        /// When prefsfile is set, each Set rewrites the whole file at once; otherwise values live
        /// only in memory. Unity writes on Save or on quit.
        /// </summary>
        static void set(string key, object v)
        {
            load();
            data[key] = v;
            if (loaded == null) return;
            var b = new StringBuilder();
            foreach (var kv in data)
            {
                string type = kv.Value is int ? "int" : kv.Value is float ? "float" : "string";
                string val = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                b.Append(esc(kv.Key)).Append('\t').Append(type).Append('\t').Append(esc(val)).Append('\n');
            }
            var dir = Path.GetDirectoryName(Path.GetFullPath(loaded));
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            File.WriteAllText(loaded, b.ToString(), new UTF8Encoding(false));
        }
        static T get<T>(string key, T def) { load(); return data.TryGetValue(key, out var v) && v is T t ? t : def; }

        public static int GetInt(string key, int defaultValue) => get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue) => get(key, defaultValue);
        public static string GetString(string key, string defaultValue) => get(key, defaultValue);
        public static void SetInt(string key, int value) => set(key, value);
        public static void SetFloat(string key, float value) => set(key, value);
        public static void SetString(string key, string value) => set(key, value ?? "");
    }
}
