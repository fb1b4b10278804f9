// Stand-in for the Chartboost SDK (ChartboostSDK.CBExternal, CBLocation): records every call in
// Calls; an interstitial shows and closes at the next frame, and a back press while it shows
// closes it and reports the press as used.
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");
		readonly string name;
		public CBLocation(string name) { this.name = name; }
		public override string ToString() { return name; }
	}

	public static class CBExternal
	{
		public static List<string> Calls = new List<string>();
		public static bool Showing;

		public static void init() { Calls.Add("init"); }
		public static void cacheInterstitial(CBLocation location) { Calls.Add("cacheInterstitial " + location); }
		public static void pause(bool paused) { Calls.Add("pause " + paused); }
		public static void destroy() { Calls.Add("destroy"); Showing = false; }

		public static void showInterstitial(CBLocation location)
		{
			Calls.Add("showInterstitial " + location);
			if (Showing)
				return;
			Showing = true;
			EngineLoop.Later(() => Showing = false);
		}

		public static bool onBackPressed()
		{
			Calls.Add("onBackPressed");
			bool used = Showing;
			Showing = false;
			return used;
		}
	}
}
