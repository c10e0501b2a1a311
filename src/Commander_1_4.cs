/*
 * Each production spends half the current gold and spawns a nova whose attack is that cost divided
 * by 200 in integer math, so 1,000 gold spends 500 for attack 2.
 */
using UnityEngine;

public class Commander_1_4: Building
{
    public GoldNova nova;
    public float atk;
    protected override void BuildingSpecialProduce()
    {
        int cost = GoldManager.Instance.currentGold / 2;
        atk = Mathf.RoundToInt(cost / 200);
        GoldManager.Instance.SubGold(cost, true);

        GoldNova spawnedNova = Instantiate(nova, this.transform.position, Quaternion.identity);
        spawnedNova.atk = atk;
    }
}
