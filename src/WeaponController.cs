using UnityEngine;

/// <summary>
/// The plane's minigun, fired while its button is held, and its homing rockets.
/// </summary>
public class WeaponController : MonoBehaviour
{
	public int minigunDamage;
	public int rocketDamage;
	public int rocketsCount;
	[SerializeField] private GameObject rocketPrefab;
	[SerializeField] private float fireInterval = 0.1f;
	[SerializeField] private float range = 500;
	private bool isShooting;
	private float fireTimer;

	public void StartShooting()
	{
		isShooting = true;
	}

	public void StopShooting()
	{
		isShooting = false;
	}

	void Update()
	{
		fireTimer -= Time.deltaTime;
		if (!isShooting || fireTimer > 0)
			return;
		fireTimer = fireInterval;

		RaycastHit hit;
		if (Physics.Raycast(transform.position, transform.forward, out hit, range) && hit.collider.CompareTag("Enemy"))
		{
			hit.collider.GetComponent<IHealth>().Damage(minigunDamage);
		}
	}

	/// <summary>
	/// The rocket homes on the nearest bot, or flies straight when there is none.
	/// </summary>
	public void LaunchRocket()
	{
		if (rocketsCount <= 0)
			return;
		rocketsCount--;

		var comparer = new RocketComparer(transform.position);
		Transform target = null;
		foreach (var bot in FindObjectsOfType<Bot>())
		{
			if (target == null || comparer.Compare(bot.transform, target) < 0)
				target = bot.transform;
		}

		var rocket = Instantiate(rocketPrefab, transform.position, transform.rotation).GetComponent<RocketScript>();
		rocket.Launch(target, rocketDamage, "Enemy");
	}
}
