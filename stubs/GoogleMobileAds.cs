// Stand-in for the Google Mobile Ads SDK types that src/GoogleMobileAds names: empty, no ad service.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
	}

	public class CustomNativeEventArgs : EventArgs
	{
	}
}
