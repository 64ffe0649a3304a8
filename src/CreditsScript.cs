/*
 * Opens and closes the credits popup through the "popup_credits" flag on the Animator taken from
 * SelectRaceScript in Start.
 */
using UnityEngine;

public class CreditsScript : MonoBehaviour {

	private Animator creditsAnimator;

	// Use this for initialization
	void Start () {
		creditsAnimator = GetComponent<SelectRaceScript> ().moneyAnimator;
	}

	public void Close() {
		creditsAnimator.SetBool ("popup_credits", false) ;
	}

	public void Open() {
		creditsAnimator.SetBool ("popup_credits", true);
	}
}
