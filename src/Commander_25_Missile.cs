/*
 * Launches an anti-armour ArrowStraight_commander_25 from the position transform each time it
 * produces with a parts payment, after playing the sound and spending the parts. A gold payment
 * only removes the gold. currentATK starts at atk in BuildingSpecialAwake and is rebuilt by
 * BuildingSpecialInputCostBonus from the column contents, so each launch carries the current
 * boosted attack.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Commander_25_Missile : Building
{
    public ArrowStraight_commander_25 bullet;

    public int atk;
    private int currentATK;

    public Transform position;
    public AudioClip sound;

    protected override void BuildingSpecialAwake()
    {
        currentATK = atk;
    }
    protected override void BuildingSpecialProduce()
    {
        if (inputCostType == 1 && GoldManager.Instance.currentGold >= currentInputCost)
        {
            GoldManager.Instance.SubGold(currentInputCost);
        }
        if (inputCostType == 2 && PartsManager.instance.currentPartsAmount >= currentInputCost)
        {
            AudioManager.Instance.PlaySFXWithDistanceWithoutLimit(sound, this.transform.position);
            PartsManager.instance.SubParts(currentInputCost);
            var newBomb = Instantiate(bullet, position.position, Quaternion.identity);
            newBomb.faction = Faction.Army;
            newBomb.atk = currentATK;
            newBomb.antiArmour = true;
            //是否额外伤害
            if (isOverdrive)
            {
                // Under overdrive the projectile's buildingDamageBonus becomes 4, which is 1 plus
                // an extra 3.
                newBomb.buildingDamageBonus = 1.0f + 3.0f;
            }
        }
    }
    protected override void BuildingSpecialInputCostBonus()
    {
        //这里是计算，如果队列里面有激光炮塔
        int bonus = 0;
        foreach (var item in GetBuildingsInColumn())
        {
            if (item != null && item.nameKey == "BuildingName_174")
            {
                bonus = bonus + 1;
            }
        }
        // This uses the same 40% per match as the laser: atk 15 with one match gives 15 +
        // RoundToInt(6) = 21. Starting again from atk keeps repeated calls from compounding.
        currentATK = atk + Mathf.RoundToInt(bonus * 0.4f * atk);
    }
    protected override void BuildingSpecialBattleCry()
    {

    }
    protected override void BuildingSpecialSell()
    {
        SellEffect();
    }
    private void SellEffect()
    {

    }
}
