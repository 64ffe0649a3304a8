/*
 * Runs the betting screen: it shows the saved racers, lets a slider pick a coin stake and shows
 * the balance minus that stake. Play saves the racers, the reduced balance, the stake and
 * BetScript's two picks to PlayerPrefs and loads "Main". Background music follows the saved
 * "music" setting, which ToggleMusic flips and persists.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayScript : MonoBehaviour {
	public Slider betSlider;
    public Text textBet;
    public Text labelSlot1, labelSlot2, labelSlot3, labelSlot4, labelSlot5;
    public MenuScript menuScript ;
    public Text textUserMoney;
    private int userMoney;

    public AudioSource audioSource;
    public AudioClip audio_swap;

    public AudioClip bg_music;
    public AudioClip audio_bet_change;
    public AudioSource backgroundMusic;
    private Button musicButton;
    public GameObject btnMusic;
    public Sprite music_on;
    public Sprite music_off;
    private bool music = true;

	public Animator swapAnimator ;
	public Animator moneyAnimator ;

	public void Play() {
        // A stake of 0 is raised to 1 through BetValueChanged, so the labels saved below hold it
        // when the balance allows.
        if(int.Parse(textBet.text) == 0)
        {
            BetValueChanged(1f);
        }
        PlayerPrefs.SetString ("Racer1", labelSlot1.text) ;
        PlayerPrefs.SetString ("Racer2", labelSlot2.text) ;
        PlayerPrefs.SetString ("Racer3", labelSlot3.text) ;
        PlayerPrefs.SetString ("Racer4", labelSlot4.text) ;
        PlayerPrefs.SetString ("Racer5", labelSlot5.text) ;
        // The stored money is the displayed balance, so the stake is already deducted when the
        // race scene starts.
        PlayerPrefs.SetInt("money", int.Parse(textUserMoney.text));
        PlayerPrefs.SetString ("CoinBet", textBet.text) ;
        PlayerPrefs.SetString ("Bet1", GetComponent<BetScript> ().bet1.text) ;
		PlayerPrefs.SetString ("Bet2", GetComponent<BetScript> ().bet2.text) ;
		Application.LoadLevel ("Main");
    }
    /// <summary>
    /// Cloud positions are saved first so that MenuScript in the next scene can restore them.
    /// </summary>
    public void Back() {
		menuScript.UpdateCloudsPositions () ;
		Application.LoadLevel ("SelectRace");
    }
    // Use this for initialization
    void Start() {
        userMoney = PlayerPrefs.GetInt("money");
        textUserMoney.text = string.Empty + userMoney;
        LoadRacers();
        betSlider.onValueChanged.AddListener(BetValueChanged);

        InitSounds();
    }

    private void InitSounds()
    {
        backgroundMusic.clip = bg_music;
        StartMusic();
    }

    private void StartMusic()
    {
        musicButton = btnMusic.GetComponent<Button>();
        // A first run has no "music" key, so it is created as "on" and the music plays; a stored
        // "off" leaves the music stopped and shows the off sprite.
        if (!PlayerPrefs.HasKey("music"))
        {
            PlayerPrefs.SetString("music", "on");
            backgroundMusic.Play();
        }
        else if (PlayerPrefs.GetString("music").Equals("on"))
        {
            backgroundMusic.Play();
        }
        else
        {
            music = !music;
            musicButton.image.overrideSprite = music_off;
        }
    }

    public void ToggleMusic()
    {
        if (music)
        {
            musicButton.image.overrideSprite = music_off;
            backgroundMusic.Stop();
            PlayerPrefs.SetString("music", "off");
        }
        else
        {
            musicButton.image.overrideSprite = music_on;
            backgroundMusic.Play();
            PlayerPrefs.SetString("music", "on");
        }
        music = !music;
    }

    void BetValueChanged(float val)
    {
        // Rejects a stake that would leave nothing. With 10 coins a stake of 10 resets the slider
        // to 9; setting Slider.value raises onValueChanged again, so 9 is then accepted and leaves
        // 1. The balance is always computed from userMoney, not from the previous display.
        if(userMoney-val <= 0)
        {
            betSlider.value = val - 1;
            return;
        }
		moneyAnimator.SetBool ("animate", true) ;
        textBet.text = val + string.Empty;
        textUserMoney.text = string.Empty + (int)(userMoney - val);
        if (music)
            audioSource.PlayOneShot(audio_bet_change);
    }

    void LoadRacers()
    {
        labelSlot1.text = PlayerPrefs.GetString("Racer1");
        labelSlot2.text = PlayerPrefs.GetString("Racer2");
        labelSlot3.text = PlayerPrefs.GetString("Racer3");
        labelSlot4.text = PlayerPrefs.GetString("Racer4");
        labelSlot5.text = PlayerPrefs.GetString("Racer5");
    }

    public void Swap()
    {
        if(music)
            audioSource.PlayOneShot(audio_swap);
        // Enabling the Animator plays the swap animation, during which SwapAnimScript.MidAnim
        // exchanges the two pick labels; StopSwapAnim disables it again.
        swapAnimator.enabled = true ;
    }

    public void StopSwapAnim()
    {
        swapAnimator.enabled = false ;
    }
}
