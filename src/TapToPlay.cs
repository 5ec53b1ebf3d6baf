/*
 * Button handler that loads the scene at build index 1.
 */
using UnityEngine;

public class TapToPlay : MonoBehaviour {

	public void TapToPlay1(){
		Application.LoadLevel(1);
	}
}
