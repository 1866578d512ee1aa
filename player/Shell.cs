// The player's input: typed commands stand in for a person's taps, the accelerometer and the physics
// engine's contacts, and the frames run between them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// State lives in Input.touches and the fingers map, and both survive from one command to the next
/// until Start resets them.
/// </summary>
public static class Shell
{
    /// <summary>
    /// Maps the name of a touched object to the fingerId of its touch. A later touch on the same
    /// name moves that finger instead of adding a new one.
    /// </summary>
    static readonly Dictionary<string, int> fingers = new Dictionary<string, int>();

    /// <summary>Starts the game as the Unity player does: scene 0, "main", and its first frame.</summary>
    public static void Start()
    {
        // The engine and the fingers are reset first. The loader is set before Load because Load
        // builds scenes through it.
        Engine.Reset();
        fingers.Clear();
        Engine.SceneLoader = Scenes.Build;
        Engine.Load("main");
        // Runs one frame so the main scene's scripts have run before the first command is read.
        Frames(1);
    }

    public static void Frames(int count)
    {
        for (int i = 0; i != count; i++)
        {
            Engine.Frame();
            // A touch that began or moved is held still after the frame that saw it; a lifted one is gone.
            for (int t = Input.touches.Count - 1; t >= 0; t--)
            {
                // The loop walks backwards so that RemoveAt doesn't shift entries not yet visited.
                // Touch is a value type, so the changed copy has to be written back.
                Touch touch = Input.touches[t];
                if (touch.phase == TouchPhase.Ended) Input.touches.RemoveAt(t);
                else { touch.phase = TouchPhase.Stationary; Input.touches[t] = touch; }
            }
        }
    }

    /// <summary>
    /// GameObject.Find returns only active objects. The ArgumentException reaches Program, which
    /// prints it as "error:".
    /// </summary>
    static GameObject Active(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null) throw new ArgumentException("no active object " + name);
        return go;
    }

    /// <summary>
    /// Uses the invariant culture so that "1.5" parses the same on every locale.
    /// </summary>
    static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

    /// <summary>Runs one command line.</summary>
    public static void Do(string line)
    {
        // Repeated spaces are dropped. A command with too few words throws, and Program prints the
        // error.
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        switch (words[0])
        {
            case "click":
                Active(words[1]).SendMessage("OnClick");
                break;
            case "pick":
                // The remaining words are joined, so an item containing spaces can be picked. For
                // example, "pick quality High" sets the value to "High".
                Active(words[1]).GetComponent<UIPopupList>().value = string.Join(" ", words.Skip(2));
                break;
            case "touch":
                // Offsets apply only when both are given. "touch gas 5" touches gas at its centre.
                Touch(words[1], words.Length > 3 ? Number(words[2]) : 0, words.Length > 3 ? Number(words[3]) : 0);
                break;
            case "release":
                // Without a name, every touch is ended. With a name, only that name's finger is
                // ended. Ended touches stay in the list until the next frame removes them.
                for (int t = 0; t != Input.touches.Count; t++)
                {
                    Touch touch = Input.touches[t];
                    if (words.Length > 1 && (!fingers.ContainsKey(words[1]) || fingers[words[1]] != touch.fingerId)) continue;
                    touch.phase = TouchPhase.Ended;
                    Input.touches[t] = touch;
                }
                // The name is forgotten at once, so a new touch on it gets a fresh fingerId.
                foreach (string name in fingers.Keys.Where(n => words.Length == 1 || n == words[1]).ToList()) fingers.Remove(name);
                break;
            case "tilt":
                Input.acceleration = new Vector3(Number(words[1]), Number(words[2]), Number(words[3]));
                break;
            case "rpm":
                Active(words[1]).GetComponent<WheelCollider>().rpm = Number(words[2]);
                break;
            case "hit":
                Hit(Active(words[1]), Active(words[2]));
                break;
            case "frames":
                Frames(int.Parse(words[1]));
                break;
            case "show":
                string path = string.Join(" ", words.Skip(1));
                // Unlike Active, this searches Engine.objects, so inactive objects can be shown.
                GameObject shown = Engine.objects.FirstOrDefault(g => IsAt(g.transform, path));
                if (shown == null) throw new ArgumentException("no object " + path);
                Show(shown);
                break;
            case "prefs":
                foreach (KeyValuePair<string, int> pref in PlayerPrefs.All) Console.WriteLine(pref.Key + "=" + pref.Value);
                break;
            default:
                throw new ArgumentException("unknown command " + words[0]);
        }
    }

    /// <summary>A finger on the object, at its screen point (the UI camera maps pixels 1:1); moves it if already down.</summary>
    static void Touch(string name, float dx, float dy)
    {
        // The finger lands at the object's world position plus the offsets, and starts as Began.
        Vector3 at = Active(name).transform.position;
        Touch touch = new Touch { position = new Vector2(at.x + dx, at.y + dy), phase = TouchPhase.Began };
        int finger;
        if (fingers.TryGetValue(name, out finger))
        {
            int index = Input.touches.FindIndex(t => t.fingerId == finger);
            touch.fingerId = finger;
            touch.phase = TouchPhase.Moved;
            Input.touches[index] = touch;
            return;
        }
        // Takes the lowest fingerId not in use. With ids 0 and 2 down, for example, the new finger
        // gets 1. A touch that has ended but not yet been removed still holds its id.
        for (finger = 0; Input.touches.Any(t => t.fingerId == finger); finger++) { }
        touch.fingerId = finger;
        fingers[name] = finger;
        Input.touches.Add(touch);
    }

    /// <summary>The contact as the physics engine reports it to both objects: a trigger, or a collision.</summary>
    static void Hit(GameObject a, GameObject b)
    {
        Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
        // If either collider is a trigger, both objects get OnTriggerEnter with the other's
        // collider, which is null when that object has none. Otherwise each gets a Collision that
        // carries only the other object.
        if ((ca != null && ca.isTrigger) || (cb != null && cb.isTrigger))
        {
            a.SendMessage("OnTriggerEnter", cb, SendMessageOptions.DontRequireReceiver);
            b.SendMessage("OnTriggerEnter", ca, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            a.SendMessage("OnCollisionEnter", new Collision { gameObject = b }, SendMessageOptions.DontRequireReceiver);
            b.SendMessage("OnCollisionEnter", new Collision { gameObject = a }, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>Whether the object is named by the path "parent/child", read from its end up, as GameObject.Find reads it.</summary>
    static bool IsAt(Transform t, string path)
    {
        // Matches the last segment against the name and the rest against the parent. "a/b" needs b
        // under a, while "b" matches a b at any depth. A missing parent ends the match as false.
        int slash = path.LastIndexOf('/');
        if (t == null || t.gameObject.name != path.Substring(slash + 1)) return false;
        return slash < 0 || IsAt(t.parent, path.Substring(0, slash));
    }

    static void Show(GameObject go)
    {
        Console.WriteLine(go.name + (go.activeInHierarchy ? " active" : " inactive") + " at " + go.transform.position + " rotation " + go.transform.eulerAngles);
        foreach (Component c in go.GetComponents<Component>())
        {
            if (c is Transform) continue;
            List<string> values = new List<string>();
            // Lists public instance fields and properties, skipping those declared on Object,
            // Component or object. Indexers are listed with the value null.
            foreach (MemberInfo m in c.GetType().GetMembers(BindingFlags.Instance | BindingFlags.Public))
            {
                Type owner = m.DeclaringType;
                if (owner == typeof(UnityEngine.Object) || owner == typeof(Component) || owner == typeof(object)) continue;
                object value = m is FieldInfo f ? f.GetValue(c) : m is PropertyInfo p && p.GetIndexParameters().Length == 0 ? p.GetValue(c) : null;
                if (m is FieldInfo || m is PropertyInfo) values.Add(m.Name + "=" + Text(value));
            }
            Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", values));
        }
    }

    static string Text(object value)
    {
        // Material falls through to Convert.ToString instead of being printed by name. Strings are
        // checked before IEnumerable, so a string prints quoted instead of as a list of
        // characters.
        if (value is UnityEngine.Object o && !(value is Material)) return o.name;
        if (value is string s) return "\"" + s + "\"";
        if (value is IEnumerable list) return "[" + string.Join(" ", list.Cast<object>().Select(Text)) + "]";
        if (value is Delegate) return "handler";
        return value == null ? "null" : Convert.ToString(value, CultureInfo.InvariantCulture);
    }
}
