// The buildings' part of the list: what Table/Building doesn't hold for the non-commander buildings
// (the Commander_N_* buildings are configured in the commanders' part). Per prefab: its building
// type, the race's own values (soul cost and surge/sacrifice for race 2, input cost and switching
// for race 3), the units a camp spawns (Table/Unit prefabs "Army/<name>": the unit class, or the
// units part's variants Spearman and Mercenary_*) and the class's own numbers; then the bullets,
// effects and fire points of the towers and enemy buildings.
// Building types: 1 gold, 2 melee camps, 3 ranged camps, 5 support (race 1; Factory and Monument
// take BuildingType.Factory / .Monument, which their own bonuses count), 4 soul (race 2), 7
// switchable and 6 none (race 3 and the rest).
using System.Collections.Generic;
using UnityEngine;

namespace Example
{
    public static partial class PrefabList
    {
        // Every building prefab is named after its class.
        static partial void MapBuildingTypes() { }

        static partial void ConfigureBuildings()
        {
            // ---- Other/ (race 1): the barn the gold buildings read, the tower, the enemy buildings ----
            Barn barn = B<Barn>("Barn", 1); barn.additionGold = 5;
            B<Building_A>("Building_A", 6);
            ArrowStraight arrow = Prefabs.Projectile<ArrowStraight>("TowerArrow", 0.2f); arrow.arrowSpeed = 10f; arrow.lifeTime = 2f;
            Tower tower = B<Tower>("Tower", 6); tower.bulletPrefab = arrow.gameObject; tower.firePoint = Point(tower, "firePoint", 0f, 0.5f);
            EnemyTower enemyTower = B<EnemyTower>("EnemyTower", 6);
            enemyTower.bulletPrefab = arrow.gameObject; enemyTower.deathEffect = Prefabs.Effect("EnemyTowerDeath", 1f);
            enemyTower.firePoint = Point(enemyTower, "firePoint", 0f, 0.5f); enemyTower.hackEffect = Hidden(enemyTower, "hackEffect");
            EnemyBase enemyBase = B<EnemyBase>("EnemyBase", 6);
            enemyBase.bulletPrefab = arrow.gameObject; enemyBase.deathEffect = Prefabs.Effect("EnemyBaseDeath", 2f);
            enemyBase.firePoint1 = Point(enemyBase, "firePoint1", -0.5f, 0.5f); enemyBase.firePoint2 = Point(enemyBase, "firePoint2", 0.5f, 0.5f);
            enemyBase.firePoint3 = Point(enemyBase, "firePoint3", -0.5f, -0.5f); enemyBase.firePoint4 = Point(enemyBase, "firePoint4", 0.5f, -0.5f);
            enemyBase.hackEffect = Hidden(enemyBase, "hackEffect");
            // Commander 2's crystals (Other/, race 1); Crystal_4 drops a fireball of its own.
            B<Crystal_1>("Crystal_1", 6).produceDamageBonus = 1f;
            B<Crystal_2>("Crystal_2", 6).produceScaleBonus = 0.05f;
            B<Crystal_3>("Crystal_3", 6);
            FireBall crystalFireBall = Prefabs.Projectile<FireBall>("Crystal4FireBall", 1f);
            crystalFireBall.harmCollider = crystalFireBall.GetComponent<Collider2D>(); crystalFireBall.damage = 20f;
            B<Crystal_4>("Crystal_4", 6).fireBallPrefab = crystalFireBall.gameObject;

            // ---- HumanCommon (race 1) ----
            B<House>("House", 1).basicGoldProduction = 10;
            B<Bank>("Bank", 1).produceDeposit = 20;
            Park park = B<Park>("Park", 1); park.barnPrefab = barn; park.goldPerEmptyCell = 3;
            B<Parliament>("Parliament", 1).barnPrefab = barn;
            Theatre theatre = B<Theatre>("Theatre", 1); theatre.barnPrefab = barn; theatre.goldPerType = 5;
            AlchemyLab alchemyLab = B<AlchemyLab>("AlchemyLab", 1); alchemyLab.barnPrefab = barn; alchemyLab.basicGoldProduction = 60;
            BlackMarket blackMarket = B<BlackMarket>("BlackMarket", 1); blackMarket.barnPrefab = barn; blackMarket.battleCryGold = 300;
            Barracks barracks = B<Barracks>("Barracks", 2, "Soldier"); barracks.soldier = U("Soldier"); barracks.Halberd = U("Halberd");
            CavalierCamp cavalierCamp = B<CavalierCamp>("CavalierCamp", 2, "Cavalier"); cavalierCamp.soldier = U("Soldier"); cavalierCamp.halberd = U("Halberd");
            HalberdCamp halberdCamp = B<HalberdCamp>("HalberdCamp", 2, "Halberd"); halberdCamp.speedBonusPeSecond = 0.01f; halberdCamp.maxSpeedBonus = 0.5f;
            Conscription conscription = B<Conscription>("Conscription", 2, "Soldier"); conscription.soldier = U("Soldier"); conscription.Halberd = U("Spearman");
            MercenaryCamp mercenaryCamp = B<MercenaryCamp>("MercenaryCamp", 2, "Mercenary_Soldier");
            mercenaryCamp.soldier = U("Mercenary_Soldier"); mercenaryCamp.archer = U("Mercenary_Archer");
            mercenaryCamp.halberd = U("Mercenary_Halberd"); mercenaryCamp.crossBow = U("Mercenary_CrossBow"); mercenaryCamp.barnPrefab = barn;
            Tarvern tarvern = B<Tarvern>("Tarvern", 2, "Soldier");
            tarvern.unitList = Units("Soldier", "Archer", "Halberd", "CrossBow"); tarvern.strongUnits = Units("Cavalier", "Griffin", "Dragon", "Wizard");
            ArcherCamp archerCamp = B<ArcherCamp>("ArcherCamp", 3, "Archer"); archerCamp.archer = U("Archer"); archerCamp.crossbow = U("CrossBow");
            B<WizardTower>("WizardTower", 3, "Wizard").speedBonusPerEmptyCell = 0.05f;
            B<GriffinCamp>("GriffinCamp", 3, "Griffin").speedBonusPerEmptyCell = 0.02f;
            B<DragonCamp>("DragonCamp", 3, "Dragon");
            B<Monastery>("Monastery", 3, "Priest");
            B<Factory>("Factory", BuildingType.Factory, "Catapult");
            B<Monument>("Monument", BuildingType.Monument);
            B<BoxingClub>("BoxingClub", 5).bonusPercent = 0.01f;
            B<ShootingRange>("ShootingRange", 5).bonusPercent = 0.01f;
            B<TownCenter>("TownCenter", 5).addPercent = 0.2f;
            B<Workshop>("Workshop", 5);
            B<WizardCollege>("WizardCollege", 5).effect = Prefabs.Effect("WizardCollegeEffect", 1f);

            // ---- DemonCommon (race 2): costSoul (> 0 wherever Sacrifice spends souls in a loop), canSurge, canSacrifice ----
            Demon<ImpCamp>("ImpCamp", 10, true, true, "Imp");
            Demon<LemureCamp>("LemureCamp", 10, true, true, "Lemure").addSoulSameBuilding = 5;
            Demon<BatCamp>("BatCamp", 20, true, true, "Bat");
            Demon<SuccubusCamp>("SuccubusCamp", 20, true, true, "Succubus");
            Demon<BomberCamp>("BomberCamp", 30, true, true, "Bomber");
            Demon<LivingBombCamp>("LivingBombCamp", 30, true, true, "LivingBomb");
            Demon<ToadCamp>("ToadCamp", 30, true, true, "Toad");
            Demon<BruteCamp>("BruteCamp", 40, true, true, "Brute");
            Demon<SummonerCamp>("SummonerCamp", 40, true, true, "Summoner");
            Demon<TyrantCamp>("TyrantCamp", 50, true, true, "Tyrant");
            Demon<Furnace>("Furnace", 10, true, true).sacriGetGold = 10;
            Demon<Obelisk>("Obelisk", 30, true, true);
            Demon<Abattoir>("Abattoir", 0, false, false).addSoulOnPurchase = 30;
            Cage cage = Demon<Cage>("Cage", 0, true, false); cage.currentAddCount = 5; cage.increaseCount = 3;
            Demon<CircleofAgony>("CircleofAgony", 0, true, false).atkPercent = 0.1f;
            Demon<CircleofFury>("CircleofFury", 0, true, false).hpPercent = 0.1f;
            Demon<DefiledTree>("DefiledTree", 0, false, false).addSoul = 10;
            Demon<MadnessEngine>("MadnessEngine", 0, false, false).addGold = 200;
            Demon<OmenGate>("OmenGate", 0, true, false);
            Pens pens = Demon<Pens>("Pens", 0, true, false); pens.surgeGold = 10; pens.surgeSoul = 10;
            Demon<ProfaneSanctum>("ProfaneSanctum", 0, false, false).addSoul = 20;
            Demon<SoulConduit>("SoulConduit", 0, true, false).surgeGold = 15;
            Demon<SoulLode>("SoulLode", 0, true, false).addSoul = 30;
            Demon<SoulWell>("SoulWell", 0, true, false).addSoul = 10;
            Demon<VaultofGreed>("VaultofGreed", 0, true, false).goldPerSoul = 0.1f;

            // ---- GoblinCommon (race 3): basicInputCost and inputCostType (1 gold, 2 parts, 3 parts limit, 4 own HP, 5 cells) ----
            Goblin<WorkerCamp>("WorkerCamp", 10, 2, "Worker");
            Goblin<SecurityCamp>("SecurityCamp", 10, 2, "Security");
            Goblin<GunnerCamp>("GunnerCamp", 10, 2, "Gunner");
            Goblin<ScoutCamp>("ScoutCamp", 10, 2, "Scout");
            Goblin<GrenadierCamp>("GrenadierCamp", 20, 2, "Grenadier");
            Goblin<FlamethrowerCamp>("FlamethrowerCamp", 20, 2, "Flamethrower");
            Goblin<MechaCamp>("MechaCamp", 30, 2, "Mecha");
            Goblin<GatlingCamp>("GatlingCamp", 40, 2, "Gatling");
            Goblin<HelicopterCamp>("HelicopterCamp", 40, 2, "Helicopter");
            Goblin<AirshipCamp>("AirshipCamp", 50, 2, "Airship");
            Goblin<PartsWorkshop>("PartsWorkshop", 20, 1).produceParts = 20;
            Goblin<TrainingAcademy>("TrainingAcademy", 30, 1).produceParts = 40;
            Goblin<ConstructionDept>("ConstructionDept", 30, 1).ProduceLimit = 50;
            Goblin<EcoStation>("EcoStation", 100, 1);
            Goblin<StockExchange>("StockExchange", 50, 1).maxProduceGold = 120;
            Goblin<RecyclingPlant>("RecyclingPlant", 20, 2).basicGoldProduction = 20;
            Goblin<RetailStore>("RetailStore", 30, 2).basicGoldProduction = 40;
            Goblin<ScrapHeap>("ScrapHeap", 20, 2).ProduceLimit = 50;
            Goblin<WorkerDormitory>("WorkerDormitory", 10, 3);
            Goblin<RevenueDept>("RevenueDept", 20, 3);
            ResearchCenter researchCenter = Goblin<ResearchCenter>("ResearchCenter", 20, 4); researchCenter.produceParts = 30; researchCenter.recoverHPPerSecond = 10f;
            Goblin<JanitorialDept>("JanitorialDept", 1, 5);
            // No production of their own: not switchable.
            Goblin<ExpansionCenter>("ExpansionCenter", 0, 0, switchable: false).AddAmout = 50;
            Goblin<SurveyStation>("SurveyStation", 0, 0, switchable: false);
            StorageContainer storage = Goblin<StorageContainer>("StorageContainer", 0, 0, switchable: false); storage.addPercent = 0.1f; storage.subPercent = 0.1f;
            TemporaryWarehouse warehouse = Goblin<TemporaryWarehouse>("TemporaryWarehouse", 0, 0, switchable: false); warehouse.addPercent = 0.1f; warehouse.subPercent = 0.1f;

            // A building prefab by name, with its type, the unit it spawns, and the reach of its Unit
            // (half its 1.6 collider, so attackers stop at its edge).
            T B<T>(string name, int buildingType, string unit = null) where T : Building
            {
                T building = Prefabs.Get<T>(name);
                building.buildingType = buildingType;
                if (unit != null) building.unitPrefab = U(unit);
                building.GetComponent<Unit>().radius = 0.8f;
                return building;
            }

            T Demon<T>(string name, int costSoul, bool surge, bool sacrifice, string unit = null) where T : Building
            {
                T building = B<T>(name, 4, unit);
                building.race = 2;
                building.costSoul = costSoul;
                building.canSurge = surge;
                building.canSacrifice = sacrifice;
                return building;
            }

            T Goblin<T>(string name, int inputCost, int inputCostType, string unit = null, bool switchable = true) where T : Building
            {
                T building = B<T>(name, switchable ? 7 : 6, unit);
                building.race = 3;
                building.basicInputCost = inputCost;
                building.inputCostType = inputCostType;
                building.canSwitch = switchable;
                return building;
            }

            // A unit prefab of Table/Unit ("Army/<name>") (null, with a warning, while that row is missing).
            Unit U(string name)
            {
                if (Prefabs.Has("Army/" + name)) return Prefabs.Get<Unit>("Army/" + name);
                Debug.LogWarning("Building prefabs: no unit prefab " + name);
                return null;
            }

            List<Unit> Units(params string[] names)
            {
                List<Unit> list = new List<Unit>();
                foreach (string name in names)
                {
                    Unit unit = U(name);
                    if (unit != null) list.Add(unit);
                }
                return list;
            }

            // A child of the prefab root at a local position (the blank one already there, or a new one).
            Transform Point(Component root, string name, float x, float y)
            {
                Transform t = root.transform.Find(name) ?? Blanks.Child(root.transform, name).transform;
                t.localPosition = new Vector3(x, y, 0f);
                return t;
            }

            // A child object that starts hidden (shown by the script while the building is hacked).
            GameObject Hidden(Component root, string name)
            {
                GameObject go = Point(root, name, 0f, 0f).gameObject;
                go.SetActive(false);
                return go;
            }
        }
    }
}
