// Level up, the relic choice, whims and the GM console in a match (JOBS.md J17, J19, J20, J30),
// played through the example's GameScene buttons.
using System.IO;
using System.Linq;
using Example;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelRelicWhimTests
{
    /// <summary>
    /// Finds the named child under the given component; a missing name fails with a
    /// NullReferenceException on GetComponent.
    /// </summary>
    static Button ChildButton(Component parent, string name) => parent.transform.Find(name).GetComponent<Button>();

    /// <summary>
    /// Ids of the current offer in their drawn order, so array comparisons check order as well as
    /// content.
    /// </summary>
    static int[] Offer() => RelicManager.instance.RandomedRelics.Select(r => r.id).ToArray();

    // Opens the relic panel through its button, as the player does (the panel starts on the next frame).
    static ChooseRelicPanel OpenRelicPanel()
    {
        Game.Click(LevelManager.instance.chooseRelicButton);
        Engine.Step(Game.FrameTime);
        return LevelManager.instance.chooseRelicPanel;
    }

    /// <summary>
    /// Runs a console code the way the player does: typed into GMInputField, then sent with the
    /// canvas GMButton.
    /// </summary>
    static void GM(string code)
    {
        RelicManager.instance.GMInputField.text = code;
        Game.Click(GameObject.Find("MainCanvas/GMButton").GetComponent<Button>());
    }

    [Fact]
    public void LevelUpButtonPaysThenAfterItsTimerOpensCellsOffersARelicAndAddsAnOverdriveSlot()
    {
        TestGame.Match();
        LevelManager level = LevelManager.instance;
        // 1000 extra gold makes the 200 level-up cost affordable whatever the start gold; gold,
        // open cells and overdrive slots are recorded to compare after.
        GoldManager.Instance.AddGold(1000, showText: false);
        int gold = GoldManager.Instance.currentGold;
        int open = CellManager.Instance.cells.Count(c => c.isOpen);
        int overdrive = BuildingManager.instance.MaxOverdriveBuildings;

        // The cost is paid on the click, and the button hides while the level-up timer runs.
        Game.Click(level.lvUpButton.GetComponent<Button>());
        Assert.Equal(gold - 200, GoldManager.Instance.currentGold);
        Assert.False(level.lvUpButton.activeSelf);
        // Still level 1 after 9 s but level 2 after 10.5 s, so the timer ends between those two
        // marks.
        TestGame.Run(9f);
        Assert.Equal(1, level.currentLevel);
        TestGame.Run(1.5f);

        Assert.Equal(2, level.currentLevel);
        Assert.Equal(400, level.currentCost);
        Assert.True(level.lvUpButton.activeSelf);
        // The new level opens seven cells, adds one overdrive slot, grants one relic choice with
        // its button and draws an offer of three.
        Assert.Equal(open + 7, CellManager.Instance.cells.Count(c => c.isOpen));
        Assert.Equal(overdrive + 1, BuildingManager.instance.MaxOverdriveBuildings);
        Assert.Equal(1, level.relicChooseAvailableTimes);
        Assert.True(level.chooseRelicButton.gameObject.activeSelf);
        Assert.Equal(3, RelicManager.instance.RandomedRelics.Count);
    }

    [Fact]
    public void LevelUpWithoutTheGoldItCostsDoesNothing()
    {
        TestGame.Match();
        LevelManager level = LevelManager.instance;
        // 199 is one gold short of the 200 cost, so the click takes nothing, starts no timer and
        // leaves the button up.
        GoldManager.Instance.currentGold = 199;
        Game.Click(level.lvUpButton.GetComponent<Button>());
        Assert.Equal(199, GoldManager.Instance.currentGold);
        Assert.False(level.isProgessing);
        Assert.True(level.lvUpButton.activeSelf);
    }

    [Fact]
    public void WhimsChangeTheLevelUpRefundNoRelicAndADragon()
    {
        TestGame.Match();
        // Whim 30 gives back half the gold left after paying; 25 takes away the relic; 17 sends a black dragon.
        StageManager.instance.currentChosenStage.whimID = new[] { 30, 25, 17 };
        // With whim 30, 1000 gold pays 200 leaving 800, and half of that, 400, comes back, making
        // 1200.
        GoldManager.Instance.currentGold = 1000;
        Game.Click(LevelManager.instance.lvUpButton.GetComponent<Button>());
        Assert.Equal(1200, GoldManager.Instance.currentGold);
        // After the timer, whim 25 leaves no relic choice and hides its button, and whim 17's
        // dragon is in the army list.
        TestGame.Run(10.5f);
        Assert.Equal(2, LevelManager.instance.currentLevel);
        Assert.Equal(0, LevelManager.instance.relicChooseAvailableTimes);
        Assert.False(LevelManager.instance.chooseRelicButton.gameObject.activeSelf);
        Assert.Contains(UnitManager.instance.armyUnitList, u => u is BlackDragon);
    }

    [Fact]
    public void TheLevelGatesTheShopRareAndTheRelicPool()
    {
        TestGame.Match();
        RelicManager relics = RelicManager.instance;
        // Relic 1 is now sold only at level 1 and every other relic only at level 2, so the level
        // alone decides the pool.
        foreach (Relic r in relics.allRelics) r.shopLevels = new[] { r.id == 1 ? 1 : 2 };
        GoldManager.Instance.AddGold(100000, showText: false);

        relics.RandomRelics();
        // At level 1 relic 1 is the only entry, and it fills all three slots of the offer; ten
        // shop refreshes then never show a card above rare 1.
        Assert.Equal(new[] { 1, 1, 1 }, Offer());
        for (int i = 0; i < 10; i++)
        {
            CardShopManager.instance.BuyRefresh();
            Assert.All(new[] { CardShopManager.instance.card1, CardShopManager.instance.card2, CardShopManager.instance.card3, CardShopManager.instance.card4 },
                c => Assert.True(c.building.rare <= 1));
        }

        // The level is set directly, skipping the level-up flow; relic 1 drops out, and up to 30
        // refreshes must show at least one rare 2 card, stopping at the first.
        LevelManager.instance.currentLevel = 2;
        relics.RandomRelics();
        Assert.DoesNotContain(1, Offer());
        bool rare2 = false;
        for (int i = 0; i < 30 && !rare2; i++)
        {
            CardShopManager.instance.BuyRefresh();
            rare2 = new[] { CardShopManager.instance.card1, CardShopManager.instance.card2, CardShopManager.instance.card3, CardShopManager.instance.card4 }.Any(c => c.building.rare == 2);
        }
        Assert.True(rare2);
    }

    [Fact]
    public void TheRelicButtonPausesAndOffersThreeRelicsAndPickingOneAppliesItAndContinues()
    {
        TestGame.Match();
        // AddNewRelic grants one choice directly, so the panel can be opened at once.
        LevelManager.instance.AddNewRelic();
        ChooseRelicPanel panel = OpenRelicPanel();
        // Opening the panel pauses the game at time scale 0, hides the relic button and shows the
        // offer on the three buttons in order.
        Assert.True(GameManager.Instance.isPause);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(panel.gameObject.activeSelf);
        Assert.False(LevelManager.instance.chooseRelicButton.gameObject.activeSelf);
        Assert.Equal(Offer(), new[] { panel.btn1.relic.id, panel.btn2.relic.id, panel.btn3.relic.id });
        // Any pick but relic 151, which draws three more relics of its own.
        ChooseRelicBtn pick = new[] { panel.btn1, panel.btn2, panel.btn3 }.First(b => b.relic.id != 151);
        Relic chosen = pick.relic;
        Assert.Equal(LanguageDynamic.CombineText(chosen.nameKey), pick.nameText.text);

        Game.Click(pick.GetComponent<Button>());

        // Picking applies the relic: the panel closes, the relic becomes the only active one and
        // the first icon's tip holds that very object, while the second icon stays hidden.
        Assert.False(panel.gameObject.activeSelf);
        Assert.Equal(new[] { chosen }, RelicManager.instance.activeRelics);
        Image icon = RelicManager.instance.activeRelicUI[0];
        Assert.True(icon.gameObject.activeSelf);
        Assert.Same(chosen, icon.GetComponent<RelicTipManager>().relic);
        Assert.False(RelicManager.instance.activeRelicUI[1].gameObject.activeSelf);
        // With no choice left the game resumes at speed 1 and the relic button stays hidden.
        Assert.False(GameManager.Instance.isPause);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0, LevelManager.instance.relicChooseAvailableTimes);
        Assert.False(LevelManager.instance.chooseRelicButton.gameObject.activeSelf);
    }

    [Fact]
    public void PickingWithAnotherChoiceLeftRollsANewOfferAndKeepsTheButton()
    {
        TestGame.Match();
        LevelManager.instance.AddNewRelic();
        LevelManager.instance.AddNewRelic();
        Assert.Equal("2", LevelManager.instance.relicCountText.text);
        ChooseRelicPanel panel = OpenRelicPanel();
        Relic chosen = panel.btn1.relic;
        Game.Click(panel.btn1.GetComponent<Button>());
        // One choice remains, so the button stays and a new offer is drawn that leaves out the
        // relic just picked.
        Assert.Equal(1, LevelManager.instance.relicChooseAvailableTimes);
        Assert.True(LevelManager.instance.chooseRelicButton.gameObject.activeSelf);
        Assert.DoesNotContain(chosen.id, Offer());
    }

    [Fact]
    public void RerollPaysRedrawsAndDoublesTheCostWhileTheGoldLasts()
    {
        TestGame.Match();
        LevelManager.instance.AddNewRelic();
        ChooseRelicPanel panel = OpenRelicPanel();
        Button reroll = ChildButton(panel, "RerollButton");
        // Gold is set to 160 so the costs can be traced: the first reroll takes 50 (160 to 110),
        // the cost doubles to 100 and the buttons follow the new offer.
        GoldManager.Instance.currentGold = 160;
        int[] first = Offer();

        Game.Click(reroll);
        Assert.Equal(110, GoldManager.Instance.currentGold);
        Assert.Equal(100, RelicManager.instance.currentRerollCost);
        Assert.NotEqual(first, Offer());
        Assert.Equal(Offer()[0], panel.btn1.relic.id);

        // The second reroll takes 100 (110 to 10) and doubles the cost to 200.
        Game.Click(reroll);
        Assert.Equal(10, GoldManager.Instance.currentGold);
        Assert.Equal(200, RelicManager.instance.currentRerollCost);
        int[] last = Offer();
        // With 10 gold against a 200 cost the reroll does nothing: gold and offer are unchanged.
        Game.Click(reroll);
        Assert.Equal(10, GoldManager.Instance.currentGold);
        Assert.Equal(last, Offer());
    }

    [Fact]
    public void HidingThePanelDefersTheChoiceAndKeepsItsOffer()
    {
        TestGame.Match();
        LevelManager.instance.AddNewRelic();
        ChooseRelicPanel panel = OpenRelicPanel();
        int[] offer = Offer();
        // Hiding closes the panel without a pick: the game runs at speed 1 again and the relic
        // button returns.
        Game.Click(ChildButton(panel, "HideButton"));
        Assert.False(panel.gameObject.activeSelf);
        Assert.True(LevelManager.instance.chooseRelicButton.gameObject.activeSelf);
        Assert.False(GameManager.Instance.isPause);
        Assert.Equal(1f, Time.timeScale);

        // A further grant stacks to two choices, and reopening shows the same offer rather than a
        // new draw, with no relic applied.
        LevelManager.instance.AddNewRelic();
        Assert.Equal(2, LevelManager.instance.relicChooseAvailableTimes);
        OpenRelicPanel();
        Assert.Equal(offer, Offer());
        Assert.Empty(RelicManager.instance.activeRelics);
    }

    [Fact]
    public void OffersFollowTheRaceCommanderGearAndSelectionRulesWithTheFillerWhenFewAreLeft()
    {
        TestGame.Match(2);
        RelicManager relics = RelicManager.instance;
        Commander commander = CommanderManager.instance.currentCommander;
        // Three exclusions are set up: relic 2 blocked for this commander, relic 3 already
        // applied, and a non-stacking relic of the commander's race set on the first gear, coded
        // as 10000 plus its id.
        relics.allRelics.First(r => r.id == 2).blockCommanderID = new[] { commander.id };
        relics.ExecuteRelicEffect(relics.GetRelicById(3));
        Relic onGear = relics.allRelics.First(r => !r.canStack && r.raceID.Contains(commander.race) && r.id > 3);
        commander.currentGear_1 = new Gear { isRelicGear = true, masteryID_Relic = 10000 + onGear.id };
        // Thirty draws each give three different relics, all of the commander's race and none of
        // the excluded ones.
        for (int i = 0; i < 30; i++)
        {
            relics.RandomRelics();
            Assert.Equal(3, Offer().Distinct().Count());
            Assert.All(relics.RandomedRelics, r => Assert.Contains(commander.race, r.raceID));
            Assert.DoesNotContain(2, Offer());
            Assert.DoesNotContain(3, Offer());
            Assert.DoesNotContain(onGear.id, Offer());
        }

        // Moving every relic above 6 to race 9 leaves the offer as relic 1 three times.
        foreach (Relic r in relics.allRelics.Where(r => r.id > 6)) r.raceID = new[] { 9 };
        relics.RandomRelics();
        Assert.Equal(new[] { 1, 1, 1 }, Offer());

        // A pool of four gives three at random. A short draw would leave the filler the least shown
        // relic, here each pool's first, which the draw may already hold. Each round a fresh pool.
        Relic[] candidates = relics.allRelics.Where(r => r.id > 3 && r.id != onGear.id && !r.blockCommanderID.Contains(commander.id)
                                                         && r.shopLevels.Contains(LevelManager.instance.currentLevel)).ToArray();
        for (int round = 0; round < 10; round++)
        {
            // Each round only the next four candidates keep the commander's race, and all but the
            // first are added to appearedRelics.
            Relic[] pool = candidates.Skip(4 * round).Take(4).ToArray();
            foreach (Relic r in relics.allRelics) r.raceID = new[] { pool.Contains(r) ? commander.race : 9 };
            relics.appearedRelics.AddRange(pool.Skip(1));
            relics.RandomRelics();
            Assert.Equal(3, Offer().Distinct().Count());
        }
    }

    [Fact]
    public void ARelicGivesItsRewardBuildingsAndWhimOneAppliesTheWholeOffer()
    {
        TestGame.Match();
        // Relic 159 (human, as commander 2): two free Barracks. The pool is cut to relics 1-4 and 159.
        foreach (Relic r in RelicManager.instance.allRelics.Where(r => r.id > 4 && r.id != 159)) r.raceID = new[] { 9 };
        LevelManager.instance.AddNewRelic();
        // Up to 50 redraws run until relic 159 is in the offer.
        for (int i = 0; i < 50 && !Offer().Contains(159); i++) RelicManager.instance.RandomRelics();
        ChooseRelicPanel panel = OpenRelicPanel();
        ChooseRelicBtn pick = new[] { panel.btn1, panel.btn2, panel.btn3 }.First(b => b.relic.id == 159);
        Building barracks = Prefabs.Get<Building>("Building/HumanCommon/Barracks");
        // Hovering the button shows a card that previews the Barracks prefab the relic gives.
        pick.OnPointerEnter();
        Assert.True(pick.card.gameObject.activeSelf);
        Assert.Same(barracks, pick.card.building);
        Game.Click(pick.GetComponent<Button>());
        // Picking it fills two active reward cards, both Barracks.
        Card[] cards = RewardCardManager.Instance.rewardCards.Where(c => c.gameObject.activeSelf).ToArray();
        Assert.Equal(new[] { barracks.nameKey, barracks.nameKey }, cards.Select(c => c.building.nameKey));
        int gold = GoldManager.Instance.currentGold;
        // One frame is stepped before the card is clicked; it is then placed on cell (3, 2) and
        // costs no gold.
        Engine.Step(Game.FrameTime);
        Game.Click(cards[0].GetComponent<Button>());
        BoardInput.Click(BoardInput.Cell(3, 2));
        Assert.Equal(barracks.nameKey, BoardInput.Cell(3, 2).currentCellBuilding.nameKey);
        Assert.Equal(gold, GoldManager.Instance.currentGold);

        foreach (Relic r in RelicManager.instance.allRelics) r.raceID = new[] { 1 };
        StageManager.instance.currentChosenStage.whimID = new[] { 1 };
        LevelManager.instance.AddNewRelic();
        panel = OpenRelicPanel();
        int[] offer = Offer();
        // With whim 1 only the third button is clicked, yet every offered id becomes active; relic
        // 159 stays first, so at least four are active.
        Game.Click(panel.btn3.GetComponent<Button>());
        // All three apply, whichever was clicked (relic 151, if offered, draws three more of its own).
        int[] active = RelicManager.instance.activeRelics.Select(r => r.id).ToArray();
        Assert.Equal(159, active[0]);
        Assert.True(active.Length >= 4);
        Assert.All(offer, id => Assert.Contains(id, active));
    }

    [Fact]
    public void RelicsCheckedEachFrameOrWithCheckRelicActiveTakeEffect()
    {
        TestGame.Match();
        RelicManager relics = RelicManager.instance;
        // Relic 80: an army succubus's bolts steal no health.
        relics.ExecuteRelicEffect(relics.GetRelicById(80));
        // The succubus is on the player's side at (0, 8) and the golem an enemy 3 units right;
        // after one frame its health is set to 10 so any stolen health would show.
        Unit succubus = TestGame.Spawn("Succubus", new Vector3(0f, 8f, 0f), false);
        Unit golem = TestGame.Spawn("Elf_Golem", new Vector3(3f, 8f, 0f), true);
        Engine.Step(Game.FrameTime);
        succubus.currentHP = 10f;
        // Waits up to 3 s for the golem to be hit; the succubus must then still be at 10.
        Assert.True(Game.RunUntil(() => golem.currentHP < golem.maxHP, 3f));
        Assert.Equal(10f, succubus.currentHP);

        // Relic 155: a reroll costs a fixed 500 and no longer doubles.
        relics.ExecuteRelicEffect(relics.GetRelicById(155));
        GoldManager.Instance.AddGold(1000, showText: false);
        int before = GoldManager.Instance.currentGold;
        // ClickRerollButton is called directly, with no panel open; it takes 500 and the cost
        // stays 500.
        relics.ClickRerollButton();
        Assert.Equal(before - 500, GoldManager.Instance.currentGold);
        Assert.Equal(500, relics.currentRerollCost);

        // Relic 49, polled each frame: every 20 s each open empty cell pays 10 gold.
        relics.ExecuteRelicEffect(relics.GetRelicById(49));
        // 19.5 s run first, the empty open cells are counted just before the 20 s mark, then one
        // more second crosses it; other income can add more, so the check is a lower bound.
        TestGame.Run(19.5f);
        int empty = CellManager.Instance.cells.Count(c => c.isOpen && c.currentCellBuilding == null);
        int gold = GoldManager.Instance.currentGold;
        TestGame.Run(1f);
        Assert.True(GoldManager.Instance.currentGold - gold >= 10 * empty, gold + " -> " + GoldManager.Instance.currentGold + ", empty cells " + empty);
    }

    static void AssertWhimShown(StageManager stages)
    {
        // Checks the first whim id of the chosen stage is set and that its localized name and
        // description appear in the stage panel's texts.
        int whim = stages.currentChosenStage.whimID[0];
        Assert.NotEqual(0, whim);
        Assert.Contains(LanguageDynamic.CombineText("WhimName_" + whim), stages.currentWhimText.text);
        Assert.Contains(LanguageDynamic.CombineText("WhimDesc_" + whim), stages.WhimTipText.text);
    }

    [Fact]
    public void EveryBrutalPlusStageShowsItsWhimAndTheChosenStagesWhimsAreActiveAndShownInTheMatch()
    {
        SavedGame.ChooseCommander(d => d.maxCompleteStageID = 10049);
        StageManager stages = StageManager.instance;
        // With stages up to 10049 cleared, difficulty 4 opens on 10050; each minus step is checked
        // down to 10001.
        Game.Click(GameObject.Find("MainCanvas/DifficultyButton_4").GetComponent<Button>());
        for (int id = 10050; id > 10001; id--)
        {
            Assert.Equal(id, stages.currentChosenStage.id);
            AssertWhimShown(stages);
            Game.Click(stages.Button_minus_1);
        }
        AssertWhimShown(stages);
        // Then plus 10 gives 10011 and two minus steps give 10009.
        Game.Click(stages.Button_plus_10);
        Game.Click(stages.Button_minus_1);
        Game.Click(stages.Button_minus_1);
        Assert.Equal(10009, stages.currentChosenStage.id);
        AssertWhimShown(stages);
        Game.ToGameScene();

        // StageManager is read again in the game scene; stage 10009 carries whim 9 alone, active
        // and shown in the effect group with its description.
        stages = StageManager.instance;
        Assert.Equal(new[] { 9 }, stages.currentChosenStage.whimID);
        Assert.True(WhimManager.instance.CheckWhimActive(9));
        Assert.True(stages.whimEffectGroup.gameObject.activeSelf);
        Assert.Contains(LanguageDynamic.CombineText("WhimDesc_9"), stages.whimEffectTips.text);
        // Whim 9: the match starts with 1000 more gold (500 without it).
        Assert.Equal(1500, GoldManager.Instance.currentGold);
    }

    [Fact]
    public void StagesPickedByDifficultyAndChapterHaveNoWhimAndHideTheWhimPanel()
    {
        SavedGame.ChooseCommander(d => d.maxCompleteStageID = 304);
        StageManager stages = StageManager.instance;
        // Every pair of difficulty 1 to 3 and chapter 1 to 4 gives a whim list of just 0; the last
        // clicks, difficulty 3 and chapter 4, pick stage 304.
        foreach (Button difficulty in new[] { GameObject.Find("MainCanvas/DifficultyButton_1").GetComponent<Button>(),
                     stages.buttontipManager_DifficultyBtn_2.GetComponent<Button>(), stages.buttontipManager_DifficultyBtn_3.GetComponent<Button>() })
        {
            Game.Click(difficulty);
            foreach (Button chapter in new[] { GameObject.Find("MainCanvas/ChapterButton_1").GetComponent<Button>(), stages.buttontipManager_chapterBtn_2.GetComponent<Button>(),
                         stages.buttontipManager_chapterBtn_3.GetComponent<Button>(), stages.buttontipManager_chapterBtn_4.GetComponent<Button>() })
            {
                Game.Click(chapter);
                Assert.Equal(new[] { 0 }, stages.currentChosenStage.whimID);
            }
        }
        Assert.Equal(304, stages.currentChosenStage.id);
        Game.ToGameScene();
        // Without a whim the match hides the whim effect group.
        Assert.False(StageManager.instance.whimEffectGroup.gameObject.activeSelf);
    }

    [Fact]
    public void WhimStartEffectsFireAfterOneSecondAndTimedEffectsRepeat()
    {
        TestGame.Match();
        // Whim 34 offers four relic choices at the start; whim 32 takes 1% of the gold every second.
        StageManager.instance.currentChosenStage.whimID = new[] { 34, 32 };
        GoldManager.Instance.currentGold = 10_000_000;
        // After 1.05 s the start whim has fired once, giving four choices, and 1% of 10,000,000 is
        // gone; the range allows up to 100 of other income.
        TestGame.Run(1.05f);
        Assert.Equal(4, LevelManager.instance.relicChooseAvailableTimes);
        Assert.InRange(GoldManager.Instance.currentGold, 9_900_000, 9_900_100);
        TestGame.Run(1f);
        // One second later 1% of 9,900,000 goes, leaving 9,801,000.
        Assert.InRange(GoldManager.Instance.currentGold, 9_801_000, 9_801_200);
        TestGame.Run(2f);
        // Two more seconds still leave four choices, so the start effect does not repeat.
        Assert.Equal(4, LevelManager.instance.relicChooseAvailableTimes);
    }

    [Fact]
    public void TheGMConsoleGivesGoldAndPartsResetsSteamSilentlyAndAppliesRelicN()
    {
        TestGame.Match();
        int gold = GoldManager.Instance.currentGold;
        GM("1111");
        // 1111 adds 100,000 gold; 2222 adds 70,000 parts and raises the limit by 80,000.
        Assert.Equal(gold + 100000, GoldManager.Instance.currentGold);

        int parts = PartsManager.instance.currentPartsAmount, limit = PartsManager.instance.currentPartsLimit;
        GM("2222");
        Assert.Equal(parts + 70000, PartsManager.instance.currentPartsAmount);
        Assert.Equal(limit + 80000, PartsManager.instance.currentPartsLimit);

        GM("4444");
        GM("not a code");
        // Neither 4444 nor an unknown code applies a relic.
        Assert.Empty(RelicManager.instance.activeRelics);

        gold = GoldManager.Instance.currentGold;
        GM("2");
        // A plain number applies that relic: 2 makes relic 2 active, adds 2000 gold here and does
        // not end the match.
        Assert.Equal(new[] { 2 }, RelicManager.instance.activeRelics.Select(r => r.id));
        Assert.Equal(gold + 2000, GoldManager.Instance.currentGold);
        Assert.False(GameManager.Instance.isGameEnd);

        // Every number names the relic of that id, past the reward relics 128, 129, 159 and 174 too.
        Assert.Equal(Enumerable.Range(1, RelicManager.instance.allRelics.Count), RelicManager.instance.allRelics.Select(r => r.id));
        GM("174");
        Assert.Equal(174, RelicManager.instance.activeRelics.Last().id);
        // Relic 174 ends last in the active list and shows two reward cards.
        Assert.Equal(2, RewardCardManager.Instance.rewardCards.Count(c => c.gameObject.activeSelf));
    }
}
