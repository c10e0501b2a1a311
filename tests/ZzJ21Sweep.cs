using System;
using System.Linq;
using System.Collections.Generic;
using Example;
using StandIn;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class ZzJ21Sweep
{
    readonly ITestOutputHelper o;
    public ZzJ21Sweep(ITestOutputHelper o) { this.o = o; }

    static void MatchWith(int id)
    {
        TestGame.ChooseCommander();
        Commander c = SaveData.instance.GetCommanderByID(id);
        c.isUnlock = true;
        CommanderSelection.instance.SetCommander(c);
        Game.ToGameScene();
    }

    [Fact]
    public void Sweep()
    {
        int from = int.Parse(Environment.GetEnvironmentVariable("J21_FROM") ?? "1");
        int to = int.Parse(Environment.GetEnvironmentVariable("J21_TO") ?? "30");
        var lines = new List<string>();
        for (int id = from; id <= to; id++)
        {
            string stage = "match";
            try
            {
                MatchWith(id);
                Commander cmd = CommanderManager.instance.currentCommander;
                string sb = "";
                int[][] cells = { null, new[] { 1, 4 }, new[] { 1, 3 }, new[] { 2, 4 }, new[] { 2, 3 }, new[] { 3, 3 } };
                for (int i = 1; i < cmd.startBuildings.Count; i++)
                {
                    if (cmd.startBuildings[i] == null) continue;
                    Cell cell = BoardInput.Cell(cells[i][0], cells[i][1]);
                    Building b = cell.currentCellBuilding;
                    sb += $" [{i}:{cmd.startBuildings[i].name}->{(b == null ? "NONE" : b.name + (b.isStartBuilding ? "*" : ""))} inList={(b != null && BuildingManager.instance.buildingList.Contains(b))}]";
                }
                stage = "run";
                TestGame.Run(3f);
                stage = "skill";
                cmd.skillcurrentCount = 1;
                Engine.PressKey(KeyCode.E);
                Engine.Step(Game.FrameTime);
                GameObject pre = HandManager.instance.currentSkillPreCast;
                string kind = pre != null ? "aimed(" + pre.name + ")" : "instant";
                int after = cmd.skillcurrentCount;
                if (pre != null)
                {
                    stage = "cast";
                    Cell target = BoardInput.Cell(1, 4);
                    BoardInput.Click(target);
                    after = cmd.skillcurrentCount;
                }
                stage = "after";
                TestGame.Run(3f);
                lines.Add($"{id}: ok {kind} count 1->{after} armyUnits={UnitManager.instance.armyUnitList.Count}{sb}");
            }
            catch (Exception e)
            {
                lines.Add($"{id}: THROW at {stage}: {e.GetType().Name}: {e.Message}\n   {string.Join("\n   ", e.StackTrace.Split('\n').Take(6))}");
            }
        }
        System.IO.File.WriteAllLines("/tmp/j21/sweep_" + from + "_" + to + ".txt", lines);
        foreach (var l in lines) o.WriteLine(l);
    }
}
