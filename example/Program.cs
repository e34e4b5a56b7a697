// The start: the Unity player's loop. Loads scene 0 and runs frames, reading one command a line:
//   wait SECONDS                     run frames for that long
//   press Component.Method [int]     what a button wired to that handler does, on the active object
//                                    that has that component
//   key KEYCODE                      one key press, in the next frame
//   prefs KEY                        print that saved int
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        Engine.BuildScenes = new[] { "MainMenu", "Level" };
        SceneManager.sceneLoaded += Scenes.Build;
        SceneManager.LoadScene(0);
        Engine.Frame();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            switch (words[0])
            {
                case "wait": Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
                case "press": Press(words[1], words.Skip(2).Select(int.Parse).Cast<object>().ToArray()); break;
                case "key": Engine.PressKey(Enum.Parse<KeyCode>(words[1])); Engine.Frame(); break;
                case "prefs": Console.WriteLine(words[1] + " = " + PlayerPrefs.GetInt(words[1])); break;
                default: Console.WriteLine("unknown command: " + words[0]); break;
            }
        }
    }

    static void Press(string handler, object[] args)
    {
        string[] parts = handler.Split('.');
        Type type = typeof(GameManager).Assembly.GetType(parts[0]);
        var target = type == null ? null : UnityEngine.Object.FindObjectsOfType(type).FirstOrDefault();
        if (target == null)
        {
            Console.WriteLine("no active " + parts[0]);
            return;
        }
        var method = type.GetMethod(parts[1], args.Select(a => a.GetType()).ToArray());
        HostInput.Click(() => method.Invoke(target, args));
    }
}

/// <summary>
/// The part of Unity's event system that delivers a button's click: inside a frame's Update, after that
/// frame's FixedUpdate and before its end-of-frame scene load.
/// </summary>
public class HostInput : MonoBehaviour
{
    static HostInput instance;
    static Action pending;

    public static void Click(Action handler)
    {
        if (!instance)
        {
            instance = new GameObject("EventSystem").AddComponent<HostInput>();
            DontDestroyOnLoad(instance.gameObject);
        }
        pending = handler;
        Engine.Frame();
    }

    void Update()
    {
        Action click = pending;
        pending = null;
        click?.Invoke();
    }
}
