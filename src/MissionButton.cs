using JetFighter;
using UnityEngine;
using UnityEngine.UI;

public class MissionButton : MonoBehaviour
{
	bool isOpen;
	[SerializeField] private GameObject locker;
	[SerializeField] private StarsGroup starsGroup;

	/// <summary>
	/// Locked missions show the locker, ignore clicks and hide all child texts.
	/// completedDifficults goes to the stars unchanged.
	/// </summary>
	public void InitializeButton(bool open, int completedDifficults)
	{
		isOpen = open;
		locker.SetActive(!isOpen);
		GetComponent<Button>().enabled = isOpen;
		starsGroup.CompletedDifficults(completedDifficults);

		foreach (var txt in GetComponentsInChildren<Text>())
		{
			txt.gameObject.SetActive(isOpen);
		}
	}
}
