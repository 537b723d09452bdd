// Stand-ins for two ad services, Unity Ads (UnityEngine.Advertisements) and Google's mobile-ads plugin
// (GoogleMobileAds.Api, beside src/GoogleMobileAds/Api/AdFailedToLoadEventArgs.cs): plain stand-ins that
// print what they show, with an ad always at hand.
using System;

namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		public static bool IsReady () { return true; }
		public static bool IsReady (string placementId) { return true; }

		/// <summary>How the next ad shown ends: watched to the end, unless the host's "skip" set Skipped.</summary>
		public static ShowResult nextResult = ShowResult.Finished;

		public static void Show (string placementId, ShowOptions options) {
			Debug.Log ("Ad shown: " + placementId);
			ShowResult result = nextResult;
			nextResult = ShowResult.Finished;
			options.resultCallback (result);
		}
	}
}

namespace GoogleMobileAds.Api {
	public class AdRequest {
		public class Builder {
			public AdRequest Build () { return new AdRequest (); }
		}
	}

	public class AdSize {
		public readonly int width, height;
		public AdSize (int width, int height) { this.width = width; this.height = height; }
	}

	public enum AdPosition { TopRight }

	public class CustomNativeTemplateAd {}

	public class CustomNativeEventArgs : EventArgs {
		public CustomNativeTemplateAd nativeAd;
	}

	public class InterstitialAd {
		readonly string adUnitId;
		bool loaded;
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed;

		public InterstitialAd (string adUnitId) { this.adUnitId = adUnitId; }

		public void LoadAd (AdRequest request) {
			loaded = true;
			OnAdLoaded?.Invoke (this, EventArgs.Empty);
		}

		public bool IsLoaded () { return loaded; }

		public void Show () {
			loaded = false;
			UnityEngine.Debug.Log ("Interstitial ad shown: " + adUnitId);
			OnAdOpening?.Invoke (this, EventArgs.Empty);
			OnAdClosed?.Invoke (this, EventArgs.Empty);
		}
	}

	public class NativeExpressAdView {
		readonly string adUnitId;
		public bool isShown;

		public NativeExpressAdView (string adUnitId, AdSize adSize, AdPosition position) { this.adUnitId = adUnitId; }

		public void LoadAd (AdRequest request) { Show (); }

		public void Show () {
			isShown = true;
			UnityEngine.Debug.Log ("Native ad shown: " + adUnitId);
		}

		public void Hide () {
			isShown = false;
			UnityEngine.Debug.Log ("Native ad hidden: " + adUnitId);
		}
	}
}
