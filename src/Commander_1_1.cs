/*
 * Produces gold equal to a hundredth of current gold plus a bonus for each enabled Barn inside a 4
 * by 4 box around it. The update loop calls RefreshProduction about once a second, the refresh
 * hook stores both parts in fields and updates the production text, and BuildingSpecialProduce
 * pays out whatever was last stored.
 */
using UnityEngine;

public class Commander_1_1 : Building
{
    private float updateTextTime = 1.0f;
    private float updateTextTimer;
    private int basicGoldProduction;
    private int additionalGold;
    public Barn barnPrefab;

    protected override void BuildingSpecialUpdate()
    {
        // Scaled delta time is used, so refreshes slow down along with game speed.
        updateTextTimer += Time.deltaTime;
        if (updateTextTimer >= updateTextTime)
        {
            updateTextTimer = 0;
            RefreshProduction();
        }
    }

    protected override void BuildingSpecialProductionRefresh()
    {
        // Integer division: 1,250 gold gives a base of 12.
        basicGoldProduction = GoldManager.Instance.currentGold / 100;
        additionalGold = 0;

        Collider2D[] colliders = Physics2D.OverlapBoxAll(this.transform.position, new Vector2(4, 4), 0f);
        foreach (Collider2D collider in colliders)
        {
            var barn = collider.GetComponent<Barn>();
            if (barn != null && barn.buildingState == BuildingState.Enable)
            {
                // Each enabled Barn adds the prefab's additionGold rather than the found barn's
                // own value.
                additionalGold += barnPrefab.additionGold;
            }
        }

        this.productionText = (basicGoldProduction + additionalGold).ToString() + "<sprite=0>";
    }

    protected override void BuildingSpecialProduce()
    {
        GoldManager.Instance.AddGold(basicGoldProduction + additionalGold, true);
        ProduceNumberController.instance.SpawnProduceGoldNumber(basicGoldProduction + additionalGold, this.transform.position);
    }
}
