/*
 * Switches the main menu between its main, shop, levels and difficulty panels, sends a
 * LANRIDORFlurry event on some taps, and starts build index 1 from PlayGame. In scene 0 the
 * loading panel stays up until GBNHZinit calls LoadingCallback. OnDestroy removes that listener,
 * so a destroyed menu is not called back.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuController : MonoBehaviour
{
	[SerializeField] private GameObject loadingPanel;
	[SerializeField] private GameObject shopPanel;
	[SerializeField] private GameObject mainPanel;
	[SerializeField] private GameObject levelsPanel;
	[SerializeField] private GameObject difficultPanel;

	void Awake()
	{
		if (SceneManager.GetActiveScene().buildIndex == 0)
		{
			loadingPanel.SetActive(true);
			GBNHZinit.AddOnLoadListener(LoadingCallback);
		}
	}

	/// <summary>
	/// The bool argument is ignored; any call hides the loading panel.
	/// </summary>
	void LoadingCallback(bool b)
	{
		loadingPanel.SetActive(false);
	}

	public void OpenShop()
	{
		LANRIDORFlurry.Instance.pSetEventStr("Shop");
		mainPanel.SetActive(false);
		shopPanel.SetActive(true);
	}
	public void CloseShop()
	{
		LANRIDORFlurry.Instance.pSetEventStr("Close Shop");
		mainPanel.SetActive(true);
		shopPanel.SetActive(false);
	}

	public void OpenLevels()
	{
		shopPanel.SetActive(false);
		levelsPanel.SetActive(true);
	}

	public void OpenDifficultPanel()
	{
		difficultPanel.SetActive(true);
		levelsPanel.SetActive(false);
	}

	public void PlayGame()
	{
		// Resets the time scale in case a paused game left it at 0.
		Time.timeScale = 1;
		LANRIDORFlurry.Instance.pSetEventStr("Tap Play Game MM");
		SceneManager.LoadScene(1);
	}

    void OnDestroy()
    {
        GBNHZinit.RemoveOnLoadListener(LoadingCallback);
    }
}
