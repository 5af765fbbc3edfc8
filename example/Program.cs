/*
 * Sets the invariant culture, reads the command-line options into Engine, Global and TGSDK,
 * registers every scene and loads LoadMap, then reads standard input line by line. Each non-blank
 * line is split into words and handed to Run, which carries out one command against the running
 * scene and returns the text that Main prints. Input ends at end of file, on a quit command, or
 * once the engine asks to quit.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Together;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The start: sets up the stand-ins from the options, loads LoadMap and reads the player's
    /// commands from standard input, one a line (see README).
    /// </summary>
    public static class Program
    {
        /// <summary>The scene ids the ad network serves, in MyAdType order.</summary>
        public static readonly string[] AdScenes =
        {
            "YOUR_BANNER_SCENE_ID", "YOUR_DOUBLE_SCENE_ID", "YOUR_INTERSTITIAL_SCENE_ID",
            "YOUR_REVIVE_SCENE_ID", "YOUR_MONEY_SCENE_ID", "YOUR_SKILL_SCENE_ID",
        };

        public static int Main(string[] args)
        {
            // Parsing and printing of numbers, such as 0.5 in a wait command, then use '.'
            // whatever the machine's locale. The default covers threads started later, and
            // CurrentCulture covers this one.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            bool ads = true;
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    // An option that takes a value reads the next argument by advancing i, so the
                    // loop never treats that value as an option; with nothing after the option,
                    // the array index throws.
                    case "--data":
                        Engine.DataPath = System.IO.Path.GetFullPath(args[++i]);
                        break;
                    case "--server":
                        Global.IsWeb = true;
                        Global.SERVERIP = args[++i];
                        break;
                    case "--no-ads":
                        ads = false;
                        break;
                    default:
                        Console.Error.WriteLine("usage: [--data DIR] [--server HOST:PORT] [--no-ads]");
                        return 2;
                }
            }
            TGSDK.ServedScenes = ads ? AdScenes.ToList() : new System.Collections.Generic.List<string>();
            Scenes.Register();
            Engine.LoadScene("LoadMap");

            string line;
            // QuitRequested is tested before ReadLine, so no line is read once the engine wants to
            // stop; ReadLine gives null at end of input.
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            {
                // A run of spaces counts as one, and a blank line gives no words: "click   Dialog"
                // becomes ["click", "Dialog"].
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                {
                    continue;
                }
                if (words[0] == "quit")
                {
                    break;
                }
                Console.WriteLine(Run(words));
            }
            return 0;
        }

        /// <summary>Runs one command and returns what it prints.</summary>
        public static string Run(string[] words)
        {
            // The rest of the line is rejoined with single spaces, so click and look accept names
            // with spaces: "click Main Camera" gives "Main Camera". With no argument, arg is null.
            string arg = words.Length > 1 ? string.Join(" ", words.Skip(1)) : null;
            switch (words[0])
            {
                case "wait":
                    Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    return "ok";
                case "click":
                {
                    GameObject go = GameObject.Find(arg);
                    if (go == null)
                    {
                        return "no object " + arg;
                    }
                    Engine.Click(go);
                    return "ok";
                }
                case "call":
                {
                    // Unlike click, call takes the object name from one word, so it cannot reach a
                    // name containing spaces; words[2] is the method.
                    GameObject go = GameObject.Find(words[1]);
                    if (go == null)
                    {
                        return "no object " + words[1];
                    }
                    foreach (Component c in go.GetComponents<Component>())
                    {
                        // Only a public instance method with no parameters matches. Components are
                        // tried in GetComponents order, and only the first one that has the method
                        // is called.
                        MethodInfo m = c.GetType().GetMethod(words[2], BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes);
                        if (m != null)
                        {
                            try
                            {
                                m.Invoke(c, null);
                            }
                            catch (TargetInvocationException e)
                            {
                                // As with Unity's UI buttons, the handler's exception is logged and play goes on.
                                Engine.Exceptions.Add(e.InnerException);
                                Console.Error.WriteLine(e.InnerException);
                            }
                            return "ok";
                        }
                    }
                    return "no method " + words[2] + " on " + words[1];
                }
                case "key":
                    // This overload is case-sensitive, so the name must match a KeyCode member
                    // exactly, such as Space; a numeric string such as 32 also parses.
                    if (!Enum.TryParse(words[1], out KeyCode key))
                    {
                        return "no key " + words[1];
                    }
                    Engine.PressKey(key);
                    Engine.Step(0.02f);
                    return "ok";
                case "joy":
                {
                    // Uses the first root, in Engine.Roots order, with a bl_Joystick on itself or
                    // a child, and sets its axes directly without clamping.
                    bl_Joystick joystick = Engine.Roots().Select(r => r.GetComponentInChildren<bl_Joystick>()).FirstOrDefault(j => j != null);
                    if (joystick == null)
                    {
                        return "no joystick";
                    }
                    joystick.Horizontal = float.Parse(words[1], CultureInfo.InvariantCulture);
                    joystick.Vertical = float.Parse(words[2], CultureInfo.InvariantCulture);
                    return "ok";
                }
                case "look":
                    return Look.Screen(arg);
                default:
                    return "unknown command " + words[0];
            }
        }
    }
}
