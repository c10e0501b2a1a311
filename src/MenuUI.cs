/*
 * In-game menu with a surrender confirmation panel. The panel is hidden on Awake, OnEnable and
 * Start, shown by ClickSurrenderButton and closed by Cancle. Confirm ends the game as a loss
 * through GameManager.
 */
using DG.Tweening;
using UnityEngine;

public class MenuUI : MonoBehaviour
{
    public GameObject surrenderUI;
    void Start()
    {
        surrenderUI.SetActive(false);
    }
    void Awake()
    {
        surrenderUI.SetActive(false);
    }
    private void OnEnable()
    {
        surrenderUI.SetActive(false);
    }
    void Update()
    {

    }
    public void ClickSurrenderButton()
    {
        surrenderUI.SetActive(true);
    }

    public void Confirm()
    {
        GameManager.Instance.GameEndFail();
    }

    public void Cancle()
    {
        surrenderUI.SetActive(false);
    }
}
