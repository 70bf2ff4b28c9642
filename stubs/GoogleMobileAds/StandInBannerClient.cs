// The ad network's stand-in: there is no ad network here. Each call is printed, and every load
// fails through the listener, as a real client reports a load that found no ad.
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
	internal class StandInBannerClient : IGoogleMobileAdsBannerClient
	{
		readonly IAdListener listener;

		public StandInBannerClient(IAdListener listener)
		{
			this.listener = listener;
		}

		public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			Console.WriteLine("banner: created for " + adUnitId + " at " + position);
		}

		public void LoadAd(AdRequest request)
		{
			Console.WriteLine("banner: load requested (test devices: " + string.Join(", ", request.testDevices) + ", child-directed: " + request.tagForChildDirectedTreatment + ")");
			listener.FireAdFailedToLoad("no ad network here");
		}

		public void ShowBannerView()
		{
			Console.WriteLine("banner: shown");
		}

		public void HideBannerView()
		{
			Console.WriteLine("banner: hidden");
		}

		public void DestroyBannerView()
		{
			Console.WriteLine("banner: destroyed");
		}
	}
}
