// The typed commands the host reads, one a line: click, key, type, select, wait, show, quit.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
    // Frames run after each command so the game reacts (0.1 s).
    public static float SettleSeconds = 0.1f;

    /// <summary>
    /// Every message from these commands, errors included, goes out through this one forwarder to
    /// Engine.Print.
    /// </summary>
    static void Print(string s) => Engine.Print(s);

    // Runs one command line; false when the host should stop (quit).
    public static bool Execute(string line)
    {
        line = line.Trim();
        // Blank lines and lines starting with # are skipped and, like every line but quit, keep
        // the host running.
        if (line.Length == 0 || line.StartsWith("#")) return true;
        // The line splits into at most three parts, so the last one keeps its spaces: "type
        // /Canvas/Options/InputName hello world" gives the path and "hello world".
        string[] w = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        string cmd = w[0].ToLowerInvariant();
        try
        {
            switch (cmd)
            {
                case "quit": return false;
                case "click": Click(Arg(w, 1)); break;
                // The invariant culture makes "0.5" read as half a second in any locale. With no
                // third word, seconds is 0, and Key turns that into a single frame.
                case "key": Key(Arg(w, 1), w.Length > 2 ? float.Parse(w[2], CultureInfo.InvariantCulture) : 0f); break;
                case "type": Type(Arg(w, 1), w.Length > 2 ? w[2] : ""); break;
                case "select": Select(Arg(w, 1), int.Parse(Arg(w, 2))); break;
                // wait and show return here, before the settle run below, so they add no extra
                // frames.
                case "wait": Engine.Run(float.Parse(Arg(w, 1), CultureInfo.InvariantCulture)); return true;
                case "show": Show(Arg(w, 1)); return true;
                default: Print("Unknown command: " + cmd); return true;
            }
            // Only click, key, type and select reach this settle.
            Engine.Run(SettleSeconds);
        }
        catch (Exception e)
        {
            // Parse errors, missing arguments and handler exceptions are printed, and the host
            // keeps going. A TargetInvocationException is unwrapped to show the exception it
            // carries.
            Print("Exception: " + (e is System.Reflection.TargetInvocationException && e.InnerException != null ? e.InnerException : e));
        }
        return true;
    }

    static string Arg(string[] w, int i)
    {
        if (i >= w.Length) throw new ArgumentException("missing argument");
        return w[i];
    }

    static GameObject Find(string path)
    {
        // Unity's GameObject.Find returns only active objects, so a path under a hidden object
        // prints Not found.
        var go = GameObject.Find(path);
        if (go == null) Print("Not found: " + path);
        return go;
    }

    public static void Click(string path)
    {
        var go = Find(path);
        if (go == null) return;
        var buttons = go.GetComponents<Button>();
        if (buttons.Length == 0) { Print("click " + path + ": not a button"); return; }
        // Only the first Button component is clicked, and its bool result is reported as ran or
        // did not run.
        Print("click " + path + ": " + (buttons[0].Click() ? "ran" : "did not run"));
    }

    public static void Key(string name, float seconds)
    {
        KeyCode code;
        // The name is matched case-insensitively, so "space" and "Space" give the same KeyCode.
        if (!Enum.TryParse(name, true, out code)) { Print("Unknown key: " + name); return; }
        Input.SetKey(code, true);
        // The key stays set for the given seconds, or for one frame when seconds is zero or less.
        // It is released only afterwards.
        if (seconds > 0) Engine.Run(seconds); else Engine.Frame();
        Input.SetKey(code, false);
    }

    // Text typed into an input field (the field shows it in its text component).
    public static void Type(string path, string text)
    {
        var go = Find(path);
        if (go == null) return;
        var input = go.GetComponent<InputField>();
        input.text = text;
        Print("type " + path + ": " + text);
    }


    public static void Select(string path, int value)
    {
        var go = Find(path);
        if (go == null) return;
        go.GetComponent<Dropdown>().value = value;
        Print("select " + path + ": " + value);
    }

    // The active texts under the object (path and text, one a line) and its active buttons.
    public static void Show(string path)
    {
        var go = Find(path);
        if (go == null) return;
        Print("show " + path + ": " + (go.activeInHierarchy ? "shown" : "hidden"));
        // hiddenRoot is true when the object is not active in the hierarchy, so a hidden object's
        // subtree is still listed under "hidden".
        Walk(go.transform, !go.activeInHierarchy);
    }

    static void Walk(Transform t, bool hiddenRoot)
    {
        // The root always passes this check. A child whose own activeSelf is false is skipped
        // together with its whole subtree.
        if (!t.gameObject.activeSelf && !hiddenRoot) return;
        // Newlines become a literal \n so that each text stays on one output line, and a null text
        // prints as empty.
        foreach (var text in t.gameObject.GetComponents<Text>())
            if (text.enabled) Print(Layout.PathOf(t) + ": " + (text.text ?? "").Replace("\n", "\\n"));
        foreach (var b in t.gameObject.GetComponents<Button>())
            Print(Layout.PathOf(t) + " [button" + (b.interactable ? "" : ", not interactable") + "]");
        for (int i = 0; i < t.childCount; i++) Walk(t.GetChild(i), false);
    }
}
