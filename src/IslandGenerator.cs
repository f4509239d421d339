/*
 * Places randomly chosen islands on a consecutive run of waypoints at Awake, then hands out spawn
 * positions from them one island after another.
 */
using System.Collections.Generic;
using UnityEngine;

public class IslandGenerator : MonoBehaviour
{
    public List<WaypointContainer> islandSpawnPoints = new List<WaypointContainer>();
    private Transform[] islandWaypoints;
    [SerializeField] private int minIslandsCount;
    [SerializeField] private int maxIslandsCount;
    [SerializeField] private Transform islandWaypointsRoot;
    [SerializeField] private GameObject[] islands;
    public int islandCounter;
    public int waypointsCounter;

    void Awake()
    {
        // GetComponentsInChildren includes the root's own transform, so the root can be a
        // placement point.
        islandWaypoints = islandWaypointsRoot.GetComponentsInChildren<Transform>();
        GenerateIslands();
        islandCounter = UnityEngine.Random.Range(0, islandSpawnPoints.Count);
    }

    void GenerateIslands()
    {
        // The integer Random.Range excludes its upper bound, so the run of maxIslandsCount
        // waypoints always fits inside the array.
        int startPoint = UnityEngine.Random.Range(0, islandWaypoints.Length - maxIslandsCount);
        for (int i = startPoint; i < maxIslandsCount + startPoint; i++)
        {
            int islandId = UnityEngine.Random.Range(0, islands.Length);
            islandSpawnPoints.Add(Instantiate(islands[islandId], islandWaypoints[i].position, Quaternion.identity, transform).GetComponent<WaypointContainer>());
        }
    } 

    /// <summary>
    /// waypointsCounter only counts calls; the point itself comes from the island's
    /// GetContinousPoint. An island with 3 spawn points yields 2 positions: counter goes 0→1, 1→2,
    /// then at 2 the next island is taken and the recursive call returns with counter 1. After the
    /// last island it wraps to island 0.
    /// </summary>
    public Vector3 GetSpawnPosition()
    {
        if (waypointsCounter + 1 < islandSpawnPoints[islandCounter].GetSpawnPointsCount())
        {
            waypointsCounter++;
            return islandSpawnPoints[islandCounter].GetContinousPoint(false);
        }
        else
        {
            if (islandCounter + 1 < islandSpawnPoints.Count)
            {
                islandCounter++;
                waypointsCounter = 0;
                return GetSpawnPosition();
            }
            else
            {
                islandCounter = 0;
                waypointsCounter =0;
                return GetSpawnPosition();
            }
        }
    }
}
