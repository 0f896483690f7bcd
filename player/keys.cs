// Terminal keys to the engine stand-in's input: arrows, Space, letters, digits, Enter, Backspace go to Input;
// while an InputField is selected, typed characters also go into it. Tab selects the next button, input
// field or clickable object (the mouse stand-in); Enter clicks it or ends the edit. F is a left click at the
// screen centre.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Stubs;

public class keys
{
    readonly screen scr;
    GameObject last; // Tab goes on from here after an edit ended the selection
    public keys(screen scr) { this.scr = scr; }

    static GameObject selected => EventSystem.current.currentSelectedGameObject;
    static bool typing => selected != null && selected.activeInHierarchy && selected.GetComponents<InputField>().Length > 0;

    // One key by name (Up, Down, Left, Right, Space, Enter, Backspace, Tab) or a single character.
    public void send(string key)
    {
        switch (key)
        {
            case "Up": Engine.press(KeyCode.UpArrow); return;
            case "Down": Engine.press(KeyCode.DownArrow); return;
            case "Left": Engine.press(KeyCode.LeftArrow); return;
            case "Right": Engine.press(KeyCode.RightArrow); return;
            case "Space": Engine.press(KeyCode.Space); return;
            case "Backspace": Engine.press(KeyCode.Backspace); return;
            case "Tab": next(); return;
            case "Enter": enter(); return;
        }
        if (key.Length != 1) return;
        char c = key[0], u = char.ToUpperInvariant(c);
        if (u >= 'A' && u <= 'Z') Engine.press(KeyCode.A + (u - 'A'));
        else if (c >= '0' && c <= '9') Engine.press(KeyCode.Alpha0 + (c - '0'));
        if (typing) Engine.type(key);
        else if (u == 'F') { Engine.mouse = new Vector3(Engine.screenwidth / 2, Engine.screenheight / 2, 0); Engine.click(); }
    }

    // Typed text, one key per character.
    public void typetext(string s) { foreach (char c in s) send(c.ToString()); }

    // GetComponents, not GetComponent: on a blank placeholder GetComponent would add the component
    static bool clickable(GameObject g) => g.GetComponents<Selectable>().Length > 0 || g.GetComponents<IPointerClickHandler>().Length > 0;

    void next()
    {
        var all = new List<GameObject>();
        foreach (var t in Object.FindObjectsOfType<Transform>()) if (clickable(t.gameObject)) all.Add(t.gameObject);
        if (all.Count == 0) return;
        var g = all[(all.IndexOf(selected ?? last) + 1) % all.Count];
        EventSystem.current.SetSelectedGameObject(g);
        last = g;
        scr.emit("> " + g.name);
    }

    void enter()
    {
        Engine.press(KeyCode.Return); // ends the edit of a selected input field
        var g = selected;
        if (g == null || !g.activeInHierarchy || typing) return;
        Engine.later(() =>
        {
            if (g == null || !g.activeInHierarchy) return;
            foreach (var b in g.GetComponents<Button>()) { b.onClick.Invoke(); return; }
            foreach (var h in g.GetComponents<IPointerClickHandler>()) h.OnPointerClick(new PointerEventData());
        });
    }
}
