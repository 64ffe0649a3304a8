/*
 * At start, shows a randomly chosen sprite from the array and stretches the object to 2000 by 4.
 */
using UnityEngine;

public class BackgroundSelector : MonoBehaviour {
	public Sprite[] sprites;

	// Use this for initialization
	void Start () {
		GetComponent<SpriteRenderer>().sprite = sprites[Random.Range(0, sprites.Length)];
		transform.localScale = new Vector3(2000, 4);
	}
	
}
