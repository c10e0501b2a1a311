// Stand-in for UnityEngine.Resolution (Unity engine): a screen size in pixels.
namespace UnityEngine
{
    public struct Resolution
    {
        public int width { get; internal set; }
        public int height { get; internal set; }

        public override string ToString() => width + " x " + height;
    }
}
