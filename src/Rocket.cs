/*
 * RocketScript flies a rocket forward at a set speed and turns toward an optional target until it
 * passes it. When it touches an object with the enemy tag, it damages that object's IHealth and
 * explodes. Explode tells the player's anti-rocket system to drop the rocket before it spawns the
 * explosion and destroys itself. RocketComparer orders rockets or transforms by squared distance
 * to a fixed point, nearest first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RocketComparer : IComparer<RocketScript>
{
	/// <summary>
	/// Holds the fixed point that distances are measured from, set once in the constructor.
	/// </summary>
	private Vector3 position;

	public RocketComparer(Vector3 pos)
	{
		position = pos;
	}

	public int Compare(Transform x, Transform y)
	{
		// Squared distances keep the same order as real distances without taking a square root.
		float distance = Vector3.SqrMagnitude(x.position - position);
		float otherDistance = Vector3.SqrMagnitude(y.position - position);

		// Distances closer than Mathf.Epsilon count as equal, so the comparison returns 0.
		if (Mathf.Abs(distance - otherDistance) < Mathf.Epsilon)
		{
			return 0;
		}
		if (distance > otherDistance)
		{
			return 1;
		}
		return -1;
	}

	/// <summary>
	/// Uses the same ordering as the Transform overload, read from each rocket's transform; this
	/// overload is the one IComparer&lt;RocketScript&gt; requires.
	/// </summary>
	public int Compare(RocketScript x, RocketScript y)
	{
		float distance = Vector3.SqrMagnitude(x.transform.position - position);
		float otherDistance = Vector3.SqrMagnitude(y.transform.position - position);

		if (Mathf.Abs(distance - otherDistance) < Mathf.Epsilon)
		{
			return 0;
		}
		if (distance > otherDistance)
		{
			return 1;
		}
		return -1;
	}
}

public class RocketScript : MonoBehaviour
{
	[SerializeField] private GameObject explodePrefab;

	private bool isShooted;
	[SerializeField] private Transform target;
	[SerializeField] private Rigidbody rb;
	[SerializeField] private float speed = 150f;
	[SerializeField] private float turnSpeed = 1f;
	private bool isLookingAt;

	private int dmg;
	private string enemyTag;

	public void Launch(Transform newTarget, int Damage, string newEnemyTag, float newSpeed = 0, float newTurnspeed = 0)
	{
		// A speed or turn speed of 0.1 or less keeps the serialized value, so the zero defaults
		// mean unchanged. RocketTurret passes 100 for speed and leaves turn speed at its default.
		if (newSpeed > 0.1f)
		{
			speed = newSpeed;
		}

		if (newTurnspeed > 0.1f)
		{
			turnSpeed = newTurnspeed;
		}

		enemyTag = newEnemyTag;
		dmg = Damage;

		// Without a target the rocket flies straight along its spawn direction.
		if (newTarget != null)
		{
			target = newTarget;
			isLookingAt = true;
		}
		isShooted = true;
	}

	void Update()
	{
		// Until Launch runs, the rocket sets no velocity.
		if (!isShooted)
		{
			return;
		}

		if (target != null)
		{
			if (isLookingAt)
			{
				Vector3 direction = target.position - transform.position;

				Quaternion rotation = Quaternion.LookRotation(direction);

				transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * turnSpeed);
			}

			//Проверка не проскочила ли ракета точку назначения
			if (Vector3.Dot(transform.forward, target.position - transform.position) < 0)
			{
				// A negative dot product means the target is behind the rocket. Homing then stops
				// for good, and the rocket flies straight on.
				isLookingAt = false;
			}
		}


		rb.velocity = transform.forward * speed;
	}

	public void AntiRocketImpact()
	{
		// Stops homing and explodes one second later.
		isLookingAt = false;
		StartCoroutine(DelayedExplode(1));
	}

	IEnumerator DelayedExplode(float timer)
	{
		yield return new WaitForSeconds(timer);
		Explode();
	}

	public void Explode()
	{
		// Removes the rocket from the anti-rocket list before the object is destroyed.
		Player.instance.antiRocketSystem.DeleteFromList(this);
		Instantiate(explodePrefab, transform.position, Quaternion.identity);
		Destroy(gameObject);
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag(enemyTag))
		{
			AudioManager.PlaySound("rocketExplode", 1f);
			// Expects the tagged collider to carry an IHealth component.
			other.GetComponent<IHealth>().Damage(dmg);
			Explode();
		}
	}
}
