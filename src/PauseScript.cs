/*
 * Pause shows the panel and sets timeScale to 0, and Resume undoes both. Menu restores timeScale
 * before loading SelectRace.
 */
using UnityEngine;

public class PauseScript : MonoBehaviour {
	public GameObject pausePanel;

	public void Pause () {
		pausePanel.SetActive (true);
		Time.timeScale = 0;
	}

	public void Resume () {
		pausePanel.SetActive (false);
		Time.timeScale = 1;
	}

	public void Menu () {
		Time.timeScale = 1;
		Application.LoadLevel ("SelectRace");
	}
}
