/*
 * Run splits a typed line into words, snapshots State, dispatches through Act and, when the
 * command acts, snapshots again and prints the difference. Commands that only read print their own
 * output and return false, so no difference is printed for them. Tap and Argument use reflection
 * to call a public method with words converted to its parameter types. Input errors are caught in
 * Run and printed as one "error:" line, while exceptions thrown inside an invoked method are
 * unwrapped to their own type and message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

namespace Example
{
    /// <summary>
    /// The player's input as typed commands: taps on buttons, held buttons, the joystick, contacts
    /// between objects, and looks at the game's state. After each command that acts, what it
    /// changed is printed: saved values, shown and hidden objects, texts, objects made and removed.
    /// </summary>
    public sealed class Commands
    {
        /// <summary>
        /// Cap per group of change lines in Limit: 15 objects shown give 12 lines plus "... and 3
        /// more".
        /// </summary>
        private const int MaxLines = 12;
        private readonly TextWriter output;

        public Commands(TextWriter output)
        {
            this.output = output;
        }

        public void Run(string line)
        {
            // A null separator splits on any whitespace; empty entries are dropped, so a blank
            // line does nothing.
            string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return;
            }
            try
            {
                State before = State.Take();
                // The before snapshot is taken even for read-only commands; it is simply discarded
                // when Act returns false.
                if (!Act(words))
                {
                    return;
                }
                State.Take().Since(before, output);
            }
            catch (Exception e) when (e is CommandException || e is FormatException || e is IndexOutOfRangeException)
            {
                output.WriteLine("error: " + e.Message);
            }
            catch (TargetInvocationException e)
            {
                output.WriteLine("error: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }

        private bool Act(string[] words)
        {
            switch (words[0])
            {
                case "wait":
                    // The parsed number is passed straight to Host.Run.
                    Host.Run(Number(words[1]));
                    return true;
                case "tap":
                    Tap(words);
                    return true;
                case "press":
                    CrossPlatformInputManager.SetButtonDown(words[1]);
                    return true;
                case "release":
                    CrossPlatformInputManager.SetButtonUp(words[1]);
                    return true;
                case "key":
                    // Only "escape" is accepted; any other key name is an error.
                    if (words[1] != "escape")
                    {
                        throw new CommandException("unknown key '" + words[1] + "'");
                    }
                    Host.PressKey(KeyCode.Escape);
                    return true;
                case "stick":
                    Stick(Number(words[1]), Number(words[2]));
                    return true;
                case "touch":
                    // A false result still counts as acting, so the note is followed by whatever
                    // changed.
                    if (!Host.Touch(Find(words[1]), Find(words[2])))
                    {
                        output.WriteLine("  no contact: a collider is off");
                    }
                    return true;
                case "show":
                    Show(words);
                    return false;
                case "pref":
                    output.WriteLine(Host.Prefs().TryGetValue(words[1], out string value) ? words[1] + " = " + value : words[1] + " is not set");
                    return false;
                case "objects":
                    // Lists only objects active in the hierarchy; an optional second word filters
                    // by case-insensitive substring of the name.
                    foreach (GameObject go in Host.Objects.Where(o => o.activeInHierarchy
                        && (words.Length < 2 || o.name.IndexOf(words[1], StringComparison.OrdinalIgnoreCase) >= 0)))
                    {
                        output.WriteLine("{0} [{1}] {2}", go.name, go.tag, string.Join(", ", go.GetComponents<Component>().Select(c => c.GetType().Name)));
                    }
                    return false;
                case "scene":
                    Scene scene = SceneManager.GetActiveScene();
                    output.WriteLine("scene {0} ({1})", scene.name, scene.buildIndex);
                    return false;
                default:
                    throw new CommandException("unknown command '" + words[0] + "'");
            }
        }

        private static float Number(string word)
        {
            // Invariant culture, so "0.5" parses the same whatever the machine's locale.
            return float.Parse(word, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The first active object of that name; for an argument, an inactive one will do.
        /// </summary>
        public static GameObject Find(string name, bool inactiveToo = false)
        {
            // An active match wins over an inactive one of the same name; with neither, the call
            // throws, so callers never get null.
            GameObject found = Host.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy)
                ?? (inactiveToo ? Host.Objects.FirstOrDefault(o => o.name == name) : null);
            if (found == null)
            {
                throw new CommandException("no active object named '" + name + "'");
            }
            return found;
        }

        /// <summary>
        /// tap object Component.Method [argument]: what the button's click does in a scene.
        /// </summary>
        private void Tap(string[] words)
        {
            GameObject go = Find(words[1]);
            string[] target = words[2].Split('.');
            // "GameObject" targets the object itself; otherwise the first component whose short
            // type name matches. A second part without a dot leaves target[1] out of range, which
            // Run reports.
            object script = target[0] == "GameObject"
                ? go
                : (object)go.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == target[0]);
            if (script == null)
            {
                throw new CommandException(go.name + " has no " + target[0]);
            }
            string[] args = words.Skip(3).ToArray();
            // Overloads are told apart only by parameter count; e.g. "tap Door
            // GameObject.SetActive false" finds SetActive(bool) and Argument parses "false".
            MethodInfo method = script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .FirstOrDefault(m => m.Name == target[1] && m.GetParameters().Length == args.Length);
            if (method == null)
            {
                throw new CommandException(target[0] + " has no public " + target[1] + " taking " + args.Length + " argument(s)");
            }
            object[] values = method.GetParameters().Select((p, i) => Argument(args[i], p.ParameterType)).ToArray();
            method.Invoke(script, values);
        }

        private static object Argument(string word, Type type)
        {
            if (type == typeof(string))
            {
                return word;
            }
            if (type == typeof(int))
            {
                return int.Parse(word, CultureInfo.InvariantCulture);
            }
            if (type == typeof(float))
            {
                return Number(word);
            }
            if (type == typeof(bool))
            {
                return bool.Parse(word);
            }
            // Any other parameter type names an object, found even if inactive, and takes either
            // that object or its first component of the parameter's type.
            GameObject go = Find(word, true);
            if (type == typeof(GameObject))
            {
                return go;
            }
            return go.GetComponents<Component>().FirstOrDefault(type.IsInstanceOfType)
                ?? throw new CommandException(word + " has no " + type.Name);
        }

        /// <summary>
        /// Holds the on-screen joystick in a direction through its own pointer handlers; 0 0 lets
        /// it go.
        /// </summary>
        private static void Stick(float x, float y)
        {
            VirtualJoystick joystick = UnityEngine.Object.FindObjectOfType<VirtualJoystick>();
            if (joystick == null)
            {
                throw new CommandException("there is no joystick in this scene");
            }
            var pointer = new PointerEventData();
            // 0 0 releases rather than pressing at the centre, which (x + 1) / 2 would put at half
            // the size.
            if (x == 0 && y == 0)
            {
                joystick.OnPointerUp(pointer);
                return;
            }
            RectTransform rect = joystick.backgroundImage.rectTransform;
            // Maps -1..1 across the background's size from its position: for a 200 by 200 rect, x
            // 1 and y -1 give an offset of (200, 0). Values outside -1..1 are not clamped.
            pointer.position = (Vector2)rect.position + new Vector2((x + 1) / 2 * rect.sizeDelta.x, (y + 1) / 2 * rect.sizeDelta.y);
            joystick.OnPointerDown(pointer);
        }

        private void Show(string[] words)
        {
            GameObject go = Find(words[1], true);
            // With no member named, prints active state, position and any Text content.
            if (words.Length < 3)
            {
                Text text = go.GetComponent<Text>();
                output.WriteLine("{0}: {1}, at {2}{3}", go.name, go.activeInHierarchy ? "active" : "inactive",
                    (Vector2)go.transform.position, text != null ? ", text \"" + text.text + "\"" : string.Empty);
                return;
            }
            string[] target = words[2].Split('.');
            Component script = go.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == target[0]);
            if (script == null)
            {
                throw new CommandException(go.name + " has no " + target[0]);
            }
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            // Fields and properties of any visibility, static too, are reachable; a field wins
            // when both names exist.
            FieldInfo field = script.GetType().GetField(target[1], all);
            PropertyInfo property = script.GetType().GetProperty(target[1], all);
            if (field == null && property == null)
            {
                throw new CommandException(target[0] + " has no member " + target[1]);
            }
            object value = field != null ? field.GetValue(script) : property.GetValue(script);
            output.WriteLine("{0} {1}.{2} = {3}", go.name, target[0], target[1], Format(value));
        }

        private static string Format(object value)
        {
            // Strings are tested before IEnumerable, since a string is also a sequence of chars
            // and would print as a list.
            if (value is string s)
            {
                return "\"" + s + "\"";
            }
            if (value is UnityEngine.Object o)
            {
                // Unity's bool conversion is false for a destroyed object, so it prints "null"
                // like an unset one.
                return o ? o.name : "null";
            }
            if (value is IEnumerable list)
            {
                // Nested collections are formatted by the same rules, one level at a time.
                return "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]";
            }
            if (value is IFormattable number)
            {
                // Invariant culture keeps decimals written with a point.
                return number.ToString(null, CultureInfo.InvariantCulture);
            }
            return value == null ? "null" : value.ToString();
        }

        private sealed class CommandException : Exception
        {
            public CommandException(string message) : base(message)
            {
            }
        }

        /// <summary>
        /// What a command may change: the scene, the saved values, the objects and their texts.
        /// </summary>
        private sealed class State
        {
            private string scene;
            private int loads;
            private Dictionary<string, string> prefs;
            private Dictionary<GameObject, bool> shown;
            private Dictionary<Text, string> texts;

            /// <summary>
            /// activeSelf, not activeInHierarchy, is recorded, so hiding a parent reports only the
            /// parent and not each child.
            /// </summary>
            public static State Take()
            {
                GameObject[] objects = Host.Objects.ToArray();
                return new State
                {
                    scene = SceneManager.GetActiveScene().name,
                    loads = Host.SceneLoads,
                    prefs = Host.Prefs(),
                    shown = objects.ToDictionary(o => o, o => o.activeSelf),
                    texts = objects.SelectMany(o => o.GetComponents<Text>()).ToDictionary(t => t, t => t.text)
                };
            }

            public void Since(State before, TextWriter output)
            {
                var lines = new List<string>();
                // Tested on the load count, not the scene name, so reloading the same scene still
                // prints "scene A -> A".
                if (loads != before.loads)
                {
                    lines.Add(string.Format("scene {0} -> {1}", before.scene, scene));
                }
                // Keys from both snapshots, sorted ordinally; a key present on one side only
                // prints "(none)" for the other.
                foreach (string key in prefs.Keys.Union(before.prefs.Keys).OrderBy(k => k, StringComparer.Ordinal))
                {
                    prefs.TryGetValue(key, out string now);
                    before.prefs.TryGetValue(key, out string was);
                    if (now != was)
                    {
                        lines.Add(string.Format("pref {0}: {1} -> {2}", key, was ?? "(none)", now ?? "(none)"));
                    }
                }
                // After a load only scene and pref lines are printed; the object and text
                // comparisons are skipped.
                if (loads != before.loads)
                {
                    Print(lines, output);
                    return;
                }
                // Only objects present in both snapshots are compared; new and removed ones are
                // reported by the Roots lines.
                Limit(lines, shown.Where(p => before.shown.TryGetValue(p.Key, out bool was) && was != p.Value)
                    .Select(p => (p.Value ? "shown " : "hidden ") + p.Key.name));
                Limit(lines, texts.Where(p => before.texts.TryGetValue(p.Key, out string was) && was != p.Value)
                    .Select(p => string.Format("text {0}: \"{1}\" -> \"{2}\"", p.Key.name, before.texts[p.Key], p.Value)));
                Limit(lines, Roots(shown.Keys.Where(o => !before.shown.ContainsKey(o))).Select(g => "+" + g));
                // A destroyed object is false under Unity's bool conversion, which marks it as
                // removed.
                Limit(lines, Roots(before.shown.Keys.Where(o => !o)).Select(g => "-" + g));
                Print(lines, output);
            }

            private static IEnumerable<string> Roots(IEnumerable<GameObject> objects)
            {
                var set = new HashSet<GameObject>(objects);
                // Keeps only the topmost objects of the set and counts them by name, in order of
                // first appearance: three new coins print "+3 Coin", and a new zombie with its
                // canvas and bar prints "+1 Zombie".
                return set.Where(o => o.transform.parent == null || !set.Contains(o.transform.parent.gameObject))
                    .GroupBy(o => o.name).Select(g => g.Count() + " " + g.Key);
            }

            private static void Limit(List<string> lines, IEnumerable<string> more)
            {
                string[] all = more.ToArray();
                // Each group is capped on its own, so one long group cannot push the others out.
                lines.AddRange(all.Take(MaxLines));
                if (all.Length > MaxLines)
                {
                    lines.Add(string.Format("... and {0} more", all.Length - MaxLines));
                }
            }

            private static void Print(List<string> lines, TextWriter output)
            {
                foreach (string line in lines)
                {
                    output.WriteLine("  " + line);
                }
            }
        }
    }
}
