/*
 * At start, gives the two bet-on snails their saved custom shell sprites, if any are set.
 */
using UnityEngine;

public class ShellChanger : MonoBehaviour {
	public Sprite[] shells;
	public GameObject[] snails;

	private int bet1;
	private int bet2;

	private int shell1;
	private int shell2;

	// Use this for initialization
	void Start () {
		bet1 = int.Parse(PlayerPrefs.GetString ("Bet1"));
		bet2 = int.Parse(PlayerPrefs.GetString ("Bet2"));

		// Missing keys default to negative values, so the checks below keep the snail's own
		// sprite. Bets are 1-based indices into snails.
		shell1 = PlayerPrefs.GetInt ("shell1", -1);
		shell2 = PlayerPrefs.GetInt ("shell2", -2);

		if (shell1 > -1) {
			snails [bet1-1].GetComponent<SpriteRenderer>().sprite = shells [shell1];
		}

		if (shell2 > -1) {
			snails [bet2-1].GetComponent<SpriteRenderer>().sprite = shells [shell2];
		}

	}
}
