/*
 * Owns the grid of Cell objects and opens, closes, counts and queries them by their lineX and
 * lineY coordinates. OpenCells picks closed cells in a fixed order, or at random for commander id
 * 5, and relics 175 and 161 change what a request does. Every method that opens or closes cells
 * ends with CalculateCellCount, which rebuilds the counters and the numText readout. On start it
 * counts once, then waits a frame before opening the starting cells granted by mastery effect 2.
 */
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CellManager : MonoBehaviour
{
    /// <summary>
    /// Source list for every query here; each Cell supplies lineX, lineY, isOpen,
    /// currentCellBuilding and greenMask.
    /// </summary>
    public List<Cell> cells;

    /// <summary>
    /// Filled only by SortCells_Demon.
    /// </summary>
    public List<Cell> sortedCellList_Demon;

    /// <summary>
    /// After each CalculateCellCount, opened equals occupied plus empty; closed cells count only
    /// toward maxCellCount.
    /// </summary>
    public int openedCellCount;

    public int occupiedCellCount;

    public int emptyCellCount;

    public int maxCellCount;

    public TextMeshProUGUI numText;
    public static CellManager Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        CalculateCellCount();

        StartCoroutine(ChangeStartCells());

    }
    private System.Collections.IEnumerator ChangeStartCells()
    {
        yield return null; // 等待一帧，确保所有 Cell 初始化完成

        // A result of 0 makes OpenCells return at once.
        int startOpenCellCount = MasteryManager.instance.GetActiveBasicMasteryEffect(2);
        OpenCells(startOpenCellCount);
    }
    void Update()
    {
        
    }

    public void ShowAllGreenMask()
    {
        foreach (var cell in cells)
        {
            cell.greenMask.SetActive(true);
        }
    }

    public void RefreshAllCellCollor()
    {
        foreach (var cell in cells)
        {
            cell.SetCellColor();
        }
    }

    /// <summary>
    /// Only empty cells are highlighted, and closed ones are included because isOpen is not
    /// checked.
    /// </summary>
    public void ShowEmptyGreenMask()
    {
        foreach (var cell in cells)
        {
            if (cell.currentCellBuilding == null)
            {
                cell.greenMask.SetActive(true);
            }
        }
    }

    public void HideAllGreenMask()
    {
        foreach (var cell in cells)
        {
            cell.greenMask.SetActive(false);
        }
    }


    //行中（即格子位置中）优先开启Y轴最低的格子（即越往下排的格子越优先）。
    public void OpenCells(int number)
    {
        if (number == 0)
        {
            return;
        }

        // With relic 175 the request opens no cell. Instead, each requested cell cuts
        // PortalManager.requireTime by 0.2, floored at 10, so asking for 5 cuts it by 1. Counts
        // are not recalculated on this path.
        if (RelicManager.instance.CheckRelicActive(175))
        {
            //庭院管家
            PortalManager.instance.requireTime -= 1f * number * 0.2f;
            if (PortalManager.instance.requireTime < 10f)
            {
                PortalManager.instance.requireTime = 10f;
            }

            return;
        }

        int openNumber = 0;

        if (CommanderManager.instance.currentCommander.id != 5)
        {
            // Each pass rescans every cell for the closed one with the smallest lineX, with ties
            // broken by the largest lineY, so n requests cost n full scans.
            for (int i = 0; i < number; i++)
            {
                Cell cellToOpen = null;
                foreach (var cell in cells)
                {
                    if (!cell.isOpen)
                    {
                        if (cellToOpen == null || cell.lineX < cellToOpen.lineX ||
                            (cell.lineX == cellToOpen.lineX && cell.lineY > cellToOpen.lineY))
                        {
                            cellToOpen = cell;
                        }
                    }
                }

                if (cellToOpen != null)
                {
                    cellToOpen.SetOpen();
                    openNumber++; // 成功开启一个格子，计数器加1
                }
                else
                {
                    //深红宗口
                    if (RelicManager.instance.CheckRelicActive(161))
                    {
                        // Once no closed cell remains, relic 161 turns each leftover request into
                        // 300 damage to the enemy base; without the relic the loop stops.
                        GameManager.Instance.enemyBase.TakeDamage(300f, true, true);
                        openNumber++; // 计数器加1
                    }
                    else
                    {
                        break; // 没有可开的格子了，提前退出
                    }
                }
            }
        }
        else
        { 
            // Random mode: each opened cell is removed from this list, so no cell is picked twice.
            List<Cell> closedCellList = new List<Cell>();

            foreach (var cell in cells)
            {
                if (!cell.isOpen)
                {
                    closedCellList.Add(cell);
                }
            }

            // When every cell is already open this returns before the loop, so relic 161 deals no
            // damage here and counts are not recalculated.
            if (closedCellList.Count <= 0)
            {
                return;
            }

            // For example, with 4 closed cells and number 6 under relic 161, four random cells
            // open and then two 300-damage hits follow.
            while (openNumber < number)
            {
                if (closedCellList.Count > 0)
                {
                    int index = Random.Range(0, closedCellList.Count);
                    Cell openCell = closedCellList[index];
                    openCell.SetOpen();
                    closedCellList.Remove(openCell);
                }
                // As in the ordered branch, relic 161 deals its damage only for a request that
                // finds no cell left to open.
                else
                {
                    if (RelicManager.instance.CheckRelicActive(161))
                    {
                        GameManager.Instance.enemyBase.TakeDamage(300f, true, true);
                    }
                    else
                    {
                        break; // 没有可开的格子了，提前退出
                    }
                }

                openNumber++;
            }
        }

        CalculateCellCount();

    }

    public void CloseCells(int number)
    {
        // Closes open cells that have no building, taking the largest lineX first and the smallest
        // lineY within it, which is the reverse of the OpenCells order. Occupied cells are never
        // closed, and the loop stops early when none qualify.
        for (int i = 0; i < number; i++)
        {
            Cell cellToClose = null;
            foreach (var cell in cells)
            {
                if (cell.isOpen && cell.currentCellBuilding == null)
                {
                    if (cellToClose == null || cell.lineX > cellToClose.lineX ||
                        (cell.lineX == cellToClose.lineX && cell.lineY < cellToClose.lineY))
                    {
                        cellToClose = cell;
                    }
                }
            }
            if (cellToClose != null)
            {
                cellToClose.SetClose();
            }
            else
            {
                break;
            }
        }
        CalculateCellCount();
    }

    public void CloseCellsByLineX(int number, int inputLineX)
    {
        for (int i = 0; i < number; i++)
        {
            Cell cellToClose = null;
            foreach (var cell in cells)
            {
                // Uses the same pick as CloseCells, limited to column inputLineX, so within that
                // column the smallest lineY closes first.
                if (cell.lineX == inputLineX)
                {
                    if (cell.isOpen && cell.currentCellBuilding == null)
                    {
                        if (cellToClose == null || cell.lineX > cellToClose.lineX ||
                            (cell.lineX == cellToClose.lineX && cell.lineY < cellToClose.lineY))
                        {
                            cellToClose = cell;
                        }
                    }
                }
            }
            if (cellToClose != null)
            {
                cellToClose.SetClose();
            }
            else
            {
                break;
            }
        }
        CalculateCellCount();
    }

    public List<Cell> GetCellsByX(int inputX)
    {
        // Returns a new list in the order of cells, empty when nothing matches.
        List<Cell> cellList = new();

        foreach (var cell in cells)
        {
            if (cell.lineX == inputX)
            {
                cellList.Add(cell);
            }
        }

        return cellList;
    }

    public List<Cell> GetCellsByY(int inputY)
    {
        List<Cell> cellList = new();
        foreach (var cell in cells)
        {
            if (cell.lineY == inputY)
            {
                cellList.Add(cell);
            }
        }

        return cellList;
    }

    public Cell LocateCell(int X, int Y)
    {
        // Returns the first cell at (X, Y) in list order, or null when there is none.
        foreach (var cell in cells)
        {
            if (cell.lineX == X && cell.lineY == Y)
            {
                return cell;
            }
        }

        return null;
    }

    public void CalculateCellCount()
    {
        // Counts are rebuilt from scratch, so repeated calls give the same result. For example, 20
        // cells with 8 open and 3 of those built on gives opened 8, occupied 3, empty 5, and text
        // ending in "8/20".
        maxCellCount = cells.Count;


        openedCellCount = 0;
        occupiedCellCount = 0;
        emptyCellCount = 0;


        foreach (var cell in cells)
        {
            if (cell.isOpen)
            {
                openedCellCount += 1;

                if (cell.currentCellBuilding != null)
                {
                    occupiedCellCount += 1;
                }
                else
                {
                    emptyCellCount += 1;
                }
            }
        }

        numText.text = LanguageDynamic.CombineText("CellNum") + openedCellCount.ToString() + "/" + maxCellCount.ToString();
    }


    public void SortCells_Demon()
    {
        // LINQ OrderBy is stable; the result goes into a separate list, so cells keeps its order.
        sortedCellList_Demon = cells.OrderBy(cell => cell.lineX).ThenBy(cell => cell.lineY).ToList();
    }


    public void Dwalf_SwitchBuildings(int x, int y, bool on)
    {
        // An x of 0 selects the row where lineY == y; any other x selects the column where lineX
        // == x and ignores y. Turning on skips buildings in overdrive, while turning off shuts
        // down every building, overdrive ones included.
        if (on)
        {
            if (x == 0)
            {
                foreach (var cell in cells)
                {
                    if (cell.lineY == y)
                    {
                        if (cell.currentCellBuilding != null && !cell.currentCellBuilding.isOverdrive)
                        {
                            cell.currentCellBuilding.TurnToRunning();
                        }
                    }
                }
            }
            else
            {
                foreach (var cell in cells)
                {
                    if (cell.lineX == x)
                    {
                        if (cell.currentCellBuilding != null && !cell.currentCellBuilding.isOverdrive)
                        {
                            cell.currentCellBuilding.TurnToRunning();
                        }
                    }
                }
            }
        }
        else
        {
            if (x == 0)
            {
                foreach (var cell in cells)
                {
                    if (cell.lineY == y)
                    {
                        if (cell.currentCellBuilding != null)
                        {
                            cell.currentCellBuilding.TurnToShutDown();
                        }
                    }
                }
            }
            else
            {
                foreach (var cell in cells)
                {
                    if (cell.lineX == x)
                    {
                        if (cell.currentCellBuilding != null)
                        {
                            cell.currentCellBuilding.TurnToShutDown();
                        }
                    }
                }
            }
        }
    }
}
