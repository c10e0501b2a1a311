// J12 (JOBS.md): a placed building fills its progress at its speed and at 100 produces what its
// class says: gold, a unit (under the army limit), a cell, parts.
using System.Linq;
using Example;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ProductionTests
{
    static int Gold => GoldManager.Instance.currentGold;

    static Cell CellAt(int x, int y) => CellManager.Instance.cells.First(c => c.lineX == x && c.lineY == y);

    /// <summary>The shop deals <paramref name="name"/> on its first card; the player clicks the card, then cell (x, y).</summary>
    static Building Buy(string name, int x, int y)
    {
        Card card = CardShopManager.instance.card1;
        card.building = CardShopManager.instance.buildingList.First(b => b.name.StartsWith(name + "("));
        card.RefreshCard();
        Game.Click(card.GetComponent<Button>());
        Cell cell = CellAt(x, y);
        Camera cam = Camera.main;
        float pixelsPerUnit = 1080f / (2f * cam.orthographicSize);
        Vector3 world = cell.transform.position - cam.transform.position;
        Engine.MoveMouse(new Vector3(960f + world.x * pixelsPerUnit, 540f + world.y * pixelsPerUnit, 0f));
        Engine.MouseButton(0, true);
        Engine.Step(Game.FrameTime);
        Engine.MouseButton(0, false);
        Engine.Step(Game.FrameTime);
        return cell.currentCellBuilding;
    }

    /// <summary>Brings <paramref name="building"/> to the frame where its progress reaches 100.</summary>
    static void FinishCycle(Building building)
    {
        building.currentProgress = building.requireProgress - 0.01f;
        Engine.Step(Game.FrameTime);
    }

    [Fact]
    public void ABoughtHouseFillsAtItsSpeedAndPaysItsGoldWithAPopUp()
    {
        TestGame.Match();
        int gold = Gold;
        House house = (House)Buy("House", 2, 3);
        Assert.Equal(gold - house.goldCost, Gold);
        Assert.Equal(10f, house.realProduceSpeed);

        TestGame.Run(5f);
        Assert.InRange(house.currentProgress, 45f, 55f);
        // The frame its progress reaches 100 pays its gold (the start House keeps its own pace).
        float progress = house.currentProgress;
        gold = Gold;
        Assert.True(Game.RunUntil(() =>
        {
            if (house.currentProgress < progress) return true;
            progress = house.currentProgress;
            gold = Gold;
            return false;
        }, 6f));
        Assert.Equal(gold + house.basicGoldProduction, Gold);
        TMP_Text popUp = ProduceNumberController.instance.numberCanvas.GetComponentsInChildren<TextMeshProUGUI>()
            .Single(t => t.gameObject.activeSelf && t.transform.position.x == house.transform.position.x);
        Assert.Equal("<color=#FFFA5E>+10</color><sprite=0>", popUp.text);
        TestGame.Run(1.1f);
        Assert.False(popUp.gameObject.activeSelf);
    }

    [Fact]
    public void ARace1BuildingTakesItsNeighboursBonusAndKeepsItThroughTheRefreshes()
    {
        TestGame.Match();
        GoldManager.Instance.AddGold(1000);
        Building house = Buy("House", 2, 3);
        Assert.Equal(10f, house.realProduceSpeed);
        Buy("TownCenter", 3, 3);
        Assert.Equal(12f, house.realProduceSpeed);   // TownCenter: +20% to type-1 and type-3 neighbours
        TestGame.Run(2.1f);                          // two refreshes recompute it, not add to it
        Assert.Equal(12f, house.realProduceSpeed);
        Assert.Equal("120%", house.produceSpeedText.text);
    }

    [Fact]
    public void ACampSpawnsItsUnitBesideItUntilTheArmyLimit()
    {
        TestGame.Match();
        Building barracks = BuildingManager.instance.buildingList.First(b => b is Barracks);
        UnitManager units = UnitManager.instance;
        int count = units.armyUnitList.Count;
        FinishCycle(barracks);
        Unit soldier = units.armyUnitList.Last();
        Assert.Equal(count + 1, units.armyUnitList.Count);
        Assert.Equal(Faction.Army, soldier.faction);
        Assert.Equal("UnitName_1", soldier.nameKey);
        Assert.InRange(Vector3.Distance(barracks.transform.position, soldier.transform.position), 0.3f, 0.7f);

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
        int open = CellManager.Instance.cells.Count(c => c.isOpen);
        FinishCycle(monument);
        Assert.Equal(open + 1, CellManager.Instance.cells.Count(c => c.isOpen));
    }

    [Fact]
    public void ADwarfResearchCenterPaysItsInputInHPAndAddsParts()
    {
        TestGame.Match(21);
        ResearchCenter center = BuildingManager.instance.buildingList.OfType<ResearchCenter>().Single();
        Unit unit = center.GetComponent<Unit>();
        float hp = unit.currentHP;
        int parts = PartsManager.instance.currentPartsAmount;
        FinishCycle(center);
        Assert.Equal(hp - center.currentInputCost, unit.currentHP);
        Assert.Equal(parts + center.produceParts, PartsManager.instance.currentPartsAmount);
    }
}
