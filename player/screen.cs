// The terminal's picture of the screen: `== <scene> ==` at each load, and each Text/TextMeshPro/InputField
// text that changed and then held still for 0.3 s, as `<object name>: <text>` with rich-text tags removed.
// A text counts as shown while its object is active, its colour is not transparent and it is not parked
// far off screen (the scripts park hidden panels at x = 100000).
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Stubs;
using Object = UnityEngine.Object;

public class screen
{
    public const float settle = 0.3f;
    public readonly List<string> lines = new List<string>();
    readonly Dictionary<string, string> byname = new Dictionary<string, string>();
    readonly Action<string> output;
    string scene;
    class entry { public Component c; public string now = "", shown = ""; public float since; public bool found; }
    readonly List<entry> entries = new List<entry>();
    readonly Dictionary<Component, entry> index = new Dictionary<Component, entry>();

    public screen(Action<string> output = null) { this.output = output; }

    public void emit(string line) { lines.Add(line); output?.Invoke(line); }

    // The last text printed for an object of that name ("" if none).
    public string text(string name) => byname.TryGetValue(name, out var s) ? s : "";
    public bool has(string part) => lines.Exists(l => l.Contains(part));

    public static string clean(string s)
    {
        s = Regex.Replace(s ?? "", "<[^>]*>", "");
        var parts = new List<string>();
        foreach (var l in s.Split('\n')) if (l.Trim() != "") parts.Add(l.Trim());
        return string.Join(" / ", parts);
    }

    static string shown(Component c)
    {
        var p = c.transform.position;
        if (Math.Abs(p.x) > 50000 || Math.Abs(p.y) > 50000) return "";
        if (c is InputField f) return f.text;
        if (((Graphic)c).color.a < 0.01f) return "";
        return c is Text t ? t.text : ((TMP_Text)c).text;
    }

    // Called after each frame.
    public void tick()
    {
        if (Engine.scene != scene)
        {
            scene = Engine.scene; entries.Clear(); index.Clear();
            emit("== " + scene + " ==");
        }
        foreach (var e in entries) e.found = false;
        foreach (var c in Object.FindObjectsOfType<Component>())
        {
            if (!(c is Text || c is TMP_Text || c is InputField)) continue;
            var s = clean(shown(c));
            if (!index.TryGetValue(c, out var e))
            {
                e = new entry { c = c, now = s, since = Engine.time };
                index[c] = e; entries.Add(e);
            }
            else if (e.now != s) { e.now = s; e.since = Engine.time; }
            e.found = true;
        }
        // a text that left the screen is forgotten, so it prints again when it comes back
        entries.RemoveAll(e => { if (!e.found) index.Remove(e.c); return !e.found; });
        foreach (var e in entries)
        {
            if (e.now == e.shown || Engine.time - e.since < settle - 1e-4f) continue;
            e.shown = e.now;
            if (e.now == "") continue;
            byname[e.c.name] = e.now;
            emit(e.c.name + ": " + e.now);
        }
    }
}
