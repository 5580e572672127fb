using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

/// <summary>
/// Receives ShowBanner, HideBanner and ShowInterstitial on the "ad_manager"-tagged object. The banner
/// and the interstitial are created once a run, so a scene can hide the banner another one showed.
/// </summary>
public class ad_manager : MonoBehaviour {
	
	static IGoogleMobileAdsBannerClient banner;
	static IGoogleMobileAdsInterstitialClient interstitial;
	
	void Awake() {
		if (interstitial == null) {
			interstitial = new AdServiceClient();
			interstitial.CreateInterstitialAd("INTERSTITIAL_ID_PLACEHOLDER");
			interstitial.LoadAd(new AdRequest());
		}
	}
	
	public void ShowBanner() {
		if (banner == null) {
			banner = new AdServiceClient();
			banner.CreateBannerView("BANNER_ID_PLACEHOLDER", AdSize.Banner, AdPosition.Bottom);
			banner.LoadAd(new AdRequest());
		}
		banner.ShowBannerView();
	}
	
	public void HideBanner() {
		if (banner != null) {
			banner.HideBannerView();
		}
	}
	
	// Shows the interstitial only when one has loaded, then loads the next.
	public void ShowInterstitial() {
		if (interstitial.IsLoaded()) {
			interstitial.ShowInterstitial();
		}
		interstitial.LoadAd(new AdRequest());
	}
}
