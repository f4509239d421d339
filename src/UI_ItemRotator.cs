/*
 * Spins the object about its Y axis at speed degrees per second. It uses unscaled time, so it
 * keeps turning while the game is paused.
 */
using UnityEngine;

public class UI_ItemRotator : MonoBehaviour
{
	[SerializeField] private float speed;
	void Update()
	{
		transform.Rotate(0, Time.unscaledDeltaTime * speed, 0);
	}
}
