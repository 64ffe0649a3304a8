using UnityEngine;

public class PaperScript : MonoBehaviour {
	public SpriteRenderer[] papers;

	// Use this for initialization
	void Start () {
		// Start runs when the component is first enabled, and it needs at least five papers.
		papers [4].enabled = true;
	}
}
