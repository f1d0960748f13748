// Stand-in for the Standard Assets virtual input (UnityStandardAssets.CrossPlatformInput):
// named axes and buttons set by the on-screen controls (here: the host or tests).
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		private static Dictionary<string, float> axes = new Dictionary<string, float>();
		private static Dictionary<string, int> pressFrames = new Dictionary<string, int>();
		private static Dictionary<string, int> releaseFrames = new Dictionary<string, int>();
		private static HashSet<string> held = new HashSet<string>();

		public static void SetAxis(string name, float value)
		{
			axes[name] = value;
		}

		public static float GetAxis(string name)
		{
			float value;
			if (axes.TryGetValue(name, out value))
			{
				return value;
			}
			return 0f;
		}

		/// <summary>A press made between frames counts for the next frame.</summary>
		public static void SetButtonDown(string name)
		{
			held.Add(name);
			pressFrames[name] = Engine.FrameCount + 1;
		}

		public static void SetButtonUp(string name)
		{
			held.Remove(name);
			releaseFrames[name] = Engine.FrameCount + 1;
		}

		public static bool GetButton(string name)
		{
			return held.Contains(name);
		}

		public static bool GetButtonDown(string name)
		{
			int frame;
			return pressFrames.TryGetValue(name, out frame) && frame == Engine.FrameCount;
		}

		public static bool GetButtonUp(string name)
		{
			int frame;
			return releaseFrames.TryGetValue(name, out frame) && frame == Engine.FrameCount;
		}

		/// <summary>Forgets every axis and button (host and test use).</summary>
		public static void Reset()
		{
			axes.Clear();
			pressFrames.Clear();
			releaseFrames.Clear();
			held.Clear();
		}
	}
}
