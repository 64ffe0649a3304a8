/*
 * Finds the two pick labels by object name. MidAnim exchanges their texts, so BetScript reads the
 * swapped values on its next change, and Stop disables the Animator.
 */
using UnityEngine;
using UnityEngine.UI ;

public class SwapAnimScript : MonoBehaviour {

	private Text textBet1, textBet2 ;
	private Animator anim ;

	void Start() {
		textBet1 = GameObject.Find ("TextBet1").GetComponent<Text> () ;
		textBet2 = GameObject.Find ("TextBet2").GetComponent<Text> () ;
		anim = GetComponent<Animator> () ;
	}

	public void Stop() {
		anim.enabled = false ;
	}

	public void MidAnim() {
		string temp = textBet1.text ;
		textBet1.text = textBet2.text ;
		textBet2.text = temp ;
	}

}
