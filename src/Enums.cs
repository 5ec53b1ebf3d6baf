	/// <summary>
	/// Enums whose members carry fixed, non-consecutive integer codes for native ads, analytics,
	/// banner networks and platforms.
	/// </summary>
	public enum NativeAds
{
ADMOBNATIVEAD = 27
}

public enum Analytics
{
	NoAnalytics = 0,
	Google = 16,
	Flurry = 17
}

public enum AdNetworkTypeBanner
{
ADMOBBANNER = 28,
APPLOVINBANNER = 42
}

//Enumeration representing the platforms
public enum Platform
{
Google = 41,
Apple = 42,
Amazon = 43,
}
