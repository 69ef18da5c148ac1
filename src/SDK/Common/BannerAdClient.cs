/*
 * Contract for showing a banner at an integer position and hiding it.
 */
namespace SDK.Common
{
	internal interface BannerAdClient
	{
		void showBanner(int position);
		void hideBanner();
	}
}
