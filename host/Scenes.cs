using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene the scripts expect, as Unity's scene files would: the objects by name, their
/// components in order and the references between them. Art and sound are named placeholders.
/// </summary>
static class Scenes
{
    public static void Register()
    {
        Engine.Builders["SelectRace"] = SelectRace;
        Engine.Builders["Menu"] = Menu;
        Engine.Builders["Main"] = () => { };
        Engine.Builders["Upgrade"] = () => { };
    }

    static void SelectRace()
    {
        var canvas = NewObject("Canvas");
        var select = canvas.AddComponent<SelectRaceScript>();
        var ads = canvas.AddComponent<AdsManager>();
        var credits = canvas.AddComponent<CreditsScript>();
        var popup = canvas.AddComponent<PopupScript>();
        var reset = canvas.AddComponent<ResetScript>();
        var buy = canvas.AddComponent<BuyScript>();
        ads.canvas = canvas.AddComponent<Canvas>();
        select.moneyAnimator = reset.canvasAnimator = AddAnimator(canvas, 1, (1, "StopTextAnimation"));
        ads.audioSource = AddAudio(canvas, "redraw");
        AddAudio(canvas, "music");
        var racers = Labels("Racer", 0, 4);
        (select.labelSlot1, select.labelSlot2, select.labelSlot3, select.labelSlot4, select.labelSlot5) = (racers[0], racers[1], racers[2], racers[3], racers[4]);
        select.textUserMoney = ads.coinText = Label("Money");
        select.nextRaceText = Label("NextRacePrice");
        var stars = NewObject("Stars").AddComponent<StarManager>();
        stars.starActive = new Sprite("star_on");
        stars.starInactive = new Sprite("star_off");
        stars.rows = new GameObject[5];
        for (int row = 0; row < 5; row++)
        {
            stars.rows[row] = NewObject("Stars" + (row + 1), 5, 4 - row);
            for (int star = 0; star < StarManager.STARS; star++)
                NewObject("Star" + (star + 1), 5 + star, 4 - row, stars.rows[row]).AddComponent<Image>().sprite = stars.starInactive;
        }
        select.menuScript = Clouds();
        ads.coinPrefab = NewObject("AdsCoin");
        ads.coinPrefab.SetActive(false);
        ads.audioAdsActivated = new AudioClip("ads_ready");
        ads.audioCoinAdAdded = new AudioClip("coin");
        ads.audioTest = new AudioClip("test");

        AddButton("NextRace", select.NextRace, stars.Next);
        AddButton("Next", select.Next);
        select.btnMusic = MusicButton(select.ToggleMusic, out select.music_on, out select.music_off);
        AddButton("Quit", select.Quit);
        AddButton("Credits", credits.Open);
        AddButton("CreditsClose", credits.Close);
        AddButton("ErrorClose", popup.Close);
        AddButton("Reset", reset.Open);
        AddButton("ResetYes", reset.Reset);
        AddButton("ResetNo", reset.Close);
        AddButton("Upgrade", buy.Open);
        ads.adsButton = AddButton("Ads", ads.ShowAdsPanel);
        ads.adsButton.interactable = false;
        AddButton("AdsYes", ads.ShowAds);
        AddButton("AdsNo", ads.Close);
    }

    static void Menu()
    {
        var bets = NewObject("Bets");
        var play = bets.AddComponent<PlayScript>();
        var bet = bets.AddComponent<BetScript>();
        play.audioSource = bet.audioSource = AddAudio(bets, "effects");
        play.backgroundMusic = AddAudio(bets, "music");
        play.bg_music = new AudioClip("music");
        play.audio_swap = new AudioClip("swap");
        play.audio_bet_change = new AudioClip("bet_change");
        bet.audioUpDown = new AudioClip("up_down");
        var racers = Labels("Racer", 0, 4);
        (play.labelSlot1, play.labelSlot2, play.labelSlot3, play.labelSlot4, play.labelSlot5) = (racers[0], racers[1], racers[2], racers[3], racers[4]);
        play.textUserMoney = Label("Money");
        play.moneyAnimator = play.textUserMoney.gameObject.AddComponent<Animator>();
        play.textBet = Label("Stake", "0");
        bet.bet1 = Label("TextBet1", "1");
        bet.bet2 = Label("TextBet2", "2");
        play.betSlider = NewObject("BetSlider").AddComponent<Slider>();
        var swap = NewObject("SwapAnim");
        swap.AddComponent<SwapAnimScript>();
        play.swapAnimator = AddAnimator(swap, 1, (0.5f, "MidAnim"), (1, "Stop"));
        play.swapAnimator.enabled = false;
        play.menuScript = Clouds();

        AddButton("Play", play.Play);
        AddButton("Back", play.Back);
        play.btnMusic = MusicButton(play.ToggleMusic, out play.music_on, out play.music_off);
        AddButton("Swap", play.Swap);
        AddButton("Bet1Left", bet.BetSlot1Left);
        AddButton("Bet1Right", bet.BetSlot1Right);
        AddButton("Bet2Left", bet.BetSlot2Left);
        AddButton("Bet2Right", bet.BetSlot2Right);
    }

    static GameObject MusicButton(Action toggle, out Sprite musicOn, out Sprite musicOff)
    {
        var music = AddButton("Music", toggle);
        music.image.sprite = musicOn = new Sprite("music_on");
        musicOff = new Sprite("music_off");
        return music.gameObject;
    }

    /// <summary>The drifting clouds of SelectRace and Menu, listed in the same order in both.</summary>
    static MenuScript Clouds()
    {
        var clouds = NewObject("Clouds").AddComponent<MenuScript>();
        clouds.clouds = new Transform[3];
        for (int i = 0; i < clouds.clouds.Length; i++)
            clouds.clouds[i] = NewObject("Cloud" + (i + 1), 6 * i - 6, 3 + i % 2).transform;
        return clouds;
    }

    static GameObject NewObject(string name, float x = 0, float y = 0, GameObject parent = null)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.position = new Vector3(x, y);
        gameObject.transform.SetParent(parent?.transform);
        return gameObject;
    }

    static Text Label(string name, string text = "", GameObject parent = null)
    {
        var label = NewObject(name, parent: parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>Five labels, prefix1 to prefix5, one under another.</summary>
    static Text[] Labels(string prefix, float x, float y)
    {
        var labels = new Text[5];
        for (int i = 0; i < labels.Length; i++)
            (labels[i] = Label(prefix + (i + 1))).transform.position = new Vector3(x, y - i);
        return labels;
    }

    static Button AddButton(string name, params Action[] onClick) => AddButton(NewObject(name), onClick);

    static Button AddButton(GameObject gameObject, params Action[] onClick)
    {
        gameObject.AddComponent<Image>();
        var button = gameObject.AddComponent<Button>();
        foreach (var call in onClick)
            button.onClick.AddListener(call);
        return button;
    }

    static Animator AddAnimator(GameObject gameObject, float clipLength, params (float, string)[] clipEvents)
    {
        var animator = gameObject.AddComponent<Animator>();
        animator.clipLength = clipLength;
        animator.clipEvents = clipEvents;
        return animator;
    }

    static AudioSource AddAudio(GameObject gameObject, string clip)
    {
        var audio = gameObject.AddComponent<AudioSource>();
        audio.clip = new AudioClip(clip);
        return audio;
    }
}
