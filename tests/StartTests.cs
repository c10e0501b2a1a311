/*
 * Starts a default match and checks the scene, commander 2, that every start building has a cell,
 * and that a minute of play raises gold and brings enemies.
 */
using Example;
using Xunit;

public class StartTests
{
    [Fact]
    public void FirstMatchPlacesTheStartBuildingsThatProduceAndMeetsEnemyWaves()
    {
        TestGame.Match();
        Assert.Equal("GameScene", Game.ActiveScene);
        Assert.Equal(2, CommanderManager.instance.currentCommander.id);
        Assert.All(BuildingManager.instance.buildingList, b => Assert.NotNull(b.currentCell));
        int gold = GoldManager.Instance.currentGold;
        TestGame.Run(60);
        Assert.True(GoldManager.Instance.currentGold > gold);
        Assert.NotEmpty(UnitManager.instance.enemyUnitList);
    }
}
