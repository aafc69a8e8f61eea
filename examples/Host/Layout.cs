// Helpers the host's scene layouts share: objects by path, components, button wiring, placeholders.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Layout
{
    static readonly Dictionary<string, GameObject> roots = new Dictionary<string, GameObject>();

    // Starts a new layout (the engine has cleared the scene's roots).
    public static void Begin() { roots.Clear(); }

    // The object at "/A/B/C", made (active) where missing, as a scene file would hold it.
    public static GameObject Make(string path)
    {
        string[] parts = path.Trim('/').Split('/');
        int start = 1;
        string key = parts[0];
        if (key == "_Prefabs") { key += "/" + parts[1]; start = 2; }
        GameObject go;
        if (!roots.TryGetValue(key, out go) || go == null)
        {
            go = start == 2 ? Engine.NewPrefab(parts[1]) : new GameObject(parts[0]);
            roots[key] = go;
        }
        for (int i = start; i < parts.Length; i++)
        {
            Transform t = go.transform, child = null;
            for (int c = 0; c < t.childCount; c++)
                if (t.GetChild(c).name == parts[i]) { child = t.GetChild(c); break; }
            if (child == null)
            {
                var n = new GameObject(parts[i]);
                n.transform.SetParent(t, false);
                child = n.transform;
            }
            go = child.gameObject;
        }
        return go;
    }

    public static void MakeAll(string under, params string[] paths) { foreach (var p in paths) Make(under + "/" + p); }

    public static T Add<T>(string path) where T : Component => Make(path).AddComponent<T>();

    // The engine component the object carries (added on first request, as the stand-in does).
    public static T Get<T>(string path) => Make(path).GetComponent<T>();

    public static Text Txt(string path) => Get<Text>(path);

    public static void Hide(params string[] paths) { foreach (var p in paths) Make(p).SetActive(false); }

    // The onClick the scene holds for the button at path.
    public static Button Wire(string path, UnityAction call)
    {
        var b = Get<Button>(path);
        b.onClick.AddListener(call);
        return b;
    }

    // A handler by name, as a scene's persistent listener names it (also for handlers written private).
    public static Button WireMethod(string path, object target, string method, params object[] args)
    {
        MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        if (m == null) { Engine.Print("Host: no handler " + target.GetType().Name + "." + method); return null; }
        return Wire(path, () => m.Invoke(target, args));
    }

    // An inspector field set by name (for classes written at the same time by others).
    public static void Set(object target, string field, object value)
    {
        FieldInfo f = target.GetType().GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        if (f == null) { Engine.Print("Host: no field " + target.GetType().Name + "." + field); return; }
        f.SetValue(target, value);
    }

    // Full path of an object, "/A/B/C".
    public static string PathOf(Transform t)
    {
        string p = "";
        for (; t != null; t = t.parent) p = "/" + t.name + p;
        return p;
    }

    // A prefab (out of the scene, as a prefab asset is); its parts are made by "/_Prefabs/NAME/...".
    public static GameObject Prefab(string name) => Make("/_Prefabs/" + name);
}

// Blank placeholders for the art and sounds the scene's inspector references point at.
public static class Art
{
    public static Texture2D Texture(string name) { var t = new UnityEngine.Texture2D(4, 4); t.name = name; return t; }
    public static Material Material(string name) => new UnityEngine.Material(name);
    public static Sprite Sprite(string name) { var s = UnityEngine.Sprite.Create(Texture(name), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f)); s.name = name; return s; }
    public static AudioClip Clip(string name) => UnityEngine.AudioClip.Create(name);

    public static T[] Many<T>(int count, string prefix, Func<string, T> make)
    {
        var a = new T[count];
        for (int i = 0; i < count; i++) a[i] = make(prefix + i);
        return a;
    }

    // 148 kite patterns, named by index.
    public static Texture2D[] KitePatterns() => Many(148, "", Texture);

    // The six kite models; which carry a tail.
    public static readonly bool[] ModelHasTail = { true, false, false, true, false, false };
}
