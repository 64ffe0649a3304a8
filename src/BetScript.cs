/*
 * Steps two distinct racer picks between 1 and 5, kept as the text of two labels; each handler
 * reparses both labels, moves one pick by one, jumps over the other pick and holds at the ends.
 */
using UnityEngine;
using UnityEngine.UI ;

public class BetScript : MonoBehaviour {

	public Text bet1 ;
	public Text bet2 ;

	private int bet1Val = 1 ;
	private int bet2Val = 2 ;

	public AudioSource audioSource ;
	public AudioClip audioUpDown ;

	void UpdateVal() {
		if (PlayerPrefs.GetString ("music").Equals("on"))
			audioSource.PlayOneShot (audioUpDown) ;
		bet1Val = int.Parse (bet1.text) ;
		bet2Val = int.Parse (bet2.text) ;
	}

	/// <summary>
	/// With bet1 3 and bet2 2, bet1 jumps to 1; with bet1 2 and bet2 1, bet1 stays at 2.
	/// </summary>
	public void BetSlot1Left() {
		UpdateVal () ;
		if (bet1Val - 1 >= 1) {
			if (bet1Val - 1 == bet2Val) {
				if (bet2Val == 1) {
					bet1Val = 2 ;
				} else {
					bet1Val -= 2 ;
				}
			} else {
				bet1Val-- ;
			}
		}
		UpdateBet1 () ;
	}

	public void BetSlot1Right() {
		UpdateVal () ;
		if (bet1Val + 1 <= 5) {
			if (bet1Val + 1 == bet2Val) {
				if (bet2Val == 5) {
					bet1Val = 4 ;
				} else {
					bet1Val += 2 ;
				}
			} else {
				bet1Val++ ;
			}
		}
		UpdateBet1 () ;
	}

	/// <summary>
	/// Decrements first, then skips past bet1: bet2 3 with bet1 2 gives 1, while bet1 1 puts bet2
	/// back at 2.
	/// </summary>
	public void BetSlot2Left() {
		UpdateVal () ;
		if (bet2Val - 1 > 0) {
			bet2Val-- ;
			if (bet2Val == bet1Val) {
				if (bet1Val == 1) {
					bet2Val = 2 ;
				} else {
					bet2Val-- ;
				}
			}
		}
		UpdateBet2 () ;
	}

	public void BetSlot2Right() {
		UpdateVal () ;
		if (bet2Val + 1 < 6) {
			bet2Val++ ;
			if (bet2Val == bet1Val) {
				if (bet1Val == 5) {
					bet2Val = 4 ;
				} else {
					bet2Val++ ;
				}
			}
		}
		UpdateBet2 () ;
	}

	void UpdateBet1() {
		bet1.text = string.Empty + bet1Val ;
	}

	void UpdateBet2() {
		bet2.text = string.Empty + bet2Val ;
	}

}
