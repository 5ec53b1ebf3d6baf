/*
 * On first launch, shows the consent dialog (the first child) and falls back to a built-in privacy
 * link when none is set. Once the player accepts with Yes, a saved flag makes later launches skip
 * the dialog and initialize ads directly.
 */
using UnityEngine;

public class ConsentScript : MonoBehaviour {

	GameObject dialog;

	public string PrivacyPolicyLink;          //inspector - settings 
	public string TermConditionsLink;
	string TempPrivacyPolicyLink="https://www.gamestudio.example/privacy-policy.html";


	public void Awake()
	{
		if(PlayerPrefs.GetInt("IsFirsttime",0)==0)
		{
		dialog=transform.GetChild(0).gameObject;

		if(PrivacyPolicyLink==string.Empty)
		{
		PrivacyPolicyLink=TempPrivacyPolicyLink;
		}
			dialog.SetActive(true);
		}
		else
		{
			ConsoliAds.Instance.initialize(true);
		}


	}

	public void openPrivacyPolicy()
	{
		Application.OpenURL(PrivacyPolicyLink);
	}
	
	public void openTermPolicy()
	{
		Application.OpenURL(TermConditionsLink);
	}

	public void Yes()
	{
		PlayerPrefs.SetInt("IsFirsttime",1);
		ConsoliAds.Instance.initialize(true);
		dialog.SetActive(false);

	}
}
