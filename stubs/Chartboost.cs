// Stand-in for the Chartboost SDK, an ad service: no network and nothing shown. Each call is only
// reported on the console.
using System;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");
		readonly string name;
		CBLocation(string name) { this.name = name; }
		public override string ToString() => name;
	}

	public static class Chartboost
	{
		static void Report(string call, CBLocation location) { Console.WriteLine($"Chartboost: {call} {location}"); }
		public static void cacheInterstitial(CBLocation location) { Report("cacheInterstitial", location); }
		public static void showInterstitial(CBLocation location) { Report("showInterstitial", location); }
		public static void cacheRewardedVideo(CBLocation location) { Report("cacheRewardedVideo", location); }
		public static void showRewardedVideo(CBLocation location) { Report("showRewardedVideo", location); }
		public static void cacheMoreApps(CBLocation location) { Report("cacheMoreApps", location); }
		public static void showMoreApps(CBLocation location) { Report("showMoreApps", location); }
	}
}
