/*
 * Loads the next scene in build order and wraps to index 0 after the last one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneSwaper : MonoBehaviour {

	private int curScene; 

	void Awake()
	{
		curScene = SceneManager.GetActiveScene().buildIndex;
	}

	public void NextScene()
	{
		// With 3 scenes, index 1 goes to 2 and index 2 goes back to 0; curScene is taken once in
		// Awake.
		if (curScene + 1 <= SceneManager.sceneCountInBuildSettings - 1)
		{
			SceneManager.LoadScene(curScene + 1);
		}
		else
		{
			SceneManager.LoadScene(0);
		}
	}
	
}
