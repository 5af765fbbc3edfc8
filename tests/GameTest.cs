using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using Example;
using Together;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: a fresh engine, fresh game statics and an empty data folder, with the
/// example's scenes and prefabs registered, as the example starts. Fails a test whose scripts
/// threw.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string DataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Engine.Reset();
        Engine.PrintLog = false;
        ResetStatics();
        GameInterface.rand = new System.Random(7);
        Engine.DataPath = DataDir;
        TGSDK.ServedScenes = Program.AdScenes.ToList();
        Scenes.Register();
    }

    /// <summary>Every static of the game back to its first value, as in a new process.</summary>
    static void ResetStatics()
    {
        foreach (Type t in typeof(Global).Assembly.GetTypes())
        {
            if (t.Name.Contains('<') || t.IsGenericTypeDefinition)
            {
                continue;
            }
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!f.IsLiteral && !f.IsInitOnly)
                {
                    f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                }
            }
            if (t.TypeInitializer != null)
            {
                // Reflection's Invoke does not run a type initializer again; a call in IL does.
                DynamicMethod rerun = new DynamicMethod("Rerun" + t.Name, null, Type.EmptyTypes, t.Module, true);
                ILGenerator il = rerun.GetILGenerator();
                il.Emit(OpCodes.Call, t.TypeInitializer);
                il.Emit(OpCodes.Ret);
                ((Action)rerun.CreateDelegate(typeof(Action)))();
            }
        }
    }

    /// <summary>Loads LoadMap as the example does and runs a second of frames (the login).</summary>
    protected void Launch()
    {
        Engine.LoadScene("LoadMap");
        Engine.Run(1);
    }

    protected static void Run(float seconds)
    {
        Engine.Run(seconds);
    }

    protected static GameObject Find(string path)
    {
        GameObject go = GameObject.Find(path);
        Assert.True(go != null, "no object " + path);
        return go;
    }

    /// <summary>The example's `click PATH`.</summary>
    protected static void Click(string path)
    {
        Engine.Click(Find(path));
    }

    /// <summary>The example's `call PATH METHOD` (a UI button).</summary>
    protected static void Call(string path, string method)
    {
        Assert.Equal("ok", Program.Run(new[] { "call", path, method }));
    }

    /// <summary>The example's `key NAME`.</summary>
    protected static void Key(KeyCode key)
    {
        Engine.PressKey(key);
        Engine.Step(0.02f);
    }

    /// <summary>The text of the dialog on screen, or null.</summary>
    protected static string DialogText()
    {
        GameObject dialog = GameObject.Find("Main Camera/Dialog(Clone)");
        if (dialog == null)
        {
            return null;
        }
        string text = "";
        for (int i = 0; i < dialog.transform.childCount; i++)
        {
            TextMesh line = dialog.transform.GetChild(i).GetComponent<TextMesh>();
            text += line == null ? "" : line.text;
        }
        return text;
    }

    public void Dispose()
    {
        Exception[] thrown = Engine.Exceptions.ToArray();
        Engine.Reset();
        try
        {
            Directory.Delete(DataDir, true);
        }
        catch (IOException)
        {
        }
        Assert.True(thrown.Length == 0, "scripts threw: " + string.Join("\n", thrown.Select(e => e.ToString())));
    }
}
