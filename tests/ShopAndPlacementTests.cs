// J10 and J11 (JOBS.md): buying a shop card and placing its building with the mouse, refreshing
// the shop by its button and the R key, and the free reward cards of RewardCardManager.
using System.Collections.Generic;
using System.Linq;
using Example;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Plays matches through the same clicks, keys and mouse moves a player uses, and checks the card
/// shop end to end. Buying a shop card puts its building in the hand and lights free cells. A left
/// click on a free cell places the building, takes its gold and deals the shop again. The tests
/// also cover refused buys, cancelling with a right click, refreshing by button or R (free
/// refreshes first, then a cost that falls over time) and free reward cards with their waiting
/// queue. Each test starts a fresh game, and the static accessors read the singletons anew on every
/// use, so every read shows the live state. BoardInput turns a cell into a screen point and steps a
/// frame after each press and release, so the game sees each edge.
/// </summary>
public class ShopAndPlacementTests
{
    static CardShopManager Shop => CardShopManager.instance;
    static HandManager Hand => HandManager.instance;
    /// <summary>
    /// Read at each use, so a local copy such as `gold` taken earlier is the before-value that
    /// later asserts compare against.
    /// </summary>
    static int Gold => GoldManager.Instance.currentGold;
    /// <summary>
    /// A new array on each call, always the four shop slots in order; AssertADeal and the refresh
    /// test rely on exactly four.
    /// </summary>
    static Card[] ShopCards => new[] { Shop.card1, Shop.card2, Shop.card3, Shop.card4 };

    /// <summary>A match with a commander that a fresh save still has locked (as a save that unlocked it).</summary>
    static void MatchWith(int commanderId)
    {
        TestGame.ChooseCommander();
        Commander commander = SaveData.instance.GetCommanderByID(commanderId);
        // Set on the save's commander object before selection, so SetCommander accepts a commander
        // a fresh save would refuse.
        commander.isUnlock = true;
        CommanderSelection.instance.SetCommander(commander);
        Game.ToGameScene();
    }

    static void Press(KeyCode key)
    {
        Engine.PressKey(key);
        // The press only reaches the game's input handling once a frame is stepped.
        Engine.Step(Game.FrameTime);
    }

    [Fact]
    public void BuyingAShopCardPutsItsBuildingOnTheCursorAndAClickOnAnEmptyCellPlacesItForItsGold()
    {
        TestGame.Match();
        Card card = Shop.card1;
        int cost = card.goldCost, gold = Gold;
        // A successful buy hides the card's slot and hands over a building whose nameKey matches
        // the card's.
        Game.Click(card.GetComponent<Button>());
        Building inHand = Hand.currentBuyBuilding;
        Assert.NotNull(inHand);
        Assert.Equal(card.building.nameKey, inHand.nameKey);
        Assert.False(card.gameObject.activeSelf);
        // Every cell shows its green mask exactly when it holds no building, marking the cells
        // where the building may go.
        Assert.All(CellManager.Instance.cells, c => Assert.Equal(c.currentCellBuilding == null, c.greenMask.activeSelf));

        Cell cell = BoardInput.Cell(2, 2);
        BoardInput.MoveTo(cell);
        // One frame lets the building in hand follow the cursor onto the cell's position before
        // the click.
        Engine.Step(Game.FrameTime);
        Assert.Equal(cell.transform.position, inHand.transform.position);
        // Placing sets the links both ways (cell to building and building to cell), enables the
        // building, lists it in BuildingManager, charges the cost and clears the hand and every
        // mask.
        BoardInput.Click(cell);

        Assert.Same(inHand, cell.currentCellBuilding);
        Assert.Same(cell, inHand.currentCell);
        Assert.Equal(BuildingState.Enable, inHand.buildingState);
        Assert.Contains(inHand, BuildingManager.instance.buildingList);
        Assert.Equal(gold - cost, Gold);
        Assert.False(Hand.isOccupied());
        Assert.All(CellManager.Instance.cells, c => Assert.False(c.greenMask.activeSelf));
        // The shop was dealt again: the bought slot is back with a card.
        Assert.True(card.gameObject.activeSelf);
        // After the redeal the shop's mask is hidden as well.
        Assert.False(Shop.mask.activeSelf);
    }

    [Fact]
    public void ACardIsRefusedWhenGoldIsShortOrTheHandIsBusy()
    {
        TestGame.Match();
        // Leaves exactly one gold short of card1's cost: with 100 gold and a cost of 30 it
        // subtracts 71, leaving 29.
        GoldManager.Instance.SubGold(Gold - (Shop.card1.goldCost - 1));
        Game.Click(Shop.card1.GetComponent<Button>());
        Assert.Null(Hand.currentBuyBuilding);
        Assert.True(Shop.card1.gameObject.activeSelf);

        // With gold plentiful, the only thing left to refuse the second card is the busy hand.
        GoldManager.Instance.AddGold(1000);
        Game.Click(Shop.card1.GetComponent<Button>());
        Building first = Hand.currentBuyBuilding;
        Game.Click(Shop.card2.GetComponent<Button>());
        Assert.Same(first, Hand.currentBuyBuilding);
        // The hand keeps the first card as the one being bought, and card2's slot stays shown.
        Assert.Same(Shop.card1, Hand.cardOnBuying);
        Assert.True(Shop.card2.gameObject.activeSelf);
    }

    [Fact]
    public void AnOccupiedCellKeepsTheBuildingInHandAndARightClickGivesTheCardBack()
    {
        TestGame.Match();
        int gold = Gold;
        Card card = Shop.card3;
        Game.Click(card.GetComponent<Button>());
        Building inHand = Hand.currentBuyBuilding;
        // A start building's cell is certain to be occupied in a fresh match.
        Cell occupied = BuildingManager.instance.buildingList[0].currentCell;
        Building there = occupied.currentCellBuilding;
        BoardInput.Click(occupied);
        // Clicking an occupied cell leaves both the cell's building and the building in hand
        // unchanged.
        Assert.Same(there, occupied.currentCellBuilding);
        Assert.Same(inHand, Hand.currentBuyBuilding);

        // Button 1 is the right button; the right click cancels the buy.
        BoardInput.Click(occupied, 1);
        Assert.Null(Hand.currentBuyBuilding);
        // Compares with == instead of Assert.Null, so a destroyed building counts as null under
        // UnityEngine.Object's equality.
        Assert.True(inHand == null);
        Assert.True(card.gameObject.activeSelf);
        // Gold ends where it started, so a cancelled buy costs nothing in the end, and the card's
        // slot is shown again.
        Assert.Equal(gold, Gold);
        Assert.All(CellManager.Instance.cells, c => Assert.False(c.greenMask.activeSelf));
    }

    [Fact]
    public void Commander24BuysOnCreditWhileItHasGold()
    {
        MatchWith(24);
        Card card = Shop.card1;
        int cost = card.goldCost;
        // Leaves 1 gold, less than the card's cost, yet this commander may still buy.
        GoldManager.Instance.SubGold(Gold - 1);
        Game.Click(card.GetComponent<Button>());
        BoardInput.Click(BoardInput.Cell(3, 1));
        Assert.NotNull(BoardInput.Cell(3, 1).currentCellBuilding);
        // Gold goes negative: with a cost of 30 it ends at -29.
        Assert.Equal(1 - cost, Gold);

        Game.Click(Shop.card2.GetComponent<Button>());
        // Once gold is below one, a second buy is refused, so credit is given only while some gold
        // remains.
        Assert.Null(Hand.currentBuyBuilding);
    }

    [Fact]
    public void TheRefreshButtonAndRDealFourNewCardsFreeAtFirstThenForACostThatFalls()
    {
        TestGame.Match();
        Button refresh = Shop.refreshUI.GetComponent<Button>();
        // The test needs at least one free refresh; with none, `dealt` stays at four buildings and
        // the count assert fails.
        int gold = Gold, free = Shop.freeRefreshCount;
        var dealt = new HashSet<Building>(ShopCards.Select(c => c.building));
        for (int i = 0; i < free; i++)
        {
            Game.Click(refresh);
            AssertADeal();
            foreach (Card c in ShopCards) dealt.Add(c.building);
        }
        // More than four distinct buildings over all deals shows the refreshes dealt new cards,
        // not the same four again.
        Assert.True(dealt.Count > 4);
        Assert.Equal(gold, Gold);
        Assert.Equal(0, Shop.freeRefreshCount);
        int cost = Shop.basicRefreshCost;
        // Once the free refreshes run out, the price starts at basicRefreshCost.
        Assert.Equal(cost, Shop.currentRefreshCost);

        // Just past two seconds, so the cost has fallen by two steps: a basic cost of 10 with a
        // speed of 2 gives 6.
        TestGame.Run(2.05f);
        int fallen = cost - 2 * Shop.refreshCostReduceSpeed;
        Assert.Equal(fallen, Shop.currentRefreshCost);
        Press(KeyCode.R);
        AssertADeal();
        // R pays the fallen price, not the basic one, and the price then resets to
        // basicRefreshCost.
        Assert.Equal(gold - fallen, Gold);
        Assert.Equal(cost, Shop.currentRefreshCost);
    }

    // Four distinct cards, none rarer than the shop level.
    static void AssertADeal()
    {
        // Four distinct buildings among the four slots, with no building repeated in one deal.
        Assert.Equal(4, ShopCards.Select(c => c.building).Distinct().Count());
        Assert.All(ShopCards, c => Assert.True(c.building.rare <= LevelManager.instance.currentLevel));
    }

    [Fact]
    public void RIsRefusedWithTheHandBusyRelic6Commander20PastType3OrTheMatchOver()
    {
        MatchWith(20);
        Commander_20 commander = CommanderManager.instance.currentCommander.GetComponent<Commander_20>();
        // The decrements below need at least two free refreshes, because a refused R leaves the
        // count where it was.
        int free = Shop.freeRefreshCount;

        // With a building in hand, R is refused and no free refresh is used.
        Game.Click(Shop.card1.GetComponent<Button>());
        Press(KeyCode.R);
        Assert.Equal(free, Shop.freeRefreshCount);
        // The right click cancels the buy, and R then goes through.
        BoardInput.Click(BoardInput.Cell(4, 5), 1);
        Press(KeyCode.R);
        Assert.Equal(--free, Shop.freeRefreshCount);

        // Commander 20 with type 4 refuses R, while type 3 allows it.
        commander.type = 4;
        Press(KeyCode.R);
        Assert.Equal(free, Shop.freeRefreshCount);
        commander.type = 3;
        Press(KeyCode.R);
        Assert.Equal(--free, Shop.freeRefreshCount);

        Relic relic6 = RelicManager.instance.GetRelicById(6);
        // With relic 6 in effect, R is refused. Taking it out of activeRelics straight afterwards
        // lifts the block for the end-of-match check.
        RelicManager.instance.ExecuteRelicEffect(relic6);
        Press(KeyCode.R);
        Assert.Equal(free, Shop.freeRefreshCount);
        RelicManager.instance.activeRelics.Remove(relic6);

        // Once the match has been lost, R does nothing.
        GameManager.Instance.GameEndFail();
        Press(KeyCode.R);
        Assert.Equal(free, Shop.freeRefreshCount);
    }

    [Fact]
    public void ARewardCardPutsItsBuildingOnTheCursorAndPlacingItIsFreeAndUsesTheCard()
    {
        TestGame.Match();
        RewardCardManager rewards = RewardCardManager.Instance;
        Building bank = Prefabs.Get<Building>("Bank");
        // Queues the Bank twice; the frame step lets the reward slots show them.
        rewards.AddRewardBuilding(bank, 2);
        Engine.Step(Game.FrameTime);
        Card card = rewards.rewardCards[0];
        // Five reward slots, and only the first two are shown, one for each queued Bank.
        Assert.Equal(new[] { true, true, false, false, false }, rewards.rewardCards.Select(c => c.gameObject.activeSelf));
        Assert.True(card.isRewardCard);
        // A reward card carries a gold cost of 0 and is marked as a reward.
        Assert.Equal(0, card.goldCost);
        Assert.Equal(bank.nameKey, card.building.nameKey);

        int gold = Gold;
        // Snapshots the shop, because placing a reward must not deal the shop again, unlike a
        // bought card.
        List<Building> shopBuildings = ShopCards.Select(c => c.building).ToList();
        Game.Click(card.GetComponent<Button>());
        Building inHand = Hand.currentBuyBuilding;
        Assert.Equal(bank.nameKey, inHand.nameKey);
        // A reward card in hand does not raise the shop's mask.
        Assert.False(Shop.mask.activeSelf);
        Cell cell = BoardInput.Cell(3, 2);
        BoardInput.Click(cell);

        Assert.Same(inHand, cell.currentCellBuilding);
        Assert.Equal(BuildingState.Enable, inHand.buildingState);
        Assert.Equal(gold, Gold);
        // Placing the building uses one reward card: one of the two slots is hidden again.
        Assert.Equal(new[] { true, false, false, false, false }, rewards.rewardCards.Select(c => c.gameObject.activeSelf));
        Assert.Equal(shopBuildings, ShopCards.Select(c => c.building));
    }

    [Fact]
    public void RewardsBeyondTheSlotsWaitTheirTurnAndACancelledRewardKeepsItsCard()
    {
        TestGame.Match();
        RewardCardManager rewards = RewardCardManager.Instance;
        // Adding as many Houses as there are slots fills them all, and the Bank waits behind them.
        int slots = rewards.rewardCards.Count;
        rewards.AddRewardBuilding(Prefabs.Get<Building>("House"), slots);
        rewards.AddRewardBuilding(Prefabs.Get<Building>("Bank"));
        Engine.Step(Game.FrameTime);
        // BuildingName_1 is the House's nameKey as these asserts use it, so every slot shows a
        // House and none the Bank.
        Assert.All(rewards.rewardCards, c => Assert.Equal("BuildingName_1", c.building.nameKey));

        Card last = rewards.rewardCards[slots - 1];
        Game.Click(last.GetComponent<Button>());
        BoardInput.Click(BoardInput.Cell(4, 4), 1);
        // Cancelling a reward with a right click leaves its card shown and unchanged.
        Assert.True(last.gameObject.activeSelf);
        Assert.Equal("BuildingName_1", last.building.nameKey);

        Game.Click(rewards.rewardCards[0].GetComponent<Button>());
        BoardInput.Click(BoardInput.Cell(4, 4));
        // Using the first card frees a slot. The Houses move up and the waiting Bank
        // (BuildingName_2) arrives in the last slot, so every slot is shown again.
        Assert.All(rewards.rewardCards, c => Assert.True(c.gameObject.activeSelf));
        Assert.Equal("BuildingName_2", last.building.nameKey);
    }
}

/// <summary>The mouse on the board: a cell's screen point through the main camera, clicks and drags.</summary>
static class BoardInput
{
    /// <summary>
    /// Finds the cell by its lineX and lineY indices; Enumerable.First throws if no cell matches.
    /// </summary>
    public static Cell Cell(int x, int y) => CellManager.Instance.cells.First(c => c.lineX == x && c.lineY == y);

    public static Vector3 ScreenPoint(Vector3 world)
    {
        Camera cam = Camera.main;
        // The screen's 1080 pixels of height cover twice the orthographic size in world units: at
        // size 5 that is 1080 / 10 = 108 pixels per unit.
        float pixelsPerUnit = 1080f / (2f * cam.orthographicSize);
        // Measures from the camera's position, placed at the screen center (960, 540). A point 1
        // unit right of the camera at size 5 lands at x = 960 + 108 = 1068.
        return new Vector3(960f + (world.x - cam.transform.position.x) * pixelsPerUnit, 540f + (world.y - cam.transform.position.y) * pixelsPerUnit, 0f);
    }

    /// <summary>
    /// Only moves the pointer; callers step a frame before the game sees the new position.
    /// </summary>
    public static void MoveTo(Cell cell) => Engine.MoveMouse(ScreenPoint(cell.transform.position));

    /// <summary>Presses and releases <paramref name="button"/> (0 left, 1 right, 2 middle) over the cell.</summary>
    public static void Click(Cell cell, int button = 0)
    {
        MoveTo(cell);
        Engine.MouseButton(button, true);
        // Press and release fall in separate frames, so the game sees the button go down and then
        // come up.
        Engine.Step(Game.FrameTime);
        Engine.MouseButton(button, false);
        Engine.Step(Game.FrameTime);
    }

    /// <summary>Presses the left button over <paramref name="from"/>, moves to <paramref name="to"/> and releases there.</summary>
    public static void Drag(Cell from, Cell to)
    {
        MoveTo(from);
        Engine.MouseButton(0, true);
        Engine.Step(Game.FrameTime);
        MoveTo(to);
        Engine.Step(Game.FrameTime);
        Engine.MouseButton(0, false);
        Engine.Step(Game.FrameTime);
    }
}
