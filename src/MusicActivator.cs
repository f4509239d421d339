/*
 * Starts the music track named in the inspector through AudioManager when the object starts.
 */
using UnityEngine;

public class MusicActivator : MonoBehaviour {
	[SerializeField] string musicName;
	void Start () {
		AudioManager.PlayMusic(musicName, 0.5f);
	}
}
