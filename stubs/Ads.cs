// Stands in for the ads service (UnityEngine.Advertisements; the scripts also import
// UnityEngine.Monetization), written for this project from how its scripts call it. Ads show at
// once: a rewarded or interstitial ad finishes unless the host says none is ready.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		// Host-only, not the service's API: whether a video ad is ready, and what was shown
		// (the placement ids, and "banner hidden").
		public static bool Ready = true;
		public static List<string> Shown = new List<string>();

		public static void Reset()
		{
			Ready = true;
			Shown.Clear();
		}

		public static bool IsReady(string placement)
		{
			return Ready;
		}

		// The ad plays over the game and reports its end on the next frame.
		public static void Show(string placement, ShowOptions options = null)
		{
			if (Ready) Shown.Add(placement);
			if (options != null && options.resultCallback != null)
			{
				GameObject ad = new GameObject("Ad");
				Object.DontDestroyOnLoad(ad);
				ad.AddComponent<Playing>().end = delegate { options.resultCallback(Ready ? ShowResult.Finished : ShowResult.Failed); };
			}
		}

		class Playing : MonoBehaviour
		{
			public Action end;

			void Update()
			{
				Destroy(gameObject);
				end();
			}
		}

		public static class Banner
		{
			public static void Show(string placement) { Shown.Add(placement); }
			public static void Hide() { Shown.Add("banner hidden"); }
		}
	}
}

namespace UnityEngine.Monetization
{
	// The scripts import this namespace and call nothing in it.
	public static class Monetization
	{
	}
}
