using UnityEngine;
using UnityEngine.UI;

public class UpgradeSlot : MonoBehaviour
{
	public GameObject upgradeButton;
	[SerializeField] private Text nameText;
	[SerializeField] private Text priceText;
	[SerializeField] private Text levelText;

	public void SetSlot(int lvl, int price, string name)
	{
		nameText.text = name;
		priceText.text = price.ToString();
		levelText.text = lvl.ToString();
	}
}
