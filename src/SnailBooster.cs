/*
 * Reads the saved bonus coin and boost values once at start, defaulting to 0, and exposes them
 * read-only. GameManager starts its coin tally from BoostedCoin.
 */
using UnityEngine;

public class SnailBooster : MonoBehaviour {
    private int boostedCoin;
    private int boostedSpeed;

    public int BoostedCoin
    {
        get { return boostedCoin; }
    }

    public int BoostedSpeed
    {
        get { return boostedSpeed; }
    }
    // Use this for initialization
    void Start () {
		boostedCoin = PlayerPrefs.GetInt("bonusCoins", 0);
		boostedSpeed = PlayerPrefs.GetInt("bonusBoost", 0);
	}
}
