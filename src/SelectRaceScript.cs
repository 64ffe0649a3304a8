/*
 * Runs the race-selection screen: it keeps the coin balance, draws five different racer names from
 * a fixed pool of 41, charges for redraws, and saves the drawn racers before loading "Menu". Its
 * moneyAnimator is shared by the ads, credits and error-popup scripts, and setMoney lets
 * AdsManager sync the balance after a reward. Music playback follows the saved "music" setting.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic ;

public class SelectRaceScript : MonoBehaviour {

	public Text 
		labelSlot1, labelSlot2, labelSlot3, labelSlot4, labelSlot5 ;

	public MenuScript menuScript ;

	List <string> snailNames ;

	public Text textUserMoney;
    private int userMoney;
    private int buyable;
    private int nextRacePrice;
    public Text nextRaceText;

    private AudioSource[] audioSources;
    private AudioSource nextRace;
    private AudioSource bg_music;
    private Button musicButton;
    public GameObject btnMusic;
    public Sprite music_on;
    public Sprite music_off;
    private bool music = true;

	public Animator moneyAnimator ;

    /// <summary>
    /// The redraw price grows with the saved "buyable" level: -1 gives 2, otherwise 2 × (buyable +
    /// 1), so 0 gives 2 and 3 gives 8.
    /// </summary>
    public int GetNextRacePrice()
    {
        if (buyable == -1)
            return 2;
        return buyable * 2 + 2;
    }

    public void NextRace() {
        // A redraw needs at least its price in coins, so money never goes below zero.
        if (userMoney < GetNextRacePrice())
        {
            moneyAnimator.SetBool("popup_error", true);
            return;
        }
        if (music)
            nextRace.Play();

		moneyAnimator.SetBool ("animate", true) ;
        // Draws from the current pool; LoadRacers below refills it, because each draw removes the
        // five names it picks.
        RenderRacers();
        // The label is recomputed as the displayed text minus the price, so 2000 minus 2 shows
        // 1998, matching userMoney while the two are in step.
        int money = int.Parse(textUserMoney.text);
        int price = GetNextRacePrice();
        userMoney -= price;
        PlayerPrefs.SetInt("money", userMoney);
        textUserMoney.text = string.Empty + (money - price);
        LoadRacers();
	}

	public void StopTextAnimation() {
		moneyAnimator.SetBool ("animate", false) ;
	}

    /// <summary>
    /// Needs at least five names in the pool. Removing each pick stops a name appearing twice in
    /// one draw, and the pool shrinks by five on every call.
    /// </summary>
    void RenderRacers() {
        List<string> slotNames = new List<string>();

        for (int i = 0; i < 5; i++)
        {
            int randomSnailRacer = Random.Range(0, snailNames.Count);
            slotNames.Add(snailNames[randomSnailRacer]);
            snailNames.Remove(snailNames[randomSnailRacer]);
        }
        labelSlot1.text = slotNames[0];
        labelSlot2.text = slotNames[1];
        labelSlot3.text = slotNames[2];
        labelSlot4.text = slotNames[3];
        labelSlot5.text = slotNames[4];
    }

    public void Next()
    {
        // Only a balance of zero or less blocks moving on, so a balance of 1 is enough.
        if (userMoney <= 0)
        {
            moneyAnimator.SetBool("popup_error", true);
            return;
        }
        PlayerPrefs.SetString("Racer1", labelSlot1.text);
        PlayerPrefs.SetString("Racer2", labelSlot2.text);
        PlayerPrefs.SetString("Racer3", labelSlot3.text);
        PlayerPrefs.SetString("Racer4", labelSlot4.text);
        PlayerPrefs.SetString("Racer5", labelSlot5.text);
        // Saving cloud positions lets MenuScript in the next scene continue the drift.
        menuScript.UpdateCloudsPositions();
        Application.LoadLevel ("Menu");
    }

    public void Quit() {
        Resources.UnloadUnusedAssets();
        Application.Quit();
    }

    public void setMoney(int money)
    {
        userMoney = money;
    }

	// Use this for initialization
	void Start() {
        buyable = PlayerPrefs.GetInt("buyable");
        nextRaceText.text = GetNextRacePrice() + string.Empty;
        // A first run with no saved money starts with 2000 coins.
        if (!PlayerPrefs.HasKey("money"))
        {
            userMoney = 2000;
            PlayerPrefs.SetInt("money", userMoney);
        }
        userMoney = PlayerPrefs.GetInt("money");
        textUserMoney.text = string.Empty + userMoney;

        // LoadRacers runs first so that snailNames exists even when saved racers are restored,
        // ready for a later NextRace.
        LoadRacers();
        // An empty saved "Racer1" means no racers have been saved yet, so a fresh set is drawn.
        if (PlayerPrefs.GetString("Racer1").Length != 0)
        {
            labelSlot1.text = PlayerPrefs.GetString("Racer1");
            labelSlot2.text = PlayerPrefs.GetString("Racer2");
            labelSlot3.text = PlayerPrefs.GetString("Racer3");
            labelSlot4.text = PlayerPrefs.GetString("Racer4");
            labelSlot5.text = PlayerPrefs.GetString("Racer5");
        }
        else
        {
            RenderRacers();
        }
        InitSounds();
    }

    private void InitSounds()
    {
        musicButton = btnMusic.GetComponent<Button>();
        // Relies on component order: the first AudioSource on this object is the redraw sound and
        // the second is the background music, and fewer than two fails with an index error.
        audioSources = GetComponents<AudioSource>();
        nextRace = audioSources[0];
        bg_music = audioSources[1];
        StartMusic();
    }

    private void StartMusic()
    {
        if (!PlayerPrefs.HasKey("music"))
        {
            PlayerPrefs.SetString("music", "on");
            bg_music.Play();
        }
        else if(PlayerPrefs.GetString("music").Equals("on"))
        {
            bg_music.Play();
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
            bg_music.Stop();
            PlayerPrefs.SetString("music", "off");
        }
        else
        {
            musicButton.image.overrideSprite = music_on;
            // Starts the music only if it is not already playing, so it is not restarted.
            if(!bg_music.isPlaying)
                bg_music.Play();
            PlayerPrefs.SetString("music", "on");
        }
        music = !music;
    }

    void LoadRacers()
    {
        // Rebuilds the full pool on each call, undoing the removals made by RenderRacers.
        snailNames = new List<string>();
        snailNames.Add("INDULGENCE");
        snailNames.Add("FLASH DE CORPS");
        snailNames.Add("OH SO DISCREET");
        snailNames.Add("QUAKER'S HILL");
        snailNames.Add("BLACK PARADE");
        snailNames.Add("GOAL DIGGER");
        snailNames.Add("SWEET VICTORY");
        snailNames.Add("VOLVOQUEST");
        snailNames.Add("CONQUISTA BOY");
        snailNames.Add("SHADOW OF THE WIND");
        snailNames.Add("UMBRELLA GIRL");
        snailNames.Add("RED POCKET");
        snailNames.Add("SKY TRIPPER");
        snailNames.Add("RIDER OF THE WIND");
        snailNames.Add("JULIANA'S PET");
        snailNames.Add("BLACK SHADOW");
        snailNames.Add("PERSIAN PRINCESS");
        snailNames.Add("DRAGON LADY");
        snailNames.Add("JAR OF HEARTS");
        snailNames.Add("MATCH POINT");
        snailNames.Add("PINK LADY");
        snailNames.Add("LEVER ACTION");
        snailNames.Add("COOL SUMMER");
        snailNames.Add("YAYA DUB");
        snailNames.Add("SHOW THE WHIP");
        snailNames.Add("PREMIERE DANSEUR");
        snailNames.Add("REGAL BABY");
        snailNames.Add("PRINCESS RAMFIRE");
        snailNames.Add("SKY GLORY");
        snailNames.Add("QUAKER'S HOPE");
        snailNames.Add("SENSE OF HUMOR");
        snailNames.Add("DONA NICASIA");
        snailNames.Add("SILVER WIZARD");
        snailNames.Add("MAN OF HONOR");
        snailNames.Add("WATER SHED");
        snailNames.Add("TWICE AS LUCKY");
        snailNames.Add("WORTH THE WAIT");
        snailNames.Add("SHUTLER'S TREASURE");
        snailNames.Add("BEAUTIFUL MISS");
        snailNames.Add("RIVERS OF GOLD");
        snailNames.Add("PEACE NEEDED");
    }
}
