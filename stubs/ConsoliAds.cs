// A plain stand-in for the ConsoliAds ad SDK: no ad network is here, so a rewarded video shown
// after initialize counts as watched to its end.
using System;

public class ConsoliAds
{
	static ConsoliAds instance;

	public static event Action onRewardedVideoAdCompletedEvent;

	/// <summary>
	/// The app's store page, a setting of the SDK.
	/// </summary>
	public string rateUsURL = "https://www.gamestudio.example/store";

	public bool initialized { get; private set; }

	public bool userConsent { get; private set; }

	public static ConsoliAds Instance {
		get {
			if (instance == null) {
				instance = new ConsoliAds ();
			}
			return instance;
		}
	}

	public void initialize (bool userConsent)
	{
		initialized = true;
		this.userConsent = userConsent;
		Console.WriteLine ("ConsoliAds: initialised, consent " + userConsent);
	}

	/// <summary>
	/// Shows nothing before initialize; after it the video is watched and the reward event raised.
	/// </summary>
	public void ShowRewardedVideo (int sceneIndex)
	{
		if (initialized && onRewardedVideoAdCompletedEvent != null) {
			onRewardedVideoAdCompletedEvent ();
		}
	}

	public string RateUsURL ()
	{
		return rateUsURL;
	}
}
