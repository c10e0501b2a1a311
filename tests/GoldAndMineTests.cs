// J16 (JOBS.md): GoldManager's start gold and its spending; a mine is taken when only the player's
// units stand in it and then pays its gold every produceTime.
using System.Linq;
using Example;
using StandIn;
using TMPro;
using UnityEngine;
using Xunit;

public class GoldAndMineTests
{
    // Stage 101 plays map 1, whose first mine pays gold.
    static Mine GoldMine => Object.FindObjectOfType<GameMapManager>().mine1_1;

    [Fact]
    public void ASoldierPassingThroughTakesTheMineWhichThenPaysEveryProduceTime()
    {
        TestGame.Match();
        Mine mine = GoldMine;
        Assert.False(mine.isControlledByPlayer);
        Assert.True(mine.grey.activeSelf);
        Assert.False(mine.blue.activeSelf);

        // The last argument is false for the player's side and true for the enemy, as the second
        // test's friend and foe show.
        TestGame.Spawn("Soldier", mine.transform.position, false);   // walks on towards the towers
        TestGame.Run(1.5f);
        // After 1.5 s the player holds it: blue replaces grey and the progress bar, which times
        // the pay, is shown.
        Assert.True(mine.isControlledByPlayer);
        Assert.True(mine.blue.activeSelf);
        Assert.False(mine.grey.activeSelf);
        Assert.True(mine.progressBar.gameObject.activeSelf);

        // The frame the bar fills pays produceGold, with its pop-up at the mine's number point.
        int gold = GoldManager.Instance.currentGold;
        // gold is re-read on every frame until the bar reaches 1, so it holds the count of the
        // frame just before the payout; the wait is capped at one produceTime.
        Assert.True(Game.RunUntil(() =>
        {
            if (mine.progressBar.value >= 1f) return true;
            gold = GoldManager.Instance.currentGold;
            return false;
        }, mine.produceTime));
        Assert.Equal(gold + mine.produceGold, GoldManager.Instance.currentGold);
        // Only the x of the pop-up is compared with the number point; the text carries the +30
        // this mine pays.
        Assert.Contains(ProduceNumberController.instance.numberCanvas.GetComponentsInChildren<TextMeshProUGUI>(),
            t => t.gameObject.activeSelf && t.text == "<color=#FFFA5E>+30</color><sprite=0>" && t.transform.position.x == mine.floatNumberPos.position.x);
    }

    [Fact]
    public void AMineIsNotTakenWithAnEnemyInItAndAHeldOneIsLostToAnEnemy()
    {
        TestGame.Match();
        Mine mine = GoldMine;
        Unit friend = TestGame.Spawn("Soldier", mine.transform.position, false);
        // The foe stands 0.5 units to the right, still inside the mine, so both sides share it for
        // 1.1 s and the mine stays untaken.
        Unit foe = TestGame.Spawn("Soldier", mine.transform.position + new Vector3(0.5f, 0f, 0f), true);
        TestGame.Run(1.1f);
        Assert.False(mine.isControlledByPlayer);

        foe.TakeDamage(1000f, floatNumber: false);
        TestGame.Run(1.1f);
        Assert.True(mine.isControlledByPlayer);
        // A new enemy in a held mine takes it back to untaken: the lost marker pops up and the
        // grey marker returns.
        TestGame.Spawn("Soldier", mine.transform.position, true);
        TestGame.Run(1.1f);
        Assert.False(mine.isControlledByPlayer);
        Assert.True(mine.lostFloat.activeSelf);
        Assert.True(mine.grey.activeSelf);
    }

    [Fact]
    public void TheStartGoldIsTheStartGoldPlusTheOGRECarriedFromLostRuns()
    {
        TestGame.ChooseCommander();
        StageManager.instance.currentOGRE = 40;   // as a lost run leaves it in the save
        Game.ToGameScene();
        // Gold starts at startGold plus the carried OGRE; the text 540 shows startGold is 500 in
        // this scene.
        Assert.Equal(GoldManager.Instance.startGold + 40, GoldManager.Instance.currentGold);
        Assert.Equal("540<sprite=0>", GoldManager.Instance.goldPointText.text);
    }

    [Fact]
    public void SpendingShowsTheLossAndGoldBelowZeroTurnsTheCountRed()
    {
        Engine.Reset();
        GoldManager gold = null;
        Engine.Build(() =>
        {
            gold = new GameObject("GoldManager").AddComponent<GoldManager>();
            Blanks.Fill(gold, new GameObject("Blanks").transform);
            GoldChangeText change = new GameObject("GoldChangeText").AddComponent<GoldChangeText>();
            Blanks.Fill(change, change.transform);
        });
        gold.currentGold = 100;
        // Spending more than is held goes below zero: 100 − 150 leaves −50, and the red change
        // text shows the whole 150 spent.
        gold.SubGold(150);
        Assert.Equal(-50, gold.currentGold);
        Assert.Equal("-150<sprite=0>", GoldChangeText.instance.redText.text);
        Assert.True(GoldChangeText.instance.redText.gameObject.activeSelf);
        ColorUtility.TryParseHtmlString("#FF9A9A", out Color red);
        Assert.Equal(red, gold.goldPointText.color);
        // Adding 80 brings −50 to 30; back above zero the count loses the red tint and the yellow
        // text replaces the red.
        gold.AddGold(80);
        Assert.Equal(30, gold.currentGold);
        Assert.NotEqual(red, gold.goldPointText.color);
        Assert.True(GoldChangeText.instance.yellowText.gameObject.activeSelf);
        Assert.False(GoldChangeText.instance.redText.gameObject.activeSelf);
    }
}
