using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Flares: each one diverts the nearest enemy rocket still homing on the plane.
/// </summary>
public class AntiRocketMissile : MonoBehaviour
{
	public int flaresCount;
	private List<RocketScript> rockets = new List<RocketScript>();

	public void AddRocketToList(RocketScript rocket)
	{
		rockets.Add(rocket);
	}

	public void DeleteFromList(RocketScript rocket)
	{
		rockets.Remove(rocket);
	}

	public void LaunchFlares()
	{
		if (flaresCount <= 0)
			return;
		flaresCount--;

		if (rockets.Count == 0)
			return;
		rockets.Sort(new RocketComparer(transform.position));
		rockets[0].AntiRocketImpact();
		rockets.RemoveAt(0);
	}
}
