/*
 * Building whose sacrifice is handed entirely to SacrificeSoulToUnit; its surge is empty.
 */
using UnityEngine;
public class Commander_14_Nest : Building
{
    public int addSoul;
    protected override void BuildingSpecialSacrifice()
    {
        SacrificeSoulToUnit();
    }
    protected override void BuildingSpecialSurge()
    {
        
    }
}
