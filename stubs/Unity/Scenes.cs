// Stand-in for the Unity engine (UnityEngine.SceneManagement and UnityEngine.Analytics), written for this project.
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace UnityEngine.SceneManagement
{
	// Records the scene in Host.ScenesLoaded; at the end of the frame the roots not kept by
	// DontDestroyOnLoad are destroyed (this stand-in has no scene files to load).
	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex) => LoadScene(sceneBuildIndex.ToString(CultureInfo.InvariantCulture));
		public static void LoadScene(string sceneName)
		{
			Host.ScenesLoaded.Add(sceneName);
			Eng.sceneLoad = true;
		}
	}
}

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult
	{
		Ok = 0
	}

	// Records "Name key=value key=value" in Host.Events.
	public static class Analytics
	{
		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			var s = new StringBuilder(customEventName);
			foreach (KeyValuePair<string, object> kv in eventData ?? new Dictionary<string, object>())
				s.Append(' ').Append(kv.Key).Append('=').Append(System.Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
			Host.Events.Add(s.ToString());
			return AnalyticsResult.Ok;
		}
	}
}
