// The ads SDK's classes that the first commit uses and does not hold. The banner drives a banner
// client; here that is the ad network's stand-in (StandInBannerClient).
using System;
using System.Collections.Generic;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdRequest
	{
		public readonly List<string> testDevices;
		public readonly bool? tagForChildDirectedTreatment;

		AdRequest(Builder builder)
		{
			testDevices = builder.testDevices;
			tagForChildDirectedTreatment = builder.tagForChildDirectedTreatment;
		}

		public class Builder
		{
			internal readonly List<string> testDevices = new List<string>();
			internal bool? tagForChildDirectedTreatment;

			public Builder AddTestDevice(string deviceId)
			{
				testDevices.Add(deviceId);
				return this;
			}

			public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment)
			{
				this.tagForChildDirectedTreatment = tagForChildDirectedTreatment;
				return this;
			}

			public AdRequest Build()
			{
				return new AdRequest(this);
			}
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class BannerView : IAdListener
	{
		readonly IGoogleMobileAdsBannerClient client;

		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdOpened;
		public event EventHandler<EventArgs> AdClosing;
		public event EventHandler<EventArgs> AdClosed;
		public event EventHandler<EventArgs> AdLeftApplication;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			client = new StandInBannerClient(this);
			client.CreateBannerView(adUnitId, adSize, position);
		}

		public void LoadAd(AdRequest request)
		{
			client.LoadAd(request);
		}

		public void Show()
		{
			client.ShowBannerView();
		}

		public void Hide()
		{
			client.HideBannerView();
		}

		void IAdListener.FireAdLoaded()
		{
			AdLoaded?.Invoke(this, EventArgs.Empty);
		}

		void IAdListener.FireAdFailedToLoad(string message)
		{
			AdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = message });
		}

		void IAdListener.FireAdOpened()
		{
			AdOpened?.Invoke(this, EventArgs.Empty);
		}

		void IAdListener.FireAdClosing()
		{
			AdClosing?.Invoke(this, EventArgs.Empty);
		}

		void IAdListener.FireAdClosed()
		{
			AdClosed?.Invoke(this, EventArgs.Empty);
		}

		void IAdListener.FireAdLeftApplication()
		{
			AdLeftApplication?.Invoke(this, EventArgs.Empty);
		}
	}
}
