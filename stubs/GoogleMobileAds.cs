// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api), AdMob, an ad service these
// machines can't reach: nothing is fetched or drawn; each ad logs what a player would see.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Bottom, TopRight }

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() => new AdRequest();
		}
	}

	public class BannerView
	{
		AdPosition position;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) => this.position = position;

		public void LoadAd(AdRequest request) => Debug.Log("Banner: loaded at " + position);
		public void Show() => Debug.Log("Banner: shown at " + position);
		public void Hide() => Debug.Log("Banner: hidden");

		public void SetPosition(AdPosition adPosition)
		{
			position = adPosition;
			Debug.Log("Banner: at " + position);
		}
	}

	// Loaded from the frame after LoadAd, until Destroy releases it.
	public class InterstitialAd
	{
		readonly string adUnitId;
		int requestFrame = int.MaxValue;

		public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;

		public void LoadAd(AdRequest request) => requestFrame = Time.frameCount;
		public bool IsLoaded() => Time.frameCount > requestFrame;
		public void Show() => Debug.Log("Interstitial shown: " + adUnitId);
		public void Destroy() => requestFrame = int.MaxValue;
	}
}
