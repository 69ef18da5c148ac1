// Stand-in for the ad and rating SDK: shows no ad; each call prints what it asks for.
using System;
using SDK.Common;

namespace SDK.Api
{
	public class BannerAdControl : BannerAdClient
	{
		public void showBanner(int position)
		{
			Console.WriteLine("banner shown at " + position);
		}

		public void hideBanner()
		{
			Console.WriteLine("banner hidden");
		}
	}

	public class InterstitialAdControl
	{
		public void loadAndShowAds(string param)
		{
			Console.WriteLine("interstitial " + param);
		}
	}

	public class SdkControl
	{
		public void RateGame()
		{
			Console.WriteLine("rate game");
		}
	}

	public static class ConstantSdk
	{
		public static readonly SdkControl sdkControl = new SdkControl();
	}
}
