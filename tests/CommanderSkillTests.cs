// J21 (JOBS.md): the commander's skill — the E key or the skill button spends a ready charge (charges
// refill at the cooldown, shown by skillFill and skillStorage), refused after the match, under whim 41,
// for commander 20 past its sixth stage and while the hand is busy; an instant skill acts at once, an
// aimed one puts its marker on the cursor and a left click not over UI casts it there, a right click
// cancels it. And the commander's buildings: the start buildings on their cells, the special buildings
// in the shop pool, the commander's own mechanics in CommanderUpdate.
using System.Linq;
using Example;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CommanderSkillTests
{
    /// <summary>
    /// This is read again on each use, so after Match loads a new scene it gives that match's
    /// commander.
    /// </summary>
    static Commander Current => CommanderManager.instance.currentCommander;
    static HandManager Hand => HandManager.instance;
    static Button SkillButton => GameObject.Find("MainCanvas/SkillButton").GetComponent<Button>();

    /// <summary>A match with commander <paramref name="id"/>, unlocked by a save that holds its unlock achievement.</summary>
    static void Match(int id)
    {
        SavedGame.ChooseCommander(d =>
        {
            // The commander's data is loaded from "Commander/Commander_" plus the id. When its
            // unlock achievement id is 0, no achievement is added to the save.
            int achievement = Prefabs.Get<Commander>("Commander/Commander_" + id).unlockNeedAchievementID;
            if (achievement != 0) d.achievements.Add(new SaveData.AchievementInfo { id = achievement, isCompleted = true });
        });
        // SetCommander is called directly with the commander's saved data, so the test does not
        // depend on which race tab holds the button.
        CommanderSelection.instance.SetCommander(SaveData.instance.GetCommanderByID(id));
        Game.ToGameScene();
    }

    static void PressE()
    {
        // The key press is only handled in the frame step that follows it.
        Engine.PressKey(KeyCode.E);
        Engine.Step(Game.FrameTime);
    }

    static void ClickAt(Vector3 world, int button = 0)
    {
        // The mouse goes to the world point's screen position. Press and release happen in
        // separate frames, so button-down and button-up each get their own frame; button 0 is left
        // and 1 is right.
        Engine.MoveMouse(BoardInput.ScreenPoint(world));
        Engine.MouseButton(button, true);
        Engine.Step(Game.FrameTime);
        Engine.MouseButton(button, false);
        Engine.Step(Game.FrameTime);
    }

    [Fact]
    public void AChargeRefillsOverTheCooldownOnSkillFillAndStorageAndNoMoreThanTheMaxAreKept()
    {
        Match(11);
        CommanderManager commanders = CommanderManager.instance;
        Commander c = Current;
        // A match starts with no charge ready, the mask over the button and the fill near empty.
        Assert.Equal(0, c.skillcurrentCount);
        Assert.True(commanders.skillMask.activeSelf);
        float start = commanders.skillFill.fillAmount;
        Assert.True(start < 0.1f);

        // Half a cooldown raises the fill by about 0.5 over its starting value. The 0.45 to 0.55
        // window allows for frame steps. The count stays 0 until the whole cooldown has run.
        TestGame.Run(c.skillCoolDown / 2f);
        Assert.Equal(0, c.skillcurrentCount);
        Assert.Equal("0", commanders.skillStorage.text);
        Assert.InRange(commanders.skillFill.fillAmount, start + 0.45f, start + 0.55f);

        // The second half completes the first charge: storage reads "1" and the mask goes away.
        TestGame.Run(c.skillCoolDown / 2f);
        Assert.Equal(1, c.skillcurrentCount);
        Assert.Equal("1", commanders.skillStorage.text);
        Assert.False(commanders.skillMask.activeSelf);

        // One more cooldown plus a spare second, and the count sits at skillMaxCount instead of
        // rising past it.
        TestGame.Run(c.skillCoolDown + 1f);
        Assert.Equal(c.skillMaxCount, c.skillcurrentCount);
    }

    [Fact]
    public void TheEKeyCastsAnInstantSkillAtOnceAndSpendsTheCharge()
    {
        Match(11);   // every building surges: the Reign Throne sends out a Dark Knight
        // The throne is found by its Commander_11_ReignThrone component, and its unitPrefab's
        // nameKey is what the skill should send out.
        Building throne = BuildingManager.instance.buildingList.First(b => b.GetComponent<Commander_11_ReignThrone>() != null);
        string knight = throne.unitPrefab.nameKey;
        Assert.DoesNotContain(UnitManager.instance.armyUnitList, u => u.nameKey == knight);
        // The charge is set directly, so the test need not wait out the cooldown.
        Current.skillcurrentCount = 1;

        PressE();
        Assert.Contains(UnitManager.instance.armyUnitList, u => u.nameKey == knight);
        // The skill effect appears under MainCanvas/Middle. It is found by Unity's "(Clone)"
        // suffix on instantiated objects.
        Assert.Contains(GameObject.Find("MainCanvas/Middle").transform.Cast<Transform>(), t => t.name == ((Commander_11)Current).skillEffect.name + "(Clone)");
        Assert.Equal(0, Current.skillcurrentCount);
        Assert.Null(Hand.currentSkillPreCast);
        // After one more frame the count is 0 again, so the mask returns.
        Engine.Step(Game.FrameTime);
        Assert.True(CommanderManager.instance.skillMask.activeSelf);
    }

    [Fact]
    public void TheSkillButtonPutsAnAimedSkillsMarkerOnTheCursorAndALeftClickNotOverUiCastsItThere()
    {
        TestGame.Match();   // commander 2: a fireball
        Vector3 target = new Vector3(4f, 6f, 0f);
        // This unit at the target is the one whose HP loss shows that the fireball hit.
        Unit enemy = TestGame.Spawn("Elf_Golem", target, true);
        Current.skillcurrentCount = 1;
        GameObject tip = CommanderManager.instance.tipGroup;
        Assert.False(tip.activeSelf);
        // The tip is driven by calling the pointer handlers with a null event. It shows after a
        // frame.
        SkillButton.GetComponent<ButtonTipManager>().OnPointerEnter(null);
        Engine.Step(Game.FrameTime);
        Assert.True(tip.activeSelf);
        Assert.Contains("1/", CommanderManager.instance.skillDescText.text);   // the charges, filled while shown
        SkillButton.GetComponent<ButtonTipManager>().OnPointerExit(null);
        Assert.False(tip.activeSelf);

        // Clicking the button only raises the FireBallPre marker, so the charge is still there.
        Game.Click(SkillButton);
        GameObject marker = Hand.currentSkillPreCast;
        Assert.NotNull(marker.GetComponent<FireBallPre>());
        Assert.Equal(1, Current.skillcurrentCount);
        // After a frame the marker sits on the board point under the cursor.
        Engine.MoveMouse(BoardInput.ScreenPoint(target));
        Engine.Step(Game.FrameTime);
        Assert.True(Vector3.Distance(target, marker.transform.position) < 0.01f);

        // While the pointer is over UI, a left click neither casts nor drops the marker.
        Engine.PointerOverUI = true;
        ClickAt(target);
        // Unity's == reports a destroyed object as null, while Assert.Null checks the plain
        // reference. So marker == null is what tells whether the marker is still alive.
        Assert.True(marker != null);
        Assert.Null(Object.FindObjectOfType<FireBall>());

        Engine.PointerOverUI = false;
        // With the pointer on the board, the click casts the fireball at the target. It spends the
        // charge, destroys the marker and frees the hand.
        ClickAt(target);
        FireBall ball = Object.FindObjectOfType<FireBall>();
        Assert.True(Vector3.Distance(target, ball.transform.position) < 0.01f);
        Assert.Equal(0, Current.skillcurrentCount);
        Assert.True(marker == null);
        Assert.False(Hand.isOccupied());
        // Running for the ball's harmTime lets its damage land before the golem's HP is checked.
        TestGame.Run(ball.harmTime);
        Assert.True(enemy.currentHP < enemy.maxHP);
    }

    [Fact]
    public void ARightClickDropsTheAimedSkillsMarkerAndKeepsTheCharge()
    {
        TestGame.Match();
        Current.skillcurrentCount = 1;
        // E on an aimed skill raises the same marker that the button does.
        PressE();
        GameObject marker = Hand.currentSkillPreCast;
        Assert.NotNull(marker);

        ClickAt(new Vector3(4f, 6f, 0f), 1);
        Assert.True(marker == null);
        Assert.Null(Object.FindObjectOfType<FireBall>());
        Assert.Equal(1, Current.skillcurrentCount);
        Assert.False(Hand.isOccupied());
    }

    [Fact]
    public void TheSkillIsRefusedWithoutAChargeWhileTheHandIsBusyUnderWhim41PastCommander20sSixthStageAndAfterTheMatch()
    {
        Match(20);   // instant: each use moves it one stage on
        Commander_20 c = (Commander_20)Current;
        // After one E the stage counter reads 1. The six uses below take it to 7.
        PressE();
        Assert.Equal(1, c.type);

        c.skillcurrentCount = 1;
        // Buying a card puts a building in the hand. While the hand holds it, E changes neither
        // the stage nor the charge.
        Game.Click(CardShopManager.instance.card1.GetComponent<Button>());
        Assert.NotNull(Hand.currentBuyBuilding);
        PressE();
        Assert.Equal((1, 1), (c.type, c.skillcurrentCount));
        // A right click drops the bought building, so the hand is free for the next checks.
        ClickAt(new Vector3(4f, 6f, 0f), 1);

        // The stage's whims are saved and put back, so only this one press runs under whim 41.
        int[] whims = StageManager.instance.currentChosenStage.whimID;
        StageManager.instance.currentChosenStage.whimID = new[] { 41 };
        PressE();
        Assert.Equal((1, 1), (c.type, c.skillcurrentCount));
        StageManager.instance.currentChosenStage.whimID = whims;

        // Each of the six casts spends its charge. Once the counter reaches 7, a further press
        // keeps the charge.
        for (int stage = 1; stage <= 6; stage++)
        {
            c.skillcurrentCount = 1;
            PressE();
            Assert.Equal(0, c.skillcurrentCount);
        }
        Assert.Equal(7, c.type);
        c.skillcurrentCount = 1;
        PressE();
        Assert.Equal(1, c.skillcurrentCount);

        Match(2);
        Current.skillcurrentCount = 1;
        // After GameEndFail, E neither raises commander 2's marker nor spends its charge.
        GameManager.Instance.GameEndFail();
        PressE();
        Assert.Null(Hand.currentSkillPreCast);
        Assert.Equal(1, Current.skillcurrentCount);
    }

    [Fact]
    public void TheMatchPutsTheCommandersStartBuildingsOnTheirCellsItsSpecialBuildingsInTheShopPoolAndRunsItsOwnMechanics()
    {
        TestGame.Match();
        (int x, int y)[] cells = { (0, 0), (1, 4), (1, 3), (2, 4), (2, 3), (3, 3) };
        Commander c = Current;
        // This makes sure the loop below checks at least one placed building.
        Assert.Contains(c.startBuildings.Skip(1), b => b != null);
        for (int i = 1; i < c.startBuildings.Count; i++)
        {
            if (c.startBuildings[i] == null) continue;
            Building placed = BoardInput.Cell(cells[i].x, cells[i].y).currentCellBuilding;
            Assert.Equal(c.startBuildings[i].name + "(Clone)", placed.name);
            Assert.True(placed.isStartBuilding);
            Assert.Contains(placed, BuildingManager.instance.buildingList);
        }
        // Names in the shop pool lose their "(Clone)" suffix, so they can be compared with the
        // special buildings' prefab names.
        string[] pool = CardShopManager.instance.buildingList.Select(b => b.name.Replace("(Clone)", "")).ToArray();
        foreach (Building special in new[] { c.specialBuilding_1, c.specialBuilding_2, c.specialBuilding_3, c.specialBuilding_4, c.specialBuilding_5 })
            if (special != null) Assert.Contains(special.name, pool);

        // Commander 2's own mechanic: the cooldown runs faster by 0.1% of the gold held, checked once a second.
        GoldManager.Instance.currentGold = 2000;
        // Running up to 1.1 s makes sure the once-a-second check has happened. 2000 gold × 0.1%
        // gives a bonus of about 2, checked to one decimal place.
        Assert.True(Game.RunUntil(() => c.GetTotalCooldownBonus() > 1.5f, 1.1f));
        Assert.Equal(2f, c.GetTotalCooldownBonus(), 1);
    }

    [Fact]
    public void Commander5OpensRandomClosedCellsAndRelic161HitsTheEnemyBaseOnlyForACellNotFound()
    {
        Match(5);
        RelicManager.instance.ExecuteRelicEffect(RelicManager.instance.GetRelicById(161));
        CellManager cells = CellManager.Instance;
        // This opens every closed cell but one.
        cells.OpenCells(cells.cells.Count(c => !c.isOpen) - 1);
        Unit enemyBase = GameManager.Instance.enemyBase;
        float hp = enemyBase.currentHP;
        cells.OpenCells(2);                          // the last closed cell, then one not found
        Assert.All(cells.cells, c => Assert.True(c.isOpen));
        // Exactly 300 HP is lost, so only the cell that was not found hit the base, and the last
        // real cell did not.
        Assert.Equal(hp - 300f, enemyBase.currentHP);
    }
}
