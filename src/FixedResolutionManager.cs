/*
 * Letterboxes or pillarboxes the camera so the rendered area keeps the target aspect ratio,
 * centred in the window. The viewport is computed in Start and recomputed on later enables and
 * after SetResolution.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class FixedResolutionManager : MonoBehaviour
{
    public float targetWidth = 1920f;  // 期望宽度
    public float targetHeight = 1080f; // 期望高度
    private Camera mainCamera;

    void Start()
    {
        mainCamera = GetComponent<Camera>();
        if (mainCamera == null)
        {
            Debug.LogError("Camera component not found on this GameObject.");
            return;
        }
        AdjustCameraViewport();
    }
    
    private void OnEnable()
    {
        // On the first enable this runs before Start, so mainCamera is still null and Start does
        // the first adjustment instead.
        if (mainCamera != null)
        {
            AdjustCameraViewport();
        }
    }
    

    // 调整视口
    public void AdjustCameraViewport()
    {
        if (mainCamera == null){
            Debug.LogError("Camera is not initialized.");
            return;
        }
        // Calculate the target and current screen aspect ratios
        float targetAspect = targetWidth / targetHeight;
        float windowAspect = (float)Screen.width / (float)Screen.height;

        // Example: a 2560x1080 window (aspect about 2.37) with a 1920x1080 target gives width 0.75
        // starting at x 0.125.
        if (windowAspect > targetAspect)
        {
            // Vertical black bars
            float viewportWidth = targetAspect / windowAspect;
            mainCamera.rect = new Rect((1f - viewportWidth) / 2f, 0f, viewportWidth, 1f);
        }
        else
        {
            // Horizontal black bars
            float viewportHeight = windowAspect / targetAspect;
            // Example: a 1920x1200 window (aspect 1.6) gives height 0.9 starting at y 0.05.
            mainCamera.rect = new Rect(0f, (1f - viewportHeight) / 2f, 1f, viewportHeight);
        }
    }

    // 可以添加一个方法来运行时调整设置，方便测试
    public void SetResolution(int width, int height)
    {
        // Keeps the current fullscreen mode; the viewport is then recomputed from Screen.width and
        // Screen.height as read at this moment.
        Screen.SetResolution(width, height, Screen.fullScreenMode);
        AdjustCameraViewport();
    }
}
