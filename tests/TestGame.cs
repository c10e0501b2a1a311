// Starts the game for a test as the program does: a fresh engine and save folder, the example's
// prefabs and scenes, then the scene the test needs, reached through the start buttons.
using System;
using System.IO;
using Example;
using StandIn;
using UnityEngine;

public static class TestGame
{
    /// <summary>A fresh engine over an empty save folder, at StartScene.</summary>
    public static void Start()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", dir);
        Game.Setup();
        Game.Start();
    }

    /// <summary>ChooseCommander reached from a fresh StartScene.</summary>
    public static void ChooseCommander()
    {
        Start();
        Game.ToChooseCommander();
    }

    /// <summary>A match with commander <paramref name="commanderId"/>, reached as a player does (the tutorial closed).</summary>
    public static void Match(int commanderId = 2)
    {
        ChooseCommander();
        CommanderSelection.instance.SetCommander(SaveData.instance.GetCommanderByID(commanderId));
        Game.ToGameScene();
    }

    public static void Run(float seconds) => Engine.Run(seconds, Game.FrameTime);
}
