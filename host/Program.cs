/*
 * Runs the game from the console: Main reads options, routes Debug output through Print, loads
 * scene 0 and then turns each input line into a command until quit or end of input. Command acts
 * on the objects Engine holds, and each result is printed after the log lines the command
 * produced.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

/// <summary>
/// The start: loads scene 0, runs the frames and turns typed commands into input.
/// Options: --seed N fixes Random; --data DIR holds the save data and PlayerPrefs.
/// </summary>
public static class Program
{
    /// <summary>
    /// Print's pending line and how many times in a row it came; Flush writes and clears it.
    /// </summary>
    static string last;
    static int repeats;

    public static void Main(string[] args)
    {
        // Options are read in pairs, so an odd last word is ignored. Unknown names are skipped,
        // and a bad seed number makes int.Parse throw.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--seed") UnityEngine.Random.InitState(int.Parse(args[i + 1]));
            if (args[i] == "--data") Application.persistentDataPath = args[i + 1];
        }
        Debug.output = Print;
        Start();
        string line;
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            string result;
            try
            {
                result = Command(line);
            }
            catch (Exception e)
            {
                // A failing command is reported and turned into a "failed" line, and the loop goes
                // on.
                Engine.Report(e);
                result = "failed: " + line;
            }
            // Held log lines go out first, so they precede the command's result.
            Flush();
            Console.WriteLine(result);
        }
        Flush();
    }

    /// <summary>
    /// Registers the scenes and loads scene 0.
    /// </summary>
    public static void Start()
    {
        Engine.Reset();
        // Scenes add click handlers to this list as they build, so it is emptied before the scenes
        // are registered and loaded again.
        Build.clickAction.Clear();
        Scenes.Register();
        Engine.LoadNow(0);
    }

    /// <summary>
    /// Repeated log lines are shown once with their count, as the engine's console collapses them.
    /// </summary>
    static void Print(string line)
    {
        // For lines a, a, a, b, the first a is held and the next two raise the count. Then b
        // writes "a (x3)" and is held in turn until a different line or Flush.
        if (line == last)
        {
            repeats++;
            return;
        }
        Flush();
        last = line;
        repeats = 1;
    }

    static void Flush()
    {
        if (last != null) Console.WriteLine(repeats > 1 ? $"{last} (x{repeats})" : last);
        last = null;
    }

    public static string Command(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        string rest = string.Join(' ', words.Skip(1));
        switch (words[0])
        {
            case "wait":
                Engine.Run(Number(words[1]));
                return $"waited {words[1]} s";
            case "click":
                return Click(rest);
            case "move":
                // The first active object with a Player gets the move as an OnMove message.
                GameObject player = Engine.All.FirstOrDefault(go => go.activeInHierarchy && go.GetComponent<Player>() != null);
                if (player == null) return "no player";
                player.SendMessage("OnMove", new InputValue(new Vector2(Number(words[1]), Number(words[2]))));
                return $"moving {words[1]} {words[2]}";
            case "jump":
                Input.Press("Jump");
                Engine.Step();
                return "jumped";
            case "slide":
                // Every word but the last names the slider, so "slide Bgm Slider 0.3" sets the
                // slider named "Bgm Slider" to 0.3. The change event is then invoked by hand.
                Slider slider = Find(string.Join(' ', words.Skip(1).SkipLast(1)))?.GetComponent<Slider>();
                if (slider == null) return "no such slider";
                slider.value = Number(words[^1]);
                slider.onValueChanged.Invoke(slider.value);
                return $"{slider.name} = {slider.value}";
            case "show":
                return Show(rest);
            case "quit":
                Application.Quit();
                return "bye";
            default:
                return "commands: wait S, click NAME, move X Y, jump, slide NAME V, show NAME, quit";
        }
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>
    /// The active object so named, else an inactive one.
    /// </summary>
    static GameObject Find(string name) =>
        Engine.All.FirstOrDefault(go => go.name == name && go.activeInHierarchy) ?? Engine.All.FirstOrDefault(go => go.name == name);

    static string Click(string name)
    {
        // GameObject.Find sees only active objects, unlike the Find helper above, which falls back
        // to inactive ones.
        GameObject go = GameObject.Find(name);
        if (go == null) return $"no active object {name}";
        Button button = go.GetComponent<Button>();
        if (button != null)
        {
            if (!button.interactable) return $"{name} is not interactable";
            button.onClick.Invoke();
            return $"clicked {name}";
        }
        if (go.GetComponent<Collider2D>() == null) return $"{name} can't be clicked";
        // An object with a collider but no Button is clicked by moving the mouse to its position
        // and calling every registered click action with started set. The list is copied first so
        // a handler can change it.
        Mouse.current.position.value = go.transform.position;
        foreach (var action in Build.clickAction.ToArray()) action(new InputAction.CallbackContext { started = true });
        return $"clicked {name}";
    }

    public static string Show(string name)
    {
        if (name == "Screen") return $"Screen: fullScreen {Screen.fullScreen}";
        GameObject go = Find(name);
        if (go == null) return $"no object {name}";
        string text = $"{name}: {(go.activeInHierarchy ? "active" : "inactive")}";
        // Only components on the object itself are listed, disabled ones included.
        foreach (Component c in go.GetComponentsInChildren<Component>(true).Where(c => c.gameObject == go))
        {
            text += $"\n  {c.GetType().Name}:";
            // The first matching case wins, so Button and Slider show only interactable, and any
            // other MonoBehaviour lists its public instance fields.
            switch (c)
            {
                case Text t: text += $" text \"{t.text}\""; break;
                case TMPro.TextMeshPro t: text += $" text \"{t.text}\""; break;
                case Selectable s: text += $" interactable {s.interactable}"; break;
                case Image i: text += $" sprite {Value(i.sprite)}, alpha {i.color.a:0.##}"; break;
                case AudioSource a: text += $" volume {a.volume:0.##}, playing {a.isPlaying}"; break;
                case SpriteRenderer r: text += $" sprite {Value(r.sprite)}"; break;
                case Transform t: text += $" position {t.position}, scale {t.localScale}"; break;
                case MonoBehaviour:
                    foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    {
                        text += $" {f.Name}={Value(f.GetValue(c))}";
                    }
                    break;
            }
        }
        string[] children = go.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name).ToArray();
        return children.Length > 0 ? text + "\n  active children: " + string.Join(", ", children) : text;
    }

    /// <summary>
    /// A destroyed Unity object reads as "null" through its bool conversion. Floats keep at most
    /// two decimals, lists show their count, other classes show their type name and structs their
    /// ToString.
    /// </summary>
    static string Value(object value) => value switch
    {
        null => "null",
        UnityEngine.Object o => o ? o.name : "null",
        float f => f.ToString("0.##", CultureInfo.InvariantCulture),
        string s => $"\"{s}\"",
        IList list => $"[{list.Count}]",
        _ => value.GetType().IsClass ? value.GetType().Name : value.ToString(),
    };
}
