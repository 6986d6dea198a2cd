/*
 * Drives the registered scenes from text commands through Player. The static constructor hooks
 * Player's print and sound events and registers every concrete SceneBuilder subclass under its
 * Name. Load reseeds Random and clears the stored result. Execute splits one line into words,
 * resolves paths with Find, and turns each command into pointer, button and key input plus Step or
 * Run frames. Once a die line is seen, input commands are refused until the next Load.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using EduUtils.Visual;

/// <summary>
/// The host's command loop: turns typed commands into pointer, keys and frames, and prints what the
/// game logs, every sound played and the result of die.
/// </summary>
public class Shell
{
    /// <summary>
    /// The invariant culture makes "0.5" parse and print the same on any system locale.
    /// </summary>
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    static readonly string Help = "commands: click PATH | enter PATH | drag PATH X Y | key KEY [SECONDS] | wait SECONDS | call PATH COMPONENT.METHOD [ARGS] | show PATH | tree [PATH] | quit";
    static TextWriter output;
    /// <summary>The first die line of the loaded scene's game; null while it plays.</summary>
    static string result;

    static Shell()
    {
        // Only the first die(0) or die(1) becomes the result; every line, later die lines
        // included, is still printed.
        Player.Printed += line =>
        {
            if (result == null && (line == "die(0)" || line == "die(1)"))
            {
                result = line;
                // The result screen takes the pointer off the game.
                Player.SetPointer(new Vector3(1e6f, 1e6f, 0));
                Player.SetButton(false);
            }
            output.WriteLine(line);
        };
        Player.SoundPlayed += clip => output.WriteLine("sound " + clip.name);
        // Only this assembly is scanned, and abstract bases are skipped; each builder needs a
        // parameterless constructor for Activator.CreateInstance.
        foreach (Type type in typeof(Shell).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(SceneBuilder)) && !t.IsAbstract))
        {
            SceneBuilder builder = (SceneBuilder)Activator.CreateInstance(type);
            Player.RegisterScene(builder.Name, builder.Build);
        }
    }

    /// <summary>The latest shell takes the output.</summary>
    public Shell(TextWriter writer)
    {
        // output is static, so a Shell must exist before any event fires, and a newer Shell takes
        // the writer from older ones.
        output = writer;
    }

    public static IEnumerable<string> Scenes { get { return Player.SceneNames.OrderBy(n => n); } }

    /// <summary>Builds the scene afresh, with the same random draws every time.</summary>
    public bool Load(string scene)
    {
        if (!Player.SceneNames.Contains(scene))
        {
            output.WriteLine("unknown scene " + scene + "; scenes: " + string.Join(", ", Scenes));
            return false;
        }
        // Seeding before LoadScene makes both the scene build and the game draw the same numbers
        // on every load.
        UnityEngine.Random.InitState(1);
        result = null;
        Player.LoadScene(scene);
        return true;
    }

    /// <summary>Runs one command; false on quit.</summary>
    public bool Execute(string line)
    {
        // Spaces and tabs both separate words; blank lines and lines starting with # do nothing
        // and keep the loop going.
        string[] words = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return true;
        }
        // Only input commands are blocked; wait, call, show and tree still work after the game
        // ends.
        if (result != null && new[] { "click", "enter", "drag", "key" }.Contains(words[0]))
        {
            output.WriteLine("game over, " + (result == "die(1)" ? "won" : "lost") + " (" + result + "): " + words[0] + " does not reach the game");
            return true;
        }
        try
        {
            switch (words[0])
            {
                case "quit":
                    return false;
                case "click":
                    // Press and release take separate frames, so the game sees the button go down
                    // and then up.
                    Point(Find(words[1]));
                    Player.SetButton(true);
                    Player.Step();
                    Player.SetButton(false);
                    Player.Step();
                    break;
                case "enter":
                    // Moves the pointer without a press for one frame.
                    Point(Find(words[1]));
                    Player.Step();
                    break;
                case "drag":
                    Drag(Find(words[1]), new Vector3(Number(words[2]), Number(words[3]), 0));
                    break;
                case "key":
                    // Key names ignore case; the key is held for SECONDS (0 if omitted), then
                    // released with one more frame.
                    KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), words[1], true);
                    Player.SetKey(key, true);
                    Player.Run(words.Length > 2 ? Number(words[2]) : 0);
                    Player.SetKey(key, false);
                    Player.Step();
                    break;
                case "wait":
                    Player.Run(Number(words[1]));
                    break;
                case "call":
                    Call(Find(words[1]), words[2], words.Skip(3).ToArray());
                    break;
                case "show":
                    Show(Find(words[1]));
                    break;
                case "tree":
                    foreach (GameObject root in words.Length > 1 ? new[] { Find(words[1]) } : Player.Roots)
                    {
                        Tree(root, "");
                    }
                    break;
                default:
                    output.WriteLine("unknown command " + words[0] + "; " + Help);
                    break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is ArgumentException || e is FormatException || e is KeyNotFoundException)
        {
            output.WriteLine("error: " + e.Message + "; " + Help);
        }
        return true;
    }

    static float Number(string word)
    {
        return float.Parse(word, Inv);
    }

    /// <summary>A name, or names joined by '/' from a root object; active objects first.</summary>
    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        List<GameObject> found = new List<GameObject>();
        foreach (GameObject root in Player.Roots)
        {
            // A single name matches at any depth under every root; a longer path must start at a
            // root's name and follow direct children.
            if (names.Length == 1)
            {
                Collect(root.transform, names[0], found);
            }
            else if (root.name == names[0])
            {
                Transform t = root.transform;
                for (int i = 1; i < names.Length && t != null; i++)
                {
                    // Cast<Transform> walks direct children only, and the first child with the
                    // name wins.
                    t = t.Cast<Transform>().FirstOrDefault(c => c.name == names[i]);
                }
                if (t != null)
                {
                    found.Add(t.gameObject);
                }
            }
        }
        // OrderBy is stable, so active objects come first and ties keep the order they were found
        // in.
        GameObject best = found.OrderBy(go => go.activeInHierarchy ? 0 : 1).FirstOrDefault();
        if (best == null)
        {
            throw new KeyNotFoundException("no object " + path);
        }
        return best;
    }

    static void Collect(Transform t, string name, List<GameObject> found)
    {
        if (t.name == name)
        {
            found.Add(t.gameObject);
        }
        foreach (Transform child in t)
        {
            Collect(child, name, found);
        }
    }

    static Vector3 Where(GameObject go)
    {
        Collider2D collider = go.GetComponent<Collider2D>();
        // The collider's bounds center is used when there is a collider, so the pointer lands on
        // the area the game hit-tests.
        return collider != null ? collider.bounds.center : go.transform.position;
    }

    static void Point(GameObject go)
    {
        Player.SetPointer(Where(go));
    }

    static void Drag(GameObject go, Vector3 to)
    {
        Vector3 from = Where(go);
        Player.SetPointer(from);
        Player.SetButton(true);
        Player.Step();
        // With i running from 1 to 20 the pointer reaches `to` exactly on the last step; at i = 10
        // it is halfway. Counting press and release, the drag spans 22 frames.
        const int frames = 20;
        for (int i = 1; i <= frames; i++)
        {
            Player.SetPointer(Vector3.Lerp(from, to, (float)i / frames));
            Player.Step();
        }
        Player.SetButton(false);
        Player.Step();
    }

    static void Call(GameObject go, string target, string[] args)
    {
        string[] parts = target.Split('.');
        // The component is matched by its short type name, then the method by name and argument
        // count; the first match of each is used.
        Component component = go.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == parts[0]);
        if (component == null)
        {
            throw new ArgumentException("no component " + parts[0] + " on " + go.name);
        }
        MethodInfo method = component.GetType().GetMethods().FirstOrDefault(m => m.Name == parts[1] && m.GetParameters().Length == args.Length);
        if (method == null)
        {
            throw new ArgumentException("no public method " + parts[1] + " with " + args.Length + " arguments");
        }
        ParameterInfo[] ps = method.GetParameters();
        object[] values = new object[args.Length];
        for (int i = 0; i < args.Length; i++)
        {
            Type type = ps[i].ParameterType;
            // Enum values ignore case; other values go through Convert.ChangeType, so "1.5"
            // becomes 1.5f for a float parameter.
            values[i] = type.IsEnum ? Enum.Parse(type, args[i], true) : Convert.ChangeType(args[i], type, Inv);
        }
        object returned;
        try
        {
            returned = method.Invoke(component, values);
        }
        catch (TargetInvocationException e)
        {
            // Invoke wraps the method's exception, so the inner one is reported, and no frame is
            // stepped.
            output.WriteLine(parts[1] + " threw " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            return;
        }
        // A null return prints "null"; after a successful call one frame runs so its effects take
        // hold.
        output.WriteLine(method.ReturnType == typeof(void) ? parts[1] + " done" : parts[1] + " returned " + (returned ?? "null"));
        Player.Step();
    }

    static void Show(GameObject go)
    {
        string text = Player.PathOf(go) + " active=" + go.activeInHierarchy + " pos=" + go.transform.position + " rot=" + go.transform.eulerAngles.z.ToString("F1", Inv);
        ObjectSequence sequence = go.GetComponent<ObjectSequence>();
        if (sequence != null)
        {
            text += " child=" + sequence.CurrentChildIndex + " (" + sequence.CurrentChild.name + ")";
        }
        SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
        if (sprite != null)
        {
            // "hidden" is added when the renderer is disabled even though the object is active.
            text += " color=" + sprite.color + (sprite.enabled ? "" : " hidden") + " layer=" + sprite.sortingLayerName;
        }
        UnityEngine.UI.Image image = go.GetComponent<UnityEngine.UI.Image>();
        if (image != null)
        {
            text += " color=" + image.color;
        }
        output.WriteLine(text);
    }

    static void Tree(GameObject go, string indent)
    {
        // activeSelf marks only the objects deactivated themselves, not the children of an
        // inactive parent.
        output.WriteLine(indent + go.name + (go.activeSelf ? "" : " (inactive)"));
        foreach (Transform child in go.transform)
        {
            Tree(child.gameObject, indent + "  ");
        }
    }
}
