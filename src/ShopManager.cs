/*
 * Runs the shop, which has a gallery of items to buy and select and upgrade bars bought one level
 * at a time. Item ownership, upgrade levels and the selected item are kept in PlayerPrefs.
 * Purchases call GameManager's CheckMoney, then SpentMoney, then record the change. RefreshGallery
 * redraws the viewed item's name and price, the camera position, the buy button and every upgrade
 * slot, and runs after each change.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour {

	[SerializeField] public UpgradeBars[] upgradeBars;
	[SerializeField] public Item[] items;
	[SerializeField] private int currentViewedItem;
	[SerializeField] private int currentSelectedItem;
	[SerializeField] private ItemCameraController itemCameraController;
	[SerializeField] private Text itemName;
	[SerializeField] private Text itemPrice;
	[SerializeField] private GameObject buyButton;
	[SerializeField] private int maximumUpgradeLvl = 10;
	[SerializeField] private int maxItems = 6;

	[System.Serializable]
	public struct UpgradeBars
	{
		public string name; 
		public int curLvl; 
		public int minLvl;
		public UpgradeSlot slot;
		public int[] upgradePrices;

		public int GetPrice()
		{
			// The displayed price grows by 25 per level from 100, so level 2 shows 150.
			return 100 + curLvl * 25;
		}
	}

	[System.Serializable]
	public struct Item
	{
		public Texture Texture;
		public string name;
		public int price;
		public bool isBought;
	}

	void Start()
	{
		LoadPrefs();
		RefreshGallery();
	}

	void LoadPrefs()
	{
		for (int i = 0; i < items.Length; i++)
		{
			if (i != 0)
			{
				// Only item 0 is owned when nothing has been saved.
				items[i].isBought = PlayerPrefs.GetInt("ItemBuyed" + i, 0) > 0;
			}
			else
			{
				items[i].isBought = PlayerPrefs.GetInt("ItemBuyed" + i, 1) > 0; 
			}
			

			for (int j = 0; j < upgradeBars.Length; j++)
			{
				upgradeBars[j].curLvl = PlayerPrefs.GetInt("Upgrade" + j, 0);
			}
		}
		currentSelectedItem = PlayerPrefs.GetInt("selectedItem", 0);
		RefreshGallery();
	}
		
	//Upgrading Level for certain upgrade
	public void UpgradeLevelUp(int id)
	{
		var lvl = upgradeBars[id].curLvl;

		// Levels stop at maximumUpgradeLvl. The current level indexes upgradePrices, so it needs
		// an entry for each level below that cap.
		if (lvl >= maximumUpgradeLvl)
			return;

		var price = upgradeBars[id].upgradePrices[lvl];

		if (JetFighter.GameManager.instance.CheckMoney(price))
		{
			JetFighter.GameManager.instance.SpentMoney(price);
			upgradeBars[id].curLvl++;
			PlayerPrefs.SetInt("Upgrade" + id, upgradeBars[id].curLvl);
			RefreshGallery();
			LANRIDORFlurry.Instance.pSetEventStr("Upgrade" + upgradeBars[id].name);
            GBNHZshow.Instance.Show("upgrade");
        }
    }

	public void BuyItem()
	{
		if (JetFighter.GameManager.instance.CheckMoney(items[currentViewedItem].price))
		{
			JetFighter.GameManager.instance.SpentMoney(items[currentViewedItem].price);
			PlayerPrefs.SetInt("ItemBuyed" + currentViewedItem, 1);
			items[currentViewedItem].isBought = true;
			// A bought item becomes the selected item right away.
			SelectItem();
			RefreshGallery();
			LANRIDORFlurry.Instance.pSetEventStr("Buy Item" + items[currentViewedItem].name);
            GBNHZshow.Instance.Show("buyitem");
        }
	}

	public void SelectItem()
	{
		currentSelectedItem = currentViewedItem;
		PlayerPrefs.SetInt("selectedItem", currentSelectedItem);
		RefreshGallery();
	}

	public void NextItem()
	{
		currentViewedItem++;
		// Wraps by maxItems rather than items.Length; with 6, stepping forward from 5 returns to
		// 0.
		if (currentViewedItem > maxItems - 1)
		{
			currentViewedItem = 0;
		}
		// Browsing onto an owned item selects it, while unowned items are only shown.
		if (items[currentViewedItem].isBought)
		{
			SelectItem();
		}
		RefreshGallery();
	}

	public void PreviousItem()
	{
		currentViewedItem--;
		if (currentViewedItem < 0)
		{
			currentViewedItem = maxItems - 1;
		}
		if (items[currentViewedItem].isBought)
		{
			SelectItem();
		}
		RefreshGallery();
	}

	public void RefreshGallery()
	{
		itemName.text = items[currentViewedItem].name;
		itemPrice.text = items[currentViewedItem].price.ToString();
		itemCameraController.LookAtItem(currentViewedItem);
		ActivateCorrectButton();

		for (int i = 0; i < upgradeBars.Length; i++)
		{
			var upgrade = upgradeBars[i];
			upgrade.slot.SetSlot(upgrade.curLvl, upgrade.GetPrice(), upgrade.name);
			// Bars at the maximum level hide their upgrade button.
			if (upgrade.curLvl >= maximumUpgradeLvl)
			{
				upgrade.slot.upgradeButton.SetActive(false);
			}
			else
			{
				upgrade.slot.upgradeButton.SetActive(true);
			}
		}

	}

	private void ActivateCorrectButton()
	{
		// The buy button shows only for items not yet owned.
		if (items[currentViewedItem].isBought)
		{
			buyButton.SetActive(false);
		}
		else
		{
			buyButton.SetActive(true);
		}
	}
}
