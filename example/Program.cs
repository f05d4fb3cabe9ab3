// The example start: it does the Unity engine's part for the scripts in src/ (builds the scenes and
// runs the frames of the stand-in in stubs/UnityEngine) and plays them from typed commands, one a
// line, from standard input.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Main starts at build index 0 and then plays standard input. Start resets the engine and builds a
/// scene. Run feeds each line to Do, which answers null or an error text; most commands that change
/// something end with Engine.Frame, so their effect is already run when the next line is read.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Start(0);
        Run(Console.In);
    }

    /// <summary>Starts the program anew at a scene, PlayerPrefs read again from their file, and runs the scene's first frame.</summary>
    public static void Start(int scene)
    {
        Engine.Reset();
        Engine.sceneBuilder = Scenes.Build;
        SceneManager.LoadScene(scene);
        // LoadScene only records the index, so this frame ends by removing objects and calling
        // Scenes.Build; the second frame runs the new behaviours' Start and their first Update.
        Engine.Frame();
        Engine.Frame();
    }

    /// <summary>Plays the commands; the end of input or Application.Quit saves PlayerPrefs and ends.</summary>
    public static void Run(TextReader input)
    {
        string line;
        // Application.isQuitting is tested before each read, so the lines after a quit are never
        // played.
        while (!Application.isQuitting && (line = input.ReadLine()) != null)
        {
            // Runs of spaces count as one separator; blank lines and lines starting with # are
            // skipped.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            string error;
            // Do reaches scripts by reflection, which wraps their exceptions in
            // TargetInvocationException, so the inner message is shown; a bad number or failed
            // conversion also becomes an error line instead of ending the run.
            try { error = Do(words); }
            catch (Exception e) { error = (e is TargetInvocationException t ? t.InnerException : e).Message; }
            if (error != null) Console.WriteLine(error + ": " + line);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Invariant culture makes "0.5" parse the same under any locale; a bad word throws
    /// FormatException, which Run reports.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>
    /// The first object in Engine.objects order with that name; with duplicates the later ones
    /// cannot be reached; null when there is none.
    /// </summary>
    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

    /// <summary>
    /// key, move and click leave the switch and run one frame at the end; set runs its own frame;
    /// wait, mouse and show run none.
    /// </summary>
    static string Do(string[] w)
    {
        // Looked up whenever there is a second word, even for key and wait, where it is a key name
        // or a number.
        GameObject target = w.Length > 1 ? Find(w[1]) : null;
        switch (w[0])
        {
            // The press lasts for the frame run at the end, because Engine.Frame clears the
            // pressed keys when it finishes.
            case "key" when w.Length == 2:
                if (!Enum.TryParse(w[1], out KeyCode key)) return "no such key";
                Input.Press(key);
                break;
            case "wait" when w.Length == 2:
                // Seconds become frames by rounding: "wait 1" is 1 / (1/64) = 64 frames; "wait
                // 0.01" is 0.64 and rounds to 1.
                for (int frames = (int)Math.Round(Number(w[1]) / Engine.Step); frames > 0 && !Application.isQuitting; frames--) Engine.Frame();
                return null;
            case "mouse" when w.Length == 3:
                Input.mousePosition = new Vector3(Number(w[1]), Number(w[2]));
                return null;
            case "show" when w.Length == 1:
                Console.WriteLine("scene " + SceneManager.GetActiveScene().buildIndex + ": " + string.Join(" ", Engine.objects.Select(o => o.activeInHierarchy ? o.name : "(" + o.name + ")")));
                return null;
            case "move" when w.Length == 4 && target != null:
                target.transform.position = new Vector3(Number(w[2]), Number(w[3]));
                break;
            case "show" when w.Length == 2 && target != null:
                Console.WriteLine(target.name + (target.activeInHierarchy ? " active" : " inactive") + " at " + target.transform.position);
                // Lists each component except the Transform, with the public fields and
                // non-indexed properties declared on its own class, but not inherited ones.
                foreach (Component c in target.GetComponents<Component>().Where(c => !(c is Transform)))
                    Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                        .Where(m => m is FieldInfo || m is PropertyInfo p && p.GetIndexParameters().Length == 0)
                        .Select(m => m.Name + "=" + Text(m is FieldInfo f ? f.GetValue(c) : ((PropertyInfo)m).GetValue(c)))));
                return null;
            case "click" when (w.Length == 3 || w.Length == 4) && target != null:
                // Searches every component's public methods, inherited ones included, for the name
                // with as many parameters as words follow it (0 or 1); the first match is called.
                var calls = target.GetComponents<Component>().SelectMany(c => c.GetType().GetMethods().Where(m => m.Name == w[2] && m.GetParameters().Length == w.Length - 3).Select(m => (c, m)));
                if (!calls.Any()) return "no such method";
                var (component, method) = calls.First();
                // The single argument is converted from its text to the parameter's type with
                // invariant culture.
                method.Invoke(component, w.Length == 3 ? null : new[] { Convert.ChangeType(w[3], method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) });
                break;
            case "set" when w.Length == 4 && target != null:
                foreach (Component c in target.GetComponents<Component>())
                {
                    // A public field wins over a property of the same name; the first component
                    // that has either is set, and the rest are not tried.
                    MemberInfo member = c.GetType().GetField(w[2]) ?? (MemberInfo)c.GetType().GetProperty(w[2]);
                    if (member is FieldInfo field) field.SetValue(c, Convert.ChangeType(w[3], field.FieldType, CultureInfo.InvariantCulture));
                    else if (member is PropertyInfo property) property.SetValue(c, Convert.ChangeType(w[3], property.PropertyType, CultureInfo.InvariantCulture));
                    else continue;
                    Engine.Frame();
                    return null;
                }
                return "no such field";
            default:
                // A second word that names no object gives "no such object" before the command
                // itself is judged.
                return w.Length > 1 && target == null ? "no such object" : "no such command";
        }
        Engine.Frame();
        return null;
    }

    /// <summary>
    /// string comes before IEnumerable so a name is not split into characters, and Component before
    /// Object so a component shows its GameObject's name; a Unity object that tests false prints
    /// null; lists are printed recursively.
    /// </summary>
    static string Text(object value) => value switch
    {
        null => "null",
        Component c => c ? c.gameObject.name : "null",
        UnityEngine.Object o => o ? o.name : "null",
        string s => s,
        System.Collections.IEnumerable list => "[" + string.Join(", ", list.Cast<object>().Select(Text)) + "]",
        IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
        _ => value.ToString(),
    };
}
