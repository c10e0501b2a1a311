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

    /// <summary>A unit of Prefabs/Army/<paramref name="name"/> at <paramref name="at"/>, on the player's side (as a camp makes it) or the enemy's (as a wave does).</summary>
    public static Unit Spawn(string name, Vector3 at, bool enemy)
    {
        Unit unit = UnityEngine.Object.Instantiate(Prefabs.Get<Unit>("Army/" + name), at, Quaternion.identity);
        if (enemy)
        {
            unit.SetFactionEnemy();
            UnitManager.instance.AddToEnemyList(unit);
        }
        else
        {
            UnitManager.instance.UnitInitialize(unit);
        }
        return unit;
    }
}
