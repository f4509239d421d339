/*
 * Tracks the player's armor and hit points, takes damage out of armor first, and mirrors each
 * change onto the Player's armor and hp stats. Reaching zero hp calls Die, which spawns an
 * explosion, plays a sound and has GameManager lose the game 0.3 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerHealth : MonoBehaviour, IHealth
{
	[SerializeField] private Player player;

	public int hpNow;
	public int hpMax;
	public int armorMax;
	public int armorNow;
	bool isDead;

	void Start()
	{
		armorNow = armorMax;
		hpNow = hpMax;
	}

	public void Damage(int amount)
	{
		int tmpDmg = amount;
		if(armorNow > 0)
		{
			armorNow -= tmpDmg;
			player.armor.ChangeValue(-tmpDmg);
			if (armorNow < 0)
			{
				// Only the overflow past the armor reaches hp: 30 damage on 20 armor leaves armor
				// at -10 and takes 10 hp.
				tmpDmg = -armorNow;
				hpNow -= tmpDmg;
				player.hp.ChangeValue(-tmpDmg);
			}
		}
		else
		{
			hpNow -= tmpDmg;
			player.hp.ChangeValue(-tmpDmg);
		}


		if (hpNow <= 0)
			Die();

	}

	public void Die()
	{
		// Only the first death explodes and loses the game.
		if (isDead)
			return;
		isDead = true;
		Instantiate(GamePrefabs.instance.bigExplode, transform.position, Quaternion.identity);
		AudioManager.PlaySound("explode", 1);
		StartCoroutine(DelayedLose());
	}

	IEnumerator DelayedLose()
	{
		yield return new WaitForSeconds(0.3f);
		JetFighter.GameManager.instance.LoseGame();
	}
}
