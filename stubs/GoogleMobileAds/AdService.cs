// Stand-in for the ad service: no ads are fetched or drawn. It keeps what was created, loaded,
// shown and hidden, and writes each step to the log.
using UnityEngine;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize(320, 50);
		public int width, height;
		public AdSize(int width, int height) { this.width = width; this.height = height; }
	}

	public class AdRequest { }

	internal class AdServiceClient : IGoogleMobileAdsBannerClient, IGoogleMobileAdsInterstitialClient
	{
		public string adUnitId;
		public bool created, loaded, shown;

		void Step(string what) { MonoBehaviour.print("ads: " + what + " " + adUnitId); }

		public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			this.adUnitId = adUnitId;
			created = true;
			Step("banner created at " + position + ",");
		}

		public void CreateInterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
			created = true;
			Step("interstitial created,");
		}

		/// <summary>
		/// Here loading finishes at once whenever the ad was created. The real SDK loads over the
		/// network and reports later.
		/// </summary>
		public void LoadAd(AdRequest request) { loaded = created; Step("loaded"); }
		public bool IsLoaded() { return loaded; }
		public void ShowBannerView() { shown = true; Step("banner shown"); }
		public void HideBannerView() { shown = false; Step("banner hidden"); }
		public void ShowInterstitial() { loaded = false; Step("interstitial shown"); }
		public void DestroyBannerView() { created = shown = false; Step("banner destroyed"); }
		public void DestroyInterstitial() { created = loaded = false; Step("interstitial destroyed"); }
	}
}
