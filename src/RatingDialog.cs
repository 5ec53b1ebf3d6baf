/*
 * Counts launches in PlayerPrefs and shows a rate-us dialog once the count reaches a threshold
 * that depends on the player's last answer, then resets the count; the dialog's buttons store a
 * new answer through eventHandler.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RatingDialog : MonoBehaviour {
	public const string PREF_RATING_RESPONSE = "RATING_RESPONSE";
	public const string PREF_NO_OF_TIMES_PLAYED = "NO_OF_TIMES_PLAYED";

	public  const int RATING_RESPONSE_RATEUS = 1;
	public  const int RATING_RESPONSE_LATER = 2;
	public  const int RATING_RESPONSE_NO = 3;

	public  GameObject RateUsDilog;

	void Start () {
		HideDialog ();
		int launchCount = PlayerPrefs.GetInt (PREF_NO_OF_TIMES_PLAYED, 0);
		launchCount = launchCount + 1;
		PlayerPrefs.SetInt (PREF_NO_OF_TIMES_PLAYED,launchCount);
		// With no stored answer the default is later, so a new player sees the dialog on the third
		// launch; after rate us it waits for ten launches, after no for six.
		if (PlayerPrefs.GetInt (PREF_RATING_RESPONSE, RATING_RESPONSE_LATER) == RATING_RESPONSE_RATEUS && launchCount == 10) {
			showDialog ();
			PlayerPrefs.SetInt (PREF_NO_OF_TIMES_PLAYED,0);
		}
		else if(PlayerPrefs.GetInt (PREF_RATING_RESPONSE, RATING_RESPONSE_LATER) == RATING_RESPONSE_LATER && launchCount == 3){
			showDialog ();
			PlayerPrefs.SetInt (PREF_NO_OF_TIMES_PLAYED,0);
		}
		else if(PlayerPrefs.GetInt (PREF_RATING_RESPONSE, RATING_RESPONSE_LATER) == RATING_RESPONSE_NO && launchCount == 6){
			showDialog ();
			PlayerPrefs.SetInt (PREF_NO_OF_TIMES_PLAYED,0);
		}
	}

	void showDialog(){
		RateUsDilog.SetActive (true);
	}

	void HideDialog(){
		RateUsDilog.SetActive (false);
	}
	/// <summary>
	/// btnTag must be no, yes or later; any other value does nothing.
	/// </summary>
	public void eventHandler(string btnTag){
		switch (btnTag) {
		case "no":
			PlayerPrefs.SetInt (PREF_RATING_RESPONSE, RATING_RESPONSE_NO);
			HideDialog ();
			break;
		case "yes":
			PlayerPrefs.SetInt (PREF_RATING_RESPONSE, RATING_RESPONSE_RATEUS);
			Application.OpenURL (ConsoliAds.Instance.RateUsURL ());
			HideDialog ();
			break;
		case "later":
			PlayerPrefs.SetInt (PREF_RATING_RESPONSE, RATING_RESPONSE_LATER);
			HideDialog ();
			break;
		}
	}

}
