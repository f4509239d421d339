using UnityEngine;

public class StarsGroup : MonoBehaviour
{
	[SerializeField] private GameObject[] stars;

	/// <summary>
	/// Shows the first count stars and hides the others.
	/// </summary>
	public void CompletedDifficults(int count)
	{
		for (int i = 0; i < stars.Length; i++)
		{
			stars[i].SetActive(i < count);
		}
	}
}
