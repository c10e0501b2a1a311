// Builds ChooseCommander: the save and the managers it feeds (achievements, masteries, gear, forge,
// stages), the commander buttons (one per commander of Table/Commander, in three race groups), the
// commander info panel with its four building cards, the loading screen, and the start, back and
// codex buttons. Objects are made in the order their Awake and Start need (JOBS.md §1.4).
using System.Collections.Generic;
using UnityEngine;

namespace Example
{
    public static class ChooseCommanderScene
    {
        public static void Build()
        {
            SceneKit kit = new SceneKit();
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

            CommanderInfo info = kit.Manager<CommanderInfo>();
            foreach (Card card in new[] { info.card_1 = DisplayCard(kit, "Card1"), info.card_2 = DisplayCard(kit, "Card2"),
                         info.card_3 = DisplayCard(kit, "Card3"), info.card_4 = DisplayCard(kit, "Card4") })
                card.isDisplayCard = true;

            CommanderSelection selection = kit.Manager<CommanderSelection>();
            selection.saveData = save;
            selection.commanderInfo = info;
            selection.startButton = kit.Button("StartButton").gameObject;
            selection.startButton.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(selection.GameStart);
            kit.Button("BackButton").onClick.AddListener(selection.GoToStartScene);
            kit.Button("CodexButton").onClick.AddListener(selection.OpenCodexUI);
            foreach (Commander commander in commanders)
            {
                GameObject group = commander.race == 1 ? selection.commanderGroup_1 : commander.race == 2 ? selection.commanderGroup_2 : selection.commanderGroup_3;
                CommanderButton button = Blanks.Child<CommanderButton>(group.transform, "Commander_" + commander.id);
                button.commander = commander;
                button.commanderInfo = info;
                Blanks.Fill(button, button.transform);
                selection.buttons.Add(button);
            }
        }

        // The commander prefabs, in id order (the three lists that hold commanders share them).
        public static List<Commander> Commanders()
        {
            List<Commander> list = new List<Commander>();
            foreach (GameObject prefab in Prefabs.All)
            {
                Commander c = prefab.GetComponent<Commander>();
                if (c != null) list.Add(c);
            }
            list.Sort((a, b) => a.id.CompareTo(b.id));
            return list;
        }

        static Card DisplayCard(SceneKit kit, string name)
        {
            Card card = Blanks.Child<Card>(kit.canvas, name);
            Blanks.Fill(card, card.transform);
            return card;
        }
    }
}
