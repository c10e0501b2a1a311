/*
 * Runs a four-page tutorial panel with back, next and close buttons, and switches between three
 * race-specific sets of pages. Awake reads three PlayerPrefs flags to decide which race buttons
 * appear, and schedules a game pause 0.1 s later. A ClickRaceButton method, or its FirstShow,
 * ShowDemon or ShowDwalf wrapper, points page1 to page4 at that race's objects and calls
 * ResetPage. GoToNext and GoBack then step currentPage between 1 and 4, and CloseAndStart resumes
 * the game and hides the panel.
 */
using TMPro;
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
    public GameObject page1;
    public GameObject page2;
    public GameObject page3;
    public GameObject page4;
    public GameObject backBtn;
    public GameObject nextBtn;
    public GameObject closeBtn;
    public TextMeshProUGUI title;
    public TextMeshProUGUI numText;
    /// <summary>
    /// Holds 1 to 4 while a race set is shown, and UpdateUI prints it as "current/total", for
    /// example "3/4".
    /// </summary>
    public int currentPage;
    private int totalPage; 

    public GameObject HumanGroup;
    public GameObject DemonGroup;
    public GameObject DwalfGroup;
    public GameObject Human_page1;
    public GameObject Human_page2;
    public GameObject Human_page3;
    public GameObject Human_page4;
    public GameObject Demon_page1;
    public GameObject Demon_page2;
    public GameObject Demon_page3;
    public GameObject Demon_page4;
    public GameObject Dwalf_page1;
    public GameObject Dwalf_page2;
    public GameObject Dwalf_page3;
    public GameObject Dwalf_page4;

    public GameObject raceButton_1;
    public GameObject raceButton_2;
    public GameObject raceButton_3;

    /// <summary>
    /// Set from PlayerPrefs in Awake; each flag is true only when its key holds exactly 1, and a
    /// missing key reads as 0.
    /// </summary>
    public bool firstDone;
    public bool demonDone;
    public bool dwalfDone;

    void Awake()
    {
        firstDone = false;
        demonDone = false;
        dwalfDone = false;
        if(PlayerPrefs.GetInt("tutorial", 0) == 1)
        {
            firstDone = true;
        }
        if(PlayerPrefs.GetInt("tutorial_demon", 0) == 1)
        {
            demonDone = true;
        }
        if(PlayerPrefs.GetInt("tutorial_dwalf", 0) == 1)
        {
            dwalfDone = true;
        }

        // All three buttons start hidden, and each race flag shows button 1 plus that race's own
        // button. With no flags set, or with only firstDone set, no race button is visible.
        raceButton_1.SetActive(false);
        raceButton_2.SetActive(false);
        raceButton_3.SetActive(false);
        if(dwalfDone)
        {
            raceButton_1.SetActive(true);
            raceButton_3.SetActive(true);
        }
        if(demonDone)
        {
            raceButton_1.SetActive(true);
            raceButton_2.SetActive(true);
        }

        // Invoke finds Pause by its method name, so renaming Pause silently stops the delayed
        // pause.
        Invoke("Pause", 0.1f);
    }
    /// <summary>
    /// Shows page 1 of 4, with its counter, and only the next button. This is the only place
    /// totalPage is set.
    /// </summary>
    public void ResetPage()
    {
        currentPage = 1;
        totalPage = 4;
        page1.SetActive(true);
        page2.SetActive(false);
        page3.SetActive(false);
        page4.SetActive(false);
        nextBtn.SetActive(true);
        backBtn.SetActive(false);
        closeBtn.SetActive(false);
        UpdateUI();
    }

    void Pause()
    {
        GameManager.Instance.Pause();
    }

    /// <summary>
    /// At page 3, next is swapped for close, so the button that would reach case 4 is hidden. Case
    /// 4 only hides page 4 and leaves currentPage unchanged.
    /// </summary>
    public void GoToNext()
    {
        switch(currentPage)
        {
            case 1:
                page1.SetActive(false);
                page2.SetActive(true);
                currentPage = 2;
                backBtn.SetActive(true);
                break;
            case 2:
                page2.SetActive(false);
                page3.SetActive(true);
                currentPage = 3;
                break;
            case 3:
                page3.SetActive(false);
                page4.SetActive(true);
                currentPage = 4;
                nextBtn.SetActive(false);
                closeBtn?.SetActive(true);
                break;
            case 4:
                page4.SetActive(false);
                break;
            default:
                break; 
        }

        UpdateUI();
    }
    /// <summary>
    /// Mirrors GoToNext: leaving page 4 brings back next and hides close, and reaching page 1 hides
    /// back.
    /// </summary>
    public void GoBack()
    {
        switch(currentPage)
        {
            case 4:
                page4.SetActive(false);
                page3.SetActive(true);
                currentPage = 3;
                nextBtn?.SetActive(true);
                closeBtn.SetActive(false);
                break;
            case 3:
                page3.SetActive(false);
                page2.SetActive(true);
                currentPage = 2;
                break;
            case 2:
                page2.SetActive(false);
                page1.SetActive(true);
                currentPage = 1;
                backBtn.SetActive(false);
                break;
            case 1:
                page1.SetActive(false);
                break;
            default:
                break; 
        }

        UpdateUI();
    }

    private void UpdateUI()
    {
        numText.text = currentPage.ToString() + "/" + totalPage.ToString();
    }

    /// <summary>
    /// Calls Continue to undo the Pause that Awake scheduled, then hides the whole panel.
    /// </summary>
    public void CloseAndStart()
    {
        GameManager.Instance.Continue();
        this.gameObject.SetActive(false);
    }

    // 人族教程按钮
    public void ClickRaceButton_1()
    {
        // Rebinds the shared page fields to the Human objects, so GoToNext and GoBack now drive
        // this set. ResetPage must follow so that page 1 shows and totalPage is set.
        page1 = Human_page1;
        page2 = Human_page2;
        page3 = Human_page3;
        page4 = Human_page4;

        HumanGroup.SetActive(true);
        DemonGroup.SetActive(false);
        DwalfGroup.SetActive(false);

        title.text = LanguageDynamic.CombineText("Tutorial_Title");

        ResetPage(); 
    }

    // 魔族教程按钮
    public void ClickRaceButton_2()
    {
        // Same rebinding as race button 1, but with the Demon pages, group and title key.
        page1 = Demon_page1;
        page2 = Demon_page2;
        page3 = Demon_page3;
        page4 = Demon_page4;

        HumanGroup.SetActive(false);
        DemonGroup.SetActive(true);
        DwalfGroup.SetActive(false);

        title.text = LanguageDynamic.CombineText("Tutorial_Demon");

        ResetPage();
    }

    // 矮人教程按钮
    public void ClickRaceButton_3()
    {
        // Same rebinding again, with the Dwalf pages, group and title key.
        page1 = Dwalf_page1;
        page2 = Dwalf_page2;
        page3 = Dwalf_page3;
        page4 = Dwalf_page4;

        HumanGroup.SetActive(false);
        DemonGroup.SetActive(false);
        DwalfGroup.SetActive(true);

        title.text = LanguageDynamic.CombineText("Tutorial_Dwalf");

        ResetPage();
    }

    // 弹出显示第一次教程的状态
    public void FirstShow()
    {
        // Lets other code open a given race's tutorial already reset to page 1, without going
        // through the race buttons.
        ClickRaceButton_1();
    }
    // 弹出显示魔族教程的状态
    public void ShowDemon()
    {
        ClickRaceButton_2();
    }
    // 弹出显示矮人教程的状态
    public void ShowDwalf()
    {
        ClickRaceButton_3();
    }
}
