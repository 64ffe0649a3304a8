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
        Engine.Builders["Menu"] = () => { };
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
        var music = AddButton("Music", select.ToggleMusic);
        music.image.sprite = select.music_on = new Sprite("music_on");
        select.music_off = new Sprite("music_off");
        select.btnMusic = music.gameObject;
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
