/*
 * Shows Appodeal interstitial and rewarded-video ads on the race-selection screen and credits
 * coins when they close. Awake registers this object for both ad callbacks, initializes the SDK,
 * may force one interstitial, and polls until both ad types are loaded before enabling the bonus
 * button. ShowAds plays a video, disables the button and polls again through ReInit. A finished
 * video is credited at once through onInterstitialClosed, which adds earnedCoins to the saved
 * "money", caps it and pushes it to SelectRaceScript. SelectRaceScript must sit on the same
 * GameObject, and it also supplies the shared Animator.
 */
using UnityEngine;
using System.Collections;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine.UI;

public class AdsManager : MonoBehaviour, IInterstitialAdListener, IVideoAdListener
{
    private int buyable;
    public static int interstitialCount = 0;
    private bool adsFinished;
    private Animator animator;
    int earnedCoins = 100;
    private int coins;
    private SelectRaceScript selectRace;

    public Button adsButton;
    public GameObject coinPrefab;
    public Canvas canvas;
    public Text coinText;
    public AudioSource audioSource;
    public AudioClip audioAdsActivated ;
    public AudioClip audioTest;
    public AudioClip audioCoinAdAdded ;
    private bool music;
    public static int bonusCoinsCount;

    private WaitForSeconds wait;

    /// <summary>
    /// Scales a base reward by the saved "buyable" level: -1 returns the base, otherwise base ×
    /// (buyable + 1), so buyable 2 with base 230 gives 690 and buyable 0 gives 230.
    /// </summary>
    private int GetEarnedCoins(int earnedCoins)
    {
        if (buyable == -1)
            return earnedCoins;
        return buyable * earnedCoins + earnedCoins;
    }

    #region VideoView callback handlers
    public void onVideoLoaded()
    {
    }

    public void onVideoFailedToLoad()
    {
        if (music)
            audioSource.PlayOneShot(audioAdsActivated);
    }

    public void onVideoShown() { }

    /// <summary>
    /// A completed video pays from the larger base of 230 and is credited immediately by reusing
    /// the interstitial-closed handler.
    /// </summary>
    public void onVideoFinished()
    {
        earnedCoins = GetEarnedCoins(230);
        adsFinished = true;
        onInterstitialClosed();
    }

    /// <summary>
    /// If the video closed without finishing, an interstitial is shown instead; earnedCoins is then
    /// set from the 130 base, which is what a later interstitial close credits.
    /// </summary>
    public void onVideoClosed()
    {
        if (!adsFinished)
        {
            Appodeal.show(Appodeal.INTERSTITIAL);
        }
        adsFinished = false;
        earnedCoins = GetEarnedCoins(130);
    }

    #endregion

    #region Interstitial callback handlers
    public void onInterstitialLoaded()
    {
    }

    public void onInterstitialFailedToLoad()
    {
        if (music)
            audioSource.PlayOneShot(audioAdsActivated);
    }

    public void onInterstitialShown() { }

    /// <summary>
    /// Adds earnedCoins to the stored balance, capping at MAX_COIN (MAX_COIN - 50 plus 230 becomes
    /// MAX_COIN), then keeps the label, SelectRaceScript and PlayerPrefs in step.
    /// </summary>
    public void onInterstitialClosed()
    {
        if(music)
            audioSource.PlayOneShot(audioCoinAdAdded);
        coinPrefab.SetActive(true);
        animator.SetBool("ads_coin", true);
        coins = PlayerPrefs.GetInt("money") + earnedCoins;
        if (coins >= GameManager.MAX_COIN)
            coins = GameManager.MAX_COIN;
        coinText.text = coins + string.Empty;
        selectRace.setMoney(coins);
        PlayerPrefs.SetInt("money", coins);
    }

    public void onInterstitialClicked() { }
    #endregion

    void Awake() {
        wait = new WaitForSeconds(1f);
        Appodeal.setTesting(false);
        Appodeal.setInterstitialCallbacks(this);
        Appodeal.setVideoCallbacks(this);
        Appodeal.initialize("YOUR_APPODEAL_APP_KEY", Appodeal.INTERSTITIAL | Appodeal.VIDEO);
        CheckSessionCount();
        StartCoroutine(EnableAdsButtonWhenReady());
    }

    /// <summary>
    /// interstitialCount is static, so it carries across scene loads; once it reaches 4 it resets
    /// and one interstitial is shown as soon as it loads.
    /// </summary>
    private void CheckSessionCount()
    {
        if (interstitialCount >= 4)
        {
            interstitialCount = 0;
            StartCoroutine(DisplayInterstitialCommercialAds());
        }
    }

    private IEnumerator DisplayInterstitialCommercialAds()
    {
        while (!Appodeal.isLoaded(Appodeal.INTERSTITIAL)) {
            yield return wait;
        }
        Appodeal.show(Appodeal.INTERSTITIAL);
    }

    // Use this for initialization
    void Start () {
        selectRace = GetComponent<SelectRaceScript>();
        animator = selectRace.moneyAnimator;
        coins = PlayerPrefs.GetInt("money");
        buyable = PlayerPrefs.GetInt("buyable");
        earnedCoins = 0;
        music = PlayerPrefs.GetString("music").Equals("on");
	}

    /// <summary>
    /// Polls once per second until both ad types are loaded; bonusCoinsCount is static, so only the
    /// first two readiness events in the process enable the button.
    /// </summary>
    private IEnumerator EnableAdsButtonWhenReady()
    {
        while(!Appodeal.isLoaded(Appodeal.INTERSTITIAL)) {
            yield return wait;
        }
        while (!Appodeal.isLoaded(Appodeal.VIDEO)) {
            yield return wait;
        }
        if(music)
            audioSource.PlayOneShot(audioAdsActivated);
        bonusCoinsCount++;
        if(bonusCoinsCount <= 2)
            adsButton.interactable = true;
    }

    public void ShowAdsPanel() {
        animator.SetBool("popup_ads", true);
    }

    public void Close() {
        animator.SetBool("popup_ads", false);
    }

    public void ShowAds() {
        StartCoroutine(ShowAdsWhenReady());
        animator.SetBool("popup_ads", false);
    }

    /// <summary>
    /// Shows the video without checking that it is loaded, disables the button so it can't be
    /// pressed twice, then waits one frame before polling again.
    /// </summary>
    private IEnumerator ShowAdsWhenReady()
    {
        Appodeal.show(Appodeal.VIDEO);
        adsButton.interactable = false;
        yield return null;
        StartCoroutine(ReInit());
    }

    private IEnumerator ReInit()
    {
        while (!Appodeal.isLoaded(Appodeal.INTERSTITIAL)) {
            yield return wait;
        }
        while (!Appodeal.isLoaded(Appodeal.VIDEO)) {
            yield return wait;
        }
        // Adds a five-second pause before the button can come back after a video.
        yield return new WaitForSeconds(5f);
        if(music)
            audioSource.PlayOneShot(audioAdsActivated);
        bonusCoinsCount++;
        if (bonusCoinsCount <= 2)
            adsButton.interactable = true;
    }
}
