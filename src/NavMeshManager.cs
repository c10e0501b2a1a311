/*
 * Refreshes a NavMeshPlus surface a tenth of a second after Start, or after each UpdateNavmesh
 * call. It also answers walkability queries against Unity's NavMesh. IsPositionWalkable samples
 * within 0.1 units, and FindNearestWalkablePoint searches up to maxDistance, falling back to the
 * input position.
 */
using System.Collections;
using System.Collections.Generic;
using NavMeshPlus.Components;
using NavMeshPlus.Extensions;
using UnityEngine;
using UnityEngine.AI;

public class NavMeshManager : MonoBehaviour
{
    public static NavMeshManager instance;
    private void Awake()
    {
        instance = this;
    }
    void Start()
    {
        UpdateNavmesh();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void UpdateNavmesh()
    {
        // Each call starts its own coroutine, so several calls in one frame each schedule a
        // separate update.
        StartCoroutine(DelayedUpdateNavmesh());
    }

    public NavMeshSurface surface2D = null;

    private IEnumerator DelayedUpdateNavmesh()
    {
        yield return new WaitForSeconds(0.1f);
        surface2D.UpdateNavMesh(surface2D.navMeshData);
    }


    /// <summary>
    /// 判断某个位置是否可行区域
    /// </summary>
    /// <param name="position">目标位置</param>
    /// <returns>可达返回true，不可达返回false</returns>
    public bool IsPositionWalkable(Vector3 position)
    {
        NavMeshHit hit;
        // The 0.1 radius means a point only slightly off the mesh counts as not walkable.
        return NavMesh.SamplePosition(position, out hit, 0.1f, NavMesh.AllAreas);
    }

    public Vector3 FindNearestWalkablePoint(Vector3 targetPosition, float maxDistance = 100f)
    {
        NavMeshHit hit;

        // 使用 SamplePosition 查找最近的可行区域
        if (NavMesh.SamplePosition(targetPosition, out hit, maxDistance, NavMesh.AllAreas))
        {
            return hit.position;
        }

        // 如果没有找到可行区域，返回原始坐标
        Debug.LogWarning("No walkable point found within range!");
        // On a miss the input position comes back unchanged, so callers see the same value as an
        // exact hit except for the warning.
        return targetPosition;
    }

}
