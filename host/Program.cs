/*
 * Drives the game from standard input. It hooks the scene builder, loads scene 0, then splits each
 * line on spaces into a command. The commands step frames, set the mouse or held keys, send a
 * message to a named object, load a scene, print an object's public fields or read a PlayerPrefs
 * int. A failing command prints an error and the loop goes on. Input ends the loop at end of
 * stream or once Engine.quit is set.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: loads scene 0, then reads one command a line from standard input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // Registering before the first Load lets scene 0's objects be built by its sceneLoaded
        // event.
        Scenes.Register();
        Load(0);
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            try { Run(w); }
            catch (Exception e) { Console.WriteLine("error: " + line + ": " + e.Message); }
        }
    }

    static void Run(string[] w)
    {
        switch (w[0])
        {
            case "frames":
                // "frames 3" steps three times, and stops early if a step sets Engine.quit.
                for (int i = int.Parse(w[1]); i > 0 && !Engine.quit; i--) Engine.Step();
                break;
            case "mouse":
                // Invariant culture makes "12.5" parse the same whatever the machine's locale.
                Input.mousePosition = new Vector3(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture), 0);
                break;
            case "click":
                Input.mouseButtonDown = true;
                break;
            case "key":
                KeyCode k = Enum.Parse<KeyCode>(w[1]);
                // A key toggles: the first "key Space" holds it and the next one releases it.
                if (!Input.keys.Remove(k)) Input.keys.Add(k);
                break;
            case "send":
                // An optional fourth word goes to the message as its argument; otherwise null is
                // passed.
                Object(w[1]).SendMessage(w[2], w.Length > 3 ? w[3] : null);
                break;
            case "load":
                Load(int.Parse(w[1]));
                break;
            case "show":
                Show(Object(w[1]));
                break;
            case "prefs":
                Console.WriteLine(w[1] + " = " + PlayerPrefs.GetInt(w[1]));
                break;
            default:
                Console.WriteLine("error: unknown command " + w[0]);
                break;
        }
    }

    // The load itself, then the scene's first frame, so that its scripts have started.
    static void Load(int scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Step();
        Engine.Step();
    }

    static GameObject Object(string name)
    {
        GameObject g = Scenes.Find(name);
        if (g == null) throw new ArgumentException("no object " + name);
        return g;
    }

    static void Show(GameObject g)
    {
        Console.WriteLine(g.name + " active=" + g.activeInHierarchy + " position=" + g.transform.position);
        foreach (Component c in g.GetComponents<Component>())
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                Console.WriteLine("  " + c.GetType().Name + "." + f.Name + " = " + Text(f.GetValue(c)));
    }

    static string Text(object v)
    {
        // Collections print bracketed and recursively, so a nested list gives "[[1, 2], 3]".
        // Strings are excluded because they are enumerable as chars.
        if (v is IEnumerable e && !(v is string)) return "[" + string.Join(", ", e.Cast<object>().Select(Text)) + "]";
        return v == null ? "null" : Convert.ToString(v, CultureInfo.InvariantCulture);
    }
}
