/*
 * Fills the mission buttons from PlayerPrefs and saves the chosen mission before opening the
 * difficulty panel.
 */
using JetFighter;
using UnityEngine;

public class MissionController : MonoBehaviour
{
	[SerializeField] private MissionButton[] missions;
	[SerializeField] private MenuController menuController;

	void Awake()
	{
		LoadPrefs();
	}

	public void LoadPrefs()
	{
		for (int i = 0; i < missions.Length; i++)
		{
			int isOpen;
			if (i > 0)
			{
				isOpen = PlayerPrefs.GetInt("mission" + i, 0);
			}
			else
			{ //Первая миссия всегда открыта
				isOpen = PlayerPrefs.GetInt("mission" + i, 1);
			}

			// Reads the per-mission win count, 0 to 2, that GameManager.WinGame writes, and passes
			// it to the button's stars.
			int difficult = PlayerPrefs.GetInt(i + "difficult", 0);

			missions[i].InitializeButton(isOpen > 0, difficult);
		}
	}

	public void SelectMission(int id)
	{
		LANRIDORFlurry.Instance.pSetEventStr(string.Format("Start Level {0}", id));
		// GameManager.Awake reads this key as curMission in the next scene.
		PlayerPrefs.SetInt("selectedMission", id);
		menuController.OpenDifficultPanel();
	}
}
