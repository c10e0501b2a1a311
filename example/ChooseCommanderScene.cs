// Builds ChooseCommander: the save and the managers it feeds (achievements, masteries, gear, forge,
// stages), the commander buttons (one per commander of Table/Commander, in three race groups), the
// commander info panel with its four building cards, the loading screen, the start, back and codex
// buttons (the codex with a display button per commander and the building, unit and relic cards),
// the race tabs, and the stage, gear and forge buttons. Objects are made in the order their Awake
// and Start need (JOBS.md §1.4).
using System.Collections.Generic;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Builds the commander-choice screen in code. Build asks one SceneKit for each manager, links
    /// the managers' fields to one another, and attaches UI Button listeners to the managers' own
    /// methods. The prefab list from Commanders goes both into the save and into the loop that
    /// makes each commander a race-group button and a codex view button. StageButtons and
    /// GearButtons run last, because they only wire buttons that belong to the StageManager,
    /// GearManager, GearUIManager and ForgeManager made earlier.
    /// </summary>
    public static class ChooseCommanderScene
    {
        public static void Build()
        {
            // This one kit makes every object here; it is passed on to DisplayCard, StageButtons
            // and GearButtons.
            SceneKit kit = new SceneKit();
            // Read before any manager exists; the same list is stored in save.commanders and
            // drives the button loop below.
            List<Commander> commanders = Commanders();

            SaveData save = kit.Manager<SaveData>();
            AchievementManager achievements = kit.Manager<AchievementManager>();
            MasteryManager masteries = kit.Manager<MasteryManager>();
            GearManager gear = kit.Manager<GearManager>();
            GearUIManager gearUI = kit.Manager<GearUIManager>();
            ForgeManager forge = kit.Manager<ForgeManager>();
            StageManager stages = kit.Manager<StageManager>();
            kit.Loading();
            kit.Manager<SteamAchieveManager>();

            save.commanders = commanders;
            save.achievementManager = achievements;
            save.gearManager = gear;
            save.stageManager = stages;
            gear.masteryManager = masteries;
            gearUI.gearManager = gear;
            gearUI.gearCardPrefab = Prefabs.Get("GearCard");
            gearUI.currentChosenGearCard = null; // no gear chosen yet (the blank filler gave it one)

            CommanderInfo info = kit.Manager<CommanderInfo>();
            // Each assignment stores the card on info and also yields it to the array, so one loop
            // marks all four cards.
            foreach (Card card in new[] { info.card_1 = DisplayCard(kit, "Card1"), info.card_2 = DisplayCard(kit, "Card2"),
                         info.card_3 = DisplayCard(kit, "Card3"), info.card_4 = DisplayCard(kit, "Card4") })
                card.isDisplayCard = true;

            CommanderSelection selection = kit.Manager<CommanderSelection>();
            selection.saveData = save;
            selection.commanderInfo = info;
            // startButton is kept as a GameObject, so the next line fetches its Button component
            // to add the listener.
            selection.startButton = kit.Button("StartButton").gameObject;
            selection.startButton.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(selection.GameStart);
            kit.Button("BackButton").onClick.AddListener(selection.GoToStartScene);
            kit.Button("CodexButton").onClick.AddListener(selection.OpenCodexUI);
            // The codex starts hidden; OpenCodexUI shows it, and the close button below hides it
            // again.
            selection.codexUI.SetActive(false);
            kit.Codex(selection.codexUI);
            // The close button is made as a child of the codex panel, so it appears and disappears
            // with that panel.
            Blanks.Child<UnityEngine.UI.Button>(selection.codexUI.transform, "CloseButton").onClick.AddListener(() => selection.codexUI.SetActive(false));
            kit.Button("RaceButton_1").onClick.AddListener(selection.buttonRace_1);
            kit.Button("RaceButton_2").onClick.AddListener(selection.buttonRace_2);
            kit.Button("RaceButton_3").onClick.AddListener(selection.buttonRace_3);
            foreach (Commander commander in commanders)
            {
                // Race 1 goes to group 1 and race 2 to group 2; any other value, such as 0 or 4,
                // falls through to group 3.
                GameObject group = commander.race == 1 ? selection.commanderGroup_1 : commander.race == 2 ? selection.commanderGroup_2 : selection.commanderGroup_3;
                // Both buttons for a commander share the name "Commander_<id>" but have different
                // parents, so the names never clash.
                CommanderButton button = Blanks.Child<CommanderButton>(group.transform, "Commander_" + commander.id);
                button.commander = commander;
                button.commanderInfo = info;
                // Fill gives this button's empty UI fields blanks parented under the button
                // itself, and gives empty lists of those types 50 entries each. commander and
                // commanderInfo are set first and are not of those types.
                Blanks.Fill(button, button.transform);
                button.gameObject.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(button.SelectCommander);
                selection.buttons.Add(button);
                // The codex shows each commander too (a display button: viewing it selects nothing).
                CommanderButton view = Blanks.Child<CommanderButton>(selection.codexUI.transform, "Commander_" + commander.id);
                view.commander = commander;
                view.commanderInfo = info;
                view.isDisplayButton = true;
                // A display button has no heat icon or new icon; its click calls ViewCommander,
                // not SelectCommander.
                view.showHeatIcon = view.showNewIcon = false;
                Blanks.Fill(view, view.transform);
                view.gameObject.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(view.ViewCommander);
            }
            StageButtons(kit, stages);
            GearButtons(kit, gear, gearUI, forge, stages);
        }

        // The commander prefabs, in id order (the three lists that hold commanders share them).
        public static List<Commander> Commanders()
        {
            List<Commander> list = new List<Commander>();
            foreach (GameObject prefab in Prefabs.All)
            {
                // Prefabs without a Commander component are skipped, so units and buildings never
                // reach the list.
                Commander c = prefab.GetComponent<Commander>();
                if (c != null) list.Add(c);
            }
            // Ascending by id: ids 3, 1, 2 become 1, 2, 3. List.Sort is unstable, so two
            // commanders with the same id can come out in either order.
            list.Sort((a, b) => a.id.CompareTo(b.id));
            return list;
        }

        // The stage choice: difficulty tabs (2 and 3 carry the tips StageManager shows), chapters (2-4
        // likewise) and the brutal level steps.
        static void StageButtons(SceneKit kit, StageManager stages)
        {
            kit.Button("DifficultyButton_1").onClick.AddListener(stages.ClickButtonDifficulty_1);
            // Difficulties 2 and 3 and chapters 2 to 4 are wired through their tip managers'
            // Button components. Blanks.Make adds a Button to each blank ButtonTipManager or
            // ButtonTipManager_2 it creates.
            stages.buttontipManager_DifficultyBtn_2.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(stages.ClickButtonDifficulty_2);
            stages.buttontipManager_DifficultyBtn_3.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(stages.ClickButtonDifficulty_3);
            kit.Button("DifficultyButton_4").onClick.AddListener(stages.ClickButtonDifficulty_4);
            kit.Button("ChapterButton_1").onClick.AddListener(stages.ClickChapterButton_1);
            stages.buttontipManager_chapterBtn_2.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(stages.ClickChapterButton_2);
            stages.buttontipManager_chapterBtn_3.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(stages.ClickChapterButton_3);
            stages.buttontipManager_chapterBtn_4.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(stages.ClickChapterButton_4);
            // The level-step buttons are StageManager's own fields, and each one calls
            // StageManager's matching method.
            stages.Button_plus_1.onClick.AddListener(stages.ClickButton_plus_1);
            stages.Button_plus_10.onClick.AddListener(stages.ClickButton_plus_10);
            stages.Button_plus_100.onClick.AddListener(stages.ClickButton_plus_100);
            stages.Button_minus_1.onClick.AddListener(stages.ClickButton_minus_1);
            stages.Button_minus_10.onClick.AddListener(stages.ClickButton_minus_10);
            stages.Button_minus_100.onClick.AddListener(stages.ClickButton_minus_100);
        }

        // Gear: the three slots, the storage panel (type tabs, sorts, favourite, dismantle, close), the
        // equip and unequip buttons; the forge: its main button (StageManager shows it) and its panel.
        static void GearButtons(SceneKit kit, GearManager gear, GearUIManager gearUI, ForgeManager forge, StageManager stages)
        {
            // Slot types come from a post-increment: slot1 gets 1, slot2 gets 2 and slot3 gets 3.
            int type = 1;
            foreach (GearSlotButton slot in new[] { gearUI.slot1, gearUI.slot2, gearUI.slot3 })
            {
                slot.slotType = type++;
                slot.gameObject.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(slot.ClickSlotButton);
            }
            // The storage buttons are made as new children of the gear panel, so they show only
            // while that panel is shown.
            Transform panel = gearUI.panel.transform;
            Blanks.Child<UnityEngine.UI.Button>(panel, "Type1").onClick.AddListener(gearUI.OpenStorage_Type1);
            Blanks.Child<UnityEngine.UI.Button>(panel, "Type2").onClick.AddListener(gearUI.OpenStorage_Type2);
            Blanks.Child<UnityEngine.UI.Button>(panel, "Type3").onClick.AddListener(gearUI.OpenStorage_Type3);
            Blanks.Child<UnityEngine.UI.Button>(panel, "SortTime").onClick.AddListener(gearUI.ClickSort_Time);
            Blanks.Child<UnityEngine.UI.Button>(panel, "SortScore").onClick.AddListener(gearUI.ClickSort_Score);
            Blanks.Child<UnityEngine.UI.Button>(panel, "SortFavor").onClick.AddListener(gearUI.ClickSort_Favor);
            Blanks.Child<UnityEngine.UI.Button>(panel, "Favorite").onClick.AddListener(gearUI.ClickButton_Favorite);
            // Dismantle calls GearManager directly, while the other storage buttons call
            // GearUIManager.
            Blanks.Child<UnityEngine.UI.Button>(panel, "Dismantle").onClick.AddListener(gear.DismantleGear);
            Blanks.Child<UnityEngine.UI.Button>(panel, "Close").onClick.AddListener(gearUI.CloseStorage);
            // equipButton and unEquipButton are GameObjects, so a Button component is added here
            // before it can take a listener.
            gearUI.equipButton.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(gear.EquipGear);
            gearUI.unEquipButton.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(gearUI.ClickButton_UnEquip);

            forge.forgeCost = 10;
            // The forge panel starts hidden; ClickMainForgeButton on StageManager's ForgeButton
            // opens it, and its Close child calls ClosePanel.
            forge.forgePanel.SetActive(false);
            stages.ForgeButton.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(forge.ClickMainForgeButton);
            Blanks.Child<UnityEngine.UI.Button>(forge.forgePanel.transform, "Forge").onClick.AddListener(forge.ClickForgeButton);
            Blanks.Child<UnityEngine.UI.Button>(forge.forgePanel.transform, "Close").onClick.AddListener(forge.ClosePanel);
        }

        /// <summary>
        /// A card made under the kit's canvas, with the callback marking it as a display card.
        /// </summary>
        static Card DisplayCard(SceneKit kit, string name) => kit.Card(kit.canvas, name, c => c.isDisplayCard = true);
    }
}
