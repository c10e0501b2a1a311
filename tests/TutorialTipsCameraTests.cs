// J26 tutorial, J27 tips and tooltips, J29 camera, run as a player does: the tutorial's buttons, the
// mouse over the match (the tips' point cast), pointer enter/exit on UI (what the EventSystem sends),
// the camera's axes, scroll wheel, Q and right-button drag, and an enemy alert button.
using System.Linq;
using Example;
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Plays a full game through buttons, keys, axes and mouse for the tutorial, the tips and the
/// camera. The pointer enter and exit handlers are called directly, where the event system would
/// send them. State saved in PlayerPrefs carries over when a test leaves a match and comes back
/// through ChooseCommander, so a test can check what shows only once.
/// </summary>
public class TutorialTipsCameraTests
{
    /// <summary>
    /// Finds the Button component on the object and clicks it as a player would.
    /// </summary>
    static void Click(GameObject go) => Game.Click(go.GetComponent<Button>());

    /// <summary>
    /// Casts the component to the handler interface and calls it with a fresh event on the current
    /// EventSystem; the component must implement IPointerEnterHandler.
    /// </summary>
    internal static void Enter(Component c) => ((IPointerEnterHandler)c).OnPointerEnter(new PointerEventData(EventSystem.current));

    internal static void Exit(Component c) => ((IPointerExitHandler)c).OnPointerExit(new PointerEventData(EventSystem.current));

    // From ChooseCommander into a match with this commander through the start button, the tutorial left as it opens.
    static void EnterMatch(int commanderId)
    {
        // Takes the start button instead of Game.ToGameScene, so the match begins through the same
        // path a player uses.
        CommanderSelection.instance.SetCommander(SaveData.instance.GetCommanderByID(commanderId));
        Click(GameObject.Find("MainCanvas/StartButton"));
        // Waits until the scene has actually changed, because loading takes frames.
        Assert.True(Game.RunUntil(() => Game.ActiveScene == "GameScene"));
        // Runs half a second of the match so it has settled before the test looks.
        TestGame.Run(0.5f);
    }

    static void BackToChooseCommander()
    {
        // ReStart goes back to ChooseCommander without a new save folder, so the tutorial flags
        // from the last match stay set.
        GameManager.Instance.ReStart();
        Assert.True(Game.RunUntil(() => Game.ActiveScene == "ChooseCommander"));
        // One more frame after the scene change, before the next selection.
        Engine.Step(Game.FrameTime);
    }

    // The mouse over a world point, through the main camera (1920x1080 screen).
    static void MouseAt(Vector3 world)
    {
        Camera cam = Camera.main;
        // Works the same as BoardInput.ScreenPoint: 1080 pixels of height cover twice the
        // orthographic size.
        float pixelsPerUnit = 1080f / (2f * cam.orthographicSize);
        Engine.MoveMouse(new Vector3(960f + (world.x - cam.transform.position.x) * pixelsPerUnit, 540f + (world.y - cam.transform.position.y) * pixelsPerUnit, 0f));
        // Steps a frame so the tips' cast sees the pointer in its new place.
        Engine.Step(Game.FrameTime);
    }

    // An empty cell far from the buildings: cells are not on layer Unit.
    static Vector3 Empty => GameScene.CellPosition(5, 5);

    // ---- J26 tutorial ----

    [Fact]
    public void FirstMatchOpensTheTutorialPausedItPagesClosesAndReopensFromTheMenu()
    {
        TestGame.ChooseCommander();
        EnterMatch(2);
        GameManager game = GameManager.Instance;
        TutorialManager tutorial = game.tutorialUI;
        Assert.True(tutorial.gameObject.activeSelf);
        // The tutorial opens with the game paused (a time scale of 0) and marks the first tutorial
        // as seen in PlayerPrefs.
        Assert.True(game.isPause);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("tutorial"));
        Assert.True(tutorial.HumanGroup.activeSelf && tutorial.Human_page1.activeSelf);

        Click(tutorial.nextBtn);
        Assert.True(tutorial.Human_page2.activeSelf && tutorial.backBtn.activeSelf);
        Assert.False(tutorial.Human_page1.activeSelf);
        // The counter shows the page out of four; going back returns it to 1/4.
        Assert.Equal("2/4", tutorial.numText.text);
        Click(tutorial.backBtn);
        Assert.True(tutorial.Human_page1.activeSelf);
        Assert.Equal("1/4", tutorial.numText.text);
        Click(tutorial.nextBtn);
        Click(tutorial.nextBtn);
        Click(tutorial.nextBtn);
        // On the fourth page the close button replaces the next button.
        Assert.True(tutorial.Human_page4.activeSelf && tutorial.closeBtn.activeSelf);
        Assert.False(tutorial.nextBtn.activeSelf);

        // Closing hides the tutorial and restores the time scale to 1.
        Click(tutorial.closeBtn);
        Assert.False(tutorial.gameObject.activeSelf);
        Assert.False(game.isPause);
        Assert.Equal(1f, Time.timeScale);
        float clock = game.gameTimer;
        TestGame.Run(1f);
        // The match clock only advances once the pause has been lifted.
        Assert.True(game.gameTimer > clock);

        Click(GameObject.Find("MainCanvas/MenuButton"));
        // Opened from the menu, the tutorial starts again at page 1, closes the menu and pauses
        // again.
        Click(game.menuUI.transform.Find("TutorialButton").gameObject);
        Assert.True(tutorial.gameObject.activeSelf && tutorial.Human_page1.activeSelf);
        Assert.False(tutorial.Human_page4.activeSelf || game.menuUI.activeSelf);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void EachTutorialShowsOnceAndTheRaceButtonsOpenEachRacesPages()
    {
        TestGame.ChooseCommander();
        EnterMatch(11);
        TutorialManager tutorial = GameManager.Instance.tutorialUI;
        Assert.True(tutorial.gameObject.activeSelf && tutorial.DemonGroup.activeSelf && tutorial.Demon_page1.activeSelf);
        Assert.False(tutorial.HumanGroup.activeSelf);
        Assert.Equal(LanguageDynamic.CombineText("Tutorial_Demon"), tutorial.title.text);
        // The first match with the demon commander marks both the general and the demon tutorial
        // as seen, but not the dwalf one.
        Assert.Equal((1, 1, 0), (PlayerPrefs.GetInt("tutorial"), PlayerPrefs.GetInt("tutorial_demon"), PlayerPrefs.GetInt("tutorial_dwalf")));
        // it woke with the first tutorial, before the demon one was marked seen: no race buttons yet
        Assert.False(tutorial.raceButton_1.activeSelf || tutorial.raceButton_2.activeSelf || tutorial.raceButton_3.activeSelf);

        BackToChooseCommander();
        // A dwalf commander opens its own group, and with the earlier tutorials already seen all
        // three race buttons show.
        EnterMatch(21);
        tutorial = GameManager.Instance.tutorialUI;
        Assert.True(tutorial.gameObject.activeSelf && tutorial.DwalfGroup.activeSelf && tutorial.Dwalf_page1.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("tutorial_dwalf"));
        Assert.True(tutorial.raceButton_1.activeSelf && tutorial.raceButton_2.activeSelf && tutorial.raceButton_3.activeSelf);
        // Race button 1 switches to the human pages at page 1 and hides the dwalf group.
        Click(tutorial.raceButton_1);
        Assert.True(tutorial.HumanGroup.activeSelf && tutorial.Human_page1.activeSelf);
        Assert.False(tutorial.DwalfGroup.activeSelf);
        Click(tutorial.nextBtn);
        Assert.True(tutorial.Human_page2.activeSelf);
        // Race button 2 opens the demon pages at page 1, even after paging forward in the human
        // group, and sets the demon title.
        Click(tutorial.raceButton_2);
        Assert.True(tutorial.DemonGroup.activeSelf && tutorial.Demon_page1.activeSelf);
        Assert.Equal(LanguageDynamic.CombineText("Tutorial_Demon"), tutorial.title.text);

        BackToChooseCommander();
        EnterMatch(11);                              // both its tutorials seen: none opens, the match runs
        Assert.False(GameManager.Instance.tutorialUI.gameObject.activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    // ---- J27 tips ----

    [Fact]
    public void TheMouseOverABuildingThePortalAUnitOrAMineShowsItsTip()
    {
        TestGame.Match(11);                          // a demon match: its portal stands on the field
        TipsManager tips = TipsManager.instance;
        // The demon match has a SoulWell among its start buildings; First throws if none exists.
        Building well = BuildingManager.instance.buildingList.First(b => b is SoulWell);
        Unit wellUnit = well.GetComponent<Unit>();
        MouseAt(well.transform.position);
        Assert.True(tips.buildingTips.activeSelf);
        Assert.StartsWith(LanguageDynamic.CombineText(well.nameKey), tips.buildingName.text);
        // The HP line is the localized label followed by current and maximum HP joined by a slash.
        Assert.Equal(LanguageDynamic.CombineText("BuildingTips_HP") + wellUnit.currentHP + "/" + wellUnit.maxHP, tips.buildingHP.text);

        MouseAt(PortalManager.instance.portalPosition.position);
        Assert.True(tips.portalTip.activeSelf);

        // Waits up to 15 seconds for the first army unit to appear.
        Assert.True(Game.RunUntil(() => UnitManager.instance.armyUnitList.Count > 0, 15f));
        Unit soldier = UnitManager.instance.armyUnitList[0];
        Assert.True(Game.RunUntil(() => soldier.transform.position.x > -2f, 5f));   // walked off the building it came from
        MouseAt(Empty);                              // crossing empty ground closes the open tips
        Assert.False(tips.buildingTips.activeSelf);
        MouseAt(soldier.transform.position);
        Assert.True(tips.unitTips.activeSelf);
        // A blank nameKey shows the raw unitName; otherwise the localized name is followed by a
        // line break and a dash rule.
        Assert.Equal(string.IsNullOrWhiteSpace(soldier.nameKey) ? soldier.unitName : LanguageDynamic.CombineText(soldier.nameKey) + "\n————————", tips.unitName.text);
        // HP is rounded to a whole number before the slash.
        Assert.StartsWith(LanguageDynamic.CombineText("UnitTips_HP") + Mathf.RoundToInt(soldier.currentHP) + "/", tips.HP.text);
        MouseAt(well.transform.position);            // from a building straight onto a unit
        MouseAt(soldier.transform.position);
        Assert.True(tips.unitTips.activeSelf);
        // Moving from a building straight onto a unit shows the unit tip and hides the building
        // tip.
        Assert.False(tips.buildingTips.activeSelf);

        Engine.SetAxis("Mouse ScrollWheel", -1f);   // zoom out to see the mine
        Engine.Step(Game.FrameTime);
        // One frame of scroll, then the axis is set back to 0 so the zoom does not carry on.
        Engine.SetAxis("Mouse ScrollWheel", 0f);
        // Reaches the mine through its MineSub component.
        Mine mine = Object.FindObjectOfType<MineSub>().mine;
        MouseAt(mine.transform.position);
        Assert.True(tips.mineTips.activeSelf);
        Assert.False(tips.unitTips.activeSelf || tips.buildingTips.activeSelf);
        Assert.Equal(LanguageDynamic.CombineText("Mine_Name"), tips.mineName.text);
        // Production is the localized label, the gold amount and a sprite tag.
        Assert.Equal(LanguageDynamic.CombineText("BuildingTips_Production") + mine.produceGold + "<sprite=0>", tips.mineProduction.text);

        MouseAt(Empty);
        // Empty ground hides all four kinds of tip.
        Assert.False(tips.mineTips.activeSelf || tips.unitTips.activeSelf || tips.buildingTips.activeSelf || tips.portalTip.activeSelf);
    }

    [Fact]
    public void OverTheInterfaceNoSceneTipShows()
    {
        TestGame.Match(2);
        TipsManager tips = TipsManager.instance;
        MouseAt(BuildingManager.instance.buildingList[0].transform.position);
        Assert.True(tips.buildingTips.activeSelf);
        // Once the pointer is over the interface, the next frame hides the scene tip even though
        // the mouse has not moved.
        Engine.PointerOverUI = true;
        Engine.Step(Game.FrameTime);
        Assert.False(tips.buildingTips.activeSelf);
    }

    [Fact]
    public void ButtonTipsShowOnHoverWhenAllowedAndHideOnExitOrWhenHidden()
    {
        TestGame.ChooseCommander();
        ButtonTipManager lockedChapter = StageManager.instance.buttontipManager_chapterBtn_2;
        // Chapter 2's button is still locked in a fresh save, and hovering it shows its tooltip.
        Enter(lockedChapter);
        Assert.True(lockedChapter.tooltipPrefab.activeSelf);
        Exit(lockedChapter);
        Assert.False(lockedChapter.tooltipPrefab.activeSelf);

        // Race button 2 shows the demon commanders, among them commander 11.
        Click(GameObject.Find("MainCanvas/RaceButton_2"));
        CommanderButton commander11 = CommanderSelection.instance.buttons.First(b => b.commander.id == 11);
        Enter(commander11.buttonTipManager);                  // the heat tip: commander 11 is not a heat commander
        Assert.False(commander11.buttonTipManager.tooltipPrefab.activeSelf);
        // The new-commander tip does show for commander 11, unlike the heat tip.
        Enter(commander11.buttonTipManager_2);                // the new-commander tip
        Assert.True(commander11.buttonTipManager_2.tooltipPrefab.activeSelf);
        Exit(commander11.buttonTipManager_2);
        Assert.False(commander11.buttonTipManager_2.tooltipPrefab.activeSelf);

        Enter(commander11.buttonTipManager_2);
        // Switching race hides the demon buttons, and the open tip hides with them even though no
        // exit was sent.
        Click(GameObject.Find("MainCanvas/RaceButton_1"));  // the demon buttons hide, and their tip with them
        Assert.False(commander11.buttonTipManager_2.tooltipPrefab.activeSelf);
    }

    [Fact]
    public void HoveringTheActiveRelicShowsItsNameAndDescription()
    {
        TestGame.Match(2);
        LevelManager level = LevelManager.instance;
        // Levels up, then waits up to 20 seconds until a relic may be chosen.
        Click(level.lvUpButton);
        Assert.True(Game.RunUntil(() => level.relicChooseAvailableTimes > 0, 20f));
        Game.Click(level.chooseRelicButton);
        Engine.Step(Game.FrameTime);
        // Taking the first offer makes it the first active relic in the UI.
        Click(level.chooseRelicPanel.btn1.gameObject);
        Relic relic = level.chooseRelicPanel.btn1.relic;
        RelicTipManager tip = RelicManager.instance.activeRelicUI[0].GetComponent<RelicTipManager>();
        // Exit first, so the Enter below starts from a closed tip.
        Exit(tip);
        Enter(tip);
        Assert.True(tip.tooltipPrefab.activeSelf);
        // The tooltip text is the localized name, a blank line, then the localized description.
        Assert.Equal(LanguageDynamic.CombineText(relic.nameKey) + "\n\n" + LanguageDynamic.CombineText(relic.descKey), tip.text.text);
        Exit(tip);
        Assert.False(tip.tooltipPrefab.activeSelf);
    }

    [Fact]
    public void HoveringAShopCardRaisesItsTipAndZoomAndTheNextCardTakesOver()
    {
        TestGame.Match(2);
        Card first = CardShopManager.instance.card1, second = CardShopManager.instance.card2;
        Vector3 scale = first.transform.localScale;
        Enter(first);
        // Within 0.3 seconds the hovered card has reached 1.5 times its scale and shows its tip.
        TestGame.Run(0.3f);
        Assert.True(first.cardTipsUI.activeSelf);
        Assert.Equal(scale * 1.5f, first.transform.localScale);

        Enter(second);
        // Entering the second card at once returns the first to its normal scale and makes the
        // second the hovered card.
        Assert.Equal(scale, first.transform.localScale);
        Assert.Same(second, CardShopManager.instance.currentlyHoveredCard);
        Exit(second);
        // Leaving a card hides its tip and restores its scale.
        Assert.False(second.cardTipsUI.activeSelf);
        Assert.Equal(scale, second.transform.localScale);
    }

    // ---- J29 camera ----

    [Fact]
    public void TheCameraPansZoomsResetsAndDragsWhilePausedAndTheMinimapOutlineFollows()
    {
        TestGame.Match(2);
        Camera cam = Camera.main;
        RectTransform outline = cam.GetComponent<CameraController>().miniMapCameraOutLine.GetComponent<RectTransform>();
        Vector3 start = cam.transform.position;
        Engine.PressKey(KeyCode.Space);
        Engine.Step(Game.FrameTime);
        // Space pauses the game, and every camera step below is checked while the time scale is 0.
        Assert.Equal(0f, Time.timeScale);

        Engine.SetAxis("Horizontal", 1f);
        TestGame.Run(1f);
        Engine.SetAxis("Horizontal", 0f);
        // One second of the horizontal axis moves the camera 10 units while paused.
        Assert.Equal(start.x + 10f, cam.transform.position.x, 2);
        // the outline's fit: scene (-1.484, 2.54) → (-105.9, -6.7), (8.654, 0.683) → (-56.2, -15.2)
        Assert.Equal(-105.9f + (cam.transform.position.x + 1.484f) * 49.7f / 10.138f, outline.anchoredPosition.x, 2);
        Assert.Equal(-6.7f + (cam.transform.position.y - 2.54f) * 8.5f / 1.857f, outline.anchoredPosition.y, 2);

        Engine.SetAxis("Horizontal", 1f);
        Engine.SetAxis("Vertical", -1f);
        TestGame.Run(5f);
        Engine.SetAxis("Horizontal", 0f);
        Engine.SetAxis("Vertical", 0f);
        // Five more seconds would carry the camera well past this point, so it stops at the edge
        // of the pan area: x 35 and y -5.
        Assert.Equal((35f, -5f), (cam.transform.position.x, cam.transform.position.y));

        Engine.SetAxis("Mouse ScrollWheel", 1f);     // in, down to the nearest size
        Engine.Step(Game.FrameTime);
        // One scroll step in goes straight to the smallest size, 5.
        Assert.Equal(5f, cam.orthographicSize);
        // The outline width scales with the size: 219 at size 12, so 219 × 5 / 12 = 91.25 at size
        // 5.
        Assert.Equal(219f * 5f / 12f, outline.sizeDelta.x, 2);
        Engine.SetAxis("Mouse ScrollWheel", -1f);    // out, up to the widest
        Engine.Step(Game.FrameTime);
        Engine.SetAxis("Mouse ScrollWheel", 0f);
        // One step out goes straight to the widest size, 12.
        Assert.Equal(12f, cam.orthographicSize);
        Assert.Equal(219f, outline.sizeDelta.x, 2);

        Engine.PressKey(KeyCode.Q);
        Engine.Step(Game.FrameTime);
        // Q puts back the starting position and size 5.
        Assert.Equal(start, cam.transform.position);
        Assert.Equal(5f, cam.orthographicSize);

        Engine.MoveMouse(new Vector3(960f, 540f, 0f));
        Engine.MouseButton(1, true);
        Engine.Step(Game.FrameTime);
        Engine.MoveMouse(new Vector3(860f, 600f, 0f));
        Engine.Step(Game.FrameTime);
        Engine.MouseButton(1, false);
        Engine.Step(Game.FrameTime);
        // Dragging 100 pixels left and 60 up moves the camera the opposite way: +100 × 2.5 / 30 ≈
        // 8.333 in x and -60 × 2.5 / 30 = -5 in y.
        Assert.Equal(start.x + 100f * 2.5f / 30f, cam.transform.position.x, 3);
        Assert.Equal(start.y - 60f * 2.5f / 30f, cam.transform.position.y, 3);
    }

    [Fact]
    public void ARightDragOverTheInterfaceLeavesTheCamera()
    {
        TestGame.Match(2);
        Camera cam = Camera.main;
        Vector3 start = cam.transform.position;
        // With the pointer over the interface, a 300-pixel right-button drag leaves the camera
        // where it was.
        Engine.PointerOverUI = true;
        Engine.MoveMouse(new Vector3(960f, 540f, 0f));
        Engine.MouseButton(1, true);
        Engine.Step(Game.FrameTime);
        Engine.MoveMouse(new Vector3(660f, 540f, 0f));
        Engine.Step(Game.FrameTime);
        Assert.Equal(start, cam.transform.position);
    }

    [Fact]
    public void AnEnemyAlertButtonPausesAndPansTheCameraToThatEnemy()
    {
        // A save with stage 101 completed, so the match is at a later stage.
        SavedGame.ChooseCommander(d => { d.maxCompleteStageID = 101; d.currentStageID = 101; });
        Game.ToGameScene();
        Assert.True(StageManager.instance.currentChosenStage.id >= 102);   // the alerts show from stage 102
        EnemyAlertButton alert = null;
        // Waits up to 40 seconds for a shown alert tied to an enemy; the lambda stores the one it
        // finds in `alert`.
        Assert.True(Game.RunUntil(() => (alert = EnemySpawnerNew.instance.enemyAlertButtons.FirstOrDefault(a => a.enemyUnit != null && a.gameObject.activeSelf)) != null, 40f));
        // Takes the first listed enemy with the alert enemy's nameKey.
        Unit enemy = UnitManager.instance.enemyUnitList.First(u => u.nameKey == alert.enemyUnit.nameKey);

        Click(alert.gameObject);
        Assert.Equal(0f, Time.timeScale);
        // The pan runs over a second while the game stays paused.
        TestGame.Run(1f);
        Vector3 at = enemy.transform.position;
        Assert.Equal(Mathf.Clamp(at.x, -7f, 35f), Camera.main.transform.position.x, 3);
        // The camera centers 0.5 units below the enemy, kept within x -7 to 35 and y -5 to 5; the
        // upper x and lower y limits match where the pan test stopped.
        Assert.Equal(Mathf.Clamp(at.y - 0.5f, -5f, 5f), Camera.main.transform.position.y, 3);
    }
}
