// J15 (JOBS.md): EnemySpawnerNew takes one of the stage's enemy groups from Table/EnemyGroup and
// spawns each wave from Prefabs/Army/<name> in the spawn area at its time, raising the alert button
// of each new enemy type; after the last wave the last one repeats.
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

public class WaveTests
{
    static EnemySpawnerNew Spawner => EnemySpawnerNew.instance;

    /// <summary>A match on stage <paramref name="stageId"/>, chosen in ChooseCommander (as a save that opened it).</summary>
    static void MatchOnStage(int stageId)
    {
        TestGame.ChooseCommander();
        StageManager.instance.currentChosenStage = StageManager.instance.GetStageByID(stageId);
        Game.ToGameScene();
    }

    static bool InSpawnArea(Unit unit)
    {
        Vector3 p = unit.transform.position, min = Spawner.minSpawn.position, max = Spawner.maxSpawn.position;
        return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y;
    }

    [Fact]
    public void TheFirstWaveArrivesAtItsTimeInTheSpawnAreaAndRaisesItsAlertButton()
    {
        MatchOnStage(102);
        Stage stage = StageManager.instance.currentChosenStage;
        Assert.Contains(Spawner.selectedWaves[0].EnemySetID, stage.enemyGroupsID);
        float arrival = Spawner.firstWaveDelay + Spawner.selectedWaves[0].Duration;   // wave 0 is the lead-in
        Assert.Equal("Enemies arrive in " + Mathf.CeilToInt(arrival - Spawner.firstWaveTimer) + "s", Spawner.arrivingText.text);
        Assert.All(Spawner.enemyAlertButtons, b => Assert.False(b.gameObject.activeSelf));

        TestGame.Run(arrival - Spawner.firstWaveTimer - 1f);
        Assert.Empty(UnitManager.instance.enemyUnitList);
        Assert.True(Game.RunUntil(() => UnitManager.instance.enemyUnitList.Count > 0, 1.2f));   // checked in the frame they come, before they walk off
        UnitsToSpawn group = Spawner.selectedWaves[1].unitsToSpawn.Single();
        Assert.Equal(group.UnitCount, UnitManager.instance.enemyUnitList.Count);
        Assert.All(UnitManager.instance.enemyUnitList, u =>
        {
            Assert.Equal(group.UnitName + "(Clone)", u.name);
            Assert.Equal(Faction.Enemy, u.faction);
            Assert.True(InSpawnArea(u));
        });
        Assert.False(Spawner.arrivingText.gameObject.activeSelf);
        EnemyAlertButton alert = Spawner.enemyAlertButtons[0];
        Assert.True(alert.gameObject.activeSelf);
        Assert.Same(Prefabs.Get<Unit>("Army/" + group.UnitName), alert.enemyUnit);
        Assert.False(Spawner.enemyAlertButtons[1].gameObject.activeSelf);
    }

    [Fact]
    public void AfterTheLastWaveTheLastWaveRepeats_AndStage101KeepsTheAlertsHidden()
    {
        TestGame.Match();
        int last = Spawner.selectedWaves.Count - 1;
        int size = Spawner.selectedWaves[last].unitsToSpawn.Sum(u => u.UnitCount);
        Spawner.currentWaveIndex = last;          // as though the waves had run their course
        for (int round = 1; round <= 2; round++)
        {
            Spawner.timer = Spawner.selectedWaves[last].Duration - 0.05f;
            TestGame.Run(0.2f);
            Assert.Equal(last, Spawner.currentWaveIndex);
            Assert.Equal(round * size, UnitManager.instance.enemyUnitList.Count);
        }
        Assert.Equal(2, Spawner.spawnedUnitName.Count);   // the two types of the last wave
        Assert.All(Spawner.enemyAlertButtons, b => Assert.False(b.gameObject.activeSelf));
    }
}
