// The player's and the editor's part: each typed command becomes a tap, a key press, a drive or a
// look at the scene, and at least one frame runs after it.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Turns each typed line into one action on the running game, then steps one frame, so even an
/// empty, unknown or failing line advances the game. Run splits the line on spaces and dispatches
/// on the first word, and its catch prints any error from parsing, a missing word or a lookup. A
/// tap goes through Scenes.Wired to find the button, then through reflection to find a live script
/// and the public method the key names. Find and the script lookup both prefer active objects. Show
/// prints values through Format, which recurses into lists and serializable classes.
/// </summary>
public static class Commands
{
    // Returns false once the game should end.
    public static bool Run(string line)
    {
        // RemoveEmptyEntries makes runs of spaces act as one, and a blank line yields no words, so
        // command is empty and only the closing frame runs.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : "";
        try
        {
            switch (command)
            {
                case "":
                    break;
                case "click":
                    // An optional third word is the handler's argument: "click UIManager.SetPanel
                    // 5" looks up the key "UIManager.SetPanel 5".
                    Click(words[1], words.Length > 2 ? words[2] : null);
                    break;
                case "key":
                    // Parsed ignoring case, so "key escape" gives KeyCode.Escape; an unknown name
                    // throws and the catch below prints it.
                    Engine.PressKey(Enum.Parse<KeyCode>(words[1], true));
                    break;
                case "wait":
                    // The argument divided by 0.02 and rounded gives the step count, and the loop
                    // starts at 1 because Run's closing frame is the last step. For "wait 1": 1 /
                    // 0.02 = 50, the loop runs 49 frames and the frame after the switch makes 50.
                    // A quit request stops the loop early.
                    for (int i = 1; i < Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / 0.02f) && !Engine.QuitRequested; i++)
                    {
                        Engine.Frame();
                    }
                    break;
                case "move":
                    // Words 2 to 4 are x, y and z, so "move Bus1 0 0 10" places the first object
                    // named Bus1, preferring an active one.
                    Find(words[1]).transform.position = Vector(words);
                    break;
                case "velocity":
                    // If the object has no Rigidbody, the assignment throws and the catch prints
                    // it.
                    Find(words[1]).GetComponent<Rigidbody>().velocity = Vector(words);
                    break;
                case "ad":
                    SetViewer(words[1]);
                    break;
                case "gizmos":
                    Engine.DrawGizmos();
                    break;
                case "show":
                    Show(words.Length > 1 ? Find(words[1]) : null);
                    break;
                case "quit":
                    return false;
                default:
                    Console.WriteLine("Unknown command: " + command + " (click, key, wait, move, velocity, ad, gizmos, show, quit)");
                    break;
            }
        }
        catch (Exception e)
        {
            // A missing word, a bad number or a missing object lands here; the line is printed
            // with the message, and the frame below still runs.
            Console.WriteLine("Can't do \"" + line + "\": " + e.Message);
        }
        // Every line except "quit" ends with this frame; the result is also false when the game
        // itself has asked to quit.
        Engine.Frame();
        return !Engine.QuitRequested;
    }

    // What the player does with the ads from now on: finished, skipped, failed or none (no ad ready).
    public static void SetViewer(string viewer)
    {
        // "none" sets null; any other word is parsed ignoring case, so "skipped" gives
        // ShowResult.Skipped and an unknown word throws.
        Advertisement.Viewer = viewer == "none" ? (ShowResult?)null : Enum.Parse<ShowResult>(viewer, true);
    }

    // Taps the scene's button wired to that public method of its script, the overload the argument fits.
    static void Click(string target, string argument)
    {
        string click = target + (argument == null ? "" : " " + argument);
        if (!Scenes.Wired.TryGetValue(click, out Button button))
        {
            Console.WriteLine("Scene " + Engine.ActiveScene + " has no button for " + click);
            return;
        }
        // The tap does nothing if the button is not interactable, if its Button component is
        // disabled, or if the button or any parent is inactive.
        if (!(button.interactable && button.enabled && button.gameObject.activeInHierarchy))
        {
            Console.WriteLine(button.name + " is greyed out: the tap does nothing");
            return;
        }
        // Everything before the last dot is the script's type name. With no dot, dot is -1 and Max
        // gives 0, so the type name is empty, no component matches, and the lookup below throws.
        int dot = target.LastIndexOf('.');
        string typeName = target.Substring(0, Math.Max(dot, 0));
        // OrderBy is stable and sorts false first, so components on active objects are tried
        // before those on inactive ones, each group in scene order.
        Component script = Engine.Objects.OrderBy(go => !go.activeInHierarchy)
            .SelectMany(go => Engine.ComponentsOf(go)).FirstOrDefault(c => c.GetType().Name == typeName);
        if (script == null)
        {
            throw new MissingMemberException("no " + typeName + " in the scene");
        }
        // Methods with no string parameter come first. Where a method has both an int and a string
        // overload, "5" reaches the int one, and a word that is not a number fails to convert and
        // falls through to the string one.
        foreach (MethodInfo method in script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
            .OrderBy(m => m.GetParameters().Any(p => p.ParameterType == typeof(string))))
        {
            ParameterInfo[] parameters = method.GetParameters();
            object[] args = new object[parameters.Length];
            // A method fits only on name and parameter count: no parameters without an argument,
            // and exactly one with an argument that converts to its type.
            if (method.Name != target.Substring(dot + 1) || parameters.Length != (argument == null ? 0 : 1)
                || argument != null && !TryConvert(argument, parameters[0].ParameterType, out args[0]))
            {
                continue;
            }
            try
            {
                method.Invoke(script, args);
            }
            catch (TargetInvocationException e)
            {
                // An exception thrown inside the handler arrives wrapped; the inner one goes to
                // Engine.Report with the target instead of reaching Run's catch.
                Engine.Report(e.InnerException, target);
            }
            return;
        }
        // The button is wired, but no public instance method fits the name, the parameter count
        // and the argument type.
        throw new MissingMemberException("no button for " + target + " " + argument);
    }

    /// <summary>
    /// Only FormatException counts as no match; any other exception from ChangeType, such as an
    /// overflow, propagates to Run's catch.
    /// </summary>
    static bool TryConvert(string text, Type type, out object value)
    {
        try
        {
            value = Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            return true;
        }
        catch (FormatException)
        {
            value = null;
            return false;
        }
    }

    static GameObject Find(string name)
    {
        GameObject found = Engine.Objects.OrderBy(go => !go.activeInHierarchy).FirstOrDefault(go => go.name == name);
        if (found == null)
        {
            throw new MissingMemberException("no object named " + name);
        }
        return found;
    }

    static Vector3 Vector(string[] words)
    {
        // Skips the command and the object name. With fewer than three numbers, indexing xyz below
        // throws; numbers past the third are ignored.
        float[] xyz = words.Skip(2).Take(3).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
        return new Vector3(xyz[0], xyz[1], xyz[2]);
    }

    // The scene: panels, prompts, texts and saves; or one object with its components' fields.
    static void Show(GameObject go)
    {
        if (go == null)
        {
            Console.WriteLine("Scene " + Engine.ActiveScene + ", timeScale " + Format(Time.timeScale));
            Console.WriteLine("Panels: " + string.Join(", ", UIManager.Instance.PanelList.Where(p => p.activeInHierarchy).Select(p => p.name)));
            Console.WriteLine("Prompts: " + string.Join(", ", Scenes.Prompts.Where(p => p.activeInHierarchy).Select(p => p.name)));
            // Every object with a Text component is listed, active or not.
            foreach (GameObject label in Engine.Objects.Where(o => o.GetComponent<Text>() != null))
            {
                Console.WriteLine("Text " + label.name + ": " + Format(label.GetComponent<Text>().text));
            }
            Console.WriteLine("PlayerPrefs: " + string.Join(", ", Engine.Prefs.Select(p => p.Key + "=" + Format(p.Value))));
            return;
        }
        Console.WriteLine(go.name + (go.activeInHierarchy ? " active" : " inactive") + " at " + go.transform.position + ", scale " + go.transform.localScale);
        // The Transform is skipped because position and scale are already printed above.
        foreach (Component component in Engine.ComponentsOf(go).Where(c => !(c is Transform)))
        {
            Console.WriteLine("  " + component.GetType().Name + ": " + Fields(component));
        }
    }

    static string Fields(object target)
    {
        // Only public instance fields are listed, so private serialized fields do not appear.
        return string.Join(", ", target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)
            .Select(f => f.Name + "=" + Format(f.GetValue(target))));
    }

    static string Format(object value)
    {
        switch (value)
        {
            case null:
                return "null";
            // This case must stay above the IEnumerable one, because a string is also enumerable
            // and would print as a list of characters.
            case string text:
                return "\"" + text + "\"";
            case Object obj:
                // Unity's bool conversion is false for a destroyed object, so that prints "null"
                // rather than a name.
                return obj ? obj.name : "null";
            case IFormattable number:
                // Numbers use the invariant culture, so 0.5 never prints as "0,5".
                return number.ToString(null, CultureInfo.InvariantCulture);
            case IEnumerable list:
                return "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]";
            default:
                // A serializable class such as GameLevels prints as {MissionIndex=[...]}, its
                // fields formatted by these same rules; structs and other values use ToString.
                return value.GetType().IsClass && value.GetType().IsDefined(typeof(SerializableAttribute), false) ? "{" + Fields(value) + "}" : value.ToString();
        }
    }
}
