/*
 * Fires a bullet every half second, alternating between two muzzle points, and plays a sound with
 * each shot. After each shot it works out the attack for later shots from the number of
 * BuildingName_174 buildings in its column. Production only pays the input cost.
 */
using UnityEngine;

public class Commander_25_Gun : Building
{
    public Transform position1;
    public Transform position2;
    public ArrowStraight_commander_25 bullet;
    public int atk;
    /// <summary>
    /// Attack given to bullets. It starts at atk and is recalculated after each shot, so a change
    /// in the column affects the next bullet, not the current one.
    /// </summary>
    private int currentATK;

    private float timer;

    public AudioClip sound;

    /// <summary>
    /// True means the next shot leaves from position1.
    /// </summary>
    private bool positionA = true;

    protected override void BuildingSpecialAwake()
    {
        currentATK = atk;
    }

    protected override void BuildingSpecialUpdate()
    {
        timer += Time.deltaTime;
        if (timer >= 0.5)
        {
            // Resetting to 0 drops any overshoot past half a second, so shots come slightly less
            // often than twice a second.
            timer = 0;
            AudioManager.Instance.PlaySFXWithDistance(sound, transform.position, 0.1f);
            if (positionA)
            {
                positionA = false;
                FireBullet(position1);
            }
            else
            {
                positionA = true;
                FireBullet(position2);
            }


            int laserCount = 0;
            foreach (Building building in GetBuildingsInColumn())
            {
                if (building != null && building.nameKey == "BuildingName_174")
                {
                    laserCount++;
                }
            }
            
            // Each counted building adds 40 percent of atk, rounded, so atk 10 with two in the
            // column gives 10 + 8 = 18.
            currentATK = atk + Mathf.RoundToInt(laserCount * 0.4f * atk);
        }
    }

    protected override void BuildingSpecialProduce()
    {
        if (inputCostType == 1 && GoldManager.Instance.currentGold >= currentInputCost)
        {
            GoldManager.Instance.SubGold(currentInputCost, false);
        }

        if (inputCostType == 2 && PartsManager.instance.currentPartsAmount >= currentInputCost)
        {
            PartsManager.instance.SubParts(currentInputCost, false);
        }
    }

    protected override void BuildingSpecialBattleCry()
    {
    }

    protected override void BuildingSpecialSell()
    {
        SellEffect();
    }

    void SellEffect()
    {
    }

    void FireBullet(Transform position)
    {
        ArrowStraight_commander_25 bulletTemp = Instantiate(bullet, position.position, Quaternion.identity);
        bulletTemp.faction = Faction.Army;
        bulletTemp.atk = currentATK;
        // Each bullet is set to the army faction and marked anti-armour, and carries the attack in
        // effect when it was fired.
        bulletTemp.antiArmour = true;
    }
}
