/*
 * Defines a turret that spawns a rocket facing its forward direction and launches it at the hit
 * transform against the Player tag. It then registers the rocket with the player's anti-rocket
 * system and restarts the shot timer.
 */
using UnityEngine;

public class RocketTurret : Turret {

	public GameObject rocketPrefab;

	public override void Shoot(Transform hit, Vector3 hitPoint)
	{
		var rocket = Instantiate(rocketPrefab, transform.position, Quaternion.LookRotation(transform.forward)).GetComponent<RocketScript>();

		rocket.Launch(hit, damage, "Player", 100);
		Player.instance.antiRocketSystem.AddRocketToList(rocket);
		shootTimer = shootSpeed;
	}
}
