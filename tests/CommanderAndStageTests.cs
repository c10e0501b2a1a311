// Jobs J3 (choose a commander), J4 (choose a stage) and J9 (codex), played through ChooseCommander's
// buttons; a saved game (written before ChooseCommander loads) stands for the progress a player has.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Example;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CommanderAndStageTests
{
    /// <summary>
    /// Finds a button by its path under MainCanvas, so a name may hold further "/" steps below the
    /// canvas.
    /// </summary>
    static Button Ui(string name) => GameObject.Find("MainCanvas/" + name).GetComponent<Button>();
    /// <summary>
    /// The stage screen keeps its difficulty and chapter controls as ButtonTipManager fields, so a
    /// click goes to the Button on the same object.
    /// </summary>
    static Button Tip(ButtonTipManager tip) => tip.GetComponent<Button>();
    /// <summary>
    /// Picks the selection's button by its commander's id, not by position. First throws if no
    /// button has that id, so a wrong id fails the test here.
    /// </summary>
    static CommanderButton CommanderButton(int id) => CommanderSelection.instance.buttons.First(b => b.commander.id == id);

    [Fact]
    public void RaceTabAndCommanderButtonChooseTheCommanderTheMatchStartsWith()
    {
        TestGame.ChooseCommander();
        CommanderSelection selection = CommanderSelection.instance;
        // The first pick is commander 2 (see the codex test), which is outside race 3. Opening the
        // third tab therefore shows group 3, hides group 1 and moves the pick to 21.
        Game.Click(Ui("RaceButton_3"));
        Assert.True(selection.commanderGroup_3.activeSelf);
        Assert.False(selection.commanderGroup_1.activeSelf);
        Assert.Equal(21, selection.currentChosenCommander.id);

        Game.Click(CommanderButton(22).GetComponent<Button>());   // locked: shown, but no start
        CommanderInfo info = selection.commanderInfo;
        Assert.Equal(LanguageDynamic.CombineText("CommanderName_22"), info.nameText.text);
        // The first info card shows the commander's specialBuilding_2, not specialBuilding_1.
        Assert.Equal(CommanderButton(22).commander.specialBuilding_2, info.card_1.building);
        Assert.True(info.commanderLockUI.activeSelf);
        Assert.False(selection.startButton.activeSelf);

        // 21 is unlocked, so clicking it brings back the start button. The info panel shows the
        // cooldown with an "s" after it, and skillMaxCount as the charge storage.
        Game.Click(CommanderButton(21).GetComponent<Button>());
        Commander c21 = selection.currentChosenCommander;
        Assert.Equal(LanguageDynamic.CombineText(c21.skillNameKey), info.SkillNameText.text);
        Assert.Equal(c21.skillCoolDown + "s", info.skillCDText.text);
        Assert.Equal(c21.skillMaxCount.ToString(), info.skillStorageText.text);
        Assert.True(selection.startButton.activeSelf);

        // The pick outlives the scene change: it is stored under the "CommanderID" PlayerPrefs
        // key, and CommanderManager holds the same commander in the match.
        Game.ToGameScene();
        Assert.Equal(21, PlayerPrefs.GetInt("CommanderID"));
        Assert.Equal(21, CommanderManager.instance.currentCommander.id);
    }

    [Fact]
    public void ACommanderIsLockedUntilTheAchievementItNeedsIsComplete()
    {
        TestGame.ChooseCommander();
        // On a save with no achievements, 12 is locked both in its data and on its button.
        Assert.False(CommanderButton(12).commander.isUnlock);
        Assert.True(CommanderButton(12).lockUI.activeSelf);

        // The achievement id is read from the commander's own data, so the test keeps working if
        // that requirement changes.
        int achievement = CommanderButton(12).commander.unlockNeedAchievementID;
        // Loading ChooseCommander again over a save where that achievement is complete makes both
        // isUnlock and lockUI follow the save.
        SavedGame.ChooseCommander(d => d.achievements.Add(new SaveData.AchievementInfo { id = achievement, isCompleted = true }));
        Assert.True(CommanderButton(12).commander.isUnlock);
        Assert.False(CommanderButton(12).lockUI.activeSelf);
        Game.Click(Ui("RaceButton_2"));
        Game.Click(CommanderButton(12).GetComponent<Button>());
        Assert.True(CommanderSelection.instance.startButton.activeSelf);
    }

    [Fact]
    public void ARaceTabKeepsThePickWithinItsRaceAndMovesToTheDefaultOtherwise()
    {
        TestGame.ChooseCommander();
        // Commander 5 belongs to race 1, so opening race 1 keeps it. Opening race 2 replaces it
        // with 11, the pick for that race.
        Game.Click(CommanderButton(5).GetComponent<Button>());
        Game.Click(Ui("RaceButton_1"));
        Assert.Equal(5, CommanderSelection.instance.currentChosenCommander.id);
        Game.Click(Ui("RaceButton_2"));
        Assert.Equal(11, CommanderSelection.instance.currentChosenCommander.id);
    }

    [Fact]
    public void StageButtonsPickTheStageWhoseWhimsHpMapAndEnemiesTheMatchGets()
    {
        // With brutal stage 10012 cleared, the difficulty 3 and chapter 3 tips are open, and
        // together they select stage 303.
        SavedGame.ChooseCommander(d => d.maxCompleteStageID = 10012);
        StageManager stages = StageManager.instance;
        Game.Click(Tip(stages.buttontipManager_DifficultyBtn_3));
        Game.Click(Tip(stages.buttontipManager_chapterBtn_3));
        Assert.Equal(303, stages.currentChosenStage.id);

        Game.Click(Ui("DifficultyButton_4"));                  // the first brutal level not yet cleared
        // The brutal button lands on 10013, the stage after the cleared 10012, and shows the
        // brutal controls.
        Assert.Equal(10013, stages.currentChosenStage.id);
        Assert.True(stages.brutalUIGroup.activeSelf);
        // A step of minus ten goes from 10013 to 10003. That stage's HP text is
        // "ChooseStage_EnemyHP" combined with 9, and its whims include whim 3.
        Game.Click(stages.Button_minus_10);
        Assert.Equal(10003, stages.currentChosenStage.id);
        Assert.Equal(LanguageDynamic.CombineText("ChooseStage_EnemyHP", 9), stages.currentHPText.text);
        Assert.Contains(LanguageDynamic.CombineText("WhimName_3"), stages.currentWhimText.text);

        // In the match, the chosen stage's mapID (3) decides which enemy base GameManager uses.
        // The base and first tower take their max HP from the stage's own fields.
        Game.ToGameScene();
        Stage stage = StageManager.instance.currentChosenStage;
        Assert.Equal(10003, stage.id);
        Assert.Equal(3, stage.mapID);
        Assert.Same(GameObject.FindObjectOfType<GameMapManager>().enemyBase_3, GameManager.Instance.enemyBase);
        Assert.Equal(stage.enemyBase_HP, GameManager.Instance.enemyBase.maxHP);
        Assert.Equal(stage.enemyTower_1_HP, GameManager.Instance.enemyTower[0].maxHP);
        Assert.Equal(99999, StageManager.instance.GetRandomEnemyGroupID());   // whim 3 sends its own group

        // Set again, to another map and back: each map keeps its towers, and the unit list holds
        // this map's base and towers once and none of the other map's.
        GameMapManager map = GameObject.FindObjectOfType<GameMapManager>();
        map.SetGameMap(1);
        map.SetGameMap(3);
        List<Unit> units = UnitManager.instance.allUnitListIncludingBuildings;
        // Equal on two lists compares them element by element, so the towers must match map 3's
        // list in order.
        Assert.Equal(map.enemyTowerList_3, GameManager.Instance.enemyTower);
        Assert.Equal(4, map.enemyTowerList_3.Count);
        // A list equals its Distinct() only if no unit appears twice. This would fail if the
        // second SetGameMap(3) added the base or towers again.
        Assert.Equal(units.Distinct(), units);
        Assert.DoesNotContain(map.enemyBase_1, units);
        // Append puts map 3's base after its four towers, and each of these five units must be in
        // the unit list.
        Assert.All(map.enemyTowerList_3.Append(map.enemyBase_3), u => Assert.Contains(u, units));
    }

    [Fact]
    public void LockedDifficultiesAndChaptersCannotBeChosen()
    {
        TestGame.ChooseCommander();
        StageManager stages = StageManager.instance;
        // On a save with nothing cleared, neither the difficulty 2 tip nor the brutal button moves
        // the pick off stage 101.
        Game.Click(Tip(stages.buttontipManager_DifficultyBtn_2));
        Game.Click(Ui("DifficultyButton_4"));
        Assert.False(Tip(stages.buttontipManager_chapterBtn_2).interactable);
        Assert.Equal(101, stages.currentChosenStage.id);
        Assert.True(stages.chapterLockMast_2.activeSelf);

        // The save now has 201 cleared and 201 as the current stage.
        SavedGame.ChooseCommander(d => { d.maxCompleteStageID = 201; d.currentStageID = 201; });
        // Read again after the reload, so the checks use the instance the new load set.
        stages = StageManager.instance;
        Assert.Equal(202, stages.currentChosenStage.id);          // back on the stage after the cleared one
        Assert.False(Tip(stages.buttontipManager_chapterBtn_4).interactable);   // 204 locked
    }

    [Fact]
    public void BrutalStepButtonsShowOnlyWithinTheClearedRange()
    {
        SavedGame.ChooseCommander(d => { d.maxCompleteStageID = 10012; d.currentStageID = 10012; });
        StageManager stages = StageManager.instance;
        // With 10012 cleared and current, the pick starts at 10013, the peak. No stage above it is
        // open, so both plus buttons are hidden and the peak text shows.
        Assert.Equal(10013, stages.currentChosenStage.id);
        Assert.False(stages.Button_plus_1.gameObject.activeSelf);
        Assert.False(stages.Button_plus_10.gameObject.activeSelf);
        Assert.True(stages.brutalPeakText.activeSelf);
        // Minus one and then minus ten go 10013 → 10012 → 10002. Another step of ten would leave
        // the cleared range, so minus 10 hides and plus 10 shows.
        Game.Click(stages.Button_minus_1);
        Game.Click(stages.Button_minus_10);
        Assert.Equal(10002, stages.currentChosenStage.id);
        Assert.False(stages.Button_minus_10.gameObject.activeSelf);
        Assert.True(stages.Button_plus_10.gameObject.activeSelf);
        // Plus ten and then plus one go 10002 → 10012 → 10013, back at the peak.
        Game.Click(stages.Button_plus_10);
        Game.Click(stages.Button_plus_1);
        Assert.Equal(10013, stages.currentChosenStage.id);
    }

    /// <summary>
    /// The tip comes in as a delegate, so one helper serves Card, UnitCard and RelicCard, which
    /// each have their own cardTipsUI field.
    /// </summary>
    static void Hover(Component card, Func<GameObject> tip)
    {
        TutorialTipsCameraTests.Enter(card);
        Assert.True(tip().activeSelf);
        TutorialTipsCameraTests.Exit(card);
        Assert.False(tip().activeSelf);
    }

    // The codex's cards fill themselves from their building, unit or relic, and hovering shows their tips.
    static void AssertCodexCards(GameObject codex)
    {
        // One frame runs first, so the cards have filled their texts from their data before those
        // texts are read.
        Engine.Step(Game.FrameTime);
        Card[] buildings = codex.GetComponentsInChildren<Card>();
        UnitCard[] units = codex.GetComponentsInChildren<UnitCard>();
        RelicCard[] relics = codex.GetComponentsInChildren<RelicCard>();
        Assert.Contains(buildings, c => c.building == Prefabs.Get<Building>("House"));
        // Commander 22 is locked on a fresh save, yet its station is listed: the codex shows
        // buildings whatever is locked.
        Assert.Contains(buildings, c => c.building == Prefabs.Get<Building>("Commander_22_Station"));
        Assert.All(buildings, c => Assert.True(c.isDisplayCard));
        // These are exact counts of unit and relic cards, so adding or removing such data changes
        // them.
        Assert.Equal(83, units.Length);
        Assert.Equal(183, relics.Length);

        Card house = buildings.First(c => c.building.nameKey == "BuildingName_1");
        Assert.Equal(LanguageDynamic.CombineText("BuildingName_1"), house.cardNameText.text);
        UnitCard golem = units.First(c => c.unit.name == "Elf_Golem");
        Assert.Equal(LanguageDynamic.CombineText(golem.unit.nameKey), golem.cardName.text);
        // Only the end of the HP text and a part of the ATK text are checked, which leaves room
        // for labels around the numbers.
        Assert.EndsWith(golem.unit.maxHP.ToString(), golem.HP.text);
        Assert.Contains(golem.unit.basicAtk.ToString(), golem.ATK.text);
        RelicCard relic159 = relics.First(c => c.relic.id == 159);
        Assert.StartsWith(LanguageDynamic.CombineText("RelicDesc_159"), relic159.descText.text);
        Assert.EndsWith("×2", relic159.descText.text);

        // Hovering a chosen card and one at the end of each list checks the tips for cards in
        // different places.
        foreach (Card card in new[] { house, buildings[^1] }) Hover(card, () => card.cardTipsUI);
        foreach (UnitCard card in new[] { golem, units[0] }) Hover(card, () => card.cardTipsUI);
        foreach (RelicCard card in new[] { relic159, relics[0] }) Hover(card, () => card.cardTipsUI);
    }

    [Fact]
    public void CodexOpensFromCommanderSelectAndFromTheMatchMenuWhereItPausesAndEscCloses()
    {
        TestGame.ChooseCommander();
        CommanderSelection selection = CommanderSelection.instance;
        Assert.False(selection.codexUI.activeSelf);
        Game.Click(Ui("CodexButton"));
        Assert.True(selection.codexUI.activeSelf);
        AssertCodexCards(selection.codexUI);
        // Clicking a commander in the codex fills the shared info panel with that commander's
        // name.
        Game.Click(selection.codexUI.transform.Find("Commander_15").GetComponent<Button>());
        Assert.Equal(LanguageDynamic.CombineText("CommanderName_15"), selection.commanderInfo.nameText.text);
        Assert.Equal(2, selection.currentChosenCommander.id);       // viewing selects nothing
        Game.Click(selection.codexUI.transform.Find("CloseButton").GetComponent<Button>());
        Assert.False(selection.codexUI.activeSelf);

        Game.ToGameScene();
        GameManager game = GameManager.Instance;
        // The match menu's codex button hides the menu and shows the codex. It also sets
        // Time.timeScale to 0, which pauses the match while the codex is open.
        Game.Click(Ui("MenuButton"));
        Game.Click(game.menuUI.transform.Find("CodexButton").GetComponent<Button>());
        Assert.True(game.codexUI.activeSelf);
        Assert.False(game.menuUI.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        AssertCodexCards(game.codexUI);
        Engine.PressKey(KeyCode.Escape);
        // The Escape key is handled during the frame step, so the codex is only closed after this
        // step.
        Engine.Step(Game.FrameTime);
        Assert.False(game.codexUI.activeSelf);
    }
}

/// <summary>ChooseCommander reached from a fresh start over a save that <c>setup</c> fills (the progress a player has).</summary>
internal static class SavedGame
{
    /// <summary>
    /// The order matters: TestGame.Start runs, then the save is written, then ChooseCommander loads
    /// and reads it.
    /// </summary>
    public static void ChooseCommander(Action<SaveData.PlayerData> setup)
    {
        TestGame.Start();
        // commanderInfos and achievements start as empty lists, so setup can Add to them directly.
        SaveData.PlayerData data = new SaveData.PlayerData
        {
            commanderInfos = new List<SaveData.CommanderInfo>(),
            achievements = new List<SaveData.AchievementInfo>()
        };
        setup(data);
        // CreateDirectory does nothing if the folder already exists, so each call works however
        // many tests came before.
        Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "SaveData"));
        // WriteAllText replaces any earlier file, so the save holds only what this setup wrote.
        File.WriteAllText(FilePath, JsonUtility.ToJson(data));
        Game.ToChooseCommander();
    }

    /// <summary>
    /// Read uses this same path, so a test can check what the game wrote back over the file made
    /// here.
    /// </summary>
    public static string FilePath => Path.Combine(Application.persistentDataPath, "SaveData", "PlayerData.json");

    /// <summary>The save as the game last wrote it.</summary>
    public static SaveData.PlayerData Read() => JsonUtility.FromJson<SaveData.PlayerData>(File.ReadAllText(FilePath));
}
