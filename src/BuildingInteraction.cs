/*
 * Turns mouse input on a building into three actions: a click opens its ButtonCanvas menu, a drag
 * moves the building to another grid cell, and a right or middle button release switches its
 * running state. Start finds the canvas as a sibling named ButtonCanvas under the parent, and
 * finds the Building among the parents. A gesture begins in OnMouseDown and may become a drag in
 * OnMouseDrag once the cursor travels past the threshold. It ends in OnMouseUp, which either calls
 * EndDragging or opens the menu. Drag state is shared with HandManager through its isDragging,
 * currentMoveBuilding and rightClickCancelled fields, and Update closes the menu on clicks outside
 * it.
 */
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using UnityEngine.UI;

public class BuildingInteraction : MonoBehaviour
{
    [HideInInspector]
    public Building building;
    [HideInInspector]
    public GameObject buttonCanvas; // UI canvas containing buttons
    /// <summary>
    /// Tracks whether this script opened the menu. OnMouseUp opens the canvas only while this is
    /// false, and Update sets it back to false whenever it hides the canvas.
    /// </summary>
    private bool isCanvasActive = false;
    Button[] buttons;
    bool isDragging = false;
    Vector3 startMousePos; // 记录鼠标按下时的坐标（屏幕坐标）
    /// <summary>
    /// A press that moves this many screen pixels or fewer before release stays a click and can
    /// open the menu instead of starting a drag.
    /// </summary>
    private const float dragThreshold = 15f; // 拖动灵敏度（像素）
    private bool isDraggingOverUI = false; // 标记是否拖动的是 UI
    /// <summary>
    /// The cell the building stood on when the drag began. EndDragging returns the building here or
    /// places a swapped building here, and ForceCancelDrag snaps back to it.
    /// </summary>
    [HideInInspector]
    private Cell startCell;
    /// <summary>
    /// The cell checkCell finds under the cursor on release; it is null when the drop lands outside
    /// every cell.
    /// </summary>
    [HideInInspector]
    private Cell currentCell;
    /// <summary>
    /// Holds the displaced occupant only while EndDragging performs a swap.
    /// </summary>
    private Building tempBuilding;


    void Start()
    {
        // Find the UI Canvas (assuming it is a child of this object or assigned in the Inspector)
        buttonCanvas = transform.parent.Find("ButtonCanvas").gameObject;
        buttonCanvas.SetActive(false); // Hide by default
        // The Building is searched upward from this object, so this script may sit on a child of
        // the building. The button array is cached once here and reused by IsPointerOverButtons.
        building = GetComponentInParent<Building>();
        buttons = buttonCanvas.GetComponentsInChildren<Button>();
    }
    void Update()
    {
        // Menu closing is only checked while the canvas is visible.
        if (buttonCanvas.activeSelf)
        {
            if (Input.GetMouseButtonDown(0)) // 左键点击
            {
                // While HandManager reports the hand as occupied, a left click leaves the menu
                // open.
                if (HandManager.instance.isOccupied())
                {
                    return;
                }
                // A left click on one of the menu's own buttons keeps it open so the button can
                // act; a left click anywhere else hides it.
                if (!IsPointerOverButtons())
                {
                    buttonCanvas.SetActive(false);
                    isCanvasActive = false;
                }
            }
            // A right click closes the menu wherever it lands, with no button test.
            if (Input.GetMouseButtonDown(1))
            {
                buttonCanvas.SetActive(false);
                isCanvasActive = false;
            }
        }
    }

    void OnMouseDown()
    {
        startMousePos = Input.mousePosition; // 记录按下时的屏幕坐标
        // Each press starts a fresh gesture: the drag flag and both cells are cleared so a
        // previous drag cannot carry into this one.
        isDragging = false;
        startCell = null;
        currentCell = null;
        isDraggingOverUI = UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(); // 记录是否按下时在 UI 上
    }

    void OnMouseDrag()
    {
        // 使用右键取消拖拽
        if (HandManager.instance.rightClickCancelled)
        {
            return;
        }

        // 检查是否正在拖动 UI 元素，如果是则不执行任何操作
        if (isDraggingOverUI)
        {
            return; // 如果指针在 UI 上，则直接返回
        }

        if (!BuildingManager.instance.canMove)
        {
            return;
        }

        // The drag starts at most once per gesture, on the first frame the cursor is more than
        // dragThreshold pixels from the press point while the hand is free. Example: pressing at
        // (100,100) and moving to (110,110) covers about 14.1 pixels and stays a click; reaching
        // (112,110) covers about 15.6 and starts the drag.
        if (!isDragging && Vector3.Distance(startMousePos, Input.mousePosition) > dragThreshold && !HandManager.instance.isOccupied())
        {
            isDragging = true;
            HandManager.instance.SetDragCursor();
            // The building is disabled while carried, and HandManager records it as the building
            // being moved, which makes OnMouseUp skip the menu on every building.
            building.TransitionToDisable();
            building.interaction.SetActive(true);
            HandManager.instance.isDragging = true;
            HandManager.instance.currentMoveBuilding = building;
            // A separate sorting layer keeps the carried sprite drawn above the others;
            // EndDragging and ForceCancelDrag restore the Unit layer.
            building.spriteRenderer.sortingLayerName = "BuildingOnCursor";
            startCell = building.currentCell;
            if (startCell != null)
            {
                // The start cell is emptied while the building is carried, so dropping back onto
                // the same cell takes EndDragging's empty-cell branch rather than the swap branch.
                startCell.currentCellBuilding = null;
            }
        }
    }

    void OnMouseOver()
    {
        // Releasing the right button over the building toggles between stopped and running:
        // running or overdrive go to shutdown, and anything else goes to running. Nothing happens
        // unless canSwitch is set.
        if (Input.GetMouseButtonUp(1) && building.canSwitch)
        {
            if (building.isRunning || building.isOverdrive)
            {
                building.TurnToShutDown();
            }
            else
            {
                building.TurnToRunning();
            }
        }
        // Releasing the middle button toggles overdrive: running or shutdown go to overdrive, and
        // overdrive goes back to running.
        if (Input.GetMouseButtonUp(2) && building.canSwitch)
        {
            if (building.isRunning || building.isShutdown)
            {
                building.TurnToOverdrive();
            }
            else
            {
                building.TurnToRunning();
            }
        }
    }

    void OnMouseUp()
    {
        // 1. 如果最近确实发生过右键操作，我们在这里【直接拦截】并重置它
        if (HandManager.instance.rightClickCancelled)
        {
            HandManager.instance.rightClickCancelled = false;
        }

        // 2. 无论有没有拖动，鼠标松开的逻辑必须【只走这里一个分支】
        if (isDragging)
        {
            EndDragging(); // 收尾检查
            // A release that ended a drag never opens the menu.
            return;
        }

        // 3. 只有没在拖动时，才去处理“展开菜单”的逻辑
        if (!isDragging && !HandManager.instance.isOccupied() && building.buildingState == BuildingState.Enable)
        {
            // No menu opens while any building is being carried.
            if (HandManager.instance.currentMoveBuilding != null)
            {
                return;
            }
            if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
            {
                return; // 鼠标当前正位于 UI 上，直接退出，不处理点击逻辑
            }

            // The canvas opens only once; a second click while it is already open does nothing and
            // plays no sound.
            if (!isCanvasActive)
            {
                buttonCanvas.SetActive(true);
                isCanvasActive = true;

                if (AudioManager.Instance != null)
                {
                    AudioManager.Instance.PlayUISound(AudioManager.Instance.buildingClickSound);
                }
            }
        }
    }

    /// <summary>
    /// 结束拖拽建筑。
    /// 处理逻辑：允许建筑在网格 Cell 之间自由移动，支持交换建筑位置。
    /// </summary>
    public void EndDragging()
    {
        // The cursor, green masks and sorting layer are reset first, so the building is drawn
        // normally whichever branch places it.
        isDragging = false;               // 标记没拖了
        HandManager.instance.ResetToDefaultCursor();
        CellManager.Instance.HideAllGreenMask();
        building.spriteRenderer.sortingLayerName = "Unit";
        // The target cell is read from the cursor position at release time, not from the
        // building's position.
        currentCell = checkCell();

        if (currentCell != null)
        {
            if (currentCell.currentCellBuilding == null)
            {
                currentCell.AddCellBuilding(building);
            }
            else
            {
                // 目标 Cell 已有建筑，交换位置
                tempBuilding = currentCell.currentCellBuilding;
                // The occupant reference is cleared before AddCellBuilding so the target cell
                // counts as empty when the dragged building is added. The displaced building then
                // goes to the start cell, completing the swap. This branch and the no-cell branch
                // both rely on startCell having been set when the drag began.
                currentCell.currentCellBuilding = null;
                currentCell.AddCellBuilding(building);
                startCell.AddCellBuilding(tempBuilding);
                tempBuilding = null;
            }
        }
        else
        {
            // Dropping outside every cell puts the building back on the cell it came from.
            startCell.AddCellBuilding(building);
        }
        // The HandManager flags are cleared last, after placement, which lets clicks on buildings
        // open menus again.
        HandManager.instance.isDragging = false;
        HandManager.instance.currentMoveBuilding = null;
    }

    /// <summary>
    /// 出售建筑的方法，调用 Building 类的 Sell 方法
    /// </summary>
    public void Sell()
    {
        building.Sell();
    }

    /// <summary>
    /// 将建筑设置为营业状态，调用 Building 类的 TurnToRunning 方法
    /// </summary>
    public void TurnToRunning()
    {
        building.TurnToRunning();
    }

    /// <summary>
    /// 将建筑设置为停运状态，调用 Building 类的 TurnToShutDown 方法
    /// </summary>
    public void TurnToShutDown()
    {
        building.TurnToShutDown();
    }

    /// <summary>
    /// 将建筑设置为超负荷状态，调用 Building 类的 TurnToOverdrive 方法
    /// </summary>
    public void TurnToOverdrive()
    {
        building.TurnToOverdrive();
    }

    /// <summary>
    /// 检查鼠标指针是否位于任一按钮上
    /// </summary>
    /// <returns>是否位于按钮上</returns>
    private bool IsPointerOverButtons()
    {
        // Each button is tested with a world-space box centred on its transform and sized by
        // sizeDelta times localScale. The mouse is moved onto the box's z plane, so only x and y
        // decide. Example: a button at (0,0) with sizeDelta (100,40) and scale 0.01 gives a 1 by
        // 0.4 box, so a mouse at (0.4,0.1) hits and one at (0.6,0) misses. The first hit returns
        // true; with no buttons the result is false.
        foreach (Button button in buttons)
        {
            // 获取鼠标位置（世界坐标）
            Vector3 mouseWorldPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            RectTransform rectTransform = button.GetComponent<RectTransform>();

            // 计算按钮是否被鼠标悬停
            Vector2 screenPoint = RectTransformUtility.WorldToScreenPoint(Camera.main, rectTransform.position);

            // 把屏幕点转换为世界坐标
            Vector3 worldPoint = new Vector3(screenPoint.x, screenPoint.y, rectTransform.position.z);
            worldPoint = Camera.main.ScreenToWorldPoint(worldPoint);

            // 计算世界坐标下的 Bounds
            Vector3 scale = button.transform.localScale;
            Bounds buttonBounds = new Bounds(
                button.transform.position,
                Vector3.Scale(
                    button.GetComponent<RectTransform>().sizeDelta,
                    scale
                )
            );

            Vector3 worldMouse = new Vector3(mouseWorldPosition.x, mouseWorldPosition.y, buttonBounds.center.z);
            // 检查鼠标是否悬停在按钮上
            if (buttonBounds.Contains(worldMouse))
            {
                return true; // 鼠标位于按钮上
            }
        }
        return false; // 鼠标不在任何按钮上
    }

    private Cell checkCell()
    {
        // A ray with zero direction acts as a point query at the cursor's world position. The
        // first hit that carries a Cell component wins, and null means the cursor is over no cell.
        RaycastHit2D[] hits = Physics2D.RaycastAll(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
        foreach (RaycastHit2D hit in hits)
        {
            Cell hitCell = hit.collider.GetComponent<Cell>(); // 检查碰撞物是否为Cell
            if (hitCell != null)
            {
                return hitCell; // 找到Cell，停止射线逻辑
            }
        }
        return null;
    }

    /// <summary>
    /// 强制取消拖拽，返回建筑到原点
    /// </summary>
    public void ForceCancelDrag()
    {
        // This only acts mid-drag; outside a drag there is no carried building to return.
        if (!isDragging) return;

        isDragging = false;

        // 返回建筑到原点
        if (startCell != null && building != null)
        {
            // The building is moved back to the start cell's position, registered there again and
            // drawn on the Unit layer. Nothing is restored when startCell or building is null.
            building.transform.position = startCell.transform.position;
            startCell.AddCellBuilding(building);
            building.spriteRenderer.sortingLayerName = "Unit";
        }
    }
}
