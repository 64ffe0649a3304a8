/*
 * Each call to Count advances a 3-2-1-GO countdown shown in the Text on this object. On GO it
 * starts the race, the paper script and the parallax. The call after that clears the text and
 * stops the animator.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountdownTimer : MonoBehaviour {
	private Text countdownTimer;
	private Animator animator;
	private int count = 3;
	public SnailMover snailMover;
	public GameManager gameManager;
	public PaperScript paperScript;

	// Use this for initialization
	void Start () {
		countdownTimer = GetComponent<Text>();
		animator = GetComponent<Animator>();	
	}
	
	public void Count () {
		if (countdownTimer.text.Equals("GO!")) {
				countdownTimer.text = string.Empty;
				animator.enabled = false;
		} else {
				if (count == 0) {
						GameObject.Find ("PauseButton").GetComponent<Animator> ().SetBool ("pause_up", false);
						countdownTimer.text = "GO!";
						paperScript.enabled = true;
						snailMover.Race ();
						gameManager.StartParallax ();
				} else {
						// The post-decrement shows the current value, so three calls display 3, 2
						// and 1. The fourth call sees 0 and shows GO!.
						countdownTimer.text = count-- + string.Empty;
				}
		}
	}

}
