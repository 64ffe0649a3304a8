/*
 * Drifts the menu clouds rightward and wraps them; a static list keeps their positions across
 * scene loads so they resume where they were.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuScript : MonoBehaviour {

	public Transform[] clouds ;
	public static List<Vector3> cloudsPositions ;
	public float speed = 0.2f ;

	// Use this for initialization
	void Start () {
		if (cloudsPositions == null) {
			cloudsPositions = new List<Vector3>();
			for (int i = 0; i < clouds.Length; i++) {
				cloudsPositions.Add (clouds [i].transform.position) ;
			}
		} else {
			// Positions are restored by index, so the clouds array must keep the same count and
			// order in each scene.
			for (int i = 0; i < clouds.Length; i++) {
				clouds [i].position = cloudsPositions [i] ;
			}
		}
	}

	public void UpdateCloudsPositions() {
		cloudsPositions.Clear () ;

		for (int i = 0; i < clouds.Length; i++) {
			cloudsPositions.Add (clouds [i].transform.position) ;
		}
	}

	// Update is called once per frame
	void Update () {
		for (int i = 0; i < clouds.Length; i++) {
			// Past x 10 a cloud jumps to x -10, and its z is reset to 0.
			if (clouds [i].position.x >= 10f) {
				clouds [i].position =
					new Vector3 (-10f, clouds [i].position.y, 0f);
			}
			Vector3 movement = clouds [i].position;
			movement.x += speed * Time.deltaTime;
			clouds [i].position = movement ;
		}
	}
}
