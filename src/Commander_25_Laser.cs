/*
 * Fires a blast each time it produces with a parts payment: it plays the sound, spends the parts
 * and spawns an anti-armour Bullet_Blast at the position transform, carrying the boosted attack.
 * BuildingSpecialAwake seeds currentATK from atk, and BuildingSpecialInputCostBonus rebuilds it
 * from the buildings in the column, so Produce uses the latest value. A gold payment only removes
 * the gold.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Commander_25_Laser : Building
{
    public Bullet_Blast blastPrefab;

    public int atk;
    /// <summary>
    /// Attack given to each blast, while atk stays the unboosted base, so the column bonus is
    /// recomputed from scratch each pass instead of stacking.
    /// </summary>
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
            var newBomb = Instantiate(blastPrefab, position.position, Quaternion.identity);
            newBomb.faction = Faction.Army;
            newBomb.antiArmour = true;
            newBomb.damage = currentATK;
            // Overdrive stretches the spawned blast 2.5 times on its y axis, so a y scale of 1
            // becomes 2.5.
            if (isOverdrive)
            {
                var itemScale = newBomb.gameObject.transform.localScale;
                itemScale.y = itemScale.y * 2.5f;
                newBomb.gameObject.transform.localScale = itemScale;
            }
        }
    }

    protected override void BuildingSpecialBattleCry()
    {

    }
    protected override void BuildingSpecialInputCostBonus()
    {
        int bonus = 0;
        foreach (var item in GetBuildingsInColumn())
        {
            if (item != null && item.nameKey == "BuildingName_174")
            {
                bonus = bonus + 1;
            }
        }
        // Each building in the column with this nameKey adds 40% of atk, rounded: atk 10 with two
        // matches gives 10 + RoundToInt(8) = 18.
        currentATK = atk + Mathf.RoundToInt(bonus * 0.4f * atk);
    }
    protected override void BuildingSpecialSell()
    {
        SellEffect();
    }
    private void SellEffect()
    {

    }
}
