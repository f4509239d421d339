// The host does the engine's part: it registers the two scenes, loads scene 0 and turns typed
// commands into taps, joystick moves and frames.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Host
{
	const string commands = "Commands: tap NAME, axis NAME VALUE, run N, show";

	static void Main()
	{
		Boot();
		Console.WriteLine(commands);
		for (string line; (line = Console.ReadLine()) != null;)
			Execute(line.Trim());
	}

	// Registers the scenes in build order, then loads scene 0 and runs its first frame.
	public static void Boot()
	{
		if (SceneManager.scenes.Count == 0)
		{
			SceneManager.scenes.Add(("Menu", Scenes.Menu));
			SceneManager.scenes.Add(("Game", Scenes.Game));
		}
		SceneManager.LoadScene(0);
		Engine.Frame();
	}

	public static void Execute(string line)
	{
		var words = line.Split(' ', 2);
		var argument = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
			case "tap":
				var button = Engine.objects.Where(o => o.name == argument && o.activeInHierarchy)
					.Select(o => o.GetComponent<Button>()).FirstOrDefault(b => b != null && b.enabled);
				if (button == null)
				{
					Console.WriteLine($"No button \"{argument}\" on the screen.");
					return;
				}
				// A tap takes one frame.
				button.onClick();
				Engine.Frame();
				break;
			case "axis" when float.TryParse(argument.Split(' ').Last(), CultureInfo.InvariantCulture, out float value):
				CrossPlatformInputManager.SetAxis(argument.Split(' ')[0], value);
				break;
			case "run" when int.TryParse(argument, out int frames):
				for (int i = 0; i < frames; i++)
					Engine.Frame();
				break;
			case "show":
				foreach (var o in Engine.objects.Where(o => o.activeInHierarchy))
				{
					var text = o.GetComponent<Text>();
					var image = o.GetComponent<Image>();
					var tapped = o.GetComponent<Button>();
					Console.WriteLine($"{o.name} {o.transform.position}" + (text != null ? $" \"{text.text}\"" : "")
						+ (image != null ? $" fill {image.fillAmount:0.00}" : "") + (tapped != null ? (tapped.enabled ? " [button]" : " [disabled]") : ""));
				}
				break;
			default:
				Console.WriteLine(commands);
				break;
		}
	}
}
