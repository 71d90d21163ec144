// Stand-in for the AdColony SDK (not AdColony): an ad for a configured zone is "shown" at once and
// grants its reward; a zone not configured fails the request. Its enums are in src/AdColony/AdColony.cs.
using System;

namespace AdColony
{
	public class AppOptions
	{
		public AdOrientationType AdOrientation { get; set; }
	}

	public class AdOptions
	{
		public bool ShowPrePopup { get; set; }
		public bool ShowPostPopup { get; set; }
	}

	public class InterstitialAd
	{
		public string ZoneId { get; internal set; }
	}

	public static class Ads
	{
		public static event Action<InterstitialAd> OnRequestInterstitial;
		public static event Action OnRequestInterstitialFailed;
		public static event Action<string, bool, string, int> OnRewardGranted;

		private static string _AppId;
		private static string[] _Zones = new string[0];

		public static void Configure(string appId, AppOptions appOptions, params string[] zoneIds)
		{
			_AppId = appId;
			_Zones = zoneIds ?? new string[0];
		}

		public static void RequestInterstitialAd(string zoneId, AdOptions adOptions)
		{
			if (_AppId != null && zoneId != null && Array.IndexOf(_Zones, zoneId) >= 0)
			{
				if (OnRequestInterstitial != null) OnRequestInterstitial(new InterstitialAd { ZoneId = zoneId });
			}
			else if (OnRequestInterstitialFailed != null) OnRequestInterstitialFailed();
		}

		public static void ShowAd(InterstitialAd ad)
		{
			if (ad != null && OnRewardGranted != null) OnRewardGranted(ad.ZoneId, true, "reward", 1);
		}

		// Stand-in plumbing: drops the handlers and the configuration.
		public static void Reset()
		{
			OnRequestInterstitial = null;
			OnRequestInterstitialFailed = null;
			OnRewardGranted = null;
			_AppId = null;
			_Zones = new string[0];
		}
	}
}
