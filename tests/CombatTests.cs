// J14 (JOBS.md): units seek the nearest enemy, walk to it and attack at their cooldown, in melee or
// with projectiles; armour and anti-armour; the enemy towers and base fire back; a fallen tower
// offers a relic; losing the last building loses the match. Also the floating damage and heal numbers.
using System.Linq;
using Example;
using TMPro;
using UnityEngine;
using Xunit;

public class CombatTests
{
    [Fact]
    public void ASoldierWalksToTheNearestTowerAndFellsItUnderItsFireAndTheTowerOffersARelic()
    {
        TestGame.Match();
        // The tower nearest this start point is the one the soldier is expected to pick.
        Vector3 start = new Vector3(15.5f, 3f, 0f);
        Unit tower = GameManager.Instance.enemyTower.OrderBy(t => Vector3.Distance(t.transform.position, start)).First();
        Unit soldier = TestGame.Spawn("Soldier", start, false);
        tower.currentHP = 35f;   // four of the soldier's blows
        LevelManager level = LevelManager.instance;
        // The relic count before the fall, to check that it grows by one.
        int relics = level.relicChooseAvailableTimes;

        // After 0.4 s the soldier must have chosen the tower and moved toward larger x.
        TestGame.Run(0.4f);
        Assert.Same(tower.transform, soldier.target);
        Assert.True(soldier.transform.position.x > start.x);   // on its way
        // Example.Game.RunUntil is expected to report whether the tower fell within 10 s.
        Assert.True(Example.Game.RunUntil(() => tower.currentHP <= 0f, 10f));
        Assert.True(soldier.currentHP < soldier.maxHP);      // the tower shot back
        // The lost HP must be a whole multiple of the tower's attack, e.g. 3 hits of 4 lose 12,
        // and 12 % 4 is 0.
        Assert.Equal(0f, (soldier.maxHP - soldier.currentHP) % tower.currentAtk);

        // A short run lets the fall be handled before the relic is checked.
        TestGame.Run(0.1f);
        Assert.Equal(relics + 1, level.relicChooseAvailableTimes);
        Assert.True(level.chooseRelicButton.gameObject.activeSelf);
        // The tower leaves the unit list at once, but the object itself is only gone after a
        // further 1.1 s.
        Assert.DoesNotContain(tower, UnitManager.instance.allUnitListIncludingBuildings);
        TestGame.Run(1.1f);
        Assert.True(tower == null);
    }

    [Fact]
    public void ArmourTakesItsValueOffEachBlowAndArrowButNotAnAntiArmourBolt()
    {
        TestGame.Match();
        // Each attacker faces its own golem (armour 5, 500 HP) far from the others and the towers.
        (Unit attacker, Unit golem)[] pairs =
        {
            (TestGame.Spawn("Soldier", new Vector3(3.2f, 2f, 0f), false), TestGame.Spawn("Elf_Golem", new Vector3(4f, 2f, 0f), true)),
            (TestGame.Spawn("Archer", new Vector3(0f, -2f, 0f), false), TestGame.Spawn("Elf_Golem", new Vector3(4f, -2f, 0f), true)),
            (TestGame.Spawn("CrossBow", new Vector3(0f, 6f, 0f), false), TestGame.Spawn("Elf_Golem", new Vector3(4f, 6f, 0f), true)),
        };
        // Each golem's first damage is recorded once, so later blows don't overwrite it.
        float[] firstBlow = new float[pairs.Length];
        Assert.True(Example.Game.RunUntil(() =>
        {
            for (int i = 0; i < pairs.Length; i++)
                if (firstBlow[i] == 0f) firstBlow[i] = pairs[i].golem.maxHP - pairs[i].golem.currentHP;
            return firstBlow.All(d => d > 0f);
        }, 5f));
        // The soldier's 10 and the archer's 8 lose the golem's armour of 5 while the crossbow's 12
        // passes it; exact float equality holds since all values are whole numbers.
        Assert.Equal(new[] { 10f - 5f, 8f - 5f, 12f }, firstBlow);   // sword, arrow, anti-armour bolt
    }

    [Fact]
    public void TheEnemyBaseFiresAtAPlayerUnitInItsRange()
    {
        TestGame.Match();
        Unit enemyBase = GameManager.Instance.enemyBase;
        // Placed 4 units left of the base, close enough for it to fire.
        Unit soldier = TestGame.Spawn("Soldier", enemyBase.transform.position + new Vector3(-4f, 0f, 0f), false);
        Assert.True(Example.Game.RunUntil(() => soldier.currentHP < soldier.maxHP, 3f));
        Assert.Same(soldier.transform, enemyBase.target);
        // After a single shot the HP drops by exactly the base's attack.
        Assert.Equal(soldier.maxHP - enemyBase.currentAtk, soldier.currentHP);
    }

    [Fact]
    public void LosingTheLastBuildingEndsTheMatchInALoss()
    {
        TestGame.Match();
        GameManager game = GameManager.Instance;
        Building[] buildings = BuildingManager.instance.buildingList.ToArray();
        // Destroying one building of several must not end the match or change timeScale.
        buildings[0].GetComponent<Unit>().TakeDamage(10000f);
        Assert.False(game.isGameEnd);
        Assert.Equal(1f, Time.timeScale);
        // Once all are destroyed, the match ends with time frozen at 0 and only the fail panel
        // shown.
        foreach (Building b in buildings.Skip(1)) b.GetComponent<Unit>().TakeDamage(10000f);
        Assert.Empty(BuildingManager.instance.buildingList);
        Assert.True(game.isGameEnd);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(game.failUI.panel.activeSelf);
        Assert.False(game.winUI.panel.activeSelf);
    }

    [Fact]
    public void HitsAndHealsShowRoundedNumbersAboveTheUnitThatGoAway()
    {
        TestGame.Match();
        Unit soldier = TestGame.Spawn("Soldier", new Vector3(0f, 8f, 0f), false);
        // 12.6 must show as "13" and 4.4 as "+4", rounded to whole numbers.
        soldier.TakeDamage(12.6f);
        soldier.RecoverHP(4.4f);
        // Single requires exactly one visible damage number and exactly one heal number.
        TextMeshProUGUI damage = DamageNumberController.instance.numberCanvas.GetComponentsInChildren<TextMeshProUGUI>().Single(t => t.gameObject.activeSelf);
        HealNumber heal = HealNumberController.instance.numberCanvas.GetComponentsInChildren<HealNumber>().Single();
        Assert.Equal("13", damage.text);
        Assert.Equal("+4", heal.text.text);
        // Both numbers must appear 0.3 above the unit; Assert.Equal uses Vector3.Equals, which is
        // exact.
        Assert.Equal(soldier.transform.position + new Vector3(0f, 0.3f, 0f), damage.transform.position);
        Assert.Equal(soldier.transform.position + new Vector3(0f, 0.3f, 0f), heal.transform.position);

        // After one second both numbers must be hidden.
        TestGame.Run(1f);
        Assert.False(damage.gameObject.activeSelf);
        Assert.False(heal.gameObject.activeSelf);
        soldier.TakeDamage(5f);   // the next number reuses the pooled one
        Assert.True(damage.gameObject.activeSelf);
        Assert.Equal("5", damage.text);
    }

    [Fact]
    public void ABlastGivesEachBuildingItCoversTheSameBonusDamage()
    {
        TestGame.Match();
        Unit first = BoardInput.Cell(1, 3).currentCellBuilding.GetComponent<Unit>();
        Unit second = BoardInput.Cell(1, 4).currentCellBuilding.GetComponent<Unit>();
        // The blast sits halfway between the two buildings so that it covers both.
        Bullet_Blast blast = Object.Instantiate(Prefabs.Get<Bullet_Blast>("Blast"), (first.transform.position + second.transform.position) / 2f, Quaternion.identity);
        blast.faction = Faction.Enemy;
        blast.buildingDamageBonus = 1f;              // as commander 25's missile gives its bomb a bonus
        TestGame.Run(blast.harmTime + 0.1f);
        // With a bonus of 1 each building loses twice the blast's damage, e.g. 20 from a damage of
        // 10.
        Assert.Equal(2f * blast.damage, first.maxHP - first.currentHP);
        Assert.Equal(2f * blast.damage, second.maxHP - second.currentHP);
    }

    [Fact]
    public void ACavalierChargeThatEndsShortOfTripleSpeedDropsBackToItsBaseSpeed()
    {
        TestGame.Match();
        // The golem is 5 units ahead on the same line, so the charge ends before the cavalier
        // reaches triple speed.
        Cavalier cavalier = (Cavalier)TestGame.Spawn("Cavalier", new Vector3(-20f, -4f, 0f), false);
        Unit golem = TestGame.Spawn("Elf_Golem", new Vector3(-15f, -4f, 0f), true);
        Assert.True(Example.Game.RunUntil(() => cavalier.effect.activeSelf, 2f));   // charging
        Assert.True(Example.Game.RunUntil(() => golem.currentHP < golem.maxHP, 5f));
        // After the hit both the unit's moveSpeed and its agent's speed must be back at 2.
        Assert.Equal(2f, cavalier.moveSpeed);
        Assert.Equal(2f, cavalier.navMeshAgent.speed);
    }

    [Fact]
    public void AUnitOnlyAttackerPassesACloserBuildingForAFartherUnitAndItsFirePointTurnsWithItsTarget()
    {
        TestGame.Match();
        Building building = BoardInput.Cell(1, 3).currentCellBuilding;
        // The hand is 2 below the building and the soldier 5 below, so the building is closer yet
        // the soldier must become its target.
        Unit hand = TestGame.Spawn("Commander_4_Hand", building.transform.position + new Vector3(0f, -2f, 0f), true);
        Unit soldier = TestGame.Spawn("Soldier", building.transform.position + new Vector3(0f, -5f, 0f), false);
        TestGame.Run(0.2f);
        Assert.Same(soldier.transform, hand.target);

        // A fire point in front of the unit, as a drawn prefab has, mirrors to the side it faces.
        Prefabs.Get<Unit>("Army/Archer").transform.Find("FirePoint").localPosition = new Vector3(0.3f, 0.2f, 0f);
        // The spawned archer takes the fire point just set on the shared prefab.
        Unit archer = TestGame.Spawn("Archer", new Vector3(0f, 8f, 0f), false);
        Unit left = TestGame.Spawn("Elf_Golem", new Vector3(-3f, 8f, 0f), true), right = TestGame.Spawn("Elf_Golem", new Vector3(3f, 8f, 0f), true);
        archer.target = left.transform;
        // FlipSprite mirrors the fire point's x toward the target: facing left gives -0.3, facing
        // right gives 0.3 again, with y unchanged.
        archer.FlipSprite();
        Assert.Equal(new Vector3(-0.3f, 0.2f, 0f), archer.firePoint.localPosition);
        archer.target = right.transform;
        archer.FlipSprite();
        Assert.Equal(new Vector3(0.3f, 0.2f, 0f), archer.firePoint.localPosition);
    }
}
