// Stand-in for UnityEngine.Ray (Unity engine): a half-line from an origin along a direction, as a camera casts through the mouse.
namespace UnityEngine
{
    public struct Ray
    {
        internal Vector3 origin;
        internal Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }
}
