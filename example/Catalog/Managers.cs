// The short list's part for the scene managers' prefab fields: the units, buildings and effects that
// the unit, building, relic and whim managers, the shop and the mines instantiate.
using System.Collections.Generic;
using UnityEngine;

namespace Example
{
    public static partial class PrefabList
    {
        /// <summary>
        /// Fills the managers' prefab fields by name from Prefabs. GameScene.Build calls it once,
        /// after all four managers exist and are linked to each other, and before the maps are
        /// built.
        /// </summary>
        public static void WireManagers(UnitManager units, BuildingManager buildings, RelicManager relics, WhimManager whims)
        {
            units.skeleton = Prefabs.Get<Unit>("Commander_4_SkeletonWarrior");
            units.hand = Prefabs.Get<Unit>("Commander_4_Hand");
            units.skeletonChampion = Prefabs.Get<Unit>("Commander_4_SkeletalChampion");
            units.ent = Prefabs.Get<Unit>("Commander_5_Ent");
            units.duck = Prefabs.Get<Unit>("Duck");
            units.dog = Prefabs.Get<Unit>("Commander_13_Dog");
            units.temptationEffect = Prefabs.Effect("TemptationEffect");
            buildings.produceEffect = Prefabs.Effect("ProduceEffect");
            buildings.sacrificeEffect = Prefabs.Effect("SacrificeEffect");
            buildings.surgeEffect = Prefabs.Effect("SurgeEffect");
            buildings.explodeEffect = Prefabs.Effect("ExplodeEffect");
            buildings.luggage = Prefabs.Get<Unit>("Luggage");
            relics.cavalier = Prefabs.Get<Unit>("Cavalier");
            relics.commander_1_3 = Prefabs.Get<Building>("Commander_1_3");
            whims.blackDragon = Prefabs.Get<Unit>("BlackDragon");
            // The chained assignment gives all four whim duck fields the same Duck prefab object
            // that units.duck also receives above.
            whims.duck2 = whims.duck3 = whims.duck4 = whims.duck5 = Prefabs.Get<Unit>("Duck");
            // Reuses a registered EnvironmentFireBall prefab when Prefabs.Has reports one;
            // otherwise the helper below builds it.
            whims.environmentFireBall = Prefabs.Has("EnvironmentFireBall") ? Prefabs.Get("EnvironmentFireBall") : EnvironmentFireBall();
        }

        /// <summary>
        /// Builds the fireball as a projectile of radius 1, uses the first Collider2D on the object
        /// as its harm area, and fixes its damage at 50.
        /// </summary>
        static GameObject EnvironmentFireBall()
        {
            EnvironmentFireBall ball = Prefabs.Projectile<EnvironmentFireBall>("EnvironmentFireBall", 1f);
            ball.harmCollider = ball.GetComponent<Collider2D>();
            ball.damage = 50f;
            return ball.gameObject;
        }

        public static void WireShop(CardShopManager shop) => shop.commander_9_treasure = Prefabs.Get<Building>("Commander_9_LostTreasure");

        // A market offers the race's buildings that the shop pool doesn't hold; a lair's dragon.
        public static void WireMine(Mine mine)
        {
            // Each call scans every prefab again and returns a new list, so every mine gets its
            // own three lists, for races 1, 2 and 3.
            mine.commonBuildings_Human = OtherBuildings(1);
            mine.commonBuildings_Demon = OtherBuildings(2);
            mine.commonBuildings_Dwalf = OtherBuildings(3);
            mine.Dragon = Prefabs.Get<Unit>("Dragon");
        }

        /// <summary>
        /// Keeps a building only if it has the given race, isn't flagged as an enemy building,
        /// isn't an EnemyBase or EnemyTower, and is the same object Resources loads from
        /// Prefabs/Building/Other under its name. A prefab stored anywhere else fails that check,
        /// and so does a path that loads nothing. The list follows the order of Prefabs.All and is
        /// empty when nothing matches.
        /// </summary>
        static List<Building> OtherBuildings(int race)
        {
            List<Building> list = new List<Building>();
            foreach (GameObject prefab in Prefabs.All)
            {
                Building b = prefab.GetComponent<Building>();
                if (b != null && b.race == race && !b.isEnemyBuilding && Resources.Load<GameObject>("Prefabs/Building/Other/" + prefab.name) == prefab && !(b is EnemyBase) && !(b is EnemyTower))
                    list.Add(b);
            }
            return list;
        }
    }
}
