/*
 * A collectible package that appears at a random listed position whenever it is enabled and then
 * drifts downward. It disables itself after lifeTime unscaled seconds, and a click awards addParts
 * and replays the float text there.
 */
using System.Collections.Generic;
using UnityEngine;

public class commander_25_package : MonoBehaviour
{
    public int addParts;
    public GameObject floatText;
    public Transform defaultPosition;
    public List<Transform> positions;
    public float lifeTime;
    public float lifeTimer;
    // Start is called before the first frame update
    void Start()
    {
        lifeTimer = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 pos = transform.position;
        // Moves a fixed amount each frame, so its speed follows the frame rate.
        pos.y -= 0.1f;  // 아래로 내림
        transform.position = pos;

        lifeTimer += Time.unscaledDeltaTime;
        
        if (lifeTimer > lifeTime) {
            gameObject.SetActive(false);
        }
    }

    public void OnClick() {
        PartsManager.instance.AddParts(addParts, false);

        // Disabling and then re-enabling restarts the float text even if it is still showing.
        floatText.gameObject.SetActive(false);
        floatText.gameObject.SetActive(true);
        floatText.gameObject.transform.position = transform.position;

        gameObject.SetActive(false);
    }

    private void OnEnable() {
        ResetPackage();
    }

    public void ResetPackage() {

        // Gives an index from 0 to Count-1, and positions must not be empty.
        int posIndex = Random.Range(0, positions.Count);
        Transform pos = positions[posIndex];
        transform.position = pos.position;
        lifeTimer = 0f;
    }
}
