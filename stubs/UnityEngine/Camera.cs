// Stand-in for UnityEngine.Camera and RectTransformUtility (Unity engine): an orthographic camera
// that maps screen points (Screen.width x Screen.height) to world points and back. Nothing is drawn.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);

        static readonly System.Collections.Generic.List<Camera> active = new System.Collections.Generic.List<Camera>();

        // The first enabled, active camera (the scene builder makes the main one first).
        public static Camera main => active.Count > 0 ? active[0] : null;

        void OnEnable() => active.Add(this);

        void OnDisable() => active.Remove(this);

        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            float unitsPerPixel = 2f * orthographicSize / Screen.height;
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (screen.x - Screen.width / 2f) * unitsPerPixel,
                centre.y + (screen.y - Screen.height / 2f) * unitsPerPixel, centre.z + screen.z);
        }

        internal Vector3 WorldToScreenPoint(Vector3 world)
        {
            float pixelsPerUnit = Screen.height / (2f * orthographicSize);
            Vector3 centre = transform.position;
            return new Vector3(Screen.width / 2f + (world.x - centre.x) * pixelsPerUnit,
                Screen.height / 2f + (world.y - centre.y) * pixelsPerUnit, world.z - centre.z);
        }

        public Ray ScreenPointToRay(Vector3 screen)
        {
            Vector3 p = ScreenToWorldPoint(screen);
            return new Ray(new Vector3(p.x, p.y, transform.position.z), Vector3.forward);
        }
    }

    public static class RectTransformUtility
    {
        // UI space is screen pixels here: a screen point's local point is its offset from the rect's position.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 origin = rect.position;
            localPoint = new Vector2(screenPoint.x - origin.x, screenPoint.y - origin.y);
            return true;
        }

        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            Vector3 p = cam != null ? cam.WorldToScreenPoint(worldPoint) : worldPoint;
            return new Vector2(p.x, p.y);
        }
    }
}
