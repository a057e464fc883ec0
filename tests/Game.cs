using System;
using System.Linq;
using AssemblyCSharp;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's scenes on the engine stand-in's frame loop, with a fresh saved profile that
/// a test may change first, and plays the player's taps as the example's commands do.
/// </summary>
static class Game
{
    public static GameControllerScript Controller { get { return GameObject.Find("GameControllerScripts").GetComponent<GameControllerScript>(); } }
    public static RocketController Rocket { get { return GameObject.Find("Rocket").GetComponent<RocketController>(); } }
    public static Player Saved { get { return JsonUtility.FromJson<Player>(PlayerPrefs.GetString(Constances.UserPrefabs.Player)); } }

    public static RocketFuelTankController ActiveTank
    {
        get { return GameObject.Find("Rocket/" + Rocket.ActiveRocketFuelTank).GetComponent<RocketFuelTankController>(); }
    }

    /// <summary>The texts of the messages on screen.</summary>
    public static string[] Messages
    {
        get { return UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.transform.parent.name == "InfoBackground(Clone)").Select(t => t.text).ToArray(); }
    }

    /// <summary>MainScene with a new profile; with change, the profile is changed, saved and the scene loaded.</summary>
    public static GameControllerScript Start(string scene = "MainScene", Action<Player> change = null)
    {
        PlayerPrefs.SetString(Constances.UserPrefabs.Player, "");
        LocalizationText.SetLanguage("EN");
        Engine.SceneBuilder = Scenes.Build;
        var game = Load("MainScene");
        if (change == null && scene == "MainScene")
            return game;
        var player = game.GetPlayer();
        if (change != null)
            change(player);
        game.SavePlayer(player);
        return Load(scene);
    }

    public static GameControllerScript Load(string scene)
    {
        Engine.LoadScene(scene);
        Engine.Frame();
        return Controller;
    }

    public static void AllDone(Player player)
    {
        player.MoonMissions.ForEach(m => m.Status = MissionStatus.Done);
        player.MarsMissions.ForEach(m => m.Status = MissionStatus.Done);
    }

    public static string Text(GameObject root, string path)
    {
        return root.transform.Find(path).GetComponent<Text>().text;
    }

    /// <summary>Taps, launches and runs frames until the countdown ends.</summary>
    public static void Launch()
    {
        Controller.ReloadLevel();
        Engine.Run(1);
        Controller.Launch();
        for (var i = 0; i < 500 && !Controller.IsGameStarted; i++)
            Engine.Frame();
    }

    /// <summary>Lets the active tank burn down to fuelLeft and taps to drop it.</summary>
    public static void DropAt(float fuelLeft)
    {
        var tank = ActiveTank;
        for (var i = 0; i < 500 && tank.FuelCapacity > fuelLeft; i++)
            Engine.Frame();
        Controller.ReloadLevel();
    }

    /// <summary>Drops every tank at fuelLeft and runs frames until the run is settled.</summary>
    public static void Fly(float fuelLeft)
    {
        Launch();
        for (var i = 0; i < 20 && !Controller.IsFreeControl; i++)
            DropAt(fuelLeft);
        for (var i = 0; i < 5000 && !Controller.IsGameOver; i++)
            Engine.Frame();
    }
}
