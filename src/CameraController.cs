/*
 * Drives an orthographic camera from the keyboard axes, mouse wheel zoom and right-button drag.
 * Position is clamped to the minX..maxX, minY..maxY box and size to minSize..maxSize. Each frame
 * it also moves and resizes a minimap outline rectangle to mirror the view. All motion uses
 * unscaled delta time, so the camera keeps working while the time scale is zero.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CameraController : MonoBehaviour
{
    public Transform cameraCenter;
    public float moveSpeed = 10.0f;
    public float dragSpeed = 2.5f;
    public float zoomSpeed = 1500f;
    public float minSize = 5f;
    public float maxSize = 12f;
    public float DefaultSize = 5f;

    public float minX = -7f;
    public float maxX = 35f;
    public float minY = -5f;
    public float maxY = 5f;

    public GameObject miniMapCameraOutLine;

    private float defaultOutlineWidth = 219f;
    private float defaultOutlineHeight = 98f;
    /// <summary>
    /// These are two calibration pairs: each scene position corresponds to the minimap anchored
    /// position that follows it. ConvertSceneToMiniMapPosition fits a straight line per axis
    /// through them.
    /// </summary>
    private Vector2 cameraPos1 = new Vector2(-1.484f, 2.54f);
    private Vector2 miniMapPos1 = new Vector2(-105.9f, -6.7f);
    private Vector2 cameraPos2 = new Vector2(8.654f, 0.683f);
    private Vector2 miniMapPos2 = new Vector2(-56.2f, -15.2f);

    private Camera mainCamera;
    private Vector3 previousMousePosition;

    private void Start()
    {
        mainCamera = GetComponent<Camera>();
    }

    private void Update()
    {
        float moveX = Input.GetAxisRaw("Horizontal");
        float moveY = Input.GetAxisRaw("Vertical");
        float scroll = Input.GetAxisRaw("Mouse ScrollWheel");

        // Normalizing keeps diagonal input from moving faster than input on a single axis.
        Vector3 move = new Vector3(moveX, moveY, 0).normalized;
        Vector3 newPosition = transform.position + move * moveSpeed * Time.unscaledDeltaTime;

        float clampedX = Mathf.Clamp(newPosition.x, minX, maxX);
        float clampedY = Mathf.Clamp(newPosition.y, minY, maxY);
        newPosition = new Vector3(clampedX, clampedY, newPosition.z);
        transform.position = newPosition;

        // A positive wheel value shrinks the size, which zooms in. With scroll 0.1, zoomSpeed 1500
        // and a 0.016 s frame, the size drops by 2.4 before clamping.
        float newSize = mainCamera.orthographicSize - scroll * zoomSpeed * Time.unscaledDeltaTime;
        newSize = Mathf.Clamp(newSize, minSize, maxSize);
        mainCamera.orthographicSize = newSize;

        if (Input.GetKeyDown(KeyCode.Q))
        {
            // Copies the full position, z included, and is not clamped to the bounds.
            this.transform.position = cameraCenter.position;
            mainCamera.orthographicSize = DefaultSize;
        }

        UpdateMiniMapOutline();
        HandleRightClickDrag();
    }

    private void UpdateMiniMapOutline()
    {
        RectTransform outlineRect = miniMapCameraOutLine.GetComponent<RectTransform>();
        RectTransform miniMapRect = miniMapCameraOutLine.transform.parent.GetComponent<RectTransform>();

        Vector2 newMiniMapPosition = ConvertSceneToMiniMapPosition(transform.position);
        outlineRect.anchoredPosition = newMiniMapPosition;

        // At maxSize the outline is drawn at its default 219x98, and it shrinks in proportion
        // below that. Size 6 with maxSize 12 gives 109.5x49.
        float scale = mainCamera.orthographicSize / maxSize;
        float newWidth = defaultOutlineWidth * scale;
        float newHeight = defaultOutlineHeight * scale;
        outlineRect.sizeDelta = new Vector2(newWidth, newHeight);
    }

    private Vector2 ConvertSceneToMiniMapPosition(Vector3 scenePosition)
    {
        // Slope and offset for x: a ≈ 49.7 / 10.138 ≈ 4.90 and b ≈ -98.6. So scene x -1.484 maps
        // to -105.9 and scene x 0 maps to about -98.6. The y pair gives c ≈ 4.58 and d ≈ -18.3.
        float a = (miniMapPos2.x - miniMapPos1.x) / (cameraPos2.x - cameraPos1.x);
        float b = miniMapPos1.x - a * cameraPos1.x;

        float c = (miniMapPos2.y - miniMapPos1.y) / (cameraPos2.y - cameraPos1.y);
        float d = miniMapPos1.y - c * cameraPos1.y;

        float miniMapX = a * scenePosition.x + b;
        float miniMapY = c * scenePosition.y + d;

        return new Vector2(miniMapX, miniMapY);
    }

    private void HandleRightClickDrag()
    {
        if (Input.GetMouseButton(1))
        {
            // 检查鼠标是否悬停在UI上
            if (EventSystem.current.IsPointerOverGameObject())
            {
                // Kept current over the interface, so a drag that leaves it starts from here.
                previousMousePosition = Input.mousePosition;
                return;
            }

            if (Input.GetMouseButtonDown(1))
            {
                previousMousePosition = Input.mousePosition;
            }
            else
            {
                // The camera moves opposite to the mouse, so the scene appears to follow the
                // cursor. The pixel delta times dragSpeed and unscaled delta time gives the move
                // in world units.
                Vector3 dragVector = Input.mousePosition - previousMousePosition;
                Vector3 move = new Vector3(-dragVector.x, -dragVector.y, 0) * dragSpeed * Time.unscaledDeltaTime;
                Vector3 newPosition = transform.position + move;

                float clampedX = Mathf.Clamp(newPosition.x, minX, maxX);
                float clampedY = Mathf.Clamp(newPosition.y, minY, maxY);
                transform.position = new Vector3(clampedX, clampedY, newPosition.z);

                previousMousePosition = Input.mousePosition;
            }
        }
    }
}
