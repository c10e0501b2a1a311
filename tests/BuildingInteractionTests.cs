// J13 and the dwarf parts of J16 (JOBS.md): moving, selling and switching placed buildings with
// the mouse (BuildingInteraction on a building's Interaction child) and its buttons, the dwarf
// row/column switches, and race-3 buildings turning their input into parts. Commander 21 is a
// dwarf (race 3) with WorkerCamp (1,4), ResearchCenter (1,3) and FirepowerCore (2,4) at start.
using System.Linq;
using Example;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BuildingInteractionTests
{
    /// <summary>
    /// Tests that call TestGame.Match with no argument get another layout instead, where (1,3)
    /// holds a house.
    /// </summary>
    const int Dwarf = 21;

    /// <summary>
    /// Gives null for an empty cell, which several tests assert after a move or a sale.
    /// </summary>
    static Building At(int x, int y) => BoardInput.Cell(x, y).currentCellBuilding;

    // A button of the building's menu; a click on the building opens the menu first, as a player does.
    static Button CanvasButton(Building b, string name)
    {
        if (!b.interaction.GetComponent<BuildingInteraction>().buttonCanvas.activeSelf) BoardInput.Click(b.currentCell);
        // Buttons are found by name under the ButtonCanvas child, so a renamed button makes Find
        // return null and GetComponent then throws; the guard above keeps a second call from
        // clicking a menu that is already open.
        return b.transform.Find("ButtonCanvas/" + name).GetComponent<Button>();
    }

    static void AssertRunning(Building b)
    {
        // The three flags are checked as exclusive: a running building must have the other two
        // cleared and produce at exactly its basic speed.
        Assert.True(b.isRunning && !b.isShutdown && !b.isOverdrive);
        Assert.Equal(b.basicProduceSpeed, b.realProduceSpeed);
    }

    static void AssertShutDown(Building b)
    {
        // Shutdown must be the only flag set, and production speed must be exactly zero.
        Assert.True(b.isShutdown && !b.isRunning && !b.isOverdrive);
        Assert.Equal(0f, b.realProduceSpeed);
    }

    [Fact]
    public void DraggingABuildingMovesItToAnEmptyCell()
    {
        TestGame.Match(Dwarf);
        Building camp = At(1, 4);
        Cell target = BoardInput.Cell(2, 2);
        // Drag presses on the source cell and releases over the target, as a mouse would.
        BoardInput.Drag(BoardInput.Cell(1, 4), target);
        Assert.Null(At(1, 4));
        Assert.Same(camp, target.currentCellBuilding);
        Assert.Same(target, camp.currentCell);
        // Assert.Equal uses Vector3.Equals, which is exact, so the building must sit precisely on
        // the cell's position.
        Assert.Equal(target.transform.position, camp.transform.position);
        // After the drop the building must be enabled again, still listed with the manager, and
        // the hand must hold nothing.
        Assert.Equal(BuildingState.Enable, camp.buildingState);
        Assert.Contains(camp, BuildingManager.instance.buildingList);
        Assert.False(HandManager.instance.isOccupied());
    }

    [Fact]
    public void DroppingOnAnotherBuildingSwapsThemAndOffTheGridReturnsIt()
    {
        TestGame.Match(Dwarf);
        Building camp = At(1, 4), center = At(1, 3);
        // Dropping onto an occupied cell exchanges the two buildings, each taking the other's cell
        // position.
        BoardInput.Drag(BoardInput.Cell(1, 4), BoardInput.Cell(1, 3));
        Assert.Same(camp, At(1, 3));
        Assert.Same(center, At(1, 4));
        Assert.Equal(BoardInput.Cell(1, 4).transform.position, center.transform.position);

        // Column 7 is closed at the start, so there is no cell under the drop.
        BoardInput.Drag(BoardInput.Cell(1, 3), BoardInput.Cell(7, 3));
        // A drop with no cell below leaves the building where it was before the drag, enabled, and
        // the list still holds all three.
        Assert.Same(camp, At(1, 3));
        Assert.Equal(BuildingState.Enable, camp.buildingState);
        Assert.Equal(3, BuildingManager.instance.buildingList.Count);
    }

    [Fact]
    public void AClickOpensTheButtonsAndSellRefundsTheSellPriceAndFreesTheCell()
    {
        TestGame.Match(Dwarf);
        Building camp = At(1, 4);
        // The menu belongs to the BuildingInteraction on the building's interaction child and is
        // hidden until the cell is clicked.
        GameObject canvas = camp.interaction.GetComponent<BuildingInteraction>().buttonCanvas;
        Assert.False(canvas.activeSelf);
        BoardInput.Click(BoardInput.Cell(1, 4));
        Assert.True(canvas.activeSelf);

        int gold = GoldManager.Instance.currentGold;
        // The refund checked below is this same goldCost / 10.
        Assert.Equal(camp.goldCost / 10, camp.sellPrice);
        Game.Click(CanvasButton(camp, "ButtonSell"));
        Engine.Step(Game.FrameTime);
        Assert.Equal(gold + camp.goldCost / 10, GoldManager.Instance.currentGold);
        // Checked with == rather than Assert.Null, which tests the reference itself; the test
        // expects == to report the sold building as null.
        Assert.True(camp == null);
        Assert.Null(At(1, 4));
        // Three starting buildings less the sold one leave two.
        Assert.Equal(2, BuildingManager.instance.buildingList.Count);
    }

    [Fact]
    public void TheLastBuildingIsNotSold()
    {
        TestGame.Match(Dwarf);
        // Sell is called directly on two buildings, so only one is left when the menu is used.
        At(1, 4).interaction.GetComponent<BuildingInteraction>().Sell();
        At(1, 3).interaction.GetComponent<BuildingInteraction>().Sell();
        Engine.Step(Game.FrameTime);
        // Single throws unless exactly one building remains, which also proves both direct sales
        // went through.
        Building last = BuildingManager.instance.buildingList.Single();
        int gold = GoldManager.Instance.currentGold;
        Game.Click(CanvasButton(last, "ButtonSell"));
        Engine.Step(Game.FrameTime);
        // The refused sale leaves the building alive, still on its cell, and the gold unchanged.
        Assert.True(last != null);
        Assert.Same(last, last.currentCell.currentCellBuilding);
        Assert.Equal(gold, GoldManager.Instance.currentGold);
    }

    [Fact]
    public void TheRightButtonShutsADwarfBuildingDownAndStartsItAgainAsItsButtonsDo()
    {
        TestGame.Match(Dwarf);
        Building camp = At(1, 4);
        Cell cell = BoardInput.Cell(1, 4);
        // The building starts running, and its Button1_run button is hidden then.
        Assert.False(CanvasButton(camp, "Button1_run").gameObject.activeSelf);
        // Button 1 toggles: the first click shuts the building down, the second starts it again,
        // each showing the cell's matching indicator.
        BoardInput.Click(cell, 1);
        AssertShutDown(camp);
        Assert.True(cell.buildingType_7_shutdown.activeSelf);
        BoardInput.Click(cell, 1);
        AssertRunning(camp);
        Assert.True(cell.buildingType_7_run.activeSelf);

        // The menu buttons reach the same two states as the button-1 toggle.
        Game.Click(CanvasButton(camp, "Button1_stop"));
        AssertShutDown(camp);
        Game.Click(CanvasButton(camp, "Button1_run"));
        AssertRunning(camp);
    }

    [Fact]
    public void HumanBuildingsDoNotSwitch()
    {
        // No commander is given, so the match uses the layout where (1,3) holds a house.
        TestGame.Match();
        Building house = At(1, 3);
        float speed = house.realProduceSpeed;
        // None of the four switch buttons may be shown on the house, nor any column switch.
        Assert.DoesNotContain(new[] { "Button1_run", "Button1_stop", "Button2_run", "Button2_over" }, n => house.transform.Find("ButtonCanvas/" + n).gameObject.activeSelf);
        Assert.DoesNotContain(PartsManager.instance.XswitchButtons, b => b.gameObject.activeSelf);
        // Buttons 1 and 2 on the house must leave its flags and speed as they were.
        BoardInput.Click(BoardInput.Cell(1, 3), 1);
        BoardInput.Click(BoardInput.Cell(1, 3), 2);
        Assert.True(house.isRunning && !house.isShutdown && !house.isOverdrive);
        Assert.Equal(speed, house.realProduceSpeed);
    }

    [Fact]
    public void TheMiddleButtonOverdrivesAtDoubleSpeedUpToTheLimitBumpingTheOldest()
    {
        TestGame.Match(Dwarf);
        // A level-up gives the first overdrive slot.
        Game.Click(LevelManager.instance.lvUpButton.GetComponent<Button>());
        // The wait is the level's time at index 1 of timeOnLevel plus half a second, after which
        // exactly one overdrive slot must exist.
        TestGame.Run(LevelManager.instance.timeOnLevel[1] + 0.5f);
        Assert.Equal(1, BuildingManager.instance.MaxOverdriveBuildings);

        Building camp = At(1, 4), center = At(1, 3);
        // Button 2 overdrives: the running flag clears and speed doubles, e.g. a basic speed of 5
        // gives 10.
        BoardInput.Click(BoardInput.Cell(1, 4), 2);
        Assert.True(camp.isOverdrive && !camp.isRunning);
        Assert.Equal(2 * camp.basicProduceSpeed, camp.realProduceSpeed);
        Assert.True(BoardInput.Cell(1, 4).buildingType_7_overdrive.activeSelf);

        // With one slot, overdriving a second building takes the slot and returns the first to
        // plain running.
        BoardInput.Click(BoardInput.Cell(1, 3), 2);
        Assert.True(center.isOverdrive);
        AssertRunning(camp);
        // Only the newest, center, holds the slot after the bump.
        Assert.Equal(new[] { center }, BuildingManager.instance.OverdriveBuildings);

        // Button 2 again on an overdriven building returns it to running and frees the slot.
        BoardInput.Click(BoardInput.Cell(1, 3), 2);
        AssertRunning(center);
        Assert.Empty(BuildingManager.instance.OverdriveBuildings);

        // The slot is free again, so Button2_over works, and Button2_run undoes it.
        Game.Click(CanvasButton(camp, "Button2_over"));
        Assert.True(camp.isOverdrive);
        Game.Click(CanvasButton(camp, "Button2_run"));
        AssertRunning(camp);
    }

    [Fact]
    public void ASwitchButtonTurnsAWholeColumnOrRowOffAndOn()
    {
        TestGame.Match(Dwarf);
        // Column switches are picked from XswitchButtons by x; row switches are found as
        // Dwalf_SwitchButton components under switchButtons by y.
        Button column1 = PartsManager.instance.XswitchButtons.First(b => b.x == 1).GetComponent<Button>();
        Button row4 = PartsManager.instance.switchButtons.GetComponentsInChildren<Dwalf_SwitchButton>().First(b => b.y == 4).GetComponent<Button>();
        // The visible column switches must be exactly the distinct x of the open cells in
        // ascending order, since the sequences are compared element by element.
        Assert.Equal(CellManager.Instance.cells.Where(c => c.isOpen).Select(c => c.lineX).Distinct().OrderBy(x => x),
                     PartsManager.instance.XswitchButtons.Where(b => b.gameObject.activeSelf).Select(b => b.x));

        // Column 1 holds (1,4) and (1,3), while (2,4) in column 2 must keep running; a second
        // click starts the column again.
        Game.Click(column1);
        AssertShutDown(At(1, 4));
        AssertShutDown(At(1, 3));
        AssertRunning(At(2, 4));
        Game.Click(column1);
        AssertRunning(At(1, 4));
        AssertRunning(At(1, 3));

        // Row 4 holds (1,4) and (2,4), so (1,3) keeps running.
        Game.Click(row4);
        AssertShutDown(At(1, 4));
        AssertShutDown(At(2, 4));
        AssertRunning(At(1, 3));
    }

    [Fact]
    public void DwarfBuildingsSpendTheirInputToMakePartsThatTheMeterShows()
    {
        TestGame.Match(Dwarf);
        PartsManager parts = PartsManager.instance;
        // The parts meter is shown for this commander from the start.
        Assert.True(parts.UIGroup.activeSelf);
        Building center = At(1, 3);
        Unit centerUnit = center.GetComponent<Unit>();
        float hp = centerUnit.currentHP;
        int cost = center.currentInputCost;
        // Input cost type 4 is taken from the building's own HP, as the check on currentHP below
        // shows.
        Assert.Equal(4, center.inputCostType);
        Assert.True(cost > 0);

        // The wait assumes one production cycle lasts 100 / basicProduceSpeed seconds, e.g. 4 s at
        // a speed of 25, with 0.2 s added to cover frame steps.
        TestGame.Run(100f / center.basicProduceSpeed + 0.2f);
        // Exactly one cycle's cost must have come off the HP, so a second cycle inside the wait
        // would fail here.
        Assert.Equal(hp - cost, centerUnit.currentHP);
        Assert.True(parts.currentPartsAmount > 0);
        // The meter text is the sprite tag followed by amount/limit, e.g. "<sprite=7>3/20" for 3
        // parts of a limit of 20.
        Assert.Equal("<sprite=7>" + parts.currentPartsAmount + "/" + parts.currentPartsLimit, parts.numberText.text);
    }

    [Fact]
    public void EachInputCostTypeIsSpentAndPartsStopAtTheLimit()
    {
        TestGame.Match(Dwarf);
        PartsManager parts = PartsManager.instance;
        GoldManager gold = GoldManager.Instance;
        // As the hand does: the new building starts (disabled) before a cell takes it.
        Building Place(string prefab, int x, int y)
        {
            Building b = Object.Instantiate(Prefabs.Get<Building>(prefab));
            Engine.Step(Game.FrameTime);
            BoardInput.Cell(x, y).AddCellBuilding(b);
            return b;
        }
        Building workshop = Place("PartsWorkshop", 3, 1);     // 1: gold into parts
        Building camp = At(1, 4);                              // 2: parts into a unit
        Building dormitory = Place("WorkerDormitory", 3, 2);  // 3: parts limit into gold
        Building janitor = Place("JanitorialDept", 3, 3);     // 5: empty cells

        // Each Produce call runs one cycle at once, without waiting for time to pass.
        int g = gold.currentGold;
        workshop.Produce();
        Assert.Equal(g - workshop.currentInputCost, gold.currentGold);
        // The check assumes the meter is empty here, so after one cycle the amount equals
        // produceParts.
        Assert.Equal(((PartsWorkshop)workshop).produceParts, parts.currentPartsAmount);

        int amount = parts.currentPartsAmount, army = UnitManager.instance.armyUnitList.Count;
        camp.Produce();
        Assert.Equal(amount - camp.currentInputCost, parts.currentPartsAmount);
        Assert.Equal(army + 1, UnitManager.instance.armyUnitList.Count);

        // The dormitory spends parts limit rather than parts, and pays out gold.
        int limit = parts.currentPartsLimit;
        g = gold.currentGold;
        dormitory.Produce();
        Assert.Equal(limit - dormitory.currentInputCost, parts.currentPartsLimit);
        Assert.True(gold.currentGold > g);

        // The janitor's input is counted in open cells, so that many must close.
        int open = CellManager.Instance.cells.Count(c => c.isOpen);
        janitor.Produce();
        Assert.Equal(open - janitor.currentInputCost, CellManager.Instance.cells.Count(c => c.isOpen));

        // Adding twice the limit must clamp the amount at the limit.
        parts.AddParts(parts.currentPartsLimit * 2);
        Assert.Equal(parts.currentPartsLimit, parts.currentPartsAmount);
        // With no gold left, the workshop's cycle must not take gold below zero.
        gold.SubGold(gold.currentGold);
        workshop.Produce();
        Assert.Equal(0, gold.currentGold);
    }
}
