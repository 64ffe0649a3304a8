/*
 * Runs the race scene's bets, live rankings and payout. Start loads money, per-snail stats, racer
 * names and the two bets from PlayerPrefs, colours the ranking labels for the bets and starts
 * music. While racing, Update slides each label toward the slot that matches its snail's place.
 * FinishLineScript calls ShowResultPane as snails finish. With exactly two finishers the bet is
 * judged, and the win or loss coroutines animate coins and write the new balance and zeroed bet
 * back to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Cap on the balance; each payout step clamps to it.
    /// </summary>
    public const int MAX_COIN = 99999;

    private AudioSource[] source;
    public AudioSource coinAudioSource;
    public AudioClip audioCoinAdded;

    private bool musicOn;

    public GameObject[] snails;
    public GameObject[] uiRanks;
    public GameObject[] rankSlots;
    public Text[] resultTexts;
    public SnailBooster snailBooster;

    private Text resultText;
    private Text coinBet;
    private Text coin;

    public Transform paper1;
    public Transform paper2;
    public Transform paper3;
    public Transform paper4;
    public Transform paper5;

    public SnailMover snailMover;
    public FinishLineScript finishLine;

    public Animator resultPaneAnimator;

    private string userBet1;
    private string userBet2;
    private int intUserBet1;
    private int intUserBet2;
    private int money;

    public Image resultIcon;
    public Sprite resultIconLost;
    public Sprite resultIconWon;

    public Text coinsAddedText;
    public GameObject[] coinEffects;

    private GameObject canvas;

    public int _coinBet;
    private int coinsAdded;
    public GameObject coinLoseEffect;

    /// <summary>
    /// Per-snail stat read from RowStat keys. GetWinCoin pays more for a bet on a snail whose stat
    /// is 1 or less.
    /// </summary>
    private int[] status;

    public void Reset()
    {
        StarManager.started = false;
        Application.LoadLevel("SelectRace");
    }

    // Use this for initialization
    void Start()
    {
        money = PlayerPrefs.GetInt("money");

        // Sized from snails, so index i belongs to bet number i+1.
        status = new int[snails.Length];
        for (int i = 0; i < status.Length; i++)
        {
            status[i] = PlayerPrefs.GetInt("RowStat" + i);
        }

        for (int i = 0; i < uiRanks.Length; i++)
        {
            // Labels read "rank name", and HighlightBets matches the bets against this text.
            uiRanks[i].GetComponent<Text>().text = (i + 1) + " " + PlayerPrefs.GetString("Racer" + (i + 1));
        }

        resultText = GameObject.Find("ResultText").GetComponent<Text>();
        coin = GameObject.Find("Coin").GetComponent<Text>();
        coin.text = money + string.Empty;
        coinBet = GameObject.Find("BetCoin").GetComponent<Text>();
        coinBet.text = PlayerPrefs.GetString("CoinBet");

        musicOn = PlayerPrefs.GetString("music").Equals("on");

        // Two AudioSources are expected on this object, and both start only when the music setting
        // is on.
        source = GetComponents<AudioSource>();
        if (musicOn)
        {
            source[0].Play();
        }

        if (musicOn)
        {
            source[1].Play();
        }

        userBet1 = PlayerPrefs.GetString("Bet1");
        userBet2 = PlayerPrefs.GetString("Bet2");
        // Bets are stored as strings. int.Parse throws on a missing or non-numeric value, which
        // would end Start before HighlightBets runs.
        intUserBet1 = int.Parse(userBet1);
        intUserBet2 = int.Parse(userBet2);

        HighlightBets();
        UpdateInterstitialAds();
    }

    private void UpdateInterstitialAds()
    {
        AdsManager.interstitialCount++;
        AdsManager.bonusCoinsCount = 0;
    }

    /// <summary>
    /// Labels are matched by substring, and the second loop runs after the first. A label
    /// containing both bets therefore ends up in the second bet's colour. Also caches the canvas
    /// and the bet amount that the coin coroutines count down.
    /// </summary>
    private void HighlightBets()
    {
        for (int i = 0; i < uiRanks.Length; i++)
        {
            if (uiRanks[i].GetComponent<Text>().text.Contains(userBet1))
            {
                uiRanks[i].GetComponent<Text>().color = new Color(.047f, .890f, .086f, 1);
            }
        }

        for (int i = 0; i < uiRanks.Length; i++)
        {
            if (uiRanks[i].GetComponent<Text>().text.Contains(userBet2))
            {
                uiRanks[i].GetComponent<Text>().color = new Color(.360f, .901f, .925f, 1);
            }
        }

        GameObject.Find("RacePickText").GetComponent<Text>().text = userBet1 + "-" + userBet2;
        canvas = GameObject.Find("Canvas");
        _coinBet = int.Parse(PlayerPrefs.GetString("CoinBet"));
    }

    /// <summary>
    /// Called with the growing finish list and fills one result text per finisher, so resultTexts
    /// needs an entry for every position the list can reach.
    /// </summary>
    public void ShowResultPane(List<GameObject> results)
    {

        if (!resultPaneAnimator.enabled)
        {
            resultPaneAnimator.enabled = true;
        }

        //result
        for (int i = 0; i < results.Count; i++)
        {
            if (results[i] != null)
            {
                // Takes the single character at index 5: an object named Snail3 yields 3, the form
                // the bets are stored in.
                resultTexts[i].text = results[i].name.Substring(5, 1);
            }
        }

        // The bet is judged once, when the second finisher arrives. Later calls only update the
        // result texts.
        if (results.Count == 2)
        {
            string bet1 = PlayerPrefs.GetString("Bet1");
            string bet2 = PlayerPrefs.GetString("Bet2");
            string result1 = results[0].name.Substring(5, 1);
            string result2 = results[1].name.Substring(5, 1);
            // Both places must match in order, so a bet of 2-4 against a finish of 4-2 loses.
            if (bet1.Equals(result1) && bet2.Equals(result2))
            {
                resultText.text = "YOU WON!";
                resultIcon.sprite = resultIconWon;
                StartCoroutine(ShowWinCoinEffect());
            }//YOU LOST
            else
            {
                resultText.text = "YOU LOST!";
                resultIcon.sprite = resultIconLost;
                StartCoroutine(ShowLoseCoinEffect());
            }
        }
    }

    /// <summary>
    /// Waits a second, then starts one coin coroutine per bet coin with growing delays. The delay
    /// starts at 0.1 and gains 0.01 to 0.02 per coin, so three coins land around 0.11, 0.13 and
    /// 0.15 seconds later. The displayed tally starts from the booster bonus, which is not added to
    /// money here.
    /// </summary>
    private IEnumerator ShowWinCoinEffect()
    {
        yield return new WaitForSeconds(1f);
        float delay = .1f;
        coinsAdded = snailBooster.BoostedCoin;
        for (int i = 0; i < _coinBet; i++)
        {
            delay += Random.Range(.01f, .02f);
            StartCoroutine(InitCoinCoRoutine(coinEffects[Random.Range(0, coinEffects.Length)], delay));
        }
    }

    /// <summary>
    /// Shows the lost amount as an effect under the canvas, then zeroes the saved and displayed
    /// bet.
    /// </summary>
    private IEnumerator ShowLoseCoinEffect()
    {
        yield return new WaitForSeconds(1f);
        GameObject _coin = Instantiate(coinLoseEffect, coinLoseEffect.transform.position, coinLoseEffect.transform.rotation) as GameObject;
        _coin.GetComponent<Text>().text = PlayerPrefs.GetString("CoinBet");
        _coin.transform.SetParent(canvas.transform);
        PlayerPrefs.SetString("CoinBet", "0");
        coinBet.text = "0";
    }

    /// <summary>
    /// Each run pays out one bet coin. It counts the displayed bet down by one, adds GetWinCoin to
    /// both the tally and the balance, saves the balance and spawns a coin effect.
    /// </summary>
    private IEnumerator InitCoinCoRoutine(GameObject coinEffect, float delay)
    {
        yield return new WaitForSeconds(delay);

        if (musicOn)
        {
            coinAudioSource.PlayOneShot(audioCoinAdded);
        }

        coinBet.text = (--_coinBet) + string.Empty;

        int wonCoin = GetWinCoin();

        coinsAdded += wonCoin;

        // Adds first, then clamps: 99995 plus 9 gives 100004, which is stored as 99999.
        if ((money += wonCoin) >= MAX_COIN)
        {
            money = MAX_COIN;
        }

        coin.text = money + string.Empty;
        coinsAddedText.text = string.Empty + coinsAdded;
        // Saved from the displayed text, which already holds the clamped balance.
        PlayerPrefs.SetInt("money", int.Parse(coin.text));
        PlayerPrefs.SetString("CoinBet", "0");

        GameObject _coin = Instantiate(coinEffect, coinEffect.transform.position, coinEffect.transform.rotation) as GameObject;
        _coin.transform.SetParent(canvas.transform);
    }

    public IEnumerator StopSnailsCoRoutine()
    {
        // Lets snails keep moving for five seconds after the fifth finisher. Ending the race also
        // freezes the rank labels in Update.
        yield return new WaitForSeconds(5f);
        snailMover.Racing = false;
    }

    /// <summary>
    /// Reward per bet coin. Each bet adds 5 if its snail's stat is 1 or less, else 2, and 1 is
    /// taken off the total. Two low-stat picks pay 9, one of each pays 6, and two high-stat picks
    /// pay 3.
    /// </summary>
    private int GetWinCoin()
    {
        int coinReward = 0;
        if (status[intUserBet1 - 1] <= 1)
        {
            coinReward += 5;
        }
        else
        {
            coinReward += 2;
        }

        if (status[intUserBet2 - 1] <= 1)
        {
            coinReward += 5;
        }
        else
        {
            coinReward += 2;
        }
        return coinReward - 1;
    }

    // Update is called once per frame
    void Update()
    {
        if (!snailMover.Racing)
        {
            return;
        }

        float[] posX = new float[snails.Length];
        for (int k = 0; k < posX.Length; k++)
        {
            posX[k] = snails[k].transform.position.x;
        }

        // Sorted ascending, so j = 0 is the rearmost snail and goes to the last rank slot, while
        // the leader goes to slot 0.
        System.Array.Sort(posX);
        for (int j = 0; j < posX.Length; j++)
        {
            for (int k = 0; k < snails.Length; k++)
            {
                // Snails are matched by exact x, so two snails at the same x both head for the
                // same slot.
                if (posX[j] == snails[k].transform.position.x)
                {
                    // Moving 5% of the remaining distance each frame gives a smooth slide rather
                    // than a jump.
                    uiRanks[k].transform.position = new Vector3(Mathf.Lerp(uiRanks[k].transform.position.x, rankSlots[rankSlots.Length - j - 1].transform.position.x, .05f),
                                                                Mathf.Lerp(uiRanks[k].transform.position.y, rankSlots[rankSlots.Length - j - 1].transform.position.y, .05f), 0);
                }
            }
        }
    }

    public void StartParallax()
    {
        // Started when the countdown reaches GO. StopParallax zeroes it whenever a collider enters
        // the finish.
        snailMover.parallax.Speed = -2f;
    }

    public void StopParallax()
    {
        snailMover.parallax.Speed = 0f;
    }
}
