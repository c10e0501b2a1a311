/*
 * AddGold clamps the total at 999,999,999: from 999,999,000, adding 5000 would reach
 * 1,000,004,000, but both the count and its text stop at the cap.
 */
using Example;
using StandIn;
using TMPro;
using UnityEngine;
using Xunit;

public class GoldTests
{
    [Fact]
    public void AddGoldCapsAtTheMaximum()
    {
        Engine.Reset();
        GoldManager gold = null;
        Engine.Build(() =>
        {
            gold = new GameObject("GoldManager").AddComponent<GoldManager>();
            Blanks.Fill(gold, new GameObject("Blanks").transform);
        });
        gold.currentGold = 999_999_000;
        gold.AddGold(5000, showText: false);
        Assert.Equal(999_999_999, gold.currentGold);
        Assert.Equal("999999999<sprite=0>", gold.goldPointText.text);
    }
}
