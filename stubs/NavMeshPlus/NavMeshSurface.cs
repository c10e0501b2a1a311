// Stand-in for NavMeshPlus.Components.NavMeshSurface (NavMeshPlus package, h8man): the surface that
// bakes a 2D navmesh; no navmesh baker is rebuilt, so UpdateNavMesh builds nothing and is done at once.
using UnityEngine;
using UnityEngine.AI;

namespace NavMeshPlus.Components
{
    public class NavMeshSurface : MonoBehaviour
    {
        public NavMeshData navMeshData;

        /// <summary>Builds nothing; returns a finished operation.</summary>
        public AsyncOperation UpdateNavMesh(NavMeshData data) => AsyncOperation.Done();
    }
}

// The scripts only import this namespace; a namespace with no type does not reach another assembly,
// so it holds one internal marker type.
namespace NavMeshPlus.Extensions { internal static class NamespaceMarker { } }
