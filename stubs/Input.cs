// Stand-in for the joystick input of Unity's standard assets (UnityStandardAssets.CrossPlatformInput)
// and for CnControls, which src/ only names in a using (a namespace needs a type to be seen).
// The host sets the axes.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static float GetAxis(string name) => axes.TryGetValue(name, out var value) ? value : 0;
		public static void SetAxis(string name, float value) => axes[name] = value;
	}
}

namespace CnControls
{
	internal static class Joystick { }
}
