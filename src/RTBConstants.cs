/// <summary>
/// Constants
/// </summary>
public static class RTBConstants
{
/// <summary>
/// Being const, these strings are compiled into each place that reads them, so a changed value
/// needs callers rebuilt.
/// </summary>
public const string Interstitial_Hash_Key = "interstitialAd";
public const string Rewarded_Hash_Key = "RewardedAd";
public const string Interstitial_Failover_Hash_Key = "interstitialFailover";
public const string Rewarded_Failover_Hash_Key = "rewardedFailover";
public const string RTBKey = "isRtb";
}
