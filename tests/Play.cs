// Test helper: runs the player in-process on a save folder of its own, as a person would run it.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play : IDisposable
{
    public readonly string SaveDir = Path.Combine(Path.GetTempPath(), "stickman-" + Guid.NewGuid().ToString("N"));
    StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    public Play() { Start(); }

    /// <summary>A fresh start of the program on the same save folder (statics as after a relaunch).</summary>
    public void Start()
    {
        PlayerPrefs.Save();
        Host.Reset();
        SimpleInput.Reset();
        foreach (Type t in typeof(LoadingScene).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition))
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        }
        // the game's static initializers (a type initializer can't run twice)
        scrpit_setting.intcontrolLang = 2;
        SaveLoad.saveBuyVks = new System.Collections.Generic.List<save_inforVKX>();
        SaveLoad.saveBuyChars = new System.Collections.Generic.List<save_inforCharX>();
        Application.persistentDataPath = SaveDir;
        UnityEngine.Random.InitState(7);
        output = new StringWriter();
        Console.SetOut(output);
        Program.Start();
    }

    public void Do(params string[] commands) { foreach (var c in commands) Program.Command(c); }

    /// <summary>What the player printed since the last call.</summary>
    public string Output()
    {
        string s = output.ToString();
        output.GetStringBuilder().Clear();
        return s;
    }

    public static T Find<T>() where T : Component
    {
        return Host.Objects().SelectMany(Host.Components).OfType<T>().FirstOrDefault();
    }

    /// <summary>The enemies alive and started (their skin is set in Start).</summary>
    public static System.Collections.Generic.List<StickmanAI> Enemies()
    {
        return Host.Objects().Where(o => o.activeInHierarchy).Select(o => o.GetComponent<StickmanAI>())
            .Where(e => e != null && e.HP > 0 && e.anim_char.Skeleton.Skin != null).ToList();
    }

    public static GameObject Player { get { return GameObject.Find("Control_play"); } }

    public static string Text(string name) { return GameObject.Find(name).GetComponent<UnityEngine.UI.Text>().text; }

    public static bool Shown(string name) { return GameObject.Find(name) != null; }

    public void Dispose()
    {
        Console.SetOut(console);
        try { Directory.Delete(SaveDir, true); } catch (IOException) { }
    }
}
