// Pause, speed and the menu; surrender; win, fail and their rewards; achievements (JOBS.md J22, J23,
// J24, J8), played through the example's GameScene keys and buttons.
using System.IO;
using System.Linq;
using Example;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MatchFlowTests
{
    /// <summary>
    /// Looks a button up by its path under MainCanvas; a missing one fails with a
    /// NullReferenceException on GetComponent.
    /// </summary>
    static Button CanvasButton(string name) => GameObject.Find("MainCanvas/" + name).GetComponent<Button>();

    /// <summary>
    /// Looks up a named child of a panel, such as the menu or the win and fail panels.
    /// </summary>
    static Button ChildButton(GameObject parent, string name) => parent.transform.Find(name).GetComponent<Button>();

    /// <summary>
    /// The key is pressed, then one frame is stepped so the game's frame update reads it.
    /// </summary>
    static void Press(KeyCode key)
    {
        Engine.PressKey(key);
        Engine.Step(Game.FrameTime);
    }

    /// <summary>
    /// The three clicks follow the menu: open it, ask to surrender, then confirm in the surrenderUI
    /// that appears.
    /// </summary>
    static void Surrender()
    {
        GameObject menu = GameManager.Instance.menuUI;
        Game.Click(CanvasButton("MenuButton"));
        Game.Click(ChildButton(menu, "SurrenderButton"));
        Game.Click(ChildButton(menu.GetComponent<MenuUI>().surrenderUI, "ConfirmButton"));
    }

    /// <summary>
    /// Reads the saved JSON text so tests can check what was written to disk.
    /// </summary>
    static string SaveFile() => File.ReadAllText(Path.Combine(Application.persistentDataPath, "SaveData", "PlayerData.json"));

    [Fact]
    public void SpaceNumberKeysAndTheSpeedButtonsPauseAndSetTheSpeed()
    {
        TestGame.Match();
        GameManager game = GameManager.Instance;
        // Space pauses: time scale 0, pause UI shown, and the game timer holds still over a second
        // of running.
        Press(KeyCode.Space);
        Assert.True(game.isPause);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(game.pauseUI.activeSelf);
        float clock = game.gameTimer;
        TestGame.Run(1f);
        Assert.Equal(clock, game.gameTimer);
        Press(KeyCode.Space);
        Assert.False(game.isPause);
        Assert.Equal(1f, Time.timeScale);
        // Alpha2 sets double speed and lights its mask; Alpha1 returns to 1.
        Press(KeyCode.Alpha2);
        Assert.Equal(2f, Time.timeScale);
        Assert.True(game.speed_2_Mask.gameObject.activeSelf);
        Press(KeyCode.Alpha1);
        Assert.Equal(1f, Time.timeScale);

        // The speed_0 button pauses and a speed button unpauses; continueButton brings back the
        // speed held before the pause, here 2.
        Game.Click(game.speed_0_Button.GetComponent<Button>());
        Assert.True(game.isPause);
        Game.Click(CanvasButton("SpeedButton_2"));
        Assert.False(game.isPause);
        Assert.Equal(2f, Time.timeScale);
        Game.Click(game.speed_0_Button.GetComponent<Button>());
        Game.Click(game.continueButton);
        Assert.Equal(2f, Time.timeScale);
        // The third speed button sets a time scale of 20.
        Game.Click(CanvasButton("SpeedButton_3"));
        Assert.Equal(20f, Time.timeScale);
        Game.Click(CanvasButton("SpeedButton_1"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void EscClosesTheCodexAndTutorialThenTogglesTheMenu()
    {
        TestGame.Match();
        GameManager game = GameManager.Instance;
        // Esc opens the menu and pauses; the codex comes from the menu and the tutorial is shown
        // directly.
        Press(KeyCode.Escape);
        Assert.True(game.menuUI.activeSelf);
        Assert.True(game.isPause);
        Game.Click(ChildButton(game.menuUI, "CodexButton"));
        game.tutorialUI.gameObject.SetActive(true);
        Assert.True(game.codexUI.activeSelf);

        // One Esc closes both codex and tutorial but leaves the menu; the next closes the menu
        // while the game stays paused at 0.
        Press(KeyCode.Escape);
        Assert.False(game.codexUI.activeSelf);
        Assert.False(game.tutorialUI.gameObject.activeSelf);
        Assert.True(game.menuUI.activeSelf);
        Press(KeyCode.Escape);
        Assert.False(game.menuUI.activeSelf);
        Assert.True(game.isPause);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void OnceTheMatchIsOverKeysChangeNothingAndWhim13ForbidsPausing()
    {
        TestGame.Match();
        GameManager game = GameManager.Instance;
        // With whim 13 set, neither Space nor the speed_0 button pauses.
        StageManager.instance.currentChosenStage.whimID = new[] { 13 };
        Press(KeyCode.Space);
        Game.Click(game.speed_0_Button.GetComponent<Button>());
        Assert.False(game.isPause);
        Assert.Equal(1f, Time.timeScale);

        // After a loss every key leaves time scale at 0 and the menu closed.
        game.GameEndFail();
        foreach (KeyCode key in new[] { KeyCode.Space, KeyCode.Alpha1, KeyCode.Alpha2, KeyCode.Escape })
        {
            Press(key);
            Assert.Equal(0f, Time.timeScale);
            Assert.False(game.menuUI.activeSelf);
        }
    }

    [Fact]
    public void SurrenderAsksFirstCancelHidesTheQuestionAndConfirmEndsTheMatchAsALoss()
    {
        TestGame.Match();
        GameManager game = GameManager.Instance;
        MenuUI menu = game.menuUI.GetComponent<MenuUI>();
        Game.Click(CanvasButton("MenuButton"));
        // The question stays hidden until SurrenderButton; Cancel hides it again and the match
        // goes on.
        Assert.False(menu.surrenderUI.activeSelf);
        Game.Click(ChildButton(game.menuUI, "SurrenderButton"));
        Assert.True(menu.surrenderUI.activeSelf);
        Game.Click(ChildButton(menu.surrenderUI, "CancelButton"));
        Assert.False(menu.surrenderUI.activeSelf);
        Assert.False(game.isGameEnd);

        Game.Click(ChildButton(game.menuUI, "SurrenderButton"));
        // Confirming ends the match as a loss: fail panel shown, win panel hidden, menu closed,
        // time stopped.
        Game.Click(ChildButton(menu.surrenderUI, "ConfirmButton"));
        Assert.True(game.isGameEnd);
        Assert.True(game.failUI.panel.activeSelf);
        Assert.False(game.winUI.panel.activeSelf);
        Assert.False(game.menuUI.activeSelf);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void DestroyingTheEnemyBaseWinsShowsAndKeepsTheRewardsSavesAndRestartGoesBack()
    {
        TestGame.Match();
        GameManager game = GameManager.Instance;
        // Code 3333 is sent through the canvas GMButton, then one frame passes before the win is
        // checked.
        RelicManager.instance.GMInputField.text = "3333";
        Game.Click(CanvasButton("GMButton"));
        Engine.Step(Game.FrameTime);

        Assert.True(game.isGameEnd);
        Assert.True(game.winUI.panel.activeSelf);
        Assert.False(game.failUI.panel.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        // The win gives exactly one gear, shown in the first reward slot.
        Gear reward = Assert.Single(GearManager.instance.allGear);
        Assert.Same(reward, GearUIManager.instance.gameSceneGearIcon_Reward1.gear);
        Assert.False(GearUIManager.instance.gameSceneGearIcon_Reward2.gameObject.activeSelf);   // one gear, one slot
        // Stage 101 is now the highest cleared, achievement 1 is complete and heatID_1 stays 0;
        // all three reach the save file.
        Assert.Equal(101, StageManager.instance.maxCompleteStageID);
        Assert.True(AchievementManager.instance.GetAchievementByID(1).isCompleted);
        Assert.Equal(0, StageManager.instance.heatID_1);
        string save = SaveFile();
        Assert.Contains("\"maxCompleteStageID\":101", save);
        Assert.Contains("\"id\":" + reward.id, save);
        Assert.Contains("{\"id\":1,\"currentProgress\":1,\"isCompleted\":true}", save);

        // Restart goes back to ChooseCommander and restores time scale 1.
        Game.Click(ChildButton(game.winUI.panel, "RestartButton"));
        Assert.True(Game.RunUntil(() => Game.ActiveScene == "ChooseCommander"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TheMatchIsAlsoWonWhenTheEnemyBaseIsGone()
    {
        TestGame.Match();
        // The base is destroyed outright rather than damaged, and two frames pass before the win
        // is checked.
        Object.Destroy(GameManager.Instance.enemyBase.gameObject);
        Engine.Step(Game.FrameTime);
        Engine.Step(Game.FrameTime);
        Assert.True(GameManager.Instance.isGameEnd);
        Assert.True(GameManager.Instance.winUI.panel.activeSelf);
    }

    [Fact]
    public void AWinPastStage300WithANewHeatCommanderGivesExtraGearAndFragmentsAndRerollsTheHeat()
    {
        // A save that has cleared stage 204, sits on 301, and has unlocked commander 1 (achievement 1), still new.
        TestGame.Start();
        // The save file is written before ChooseCommander loads so that scene reads it.
        string dir = Path.Combine(Application.persistentDataPath, "SaveData");
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "PlayerData.json"), "{\"commanderInfos\":[{\"id\":1,\"isNew\":true}]," +
            "\"achievements\":[{\"id\":1,\"currentProgress\":1,\"isCompleted\":true}],\"currentStageID\":301,\"maxCompleteStageID\":204}");
        Game.ToChooseCommander();
        CommanderSelection.instance.SetCommander(SaveData.instance.GetCommanderByID(1));
        Game.ToGameScene();
        Commander commander = CommanderManager.instance.currentCommander;
        Assert.Equal(301, StageManager.instance.currentChosenStage.id);
        Assert.True(commander.isNew);
        // Commander 1 is marked as a heat commander, then damage equal to the base's health ends
        // the match.
        commander.isHeat = true;
        GameManager.Instance.enemyBase.TakeDamage(GameManager.Instance.enemyBase.currentHP);
        Engine.Step(Game.FrameTime);

        Assert.True(GameManager.Instance.isGameEnd);
        // The win gives three gear and two fragments and clears the commander's new flag.
        Assert.Equal(3, GearManager.instance.allGear.Count);
        Assert.Equal(2, GearManager.instance.fragmentCount);
        Assert.False(commander.isNew);
        StageManager stages = StageManager.instance;
        // The heat is rerolled with one id in each band, 1–10, 11–20 and 21–30, and those are
        // exactly the commanders flagged as heat, in that order.
        Assert.InRange(stages.heatID_1, 1, 10);
        Assert.InRange(stages.heatID_2, 11, 20);
        Assert.InRange(stages.heatID_3, 21, 30);
        Assert.Equal(new[] { stages.heatID_1, stages.heatID_2, stages.heatID_3 }, SaveData.instance.commanders.Where(c => c.isHeat).Select(c => c.id));
        Assert.Contains("\"fragmentCount\":2", SaveFile());
        Assert.Contains("\"heatID_1\":" + stages.heatID_1, SaveFile());
    }

    [Fact]
    public void LosingTheLastBuildingFailsKeepsOGREAndMasteryExpAndTheNextMatchStartsWithThatGold()
    {
        TestGame.Match();
        GameManager game = GameManager.Instance;
        // 70 s are run so the timer passes a minute; the list is copied so deaths during the loop
        // don't change what is enumerated.
        TestGame.Run(70f);
        foreach (Building b in BuildingManager.instance.buildingList.ToList())
            b.GetComponent<Unit>().TakeDamage(1_000_000f);
        Engine.Step(Game.FrameTime);

        Assert.True(game.isGameEnd);
        Assert.True(game.failUI.panel.activeSelf);
        int seconds = (int)game.gameTimer;
        // OGRE is 6 + 10 × (minutes − 1), truncated: at 70 s that is 6 + 1.67, giving 7; mastery
        // EXP is 2 per second, 140 for 70 s.
        int ogre = (int)(6 + 10 * (game.gameTimer / 60f - 1));
        Assert.Equal(ogre, StageManager.instance.currentOGRE);
        Assert.Equal(2 * seconds, MasteryManager.instance.currentEXP);
        Assert.Contains("\"currentOGRE\":" + ogre, SaveFile());
        Assert.Contains("\"masteryEXP\":" + 2 * seconds, SaveFile());

        // After the restart one frame is stepped; the carried OGRE is still held and the next
        // match starts with 500 plus it.
        Game.Click(ChildButton(game.failUI.panel, "RestartButton"));
        Assert.True(Game.RunUntil(() => Game.ActiveScene == "ChooseCommander"));
        Engine.Step(Game.FrameTime);
        Assert.Equal(ogre, StageManager.instance.currentOGRE);
        Game.ToGameScene();
        Assert.Equal(500 + ogre, GoldManager.Instance.currentGold);
    }

    [Fact]
    public void OGREPaysByTheTenSecondsThenLinearlyThenGrowingAndCapsAt1000()
    {
        TestGame.Match();
        GameManager game = GameManager.Instance;
        // 59 s gives 5, one per full ten seconds; 180 s gives 26, which is 6 + 10 × (3 − 1); 600 s
        // gives 105, above that line's 96; 1800 s is capped at 1000.
        foreach ((float seconds, int ogre) in new[] { (59f, 5), (180f, 26), (600f, 105), (1800f, 1000) })
        {
            StageManager.instance.currentOGRE = 0;
            game.gameTimer = seconds;
            game.AddOGRE();
            Assert.Equal(ogre, StageManager.instance.currentOGRE);
        }
    }

    [Fact]
    public void AnAchievementEarnedInAMatchIsKeptAndUnlocksItsCommander()
    {
        TestGame.Match();
        // Achievement 8: an enemy tower destroyed in the first two minutes; it unlocks commander 9.
        GameManager.Instance.enemyTower[0].TakeDamage(1_000_000f);
        Engine.Step(Game.FrameTime);
        // The achievement completes as the tower falls; surrendering and restarting then unlock
        // commander 9 but not 10, and its button loses the lock.
        Assert.True(AchievementManager.instance.GetAchievementByID(8).isCompleted);
        Surrender();
        Game.Click(ChildButton(GameManager.Instance.failUI.panel, "RestartButton"));
        Assert.True(Game.RunUntil(() => Game.ActiveScene == "ChooseCommander"));
        Engine.Step(Game.FrameTime);

        Assert.True(SaveData.instance.GetCommanderByID(9).isUnlock);
        Assert.False(SaveData.instance.GetCommanderByID(10).isUnlock);
        CommanderButton button = CommanderSelection.instance.buttons.First(b => b.commander.id == 9);
        Assert.False(button.lockUI.activeSelf);
    }

    [Fact]
    public void AchievementProgressIsCappedAtItsNeedAndStopsOnceComplete()
    {
        TestGame.Match();
        AchievementManager achievements = AchievementManager.instance;
        AchievementManager.GameAchievement a = achievements.GetAchievementByID(5);
        // The need is cut to 3: 2 then 5 more gives 7, capped at 3 and complete.
        a.needProgress = 3;
        achievements.AddAchievementProgress(5, 2);
        Assert.Equal(2, a.currentProgress);
        Assert.False(a.isCompleted);
        achievements.AddAchievementProgress(5, 5);
        Assert.Equal(3, a.currentProgress);
        Assert.True(a.isCompleted);
        // Once complete, progress set back to 0 stays 0 when more is added, and an unknown id must
        // not throw.
        a.currentProgress = 0;
        achievements.AddAchievementProgress(5, 1);
        Assert.Equal(0, a.currentProgress);
        achievements.AddAchievementProgress(999, 1);
    }
}
