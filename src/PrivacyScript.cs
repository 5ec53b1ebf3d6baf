/*
 * Opens a privacy policy page from PrivacyPolicy, falling back to a built-in link when the
 * inspector field is empty.
 */
using UnityEngine;

public class PrivacyScript : MonoBehaviour {

	string TempPrivacyPolicyLink="https://www.gamestudio.example/privacy-policy.html";
	public string PrivacyPolicyLink;

	// Use this for initialization
	void Start () {

		if(PrivacyPolicyLink==string.Empty)
		{
			PrivacyPolicyLink=TempPrivacyPolicyLink;
		}
	}

	public void PrivacyPolicy()
	{
		Application.OpenURL(PrivacyPolicyLink);
	}
}
