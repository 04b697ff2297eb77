/*
 * The start: fills the engine stand-in's scene table, loads scene 0 and runs the commands typed on
 * standard input, one a line (see README.md). At the end of the input the engine quits.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        // The save folder is the first command-line argument, or "save" under the working
        // directory when none is given.
        Start(args.Length > 0 ? args[0] : "save");
        string line;
        while ((line = Console.ReadLine()) != null) Run(line);
        Engine.Quit();
    }

    public static void Start(string saveFolder)
    {
        Directory.CreateDirectory(saveFolder);
        Application.persistentDataPath = Path.GetFullPath(saveFolder);
        // Register must run first, because LoadFirstScene looks up the builder for index 0 in the
        // table that Register fills.
        Scenes.Register();
        Engine.LoadFirstScene(0);
    }

    public static void Run(string line)
    {
        // Runs of spaces give no empty words, so "wait  1" and "wait 1" are the same command, and
        // a blank line does nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string rest = string.Join(" ", words.Skip(1));
        // name is every word between the command and the last word: "button Fire 1 down" gives
        // name "Fire 1" and last word "down".
        string name = string.Join(" ", words.Skip(1).Take(words.Length - 2));
        switch (words[0])
        {
            case "wait":
                // wait takes seconds and rounds them to whole frames: "wait 1.5" gives 1.5 / 0.02
                // = 75 calls to Step.
                int frames = (int)Math.Round(Number(words[1]) / Engine.FrameTime);
                for (int i = 0; i < frames; i++) Engine.Step();
                break;
            case "send":
                GameObject target = GameObject.Find(words[1]);
                if (target == null) Engine.Out.WriteLine("no active object named " + words[1]);
                else target.SendMessage(words[2], words.Length > 3 ? Argument(string.Join(" ", words.Skip(3))) : null);
                break;
            case "button":
                Input.SetButton(name, words.Last() == "down");
                break;
            case "key":
                // Enum.Parse throws for a name that is not a KeyCode member, which here means
                // anything but the four arrow keys.
                Input.SetKey(Enum.Parse<KeyCode>(name), words.Last() == "down");
                break;
            case "axis":
                Input.SetAxis(name, Number(words.Last()));
                break;
            case "look":
                // "look 90 -10" turns the head 90 degrees about y (words[1]) and -10 degrees about
                // x (words[2]), with no roll.
                CardboardHead.deviceOrientation = Quaternion.Euler(Number(words[2]), Number(words[1]), 0);
                break;
            case "show":
                Show(rest);
                break;
            default:
                Engine.Out.WriteLine("unknown command: " + line);
                break;
        }
    }

    private static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

    // As an int, else true/false, else a decimal number, else text.
    private static object Argument(string text)
    {
        int whole;
        bool flag;
        float number;
        // Trying int before float keeps "3" an int; "1e3" fails as an int and becomes the float
        // 1000; "yes" stays text.
        if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out whole)) return whole;
        if (bool.TryParse(text, out flag)) return flag;
        if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) return number;
        return text;
    }

    private static void Show(string nameOrTag)
    {
        // An object matches when its name or its tag equals the whole rest of the line, so names
        // containing spaces work.
        foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject)
                     .Where(go => go.name == nameOrTag || go.tag == nameOrTag))
        {
            Engine.Out.WriteLine(go.name + " [" + go.tag + "] active=" + go.activeInHierarchy + " position=" + go.transform.position);
            foreach (Component component in go.GetComponents<Component>())
            {
                // Walks from the concrete type up to Component, which it leaves out; DeclaredOnly
                // lists each member once, at the class that declares it.
                for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly;
                    foreach (FieldInfo field in type.GetFields(flags))
                        Engine.Out.WriteLine("  " + component.GetType().Name + "." + field.Name + " = " + Format(field.GetValue(component)));
                    foreach (PropertyInfo property in type.GetProperties(flags).Where(p => p.GetIndexParameters().Length == 0))
                        Engine.Out.WriteLine("  " + component.GetType().Name + "." + property.Name + " = " + Format(property.GetValue(component)));
                }
            }
        }
    }

    private static string Format(object value)
    {
        // Unity objects are tested first through their bool conversion, so one that converts to
        // false prints null, and a live one prints only its name.
        if (value is UnityEngine.Object) return (UnityEngine.Object)value ? ((UnityEngine.Object)value).name : "null";
        if (value == null) return "null";
        if (value is string) return (string)value;
        // Dictionaries are checked before IEnumerable so that entries print as {key=value, ...},
        // with each value formatted recursively.
        if (value is IDictionary)
        {
            IDictionary dictionary = (IDictionary)value;
            return "{" + string.Join(", ", dictionary.Keys.Cast<object>().Select(key => key + "=" + Format(dictionary[key]))) + "}";
        }
        if (value is IEnumerable) return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(Format)) + "]";
        if (value is IFormattable) return ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture);
        return value.ToString();
    }
}
