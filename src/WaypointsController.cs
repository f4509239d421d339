using UnityEngine;

public class WaypointsController : MonoBehaviour
{
	public static WaypointsController instance;
	public WaypointContainer flyingWaypoints;
	public WaypointContainer shipWaypoints;

	void Awake()
	{
		instance = this;
	}
}
