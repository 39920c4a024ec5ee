// Stands in for the touch-controls asset (ControlFreak2), written for this project from how its
// scripts call it: the virtual joystick's axes, which the host sets.
using System.Collections.Generic;
using UnityEngine;

namespace ControlFreak2
{
	public static class CF2Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static float GetAxis(string name)
		{
			float value;
			return axes.TryGetValue(name, out value) ? value : 0f;
		}

		// Host-only, not the asset's API: the axis holds the value (-1..1) until changed.
		public static void SetAxis(string name, float value)
		{
			axes[name] = Mathf.Clamp(value, -1f, 1f);
		}

		// Host-only: every axis back at rest.
		public static void ResetAxes()
		{
			axes.Clear();
		}
	}
}
