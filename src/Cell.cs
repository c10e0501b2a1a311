/*
 * A grid cell that opens or closes itself, outlines itself under the mouse, passes clicks to
 * HandManager, holds one placed Building and shows an overlay chosen from that building's type and
 * state. Start opens or closes the cell by its column, and SetOpen and SetClose also run relic and
 * commander effects. AddCellBuilding links a building to the cell, then calls SetCellColor to
 * refresh the overlay. Update never calls SetCellColor, so any later change to the building or the
 * portal progress needs another call to keep the overlay current.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Cell : MonoBehaviour
{

    /// <summary>
    /// The occupying building, or null when the cell is empty. SetClose hides the cell only while
    /// this is null.
    /// </summary>
    public Building currentCellBuilding;

    public Text text;

    public GameObject greenMask;
    public GameObject outLine;

    /// <summary>
    /// Start closes cells whose lineX is 5 or more, so columns 0 to 4 begin open.
    /// </summary>
    public int lineX = 0;
    public int lineY = 0;

    public bool isOpen = true;

    public Animator animator;
    /// <summary>
    /// Set at the end of Start, so the "Open" trigger is skipped for the SetOpen call made by Start
    /// itself.
    /// </summary>
    private bool initializationDone;

    public GameObject square;
    public GameObject buildingType_1;
    public GameObject buildingType_2;
    public GameObject buildingType_3;
    public GameObject buildingType_5;
    public GameObject buildingType_4_1;
    public GameObject buildingType_4_2;
    public GameObject buildingType_7_run;
    public GameObject buildingType_7_shutdown;
    public GameObject buildingType_7_overdrive;

    public PortalManager portalManager;

    void Start()
    {
        if (lineX >= 5){
            SetClose();
        }
        else{
            SetOpen();
        }
        if (PortalManager.instance != null)
        {
            portalManager = PortalManager.instance;
        }
        initializationDone = true;
    }

    void Update(){

        // The outline is cleared every frame and turned back on only when a hit under the mouse
        // belongs to this cell.
        outLine.SetActive(false);
        Vector2 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // A zero-length ray returns every collider at the point, so overlapping objects do not
        // hide this cell's hit.
        RaycastHit2D[] hits = Physics2D.RaycastAll(mousePosition, Vector2.zero);
        foreach (var hit in hits)
        {
            if (hit.collider != null && hit.collider.GetComponent<Cell>() == this)
            {
                outLine.SetActive(true);
            }
        }

        if (Input.GetMouseButtonDown(0)){
            // Clicks over UI elements are ignored, so a button above the grid does not also select
            // a cell.
            if (EventSystem.current.IsPointerOverGameObject()) return;
            foreach (var hit in hits)
            {
                if (hit.collider != null && hit.collider.GetComponent<Cell>() == this)
                {
                    HandManager.instance.OnCellClick(this);
                    // Returning after the first matching hit makes one click call OnCellClick at
                    // most once for this cell.
                    return;
                }
            }
        }

    }
    

    public void AddCellBuilding(Building building){

        Debug.Log("成功添加了建筑");
        currentCellBuilding = building;
        currentCellBuilding.transform.position = this.transform.position;
        // Links run both ways: the cell holds the building and the building holds the cell.
        building.currentCell = this;
        building.TransitionToEnable();
        building.GetComponent<Unit>().SetFactionArmy();

        building.spriteRenderer.sortingLayerName = "Unit";

        if (AudioManager.Instance != null)
        {
            AudioManager.Instance.PlayUISound(AudioManager.Instance.buildingSound, 1f, true);
        }

        SetCellColor();
    }

    public void SetOpen(){
        this.gameObject.SetActive(true);
        isOpen = true;
        if (initializationDone)
        {
            animator.SetTrigger("Open");
        }

        // While relic 42 is active, every opening, including the first from Start, calls
        // KillRandomEnemy with 10.
        if (RelicManager.instance.CheckRelicActive(42))
        {
            UnitManager.instance.KillRandomEnemy(10);
        }
        
        if (CommanderManager.instance.currentCommander.race == 3)
        {
            PartsManager.instance.OpenSceneSwitchButton(lineX);
        }

        // For commander race 2, opening a cell with lineX 4 or more moves the portal's local x to
        // this cell's x plus 2, keeping its y and z; a cell at local x 6 puts the portal at 8.
        if (CommanderManager.instance.currentCommander.race == 2 && lineX >= 4)
        {
            var portalLocalPosition = PortalManager.instance.portalPosition.gameObject.transform.localPosition;
            portalLocalPosition.x = this.gameObject.transform.localPosition.x + 2;
            PortalManager.instance.portalPosition.gameObject.transform.localPosition = portalLocalPosition;
        }

    }

    public void SetClose(){
        // A cell that holds a building stays visible and open, but the relic 8 check below still
        // runs.
        if (currentCellBuilding == null){
            this.gameObject.SetActive(false);
            isOpen = false;
        }

        if (RelicManager.instance.CheckRelicActive(8))
        {
            UnitManager.instance.KillRandomEnemy(15);
        }
    }

    bool IsMouseOverCell(Vector2 position){
        Collider2D collider = GetComponent<Collider2D>();
        // True only when the cell has a Collider2D and that collider contains the point.
        if (collider != null && collider.OverlapPoint(position)){
            return true;
        }
        return false;
    }

    public void SetCellColor()
    {
        // Every overlay is switched off first, so after the switch at most one indicator is left
        // on.
        square.gameObject.SetActive(false);
        buildingType_1.gameObject.SetActive(false);
        buildingType_2.gameObject.SetActive(false);
        buildingType_3.gameObject.SetActive(false);
        buildingType_5.gameObject.SetActive(false);
        buildingType_4_1.gameObject.SetActive(false);
        buildingType_4_2.gameObject.SetActive(false);
        buildingType_7_run.gameObject.SetActive(false);
        buildingType_7_shutdown.gameObject.SetActive(false);
        buildingType_7_overdrive.gameObject.SetActive(false);

        if (currentCellBuilding != null)
        {
            square.gameObject.SetActive(false);

            switch (currentCellBuilding.buildingType)
            {
                // Type 6 and any unlisted type leave every overlay off, not even the square.
                case 6:
                default:break;
                case 1:
                    buildingType_1.gameObject.SetActive(true);
                    break;
                case 2:
                    buildingType_2.gameObject.SetActive(true);
                    break;
                case 3:
                    buildingType_3.gameObject.SetActive(true);
                    break;
                case 5:
                    buildingType_5.gameObject.SetActive(true);
                    break;
                case 4:
                    if (portalManager != null)
                    {
                        // Below half progress the surge overlay needs canSurge, and from 0.5 up
                        // the sacrifice overlay needs canSacrifice; otherwise the square shows.
                        // For example, progress 0.3 with canSurge false shows the square.
                        if (portalManager.currentProgress < 0.5)
                        {
                            if (currentCellBuilding.canSurge)
                            {
                                buildingType_4_1.gameObject.SetActive(true);
                            }
                            else
                            {
                                square.gameObject.SetActive(true);
                            }
                        }
                        else
                        {
                            if (currentCellBuilding.canSacrifice)
                            {
                                buildingType_4_2.gameObject.SetActive(true);
                            }
                            else
                            {
                                square.gameObject.SetActive(true);
                            }
                        }
                    }
                    else
                    {
                        square.gameObject.SetActive(true);
                    }
                    break;
                case 7:
                    // A switchable building is checked for running, then shutdown, then overdrive,
                    // and the first true flag picks the overlay. With none set, the square shows.
                    if (currentCellBuilding.canSwitch == false)
                    {
                        square.gameObject.SetActive(true);
                    }
                    else if(currentCellBuilding.isRunning)
                    {
                        buildingType_7_run.gameObject.SetActive(true);
                    }
                    else if (currentCellBuilding.isShutdown)
                    {
                        buildingType_7_shutdown.gameObject.SetActive(true);
                    }
                    else if (currentCellBuilding.isOverdrive)
                    {
                        buildingType_7_overdrive.gameObject.SetActive(true);
                    }
                    else
                    {
                        square.gameObject.SetActive(true);
                    }
                    break;
                    
            }
        }
        else
        {
            // An empty cell shows only the plain square.
            square.gameObject.SetActive(true);
        }
    }
}
