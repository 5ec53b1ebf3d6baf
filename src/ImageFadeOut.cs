/*
 * While fade is set, each frame moves the Image's alpha by 0.002, down when fadeOut is true and up
 * otherwise. A full fade from 1 therefore takes 500 frames, about 8.3 s at 60 fps. At the end
 * alpha it calls TaskComplete on the player's MechanicController and hides paintDialog.
 */
using UnityEngine.UI;
using UnityEngine;

public class ImageFadeOut : MonoBehaviour
{

	Image img;
	bool fade;
	public bool fadeOut = true;
	public GameObject paintDialog;
	void Start ()
	{
		img = GetComponent<Image> ();
	}

	
	void Update ()
	{
		if (fade) {
			if (img.color.a > 0 && fadeOut) {
				img.color = new Color (255, 255, 255, img.color.a - .002f);
			}
		}
		if (fade) {
			if (img.color.a < 255 && !fadeOut) {
				img.color = new Color (255, 255, 255, img.color.a + .002f);
			}
		}
		if (img.color.a <= 0 && fadeOut) {
			GameObject.FindGameObjectWithTag ("Player").GetComponent<MechanicController> ().TaskComplete ();
			paintDialog.SetActive (false);
		} else if (img.color.a >= 1 && fade && !fadeOut) {
			GameObject.FindGameObjectWithTag ("Player").GetComponent<MechanicController> ().TaskComplete ();
			paintDialog.SetActive(false);
		}
	}

	/// <summary>
	/// Fadein and FadeOut both only set fade; the direction comes from the fadeOut field.
	/// </summary>
	public void Fadein (bool fd)
	{
		fade = fd;
	}

	public void FadeOut (bool fd)
	{
		fade = fd;
	}

}
