/*
 * Asks for confirmation through "popup_reset"; Reset then erases every PlayerPrefs key and reloads
 * the current scene so each script reads fresh defaults.
 */
using UnityEngine;

public class ResetScript : MonoBehaviour {

	public Animator canvasAnimator ;

	public void Open() {
		canvasAnimator.SetBool ("popup_reset", true) ;
	}

	public void Close() {
		canvasAnimator.SetBool ("popup_reset", false) ;	
	}

	public void Reset() {
		canvasAnimator.SetBool ("popup_reset", false) ;	
		PlayerPrefs.DeleteAll() ;
		Application.LoadLevel (Application.loadedLevelName) ;
	}

}
