using UnityEngine;

/// <summary>
/// An enemy fighter, ship or ground unit. At 0 hp it dies once: it explodes, pays its reward and
/// reports to the mission.
/// </summary>
public class Bot : MonoBehaviour, IHealth
{
	[SerializeField] private int hp = 100;
	[SerializeField] private int reward = 10;
	private bool isDead;

	public void Damage(int amount)
	{
		hp -= amount;
		if (hp > 0 || isDead)
			return;
		isDead = true;
		Instantiate(GamePrefabs.instance.bigExplode, transform.position, Quaternion.identity);
		AudioManager.PlaySound("explode", 1);
		JetFighter.GameManager.instance.AddMoney(reward);
		GameMissionController.instance.CheckBotInTargetList(this);
		Destroy(gameObject);
	}
}
