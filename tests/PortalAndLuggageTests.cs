// J28: the demon portal (PortalManager's surge / sacrifice cycle) and the luggage event.
using System.Linq;
using Example;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays matches as commander 11, which has the demon portal, and as commander 2, which does not,
/// and checks the portal's progress cycle, its surge at half progress, the sacrifice at its end and
/// the luggage summoned when an army building dies. Buildings are placed with a free reward card
/// and a mouse click on a cell, with world positions turned into screen pixels by the main camera.
/// Time passes through RunUntil or TestGame.Run with limits in seconds, and state is read from the
/// managers' public fields.
/// </summary>
public class PortalAndLuggageTests
{
    /// <summary>
    /// Cells are matched by column lineX and row lineY; First throws if no cell has that pair.
    /// </summary>
    static Cell CellAt(int x, int y) => CellManager.Instance.cells.First(c => c.lineX == x && c.lineY == y);

    static void MouseTo(Vector3 world)
    {
        // WorldToScreenPoint gives pixel coordinates from the bottom-left corner; z is set to 0
        // for the engine's mouse position.
        Vector2 screen = RectTransformUtility.WorldToScreenPoint(Camera.main, world);
        Engine.MoveMouse(new Vector3(screen.x, screen.y, 0f));
    }

    /// <summary>A free reward card for <paramref name="prefab"/>, clicked, then the building clicked onto cell (x, y).</summary>
    static Building PlaceRewardBuilding(string prefab, int x, int y)
    {
        // The step lets the new card appear; the first active card is then used, with Onclick
        // called directly rather than through a Button.
        RewardCardManager.Instance.AddRewardBuilding(Prefabs.Get<Building>(prefab));
        Engine.Step(Game.FrameTime);
        RewardCardManager.Instance.rewardCards.First(c => c.gameObject.activeSelf).Onclick();
        MouseTo(CellAt(x, y).transform.position);
        // Press and release are a frame apart so placement sees a whole click over the cell; the
        // result is whatever then occupies it, null if nothing was placed.
        Engine.MouseButton(0, true);
        Engine.Step(Game.FrameTime);
        Engine.MouseButton(0, false);
        Engine.Step(Game.FrameTime);
        return CellAt(x, y).currentCellBuilding;
    }

    static void Kill(Unit unit)
    {
        // Damage equal to current HP brings it to zero; the step lets death handling, such as the
        // luggage summon, run.
        unit.TakeDamage(unit.currentHP);
        Engine.Step(Game.FrameTime);
    }

    [Fact]
    public void DemonPortalSurgesAtHalfThenSendsTheSacrificedUnitsOutOfThePortal()
    {
        // Commander 11's match starts with a SoulWell on (1, 3), as asserted below; the ImpCamp
        // goes right of it on (2, 3).
        TestGame.Match(11);
        PortalManager portal = PortalManager.instance;
        Building well = CellAt(1, 3).currentCellBuilding;
        Building camp = PlaceRewardBuilding("ImpCamp", 2, 3);
        PlaceRewardBuilding("CircleofFury", 3, 1);
        Assert.IsType<SoulWell>(well);
        Assert.IsType<ImpCamp>(camp);

        // Waits up to 15 s for progress near half: before the surge the camp holds no souls and
        // shows buildingType_4_1.
        Game.RunUntil(() => portal.currentProgress >= 0.45f, 15f);
        Assert.Equal(0, camp.currentSoul);
        Assert.True(camp.currentCell.buildingType_4_1.activeSelf);

        // The surge at half, left column first: the well gives its row 10 souls each, then the
        // camp right of it siphons the well.
        Game.RunUntil(() => portal.currentProgress >= 0.5f, 5f);
        // After the surge the well holds 0 and the camp 20, and still no imps exist: souls become
        // units only at the cycle's end.
        Assert.Equal(0, well.currentSoul);
        Assert.Equal(20, camp.currentSoul);
        Assert.True(camp.currentCell.buildingType_4_2.activeSelf);
        Assert.Empty(UnitManager.instance.armyUnitList.OfType<Imp>());

        // The sacrifice at the end: 20 souls at cost 10 are two imps, out of the portal with the
        // circle's +10% HP.
        Game.RunUntil(() => portal.currentProgress < 0.5f, 15f);
        // Progress dropping below half marks the end of the cycle and the start of the next.
        Imp[] imps = UnitManager.instance.armyUnitList.OfType<Imp>().ToArray();
        Assert.Equal(2, imps.Length);
        // Each imp appears within 0.6 units of the portal.
        Assert.All(imps, imp => Assert.InRange(Vector2.Distance(imp.transform.position, portal.portalPosition.position), 0f, 0.6f));
        // The circle's bonus rounds up: for a basic HP of 25, 2.5 becomes 3, giving max HP 28.
        Assert.All(imps, imp => Assert.Equal(imp.basicHP + Mathf.Ceil(imp.basicHP * 0.1f), imp.maxHP));
        // The sacrifice empties the camp and returns it to buildingType_4_1.
        Assert.Equal(0, camp.currentSoul);
        Assert.True(camp.currentCell.buildingType_4_1.activeSelf);
    }

    [Fact]
    public void Commander11SkillSurgesEveryBuildingAtOnceAndLengthensTheCycle()
    {
        TestGame.Match(11);
        PortalManager portal = PortalManager.instance;
        Building well = CellAt(1, 3).currentCellBuilding;
        // Waits for a skill charge and for the half-way surge to have passed, so the skill's gain
        // is not mixed with the cycle's.
        Game.RunUntil(() => CommanderManager.instance.currentCommander.skillcurrentCount > 0 && portal.currentProgress > 0.5f, 15f);
        int souls = well.currentSoul;

        // E uses the skill: every building surges at once, so the well gains another 10, and the
        // cycle time becomes 21 s.
        Engine.PressKey(KeyCode.E);
        Engine.Step(Game.FrameTime);

        Assert.Equal(souls + 10, well.currentSoul);
        Assert.Equal(21f, portal.requireTime);
        // The countdown rounds the remaining time up: at progress 0.6, 21 × 0.4 = 8.4 shows as
        // "9s".
        Assert.Equal(Mathf.CeilToInt(21f * (1f - portal.currentProgress)) + "s", portal.timeText.text);
    }

    [Fact]
    public void PortalStandsRightOfTheOpenCellsAndShowsItsTipOnHover()
    {
        TestGame.Match(11);
        Transform portal = PortalManager.instance.portalPosition;
        float lastOpenX = CellManager.Instance.cells.Where(c => c.isOpen).Max(c => c.transform.position.x);
        // The portal stands 2 world units right of the rightmost open cell, compared to 3 decimal
        // places.
        Assert.Equal(lastOpenX + 2f, portal.position.x, 3);

        // Hovering the portal's world position shows its tip.
        MouseTo(portal.position);
        Engine.Step(Game.FrameTime);
        Assert.True(TipsManager.instance.portalTip.activeSelf);
    }

    [Fact]
    public void PortalStaysIdleAndHiddenForOtherRaces()
    {
        TestGame.Match(2);
        PortalManager portal = PortalManager.instance;
        // After a second of play progress is still 0, and the bar, timer and portal are inactive.
        TestGame.Run(1f);
        Assert.Equal(0f, portal.currentProgress);
        Assert.False(portal.progressBar_2.gameObject.activeSelf);
        Assert.False(portal.timeText.gameObject.activeSelf);
        Assert.False(portal.portalPosition.gameObject.activeSelf);

        // Hovering where the hidden portal stands shows no tip.
        MouseTo(portal.portalPosition.position);
        Engine.Step(Game.FrameTime);
        Assert.False(TipsManager.instance.portalTip.activeSelf);
    }

    [Fact]
    public void DyingArmyBuildingSummonsLuggageThatLastsItsLifeTime()
    {
        TestGame.Match(2);
        LuggageManager luggage = BuildingManager.instance.luggageManager;
        luggage.luggageLifeTime = 2f;   // the scene's 120 s, shortened

        // Killing the first building in buildingList triggers the summon; Single fails if no
        // luggage or more than one appears.
        Kill(BuildingManager.instance.buildingList[0].GetComponent<Unit>());
        Luggage unit = UnitManager.instance.armyUnitList.OfType<Luggage>().Single();
        Assert.Equal(Faction.Army, unit.faction);
        Assert.True(luggage.isluggageAlive);
        Assert.True(luggage.alert.activeSelf);
        // The text ends with the remaining lifetime, 2, in a colour tag.
        Assert.EndsWith("<color=#83FF86>2</color>", luggage.text.text);
        // 1000 damage leaves the luggage at full HP, so it cannot be killed while its lifetime
        // runs.
        unit.TakeDamage(1000f);
        Assert.Equal(unit.maxHP, unit.currentHP);

        // 2.2 s outlasts the 2 s lifetime: the luggage leaves the army list, is marked done, its
        // alert hides and its text becomes the expired string.
        TestGame.Run(2.2f);
        Assert.False(luggage.isluggageAlive);
        Assert.True(luggage.isluggageDone);
        Assert.Equal(LanguageDynamic.CombineText("Main_Luggage_Expired"), luggage.text.text);
        Assert.False(luggage.alert.activeSelf);
        Assert.DoesNotContain(unit, UnitManager.instance.armyUnitList);
    }

    [Fact]
    public void OnlyTheFirstArmyBuildingDeathSummonsLuggage()
    {
        TestGame.Match(2);
        // An enemy tower's death summons nothing.
        Kill(GameManager.Instance.enemyTower.First());
        Assert.Empty(UnitManager.instance.armyUnitList.OfType<Luggage>());

        // buildingList[0] is read again for each kill; two army buildings die, yet only one
        // luggage comes, and luggageLeft is then 0.
        Kill(BuildingManager.instance.buildingList[0].GetComponent<Unit>());
        Kill(BuildingManager.instance.buildingList[0].GetComponent<Unit>());
        Assert.Single(UnitManager.instance.armyUnitList.OfType<Luggage>());
        Assert.Equal(0, BuildingManager.instance.luggageManager.luggageLeft);
    }
}
