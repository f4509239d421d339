// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI): screen, camera, art, sound and UI.
// Nothing is drawn; art is a blank placeholder, and each sound played prints one line.
using System.Linq;

namespace UnityEngine
{
	public static class Screen
	{
		public static int width => 1280;
		public static int height => 720;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault();

		// Pixels from the bottom left, z the depth; a point behind the camera comes out mirrored.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float scale = Screen.height / 2f / (float)System.Math.Tan(fieldOfView * Mathf.Deg2Rad / 2) / local.z;
			return new Vector3(Screen.width / 2f + local.x * scale, Screen.height / 2f + local.y * scale, local.z);
		}
	}

	public class Canvas : Behaviour
	{
		public float scaleFactor = 1;
	}

	public class Material : Object { }
	public class Texture : Object { }
	public class Sprite : Object { }
	public class AudioClip : Object { }

	public class MeshRenderer : Component
	{
		public Material[] materials;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;

		public void Play() => PlayOneShot(clip, volume);
		public void PlayOneShot(AudioClip clip, float volume) => System.Console.WriteLine($"[sound] {clip.name} {volume}");
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}

	// onClick is what the scene wires the button to.
	public class Button : Behaviour
	{
		public System.Action onClick;
	}
}
