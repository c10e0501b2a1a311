/*
 * Unit whose only behaviour is the shared SoldierAI, run every update.
 */
using UnityEngine;

public class Elf_Golem : Unit
{
    protected override void UnitSpecialStart()
    {

    }

    protected override void UnitSpecialUpdate()
    {
        SoldierAI();
    }

}
