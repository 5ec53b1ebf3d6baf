/*
 * Records the chosen paint and unlocks paint buttons after a rewarded video, remembering which
 * button asked for the ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class PaintSelection : MonoBehaviour {
	public Button[] paintButton,lockButton;
	public GameObject paintDialog;

	public void ShowRewardVideo(int btn1){
		print ("called");
		btn = btn1;
		ConsoliAds.Instance.ShowRewardedVideo (5);
	}
	int btn = -1;


	public void SelectPaint(int paint){
		GameManager.Instance.paint = paint;
		paintDialog.SetActive (false);
	}
	void OnEnable(){
		ConsoliAds.onRewardedVideoAdCompletedEvent += UnlockButton;
	}
	void OnDisable(){
		ConsoliAds.onRewardedVideoAdCompletedEvent -= UnlockButton;
	}
	void UnlockButton(){
		// Expects ShowRewardVideo to have set btn, which is 1-based; button n unlocks the next
		// paint, so btn 2 sets Paint3.
		paintButton [btn - 1].interactable = true;
		lockButton [btn - 1].gameObject.SetActive (false);
		switch (btn) {
		case 1:
			Preferences.Instance.Paint2 = 1;
			break;
		case 2:
			Preferences.Instance.Paint3 = 1;
			break;
		case 3:
			Preferences.Instance.Paint4 = 1;
			break;
		case 4:
			Preferences.Instance.Paint5 = 1;
			break;
		}
	}
}
