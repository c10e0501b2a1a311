// Save and load (JOBS.md J25): SaveData/PlayerData.json under persistentDataPath, written by the game
// and read back by the next start over the same folder; a new save for a missing or broken file; the
// one-time migration of a demo save.
using System;
using System.IO;
using System.Linq;
using Example;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests the JSON save at persistentDataPath/SaveData/PlayerData.json. Writing the file and then
/// entering ChooseCommander loads it into SaveData and the gear, mastery, stage and achievement
/// managers, and starting a match writes it back. Relaunch stands for a new program start over the
/// same folder, so a file written or broken between runs is what the next run reads. A missing
/// file, unreadable JSON or an empty object each give a new save, and a file in SaveData_Demo is
/// carried into the main save once, with its stage progress reset.
/// </summary>
public class SaveTests
{
    /// <summary>
    /// folder defaults to the main save; the demo test passes SaveData_Demo.
    /// </summary>
    static string SavePath(string folder = "SaveData") => Path.Combine(Application.persistentDataPath, folder, "PlayerData.json");

    static void Write(string json, string folder = "SaveData")
    {
        // CreateDirectory does nothing when the folder already exists, so a write works before the
        // game has made it.
        Directory.CreateDirectory(Path.GetDirectoryName(SavePath(folder)));
        File.WriteAllText(SavePath(folder), json);
    }

    // The program started again over the same save folder, up to ChooseCommander.
    static void Relaunch()
    {
        Game.Setup();
        Game.Start();
        Game.ToChooseCommander();
    }

    /// <summary>
    /// One gear entry, referred to by commander 2's gearID_1 and by its own equippedByCommanderIDs.
    /// </summary>
    const string Gear = "{\"id\":250101001,\"gearType\":1,\"iconID\":3,\"masteryID_1\":1,\"masteryLevel_1\":2,\"masteryID_2\":2,\"masteryLevel_2\":1," +
                        "\"masteryID_3\":3,\"masteryLevel_3\":1,\"gearScore\":40,\"isFavorite\":true,\"equippedByCommanderIDs\":[2]}";

    /// <summary>
    /// Commander 2 holds the gear, commander 1 is listed as not new, and heatID_1 to heatID_3 name
    /// the heat commanders 1, 15 and 22.
    /// </summary>
    const string Progress = "{\"commanderInfos\":[{\"id\":2,\"isNew\":false,\"gearID_1\":250101001},{\"id\":1,\"isNew\":false}]," +
                            "\"masteryLevel\":2,\"masteryEXP\":30,\"achievements\":[{\"id\":1,\"currentProgress\":1,\"isCompleted\":true}]," +
                            "\"currentStageID\":103,\"maxCompleteStageID\":102,\"currentOGRE\":33,\"fragmentCount\":7," +
                            "\"heatID_1\":1,\"heatID_2\":15,\"heatID_3\":22,\"allGear\":[" + Gear + "]}";

    static void AssertProgressLoaded()
    {
        Commander c2 = SaveData.instance.GetCommanderByID(2);
        Assert.Equal(250101001, c2.currentGear_1.id);
        Assert.Null(c2.currentGear_2);
        Assert.True(SaveData.instance.GetCommanderByID(1).isUnlock);
        Assert.False(SaveData.instance.GetCommanderByID(1).isNew);
        Assert.True(AchievementManager.instance.GetAchievementByID(1).isCompleted);
        Gear gear = Assert.Single(GearManager.instance.allGear);
        // The gear from the file is one object, shared by GearManager.allGear and the commander
        // who equips it, as Assert.Same checks.
        Assert.Same(gear, c2.currentGear_1);
        Assert.Equal((1, 3, 2, 40, true), (gear.gearType, gear.iconID, gear.masteryLevel_1, gear.gearScore, gear.isFavorite));
        Assert.Equal((2, 30), (MasteryManager.instance.currentLevel, MasteryManager.instance.currentEXP));
        Assert.Equal(102, StageManager.instance.maxCompleteStageID);
        // currentStageID becomes the chosen stage, apart from maxCompleteStageID.
        Assert.Equal(103, StageManager.instance.currentChosenStage.id);
        Assert.Equal(33, StageManager.instance.currentOGRE);
        Assert.Equal(7, GearManager.instance.fragmentCount);
        Assert.Equal((1, 15, 22), (StageManager.instance.heatID_1, StageManager.instance.heatID_2, StageManager.instance.heatID_3));
        // Only the commanders named by the three heat IDs are marked isHeat, in the commanders'
        // list order.
        Assert.Equal(new[] { 1, 15, 22 }, SaveData.instance.commanders.Where(c => c.isHeat).Select(c => c.id));
        // The selection button for commander 1 shows its heat outline.
        Assert.True(CommanderSelection.instance.buttons.Find(b => b.commander.id == 1).outline_Heat.activeSelf);
    }

    [Fact]
    public void TheSaveIsReadIntoTheGameAndWhatTheGameWritesReadsBackTheSame()
    {
        TestGame.Start();
        // The file is written after the start scene is up, so it is read when ChooseCommander
        // loads.
        Write(Progress);
        Game.ToChooseCommander();
        AssertProgressLoaded();

        // Starting a match saves (CommanderSelection.GameStart); the next launch reads that file.
        File.Delete(SavePath());
        // With the file deleted first, its presence afterwards shows that starting the match wrote
        // it.
        Game.ToGameScene();
        Assert.True(File.Exists(SavePath()));
        Relaunch();
        AssertProgressLoaded();

        // A win with heat commander 1 gives its 2 fragments.
        CommanderSelection.instance.SetCommander(SaveData.instance.GetCommanderByID(1));
        Game.ToGameScene();
        // Dealing the enemy base its current HP wins the match; 7 saved fragments + 2 = 9.
        GameManager.Instance.enemyBase.TakeDamage(GameManager.Instance.enemyBase.currentHP);
        Engine.Step(Game.FrameTime);
        Assert.Equal(9, GearManager.instance.fragmentCount);
    }

    [Fact]
    public void AMissingOrBrokenSaveFileGivesANewSave()
    {
        // With no file, reaching ChooseCommander writes a new save: only commanders needing no
        // achievement (unlockNeedAchievementID 0) are unlocked, with no gear and no stage
        // completed.
        TestGame.ChooseCommander();
        Assert.True(File.Exists(SavePath()));
        int[] unlocked = SaveData.instance.commanders.Where(c => c.unlockNeedAchievementID == 0).Select(c => c.id).ToArray();
        Assert.Equal(unlocked, SaveData.instance.commanders.Where(c => c.isUnlock).Select(c => c.id));
        Assert.Empty(GearManager.instance.allGear);
        Assert.Equal(0, StageManager.instance.maxCompleteStageID);

        // Unreadable JSON and an empty object are each treated like a missing file.
        foreach (string broken in new[] { "{ not json", "{}" })
        {
            File.WriteAllText(SavePath(), broken);
            Relaunch();
            Assert.Equal(unlocked, SaveData.instance.commanders.Where(c => c.isUnlock).Select(c => c.id));
            Assert.True(SaveData.instance.GetCommanderByID(1).isNew);
            // The rewritten file lists 30 commanderInfos, read back through JsonUtility into
            // SaveData.PlayerData.
            Assert.Equal(30, JsonUtility.FromJson<SaveData.PlayerData>(File.ReadAllText(SavePath())).commanderInfos.Count);
        }
    }

    [Fact]
    public void AnOldDemoSaveIsMigratedOnceWithItsStagesReset()
    {
        TestGame.Start();
        // The demo save's stage fields are set to 304, so a reset to 0 and stage 101 shows the
        // migration, while OGRE, fragments, gear and unlocks carry over.
        Write(Progress.Replace("\"currentStageID\":103", "\"currentStageID\":304").Replace("\"maxCompleteStageID\":102", "\"maxCompleteStageID\":304"), "SaveData_Demo");
        Game.ToChooseCommander();

        Assert.True(File.Exists(SavePath()));
        Assert.Equal(0, StageManager.instance.maxCompleteStageID);
        Assert.Equal(101, StageManager.instance.currentChosenStage.id);
        Assert.Equal(33, StageManager.instance.currentOGRE);
        Assert.Equal(7, GearManager.instance.fragmentCount);
        Assert.Equal(250101001, SaveData.instance.GetCommanderByID(2).currentGear_1.id);
        Assert.True(SaveData.instance.GetCommanderByID(1).isUnlock);

        // A changed demo file on a later start is ignored: OGRE stays 33 because the migration
        // runs only once.
        Write(Progress.Replace("\"currentOGRE\":33", "\"currentOGRE\":99"), "SaveData_Demo");
        Relaunch();
        Assert.Equal(33, StageManager.instance.currentOGRE);
    }
}
