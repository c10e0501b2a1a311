// Stand-in for UnityEngine.Rect (Unity engine): a 2D rectangle given by position and size, such as a camera's viewport.
namespace UnityEngine
{
    public struct Rect
    {
        internal float x;
        internal float y;
        internal float width;
        internal float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }
}
