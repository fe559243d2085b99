/*
 * Builds the object graph that the scripts run against, then turns text commands into calls, field
 * writes and a text dump of that graph. Build makes one object per script type and fills each
 * public GameObject or UI field with a new object named after the field. It then adds helper
 * components to fields found by name, creates the cells "00" to "99" and two chains of ten fields,
 * and finishes with Awake and one frame. Command and Show look things up in the same
 * Engine.Objects list by name or type, so Build must run first.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene that the engine would load, and the commands that stand for a user's clicks, typing
/// and key presses.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Each type gets its own object named after the type, and FindScript and the "set" command
    /// match components by these simple type names.
    /// </summary>
    static readonly Type[] scripts =
    {
        typeof(DataManager), typeof(NetworkManager), typeof(GameManager), typeof(PrintingManager), typeof(StartScreenValues),
        typeof(TestSocketIO), typeof(ResultValueStore), typeof(ScreenShotHandler), typeof(LCExampleScript),
    };

    /// <summary>
    /// A public field of one of these types gets a new active object holding a component of that
    /// type, so GameObject.Find can reach it by the field's name.
    /// </summary>
    static readonly Type[] uiTypes = { typeof(InputField), typeof(Text), typeof(TextMeshProUGUI), typeof(Image) };

    public static void Build()
    {
        // Clearing the engine first means a second Build starts from an empty scene instead of
        // adding a second copy of every object.
        Engine.Reset();
        foreach (Type script in scripts)
        {
            GameObject owner = new GameObject(script.Name);
            if (script == typeof(ResultValueStore))
                owner.AddComponent<TextMeshProUGUI>();
            // Engine.Frame sends OnPostRender only to components on active objects that hold a
            // Camera, so this is what lets ScreenShotHandler receive it.
            if (script == typeof(ScreenShotHandler))
                owner.AddComponent<Camera>();
            Component component = owner.AddComponent(script);
            // Only public instance fields are filled; private and static fields keep whatever the
            // script sets itself.
            foreach (FieldInfo field in script.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (field.FieldType == typeof(GameObject))
                {
                    GameObject panel = new GameObject(field.Name);
                    // Panels start inactive, so GameObject.Find cannot reach them and Show does
                    // not list them until a script activates them.
                    panel.SetActive(false);
                    field.SetValue(component, panel);
                }
                else if (uiTypes.Contains(field.FieldType))
                {
                    field.SetValue(component, new GameObject(field.Name).AddComponent(field.FieldType));
                }
            }
        }
        Find<LCExampleScript>().texture2D = new Texture2D(256, 256);

        foreach (string part in new[] { "Result", "Start", "End" })
        {
            // These names must match public UI fields created above, such as ResultDate for the
            // prefix "Result"; if one is missing, Find gives null and AddComponent throws.
            GameObject.Find(part + "Date").AddComponent<ReplaceUnwantedCharacters>().isDate = true;
            GameObject.Find(part + "Month").AddComponent<ReplaceUnwantedCharacters>().isMonth = true;
            GameObject.Find(part + "Year").AddComponent<ReplaceUnwantedCharacters>().isYear = true;
        }
        GameObject.Find("TicketToCancel").AddComponent<MakeItUpper>();
        GameObject.Find("ticketId").AddComponent<MakeItUpper>();

        for (int number = 0; number < 100; number++)
        {
            // The format "00" pads to two digits, so 7 becomes "07", the name that
            // GameManager.ValuesChanged and ChangeFPGroup look up.
            GameObject cell = new GameObject(number.ToString("00"));
            cell.AddComponent<InputField>();
            cell.AddComponent<Image>();
            // Forty zeroed slots per cell; ValuesChanged sums every slot of all 100 cells, so the
            // total starts at 0.
            cell.AddComponent<DataStorer>().value = new int[40];
            ReplaceUnwantedCharacters characters = cell.AddComponent<ReplaceUnwantedCharacters>();
            characters.isBetInput = true;
            for (int group = 0; group < 15; group++)
            {
                // Reads the private arrays fp0 to fp14 by reflection. FPNum ends as the last group
                // whose array holds the number: if 7 were in fp3 and fp9, FPNum would be 9, and a
                // number in no group keeps the default.
                int[] numbers = (int[])typeof(ReplaceUnwantedCharacters).GetField("fp" + group, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(characters);
                if (numbers.Contains(number))
                    characters.FPNum = group;
            }
        }

        foreach (string line in new[] { "Column", "Row" })
        {
            ReplaceUnwantedCharacters[] fields = new ReplaceUnwantedCharacters[10];
            for (int i = 0; i < 10; i++)
            {
                GameObject field = new GameObject(line + i);
                field.AddComponent<InputField>();
                fields[i] = field.AddComponent<ReplaceUnwantedCharacters>();
                fields[i].isAutoFillInputColumn = line == "Column";
                fields[i].isAutoFillInputRow = line == "Row";
            }
            for (int i = 0; i < 10; i++)
            {
                // The second loop runs only once all ten fields exist. The ends are clamped: for i
                // = 0, Max(-1, 0) = 0, and for i = 9, Min(10, 9) = 9, so the first field's up link
                // and the last field's down link point to themselves.
                fields[i].AutoFillUp = fields[Math.Max(i - 1, 0)].gameObject;
                fields[i].AutoFillDown = fields[Math.Min(i + 1, 9)].gameObject;
            }
        }
        // Awake reaches every component before the first frame runs Start and Update.
        Engine.Load();
        Engine.Frame();
    }

    /// <summary>
    /// Searches all objects, inactive ones included; First throws InvalidOperationException when no
    /// object holds a T.
    /// </summary>
    public static T Find<T>() => Engine.Objects.Select(o => o.GetComponent<T>()).First(c => c != null);

    static Component FindScript(string typeName) =>
        Engine.Objects.SelectMany(o => o.GetComponents()).First(c => c.GetType().Name == typeName);

    /// <summary>
    /// Carries out one command of the start (all but wait, which the frame loop keeps).
    /// </summary>
    public static void Command(string line)
    {
        line = line.TrimStart();
        string[] words = line.Split(' ');
        // rest is everything after the first word: "type Amount 5 0" gives "Amount 5 0". The split
        // is on single spaces, so doubled spaces make empty words.
        string rest = line.Length > words[0].Length ? line.Substring(words[0].Length + 1) : "";
        switch (words[0])
        {
            case "type":
                // The typed text keeps its inner spaces: "type Name a b" gives words[1] "Name" and
                // text "a b". A missing field name throws, and Program prints the message.
                string text = rest.Length > words[1].Length ? rest.Substring(words[1].Length + 1) : "";
                // The assignment fires onValueChanged only when the text differs, as the
                // InputField setter returns early on equal text.
                GameObject.Find(words[1]).GetComponent<InputField>().text = text;
                break;
            case "select":
                GameObject.Find(words[1]).GetComponent<InputField>().Select();
                break;
            case "key":
                // Input.GetKeyDown sees the key only during the next Frame, which clears Keys at
                // its end; an unknown key name makes Enum.Parse throw.
                Engine.Keys.Add(Enum.Parse<KeyCode>(words[1]));
                break;
            case "click":
                string[] target = words[1].Split('.');
                Component script = FindScript(target[0]);
                MethodInfo method = script.GetType().GetMethod(target[1]);
                object[] arguments = method.GetParameters()
                    .Select((p, i) => i + 2 < words.Length ? Convert.ChangeType(words[i + 2], p.ParameterType, CultureInfo.InvariantCulture) : p.DefaultValue)
                    .ToArray();
                method.Invoke(script, arguments);
                break;
            case "set":
                // "DataStorer.value[3]" splits into DataStorer, value, 3 and an empty last part.
                // Every component of that type is written, so all 100 cells get the change.
                string[] member = words[1].Split('.', '[', ']');
                foreach (Component each in Engine.Objects.SelectMany(o => o.GetComponents()).Where(c => c.GetType().Name == member[0]))
                {
                    FieldInfo field = each.GetType().GetField(member[1]);
                    if (field.FieldType.IsArray)
                    {
                        Array array = (Array)field.GetValue(each);
                        array.SetValue(Convert.ChangeType(words[2], field.FieldType.GetElementType(), CultureInfo.InvariantCulture), int.Parse(member[2]));
                    }
                    else
                    {
                        field.SetValue(each, Convert.ChangeType(words[2], field.FieldType, CultureInfo.InvariantCulture));
                    }
                }
                break;
            case "show":
                Console.WriteLine(Show());
                break;
            case "quit":
                // This only sets Engine.QuitRequested; Program's frame loop stops before its next
                // frame.
                Application.Quit();
                break;
            default:
                Console.WriteLine("Unknown command: " + line);
                break;
        }
    }

    /// <summary>
    /// The active panels, every non-empty text and the highlighted cells.
    /// </summary>
    public static string Show()
    {
        // Lists active objects with no components, such as the panels Build creates.
        string panels = string.Join(" ", Engine.Objects.Where(o => o.activeSelf && !o.GetComponents().Any()).Select(o => o.name));
        // Adds one "name: text" line per component with non-empty text, in object order;
        // components of other types map to "" and drop out.
        string texts = string.Concat(Engine.Objects.SelectMany(o => o.GetComponents()).Select(c => c switch
        {
            InputField field => field.text,
            Text label => label.text,
            TextMeshProUGUI label => label.text,
            _ => "",
        } is string text && text != "" ? c.name + ": " + text + "\n" : ""));
        // Compares all four colour floats, so after ChangeFPGroup(7) the cell "07" is listed until
        // FPWHiteColor resets it.
        string cells = string.Join(" ", Engine.Objects.Where(o => o.GetComponent<Image>() is Image image && !image.color.Equals(Color.white)).Select(o => o.name));
        return "panels: " + panels + "\n" + texts + "highlighted: " + cells;
    }
}
