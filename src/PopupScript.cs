/*
 * Closes the error popup raised by SelectRaceScript's NextRace and Next, using that script's
 * Animator.
 */
using UnityEngine;

public class PopupScript : MonoBehaviour {

	private Animator popupAnim ;

	void Start() {
		popupAnim = GetComponent<SelectRaceScript>().moneyAnimator ;
	}

	public void Close() {
		popupAnim.SetBool ("popup_error", false) ;
	}
}
