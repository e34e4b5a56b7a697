using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on a fresh engine with the game's build list, as the player starts.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Reset();
        Engine.BuildScenes = new[] { "MainMenu", "Level" };
        MainMenuController.DirectLS = false;
        MainMenuController.isSecondLoad = false;
        UIController.BackFromGame = false;
    }

    /// <summary>Loads a build scene as the player does, its objects built by the example's host.</summary>
    protected static void Load(int scene)
    {
        SceneManager.sceneLoaded -= Scenes.Build;
        SceneManager.sceneLoaded += Scenes.Build;
        SceneManager.LoadScene(scene);
        Engine.Frame();
        Engine.Frame();
    }

    /// <summary>Level 1 of the level scene, started.</summary>
    protected static GameManager Level()
    {
        PlayerPrefs.SetInt("Level", 1);
        Load(1);
        return Find<GameManager>("GameManager");
    }

    protected static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    /// <summary>What the game logged while the action ran.</summary>
    protected static string Log(Action action)
    {
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }
}
