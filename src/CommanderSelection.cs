/*
 * Runs the commander selection screen: it restores the last chosen commander from PlayerPrefs,
 * shows one race group at a time, highlights the chosen button and shows the start button only for
 * unlocked commanders. Unlock states are checked once achievements finish loading, and per-race
 * counts from that check unlock Steam achievements. GameStart saves data and the chosen ID, then
 * loads GameScene; Awake reads that ID back the next time this screen opens.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class CommanderSelection : MonoBehaviour
{

    [HideInInspector]
    public Commander currentChosenCommander;
    [HideInInspector]
    public int currentChosenCommanderID;

    public CommanderInfo commanderInfo;

    public List<CommanderButton> buttons;
    public SaveData saveData;

    public GameObject commanderLockUI;
    public TextMeshProUGUI unlockConditionText;
    public TextMeshProUGUI unlockProgressText;

    public GameObject startButton;

    public GameObject masteryButton;
    public GameObject buildingsButton;

    public GameObject codexUI;

    public GameObject raceButtonChosenMask_1;
    public GameObject raceButtonChosenMask_2;
    public GameObject raceButtonChosenMask_3;

    public GameObject commanderGroup_1;
    public GameObject commanderGroup_2;
    public GameObject commanderGroup_3;


    [HideInInspector]
    public static CommanderSelection instance { get; private set; }

    private void Awake()
    {
        instance = this;

        // GetInt returns 0 when the key is missing, so on a first run the choice falls back to
        // commander ID 2.
        currentChosenCommanderID = PlayerPrefs.GetInt("CommanderID");
        if(currentChosenCommanderID == 0)
        {
            currentChosenCommanderID = 2;
        }

        // Searches the saved commanders by ID; if IDs repeat, the last match wins.
        foreach (var commander in saveData.commanders)
        {
            if(commander.id == currentChosenCommanderID)
            {
                currentChosenCommander = commander;
            }
        }

        Debug.Log(currentChosenCommander.race);

        // Opens the group for the stored commander's race. Because the races match, the race
        // method keeps this commander instead of switching to a default.
        if (currentChosenCommander.race == 1)
        {
            buttonRace_1();
        }
        if (currentChosenCommander.race == 2)
        {
            buttonRace_2();
        }

        if (currentChosenCommander.race == 3)
        {
            buttonRace_3();
        }

        // Unlock checks and the final SetCommander wait for this event, so the outline and start
        // button are refreshed only after achievements load.
        AchievementManager.instance.OnAchievementsLoaded += HandleAchievementsLoaded;

    }


    public void SetCommander(Commander commander)
    {
        

        currentChosenCommander = commander;
        // The info panel shows whichever commander is chosen, locked or not; only the start button
        // depends on isUnlock.
        commanderInfo.commander = currentChosenCommander;
        commanderInfo.updateUI();

        // Only buttons holding this commander show their outline; every other outline is turned
        // off.
        foreach (var button in buttons)
        {
            if(button.commander != commander)
            {
                button.outLine.gameObject.SetActive(false);
            }
            else
            {
                button.outLine.gameObject.SetActive(true);
            }
        }

        if (!commander.isUnlock)
        {
            startButton.gameObject.SetActive(false);

        }
        else
        {
            startButton.gameObject.SetActive(true);
        }

    }

    // 成就加载完成后的处理方法
    private void HandleAchievementsLoaded()
    {
        int humanUnlockAmount = 0;
        int orderUnlockAmount = 0;
        int chaosUnlockAmount = 0;
        int unlockAmount = 0;

        foreach (var button in buttons)
        {
            // Each button rechecks its commander's unlock state before it is counted.
            button.CheckCommanderUnlock();

            if (button.commander.isUnlock)
            {
                if (button.commander.race == 1)
                {
                    humanUnlockAmount++;
                }

                if (button.commander.race == 2)
                {
                    orderUnlockAmount++;
                }
                    
                if (button.commander.race == 3)
                {
                    chaosUnlockAmount++;
                }
                    
                // This total counts unlocked commanders whose isNew flag is cleared, across all
                // races.
                if (!button.commander.isNew)
                {
                    unlockAmount++;
                }

            }

        }

        if(SteamAchieveManager.instance != null)
        {
            // Each race count needs 10, and the total of all three needs 30. For example, 10
            // human, 10 order and 10 chaos commanders pass every race check and the total check.
            if (humanUnlockAmount >= 10)
            {
                SteamAchieveManager.instance.UnlockAchievement("ACHIEVEMENT_3");
            }

            if (orderUnlockAmount >= 10)
            {
                SteamAchieveManager.instance.UnlockAchievement("ACHIEVEMENT_4");
            }

            if (chaosUnlockAmount >= 10)
            {
                SteamAchieveManager.instance.UnlockAchievement("ACHIEVEMENT_5");
            }

            if (humanUnlockAmount + orderUnlockAmount + chaosUnlockAmount >= 30)
            {
                SteamAchieveManager.instance.UnlockAchievement("ACHIEVEMENT_7");
            }

            if (unlockAmount >= 20)
            {
                SteamAchieveManager.instance.UnlockAchievement("ACHIEVEMENT_6");
            }
        }

        // Reapplies the current choice so its outline and start button match the unlock states
        // just checked.
        SetCommander(currentChosenCommander);

    }

    public void GameStart()
    {

        // Every gear's new flag is cleared before SavePlayerData runs.
        foreach (Gear gear in GearManager.instance.allGear)
        {
            gear.isNew = false;
        }

        saveData.SavePlayerData();
        currentChosenCommanderID = currentChosenCommander.id;
        // Stored so that Awake selects this commander the next time this screen opens.
        PlayerPrefs.SetInt("CommanderID", currentChosenCommanderID);
        LoadingManager.Instance.LoadScene("GameScene");
    }

    public void GoToStartScene()
    {
        SceneManager.LoadScene("StartScene");
    }

    public void OpenCodexUI()
    {
        codexUI.SetActive(true);
    }

    public void buttonRace_1()
    {
        raceButtonChosenMask_1.SetActive(true);
        raceButtonChosenMask_2.SetActive(false);
        raceButtonChosenMask_3.SetActive(false);

        commanderGroup_1.SetActive(true);
        commanderGroup_2.SetActive(false);
        commanderGroup_3.SetActive(false);

        // Switching from another race picks that race's default commander: ID 2 here, 11 for race
        // 2 and 21 for race 3. Staying on the same race keeps the current choice.
        if (currentChosenCommander.race != 1)
        {
            foreach (CommanderButton button in buttons)
            {
                if (button.commander.id == 2)
                {
                    SetCommander(button.commander);
                }
            }
        }

        // The slot UI is refreshed after any change of chosen commander.
        GearUIManager.instance.UpdateSlotUI();

    }
    public void buttonRace_2()
    {

        raceButtonChosenMask_1.SetActive(false);
        raceButtonChosenMask_2.SetActive(true);
        raceButtonChosenMask_3.SetActive(false);


        commanderGroup_1.SetActive(false);
        commanderGroup_2.SetActive(true);
        commanderGroup_3.SetActive(false);

        if (currentChosenCommander.race != 2)
        {
            foreach (CommanderButton button in buttons)
            {
                if (button.commander.id == 11)
                {
                    SetCommander(button.commander);
                }
            }
        }

        GearUIManager.instance.UpdateSlotUI();
    }
    public void buttonRace_3()
    {
        raceButtonChosenMask_1.SetActive(false);
        raceButtonChosenMask_2.SetActive(false);
        raceButtonChosenMask_3.SetActive(true);

        commanderGroup_1.SetActive(false);
        commanderGroup_2.SetActive(false);
        commanderGroup_3.SetActive(true);

        if (currentChosenCommander.race != 3)
        {
            foreach (CommanderButton button in buttons)
            {
                if (button.commander.id == 21)
                {
                    SetCommander(button.commander);
                }
            }
        }

        GearUIManager.instance.UpdateSlotUI();
    }
}
