/*
 * Loads the "Upgrade" scene when the buy button is used.
 */
using UnityEngine;

public class BuyScript : MonoBehaviour {

	public void Open() {
		Application.LoadLevel ("Upgrade") ;
	}

}
