// The units part of PrefabList: the unit prefabs that share a class (their Table/Unit rows are
// "Army/<name>"), and what the table doesn't hold: each unit's projectile, blast, summon and effect
// prefabs, the nameKey identities the code compares, and the inspector values a unit's code reads.
// Only the fields each unit's script uses are set. Projectiles and effects are reachable by
// Prefabs.Get("<name>") for other parts to reuse.
using UnityEngine;

namespace Example
{
    public static partial class PrefabList
    {
        static partial void MapUnitTypes()
        {
            // Barracks and camps: Conscription's "长矛兵" next to Barracks' halberdier.
            Prefabs.Types["Spearman"] = typeof(Halberd);
            // MercenaryCamp's battle-cry/sell group: nameKey UnitName_9999, which Building.SpawnUnit lets past the army limit.
            Prefabs.Types["Mercenary_Soldier"] = typeof(Soldier);
            Prefabs.Types["Mercenary_Archer"] = typeof(Archer);
            Prefabs.Types["Mercenary_Halberd"] = typeof(Halberd);
            Prefabs.Types["Mercenary_CrossBow"] = typeof(CrossBow);
            // WhimManager.duck2..5: the ducks whim 27 sends at level 2..5.
            Prefabs.Types["Duck2"] = typeof(Duck);
            Prefabs.Types["Duck3"] = typeof(Duck);
            Prefabs.Types["Duck4"] = typeof(Duck);
            Prefabs.Types["Duck5"] = typeof(Duck);
        }

        static partial void ConfigureUnits()
        {
            T U<T>(string name) where T : Unit => Prefabs.Get<T>("Army/" + name);
            Unit Any(string name) => Prefabs.Get<Unit>("Army/" + name);

            // ---- blasts and areas (Bullet_Blast / DamageArea hit what their harmCollider covers) ----
            DamageArea Area(string name, float radius)
            {
                DamageArea a = Prefabs.Projectile<DamageArea>(name, radius);
                a.harmCollider = a.GetComponent<CircleCollider2D>();
                return a;
            }
            Bullet_Blast Blast(string name, float radius, DamageArea area = null)
            {
                Bullet_Blast b = Prefabs.Projectile<Bullet_Blast>(name, radius);
                b.harmCollider = b.GetComponent<CircleCollider2D>();
                b.lifeTime = 1f;
                b.area = area;
                return b;
            }
            DamageArea fireArea = Area("FireArea", 1f);          // Dragon's burning ground (relic 61 scales it)
            DamageArea flameArea = Area("FlameArea", 1.2f);      // Flamethrower's death area (relic 100)
            Bullet_Blast blast = Blast("Blast", 1f);
            Bullet_Blast bigBlast = Blast("BigBlast", 1.5f);    // the self-destructing units
            Bullet_Blast dragonBlast = Blast("DragonBlast", 1f, fireArea);

            // ---- projectiles: the class each shooter GetComponent<>s ----
            T Shot<T>(string name, float speed, float life, float radius = 0.15f) where T : Bullet
            {
                T b = Prefabs.Projectile<T>(name, radius);
                b.arrowSpeed = speed;
                b.lifeTime = life;
                return b;
            }
            GameObject arrow = Shot<Arrow>("Arrow", 10f, 3f).gameObject;                 // Fire(start, target), arcs
            GameObject bolt = Shot<ArrowStraight>("Bolt", 12f, 1.5f).gameObject;         // straight, SetTargetPosition
            GameObject gunBullet = Shot<ArrowStraight>("GunBullet", 12f, 1f).gameObject;
            ArrowStraight laser = Shot<ArrowStraight>("Laser", 12f, 0.6f, 0.2f);
            laser.destroyOnCollider = false;                                              // passes through
            GameObject magicBolt = Shot<ArrowStraight>("MagicBolt", 8f, 1.5f).gameObject;
            GameObject shuriken = Shot<ArrowStraight>("Shuriken", 12f, 1f).gameObject;
            GameObject flame = Shot<ArrowStraight>("Flame", 8f, 0.5f, 0.3f).gameObject;  // Flamethrower sets destroyOnCollider = false
            GameObject flameBlue = Shot<ArrowStraight>("Flame_Blue", 8f, 0.5f, 0.3f).gameObject;
            GameObject Lob(string name, float speed, Bullet_Blast b)
            {
                Stone_Fly s = Shot<Stone_Fly>(name, speed, 5f, 0.2f);
                s.blastPrefab = b;
                return s.gameObject;
            }
            GameObject stone = Lob("Stone", 8f, blast);
            GameObject bomb = Lob("Bomb", 8f, blast);
            GameObject Ball(string name, float speed, Bullet_Blast b)
            {
                FireBall_Fly f = Shot<FireBall_Fly>(name, speed, 2f, 0.2f);
                f.blastPrefab = b;
                return f.gameObject;
            }
            GameObject magicBall = Ball("MagicBall", 8f, blast);
            GameObject dragonFire = Ball("DragonFire", 8f, dragonBlast);
            GameObject cannonBall = Ball("CannonBall", 10f, blast);
            GameObject missile = Ball("Missile", 10f, blast);
            GameObject grenade = Ball("Grenade", 8f, blast);

            // ---- effects a unit instantiates ----
            GameObject healEffect = Prefabs.Effect("HealEffect", 1f);
            GameObject monkeyEffect = Prefabs.Effect("MonkeyEffect", 1f);
            GameObject dogEffect = Prefabs.Effect("DogSpawnEffect", 1f);

            // ---- every unit row: the nameKey identities the code compares (Table/Unit column 16,
            // which RuntimePrefabUpdater doesn't read), and no target: Unit.target is a public
            // Transform the blank filler gave a placeholder child, and a unit with a target that
            // isn't a Unit stops at its first step (SoldierAI reads target's Unit) ----
            string[] lines = Resources.Load<TextAsset>("Table/Unit").text.Split('\n');
            for (int i = 1; i < lines.Length; i++)
            {
                string[] row = lines[i].Trim().Split(',');
                if (row.Length < 17) continue;
                Unit unit = Prefabs.Get<Unit>(row[1]);
                if (row[16].Length > 0) unit.nameKey = row[16];
            }

            // ---- human units ----
            U<Archer>("Archer").bulletPrefab = arrow;
            U<Archer>("Mercenary_Archer").bulletPrefab = arrow;
            U<CrossBow>("CrossBow").bulletPrefab = bolt;
            U<CrossBow>("Mercenary_CrossBow").bulletPrefab = bolt;
            U<Wizard>("Wizard").bulletPrefab = magicBall;
            U<Dragon>("Dragon").bulletPrefab = dragonFire;
            U<Catapult>("Catapult").bulletPrefab = stone;
            Cavalier cavalier = U<Cavalier>("Cavalier");
            cavalier.blastPrefab = blast;                      // relic 57's lance blast
            cavalier.minChargeDistance = 2f;                   // charges at targets 2-8 away,
            cavalier.maxChargeDistance = 8f;                   // speeding up to 3x its speed,
            cavalier.maxMoveSpeed = 6f;
            cavalier.chargeBonus = 2f;                         // for double attack
            cavalier.effect.SetActive(false);                  // the charge trail, shown while charging

            // ---- demon units (race 2 gets the portal bonuses) ----
            foreach (string n in new[] { "Imp", "Lemure", "Lemling", "LivingBomb", "Succubus", "Summoner", "Toad", "Bat", "Brute", "Tyrant", "Bomber" })
                Any(n).race = 2;
            U<Imp>("Imp").bulletPrefab = magicBolt;
            U<Succubus>("Succubus").bulletPrefab = magicBolt;
            U<Succubus>("Succubus").stealHealth = true;        // relic 80 takes it away
            Lemure lemure = U<Lemure>("Lemure");
            lemure.lemling = U<Lemling>("Lemling");
            lemure.blastPrefab = blast;
            U<LivingBomb>("LivingBomb").blastPrefab = bigBlast;
            Summoner summoner = U<Summoner>("Summoner");
            summoner.summonPrefab = U<Lemling>("Lemling");
            summoner.imp = U<Imp>("Imp");                      // relic 85
            U<Bomber>("Bomber").bulletPrefab = bomb;

            // ---- dwarf units ----
            Gunner gunner = U<Gunner>("Gunner");
            gunner.bulletPrefab = gunBullet;
            gunner.grenadePrefab = grenade;                    // relic 94
            U<Grenadier>("Grenadier").blastPrefab = bigBlast;
            Flamethrower flamethrower = U<Flamethrower>("Flamethrower");
            flamethrower.bulletPrefab = flame;
            flamethrower.bulletPrefab_Blue = flameBlue;        // relic 98
            flamethrower.area = flameArea;                     // relic 100
            Helicopter helicopter = U<Helicopter>("Helicopter");
            helicopter.bulletPrefab = missile;
            helicopter.bulletPrefab_small = gunBullet;         // relic 106
            Gatling gatling = U<Gatling>("Gatling");
            gatling.bulletPrefab = gunBullet;
            gatling.Lazer = laser.gameObject;                  // relic 103
            U<Scout>("Scout").bulletPrefab = gunBullet;
            Airship airship = U<Airship>("Airship");
            airship.bulletPrefab = bomb;
            airship.scout = U<Scout>("Scout");                 // relic 107

            // ---- enemy units ----
            U<Elf_Archer>("Elf_Archer").bulletPrefab = arrow;
            U<Elf_Wizard>("Elf_Wizard").bulletPrefab = magicBall;
            U<Elf_Fairy>("Elf_Fairy").bulletPrefab = magicBolt;
            U<Elf_Dragon>("Elf_Dragon").bulletPrefab = dragonFire;
            U<BlackDragon>("BlackDragon").bulletPrefab = dragonFire;

            // ---- commander units ----
            U<Commander_4_SkeletonArcher>("Commander_4_SkeletonArcher").bulletPrefab = bolt;
            U<Commander_4_SkeletalChampion>("Commander_4_SkeletalChampion").blastPrefab = blast;
            U<Commander_4_SkeletonWarrior>("Commander_4_SkeletonWarrior").bornEffect.SetActive(false);  // shown at Start
            U<Commander_6_Ninja>("Commander_6_Ninja").bulletPrefab = shuriken;
            Commander_7_Gargoyle gargoyle = U<Commander_7_Gargoyle>("Commander_7_Gargoyle");
            gargoyle.invincibleCD = 5f;                        // invincible 2 s of every 7
            gargoyle.invincibleDuration = 2f;
            gargoyle.effect.SetActive(false);
            Commander_8_Paladin paladin = U<Commander_8_Paladin>("Commander_8_Paladin");
            paladin.healPerHit = 5;
            paladin.healEffect = healEffect;
            U<Commander_9_Cannon>("Commander_9_Cannon").bulletPrefab = cannonBall;
            U<Commander_10_Raider>("Commander_10_Raider").addGold = 1;   // per hit on a building
            foreach (string n in new[] { "Commander_11_DarkKnight", "Commander_13_Dog", "Commander_14_Minotaur", "Commander_16_Monkey", "Commander_17_Clown", "Commander_17_Rabbit", "Commander_18_FireDemon" })
                Any(n).race = 2;
            Commander_13_Dog dog = U<Commander_13_Dog>("Commander_13_Dog");
            dog.effect = dogEffect;
            dog.blastPrefab = blast;
            U<Commander_16_Monkey>("Commander_16_Monkey").effect = monkeyEffect;
            U<Commander_17_Clown>("Commander_17_Clown").bulletPrefab = magicBolt;
            U<Commander_18_FireDemon>("Commander_18_FireDemon").bulletPrefab = magicBall;
            Commander_21_Turret turret = U<Commander_21_Turret>("Commander_21_Turret");
            turret.bulletPrefab = gunBullet;
            turret.armourPerRepairBuilding = 1;
            U<Commander_25_Bait>("Commander_25_Bait").lifeTime = 10;
            U<Commander_28_Robot>("Commander_28_Robot").bulletPrefab = gunBullet;
            U<Commander_29_Tank>("Commander_29_Tank").summonPrefab = U<Worker>("Worker");

            // ---- others ----
            U<Luggage>("Luggage").blastPrefab = blast;
        }
    }
}
