// The example host: it does Unity's part. It builds the scenes, starts scene 0, runs frames and takes
// typed commands, one a line (see "help"). The data folder is the first argument, else GAME_DATA, else ./data.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Maps each typed command to an action on the running scene and answers with a short status; an
/// unknown command word answers with Help.
/// </summary>
public static class Program
{
    const string Help = "commands: load N | frames N | seconds S | call OBJECT METHOD [ARG] | click BUTTON | press OBJECT | release OBJECT"
        + " | tap | toggle OBJECT on|off | screen | prefs | quit";

    public static void Main(string[] args)
    {
        // Both the current thread and threads created later use the invariant culture, so
        // int.Parse, float.Parse and printed numbers use a dot on any machine: "seconds 1.5" reads
        // as 1.5.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Reset(args.Length > 0 ? args[0] : Application.dataPath);
        Scenes.Register();
        // Scenes must be registered before Load can start scene 0; one Step follows the load, as
        // it does in the load command.
        Engine.Load(0);
        Engine.Step();
        Console.WriteLine("scene 0 started; " + Help);
        string line;
        // The loop ends when Engine reports a quit request or when input runs out, since ReadLine
        // returns null at end of input.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // Only the text before the first "#" is kept: "frames 10 # wait" runs as "frames 10",
            // and a line that starts with "#" becomes empty and is skipped.
            line = line.Split('#')[0].Trim(); // a "#" starts a comment
            if (line.Length == 0) continue;
            // A failing command is reported and the loop goes on. The inner exception is preferred
            // because MethodInfo.Invoke, used by Call and by scene buttons, wraps a handler's
            // exception in a TargetInvocationException.
            try { Console.WriteLine(Run(line)); }
            catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
        }
    }

    /// <summary>Runs one command and answers what it did.</summary>
    public static string Run(string line)
    {
        // Empty entries are dropped so repeated spaces do not make empty words; words[0] always
        // exists because Main skips empty lines.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // With no second word, what is "", so "load" or "frames" alone fails in int.Parse and the
        // error is printed by Main.
        string what = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "load": Engine.Load(int.Parse(what)); Engine.Step(); return "scene " + Engine.CurrentScene;
            case "frames": return Frames(int.Parse(what));
            // Seconds become a whole number of frames by dividing by Engine.FrameTime and
            // rounding; with a frame time of 0.02, "seconds 1" runs 50 frames.
            case "seconds": return Frames((int)Math.Round(float.Parse(what) / Engine.FrameTime));
            // words[2] is required; every word after the method name is joined with single spaces
            // into one argument, so "call A B x y" passes "x y".
            case "call": return Call(Find(what), words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null);
            case "click":
                Button button = Find(what).GetComponent<Button>();
                // A disabled button runs neither its handler nor a frame.
                if (!button.enabled) return what + " is disabled";
                button.onClick.Invoke();
                // After the handler one frame runs, so the command answers "ok" or the scene that
                // the click loaded.
                return Frames(1);
            // The first component implementing the handler interface gets a fresh
            // PointerEventData; an object without one fails with a null reference that Main
            // reports.
            case "press": Find(what).GetComponent<IPointerDownHandler>().OnPointerDown(new PointerEventData()); return Frames(1);
            case "release": Find(what).GetComponent<IPointerUpHandler>().OnPointerUp(new PointerEventData()); return Frames(1);
            case "tap": Engine.Tap(); return Frames(1);
            // Any word other than "on" turns the toggle off; no frame runs.
            case "toggle": Find(what).GetComponent<Toggle>().isOn = words[2] == "on"; return what + " " + words[2];
            case "screen": return Screen();
            case "prefs": return string.Join("\n", PlayerPrefs.Dump());
            case "quit": Application.Quit(); return "bye";
            default: return Help;
        }
    }

    /// <summary>
    /// Steps up to count frames and stops early on a quit request; zero or a negative count runs
    /// none and answers "ok". Only the scene before and after is compared, so a scene that changes
    /// and changes back answers "ok".
    /// </summary>
    static string Frames(int count)
    {
        int scene = Engine.CurrentScene;
        for (int i = 0; i < count && !Engine.QuitRequested; i++) Engine.Step();
        return scene == Engine.CurrentScene ? "ok" : "scene " + Engine.CurrentScene;
    }

    /// <summary>
    /// Turns a null from GameObject.Find into an error that names the object.
    /// </summary>
    static GameObject Find(string name)
    {
        return GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);
    }

    /// <summary>
    /// The components are searched in order, and the first public method with the given name and
    /// with no parameter, or one parameter when an argument is given, is invoked; the rest are not
    /// tried.
    /// </summary>
    static string Call(GameObject target, string method, string arg)
    {
        foreach (MonoBehaviour part in target.GetComponents<MonoBehaviour>())
        {
            MethodInfo handler = part.GetType().GetMethods().FirstOrDefault(m => m.Name == method && m.GetParameters().Length == (arg == null ? 0 : 1));
            if (handler == null) continue;
            // The argument text is converted to the parameter's type, so for an int parameter "10"
            // becomes 10 and a string parameter gets the text unchanged.
            object[] args = arg == null ? null : new[] { Convert.ChangeType(arg, handler.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
            handler.Invoke(part, args);
            return Frames(1);
        }
        // Reached only when no component of the object has a matching method.
        throw new ArgumentException("no handler " + method + " on " + target.name);
    }

    /// <summary>The enabled canvases and the texts of the active objects.</summary>
    public static string Screen()
    {
        var lines = GameObject.FindObjectsOfType<Canvas>().Where(c => c.enabled).Select(c => "[" + c.name + "]").ToList();
        // Each loading bar shows its fill as a rounded percentage: a FillAmount of 0.456 prints
        // "46 %".
        lines.AddRange(GameObject.FindObjectsOfType<UILoadingBar>().Select(b => b.name + ": " + Math.Round(b.FillAmount * 100) + " %"));
        // Carriage returns are removed before newlines become " / ", so "a\r\nb" prints as "a / b"
        // with a single separator.
        lines.AddRange(GameObject.FindObjectsOfType<Text>().Where(t => t.enabled && t.text.Length > 0).Select(t => t.name + ": " + t.text.Replace("\r", "").Replace("\n", " / ")));
        return "scene " + Engine.CurrentScene + "\n" + string.Join("\n", lines);
    }
}
