// The short list's part for the commanders: per commander prefab (Table/Commander,
// "Commander/Commander_N") its id, race, unlock achievement, start and special buildings and skill
// objects; and per commander building ("Building/Commander/Commander_N_X") its race, type, soul and
// input-cost values and the units and prefabs its class spawns. The skill objects (pre-cast markers,
// fireballs, walls, novas, shields) are made here.
//
// Races follow the buildings and skills: 1-10 human (gold, production-speed bonuses), 11-20 demon
// (souls, surge and sacrifice through PortalManager), 21-30 dwarf (parts through PartsManager).
// Building types as the buildings' part uses them: human 1 gold, 2 melee camp, 3 ranged camp, 5
// support (what Commander_5_Fertilizer speeds); demon 4 soul building, 6 none; dwarf 7 switchable
// producer, 6 none. Like the other buildings, a commander building's Unit reaches 0.8 (half its
// collider), so attackers stop at its edge.
using System.Collections.Generic;
using UnityEngine;

namespace Example
{
    public static partial class PrefabList
    {
        /// <summary>
        /// Sets up the commander prefabs and the buildings that belong to them by writing fields
        /// onto the prefabs that Prefabs returns. Configure runs the human, demon and dwarf
        /// building passes and then the commanders. Every lookup goes through B, U or C, which
        /// return null and record the name in the shared missing list instead of failing; one
        /// warning lists them all at the end. The race helpers (Human, Soul, DemonPlain, Dwarf,
        /// DwarfPlain) pass a null building straight through, so each caller checks the result
        /// before touching class fields. Each commander gets its start buildings, its four specials
        /// and, where it has one, a chain of skill objects: a projectile held by a pre-cast marker,
        /// and the marker held by the commander.
        /// </summary>
        static partial void ConfigureCommanders() => CommanderCatalog.Configure();

        /// <summary>
        /// Nested static class, so the helpers and the missing list stay private to the commander
        /// part of PrefabList and do not clash with the local helpers of the same names in the
        /// buildings' part.
        /// </summary>
        static class CommanderCatalog
        {
            /// <summary>
            /// Shared by every lookup helper and never reset between them. It holds bare building
            /// names, "Army/&lt;unit&gt;" paths and "Commander/Commander_N" paths, whichever form
            /// the failed lookup used, so the final warning shows what was searched.
            /// </summary>
            static readonly List<string> missing = new List<string>();

            public static void Configure()
            {
                // Empties the list first, so a second run of Configure reports only what is
                // missing in that run and not names left over from an earlier one.
                missing.Clear();
                // All three building passes run before the commander pass. Base in the commander
                // pass only looks buildings up again through B, so a building missing here is
                // recorded once and the commander pass adds no second entry for it.
                HumanBuildings();
                DemonBuildings();
                DwarfBuildings();
                Commanders();
                // Reports every missing prefab in one comma-separated line instead of one warning
                // per failed lookup; when nothing is missing, nothing is logged.
                if (missing.Count > 0)
                    Debug.LogWarning("Commanders: no prefab for " + string.Join(", ", missing));
            }

            // ---- lookups (a missing prefab is reported once and left null) ----

            static Building B(string name)
            {
                // Only names with the Commander_ prefix get a folder path. For example,
                // "Commander_5_Seed" becomes "Building/Commander/Commander_5_Seed", while "Barn",
                // "Pens", "Barracks" or "Crystal_1" keep a null path and go straight to the
                // bare-name lookup below.
                string path = name.StartsWith("Commander_") ? "Building/Commander/" + name : null;
                // Both conditions must hold: a non-prefixed name skips this branch because its
                // path is null, and a prefixed name whose folder path is not in Prefabs falls
                // through to the bare-name lookup instead of failing at once.
                if (path != null && Prefabs.Has(path))
                {
                    Building b = Prefabs.Get<Building>(path);
                    Unit unit = b.GetComponent<Unit>();
                    // The 0.8 reach is set only on this folder branch, so common buildings fetched
                    // by bare name keep the radius the buildings' part gave them. A prefab without
                    // a Unit component is returned unchanged.
                    if (unit != null) unit.radius = 0.8f;
                    return b;
                }
                // The fallback accepts a name only when that prefab carries a Building component.
                // A found prefab with no Building is treated the same as a missing one and is
                // reported below.
                if (Prefabs.Has(name) && Prefabs.Get(name).GetComponent<Building>() != null) return Prefabs.Get<Building>(name);
                // Records the bare name, not the folder path, even when the folder path was the
                // first thing tried.
                Missing(name);
                return null;
            }

            /// <summary>
            /// The "as" cast gives null when the found prefab's Building is a different class than
            /// T. That null is not recorded in the missing list, and the race helpers and field
            /// guards then skip the building without a warning.
            /// </summary>
            static T B<T>(string name) where T : Building => B(name) as T;

            static Unit U(string name)
            {
                // Unit prefabs come from the "Army/" folder. A failed lookup records the full
                // "Army/<name>" path, so a missing unit and a missing building of the same name
                // show up as two separate entries.
                if (Prefabs.Has("Army/" + name)) return Prefabs.Get<Unit>("Army/" + name);
                Missing("Army/" + name);
                return null;
            }

            static void Missing(string name)
            {
                // Keeps each name once. For example, "Barracks" is asked for by Base for each of
                // the ten human commanders, but if it is missing the warning names it only once.
                if (!missing.Contains(name)) missing.Add(name);
            }

            static T C<T>(int id) where T : Commander
            {
                // Commander prefabs are found by id alone: id 7 gives "Commander/Commander_7". The
                // type argument only sets which component Prefabs.Get returns.
                string path = "Commander/Commander_" + id;
                if (Prefabs.Has(path)) return Prefabs.Get<T>(path);
                Missing(path);
                return null;
            }

            /// <summary>Race, type and the demon soul values of a commander building.</summary>
            static T Soul<T>(T b, bool surge, bool sacrifice, int costSoul = 0) where T : Building
            {
                // Passing null through lets a call read Soul(B<T>(...), ...) without its own
                // check. The caller then checks the returned value before setting class fields.
                if (b == null) return null;
                b.race = 2;
                b.canSurge = surge;
                b.canSacrifice = sacrifice;
                b.costSoul = costSoul;
                // Every building set up through this helper becomes type 4, even one with neither
                // surge nor sacrifice, as Commander_12_Pool is.
                b.buildingType = 4;
                return b;
            }

            /// <summary>A race-2 building with no soul role.</summary>
            static T DemonPlain<T>(T b) where T : Building
            {
                if (b == null) return null;
                b.race = 2;
                // Type 6, where Soul gives 4. costSoul is not written here, so the prefab keeps
                // whatever soul cost it already has.
                b.buildingType = 6;
                b.canSurge = false;
                b.canSacrifice = false;
                return b;
            }

            /// <summary>A race-3 producer paying <paramref name="cost"/> of input type 1 (gold) or 2 (parts) per production; it can be switched.</summary>
            static T Dwarf<T>(T b, int inputCostType, int cost = 10) where T : Building
            {
                if (b == null) return null;
                b.race = 3;
                // Type 7 marks a switchable producer; it always goes together with canSwitch true
                // below.
                b.buildingType = 7;
                b.inputCostType = inputCostType;
                // Every Dwarf call in this file keeps the default, so each of these producers pays
                // 10 per production, in gold for input type 1 or in parts for type 2.
                b.basicInputCost = cost;
                b.canSwitch = true;
                return b;
            }

            /// <summary>A race-3 building that produces nothing (battle cry, sale or neighbour effects only): no input, no switch.</summary>
            static T DwarfPlain<T>(T b) where T : Building
            {
                if (b == null) return null;
                b.race = 3;
                b.buildingType = 6;
                // Input type and cost are set to zero together with canSwitch false, so a building
                // set up here has no production cost of its own.
                b.inputCostType = 0;
                b.basicInputCost = 0;
                b.canSwitch = false;
                return b;
            }

            static T Human<T>(T b, int type, Unit unit = null) where T : Building
            {
                if (b == null) return null;
                b.race = 1;
                b.buildingType = type;
                // A missing unit (null from U) leaves the prefab's existing unitPrefab in place
                // instead of clearing it.
                if (unit != null) b.unitPrefab = unit;
                return b;
            }

            /// <summary>The child the building fires from (its right side faces the enemy).</summary>
            static Transform Muzzle(Component root, string name, float x, float y)
            {
                // An existing child of that name is reused and only moved, so running the setup
                // again does not add duplicate muzzles. A positive x places the muzzle on the
                // right, which faces the enemy.
                Transform t = root.transform.Find(name) ?? Blanks.Child(root.transform, name).transform;
                t.localPosition = new Vector3(x, y, 0f);
                return t;
            }

            /// <summary>
            /// An effect prefab that already exists under the name is reused as it is, and life is
            /// then ignored. Only when none exists is a new one made, with a default life of 1.
            /// </summary>
            static GameObject Effect(string name, float life = 1f) => Prefabs.Has(name) ? Prefabs.Get(name) : Prefabs.Effect(name, life);

            /// <summary>A Bullet_Blast (hits every enemy in its circle once, 25 damage by default).</summary>
            static Bullet_Blast Blast(string name, float radius)
            {
                // The radius argument goes to Prefabs.Projectile. The next line picks the
                // CircleCollider2D on the result as the hit area, so the blast hits whatever that
                // circle covers.
                Bullet_Blast b = Prefabs.Projectile<Bullet_Blast>(name, radius);
                b.harmCollider = b.GetComponent<CircleCollider2D>();
                // Each blast made here lasts one second, whatever radius it was made with.
                b.lifeTime = 1f;
                return b;
            }

            // ---- commander buildings, human (commanders 1-10) ----

            static void HumanBuildings()
            {
                // 1: the gambler's gold buildings
                Commander_1_1 c1_1 = Human(B<Commander_1_1>("Commander_1_1"), 1);
                // The barn is a common building, so B finds it by bare name with no Commander_
                // folder path and leaves its Unit radius as it is.
                if (c1_1 != null) c1_1.barnPrefab = B<Barn>("Barn");
                // U runs before Human, so a missing soldier unit is recorded even when
                // Commander_1_2 itself is missing.
                Commander_1_2 c1_2 = Human(B<Commander_1_2>("Commander_1_2"), 1, U("Commander_1_Soldier"));
                if (c1_2 != null) c1_2.basicGoldProduction = 10;
                Human(B<Commander_1_3>("Commander_1_3"), 5);
                Commander_1_4 c1_4 = Human(B<Commander_1_4>("Commander_1_4"), 5);
                if (c1_4 != null)
                {
                    // The gold nova projectile is made only when the building exists, so no stray
                    // projectile prefab is created for a missing Commander_1_4.
                    GoldNova nova = Prefabs.Projectile<GoldNova>("Commander_1_GoldNova", 0.5f);
                    nova.harmCollider = nova.GetComponent<CircleCollider2D>();
                    c1_4.nova = nova;
                }

                // 3
                Human(B<Commander_3_Concil>("Commander_3_Concil"), 5);
                Human(B<Commander_3_GuildHall>("Commander_3_GuildHall"), 5);
                Human(B<Commander_3_RoyalBarracks>("Commander_3_RoyalBarracks"), 2, U("Commander_3_RoyalGuard"));
                Human(B<Commander_3_RoyalVault>("Commander_3_RoyalVault"), 5);   // coolDownReduce keeps its 5

                // 4: the crypt makes skeleton warriors, or archers for camps next to it
                Human(B<Commander_4_BonePile>("Commander_4_BonePile"), 5);
                // The skeleton warrior is the crypt's default unit, passed through Human; the
                // archer is held in a separate field and assigned after the null check.
                Commander_4_Crypt crypt = Human(B<Commander_4_Crypt>("Commander_4_Crypt"), 2, U("Commander_4_SkeletonWarrior"));
                if (crypt != null) crypt.skeletonArcher = U("Commander_4_SkeletonArcher");
                Human(B<Commander_4_DeathAltar>("Commander_4_DeathAltar"), 5);
                Commander_4_Necrospire spire = Human(B<Commander_4_Necrospire>("Commander_4_Necrospire"), 5);
                // 0.1 is a fraction, as with the other percent fields set in this pass.
                if (spire != null) spire.decreasePercent = 0.1f;

                // 5: plants (type 5, which the fertilizer speeds up)
                Commander_5_Fertilizer fert = Human(B<Commander_5_Fertilizer>("Commander_5_Fertilizer"), 5);
                if (fert != null)
                {
                    fert.basicDecreasePercent = 0.1f;   // the class comment's example: 0.1 + 0.05 per neighbour
                    fert.addIncreasePercent = 0.05f;
                }
                Commander_5_Flower flower = Human(B<Commander_5_Flower>("Commander_5_Flower"), 5);
                // Flower and Thorn use the same field name and the same 0.1 per closed neighbour
                // cell; Thorn also gets 10 damage.
                if (flower != null) flower.speedBonusPerAdjacentClosedCell = 0.1f;
                Commander_5_Seed seed = Human(B<Commander_5_Seed>("Commander_5_Seed"), 5);
                if (seed != null) seed.produceHP = 10;
                Commander_5_Thorn thorn = Human(B<Commander_5_Thorn>("Commander_5_Thorn"), 5);
                if (thorn != null)
                {
                    thorn.speedBonusPerAdjacentClosedCell = 0.1f;
                    thorn.damage = 10f;
                }

                // 6
                Commander_6_Camp camp6 = Human(B<Commander_6_Camp>("Commander_6_Camp"), 2, U("Commander_6_Samurai"));
                // 0.01 per enemy: with 30 enemies the camp's bonus field would add up to 0.3, if
                // the class applies it linearly.
                if (camp6 != null) camp6.speedBonusPerEnemy = 0.01f;
                Commander_6_Castle castle = Human(B<Commander_6_Castle>("Commander_6_Castle"), 5);
                if (castle != null)
                {
                    castle.decreasePercent = 0.2f;      // Building.CheckCastle's example: −0.2, +0.3 near it
                    castle.increasePercent = 0.3f;
                }
                // The temple is registered as a gold building (type 1) with 10 base gold, like
                // Commander_1_2 and the poorhouse.
                Commander_6_Temple temple = Human(B<Commander_6_Temple>("Commander_6_Temple"), 1);
                if (temple != null) temple.basicGoldProduction = 10;
                // The village is type 3 (ranged camp), while the samurai camp above is type 2
                // (melee).
                Commander_6_Village village = Human(B<Commander_6_Village>("Commander_6_Village"), 3, U("Commander_6_Ninja"));
                if (village != null) village.speedReducePerArmy = 0.01f;   // the class comment: 20 units at 0.01

                // 7
                Commander_7_BanquetHall hall = Human(B<Commander_7_BanquetHall>("Commander_7_BanquetHall"), 5);
                if (hall != null)
                {
                    hall.addCount = 5;
                    // Effect is used instead of Prefabs.Effect, so a prefab already named
                    // Commander_7_BanquetEffect is reused as it is.
                    hall.effect = Effect("Commander_7_BanquetEffect");
                }
                Commander_7_BatCamp bats = Human(B<Commander_7_BatCamp>("Commander_7_BatCamp"), 2, U("Commander_7_Bat"));
                if (bats != null) bats.speedBonusPerSkill = 0.1f;
                Commander_7_BloodSpring spring = Human(B<Commander_7_BloodSpring>("Commander_7_BloodSpring"), 5);
                if (spring != null)
                {
                    spring.effect = Effect("Commander_7_BloodEffect");
                    spring.killAmount = 5;
                }
                Commander_7_GargoyleCamp gargoyles = Human(B<Commander_7_GargoyleCamp>("Commander_7_GargoyleCamp"), 2, U("Commander_7_Gargoyle"));
                if (gargoyles != null) gargoyles.speedBonusPerLevelOneBuilding = 0.05f;

                // 8
                Human(B<Commander_8_BlessingTower>("Commander_8_BlessingTower"), 5);
                Commander_8_LightAltar altar = Human(B<Commander_8_LightAltar>("Commander_8_LightAltar"), 5);
                if (altar != null) altar.effect = Effect("Commander_8_ReviveEffect");
                Commander_8_PaladinCamp paladins = Human(B<Commander_8_PaladinCamp>("Commander_8_PaladinCamp"), 2, U("Commander_8_Paladin"));
                if (paladins != null) paladins.speedBonusPerLevel1Building = 0.05f;
                // The poorhouse pairs a base of 10 gold with a speed reduction of 0.05 per 100
                // gold, both set only when the prefab was found.
                Commander_8_Poorhouse poorhouse = Human(B<Commander_8_Poorhouse>("Commander_8_Poorhouse"), 1);
                if (poorhouse != null)
                {
                    poorhouse.basicGoldProduction = 10;
                    poorhouse.speedReducePer100Gold = 0.05f;
                }

                // 9 (Commander_9_LostTreasure is the shop's treasure card, CardShopManager.commander_9_treasure)
                Human(B<Commander_9_CannonCamp>("Commander_9_CannonCamp"), 3, U("Commander_9_Cannon"));
                Human(B<Commander_9_ChartRoom>("Commander_9_ChartRoom"), 5);
                Commander_9_LegendTreasure legend = Human(B<Commander_9_LegendTreasure>("Commander_9_LegendTreasure"), 1);
                if (legend != null) legend.addGold = 100;
                // Gets race 1 and type 1 like the other gold buildings, although it is not one of
                // commander 9's four specials.
                Human(B<Commander_9_LostTreasure>("Commander_9_LostTreasure"), 1);
                Human(B<Commander_9_PirateCamp>("Commander_9_PirateCamp"), 2, U("Commander_9_Pirate"));

                // 10 (the raider camp's unit also replaces the unit of camps next to it)
                Human(B<Commander_10_BerserkerCamp>("Commander_10_BerserkerCamp"), 2, U("Commander_10_Berserker"));
                Human(B<Commander_10_LootVault>("Commander_10_LootVault"), 5);
                Human(B<Commander_10_MeadStorage>("Commander_10_MeadStorage"), 5);
                // Both of commander 10's camps are melee camps (type 2), each with its own unit
                // from the Army folder.
                Human(B<Commander_10_RaiderCamp>("Commander_10_RaiderCamp"), 2, U("Commander_10_Raider"));
            }

            // ---- commander buildings, demon (commanders 11-20) ----
            // canSurge / canSacrifice where the class's surge / sacrifice hook does something; costSoul
            // (10, as in the common buildings' comments) where the sacrifice spends souls on an effect or
            // units. Hooks that only drain souls keep costSoul 0, which they skip.

            static void DemonBuildings()
            {
                // 11
                Commander_11_CruelThrone cruel = Soul(B<Commander_11_CruelThrone>("Commander_11_CruelThrone"), true, false);
                // Surges but cannot be sacrificed, so costSoul stays at the default 0.
                if (cruel != null) cruel.damage = 20;
                DemonPlain(B<Commander_11_DesireThrone>("Commander_11_DesireThrone"));
                // Sacrifice only, spending 10 souls; it cannot surge.
                Soul(B<Commander_11_FraudThrone>("Commander_11_FraudThrone"), false, true, 10);
                Commander_11_ReignThrone reign = Soul(B<Commander_11_ReignThrone>("Commander_11_ReignThrone"), true, false);
                if (reign != null) reign.unitPrefab = U("Commander_11_DarkKnight");

                // 12
                Commander_12_Mirror mirror = Soul(B<Commander_12_Mirror>("Commander_12_Mirror"), true, false);
                if (mirror != null)
                {
                    // subPercent here is a whole 5 and not a fraction like 0.05; subCD gets the
                    // same 5.
                    mirror.subPercent = 5;
                    mirror.subCD = 5;
                }
                // Neither surge nor sacrifice, yet still a type-4 soul building through Soul.
                Commander_12_Pool pool12 = Soul(B<Commander_12_Pool>("Commander_12_Pool"), false, false);
                if (pool12 != null) pool12.addSoul = 10;   // gained on every failed temptation
                Commander_12_Statue statue12 = Soul(B<Commander_12_Statue>("Commander_12_Statue"), false, true, 10);
                if (statue12 != null) statue12.subPercent = 5;
                Soul(B<Commander_12_Theatre>("Commander_12_Theatre"), true, true, 10);

                // 13 (the dog's buildings)
                Soul(B<Commander_13_Ball>("Commander_13_Ball"), false, true, 10);
                DemonPlain(B<Commander_13_House>("Commander_13_House"));
                Soul(B<Commander_13_Meal>("Commander_13_Meal"), true, true, 10);
                Soul(B<Commander_13_Snack>("Commander_13_Snack"), false, true, 10);

                // 14
                Commander_14_Nest nest = Soul(B<Commander_14_Nest>("Commander_14_Nest"), false, true, 10);
                if (nest != null) nest.unitPrefab = U("Commander_14_Minotaur");
                Commander_14_Obelisk obelisk = Soul(B<Commander_14_Obelisk>("Commander_14_Obelisk"), true, false);
                // Untyped B: Pens is the common demon building, found by bare name, and is stored
                // as a Building.
                if (obelisk != null) obelisk.pens = B("Pens");
                Commander_14_Rock rock = Soul(B<Commander_14_Rock>("Commander_14_Rock"), true, false);
                if (rock != null) rock.addSoulPerEmptyCell = 2;   // the class comment: 2 × 5 empty cells = 10
                Soul(B<Commander_14_Totem>("Commander_14_Totem"), true, false);

                // 15
                DemonPlain(B<Commander_15_Crystal>("Commander_15_Crystal"));
                DemonPlain(B<Commander_15_Flame>("Commander_15_Flame"));
                Commander_15_Gate gate = Soul(B<Commander_15_Gate>("Commander_15_Gate"), true, true, 10);
                if (gate != null)
                {
                    // A fresh list replaces whatever the prefab held, so stale entries do not
                    // survive a rerun.
                    gate.unitList = new List<Unit>();
                    foreach (string n in new[] { "Imp", "Lemure", "Bat", "Bomber", "Brute", "LivingBomb", "Succubus", "Summoner", "Toad", "Tyrant" })
                    {
                        Unit u = U(n);
                        // Units that are not found are left out, so the list can be shorter than
                        // the ten names. Each missing one is still recorded through U.
                        if (u != null) gate.unitList.Add(u);
                    }
                    // The first unit found becomes the default. With none found, unitPrefab keeps
                    // the prefab's value instead of being set to null.
                    if (gate.unitList.Count > 0) gate.unitPrefab = gate.unitList[0];
                }
                DemonPlain(B<Commander_15_Well>("Commander_15_Well"));

                // 16
                Soul(B<Commander_16_Furnace>("Commander_16_Furnace"), true, false);
                Commander_16_MonkeyCamp monkeys = Soul(B<Commander_16_MonkeyCamp>("Commander_16_MonkeyCamp"), true, true, 10);
                if (monkeys != null) monkeys.unitPrefab = U("Commander_16_Monkey");
                Commander_16_Staff staff = Soul(B<Commander_16_Staff>("Commander_16_Staff"), true, false);
                // The staff holds the blast's GameObject, not the Bullet_Blast component.
                if (staff != null) staff.staff = Blast("Commander_16_StaffBlast", 1f).gameObject;
                Soul(B<Commander_16_Tree>("Commander_16_Tree"), true, false);

                // 17
                Commander_17_Booth booth = Soul(B<Commander_17_Booth>("Commander_17_Booth"), true, false);
                if (booth != null) booth.soulPerDifferentBuilding = 2;   // the class comment: 3 names × 2 = 6
                DemonPlain(B<Commander_17_Box>("Commander_17_Box"));
                Commander_17_Circus circus = Soul(B<Commander_17_Circus>("Commander_17_Circus"), true, true, 10);
                if (circus != null) circus.unitPrefab = U("Commander_17_Clown");
                Commander_17_Hat hat = Soul(B<Commander_17_Hat>("Commander_17_Hat"), true, false);
                if (hat != null)
                {
                    hat.unitPrefab = U("Commander_17_Rabbit");   // the enemies it turns into rabbits (UnitName_66)
                    hat.effect = Effect("Commander_17_HatEffect");
                }

                // 18
                DemonPlain(B<Commander_18_Crystal>("Commander_18_Crystal"));
                Commander_18_Heart heart = Soul(B<Commander_18_Heart>("Commander_18_Heart"), true, false);
                if (heart != null)
                {
                    heart.unitPrefab = U("Commander_18_FireDemon");
                    heart.ashCost = 10;
                }
                Soul(B<Commander_18_Pool>("Commander_18_Pool"), true, false);
                Commander_18_Rune rune = Soul(B<Commander_18_Rune>("Commander_18_Rune"), true, false);
                // The rune's wave has a 1.5 radius, wider than the staff's 1.
                if (rune != null) rune.wave = Blast("Commander_18_Wave", 1.5f).gameObject;

                // 19
                Soul(B<Commander_19_Bone>("Commander_19_Bone"), true, false);
                Commander_19_Egg egg = Soul(B<Commander_19_Egg>("Commander_19_Egg"), true, true, 10);
                // The egg's unit is the plain "BlackDragon" Army prefab, not a
                // Commander_19-prefixed one.
                if (egg != null) egg.unitPrefab = U("BlackDragon");
                Commander_19_Statue statue19 = Soul(B<Commander_19_Statue>("Commander_19_Statue"), true, false);
                if (statue19 != null) statue19.addLimit = 100;
                Commander_19_Treasure treasure = Soul(B<Commander_19_Treasure>("Commander_19_Treasure"), true, false);
                if (treasure != null) treasure.goldPerBuilding = 5;   // the class comment: 3 full buildings at 5 gold

                // 20
                Soul(B<Commander_20_1>("Commander_20_1"), true, false);
                // The 100 here is far above the 10 that every other sacrificing commander building
                // spends.
                Soul(B<Commander_20_2>("Commander_20_2"), false, true, 100);   // one random relic per 100 souls
                DemonPlain(B<Commander_20_3>("Commander_20_3"));
                Soul(B<Commander_20_4>("Commander_20_4"), false, true, 10);
            }

            // ---- commander buildings, dwarf (commanders 21-30) ----
            // inputCostType is the branch of the class's BuildingSpecialProduce that does the work
            // (1 gold, 2 parts; classes that ignore the type pay parts).

            static void DwarfBuildings()
            {
                // 21: cores that upgrade the turrets (UnitName_40)
                Commander_21_FirepowerCore fire = Dwarf(B<Commander_21_FirepowerCore>("Commander_21_FirepowerCore"), 2);
                // The four turret cores all take parts (type 2); each gets one bonus field: 2 ATK,
                // 0.2 recovery, 20 HP or 0.5 range.
                if (fire != null) fire.addATK = 2;
                Commander_21_RepairCore repair = Dwarf(B<Commander_21_RepairCore>("Commander_21_RepairCore"), 2);
                if (repair != null) repair.recoverPercent = 0.2f;
                Commander_21_ShieldCore shield = Dwarf(B<Commander_21_ShieldCore>("Commander_21_ShieldCore"), 2);
                if (shield != null) shield.addHP = 20;
                Commander_21_TargetingCore targeting = Dwarf(B<Commander_21_TargetingCore>("Commander_21_TargetingCore"), 2);
                if (targeting != null) targeting.addRange = 0.5f;

                // 22
                DwarfPlain(B<Commander_22_Acceleration>("Commander_22_Acceleration"));
                Dwarf(B<Commander_22_Deceleration>("Commander_22_Deceleration"), 2);
                // Produces nothing but still carries 50 gold in addGold.
                Commander_22_Station station = DwarfPlain(B<Commander_22_Station>("Commander_22_Station"));
                if (station != null) station.addGold = 50;
                Dwarf(B<Commander_22_Twist>("Commander_22_Twist"), 2);

                // 23
                DwarfPlain(B<Commander_23_Forge>("Commander_23_Forge"));
                DwarfPlain(B<Commander_23_Plate>("Commander_23_Plate"));
                Commander_23_Pool pool23 = Dwarf(B<Commander_23_Pool>("Commander_23_Pool"), 2);
                if (pool23 != null)
                {
                    // The nova is made only when the pool exists. The pool stores its GameObject,
                    // while commander 1's GoldNova building stores the component.
                    Commander_23_Nova nova = Prefabs.Projectile<Commander_23_Nova>("Commander_23_Nova", 0.5f);
                    nova.harmCollider = nova.GetComponent<CircleCollider2D>();
                    pool23.nova = nova.gameObject;
                }
                Commander_23_School school = Dwarf(B<Commander_23_School>("Commander_23_School"), 2);
                if (school != null) school.unitPrefab = U("Commander_23_Warrior");

                // 24
                Commander_24_AI ai = Dwarf(B<Commander_24_AI>("Commander_24_AI"), 2);
                // The AI's base production of 10 comes on top of the 10-part input cost from
                // Dwarf.
                if (ai != null) ai.basicProduce = 10;
                Dwarf(B<Commander_24_DDOS>("Commander_24_DDOS"), 2);
                Dwarf(B<Commander_24_ID>("Commander_24_ID"), 2);
                DwarfPlain(B<Commander_24_META>("Commander_24_META"));

                // 25: guns fire straight to the right (the enemy side)
                DwarfPlain(B<Commander_25_Center>("Commander_25_Center"));
                // Made before any gun building is checked, and shared by the laser and the missile
                // shot below, so both use the same one-second, radius-1 blast.
                Bullet_Blast blast25 = Blast("Commander_25_Blast", 1f);
                // The plain shot has no blast; only the missile below sets blast true and a blast
                // prefab.
                ArrowStraight_commander_25 shot = Prefabs.Projectile<ArrowStraight_commander_25>("Commander_25_Bullet", 0.15f);
                shot.arrowSpeed = 10f;
                shot.lifeTime = 3f;
                ArrowStraight_commander_25 missile = Prefabs.Projectile<ArrowStraight_commander_25>("Commander_25_MissileShot", 0.2f);
                missile.arrowSpeed = 8f;
                missile.lifeTime = 3f;
                missile.blast = true;
                missile.blastPrefab = blast25;
                Commander_25_Gun gun = Dwarf(B<Commander_25_Gun>("Commander_25_Gun"), 2);
                if (gun != null)
                {
                    // Two muzzles 0.6 to the right, at +0.3 and −0.3, so the gun fires from an
                    // upper and a lower barrel.
                    gun.position1 = Muzzle(gun, "position1", 0.6f, 0.3f);
                    gun.position2 = Muzzle(gun, "position2", 0.6f, -0.3f);
                    gun.bullet = shot;
                    gun.atk = 5;
                }
                Commander_25_Laser laser = Dwarf(B<Commander_25_Laser>("Commander_25_Laser"), 2);
                if (laser != null)
                {
                    // The laser fires from 1.6 to the right, much farther out than the 0.6 of the
                    // gun and missile launcher.
                    laser.position = Muzzle(laser, "position", 1.6f, 0f);
                    laser.blastPrefab = blast25;
                    laser.atk = 20;
                }
                Commander_25_Missile missiles = Dwarf(B<Commander_25_Missile>("Commander_25_Missile"), 2);
                if (missiles != null)
                {
                    missiles.position = Muzzle(missiles, "position", 0.6f, 0f);
                    missiles.bullet = missile;
                    // The missile launcher has the same 20 atk as the laser, four times the gun's
                    // 5.
                    missiles.atk = 20;
                }

                // 26: dinosaurs; the A, B and C bonus sets are the raptor's, triceratops' and pterosaur's
                Commander_26_Factory factory = Dwarf(B<Commander_26_Factory>("Commander_26_Factory"), 2);
                if (factory != null)
                {
                    factory.unit_A = U("Commander_26_Raptor");
                    factory.unit_B = U("Commander_26_Triceratops");
                    factory.unit_C = U("Commander_26_Pterosaur");
                    // The factory starts on the raptor. If the raptor is missing, unit_A is null
                    // and this sets unitPrefab to null.
                    factory.unitPrefab = factory.unit_A;
                }
                Commander_26_PterosaurCamp ptero = Dwarf(B<Commander_26_PterosaurCamp>("Commander_26_PterosaurCamp"), 2);
                if (ptero != null) ptero.unitPrefab = U("Commander_26_Pterosaur");
                Commander_26_RaptorCamp raptor = Dwarf(B<Commander_26_RaptorCamp>("Commander_26_RaptorCamp"), 2);
                if (raptor != null) raptor.unitPrefab = U("Commander_26_Raptor");
                Commander_26_TriceratopsCamp trice = Dwarf(B<Commander_26_TriceratopsCamp>("Commander_26_TriceratopsCamp"), 2);
                if (trice != null) trice.unitPrefab = U("Commander_26_Triceratops");

                // 27
                DwarfPlain(B<Commander_27_Base>("Commander_27_Base"));
                Commander_27_Bio bio = Dwarf(B<Commander_27_Bio>("Commander_27_Bio"), 2);
                if (bio != null)
                {
                    bio.unitList = new List<Unit>();
                    // The ten goblin units of the common camps, as for commander 15's gate.
                    // Missing ones are skipped and the first found becomes the default unit.
                    foreach (string n in new[] { "Worker", "Gunner", "Grenadier", "Flamethrower", "Gatling", "Mecha", "Security", "Scout", "Helicopter", "Airship" })
                    {
                        Unit u = U(n);
                        if (u != null) bio.unitList.Add(u);
                    }
                    if (bio.unitList.Count > 0) bio.unitPrefab = bio.unitList[0];
                }
                // Chemistry pays gold (type 1), unlike most dwarf producers, which pay parts.
                Dwarf(B<Commander_27_Chemistry>("Commander_27_Chemistry"), 1);
                DwarfPlain(B<Commander_27_Storage>("Commander_27_Storage"));

                // 28
                DwarfPlain(B<Commander_28_Core>("Commander_28_Core"));
                // The forge pays in gold and adds 20 gold; the research building pays in parts and
                // adds 20 parts.
                Commander_28_Forge forge = Dwarf(B<Commander_28_Forge>("Commander_28_Forge"), 1);
                if (forge != null) forge.addGold = 20;
                Commander_28_Research research = Dwarf(B<Commander_28_Research>("Commander_28_Research"), 2);
                if (research != null) research.addParts = 20;
                Commander_28_War war = Dwarf(B<Commander_28_War>("Commander_28_War"), 2);
                if (war != null) war.unitPrefab = U("Commander_28_Robot");

                // 29
                Commander_29_Armory armory = Dwarf(B<Commander_29_Armory>("Commander_29_Armory"), 2);
                if (armory != null) armory.unitPrefab = U("Commander_29_Tank");
                DwarfPlain(B<Commander_29_Battery>("Commander_29_Battery"));
                Commander_29_Mine mine = Dwarf(B<Commander_29_Mine>("Commander_29_Mine"), 2);
                if (mine != null) mine.produceGold = 20;
                DwarfPlain(B<Commander_29_Pump>("Commander_29_Pump"));

                // 30
                Commander_30_Airport airport = Dwarf(B<Commander_30_Airport>("Commander_30_Airport"), 1);
                // Airport and hotel both pay gold (type 1) and both have a base output of 10.
                if (airport != null) airport.basicOutput = 10;
                Commander_30_Hotel hotel = Dwarf(B<Commander_30_Hotel>("Commander_30_Hotel"), 1);
                if (hotel != null) hotel.basicOutput = 10;
                Commander_30_Luggage luggage = Dwarf(B<Commander_30_Luggage>("Commander_30_Luggage"), 2);
                if (luggage != null)
                {
                    // The luggage gets 10 in addTime and 10 in addParts.
                    luggage.addTime = 10;
                    luggage.addParts = 10;
                }
                // The package pays gold (type 1) and has no field of its own set here.
                Dwarf(B<Commander_30_Package>("Commander_30_Package"), 1);
            }

            // ---- the commanders ----

            // Start buildings: slot 0 unused; 1..5 go to cells (1,4),(1,3),(2,4),(2,3),(3,3) (null slots
            // are skipped). Every commander starts with its race's basic unit camp and resource building
            // and one building of its own.
            static readonly string[][] raceStart =
            {
                null,
                new[] { "Barracks", "House" },          // human: units, gold
                new[] { "ImpCamp", "SoulWell" },        // demon: units for souls, souls
                new[] { "WorkerCamp", "ResearchCenter" }, // dwarf: units for parts, parts
            };

            /// <summary>
            /// Ids up to 10 are human, 11-20 demon, and anything above 20 dwarf. For example, 10
            /// gives 1, 11 gives 2 and 21 gives 3. An id of 0 or less would also give 1.
            /// </summary>
            static int RaceOf(int id) => id <= 10 ? 1 : id <= 20 ? 2 : 3;

            // Achievement that unlocks each commander (0 = unlocked from the start). Commander 2 is the
            // new-save default; 11 and 21 open the demon and dwarf races. The rest take achievements
            // 1-27 in id order (7 needs a human commander and unlocks human 8; 25 needs a dwarf one and
            // unlocks dwarf 28).
            static int UnlockAchievement(int id)
            {
                // The three commanders open from the start; each is left out of the count below,
                // so later ids are not pushed back by it.
                if (id == 2 || id == 11 || id == 21) return 0;
                int n = 0;
                // Counts the ids from 1 up to id, skipping 2, 11 and 21. For example, id 1 gives
                // 1, id 3 gives 2 (ids 1 and 3), id 12 gives 10 and id 30 gives 27.
                for (int i = 1; i <= id; i++)
                    if (i != 2 && i != 11 && i != 21) n++;
                return n;
            }

            static void Base(Commander c, int id, string ownStart, params string[] specials)
            {
                // A missing commander is skipped here, so C's null needs no separate check before
                // Base.
                if (c == null) return;
                // The race picks the row of raceStart below. It comes from the id range alone, not
                // from the commander prefab.
                int race = RaceOf(id);
                c.id = id;
                c.race = race;
                c.unlockNeedAchievementID = UnlockAchievement(id);
                // The text keys are built from the id alone, so commander 7 reads CommanderName_7,
                // SkillName_7, SkillDesc_7, SkillDesc_Basic_7 and TalentDesc_7.
                c.commanderNameKey = "CommanderName_" + id;
                c.skillNameKey = "SkillName_" + id;
                c.skillDescriptionKey = "SkillDesc_" + id;
                c.skillDescriptionKey_Basic = "SkillDesc_Basic_" + id;
                c.talentDescKey = "TalentDesc_" + id;
                // image and skillIcon must already be set on the prefab; only their sprites are
                // replaced, with blank ones named after the id.
                c.image.sprite = Prefabs.Blank<Sprite>("Commander_" + id);
                c.skillIcon.sprite = Prefabs.Blank<Sprite>("Skill_" + id);

                // (1,4) the camp, (1,3) the resource building, (2,4) the commander's own one (none for 2).
                c.startBuildings = new List<Building> { null, B(raceStart[race][0]), B(raceStart[race][1]) };
                // The own start building goes in as a fourth entry, so the list has three or four
                // entries. A missing building stays in its slot as null instead of shifting the
                // others.
                if (ownStart != null) c.startBuildings.Add(B(ownStart));

                // Specials 2..5 are the ones the commander panel shows; each is added to the shop pool
                // (no replaced building).
                c.specialBuilding_1 = null;
                // The four specials map in order to slots 2-5. With fewer than four, the remaining
                // slots become null, and names past the fourth are ignored; every call in this
                // file passes exactly four.
                c.specialBuilding_2 = specials.Length > 0 ? B(specials[0]) : null;
                c.specialBuilding_3 = specials.Length > 1 ? B(specials[1]) : null;
                c.specialBuilding_4 = specials.Length > 2 ? B(specials[2]) : null;
                c.specialBuilding_5 = specials.Length > 3 ? B(specials[3]) : null;
                // All five replaced slots are cleared in one chained assignment, whatever the
                // prefab held before.
                c.replacedBuilding_1 = c.replacedBuilding_2 = c.replacedBuilding_3 = c.replacedBuilding_4 = c.replacedBuilding_5 = null;
            }

            // Skill objects shown over the canvas: the scene's MainCanvas, under Middle.
            static void OnCanvas(ref string canvasName, ref string targetChildName)
            {
                // Writes through ref, so the commander's own canvasName and targetChildName fields
                // change directly.
                canvasName = "MainCanvas";
                targetChildName = "Middle";
            }

            /// <summary>
            /// Pre-cast markers are made with Prefabs.Plain, not Projectile, so no collider radius
            /// is given for them.
            /// </summary>
            static T Pre<T>(string name) where T : Component => Prefabs.Plain<T>(name);

            /// <summary>A spell object that hits what its trigger circle covers (its harmCollider).</summary>
            static T Spell<T>(string name, float radius) where T : Component => Prefabs.Projectile<T>(name, radius);

            /// <summary>
            /// Each block finds the commander with C, runs Base (which checks for null itself),
            /// then sets class fields only inside a null check, so a missing commander also skips
            /// making its skill objects.
            /// </summary>
            static void Commanders()
            {
                // 1: gold gamble (instant); levels come from a timer, one entry per level index
                Commander_1 c1 = C<Commander_1>(1);
                // The own start building repeats the first special; the same pattern holds for
                // every commander below.
                Base(c1, 1, "Commander_1_1", "Commander_1_1", "Commander_1_2", "Commander_1_3", "Commander_1_4");
                if (c1 != null)
                {
                    OnCanvas(ref c1.canvasName, ref c1.targetChildName);
                    c1.winEffect = Effect("Commander_1_WinEffect", 2f);
                    c1.loseEffect = Effect("Commander_1_LoseEffect", 2f);
                    // Eleven entries: index 0 is 0, and indices 1 to 10 each get 60.
                    c1.timeOnLevel = new List<float> { 0f, 60f, 60f, 60f, 60f, 60f, 60f, 60f, 60f, 60f, 60f };
                }

                // 2: blue fireball (aimed); the new-save default. Its buildings are the four crystals
                // (Building/Other, outside the shop folders): Crystal_1 raises the fireball's damage,
                // Crystal_2 its size, Crystal_3 pays killGold per kill, Crystal_4 drops fireballs.
                Commander_2 c2 = C<Commander_2>(2);
                // The crystals have no Commander_ prefix, so they are looked up by bare name, as
                // common buildings are.
                Base(c2, 2, "Crystal_1", "Crystal_1", "Crystal_2", "Crystal_3", "Crystal_4");
                if (c2 != null)
                {
                    // The fireball's base attack is 50 and its base scale 1, which Crystal_1 and
                    // Crystal_2 add to.
                    c2.basicAtk = 50f;
                    c2.basicSacle = 1f;
                    c2.killGold = 5;            // FireBall's comment: crystals with killGold 5
                    FireBall ball = Spell<FireBall>("Commander_2_FireBall", 1.5f);
                    // The generic Collider2D lookup takes the first 2D collider on the projectile,
                    // whatever its shape.
                    ball.harmCollider = ball.GetComponent<Collider2D>();
                    FireBallPre pre = Pre<FireBallPre>("Commander_2_Pre");
                    // The chain runs ball, then marker, then commander: the marker holds the
                    // fireball's GameObject, and the commander holds the marker's GameObject as
                    // its pre-cast prefab.
                    pre.fireBallPrefab = ball.gameObject;
                    c2.skillPreCastPrefab = pre.gameObject;
                }

                // 3: level 5 from the start (instant skill)
                Commander_3 c3 = C<Commander_3>(3);
                Base(c3, 3, "Commander_3_RoyalBarracks", "Commander_3_RoyalBarracks", "Commander_3_GuildHall", "Commander_3_Concil", "Commander_3_RoyalVault");
                if (c3 != null)
                {
                    OnCanvas(ref c3.canvasName, ref c3.targetChildName);
                    // Commanders 3, 11, 20, 22 and 26 each pair OnCanvas with a 2-second skill
                    // effect.
                    c3.skillEffect = Effect("Commander_3_SkillEffect", 2f);
                }

                // 4: necromancy (aimed): kills skeletons in the circle and summons a champion
                Commander_4 c4 = C<Commander_4>(4);
                Base(c4, 4, "Commander_4_Crypt", "Commander_4_Crypt", "Commander_4_Necrospire", "Commander_4_BonePile", "Commander_4_DeathAltar");
                if (c4 != null)
                {
                    Commander_4_FireBall ball = Spell<Commander_4_FireBall>("Commander_4_FireBall", 1.5f);
                    ball.harmCollider = ball.GetComponent<Collider2D>();
                    Commander_4_Pre pre = Pre<Commander_4_Pre>("Commander_4_Pre");
                    pre.fireBallPrefab = ball.gameObject;
                    c4.skillPreCastPrefab = pre.gameObject;
                }

                // 5: ents from empty cells (instant)
                Commander_5 c5 = C<Commander_5>(5);
                Base(c5, 5, "Commander_5_Flower", "Commander_5_Flower", "Commander_5_Seed", "Commander_5_Thorn", "Commander_5_Fertilizer");
                // Commander 5 gets only its skill effect, made with the default life of 1; it does
                // not use OnCanvas.
                if (c5 != null) c5.skillEffect = Effect("Commander_5_SkillEffect");

                // 6: army to 1 HP for a timed buff (instant); its texts and effect come from CommanderManager
                Commander_6 c6 = C<Commander_6>(6);
                Base(c6, 6, "Commander_6_Camp", "Commander_6_Camp", "Commander_6_Village", "Commander_6_Temple", "Commander_6_Castle");
                // The timed buff lasts 10 seconds; nothing else is set for commander 6 here.
                if (c6 != null) c6.buffTime = 10f;

                // 7: blood drain (aimed)
                Commander_7 c7 = C<Commander_7>(7);
                Base(c7, 7, "Commander_7_BatCamp", "Commander_7_BatCamp", "Commander_7_GargoyleCamp", "Commander_7_BanquetHall", "Commander_7_BloodSpring");
                if (c7 != null)
                {
                    Commander_7_FireBall ball = Spell<Commander_7_FireBall>("Commander_7_FireBall", 1.5f);
                    ball.harmCollider = ball.GetComponent<Collider2D>();
                    Commander_7_Pre pre = Pre<Commander_7_Pre>("Commander_7_Pre");
                    pre.fireBallPrefab = ball.gameObject;
                    c7.skillPreCastPrefab = pre.gameObject;
                }

                // 8: healing light (aimed, through the shared FireBallPre)
                Commander_8 c8 = C<Commander_8>(8);
                Base(c8, 8, "Commander_8_PaladinCamp", "Commander_8_PaladinCamp", "Commander_8_LightAltar", "Commander_8_BlessingTower", "Commander_8_Poorhouse");
                if (c8 != null)
                {
                    Commander_8_FireBall ball = Spell<Commander_8_FireBall>("Commander_8_FireBall", 1.5f);
                    ball.harmCollider = ball.GetComponent<Collider2D>();
                    // Uses the shared FireBallPre class, as commander 2 does, but with its own
                    // marker prefab name.
                    FireBallPre pre = Pre<FireBallPre>("Commander_8_Pre");
                    pre.fireBallPrefab = ball.gameObject;
                    c8.skillPreCastPrefab = pre.gameObject;
                }

                // 9: cannon barrage (aimed): the marker drops a location that fires five balls
                Commander_9 c9 = C<Commander_9>(9);
                Base(c9, 9, "Commander_9_PirateCamp", "Commander_9_PirateCamp", "Commander_9_CannonCamp", "Commander_9_ChartRoom", "Commander_9_LegendTreasure");
                if (c9 != null)
                {
                    Commander_9_Fireball ball = Spell<Commander_9_Fireball>("Commander_9_Fireball", 1f);
                    ball.harmCollider = ball.GetComponent<Collider2D>();
                    // The cannonball has radius 1 and 30 damage, smaller than the 1.5 of most
                    // other commander fireballs.
                    ball.damage = 30f;
                    Commander_9_Location location = Pre<Commander_9_Location>("Commander_9_Location");
                    location.fireBallPrefab = ball.gameObject;
                    Commander_9_Pre pre = Pre<Commander_9_Pre>("Commander_9_Pre");
                    // Three links: the marker holds the location, and the location holds the
                    // cannonball.
                    pre.locationPrefab = location.gameObject;
                    c9.skillPreCastPrefab = pre.gameObject;
                }

                // 10: the shop's four cards as reward cards (instant)
                Commander_10 c10 = C<Commander_10>(10);
                // No skill objects for commander 10; its class fields keep the prefab's values.
                Base(c10, 10, "Commander_10_RaiderCamp", "Commander_10_RaiderCamp", "Commander_10_BerserkerCamp", "Commander_10_MeadStorage", "Commander_10_LootVault");

                // 11: every building surges (instant)
                Commander_11 c11 = C<Commander_11>(11);
                Base(c11, 11, "Commander_11_ReignThrone", "Commander_11_ReignThrone", "Commander_11_CruelThrone", "Commander_11_FraudThrone", "Commander_11_DesireThrone");
                if (c11 != null)
                {
                    OnCanvas(ref c11.canvasName, ref c11.targetChildName);
                    c11.skillEffect = Effect("Commander_11_SkillEffect", 2f);
                }

                // 12: temptation (aimed)
                Commander_12 c12 = C<Commander_12>(12);
                Base(c12, 12, "Commander_12_Theatre", "Commander_12_Theatre", "Commander_12_Mirror", "Commander_12_Statue", "Commander_12_Pool");
                if (c12 != null)
                {
                    Commander_12_FireBall ball = Spell<Commander_12_FireBall>("Commander_12_FireBall", 1.5f);
                    ball.harmCollider = ball.GetComponent<Collider2D>();
                    // The temptation fireball carries its own effect as well as its hit area.
                    ball.effect = Effect("Commander_12_Effect");
                    Commander_12_Pre pre = Pre<Commander_12_Pre>("Commander_12_Pre");
                    pre.fireBallPrefab = ball.gameObject;
                    c12.skillPreCastPrefab = pre.gameObject;
                }

                // 13: the dog jumps to the clicked point (aimed)
                Commander_13 c13 = C<Commander_13>(13);
                Base(c13, 13, "Commander_13_Meal", "Commander_13_Meal", "Commander_13_Snack", "Commander_13_Ball", "Commander_13_House");
                if (c13 != null)
                {
                    Commander_13_Pre pre = Pre<Commander_13_Pre>("Commander_13_Pre");
                    // The dog's marker has no projectile, only an effect.
                    pre.effect = Effect("Commander_13_Effect");
                    c13.skillPreCastPrefab = pre.gameObject;
                }

                // 14: five buildings above row 1 for five cells (instant)
                Commander_14 c14 = C<Commander_14>(14);
                Base(c14, 14, "Commander_14_Nest", "Commander_14_Nest", "Commander_14_Obelisk", "Commander_14_Rock", "Commander_14_Totem");
                // Commander 14's effect is set on the commander itself, not on a marker.
                if (c14 != null) c14.effect = Effect("Commander_14_Effect");

                // 15: a gate of imps and lemures (aimed)
                Commander_15 c15 = C<Commander_15>(15);
                Base(c15, 15, "Commander_15_Gate", "Commander_15_Gate", "Commander_15_Flame", "Commander_15_Well", "Commander_15_Crystal");
                if (c15 != null)
                {
                    Commander_15_FireBall ball = Spell<Commander_15_FireBall>("Commander_15_FireBall", 1.5f);
                    ball.harmCollider = ball.GetComponent<Collider2D>();
                    Commander_15_Pre pre = Pre<Commander_15_Pre>("Commander_15_Pre");
                    pre.fireBallPrefab = ball.gameObject;
                    // The gate marker holds the imp and lemure units directly, separately from the
                    // Commander_15_Gate building's unit list.
                    pre.imp = U("Imp");
                    pre.lemure = U("Lemure");
                    pre.effect = Effect("Commander_15_SummonEffect");
                    c15.skillPreCastPrefab = pre.gameObject;
                }

                // 16: freeze (aimed)
                Commander_16 c16 = C<Commander_16>(16);
                Base(c16, 16, "Commander_16_MonkeyCamp", "Commander_16_MonkeyCamp", "Commander_16_Staff", "Commander_16_Tree", "Commander_16_Furnace");
                if (c16 != null)
                {
                    Commander_16_FireBall ball = Spell<Commander_16_FireBall>("Commander_16_FireBall", 1.5f);
                    ball.harmCollider = ball.GetComponent<Collider2D>();
                    ball.effect = Effect("Commander_16_Effect");
                    Commander_16_Pre pre = Pre<Commander_16_Pre>("Commander_16_Pre");
                    pre.fireBallPrefab = ball.gameObject;
                    c16.skillPreCastPrefab = pre.gameObject;
                }

                // 17: copy a placed building as a reward card (aimed at a building)
                Commander_17 c17 = C<Commander_17>(17);
                Base(c17, 17, "Commander_17_Circus", "Commander_17_Circus", "Commander_17_Hat", "Commander_17_Booth", "Commander_17_Box");
                if (c17 != null)
                {
                    Commander_17_Pre pre = Pre<Commander_17_Pre>("Commander_17_Pre");
                    pre.effect = Effect("Commander_17_Effect");
                    c17.skillPreCastPrefab = pre.gameObject;
                }

                // 18: a fire wall from the left edge (instant)
                Commander_18 c18 = C<Commander_18>(18);
                Base(c18, 18, "Commander_18_Heart", "Commander_18_Heart", "Commander_18_Rune", "Commander_18_Pool", "Commander_18_Crystal");
                if (c18 != null)
                {
                    // The wall is made with Plain and then given its physics by hand, unlike the
                    // other skills, which come from Projectile.
                    Commander_18_FireWall wall = Prefabs.Plain<Commander_18_FireWall>("Commander_18_FireWall");
                    // Unity reports 2D trigger contacts only when one of the two colliders has a
                    // Rigidbody2D; this one lets the wall's trigger register hits.
                    wall.gameObject.AddComponent<Rigidbody2D>();
                    BoxCollider2D box = wall.gameObject.AddComponent<BoxCollider2D>();
                    // A 1-wide, 12-tall box set as a trigger, so the wall spans a tall column
                    // without pushing units aside.
                    box.size = new Vector2(1f, 12f);
                    box.isTrigger = true;
                    wall.harmCollider = box;
                    // The wall lasts 10 seconds and moves at speed 3.
                    wall.lifeTime = 10f;
                    wall.moveSpeed = 3f;
                    c18.fireWall = wall.gameObject;
                }

                // 19: gold into souls of a building (aimed at a building)
                Commander_19 c19 = C<Commander_19>(19);
                Base(c19, 19, "Commander_19_Egg", "Commander_19_Egg", "Commander_19_Bone", "Commander_19_Statue", "Commander_19_Treasure");
                if (c19 != null)
                {
                    Commander_19_Pre pre = Pre<Commander_19_Pre>("Commander_19_Pre");
                    pre.effect = Effect("Commander_19_Effect");
                    c19.skillPreCastPrefab = pre.gameObject;
                }

                // 20: six stages, then done (instant)
                Commander_20 c20 = C<Commander_20>(20);
                Base(c20, 20, "Commander_20_1", "Commander_20_1", "Commander_20_2", "Commander_20_3", "Commander_20_4");
                if (c20 != null)
                {
                    OnCanvas(ref c20.canvasName, ref c20.targetChildName);
                    c20.skillEffect = Effect("Commander_20_SkillEffect", 2f);
                }

                // 21: place a turret (aimed)
                Commander_21 c21 = C<Commander_21>(21);
                Base(c21, 21, "Commander_21_FirepowerCore", "Commander_21_FirepowerCore", "Commander_21_ShieldCore", "Commander_21_RepairCore", "Commander_21_TargetingCore");
                if (c21 != null)
                {
                    c21.turret = U("Commander_21_Turret");
                    Commander_21_Pre pre = Pre<Commander_21_Pre>("Commander_21_Pre");
                    // The commander and its marker hold the same turret unit; if that unit is
                    // missing, both get null.
                    pre.unitPrefab = c21.turret;
                    c21.skillPreCastPrefab = pre.gameObject;
                }

                // 22: parts back to 60 seconds ago (instant)
                Commander_22 c22 = C<Commander_22>(22);
                Base(c22, 22, "Commander_22_Twist", "Commander_22_Twist", "Commander_22_Deceleration", "Commander_22_Acceleration", "Commander_22_Station");
                if (c22 != null)
                {
                    OnCanvas(ref c22.canvasName, ref c22.targetChildName);
                    c22.skillEffect = Effect("Commander_22_SkillEffect", 2f);
                }

                // 23: a shield against enemy bullets (aimed); 20 s, +5 per BuildingName_166 (SkillDesc_23)
                Commander_23 c23 = C<Commander_23>(23);
                Base(c23, 23, "Commander_23_School", "Commander_23_School", "Commander_23_Pool", "Commander_23_Forge", "Commander_23_Plate");
                if (c23 != null)
                {
                    // Radius 3 is the widest hit area of any commander skill here, and the shield
                    // lasts 20 seconds.
                    Commander_23_Shield shield = Spell<Commander_23_Shield>("Commander_23_Shield", 3f);
                    shield.lifeTime = 20f;
                    Commander_23_Pre pre = Pre<Commander_23_Pre>("Commander_23_Pre");
                    // The marker's field is named fireballPrefab, in lower case, unlike the
                    // fireBallPrefab of the other markers.
                    pre.fireballPrefab = shield.gameObject;
                    c23.skillPreCastPrefab = pre.gameObject;
                }

                // 24: hack the enemy towers and base (instant)
                Commander_24 c24 = C<Commander_24>(24);
                Base(c24, 24, "Commander_24_AI", "Commander_24_AI", "Commander_24_ID", "Commander_24_DDOS", "Commander_24_META");

                // 25: a bait unit (aimed)
                Commander_25 c25 = C<Commander_25>(25);
                Base(c25, 25, "Commander_25_Gun", "Commander_25_Gun", "Commander_25_Missile", "Commander_25_Laser", "Commander_25_Center");
                if (c25 != null)
                {
                    c25.bait = U("Commander_25_Bait");
                    Commander_25_Pre pre = Pre<Commander_25_Pre>("Commander_25_Pre");
                    // As with commander 21, the same bait unit goes to both the commander and its
                    // marker.
                    pre.unitPrefab = c25.bait;
                    c25.skillPreCastPrefab = pre.gameObject;
                }

                // 26: parts for a random dinosaur bonus (instant); basicCost from the class comment
                Commander_26 c26 = C<Commander_26>(26);
                Base(c26, 26, "Commander_26_Factory", "Commander_26_Factory", "Commander_26_RaptorCamp", "Commander_26_TriceratopsCamp", "Commander_26_PterosaurCamp");
                if (c26 != null)
                {
                    // The cost of 200 parts is four times commander 30's 50.
                    c26.basicCost = 200;
                    // Each dinosaur bonus adds 2 ATK, 20 HP and 1 armour.
                    c26.Bonus_ATK = 2;
                    c26.Bonus_HP = 20;
                    c26.Bonus_Armour = 1;
                    OnCanvas(ref c26.canvasName, ref c26.targetChildName);
                    c26.skillEffect = Effect("Commander_26_SkillEffect", 2f);
                }

                // 27: one of five spells at random (aimed)
                Commander_27 c27 = C<Commander_27>(27);
                Base(c27, 27, "Commander_27_Bio", "Commander_27_Bio", "Commander_27_Chemistry", "Commander_27_Base", "Commander_27_Storage");
                if (c27 != null)
                {
                    // currentScale starts at 1.
                    c27.currentScale = 1f;
                    Commander_27_FireBall_1 f1 = Spell<Commander_27_FireBall_1>("Commander_27_FireBall_1", 1.5f);
                    f1.harmCollider = f1.GetComponent<Collider2D>();
                    Commander_27_FireBall_2 f2 = Spell<Commander_27_FireBall_2>("Commander_27_FireBall_2", 1.5f);
                    f2.harmCollider = f2.GetComponent<Collider2D>();
                    // Only spells 2, 3 and 4 get a field of their own: 50 damage, 10 gold and an
                    // effect.
                    f2.damage = 50;
                    Commander_27_FireBall_3 f3 = Spell<Commander_27_FireBall_3>("Commander_27_FireBall_3", 1.5f);
                    f3.harmCollider = f3.GetComponent<Collider2D>();
                    f3.addGold = 10;
                    Commander_27_FireBall_4 f4 = Spell<Commander_27_FireBall_4>("Commander_27_FireBall_4", 1.5f);
                    f4.harmCollider = f4.GetComponent<Collider2D>();
                    f4.effect = Effect("Commander_27_DuckEffect");
                    Commander_27_FireBall_5 f5 = Spell<Commander_27_FireBall_5>("Commander_27_FireBall_5", 1.5f);
                    f5.harmCollider = f5.GetComponent<Collider2D>();
                    Commander_27_Pre pre = Pre<Commander_27_Pre>("Commander_27_Pre");
                    pre.fireBall_1 = f1.gameObject;
                    pre.fireBall_2 = f2.gameObject;
                    pre.fireBall_3 = f3.gameObject;
                    pre.fireBall_4 = f4.gameObject;
                    pre.fireBall_5 = f5.gameObject;
                    // The marker holds all five spells; fireBallPrefab starts on the first of
                    // them.
                    pre.fireBallPrefab = f1.gameObject;
                    c27.skillPreCastPrefab = pre.gameObject;
                }

                // 28: cycles three modes (instant); mode 1 drops a fireball every 10 s
                Commander_28 c28 = C<Commander_28>(28);
                Base(c28, 28, "Commander_28_War", "Commander_28_War", "Commander_28_Research", "Commander_28_Forge", "Commander_28_Core");
                if (c28 != null)
                {
                    c28.mode1_atk_basic = 50;
                    // mode2 is a fraction, unlike mode1's 50 attack and mode3's 5 parts.
                    c28.mode2_bonus_basic = 0.15f;   // the class comment: 0.15 shows as 15
                    c28.mode3_addParts_basic = 5;
                    Commander_28_Fireball ball = Spell<Commander_28_Fireball>("Commander_28_Fireball", 1.5f);
                    ball.harmCollider = ball.GetComponent<Collider2D>();
                    // The commander holds the Commander_28_Fireball component itself, not its
                    // GameObject, and there is no pre-cast marker.
                    c28.fireball = ball;
                }

                // 29: a building produces 20 times (aimed at a building)
                Commander_29 c29 = C<Commander_29>(29);
                Base(c29, 29, "Commander_29_Armory", "Commander_29_Armory", "Commander_29_Mine", "Commander_29_Battery", "Commander_29_Pump");
                if (c29 != null)
                {
                    Commander_29_Pre pre = Pre<Commander_29_Pre>("Commander_29_Pre");
                    // Like the other skills aimed at a building, commander 29 gets a marker with
                    // only an effect.
                    pre.effect = Effect("Commander_29_Effect");
                    c29.skillPreCastPrefab = pre.gameObject;
                }

                // 30: parts for a gear part (instant); basicCost from the class comment
                Commander_30 c30 = C<Commander_30>(30);
                Base(c30, 30, "Commander_30_Airport", "Commander_30_Airport", "Commander_30_Hotel", "Commander_30_Luggage", "Commander_30_Package");
                // Commander 30's only field is its 50 basicCost; it has no skill objects.
                if (c30 != null) c30.basicCost = 50;
            }
        }
    }
}
