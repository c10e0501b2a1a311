// Builds GameScene, the match: the managers of JOBS.md §1.4 made in the order their Awake and Start
// need (save → achievements, masteries, gear → stage → units before buildings → relics, level,
// commander → cells → the rest), the four maps (a grid of cells, two mines, an enemy base and four
// towers each; the stage's map is shown by GameMapManager), the shop, reward, relic and codex cards,
// the enemy spawn area on the right, and the UI placeholders.
using System.Collections.Generic;
using NavMeshPlus.Components;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Game.Setup registers Build as the builder of the scene named GameScene.
    /// </summary>
    public static class GameScene
    {
        /// <summary>
        /// 8 columns by 5 rows gives 40 cells. The same counts size the dwarf switch buttons: 8
        /// along x and 5 along y.
        /// </summary>
        public const int Columns = 8, Rows = 5;

        /// <summary>Where cell (x, y) stands: columns 2 units apart from x = -6, rows from y = -4.</summary>
        public static Vector3 CellPosition(int x, int y) => new Vector3(-8f + 2f * x, -6f + 2f * y, 0f);

        public static void Build()
        {
            SceneKit kit = new SceneKit();
            CameraController cameraController = kit.camera.gameObject.AddComponent<CameraController>();
            // Blanks.Fill gives the controller's empty object fields placeholder objects, so
            // cameraCenter exists by the next line.
            Blanks.Fill(cameraController, kit.blanks);
            // The camera's starting position is copied into cameraCenter.
            cameraController.cameraCenter.position = kit.camera.transform.position;   // Q returns to the opening view
            kit.Manager<AudioManager>();
            kit.Manager<SteamAchieveManager>();
            kit.Loading();

            // Save, achievements, masteries and gear come first, and the links between them are
            // set as soon as they exist.
            SaveData save = kit.Manager<SaveData>();
            AchievementManager achievements = kit.Manager<AchievementManager>();
            MasteryManager masteries = kit.Manager<MasteryManager>();
            GearManager gear = kit.Manager<GearManager>();
            GearUIManager gearUI = kit.Manager<GearUIManager>();
            gearUI.gearCardPrefab = Prefabs.Get("GearCard");
            gearUI.gearManager = gear;
            gear.masteryManager = masteries;
            // All four reward gear slots start hidden.
            foreach (GearCard slot in new[] { gearUI.gameSceneGearIcon_Reward2, gearUI.gameSceneGearIcon_Reward3, gearUI.gameSceneGearIcon_Reward4, gearUI.gameSceneGearIcon_Reward5 })
                slot.gameObject.SetActive(false);   // the win screen shows a slot per reward
            StageManager stages = kit.Manager<StageManager>();
            GameMapManager map = kit.Manager<GameMapManager>();
            GoldManager goldManager = kit.Manager<GoldManager>();
            kit.Manager<GoldChangeText>();
            save.commanders = ChooseCommanderScene.Commanders();
            save.achievementManager = achievements;
            save.gearManager = gear;
            save.stageManager = stages;
            stages.gameMapManager = map;
            stages.goldManager = goldManager;
            // The stage and gold managers each hold a reference to the other.
            goldManager.stageManager = stages;

            NavMeshManager nav = kit.Manager<NavMeshManager>();
            // The 2D surface is a NavMeshPlus NavMeshSurface on a new object of its own.
            nav.surface2D = new GameObject("NavMesh").AddComponent<NavMeshSurface>();
            UnitManager units = kit.Manager<UnitManager>();
            PortalManager portal = kit.Manager<PortalManager>();
            // This is the SiphonSoul object that ConfigureUi registered.
            portal.siphonSoulPrefab = Prefabs.Get<Demon_SiphonSoul>("SiphonSoul");
            // The portal itself stands at portalPosition: the Portal tooltip marker, on layer Unit.
            portal.portalPosition.gameObject.layer = LayerMask.NameToLayer("Unit");
            portal.portalPosition.gameObject.AddComponent<Portal>();
            // With the Portal component, a 0.5-radius collider on the Unit layer makes the portal
            // marker reachable by 2D physics queries on that layer.
            portal.portalPosition.gameObject.AddComponent<CircleCollider2D>().radius = 0.5f;
            LuggageManager luggage = kit.Manager<LuggageManager>();
            BuildingManager buildings = kit.Manager<BuildingManager>();
            RewardCardManager rewards = kit.Manager<RewardCardManager>();
            // Five reward cards are made, each flagged as a reward card through the kind callback.
            for (int i = 0; i < 5; i++) rewards.rewardCards.Add(NewCard(kit, "RewardCard" + i, c => c.isRewardCard = true));
            rewards.commander22_station = Prefabs.Get<Building>("Commander_22_Station");
            RelicManager relics = kit.Manager<RelicManager>();
            WhimManager whims = kit.Manager<WhimManager>();
            LevelManager level = kit.Manager<LevelManager>();
            ChooseRelicPanel relicPanel = kit.Manager<ChooseRelicPanel>();
            // The three relic choice buttons are built as children of the panel, and only after
            // that is the panel hidden.
            relicPanel.btn1 = RelicButton(kit, relicPanel, 1);
            relicPanel.btn2 = RelicButton(kit, relicPanel, 2);
            relicPanel.btn3 = RelicButton(kit, relicPanel, 3);
            relicPanel.gameObject.SetActive(false);
            CellManager cellManager = kit.Manager<CellManager>();
            HandManager hand = kit.Manager<HandManager>();
            hand.putEffect = Prefabs.Effect("PutEffect");
            hand.currentSkillPreCast = null; // a run-time slot, empty until a skill is aimed (Blanks filled it)
            commander_25_package package = kit.Manager<commander_25_package>();
            package.positions.Add(Blanks.Child(package.transform, "Position").transform);
            CommanderManager commanders = kit.Manager<CommanderManager>();
            commanders.commanderList = ChooseCommanderScene.Commanders();
            commanders.cellManager = cellManager;
            commanders.package = package;
            Button skillButton = kit.Button("SkillButton");
            skillButton.onClick.AddListener(commanders.UseCommanderSkill);   // the skill icon's button (the E key's twin)
            skillButton.gameObject.AddComponent<ButtonTipManager>().tooltipPrefab = commanders.tipGroup;   // its tip shows on hover
            // The tip group starts hidden; the button's tip manager shows it.
            commanders.tipGroup.SetActive(false);

            // Cross-links between the managers made above; every manager named here already
            // exists.
            units.navMeshManager = nav;
            units.portalManager = portal;
            units.commanderManager = commanders;
            units.achievementManager = achievements;
            buildings.portalManager = portal;
            buildings.luggageManager = luggage;
            relics.rewardCardManager = rewards;
            relics.portalManager = portal;
            whims.stageManager = stages;
            level.chooseRelicPanel = relicPanel;
            level.maxLevel = 5;
            // CostOnLevel and timeOnLevel hold six entries each, one more than maxLevel, in
            // matching order. For example, the fourth entries are cost 700 and time 20.
            level.CostOnLevel.AddRange(new[] { 0, 200, 400, 700, 1000, 1500 });
            level.timeOnLevel.AddRange(new[] { 0f, 10f, 15f, 20f, 25f, 30f });
            // The army is capped at 40 units and the enemy side at 60.
            units.armyUnitLimit = 40;
            units.enemyUnitLimit = 60;
            // The limit text object gets a TextMeshProUGUI for the alert to write into.
            units.unitLimitText.AddComponent<TMPro.TextMeshProUGUI>();   // the limit alert writes its text
            luggage.luggageLifeTime = 120f;
            relics.basicRerollCost = 50;
            level.commanderManager = commanders;
            // This runs only after units, buildings, relics and whims exist and are linked,
            // because it writes into all four.
            PrefabList.WireManagers(units, buildings, relics, whims);

            // The four maps: each a grid of cells, two mines and the enemy's base and towers.
            for (int m = 1; m <= 4; m++) BuildMap(kit, map, cellManager, m);

            // GameManager is made after the four maps and is then linked to the map manager,
            // whims, commanders and achievements.
            GameManager game = kit.Manager<GameManager>();
            map.gameManager = game;
            map.stageManager = stages;
            game.whimManager = whims;
            game.commanderManager = commanders;
            game.achievementManager = achievements;
            // The game gets the registered SettingsUI prefab itself, not an instance.
            game.settingsUI = Prefabs.Get("SettingsUI");
            game.continueButton.gameObject.AddComponent<Animator>();
            // Panel hides each end screen's panel as it creates it.
            game.winUI = Panel<WinUI>(kit, "WinUI");
            game.failUI = Panel<FailUI>(kit, "FailUI");
            // The tutorial starts hidden. Game.ToGameScene clicks nextBtn until closeBtn is shown,
            // then clicks closeBtn, which runs CloseAndStart.
            game.tutorialUI = kit.Manager<TutorialManager>("Tutorial");
            game.tutorialUI.gameObject.SetActive(false);
            game.tutorialUI.closeBtn.AddComponent<Button>().onClick.AddListener(game.tutorialUI.CloseAndStart);
            TutorialManager tutorial = game.tutorialUI;
            tutorial.nextBtn.AddComponent<Button>().onClick.AddListener(tutorial.GoToNext);
            tutorial.backBtn.AddComponent<Button>().onClick.AddListener(tutorial.GoBack);
            tutorial.raceButton_1.AddComponent<Button>().onClick.AddListener(tutorial.ClickRaceButton_1);
            tutorial.raceButton_2.AddComponent<Button>().onClick.AddListener(tutorial.ClickRaceButton_2);
            tutorial.raceButton_3.AddComponent<Button>().onClick.AddListener(tutorial.ClickRaceButton_3);
            // Pause, menu and codex start hidden, and the codex is built into its hidden object.
            game.pauseUI.SetActive(false);
            game.menuUI.SetActive(false);
            game.codexUI.SetActive(false);
            kit.Codex(game.codexUI);
            // The menu's codex, settings and tutorial buttons call GameManager methods, including
            // ShowTurorial as that method is spelled.
            Blanks.Child<Button>(game.menuUI.transform, "CodexButton").onClick.AddListener(game.ShowCodexUI);
            Blanks.Child<Button>(game.menuUI.transform, "SettingsButton").onClick.AddListener(game.OpenSettings);
            Blanks.Child<Button>(game.menuUI.transform, "TutorialButton").onClick.AddListener(game.ShowTurorial);
            MenuUI menu = game.menuUI.AddComponent<MenuUI>();
            // MatchButtons later reads menu.surrenderUI, so the MenuUI must be filled from its own
            // children first.
            Blanks.Fill(menu, menu.transform);
            // This runs after the level, relic panel and menu exist, since it wires buttons on
            // each of them.
            MatchButtons(kit, game, level, relics, relicPanel, menu);

            PartsManager parts = kit.Manager<PartsManager>();
            parts.currentPartsLimit = 100; // the dwarves' starting parts limit (the class leaves it 0, which stores no parts)
            for (int x = 1; x <= Columns; x++)
            {
                // There is one X switch per column, x from 1 to 8, each a named child of the
                // canvas.
                Dwalf_SwitchButton button = Blanks.Child<Dwalf_SwitchButton>(kit.canvas, "SwitchX" + x);
                button.x = x;
                Blanks.Fill(button, button.transform);
                button.gameObject.AddComponent<Button>().onClick.AddListener(button.OnClick);
                // Only the X switches go into parts.XswitchButtons. The Y switches below stay
                // children of parts.switchButtons and are neither listed nor hidden one by one.
                parts.XswitchButtons.Add(button);
                button.gameObject.SetActive(false);   // shown when a dwarf cell of its column opens
            }
            for (int y = 1; y <= Rows; y++)
            {
                // There is one Y switch per row, y from 1 to 5, under the switch button group.
                Dwalf_SwitchButton button = Blanks.Child<Dwalf_SwitchButton>(parts.switchButtons.transform, "SwitchY" + y);
                button.y = y;
                Blanks.Fill(button, button.transform);
                button.gameObject.AddComponent<Button>().onClick.AddListener(button.OnClick);
            }

            // The shop comes after relics, which it links to, and gets four cards flagged as shop
            // cards.
            CardShopManager shop = kit.Manager<CardShopManager>();
            shop.relicManager = relics;
            shop.card1 = NewCard(kit, "ShopCard1", c => c.isShopCard = true);
            shop.card2 = NewCard(kit, "ShopCard2", c => c.isShopCard = true);
            shop.card3 = NewCard(kit, "ShopCard3", c => c.isShopCard = true);
            shop.card4 = NewCard(kit, "ShopCard4", c => c.isShopCard = true);
            PrefabList.WireShop(shop);
            // Adds the refresh button, whose click buys a shop refresh.
            shop.refreshUI.AddComponent<Button>().onClick.AddListener(shop.BuyRefresh);

            EnemySpawnerNew spawner = kit.Manager<EnemySpawnerNew>();
            // Enemies spawn inside the rectangle from (30, -4) to (34, 4), which reaches the enemy
            // base's x of 34.
            spawner.minSpawn = new GameObject("MinSpawn").transform;
            spawner.minSpawn.position = new Vector3(30f, -4f, 0f);
            spawner.maxSpawn = new GameObject("MaxSpawn").transform;
            spawner.maxSpawn.position = new Vector3(34f, 4f, 0f);
            spawner.navMeshManager = nav;
            spawner.whimManager = whims;
            spawner.unitManager = units;
            // The first wave waits 20 seconds.
            spawner.firstWaveDelay = 20f;
            // Six alert buttons are made; each starts hidden with its text hidden, and each is
            // listed on the spawner.
            for (int i = 0; i < 6; i++)
            {
                EnemyAlertButton alert = Blanks.Child<EnemyAlertButton>(kit.canvas, "EnemyAlert" + i);
                Blanks.Fill(alert, alert.transform);
                alert.gameObject.AddComponent<Button>().onClick.AddListener(alert.Click);
                alert.alertTextGO.SetActive(false);
                alert.gameObject.SetActive(false);   // shown by the spawner when its enemy type first arrives
                spawner.enemyAlertButtons.Add(alert);
            }
            stages.enemySpawner = spawner;
            // Whim bounds and spawn points are placed last, after the whim manager is linked to
            // the stage.
            PlaceWhimPoints(whims);

            TipsManager tips = kit.Manager<TipsManager>();
            tips.commanderManager = commanders;
            tips.uiCamera = null;
            // The heal number controller gets the HealNumber text and the HealEffect; the damage
            // and produce controllers both get the same NumberText prefab.
            HealNumberController heal = kit.Manager<HealNumberController>();
            heal.numberText = Prefabs.Get<HealNumber>("HealNumber");
            heal.healEffect = Prefabs.Effect("HealEffect");
            kit.Manager<DamageNumberController>().numberText = Prefabs.Get<TMPro.TextMeshProUGUI>("NumberText");
            kit.Manager<ProduceNumberController>().produceText = Prefabs.Get<TMPro.TextMeshProUGUI>("NumberText");
        }

        /// <summary>
        /// The mines, enemy base and four towers stand at the same positions on every map: mines at
        /// (12, ±3), towers at x 18 and 26 with y ±3, the base at (34, 0). Only the cells are
        /// shared.
        /// </summary>
        static void BuildMap(SceneKit kit, GameMapManager map, CellManager cellManager, int m)
        {
            // The cells are one grid for every map (CellManager.cells); a map's grid group is its art.
            if (m == 1) BuildCells(cellManager);
            GameObject grid = Blanks.Child(kit.blanks, "GridGroup_" + m);
            GameObject mines = new GameObject("MineGroup_" + m);
            Mine first = NewMine(mines.transform, new Vector3(12f, 3f, 0f), true, m);
            Mine second = NewMine(mines.transform, new Vector3(12f, -3f, 0f), false, m);
            GameObject enemies = new GameObject("EnemyBuildingGroup_" + m);
            // EnemyBuilding creates a copy of the named prefab under the map's enemy group.
            Unit enemyBase = EnemyBuilding("EnemyBase", enemies.transform, new Vector3(34f, 0f, 0f));
            List<Unit> towers = new List<Unit>
            {
                EnemyBuilding("EnemyTower", enemies.transform, new Vector3(18f, 3f, 0f)),
                EnemyBuilding("EnemyTower", enemies.transform, new Vector3(18f, -3f, 0f)),
                EnemyBuilding("EnemyTower", enemies.transform, new Vector3(26f, 3f, 0f)),
                EnemyBuilding("EnemyTower", enemies.transform, new Vector3(26f, -3f, 0f))
            };
            GameObject background = Blanks.Child(kit.blanks, "BackGroundGroup_" + m);
            // Maps 1 to 3 have their own cases; 4, or any other number, fills the map 4 fields.
            // Each tuple sets eight fields in one assignment.
            switch (m)
            {
                case 1: (map.gridGroup_1, map.backGroundGroup_1, map.mineGroup_1, map.mine1_1, map.mine1_2, map.enemyBuildingGroup_1, map.enemyBase_1, map.enemyTowerList_1) = (grid, background, mines, first, second, enemies, enemyBase, towers); break;
                case 2: (map.gridGroup_2, map.backGroundGroup_2, map.mineGroup_2, map.mine2_1, map.mine2_2, map.enemyBuildingGroup_2, map.enemyBase_2, map.enemyTowerList_2) = (grid, background, mines, first, second, enemies, enemyBase, towers); break;
                case 3: (map.gridGroup_3, map.backGroundGroup_3, map.mineGroup_3, map.mine3_1, map.mine3_2, map.enemyBuildingGroup_3, map.enemyBase_3, map.enemyTowerList_3) = (grid, background, mines, first, second, enemies, enemyBase, towers); break;
                default: (map.gridGroup_4, map.backGroundGroup_4, map.mineGroup_4, map.mine4_1, map.mine4_2, map.enemyBuildingGroup_4, map.enemyBase_4, map.enemyTowerList_4) = (grid, background, mines, first, second, enemies, enemyBase, towers); break;
            }
        }

        /// <summary>
        /// Cells are added with x in the outer loop, so a cell's list index is (x-1)*5 + (y-1).
        /// Cell (3, 2), for example, is index 11 and stands at (-2, -2).
        /// </summary>
        static void BuildCells(CellManager cellManager)
        {
            GameObject grid = new GameObject("Grid");
            for (int x = 1; x <= Columns; x++)
            {
                for (int y = 1; y <= Rows; y++)
                {
                    Cell cell = Blanks.Child<Cell>(grid.transform, "Cell_" + x + "_" + y);
                    cell.lineX = x;
                    cell.lineY = y;
                    cell.transform.position = CellPosition(x, y);
                    // A 1.9 box on a grid of 2-unit steps leaves a 0.1 gap between neighbouring
                    // cells.
                    cell.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(1.9f, 1.9f);
                    // Fill runs after lineX, lineY and the position are set.
                    Blanks.Fill(cell, cell.transform);
                    cell.greenMask.SetActive(false); // shown only while a building is in hand
                    cellManager.cells.Add(cell);
                }
            }
        }

        // A gold mine on every map; the second point differs by map: a spring (cells), a market
        // (reward cards), a dragon lair, a crystal (relics).
        static Mine NewMine(Transform parent, Vector3 position, bool gold, int m)
        {
            // The gold mine is named Mine and the special point is named SpecialMine.
            Mine mine = Blanks.Child<Mine>(parent, gold ? "Mine" : "SpecialMine");
            mine.transform.position = position;
            // A trigger circle of radius 2 marks the mine's zone.
            CircleCollider2D zone = mine.gameObject.AddComponent<CircleCollider2D>();
            zone.radius = 2f;
            zone.isTrigger = true;
            mine.isMine = gold;
            // On a special mine, the map number sets exactly one kind, since BuildMap passes only
            // 1 to 4; on a gold mine all four flags are false.
            mine.isSpring = !gold && m == 1;
            mine.isMarket = !gold && m == 2;
            mine.isDragon = !gold && m == 3;
            mine.isCrystal = !gold && m == 4;
            mine.produceTime = 10f;
            // A gold mine yields 30 gold every 10 seconds, and a special mine yields 0.
            mine.produceGold = gold ? 30 : 0;
            PrefabList.WireMine(mine);
            Blanks.Fill(mine, mine.transform);
            mine.blue.SetActive(false);                       // unheld: grey, no production bar
            mine.progressBar.gameObject.SetActive(false);
            // The MineSub child works like the portal marker: it sits on the Unit layer, has a 0.5
            // collider and refers back to its mine.
            GameObject sub = Blanks.Child(mine.transform, "MineSub");
            sub.layer = LayerMask.NameToLayer("Unit");
            sub.AddComponent<MineSub>().mine = mine;
            sub.AddComponent<CircleCollider2D>().radius = 0.5f;
            return mine;
        }

        /// <summary>
        /// The copy is renamed to the prefab's name, dropping the "(Clone)" suffix that Instantiate
        /// adds.
        /// </summary>
        static Unit EnemyBuilding(string prefab, Transform parent, Vector3 position)
        {
            Unit unit = Object.Instantiate(Prefabs.Get<Unit>(prefab), parent);
            unit.transform.position = position;
            unit.name = prefab;
            return unit;
        }

        /// <summary>
        /// The whim bounds run from x -6, the first cell column, to 34, the enemy base, and from y
        /// -4 to 4. The black dragon spawns at (32, 0) and the ducks at (32, 2).
        /// </summary>
        static void PlaceWhimPoints(WhimManager whims)
        {
            (whims.minX = new GameObject("WhimMinX").transform).position = new Vector3(-6f, 0f, 0f);
            (whims.maxX = new GameObject("WhimMaxX").transform).position = new Vector3(34f, 0f, 0f);
            (whims.minY = new GameObject("WhimMinY").transform).position = new Vector3(0f, -4f, 0f);
            (whims.maxY = new GameObject("WhimMaxY").transform).position = new Vector3(0f, 4f, 0f);
            (whims.BlackDragonSpawnPoint = new GameObject("BlackDragonSpawn").transform).position = new Vector3(32f, 0f, 0f);
            (whims.duckSpawnPoint = new GameObject("DuckSpawn").transform).position = new Vector3(32f, 2f, 0f);
        }

        /// <summary>
        /// Shop and reward cards are placed on the canvas, and the kind callback sets each card's
        /// flag.
        /// </summary>
        static Card NewCard(SceneKit kit, string name, System.Action<Card> kind) => kit.Card(kit.canvas, name, kind);

        /// <summary>
        /// Builds choice button i, named RelicButton1 to RelicButton3, with a relic card inside it.
        /// </summary>
        static ChooseRelicBtn RelicButton(SceneKit kit, ChooseRelicPanel panel, int i)
        {
            ChooseRelicBtn button = Blanks.Child<ChooseRelicBtn>(panel.transform, "RelicButton" + i);
            Blanks.Fill(button, button.transform);
            button.card = kit.Card(button.transform, "RelicCard", c => c.isRelicCard = true);
            return button;
        }

        // The match's buttons: level up, the relic choice (open, pick, reroll, defer) and the active relic
        // icons, the GM console, pause and the speeds, the menu and its surrender question, and the way
        // back from the end screens.
        static void MatchButtons(SceneKit kit, GameManager game, LevelManager level, RelicManager relics, ChooseRelicPanel relicPanel, MenuUI menu)
        {
            // lvUpButton is a plain object, so it gets a new Button; chooseRelicButton is already
            // a Button and is wired directly.
            level.lvUpButton.AddComponent<Button>().onClick.AddListener(level.ButtonLevelUp);
            level.chooseRelicButton.onClick.AddListener(level.OpenChooseRelicPanel);
            foreach (ChooseRelicBtn choice in new[] { relicPanel.btn1, relicPanel.btn2, relicPanel.btn3 })
                choice.gameObject.AddComponent<Button>().onClick.AddListener(choice.SelectRelic);
            Blanks.Child<Button>(relicPanel.transform, "RerollButton").onClick.AddListener(relics.ClickRerollButton);
            Blanks.Child<Button>(relicPanel.transform, "HideButton").onClick.AddListener(level.HideRelicPanel);
            // Each active relic icon gets a tip manager filled from the icon's own children.
            foreach (Image icon in relics.activeRelicUI) Blanks.Fill(icon.gameObject.AddComponent<RelicTipManager>(), icon.transform);
            kit.Button("GMButton").onClick.AddListener(relics.GMExecuteRelic);
            // Speed 0 is the pause button; continue and the three speed buttons undo it.
            game.speed_0_Button.AddComponent<Button>().onClick.AddListener(game.Pause);
            game.continueButton.onClick.AddListener(game.Continue);
            kit.Button("SpeedButton_1").onClick.AddListener(game.NormalSpeed);
            kit.Button("SpeedButton_2").onClick.AddListener(game.DoubleSpeed);
            kit.Button("SpeedButton_3").onClick.AddListener(game.TripleSpeed);
            kit.Button("MenuButton").onClick.AddListener(game.ShowMenu);
            Blanks.Child<Button>(menu.transform, "SurrenderButton").onClick.AddListener(menu.ClickSurrenderButton);
            Blanks.Child<Button>(menu.surrenderUI.transform, "ConfirmButton").onClick.AddListener(menu.Confirm);
            Blanks.Child<Button>(menu.surrenderUI.transform, "CancelButton").onClick.AddListener(menu.Cancle);
            // The restart buttons on the win and fail screens both call ReStart.
            Blanks.Child<Button>(game.winUI.panel.transform, "RestartButton").onClick.AddListener(game.ReStart);
            Blanks.Child<Button>(game.failUI.panel.transform, "RestartButton").onClick.AddListener(game.ReStart);
        }

        /// <summary>
        /// T must have a public field named panel that holds a GameObject; if it doesn't, the
        /// reflection call throws, and otherwise that panel starts hidden.
        /// </summary>
        static T Panel<T>(SceneKit kit, string name) where T : MonoBehaviour
        {
            T panel = kit.Manager<T>(name);
            ((GameObject)typeof(T).GetField("panel").GetValue(panel)).SetActive(false);
            return panel;
        }
    }
}
