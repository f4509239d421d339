/*
 * Gives static access to the player's movement, weapon, health and anti-rocket parts and its fuel,
 * hp and armor stats, and passes return-to-level calls on to movement. Any collision kills the
 * player through PlayerHealth.Die.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
	public static Player instance;
	public PlayerMovement playerMovement;
	public WeaponController weaponController;
	public PlayerHealth health;
	public AntiRocketMissile antiRocketSystem;
	public Stat fuel;
	public Stat hp;
	public Stat armor;

	void Awake()
	{
		instance = this;
	}

	public void ReturnPlayerToLevel()
	{
		playerMovement.ReturnPlayerToLevel();
	}

	public void PlayerHasReturnedToLevel()
	{
		playerMovement.PlayerHasReturnedToLevel();
	}

	void OnCollisionEnter(Collision other)
	{
		health.Die();
	}
}
