// Stand-in for the Google Mobile Ads plug-in types that src/GoogleMobileAds/Common names (no member is used).
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
	}

	public class AdSize
	{
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
	}

	public class CustomNativeEventArgs : EventArgs
	{
	}
}
