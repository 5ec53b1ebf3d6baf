/*
 * Unlocks vinyl designs with a rewarded video. While the component is enabled, completing the ad
 * unlocks the button chosen in ShowRewardVideo and stores a flag in Preferences. SelectPaint
 * stores the chosen vinyl in GameManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class VinylSelection : MonoBehaviour
{
	int btn=-1;
	public Button[] paintButton;
	public Button[] lockButton;
	public GameObject paintDialog;
	public void ShowRewardVideo (int btn1)
	{
		btn=btn1;
		ConsoliAds.Instance.ShowRewardedVideo (5);
	}

	public void SelectPaint (int paint)
	{
		GameManager.Instance.vinyl = paint;
		paintDialog.SetActive (false);
	}

	void OnEnable ()
	{
		ConsoliAds.onRewardedVideoAdCompletedEvent += UnlockButton;
	}

	void OnDisable ()
	{
		ConsoliAds.onRewardedVideoAdCompletedEvent -= UnlockButton;
	}

	void UnlockButton ()
	{
		// Button numbers are 1-based: button 1 is index 0 and sets Vinyl2, up to button 4, which
		// sets Vinyl5.
		paintButton [btn - 1].interactable = true;
		lockButton [btn - 1].gameObject.SetActive (false);
		switch (btn) {
		case 1:
			{
				Preferences.Instance.Vinyl2 = 1;
				break;
			}
		case 2:
			{
				Preferences.Instance.Vinyl3 = 1;
				break;
			}
		case 3:
			{
				Preferences.Instance.Vinyl4 = 1;
				break;
			}
		case 4:
			{
				Preferences.Instance.Vinyl5 = 1;
				break;
			}
		}

	}
}
