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

    static HashSet<GameObject> Live() => new HashSet<GameObject>((IEnumerable<GameObject>)typeof(Engine).GetMethod("LiveObjects", System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Static).Invoke(null, null));
    static string NewNames(HashSet<GameObject> before) => string.Join(",", Live().Where(g => !before.Contains(g) && g.transform.parent == null).Select(g => g.name).GroupBy(n => n).Select(g => g.Key + (g.Count() > 1 ? "x" + g.Count() : "")));

    [Fact]
    public void Sweep()
    {
        int from = int.Parse(Environment.GetEnvironmentVariable("J21_FROM") ?? "1");
        int to = int.Parse(Environment.GetEnvironmentVariable("J21_TO") ?? "30");
        var lines = new List<string>();
        for (int id = from; id <= to; id++)
        {
            string stage = "match";
            var saved = Console.Out; var log = new System.IO.StringWriter(); Console.SetOut(log);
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
                var pool = CardShopManager.instance.buildingList.Select(b => b.name.Replace("(Clone)", "")).ToList();
                foreach (var sp in new[] { cmd.specialBuilding_1, cmd.specialBuilding_2, cmd.specialBuilding_3, cmd.specialBuilding_4, cmd.specialBuilding_5 })
                    if (sp != null && !pool.Contains(sp.name)) sb += " NOTINPOOL:" + sp.name;
                stage = "run";
                TestGame.Run(3f);
                stage = "skill";
                cmd.skillcurrentCount = 1;
                PartsManager.instance.currentPartsAmount += 1000;
                if (id == 14) foreach (var xy in new[] { (2, 2), (3, 2), (3, 4), (1, 1) }) BoardInput.Cell(xy.Item1, xy.Item2).AddCellBuilding(UnityEngine.Object.Instantiate(Prefabs.Get<Building>("House")));
                if (id == 14) sb += " BL:" + string.Join(",", BuildingManager.instance.buildingList.Select(b => b.name + "@" + (b.currentCell == null ? "null" : b.currentCell.lineX + "/" + b.currentCell.lineY)));
                var before = Live();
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
                string spawned = NewNames(before);
                stage = "after";
                TestGame.Run(3f);
                Console.SetOut(saved);
                lines.Add($"{id}: ok {kind} count 1->{after} armyUnits={UnitManager.instance.armyUnitList.Count}{sb}\n   new: {spawned}\n   log: {string.Join(" | ", log.ToString().Split('\n').Where(l => l.StartsWith("Error") || l.StartsWith("Warning")).Distinct().Take(5))}");
            }
            catch (Exception e)
            {
                lines.Add("   log: " + string.Join(" | ", log.ToString().Split('\n').Where(l => l.StartsWith("Error") || l.StartsWith("Warning")).Distinct().Take(5)));
                Console.SetOut(saved);
                lines.Add($"{id}: THROW at {stage}: {e.GetType().Name}: {e.Message}\n   {string.Join("\n   ", e.StackTrace.Split('\n').Take(6))}");
            }
        }
        System.IO.File.WriteAllLines("/tmp/j21/sweep_" + from + "_" + to + ".txt", lines);
        foreach (var l in lines) o.WriteLine(l);
    }
}
