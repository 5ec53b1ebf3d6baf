using System;
using UnityEngine;

/// <summary>
/// ConsoliAds enums
/// </summary>
internal enum MatchState
{
	/// <summary>
	/// HasSymbolAndMatch equals HasSymbol | HasMatch (1 | 2 = 3).
	/// </summary>
	HasSymbol = 1,
	HasMatch = 2,
	HasSymbolAndMatch = 3
}

public enum ConsoliAdsShowAdMechanism
{
	RoundRobin = 1,
	Priority = 2
}

// Enumeration containing the possible AdMob banner sizes.
public enum AdmobBannerSize
{
	Banner = 1,
	MediumRectangle = 2,
	IABBanner = 3,
	Leaderboard = 4,
	SmartBanner = 5
}

public enum IronSourceBannerSize
{
	BANNER = 1,
	LARGE_BANNER = 2,
	RECTANGLE_BANNER = 3,
	/// <summary>
	/// The obsolete member keeps its value 4, so SMART_BANNER stays at 5.
	/// </summary>
	[Obsolete]
	TABLET_BANNER = 4,
	SMART_BANNER = 5
}

public enum IronSourceBannerPosition
{
	TOP = 1,
	BOTTOM = 2
}

// Enumeration containing analytical service types.
public enum CAAnalytics
{
	FireBaseAnalytics = 1,
	GoogleAnalytics = 2,
	FlurryAnalytics = 3
}
