/*
 * Building whose production speed bonus grows with the whole seconds elapsed since its battle cry,
 * and whose production opens one grid cell. BuildingSpecialUpdate advances a timer every frame,
 * recomputes the bonus and calls RefreshProduceSpeed. BuildingSpecialProductionSpeedBonus feeds
 * the current bonus in, and the battle cry resets both values to zero.
 */
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;

public class Commander_10_MeadStorage : Building
{
    private float speedBonusPeSecond = 0.00416f;
    public float maxSpeedBonus;

    public float timer = 0;
    public float currentSpecialSpeedBonus = 0;
    protected override void BuildingSpecialProductionSpeedBonus() {
        AddProductionSpeedBonusFromBuildings(this, currentSpecialSpeedBonus);
    }
    protected override void BuildingSpecialBattleCry() {
        timer = 0;
        currentSpecialSpeedBonus = 0;
    }
    protected override void BuildingSpecialUpdate() {
        timer += Time.deltaTime;
        // Only whole seconds count: after 10.7 seconds the bonus is 10 times 0.00416, about
        // 0.0416.
        currentSpecialSpeedBonus = (Mathf.Floor(timer) * speedBonusPeSecond);
        RefreshProduceSpeed();
    }
    protected override void BuildingSpecialProductionRefresh() { }
    
    protected override void BuildingSpecialProduce() {
        // The counts are recalculated first so the comparison uses the current opened and maximum
        // cell counts. Both branches open one cell and differ only in the text shown.
        CellManager.Instance.CalculateCellCount();
        // 若当前已开启的格子数小于最大可开启格子数
        if (CellManager.Instance.openedCellCount < CellManager.Instance.maxCellCount)
        {
            // 开启一格
            CellManager.Instance.OpenCells(1);

            // 显示文本 BuildingProduction_19
            ProduceNumberController.instance.SpawnProduceText(LanguageDynamic.CombineText("BuildingProduction_19"), transform.position);
        }
        else
        {
            // 已达到最大可开启格子数，也仅开启一格
            CellManager.Instance.OpenCells(1);

            // 显示文本 BuildingProduction_19_0
            ProduceNumberController.instance.SpawnProduceText(LanguageDynamic.CombineText("BuildingProduction_19_0"), transform.position);
        }
    }

    protected override void BuildingSpecialSell() {
        
    }
}
