/*
 * Keeps the camera on the race. Until a snail crosses the finish, it eases toward the
 * furthest-ahead of five snails found by name. After that, it drifts slowly toward the finish
 * line.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour {
	private GameObject snail1;
       	private GameObject snail2;
       	private GameObject snail3;
       	private GameObject snail4;
       	private GameObject snail5;

	public FinishLineScript finishLine;


	// Use this for initialization
	void Start () {
		snail1 = GameObject.Find ("Snail1");
		snail2 = GameObject.Find ("Snail2");
		snail3 = GameObject.Find ("Snail3");
		snail4 = GameObject.Find ("Snail4");
		snail5 = GameObject.Find ("Snail5");
	}
	
	// Update is called once per frame
	void Update () {
		if (finishLine.HasWinner) {
			// A factor of 0.01 closes one hundredth of the gap each frame, so the camera glides
			// more slowly once there is a winner.
			transform.position = new Vector3 (Mathf.Lerp (transform.position.x, finishLine.transform.position.x, .01f), 0, -10);
		} else {
			// Lerp by 0.1 closes a tenth of the remaining gap to the lead snail each frame. Only x
			// follows; y stays 0 and z stays -10.
			transform.position = new Vector3 (Mathf.Lerp (transform.position.x, Mathf.Max (snail1.transform.position.x, snail2.transform.position.x, snail3.transform.position.x, snail4.transform.position.x, snail5.transform.position.x), .1f), 0, -10);
		}
	}

}
