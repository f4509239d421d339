/*
 * Holds a scene's money balance, selected mission and difficulty, and current game state, with a
 * static instance that other scripts reach. Awake loads money and the mission choice from
 * PlayerPrefs. AddMoney and SpentMoney save the balance at once and redraw every money text.
 * Pause, win, lose, shop, tutorial and levels all go through SetGameState, which shows only the
 * panel objects tagged with the new state. Pause, win, lose and the tutorial also set
 * Time.timeScale to 0, and the scene-loading methods set it back to 1 before loading.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace JetFighter
{
	public class GameManager : MonoBehaviour
	{
		public GameState state;
		public Panel[] panels; // All avaliable panels for gameState switching
		[SerializeField] private int adsVerisonStartMoney; // Стартовая сумма денег
		[SerializeField] private int money;
		public static GameManager instance; // GameManager instance
		[SerializeField] private int amazonVersionStartMoney = 10000;
		public int curMission; // Номер выбранной миссии
		public bool isMissionMode; // Запущена миссия или просто открыто меню
		public int curDifficult; // Сложность выбранной миссии
		public static float goldPerLevel = 10; //Сколько голды дается за уровень без множителей
		public static float goldMultiplierPerLevel = 1.1f; //Множитель на получение денег за каждый уровень

		[SerializeField] private Text[] moneyTexts; // Лист текстов в которых должны обновляться деньги
		[SerializeField] float missionRewardMultiplier = 1;

		/// <summary>
		/// Groups the objects SetGameState turns on for one state. An object listed under several
		/// panels ends up as the last panel in the array sets it.
		/// </summary>
		[System.Serializable]
		public class Panel
		{
			public GameState state;
			public GameObject[] gameObjects; // Все объекты, которые должны активироваться при переходе в gameState

			public Vector2 initialSize; // HELPER
		}

		public enum GameState
		{
			Game,
			Pause,
			Shop,
			Win,
			Lose,
			Map,
			Tutorial,
			Levels
		}

		bool isWin;

		void Awake ()
		{
			instance = this; // Assigning instance
			money = PlayerPrefs.GetInt ("money", adsVerisonStartMoney);
			RefreshMoneyTexts ();
			curMission = PlayerPrefs.GetInt ("selectedMission", 0);
			curDifficult = PlayerPrefs.GetInt ("selectedDifficult", 0);
			// Mission ids below 10 count as mission mode, which scales rewards in AddMoney and
			// sends the win and lose events.
			isMissionMode = curMission < 10;

			// The tutorial appears once, and only outside build index 0. The Tutorial key stays 1
			// after that until ClearPrefs deletes it.
			if (SceneManager.GetActiveScene ().buildIndex != 0 && PlayerPrefs.GetInt ("Tutorial", 0) < 1) {
				ShowTutorial ();
				PlayerPrefs.SetInt ("Tutorial", 1);
			}
		}

		public void AddMoney (int amount)
		{
			if (isMissionMode) {
				// Rounds up after the multiplier: 15 with a multiplier of 1.5 gives 22.5, so 23 is
				// added.
				money += Mathf.CeilToInt (amount * missionRewardMultiplier);
			} else {
				money += amount;
			}
			PlayerPrefs.SetInt ("money", money);
			RefreshMoneyTexts ();
		}
		//Проверяем достаточно ли денег
		public bool CheckMoney (int amount)
		{
			return money >= amount;
		}
		//Вычитаем необходимую сумму из кошелька
		public void SpentMoney (int amount)
		{
			// Does no balance check itself; ShopManager calls CheckMoney before it.
			money -= amount;
			PlayerPrefs.SetInt ("money", money);
			RefreshMoneyTexts ();
		}
		//Обновляем отображение денег на экране
		private void RefreshMoneyTexts ()
		{
			for (int i = 0; i < moneyTexts.Length; i++) {
				if (moneyTexts [i] != null)
					moneyTexts [i].text = money.ToString ();
			}
		}

		public void RestartLevel ()
		{
			// Time.timeScale outlives a scene load, so it is reset here or the reloaded level
			// would start frozen after a pause, win or loss.
			Time.timeScale = 1;
			SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex);
		}

		public void MainMenu ()
		{
			Time.timeScale = 1;
			SceneManager.LoadScene (0);
			LANRIDORFlurry.Instance.pSetEventStr ("Tap Main Menu PW");
		}

		public void ResumeGame ()
		{
			// After a win the same button opens the mission list instead and leaves time stopped.
			if (isWin) {
				isWin = false;
				OpenLevels (); //Выбор миссий
			} else {
				Time.timeScale = 1;
				SetGameState (GameState.Game);
				LANRIDORFlurry.Instance.pSetEventStr ("Tap Resume PW");
			}
		}

		public void LoseGame ()
		{
			Time.timeScale = 0;
			if (isMissionMode) {
				LANRIDORFlurry.Instance.pSetEventStr (string.Format ("Lose Level {0}", curMission));	
				GBNHZshow.Instance.Show ("mission");
			}
			SetGameState (GameState.Lose);
		}

		public void OpenShop ()
		{
			SetGameState (GameState.Shop);
		}

		public void ShowTutorial ()
		{
			Time.timeScale = 0;
			SetGameState (GameState.Tutorial);
		}
				
		public void ClearPrefs()
		{
			// Deletes every saved key, including money, unlocks and the tutorial flag, then
			// reloads the scene so Awake reads the defaults again.
			PlayerPrefs.DeleteAll();
			SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
		}

		public void WinGame ()
		{
			// Counts wins per mission under "<mission>difficult", capped at 2: 0 becomes 1, 1
			// becomes 2, and 2 stays 2. MissionController reads this count for the stars.
			int oldDifficult = PlayerPrefs.GetInt (curMission + "difficult", 0);
			if (oldDifficult < 2) {
				oldDifficult++;
				PlayerPrefs.SetInt (curMission + "difficult", oldDifficult);
			}

			// Unlocks the next mission under the key MissionController.LoadPrefs reads; for
			// example, winning mission 3 sets "mission4" to 1.
			PlayerPrefs.SetInt ("mission" + (curMission + 1), 1);
			Debug.Log ("OPEN NEXT MISSION");
			Time.timeScale = 0;
			SetGameState (GameState.Win);
			if (isMissionMode) {
				LANRIDORFlurry.Instance.pSetEventStr (string.Format ("Win Level {0}", curMission));
				GBNHZshow.Instance.Show ("mission");
			}
			Time.timeScale = 0;
			// Makes the next ResumeGame open the levels panel instead of resuming play.
			isWin = true;
		}

		public void PauseGame ()
		{
			GBNHZshow.Instance.Show ("pause");
			Time.timeScale = 0;
			SetGameState (GameState.Pause);
		}

		public void OpenLevels ()
		{
			SetGameState (GameState.Levels);
		}

		//Game-specific
		public void SetGameState (GameState _state)
		{
			
			state = _state;

			// Each object is enabled only when its panel's state matches the new state; null
			// entries are skipped.
			foreach (var panel in panels) {

				foreach (var item in panel.gameObjects) {
					if (item != null) {
						item.SetActive (panel.state == state);
					}
				}
			}
		}
	}
}
