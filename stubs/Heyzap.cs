// Stand-in for the Heyzap ad SDK (ads are not rebuilt): each call prints what it would show, and
// a rewarded video plays straight to its end.
using System;

namespace Heyzap {
	public static class HeyzapAds {
		public const int FLAG_NO_OPTIONS = 0;
		internal static bool started;

		public static void Start(string publisherId, int flags) {
			started = true;
			Console.WriteLine("Heyzap: started");
		}
	}

	public static class HZIncentivizedAd {
		public delegate void AdDisplayListener(string state, string tag);
		private static AdDisplayListener listener;

		public static void SetDisplayListener(AdDisplayListener displayListener) { listener = displayListener; }
		public static void Fetch() { Console.WriteLine("Heyzap: rewarded video fetched"); }

		public static void Show() {
			Console.WriteLine("Heyzap: rewarded video plays to its end");
			foreach (var state in new[] { "show", "incentivized_result_complete", "hide" }) {
				if (listener != null) listener(state, "default");
			}
		}
	}

	public static class HZInterstitialAd {
		public static void Fetch() { Console.WriteLine("Heyzap: interstitial fetched"); }
		public static void Show() { Console.WriteLine("Heyzap: interstitial shown"); }
	}

	public static class HZVideoAd {
		public static bool IsAvailable() { return HeyzapAds.started; }
	}

	public static class HZBannerAd {
		public static void ShowWithOptions(HZBannerShowOptions options) { Console.WriteLine("Heyzap: banner at the " + options.Position); }
	}

	public class HZBannerShowOptions {
		public const string POSITION_BOTTOM = "bottom";
		public string Position;
	}
}
