using UnityEngine;

/// <summary>
/// Plays the scene's named clips: sounds once on one source, music on the other.
/// </summary>
public class AudioManager : MonoBehaviour
{
	private static AudioManager instance;
	[SerializeField] private AudioClip[] clips;
	[SerializeField] private AudioSource soundSource;
	[SerializeField] private AudioSource musicSource;

	void Awake()
	{
		instance = this;
	}

	public static void PlaySound(string name, float volume)
	{
		instance.soundSource.PlayOneShot(instance.GetClip(name), volume);
	}

	public static void PlayMusic(string name, float volume)
	{
		instance.musicSource.clip = instance.GetClip(name);
		instance.musicSource.volume = volume;
		instance.musicSource.Play();
	}

	AudioClip GetClip(string name)
	{
		return System.Array.Find(clips, clip => clip.name == name);
	}
}
