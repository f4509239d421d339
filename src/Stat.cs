using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A bar of the HUD (fuel, hp, armor): starts full and shows value / maxValue as its Image's fill.
/// </summary>
public class Stat : MonoBehaviour
{
	public float maxValue;
	private float value;

	void Start()
	{
		ChangeValue(maxValue);
	}

	public void ChangeValue(float delta)
	{
		value = Mathf.Clamp(value + delta, 0, maxValue);
		GetComponent<Image>().fillAmount = value / maxValue;
	}

	public void ChangeValueInDeltaTime(float perSecond)
	{
		ChangeValue(perSecond * Time.deltaTime);
	}

	public bool CheckValue(float amount)
	{
		return value >= amount;
	}
}
