using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Free reward building cards. Rewards wait in a list in the order they were granted; the first
/// ones are shown on the rewardCards slots (Cards with isRewardCard set), and the rest appear as
/// slots free up. Clicking a slot goes through Card.Onclick to
/// HandManager.AddRewardBuildingOnCursor, and placing the building calls BuyRewardBuildingSucceed.
/// </summary>
public class RewardCardManager : MonoBehaviour
{
    public static RewardCardManager Instance { get; private set; }

    public List<Card> rewardCards;

    public Building commander22_station;

    /// <summary>
    /// Every granted reward that has not been placed yet. Entry i is shown on rewardCards[i].
    /// </summary>
    private List<Building> rewardBuildings = new List<Building>();

    /// <summary>
    /// Inactive copies made for buildings that are not in the shop pool, keyed by nameKey.
    /// </summary>
    private Dictionary<string, Building> rewardBuildingTemplates = new Dictionary<string, Building>();

    private void Awake()
    {
        Instance = this;

        // Empty slots must stay inactive: Card.Start reads its building and would fail without one.
        foreach (Card card in rewardCards)
        {
            card.gameObject.SetActive(false);
        }
    }

    public void AddRewardBuilding(Building building, int count = 1)
    {
        if (building == null)
        {
            return;
        }

        Building template = GetRewardTemplate(building);

        // New rewards are appended, so only slots from the old count on change. A slot whose
        // building is on the cursor right now keeps its place.
        int shownBefore = Mathf.Min(rewardBuildings.Count, rewardCards.Count);
        for (int i = 0; i < count; i++)
        {
            rewardBuildings.Add(template);
        }
        RefreshCards(shownBefore);
    }

    /// <summary>
    /// HandManager clears cardOnBuying before calling this, so the used slot is found as the one it
    /// hid when the building went onto the cursor.
    /// </summary>
    public void BuyRewardBuildingSucceed()
    {
        int shown = Mathf.Min(rewardBuildings.Count, rewardCards.Count);
        for (int i = 0; i < shown; i++)
        {
            Card card = rewardCards[i];
            if (!card.gameObject.activeSelf)
            {
                rewardBuildings.RemoveAt(i);
                // The card was hovered when clicked, so it is put back to its resting size and
                // place before it shows the next reward.
                card.ResetCard();
                break;
            }
        }

        // The hand is empty now, so every slot can move up to its new entry.
        RefreshCards(0);
    }

    private void RefreshCards(int fromIndex)
    {
        for (int i = fromIndex; i < rewardCards.Count; i++)
        {
            Card card = rewardCards[i];
            if (i < rewardBuildings.Count)
            {
                card.isRewardCard = true;
                card.building = rewardBuildings[i];
                card.gameObject.SetActive(true);
                card.RefreshCard();
            }
            else
            {
                card.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The card must show a building that is never placed itself, because HandManager places a
    /// copy of it. A shop pool entry with the same nameKey is such an instance already. Otherwise
    /// (a prefab, or a placed building that is about to be sold) one inactive copy is made per
    /// nameKey, reset to an unplaced, never-entered building so its copies get their entry
    /// effects.
    /// </summary>
    private Building GetRewardTemplate(Building building)
    {
        if (CardShopManager.instance != null)
        {
            foreach (Building poolBuilding in CardShopManager.instance.buildingList)
            {
                if (poolBuilding != null && poolBuilding.nameKey == building.nameKey)
                {
                    return poolBuilding;
                }
            }
        }

        Building template;
        if (rewardBuildingTemplates.TryGetValue(building.nameKey, out template) && template != null)
        {
            return template;
        }

        GameObject templateObject = Instantiate(building.gameObject);
        templateObject.SetActive(false);
        template = templateObject.GetComponent<Building>();
        template.buildingState = BuildingState.Disable;
        template.hasEntered = false;
        template.isStartBuilding = false;
        rewardBuildingTemplates[building.nameKey] = template;
        return template;
    }
}
