// Jobs J5 (gear: storage, equip, favourite, sort, dismantle, and its masteries in the match), J6
// (forge) and J7 (mastery level from lost matches), played through ChooseCommander's and the match's
// buttons over a saved game that holds the gear, fragments and progress a player has.
using System.Collections.Generic;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GearTests
{
    static GearUIManager Ui => GearUIManager.instance;
    static void Click(GameObject go) => Game.Click(go.GetComponent<Button>());
    static void ClickPanel(string name) => Click(Ui.panel.transform.Find(name).gameObject);
    static List<int> CardIds() => Ui.spawnedCards.Select(c => c.GetComponent<GearCard>().gear.id).ToList();
    /// <summary>
    /// Clicks the storage card whose gear has this id. First throws if no such card is shown.
    /// </summary>
    static void ChooseCard(int gearId) => Click(Ui.spawnedCards.First(c => c.GetComponent<GearCard>().gear.id == gearId));

    /// <summary>A saved gear: masteries 1-3 as (id, level) pairs.</summary>
    static SaveData.GearInfo Gear(int id, int type, int m1 = 4, int l1 = 1, int m2 = 5, int l2 = 1, int m3 = 6, int l3 = 1, int score = 10, long time = 1) => new SaveData.GearInfo
    {
        id = id, gearType = type, gearScore = score, obtainTimeTicks = time,
        masteryID_1 = m1, masteryLevel_1 = l1, masteryID_2 = m2, masteryLevel_2 = l2, masteryID_3 = m3, masteryLevel_3 = l3
    };

    [Fact]
    public void EquippedGearsMasteriesTakeEffectInTheMatch()
    {
        SavedGame.ChooseCommander(d =>
        {
            // Commander 2 is the first pick, so these gears are equipped on commander 2.
            d.allGear.Add(Gear(1, 1, m1: 1, l1: 5, m2: 3, l2: 5));      // start gold (20 a level), refresh cost (2 a level)
            d.allGear.Add(Gear(2, 2, m1: 1, l1: 3));                    // start gold again: the levels add up
            SaveData.GearInfo relic = Gear(3, 3, m1: 2, l1: 2);         // two more open cells
            relic.isRelicGear = true;
            relic.masteryID_Relic = 10023;
            d.allGear.Add(relic);
        });
        // Each slot opens the storage of its own type. That storage holds exactly one gear here,
        // which is chosen and equipped.
        foreach ((GearSlotButton slot, int id) in new[] { (Ui.slot1, 1), (Ui.slot2, 2), (Ui.slot3, 3) })
        {
            Click(slot.gameObject);
            Assert.Equal(slot.slotType, Ui.currentChosenType);
            Assert.Single(Ui.spawnedCards);
            ChooseCard(id);
            Click(Ui.equipButton);
        }
        // Equipping is saved at once: commander 2's gearID_3 in the file is 3.
        Assert.Equal(3, SavedGame.Read().commanderInfos.First(c => c.id == 2).gearID_3);

        Game.ToGameScene();
        // 500 + 20 × (5 + 3) = 660 gold, because mastery 1's levels from both gears add up.
        Assert.Equal(500 + 20 * (5 + 3), GoldManager.Instance.currentGold);
        // 90 − 2 × 5 = 80.
        Assert.Equal(90 - 2 * 5, CardShopManager.instance.basicRefreshCost);
        Assert.Equal(4 * GameScene.Rows + 2, CellManager.Instance.cells.Count(c => c.isOpen));   // columns 1-4 open, and two more
        // The save's masteryID_Relic 10023 is checked as CheckRelicActive(23).
        Assert.True(MasteryManager.instance.CheckRelicActive(23));
    }

    [Fact]
    public void ASlotButtonOpensItsTypesStorageAndClosesItOnASecondClick()
    {
        SavedGame.ChooseCommander(d => { d.allGear.Add(Gear(1, 1)); d.allGear.Add(Gear(2, 2)); });
        Click(Ui.slot2.gameObject);
        Assert.True(Ui.panel.activeSelf);
        Assert.Equal(new List<int> { 2 }, CardIds());
        Click(Ui.slot1.gameObject);
        Assert.Equal(new List<int> { 1 }, CardIds());
        // The Type3 tab shows an empty storage with the no-gear text. It also makes type 3
        // current, so the slot 3 click below closes the panel.
        ClickPanel("Type3");
        Assert.Empty(CardIds());
        Assert.True(Ui.noGearText.activeSelf);
        Click(Ui.slot3.gameObject);
        Assert.False(Ui.panel.activeSelf);
    }

    [Fact]
    public void SortsOrderTheStorageByTimeScoreAndFavourite()
    {
        SavedGame.ChooseCommander(d =>
        {
            d.allGear.Add(Gear(1, 1, score: 50, time: 100));
            d.allGear.Add(Gear(2, 1, score: 10, time: 300));
            SaveData.GearInfo favourite = Gear(3, 1, score: 30, time: 200);
            favourite.isFavorite = true;
            d.allGear.Add(favourite);
        });
        Click(Ui.slot1.gameObject);
        // By time, newest first: 300, 200, 100 gives 2, 3, 1. By score: 50, 30, 10 gives 1, 3, 2.
        // The favourite sort puts 3 first.
        Assert.Equal(new List<int> { 2, 3, 1 }, CardIds());   // newest first
        ClickPanel("SortScore");
        Assert.Equal(new List<int> { 1, 3, 2 }, CardIds());
        ClickPanel("SortFavor");
        Assert.Equal(new List<int> { 3, 1, 2 }, CardIds());
        ClickPanel("SortTime");
        Assert.Equal(new List<int> { 2, 3, 1 }, CardIds());
    }

    [Fact]
    public void UnequipAndFavouriteAreSaved()
    {
        SavedGame.ChooseCommander(d => d.allGear.Add(Gear(1, 1)));
        Click(Ui.slot1.gameObject);
        ChooseCard(1);
        Click(Ui.equipButton);
        Assert.True(Ui.unEquipButton.activeSelf);
        // Unequipping clears the commander's gear and writes 0 to gearID_1 in the save.
        Click(Ui.unEquipButton);
        Assert.Null(CommanderSelection.instance.currentChosenCommander.currentGear_1);
        Assert.Equal(0, SavedGame.Read().commanderInfos.First(c => c.id == 2).gearID_1);
        Assert.True(Ui.equipButton.activeSelf);

        // Each Favorite click flips the flag and saves it.
        ClickPanel("Favorite");
        Assert.True(SavedGame.Read().allGear[0].isFavorite);
        ClickPanel("Favorite");
        Assert.False(SavedGame.Read().allGear[0].isFavorite);
    }

    [Fact]
    public void DismantleRefusesAFavouriteOrEquippedGearAndOtherwisePaysItsFragments()
    {
        SavedGame.ChooseCommander(d =>
        {
            SaveData.GearInfo favourite = Gear(1, 1);
            favourite.isFavorite = true;
            d.allGear.Add(favourite);
            SaveData.GearInfo equipped = Gear(2, 1);
            equipped.equippedByCommanderIDs = new List<int> { 2 };
            d.allGear.Add(equipped);
            SaveData.GearInfo relic = Gear(3, 1);
            relic.isRelicGear = true;
            relic.masteryID_Relic = 10023;
            relic.equippedByCommanderIDs = new List<int> { 3 };      // worn by another commander only
            d.allGear.Add(relic);
            d.allGear.Add(Gear(4, 1));
            d.commanderInfos.Add(new SaveData.CommanderInfo { id = 2, gearID_1 = 2 });
            d.commanderInfos.Add(new SaveData.CommanderInfo { id = 3, gearID_1 = 3 });
        });
        Click(Ui.slot1.gameObject);
        // Gear 1 is a favourite and gear 2 is worn by commander 2, the current pick. Both are
        // refused, so nothing is removed and no fragment is paid.
        foreach (int refused in new[] { 1, 2 })
        {
            ChooseCard(refused);
            ClickPanel("Dismantle");
        }
        Assert.Equal(4, GearManager.instance.allGear.Count);
        Assert.Equal(0, GearManager.instance.fragmentCount);

        // Gear 3 is worn only by commander 3, so it can be dismantled. It pays 3 fragments and is
        // taken off commander 3.
        ChooseCard(3);
        ClickPanel("Dismantle");
        Assert.Equal(3, GearManager.instance.fragmentCount);
        Assert.Null(SaveData.instance.GetCommanderByID(3).currentGear_1);
        // Gear 4 pays one more fragment: 3 + 1 = 4, as the save then shows.
        ChooseCard(4);
        ClickPanel("Dismantle");
        Assert.Equal(new List<int> { 1, 2 }, CardIds().OrderBy(i => i).ToList());
        SaveData.PlayerData saved = SavedGame.Read();
        Assert.Equal(4, saved.fragmentCount);
        Assert.Equal(2, saved.allGear.Count);
        Assert.True(StageManager.instance.ForgeButton.activeSelf);
    }

    [Fact]
    public void ForgeSpendsFragmentsForAGearOfTheHighestClearedStagesDropLevel()
    {
        // With 104 cleared and 10 fragments, one forge spends all 10.
        SavedGame.ChooseCommander(d => { d.maxCompleteStageID = 104; d.fragmentCount = 10; });
        ForgeManager forge = ForgeManager.instance;
        Assert.True(StageManager.instance.ForgeButton.activeSelf);
        Click(StageManager.instance.ForgeButton);
        Assert.True(forge.forgePanel.activeSelf);
        Click(forge.forgePanel.transform.Find("Forge").gameObject);

        Gear gear = Assert.Single(GearManager.instance.allGear);
        Assert.Equal(0, GearManager.instance.fragmentCount);
        Assert.False(gear.isRelicGear);                          // drop level 7: below relic gear
        Assert.Same(gear, forge.forgedGearCard.gear);
        Assert.True(forge.forgedGearCard.gameObject.activeSelf);
        SaveData.PlayerData saved = SavedGame.Read();
        Assert.Equal(0, saved.fragmentCount);
        Assert.Equal(gear.id, Assert.Single(saved.allGear).id);

        // A second click on the forge button closes the panel.
        Click(StageManager.instance.ForgeButton);
        Assert.False(forge.forgePanel.activeSelf);
    }

    [Fact]
    public void ForgeRefusesWhenFragmentsAreShort()
    {
        // 9 fragments are one short, so the forge makes nothing and keeps them.
        SavedGame.ChooseCommander(d => { d.maxCompleteStageID = 104; d.fragmentCount = 9; });
        Click(StageManager.instance.ForgeButton);
        Click(ForgeManager.instance.forgePanel.transform.Find("Forge").gameObject);
        Assert.Empty(GearManager.instance.allGear);
        Assert.Equal(9, GearManager.instance.fragmentCount);
    }

    [Fact]
    public void ForgingFromDropLevel21GivesRelicGear()
    {
        // With 303 cleared, the forged gear is relic gear, and its relic mastery comes from
        // relicMasteries.
        SavedGame.ChooseCommander(d => { d.maxCompleteStageID = 303; d.fragmentCount = 10; });
        Click(StageManager.instance.ForgeButton);
        Click(ForgeManager.instance.forgePanel.transform.Find("Forge").gameObject);
        Gear gear = Assert.Single(GearManager.instance.allGear);
        Assert.True(gear.isRelicGear);
        Assert.Contains(GearManager.instance.relicMasteries, m => m.id == gear.masteryID_Relic);
    }

    [Fact]
    public void ALostMatchGivesTwoExperienceAWholeSecondAndLevelsUpAndSaves()
    {
        // This starts 5 short of the 800 needed for level 2.
        SavedGame.ChooseCommander(d => d.masteryEXP = 795);
        Game.ToGameScene();
        TestGame.Run(5);
        Game.Click(GameObject.Find("MainCanvas/MenuButton").GetComponent<Button>());
        MenuUI menu = Object.FindObjectOfType<MenuUI>();
        Click(menu.transform.Find("SurrenderButton").gameObject);
        Click(menu.surrenderUI.transform.Find("ConfirmButton").gameObject);

        // The cast drops the fraction, so only whole seconds earn experience. For example, 5 s
        // gives 795 + 10 = 805, which is level 2 with 5 left.
        int seconds = (int)GameManager.Instance.gameTimer;
        Assert.True(seconds >= 5);
        Assert.Equal(2, MasteryManager.instance.currentLevel);
        Assert.Equal(795 + 2 * seconds - 800, MasteryManager.instance.currentEXP);
        SaveData.PlayerData saved = SavedGame.Read();
        Assert.Equal(2, saved.masteryLevel);
        Assert.Equal(795 + 2 * seconds - 800, saved.masteryEXP);
    }

    [Fact]
    public void ExperienceCarriesOverSeveralLevelsAndStopsAtTheTopLevel()
    {
        TestGame.ChooseCommander();
        MasteryManager mastery = MasteryManager.instance;
        // 800 takes level 1 to 2, and 900 takes level 2 to 3, leaving 5.
        mastery.addEXP(800 + 900 + 5);
        Assert.Equal(3, mastery.currentLevel);
        Assert.Equal(5, mastery.currentEXP);
        // 1000 and 1500 take level 3 to 5. Level 5 is the top, so another 100 changes neither the
        // level nor the experience.
        mastery.addEXP(1000 + 1500 + 7);
        Assert.Equal(5, mastery.currentLevel);
        int exp = mastery.currentEXP;
        mastery.addEXP(100);
        Assert.Equal(5, mastery.currentLevel);
        Assert.Equal(exp, mastery.currentEXP);
    }
}
