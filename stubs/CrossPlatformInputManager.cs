// Stand-in for Unity's standard assets' CrossPlatformInputManager: virtual input axes kept by name.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static void SetAxis(string name, float value) => axes[name] = value;
		public static float GetAxis(string name) => axes.TryGetValue(name, out float value) ? value : 0;
	}
}
