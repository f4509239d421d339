using UnityEngine;

/// <summary>
/// Fires at the plane whenever its cooldown is over and the plane is in sight within range.
/// </summary>
public abstract class Turret : MonoBehaviour
{
	[SerializeField] protected int damage = 10;
	[SerializeField] protected float shootSpeed = 3;
	[SerializeField] protected float range = 250;
	protected float shootTimer;

	void Update()
	{
		shootTimer -= Time.deltaTime;
		if (shootTimer > 0)
			return;

		RaycastHit hit;
		if (Physics.Raycast(transform.position, Player.instance.transform.position - transform.position, out hit, range)
			&& hit.collider.CompareTag("Player"))
		{
			Shoot(hit.transform, hit.point);
		}
	}

	public abstract void Shoot(Transform hit, Vector3 hitPoint);
}
