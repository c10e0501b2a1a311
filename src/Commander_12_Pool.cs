/*
 * Building whose sacrifice spends souls in whole multiples of costSoul, skipped when the cost is
 * zero, and whose surge is empty.
 */
using UnityEngine;
public class Commander_12_Pool : Building
{
    public int addSoul;
    protected override void BuildingSpecialSacrifice()
    {
        if (costSoul == 0) return;

        while (currentSoul >= costSoul)
        {
            currentSoul -= costSoul;
        }
    }
    protected override void BuildingSpecialSurge()
    {
        
    }
}
