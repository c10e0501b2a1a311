// J12 (JOBS.md): a placed building fills its progress at its speed and at 100 produces what its
// class says: gold, a unit (under the army limit), a cell, parts.
using System.Linq;
using Example;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Checks production in a match: progress filling at realProduceSpeed and, once it reaches
/// requireProgress, the output of each building kind: gold with a pop-up number, a spawned unit, an
/// opened cell, a change in commander scale, or parts paid for with HP. Buildings come from the
/// shop's first card, paid in gold, or from a free reward card, and are placed with a click on a
/// cell. FinishCycle jumps a building to just short of its goal so one frame completes the cycle,
/// which keeps the tests independent of exact speeds.
/// </summary>
public class ProductionTests
{
    static int Gold => GoldManager.Instance.currentGold;

    static Cell CellAt(int x, int y) => CellManager.Instance.cells.First(c => c.lineX == x && c.lineY == y);

    /// <summary>The shop deals <paramref name="name"/> on its first card; the player clicks the card, then cell (x, y).</summary>
    static Building Buy(string name, int x, int y)
    {
        Card card = CardShopManager.instance.card1;
        // Matching on name + "(" means "House" finds only a name that continues with "(", not one
        // that merely starts with House and goes on with other letters.
        card.building = CardShopManager.instance.buildingList.First(b => b.name.StartsWith(name + "("));
        // RefreshCard updates the card for its new building before it is clicked.
        card.RefreshCard();
        Game.Click(card.GetComponent<Button>());
        Cell cell = CellAt(x, y);
        Camera cam = Camera.main;
        // Maps the cell to pixels by hand for a 1920 x 1080 screen: an orthographic camera spans 2
        // × orthographicSize units over 1080 pixels, with the camera at the centre (960, 540). For
        // size 5 that is 108 pixels per unit, so a cell 1 unit right of the camera lands at x
        // 1068.
        float pixelsPerUnit = 1080f / (2f * cam.orthographicSize);
        Vector3 world = cell.transform.position - cam.transform.position;
        Engine.MoveMouse(new Vector3(960f + world.x * pixelsPerUnit, 540f + world.y * pixelsPerUnit, 0f));
        // Press and release in separate frames make one click; the building now on the cell is
        // returned, null if none was placed.
        Engine.MouseButton(0, true);
        Engine.Step(Game.FrameTime);
        Engine.MouseButton(0, false);
        Engine.Step(Game.FrameTime);
        return cell.currentCellBuilding;
    }

    /// <summary>A reward card of <paramref name="name"/>, placed free on cell (x, y).</summary>
    static Building Reward(string name, int x, int y)
    {
        RewardCardManager.Instance.AddRewardBuilding(Prefabs.Get<Building>(name));
        Engine.Step(Game.FrameTime);
        // Clicks reward card 0, which the test takes to be the one just added, and places through
        // BoardInput.
        Game.Click(RewardCardManager.Instance.rewardCards[0].GetComponent<Button>());
        BoardInput.Click(BoardInput.Cell(x, y));
        return BoardInput.Cell(x, y).currentCellBuilding;
    }

    /// <summary>
    /// Keeps only active texts whose x equals the building's exactly, so pop-ups from other
    /// buildings are left out; inactive ones are skipped, so the list empties once a pop-up is
    /// hidden.
    /// </summary>
    static string[] GoldPopUps(Building at) => ProduceNumberController.instance.numberCanvas.GetComponentsInChildren<TextMeshProUGUI>()
        .Where(t => t.gameObject.activeSelf && t.transform.position.x == at.transform.position.x).Select(t => t.text).ToArray();

    /// <summary>Brings <paramref name="building"/> to the frame where its progress reaches 100.</summary>
    static void FinishCycle(Building building)
    {
        // 0.01 short of requireProgress, so any gain of at least 0.01 in the next frame completes
        // exactly one cycle.
        building.currentProgress = building.requireProgress - 0.01f;
        Engine.Step(Game.FrameTime);
    }

    [Fact]
    public void ABoughtHouseFillsAtItsSpeedAndPaysItsGoldWithAPopUp()
    {
        TestGame.Match();
        int gold = Gold;
        House house = (House)Buy("House", 2, 3);
        // Buying costs goldCost, and a lone House fills at 10 progress per second.
        Assert.Equal(gold - house.goldCost, Gold);
        Assert.Equal(10f, house.realProduceSpeed);

        TestGame.Run(5f);
        // 5 s at 10 per second is about 50, with frame steps allowing some slack.
        Assert.InRange(house.currentProgress, 45f, 55f);
        // The frame its progress reaches 100 pays its gold (the start House keeps its own pace).
        float progress = house.currentProgress;
        gold = Gold;
        // Each frame records progress and gold; the first frame in which progress falls is the
        // wrap past 100, so the gold then must equal the previous frame's gold plus
        // basicGoldProduction, all within 6 s.
        Assert.True(Game.RunUntil(() =>
        {
            if (house.currentProgress < progress) return true;
            progress = house.currentProgress;
            gold = Gold;
            return false;
        }, 6f));
        Assert.Equal(gold + house.basicGoldProduction, Gold);
        Assert.Equal(new[] { "<color=#FFFA5E>+10</color><sprite=0>" }, GoldPopUps(house));
        // 1.1 s later the pop-up is no longer active.
        TestGame.Run(1.1f);
        Assert.Empty(GoldPopUps(house));
    }

    [Fact]
    public void ARace1BuildingTakesItsNeighboursBonusAndKeepsItThroughTheRefreshes()
    {
        TestGame.Match();
        // 1000 extra gold covers both purchases.
        GoldManager.Instance.AddGold(1000);
        Building house = Buy("House", 2, 3);
        Assert.Equal(10f, house.realProduceSpeed);
        Buy("TownCenter", 3, 3);
        Assert.Equal(12f, house.realProduceSpeed);   // TownCenter: +20% to type-1 and type-3 neighbours
        TestGame.Run(2.1f);                          // two refreshes recompute it, not add to it
        Assert.Equal(12f, house.realProduceSpeed);
        // The text shows speed against the base: 12 / 10 = 120%.
        Assert.Equal("120%", house.produceSpeedText.text);
    }

    [Fact]
    public void ACampSpawnsItsUnitBesideItUntilTheArmyLimit()
    {
        TestGame.Match();
        // Uses the match's starting Barracks rather than buying one.
        Building barracks = BuildingManager.instance.buildingList.First(b => b is Barracks);
        UnitManager units = UnitManager.instance;
        int count = units.armyUnitList.Count;
        FinishCycle(barracks);
        Unit soldier = units.armyUnitList.Last();
        Assert.Equal(count + 1, units.armyUnitList.Count);
        Assert.Equal(Faction.Army, soldier.faction);
        Assert.Equal("UnitName_1", soldier.nameKey);
        // The new soldier stands 0.3 to 0.7 units from the barracks.
        Assert.InRange(Vector3.Distance(barracks.transform.position, soldier.transform.position), 0.3f, 0.7f);

        // With the limit equal to the current count, the next cycle spawns nothing and shows
        // unitLimitText instead.
        units.armyUnitLimit = units.armyUnitList.Count;
        FinishCycle(barracks);
        Assert.Equal(count + 1, units.armyUnitList.Count);
        Assert.True(units.unitLimitText.activeSelf);
    }

    [Fact]
    public void AMonumentOpensACellEachCycle()
    {
        TestGame.Match();
        GoldManager.Instance.AddGold(1000);
        Building monument = Buy("Monument", 2, 3);
        // Open cells are counted before the cycle; exactly one more must open.
        int open = CellManager.Instance.cells.Count(c => c.isOpen);
        FinishCycle(monument);
        Assert.Equal(open + 1, CellManager.Instance.cells.Count(c => c.isOpen));
    }

    [Fact]
    public void EachBattleCryOfABlackMarketPaysItsGoldAndTheBonusOfEachEnabledBarnBesideIt()
    {
        TestGame.Match();
        RelicManager.instance.ExecuteRelicEffect(RelicManager.instance.GetRelicById(11));   // two battle cries
        // The Barn on (2, 2) sits beside the market on (2, 3); placing the market fires its battle
        // cry twice, each paying one +305 pop-up.
        Reward("Barn", 2, 2);
        Building market = Reward("BlackMarket", 2, 3);
        Assert.Equal(new[] { "<color=#FFFA5E>+305</color><sprite=0>", "<color=#FFFA5E>+305</color><sprite=0>" }, GoldPopUps(market));
    }

    [Fact]
    public void Commander2sCrystalGrowsTheCommanderAndEveryCrystalShowsTheTotalBonusAsAPercent()
    {
        TestGame.Match(2);
        Building crystal = Reward("Crystal_2", 2, 3);
        FinishCycle(crystal);
        Commander_2 commander = CommanderManager.instance.currentCommander.GetComponent<Commander_2>();
        // One crystal cycle raises the commander's scale to 1 + 0.05 × 0.56 ≈ 1.028, compared to 4
        // decimal places.
        Assert.Equal(1f + 0.05f * 0.56f, commander.currentScale, 4);
        // The description ends with the total bonus of all crystals, 5%.
        Assert.EndsWith("<color=#83FF86>5%</color>", crystal.specialDescText);
    }

    [Fact]
    public void ADwarfResearchCenterPaysItsInputInHPAndAddsParts()
    {
        TestGame.Match(21);
        // Commander 21's match starts with exactly one ResearchCenter; Single fails otherwise.
        ResearchCenter center = BuildingManager.instance.buildingList.OfType<ResearchCenter>().Single();
        Unit unit = center.GetComponent<Unit>();
        float hp = unit.currentHP;
        int parts = PartsManager.instance.currentPartsAmount;
        FinishCycle(center);
        // One cycle takes currentInputCost from the building's own Unit HP and adds produceParts
        // parts.
        Assert.Equal(hp - center.currentInputCost, unit.currentHP);
        Assert.Equal(parts + center.produceParts, PartsManager.instance.currentPartsAmount);
    }
}
