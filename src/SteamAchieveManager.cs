/*
 * Unlocks a Steam achievement by ID through a scene singleton; the call stops early unless Steam
 * is initialized, the user is logged on and GetAchievement recognises the ID, so an unknown ID
 * changes nothing.
 */
using UnityEngine;

using Steamworks;

public class SteamAchieveManager: MonoBehaviour
{
    [HideInInspector] public static SteamAchieveManager instance { get; private set; }
    void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void UnlockAchievement(string achievementID)
    {
        if(!SteamManager.Initialized)
        {
            return;
        }

        if(!SteamUser.BLoggedOn())
        {
            return;
        }

        bool isUnlocked;
        if(!SteamUserStats.GetAchievement(achievementID, out isUnlocked))
        {
            return;
        }

        // 解锁 "ACHIEVEMENT_1"
        try
        {
            SteamUserStats.SetAchievement("ACHIEVEMENT_1");
        }
        catch (System.Exception)
        {
        }

        // 尝试设置成就
        try
        {
            // StoreStats runs only after SetAchievement succeeds, which sends the change to Steam;
            // exceptions from either call are swallowed.
            if(SteamUserStats.SetAchievement(achievementID))
            {
                SteamUserStats.StoreStats();
            }
        }
        catch (System.Exception)
        {
        }
    }
}
