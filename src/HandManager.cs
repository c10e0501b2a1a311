/*
 * Tracks what the player holds on the mouse: a building being moved, one being bought from a shop
 * or reward card, a skill building to place, or a cast-type skill object. Each Update counts down
 * the post-purchase lock, moves every held object to the cursor and treats a right click as
 * cancel. The Add and Buy methods refuse while isOccupied reports anything held or the lock is
 * still running. OnCellClick places the held building, charges gold and applies relic effects, and
 * OnRightClick discards it or returns it to its card.
 */
using UnityEngine;
using System.Collections.Generic;

public class HandManager : MonoBehaviour
{
    public static HandManager instance { get; private set; } // 单例模式

    [HideInInspector]
    public List<Building> buildingPrefabList; // 建筑预制体列表

    [HideInInspector]
    public Building currentMoveBuilding; // 当前正在移动的建筑

    [HideInInspector]
    public Building currentBuyBuilding; // 当前正在购买的建筑

    [HideInInspector]
    public Building currentSkillBuilding; // 当前正在摆放的技能放置性建筑（飞弹等）

    [HideInInspector]
    public GameObject currentSkillPreCast; // 当前正在使用的释放型技能预制体（发射塔）

    [HideInInspector]
    public Card cardOnBuying; // 当前正在派发的卡

    [HideInInspector]
    public bool isDragging; // 是否正在拖动建筑

    public Vector2 hotspot = Vector2.zero;
    public bool rightClickCancelled;
    public Texture2D defaultCursor;
    public Texture2D dragCursor;

    public float occupiedDelay;//放置商店卡片后，玩家的手会被占据一段时间

    public GameObject putEffect; // 放置建筑时的特效
    
    private void Awake()
    {
        instance = this;
    }

    void Start() 
    {
       
    }

    void Update()
    {
        // Unscaled time lets the lock run out even when timeScale is zero. The countdown stops
        // once the value dips just below zero, which isOccupied treats as free.
        if (occupiedDelay >= 0) {occupiedDelay -= Time.unscaledDeltaTime;}

        FollowCursor();

        if (Input.GetMouseButtonDown(1))
        {
            OnRightClick();
        }
    }

    /// <summary>
    /// Instantiates a copy of the given prefab to hold. cardOnBuying must already be set, because
    /// its card is hidden here. Unlike the reward variant, this also shows the shop mask.
    /// </summary>
    public bool BuyBuildingOnCursor(Building building)
    {
        if (isOccupied())
        {
            return false;
        }

        if (building == null)
        {
            return false;
        }
        currentBuyBuilding = Instantiate(building);
        currentBuyBuilding.gameObject.SetActive(true);

        cardOnBuying.gameObject.SetActive(false);
        CardShopManager.instance.mask.SetActive(true);
        CellManager.Instance.ShowEmptyGreenMask();

        // 修改建筑层级为最高层
        currentBuyBuilding.spriteRenderer.sortingLayerName = "BuildingOnCursor"; // 假设最高层

        return true;
    }
    /// <summary>
    /// Works like BuyBuildingOnCursor but without the shop mask. OnCellClick tells the two apart
    /// through cardOnBuying.isRewardCard.
    /// </summary>
    public bool AddRewardBuildingOnCursor(Building building)
    {
        if (isOccupied())
        {
            return false;
        }
        if (building == null)
        {
            return false;
        }

        currentBuyBuilding = Instantiate(building);
        currentBuyBuilding.gameObject.SetActive(true);
        cardOnBuying.gameObject.SetActive(false);

        CellManager.Instance.ShowEmptyGreenMask();
        // 修改建筑层级为最高层
        currentBuyBuilding.spriteRenderer.sortingLayerName = "BuildingOnCursor"; // 假设最高层

        return true;
    }
    /// <summary>
    /// Skill buildings use their own field and are neither activated nor tied to a card. Placing
    /// one reports the commander skill as used.
    /// </summary>
    public bool AddSkillBuildingOnCursor(Building building)
    {
        if (isOccupied())
        {
            return false;
        }
        if (building == null)
        {
            return false;
        }
        currentSkillBuilding = Instantiate(building);
        currentSkillBuilding.spriteRenderer.sortingLayerName = "BuildingOnCursor";
        CellManager.Instance.ShowEmptyGreenMask();
        return true;
    }
    /// <summary>
    /// Cast-type skill objects only follow the cursor. No cell mask is shown, and OnCellClick does
    /// not place them.
    /// </summary>
    public bool AddSkillPreCastOnCursor(GameObject skillPreCast)
    {
        if(isOccupied())
        {
            return false;
        }
        if (skillPreCast == null)
        {
            return false;
        }
        currentSkillPreCast = Instantiate(skillPreCast);
        return true;
    }

    private void FollowCursor()
    {
        // While this flag is set, no held object follows the mouse.
        if (rightClickCancelled)
        {
            return;
        }
        // z is zeroed so held objects stay on the 2D plane.
        Vector3 worldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        worldPos.z = 0;

        if (currentMoveBuilding != null)
        {
            currentMoveBuilding.transform.position = worldPos;
        }
        if (currentBuyBuilding != null)
        {
            currentBuyBuilding.transform.position = worldPos;
        }
        if (currentSkillBuilding != null)
        {
            currentSkillBuilding.transform.position = worldPos;
        }
        if (currentSkillPreCast != null)
        {
            currentSkillPreCast.transform.position = worldPos;
        }
    }



    // 检测格子点击事件 用到了点击放置和点击购买
    public void OnCellClick(Cell cell)
    {
        // A purchase needs a held bought building and an empty cell.
        if (currentBuyBuilding != null && cell.currentCellBuilding == null)
        {
            if (cardOnBuying.goldCost > GoldManager.Instance.currentGold)
            {
                // Commander 24 may buy beyond the current gold as long as gold is above zero; for
                // example, 30 gold and a cost of 100 leave -70. Anyone else gets the error sound
                // and keeps holding the building.
                if(CommanderManager.instance.currentCommander.id != 24 || GoldManager.Instance.currentGold <= 0)
                {
                    AudioManager.Instance.PlayUISound(AudioManager.Instance.errorSound, 1f, true);
                    return;
                }
            }

            cell.AddCellBuilding(currentBuyBuilding);
            if (!cardOnBuying.isRewardCard) // 下面是奖励卡和商店卡的区别
            {
                SpecialLogics(); // 在执行之前先检测，否则出现bug
                // Relic 11 runs the shop-card logic a second time.
                if (RelicManager.instance.CheckRelicActive(11))
                {
                    SpecialLogics();
                }
            }
            GoldManager.Instance.SubGold(cardOnBuying.goldCost);
            Instantiate(putEffect, cell.transform);

            // The type, rarity and reward flag are read before the fields are cleared, because the
            // discounts below need them.
            bool isReward = cardOnBuying.isRewardCard;
            int currentType = currentBuyBuilding.buildingType;
            int currentRare = currentBuyBuilding.rare;

            currentBuyBuilding = null;
            cardOnBuying = null;

            if(isReward) // 购买的是奖励卡建筑，不刷新商店
            {
                RewardCardManager.Instance.BuyRewardBuildingSucceed();
            }
            else // 购买的是商店卡建筑，刷新商店
            {
                CardShopManager.instance.RefreshShop();
            }

            // 技能：购买新稀有度降价30%
            if (RelicManager.instance.CheckRelicActive(158))
            {
                // Relic 158 multiplies by 0.7 and rounds the cost of every shop card whose rarity
                // differs from the bought building; for example, 150 becomes 105. For shop
                // purchases the shop was already refreshed, so the discount applies to the new
                // cards.
                if (CardShopManager.instance.card1.building.rare != currentRare) // 原建筑稀有度与购买的稀有度不同，降价30%
                {
                    CardShopManager.instance.card1.goldCost = Mathf.RoundToInt(CardShopManager.instance.card1.goldCost * 0.7f);
                    CardShopManager.instance.card1.UpdateCardUI();
                }
                if (CardShopManager.instance.card2.building.rare != currentRare) // 原建筑稀有度与购买的稀有度不同，降价30%
                {
                    CardShopManager.instance.card2.goldCost = Mathf.RoundToInt(CardShopManager.instance.card2.goldCost * 0.7f);
                    CardShopManager.instance.card2.UpdateCardUI();
                }
                if (CardShopManager.instance.card3.building.rare != currentRare) // 原建筑稀有度与购买的稀有度不同，降价30%
                {
                    CardShopManager.instance.card3.goldCost = Mathf.RoundToInt(CardShopManager.instance.card3.goldCost * 0.7f);
                    CardShopManager.instance.card3.UpdateCardUI();
                }
                if (CardShopManager.instance.card4.building.rare != currentRare) // 原建筑稀有度与购买的稀有度不同，降价30%
                {
                    CardShopManager.instance.card4.goldCost = Mathf.RoundToInt(CardShopManager.instance.card4.goldCost * 0.7f);
                    CardShopManager.instance.card4.UpdateCardUI();
                }
            }

            // 技能：购买同职能减价30%
            if (RelicManager.instance.CheckRelicActive(166))
            {
                // Relic 166 discounts each card whose building fails CheckBuildingType for the
                // bought type. When relic 158 is also active, a card can be cut twice, from 100 to
                // 70 to 49.
                if (!CardShopManager.instance.card1.building.CheckBuildingType(currentType))
                {
                    CardShopManager.instance.card1.goldCost = Mathf.RoundToInt(CardShopManager.instance.card1.goldCost * 0.7f);
                    CardShopManager.instance.card1.UpdateCardUI();
                }
                if (!CardShopManager.instance.card2.building.CheckBuildingType(currentType))
                {
                    CardShopManager.instance.card2.goldCost = Mathf.RoundToInt(CardShopManager.instance.card2.goldCost * 0.7f);
                    CardShopManager.instance.card2.UpdateCardUI();
                }
                if (!CardShopManager.instance.card3.building.CheckBuildingType(currentType))
                {
                    CardShopManager.instance.card3.goldCost = Mathf.RoundToInt(CardShopManager.instance.card3.goldCost * 0.7f);
                    CardShopManager.instance.card3.UpdateCardUI();
                }
                if (!CardShopManager.instance.card4.building.CheckBuildingType(currentType))
                {
                    CardShopManager.instance.card4.goldCost = Mathf.RoundToInt(CardShopManager.instance.card4.goldCost * 0.7f);
                    CardShopManager.instance.card4.UpdateCardUI();
                }
            }

            CellManager.Instance.HideAllGreenMask();
        }

        // Skill placement also needs an empty cell and ends the commander's skill use.
        if (currentSkillBuilding != null && cell.currentCellBuilding == null)
        {
            cell.AddCellBuilding(currentSkillBuilding);
            currentSkillBuilding = null;
            CellManager.Instance.HideAllGreenMask();
            CommanderManager.instance.CommanderSkillUsed();
        }
    }

    // 右击以取消建筑
    public void OnRightClick()
    {
        // A cancelled purchase destroys the held copy and returns the card and the shop to their
        // normal state. Nothing is charged, because gold is only taken on placement.
        if (currentBuyBuilding != null &&!isDragging)
        {
            Destroy(currentBuyBuilding.gameObject);
            currentBuyBuilding = null;

            cardOnBuying.gameObject.SetActive(true);
            cardOnBuying.ResetCard();
            cardOnBuying = null;
            CardShopManager.instance.mask.SetActive(false);
            CardShopManager.instance.ResetAllCards();

            CellManager.Instance.HideAllGreenMask();
        }
        if (currentMoveBuilding != null)
        {
            // Moving is cancelled through the building's own drag end. The method then returns, so
            // skill items are not also cancelled on the same click.
            rightClickCancelled = true;

            // 获取当前建筑的交互逻辑
            var buildingInteraction = currentMoveBuilding.interaction?.GetComponent<BuildingInteraction>();
            if (buildingInteraction != null)
            {
                // 调用拖动结束逻辑
                buildingInteraction.EndDragging();
            }

            // 重置拖动状态
            isDragging = false;

            currentMoveBuilding = null;
            ResetToDefaultCursor();

            CellManager.Instance.HideAllGreenMask();
            return;
        }
        // Skill items are discarded only when no drag is active.
        if (currentSkillBuilding != null && !isDragging)
        {
            Destroy(currentSkillBuilding.gameObject);
            currentSkillBuilding = null;
            CellManager.Instance.HideAllGreenMask();
        }
        if (currentSkillPreCast != null && !isDragging)
        {
            Destroy(currentSkillPreCast.gameObject);
            currentSkillPreCast = null;
        }
    }

    /// <summary>
    /// Logs the 2D collider under the cursor on a left click. A zero direction makes the raycast a
    /// point test.
    /// </summary>
    private void PrintLog()
    {
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (hit.collider != null)
            {
                Debug.Log("Clicked on: " + hit.collider.gameObject.name);
            }
            else
            {
                Debug.Log("Clicked on nothing.");
            }
        }
    }

    /// <summary>
    /// Logs every 3D collider along the camera ray under the cursor on a left click.
    /// </summary>
    private void MouseClickDetection()
    {
        if(Input.GetMouseButtonDown(0))
        {
            foreach (var hit in Physics.RaycastAll(Camera.main.ScreenPointToRay(Input.mousePosition)))
            {
                GameObject hitObject = hit.collider.gameObject;
                Debug.Log("Collided object: " + hitObject.name);
            }
        }
    }

    // 当前是否手中是否有占用物品
    public bool isOccupied()
    {
        // A positive occupiedDelay counts as holding something.
        if(currentMoveBuilding != null ||
        currentBuyBuilding != null ||
        currentSkillBuilding != null ||
        currentSkillPreCast != null ||
        occupiedDelay > 0)
        {
            return true;
        }
        return false;
    }

    // 建筑放置特殊逻辑处理
    public void SpecialLogics() 
    {
        // 检测语音播放室增益
        if (currentBuyBuilding != null && currentBuyBuilding.CheckBuildingType(1))
        {
            // When the bought building passes type check 1, every other building with a
            // Conscription component spawns once.
            foreach(var b in BuildingManager.instance.buildingList)
            {
                if(b.GetComponent<Conscription>() != null && b != currentBuyBuilding)
                {
                    b.GetComponent<Conscription>().Spawn();
                }
            }
        }
    }

    public void SetDragCursor()
    {
        Cursor.SetCursor(dragCursor, hotspot, CursorMode.Auto);
    }

    public void ResetToDefaultCursor()
    {
        // Passing null restores the system default cursor.
        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
    }

}
