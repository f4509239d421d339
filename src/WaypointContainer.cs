using UnityEngine;

/// <summary>
/// A set of child points. Its own transform comes first in the points and is never handed out.
/// </summary>
public class WaypointContainer : MonoBehaviour
{
	private Transform[] points;
	private int current;

	void Awake()
	{
		points = GetComponentsInChildren<Transform>();
	}

	public int GetSpawnPointsCount()
	{
		return points.Length;
	}

	/// <summary>
	/// A random child point, or the next one in order, after the last back to the first.
	/// </summary>
	public Vector3 GetContinousPoint(bool random)
	{
		if (random)
			current = Random.Range(1, points.Length);
		else
			current = current % (points.Length - 1) + 1;
		return points[current].position;
	}
}
