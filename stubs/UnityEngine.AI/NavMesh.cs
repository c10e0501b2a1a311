// Stand-in for UnityEngine.AI.NavMesh, NavMeshHit and NavMeshData (Unity engine, AI module): no
// navmesh is baked, so every point counts as on the mesh and sampling a point gives the point itself.
namespace UnityEngine.AI
{
    public static class NavMesh
    {
        public const int AllAreas = -1;

        /// <summary>Always finds the point itself.</summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition };
            return true;
        }
    }

    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
    }

    /// <summary>A baked navmesh asset; the stand-in bakes nothing, so it holds nothing.</summary>
    public sealed class NavMeshData : Object { }
}
