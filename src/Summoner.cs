/*
 * Unit on ArcherAI whose FireBullet summons units instead of shooting. It only does so while the
 * target carries a Unit component.
 */
using UnityEngine;

public class Summoner : Unit
{
    public Unit summonPrefab;
    public Unit imp;

    protected override void UnitSpecialUpdate()
    {
        ArcherAI();
    }

    private void FireBullet()
    {
        if (target != null)
        {
            Unit _targetUnit = target.GetComponent<Unit>();
            if (_targetUnit != null)
            {
                if (faction == Faction.Army)
                {
                    // Army Summoners summon imp when relic 85 is active from either source, and
                    // summonPrefab otherwise. Each relic 84 source adds one more summon, giving
                    // one to three units per shot.
                    if (relicManager.CheckRelicActive(85) || masteryManager.CheckRelicActive(85))
                    {
                        SummonUnit(imp);
                        if (relicManager.CheckRelicActive(84))
                        {
                            SummonUnit(imp);
                        }
                        if (masteryManager.CheckRelicActive(84))
                        {
                            SummonUnit(imp);
                        }
                    }
                    else
                    {
                        SummonUnit(summonPrefab);
                        if (relicManager.CheckRelicActive(84))
                        {
                            SummonUnit(summonPrefab);
                        }
                        if (masteryManager.CheckRelicActive(84))
                        {
                            SummonUnit(summonPrefab);
                        }
                    }

                }
                else
                {
                    // Other factions summon exactly one summonPrefab per shot, ignoring relics.
                    SummonUnit(summonPrefab);
                }

            }
        }
    }
}
