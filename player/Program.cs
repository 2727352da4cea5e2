// The player: does the host's part for the game's scripts. It registers the build list and the
// assets, starts on "home", runs frames and reads typed commands, one a line, from standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using SimpleInputNamespace;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        if (args.Length > 0) Application.persistentDataPath = args[0];
        Start();
        string line;
        while ((line = Console.ReadLine()) != null && Command(line)) { }
        PlayerPrefs.Save();
    }

    /// <summary>Registers the scenes and assets and opens "home", the first scene.</summary>
    public static void Start()
    {
        Scenes.Register();
        Host.Start((int)SceneName.main_Home);
    }

    static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>Runs one typed command; false on quit.</summary>
    public static bool Command(string line)
    {
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return true;
        try
        {
            switch (w[0])
            {
                case "quit": return false;
                case "wait": Host.Run(Num(w[1])); break;
                case "call": Call(w[1], w.Length > 2 ? int.Parse(w[2]) : (int?)null); break;
                case "click": Click(w[1]); break;
                case "key": Input.PressKey(Enum.Parse<KeyCode>(w[1])); Host.Frame(); break;
                case "axis": Axis(w[1], Num(w[2])); break;
                case "button": SimpleInput.PressButton(w[1]); Host.Frame(); break;
                case "touch": Input.Touch(new Vector2(Num(w[1]), Num(w[2]))); Knob(0, new Vector2(1, 0)); break;
                case "untouch": Input.Untouch(); Knob(0, Vector2.zero); break;
                case "screen": Screen(); break;
                default: Console.WriteLine("unknown command: " + w[0]); break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is TargetParameterCountException)
        {
            Console.WriteLine("bad command: " + line);
        }
        return true;
    }

    /// <summary>What a UI button's OnClick does: the method on the active component of that type.</summary>
    static void Call(string target, int? arg)
    {
        int dot = target.LastIndexOf('.');
        string type = target.Substring(0, dot), method = target.Substring(dot + 1);
        var comp = Host.Objects().Where(o => o.activeInHierarchy).SelectMany(Host.Components)
            .FirstOrDefault(c => c.GetType().Name == type && (!(c is Behaviour b) || b.enabled));
        if (comp == null) { Console.WriteLine("no active " + type); return; }
        MethodInfo m = comp.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (m == null) { Console.WriteLine("no method " + target); return; }
        try { m.Invoke(comp, arg.HasValue ? new object[] { arg.Value } : null); }
        catch (TargetInvocationException e) { Console.WriteLine("Exception: " + e.InnerException); }
    }

    static void Click(string name)
    {
        var go = GameObject.Find(name);
        var button = go == null ? null : go.GetComponent<Button>();
        if (button == null) { Console.WriteLine("no button " + name); return; }
        if (button.enabled) button.onClick.Invoke();
    }

    static void Axis(string name, float value)
    {
        if (name == "axis1") { AxisInputUI.axis1 = value; Knob(0, new Vector2(value, 0)); return; }
        SimpleInput.SetAxis(name, value);
        if (name == "Horizontal2" || name == "Vertical2")
            Knob(1, new Vector2(SimpleInput.GetAxis("Horizontal2"), SimpleInput.GetAxis("Vertical2")));
    }

    /// <summary>Moves a joystick's knob from its base, as a finger on it would.</summary>
    static void Knob(int index, Vector2 offset)
    {
        var knob = Host.Objects().FirstOrDefault(o => o.name == "ObjjoystickChide" + index);
        if (knob != null) knob.transform.localPosition = offset;
    }

    /// <summary>The scene's name, then each active UI object with its text, or its fill where below 1.</summary>
    static void Screen()
    {
        Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
        foreach (var go in Host.Objects().Where(o => o.activeInHierarchy))
        {
            var text = go.GetComponent<Text>();
            var mesh = go.GetComponent<TextMesh>();
            var image = go.GetComponent<Image>();
            if (text != null) Console.WriteLine(go.name + ": " + text.text);
            else if (mesh != null) Console.WriteLine(go.name + ": " + mesh.text);
            else if (image != null && image.fillAmount < 1) Console.WriteLine(go.name + ": fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
        }
    }
}
