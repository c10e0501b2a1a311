/*
 * Shows an alert button for one enemy unit. ShowUI copies the enemy's sprite into the button and
 * calls ShowExtraAlert. ShowExtraAlert shows a warning text when the enemy flies and no army unit
 * can hit air, or when its armour is 3 or more and no army unit is anti-armour. Update hides the
 * text after ten unscaled seconds. Click toggles the text, then pauses the game and moves the main
 * camera onto a matching enemy.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
using System.Collections;

public class EnemyAlertButton : MonoBehaviour, IPointerEnterHandler
{
    public Unit enemyUnit;
    public Image image;
    public TextMeshProUGUI alertText;
    public GameObject alertTextGO;
    /// <summary>
    /// Counts unscaled seconds since the text was last shown, and is reset to zero wherever the
    /// text is activated.
    /// </summary>
    float alertExistTimer;
    float alertExistTime = 10f;
    /// <summary>
    /// Set by ShowExtraAlert, and lets Click reopen the text after it was closed or timed out.
    /// </summary>
    bool showAlert;

    // Start is called before the first frame update
    void Start()
    {
        alertExistTimer = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        if (alertTextGO.activeSelf) {
            // Unscaled time keeps the countdown independent of Time.timeScale.
            alertExistTimer += Time.unscaledDeltaTime;
            if (alertExistTimer >= alertExistTime) {
                alertTextGO.SetActive(false);
            }
        }
    }

    public void ShowUI() {
        if (enemyUnit == null) return;

        // On stages with an id below 102, the button hides itself and no alert is evaluated.
        if (StageManager.instance.currentChosenStage.id < 102) {
            gameObject.SetActive(false);
            return;
        }

        // If the child named Sprite or its sprite is missing, the image keeps its current sprite.
        Transform enemyTarget = enemyUnit.transform.Find("Sprite");
        if (enemyTarget != null) {
            SpriteRenderer sr = enemyTarget.GetComponent<SpriteRenderer>();
            if (sr != null && sr.sprite != null) {
                image.sprite = sr.sprite;
            }
        }

        ShowExtraAlert(enemyUnit);
    }

    public void OnPointerEnter(PointerEventData eventData) {
        // 마우스 포인터가 이 버튼 위에 들어왔을 때
    }

    public void Click() {
        // An open alert closes, and a closed one reopens only when showAlert is true, which
        // restarts the countdown.
        if (alertTextGO.activeSelf) {
            alertTextGO.SetActive(false);
        } else if (showAlert) {
            alertTextGO.SetActive(true);
            alertExistTimer = 0f;
        }

        // 이동할 적 유닛 탐색
        Unit target = null;
        // Matches by nameKey, so the camera goes to the first listed enemy of that kind, which may
        // be a different instance than enemyUnit.
        foreach (var unit in UnitManager.instance.enemyUnitList) {
            if (unit.nameKey == enemyUnit.nameKey) {
                target = unit;
                break;
            }
        }
        if (target != null) {
            GameManager.Instance.Pause();
            StartCoroutine(SmoothMoveCameraToTarget(target.transform));
        }

    }

    /// <summary>
    /// When the armour check runs, it overwrites the showAlert value left by the fly check. If both
    /// warnings apply, the armour text replaces the fly text.
    /// </summary>
    public void ShowExtraAlert(Unit unit) {
        // Fly
        if (unit.fly) {
            showAlert = true;

            foreach (Unit ally in UnitManager.instance.armyUnitList) {
                if (ally.groundOnly == false) {
                    showAlert = false;
                    break;
                }
            }

            if (showAlert) {
                alertText.text = LanguageDynamic.CombineText("EnemyAlert_Fly");
                alertTextGO.SetActive(true);
                alertExistTimer = 0f;
            }
        }

        if (unit.armour >= 3f) {
            showAlert = true;

            foreach (Unit ally in UnitManager.instance.armyUnitList) {
                if (ally.antiArmour == true) {
                    showAlert = false;
                    break;
                }
            }

            if (showAlert) {
                alertText.text = LanguageDynamic.CombineText("EnemyAlert_Armor");
                alertTextGO.SetActive(true);
                alertExistTimer = 0f;
            }
        }
    }

    private IEnumerator SmoothMoveCameraToTarget(Transform target) {
        if (Camera.main.GetComponent<CameraController>() == null) {
            yield break; // 카메라 컨트롤러 없으면 중지
        }

        float duration = 0.8f;
        float elapsed = 0f;

        Vector3 startPos = Camera.main.transform.position;
        // Keeps the camera's z and aims 0.5 units below the target.
        Vector3 targetPos = new Vector3(target.position.x, target.position.y - 0.5f, startPos.z);

        float startSize = Camera.main.orthographicSize;
        float targetSize = 2.85f; // 원하는 줌 인 크기

        while (elapsed < duration) {
            elapsed += Time.unscaledDeltaTime;
            // SmoothStep eases the motion in and out, so at elapsed 0.4 of 0.8 s, t is 0.5.
            float t = Mathf.SmoothStep(0f, 1f, elapsed / duration);

            Camera.main.transform.position = Vector3.Lerp(startPos, targetPos, t);
            Camera.main.orthographicSize = Mathf.Lerp(startSize, targetSize, t);

            yield return null;
        }

        // 보정
        Camera.main.transform.position = targetPos;
        Camera.main.orthographicSize = targetSize;
    }

}
