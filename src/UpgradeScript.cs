/*
 * Runs a shop screen where shells are bought one at a time in a fixed order. Start loads saved
 * progress and coins from PlayerPrefs, locks every shell button, then enables only the next shell
 * and labels the earlier ones "BOUGHT". Buy checks the coin total, advances the progress index,
 * relabels the buttons and saves progress, coins, two shell counters and the bonus values tied to
 * the price paid. Sounds and music play only when the saved "music" setting is "on".
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeScript : MonoBehaviour {

	public GameObject panel;
	public Text coinText;
	public Animator carcanetAnimator;

	public AudioSource audioSource;
	public AudioClip audioBuy;
	public AudioClip audioBuyFailed;
	public AudioClip audioMusic;

	GameObject[] shells;
	int buyable;
	int money;
	bool music;

	int shell1;
	int shell2;

	// Use this for initialization
	void Start () {
		// The array is sized from the tag count, but slots are filled by name, so these names set
		// the buying order.
		shells = new GameObject[GameObject.FindGameObjectsWithTag ("Shell").Length];
		shells [0] = GameObject.Find ("ShellAir");
		shells [1] = GameObject.Find ("ShellFire");
		shells [2] = GameObject.Find ("ShellNature");
		shells [3] = GameObject.Find ("ShellWater");
		shells [4] = GameObject.Find ("ShellBason");
		shells [5] = GameObject.Find ("ShellAdamant");
		shells [6] = GameObject.Find ("ShellBurgeon");
		shells [7] = GameObject.Find ("ShellCarcanet");
		// buyable is the index of the next shell to buy; -1 means nothing is saved yet and is
		// raised to 0 below.
		buyable = PlayerPrefs.GetInt ("buyable", -1);
		money = PlayerPrefs.GetInt ("money");
		shell1 = PlayerPrefs.GetInt ("shell1", -1);
		// Both counters rise by one per purchase, so they always stay one apart.
		shell2 = PlayerPrefs.GetInt ("shell2", -2);
		music = PlayerPrefs.GetString ("music").Equals ("on");

		SetInteractable (false);

		if (buyable == -1) {
			buyable++;
		}

		// When buyable equals the shell count, every shell is owned, so the shells are labelled as
		// right after the last purchase and the closing animation plays.
		if (buyable != shells.Length) {
			ActivateBuyable (buyable, true);
		} else {
			ActivateBuyable (buyable - 1, false);
			carcanetAnimator.SetBool("animate",true);
		}

		PlayerPrefs.SetInt ("buyable", buyable);

		if (music) {
			audioSource.clip = audioMusic;
			audioSource.Play ();
		}

		SetupUI ();
	}

	void ActivateBuyable(int index, bool interactable){
		// For index 2, shells 0 and 1 are labelled "BOUGHT" and shell 2 gets the flag; later
		// shells keep the state SetInteractable left.
		for (int i = 0; i <= index; i++) {
			Button shell = shells [i].GetComponentInChildren<Button> ();
			if (i == index) {
				shell.interactable = interactable;
			} else {
				Text text = shell.GetComponentInChildren<Text> ();
				text.fontSize = 25;
				text.text = "BOUGHT";
			}
		} 
	}

	void SetInteractable(bool interactable){
		for (int i = 0; i < shells.Length; i++) {
			Button shell = shells [i].GetComponentInChildren<Button> ();
			shell.interactable = interactable;
		} 
	}

	// Back
	public void Back(){
		Application.LoadLevel ("SelectRace");
	}

	public void Carcanet(){
		carcanetAnimator.SetBool("animate",true);
	}

	public void Thanks(){
		carcanetAnimator.SetBool("animate",false);
	}

	public void Close(){
		carcanetAnimator.SetBool("animate",false);
	}

	public void Buy(int price){
		// Too few coins plays the failure sound and changes nothing.
		if (money < price) {
			if (music) {
				audioSource.PlayOneShot (audioBuyFailed);
			}
			return;
		} else {
			if (music) {
				audioSource.PlayOneShot (audioBuy);
			}
			buyable++;
			money = money - price;
			shell1++;
			shell2++;
			SetInteractable (false);
			// After the final purchase no button is enabled.
			if (buyable != shells.Length) {
				ActivateBuyable (buyable, true);
			} 
			PlayerPrefs.SetInt ("buyable", buyable);
			PlayerPrefs.SetInt ("money", money);
			PlayerPrefs.SetInt ("shell1", shell1);
			PlayerPrefs.SetInt ("shell2", shell2);
			// Each purchase overwrites the previous bonuses; an unlisted price stores 0, and 5000
			// stores 100 coins and 8 boost.
			PlayerPrefs.SetInt ("bonusCoins", GetBonusCoins (price));
			PlayerPrefs.SetInt ("bonusBoost", GetBonusBoost (price));
			SetupUI ();
		}
	}

	int GetBonusCoins(int price){
		switch (price) {
		case 3000:
			return 0;
		case 4000:
			return 50;
		case 5000:
			return 100;
		case 6000:
			return 150;
		case 7500:
			return 200;
		case 9000:
			return 250;
		case 10000:
			return 350;
		case 12000:
			return 450;
		default:
			return 0;
		}
	}

	int GetBonusBoost(int price){
		switch (price) {
		case 3000:
			return 5;
		case 4000:
			return 5;
		case 5000:
			return 8;
		case 6000:
			return 10;
		case 7500:
			return 11;
		case 9000:
			return 12;
		case 10000:
			return 13;
		case 12000:
			return 14;
		default:
			return 0;
		}
	}

	void SetupUI(){
		// Appending the empty string turns the integer into text.
		coinText.text = money + string.Empty;
	}
}
