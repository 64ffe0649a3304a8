/*
 * Builds, for each scene name, the objects the game scripts expect, wiring script fields, button
 * listeners, animation clip events and audio sources directly in code. Register fills
 * Engine.Builders; Engine.Load later clears the old objects, calls the matching builder, then
 * wakes the scripts on active objects. Objects come from NewObject at a world position, optionally
 * under a parent; Prefab takes an object back out of Engine.Objects, and objects deactivated here
 * are neither awakened at load nor printed. Clip events given to AddAnimator are sent by name to
 * the scripts on the animator's own object.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene the scripts expect, as Unity's scene files would: the objects by name, their
/// components in order and the references between them. Art and sound are named placeholders.
/// </summary>
static class Scenes
{
    /// <summary>The shells in the order they are bought; Main's shell sprites bear the same names.</summary>
    static readonly string[] shellNames =
        { "ShellAir", "ShellFire", "ShellNature", "ShellWater", "ShellBason", "ShellAdamant", "ShellBurgeon", "ShellCarcanet" };

    public static void Register()
    {
        // The keys must match the names the scripts pass to Application.LoadLevel, because
        // Engine.Load indexes Builders with that name and an unknown one throws.
        Engine.Builders["SelectRace"] = SelectRace;
        Engine.Builders["Menu"] = Menu;
        Engine.Builders["Main"] = MainScene;
        Engine.Builders["Upgrade"] = Upgrade;
        Engine.Builders["Demo"] = Demo;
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
        // One animator serves both scripts. Its 1 s clip sends StopTextAnimation to the canvas's
        // scripts once per second of game time, after about 60 frames at time scale 1, then wraps.
        select.moneyAnimator = reset.canvasAnimator = AddAnimator(canvas, 1, (1, "StopTextAnimation"));
        ads.audioSource = AddAudio(canvas, "redraw");
        AddAudio(canvas, "music");
        var racers = Labels("Racer", 0, 4);
        (select.labelSlot1, select.labelSlot2, select.labelSlot3, select.labelSlot4, select.labelSlot5) = (racers[0], racers[1], racers[2], racers[3], racers[4]);
        // The same Text object is shared, so either script's writes show on one label.
        select.textUserMoney = ads.coinText = Label("Money");
        select.nextRaceText = Label("NextRacePrice");
        var stars = NewObject("Stars").AddComponent<StarManager>();
        stars.starActive = new Sprite("star_on");
        stars.starInactive = new Sprite("star_off");
        stars.rows = new GameObject[5];
        for (int row = 0; row < 5; row++)
        {
            // Row 0 sits at y 4 and row 4 at y 0, with each star one unit further right from x 5.
            stars.rows[row] = NewObject("Stars" + (row + 1), 5, 4 - row);
            for (int star = 0; star < StarManager.STARS; star++)
                NewObject("Star" + (star + 1), 5 + star, 4 - row, stars.rows[row]).AddComponent<Image>().sprite = stars.starInactive;
        }
        select.menuScript = Clouds();
        ads.coinPrefab = NewObject("AdsCoin");
        // Being inactive, the prefab is not awakened at load and is skipped by print.
        ads.coinPrefab.SetActive(false);
        ads.audioAdsActivated = new AudioClip("ads_ready");
        ads.audioCoinAdAdded = new AudioClip("coin");
        ads.audioTest = new AudioClip("test");

        // Both listeners are registered in this order: the race advance first, then the stars.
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
        // The Ads button starts refused, so "tap Ads" reports it as not interactable until a
        // script makes it interactable.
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
        // One effects source is shared by both scripts, so the last PlayOneShot from either is
        // what print shows.
        play.audioSource = bet.audioSource = AddAudio(bets, "effects");
        play.backgroundMusic = AddAudio(bets, "music");
        play.bg_music = new AudioClip("music");
        play.audio_swap = new AudioClip("swap");
        play.audio_bet_change = new AudioClip("bet_change");
        bet.audioUpDown = new AudioClip("up_down");
        var racers = Labels("Racer", 0, 4);
        (play.labelSlot1, play.labelSlot2, play.labelSlot3, play.labelSlot4, play.labelSlot5) = (racers[0], racers[1], racers[2], racers[3], racers[4]);
        play.textUserMoney = Label("Money");
        // With no clip length, Animator.Advance does nothing, so this animator only holds bools.
        play.moneyAnimator = play.textUserMoney.gameObject.AddComponent<Animator>();
        play.textBet = Label("Stake", "0");
        bet.bet1 = Label("TextBet1", "1");
        bet.bet2 = Label("TextBet2", "2");
        play.betSlider = NewObject("BetSlider").AddComponent<Slider>();
        var swap = NewObject("SwapAnim");
        swap.AddComponent<SwapAnimScript>();
        // A 1 s clip sends MidAnim at 0.5 s and Stop at 1 s to SwapAnimScript on the same object.
        // It starts disabled.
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

    static void MainScene()
    {
        var manager = NewObject("GameManager");
        var game = manager.AddComponent<GameManager>();
        AddAudio(manager, "race_music");
        game.coinAudioSource = AddAudio(manager, "crowd");
        game.audioCoinAdded = new AudioClip("coin");
        game.snailBooster = manager.AddComponent<SnailBooster>();

        var mover = game.snailMover = NewObject("Snails").AddComponent<SnailMover>();
        mover.snailBooster = game.snailBooster;
        mover.eyeNormal = new Sprite("eye");
        mover.eyeBoosted = new Sprite("eye_boost");
        game.snails = new GameObject[5];
        mover.snails = new Transform[5];
        mover.rb = new Rigidbody2D[5];
        mover.slots = new Transform[5];
        for (int i = 0; i < 5; i++)
        {
            // Snail i sits at x 0, y -i, so the rows run from y 0 down to y -4, each with a
            // matching Slot at the same place.
            var snail = game.snails[i] = NewObject("Snail" + (i + 1), 0, -i);
            snail.AddComponent<SpriteRenderer>().sprite = new Sprite("snail");
            snail.AddComponent<Collider2D>();
            mover.rb[i] = snail.AddComponent<Rigidbody2D>();
            // Each eye is a child placed at x 0.3, 0.2 above its snail's row.
            NewObject("Eye", 0.3f, 0.2f - i, snail).AddComponent<SpriteRenderer>();
            mover.snails[i] = snail.transform;
            mover.slots[i] = NewObject("Slot" + (i + 1), 0, -i).transform;
        }
        // With a 0.2 by 6 trigger at (25, -2) and the default 1 by 1 snail box, the overlap test
        // needs |dy| < 3.5 and |dx| < 0.6. Every row from y 0 to -4 passes in y, so a snail enters
        // once its x exceeds 24.4. OnTriggerEnter2D then goes to FinishLineScript, once per entry.
        var finish = game.finishLine = NewObject("FinishLine", 25, -2).AddComponent<FinishLineScript>();
        finish.gameManager = game;
        var line = finish.gameObject.AddComponent<Collider2D>();
        line.isTrigger = true;
        line.size = new Vector2(0.2f, 6);
        AddAudio(finish.gameObject, "finish");
        NewObject("Main Camera").AddComponent<CameraMove>().finishLine = finish;

        var countdown = Label("Countdown").gameObject;
        // Count is sent each second to the CountdownTimer added on this same object.
        AddAnimator(countdown, 1, (1, "Count"));
        var timer = countdown.AddComponent<CountdownTimer>();
        timer.snailMover = mover;
        timer.gameManager = game;
        var pauseButton = NewObject("PauseButton");
        var pause = pauseButton.AddComponent<PauseScript>();
        AddButton(pauseButton, pause.Pause);
        pauseButton.AddComponent<Animator>();
        pause.pausePanel = NewObject("PausePanel");
        AddButton(NewObject("Resume", parent: pause.pausePanel), pause.Resume);
        AddButton(NewObject("Menu", parent: pause.pausePanel), pause.Menu);
        // The panel is hidden after its Resume and Menu children are built, so they too are
        // inactive until shown.
        pause.pausePanel.SetActive(false);

        NewObject("Canvas");
        foreach (var name in new[] { "ResultText", "Coin", "BetCoin", "RacePickText" })
            Label(name);
        game.coinsAddedText = Label("CoinsAdded");
        game.resultTexts = Labels("Result", -4, 4);
        // Only the GameObjects of the Rank labels are kept; they sit at x 8, y 4 to 0.
        game.uiRanks = Labels("Rank", 8, 4).Select(rank => rank.gameObject).ToArray();
        // RankSlot i sits at y 5 - i, giving y 4 for slot 1 down to 0 for slot 5.
        game.rankSlots = Enumerable.Range(1, 5).Select(i => NewObject("RankSlot" + i, 10, 5 - i)).ToArray();
        game.resultIcon = NewObject("ResultIcon").AddComponent<Image>();
        game.resultIconWon = new Sprite("icon_won");
        game.resultIconLost = new Sprite("icon_lost");
        game.resultPaneAnimator = NewObject("ResultPane").AddComponent<Animator>();
        game.resultPaneAnimator.enabled = false;
        AddButton("Again", game.Reset);
        // These prefabs are kept out of Engine.Objects, so the frame loop and print ignore them.
        game.coinEffects = Enumerable.Range(1, 3).Select(i => Prefab("CoinEffect" + i)).ToArray();
        foreach (var coinEffect in game.coinEffects)
            coinEffect.AddComponent<Image>().sprite = new Sprite("coin");
        game.coinLoseEffect = Prefab("LoseCoin");
        game.coinLoseEffect.AddComponent<Text>();

        var papers = timer.paperScript = NewObject("Papers").AddComponent<PaperScript>();
        // PaperScript starts disabled; the countdown timer receives it as paperScript.
        papers.enabled = false;
        papers.papers = new SpriteRenderer[5];
        for (int i = 0; i < 5; i++)
        {
            // Papers line up at the finish line's x 25, one per snail row at y -i. Their renderers
            // start off, so print shows them as "off".
            papers.papers[i] = NewObject("Paper" + (i + 1), 25, -i, papers.gameObject).AddComponent<SpriteRenderer>();
            papers.papers[i].sprite = new Sprite("paper");
            papers.papers[i].enabled = false;
        }
        (game.paper1, game.paper2, game.paper3, game.paper4, game.paper5) =
            (papers.papers[0].transform, papers.papers[1].transform, papers.papers[2].transform, papers.papers[3].transform, papers.papers[4].transform);
        var map = NewObject("Map").AddComponent<SnailMapMover>();
        // Marker i is a child of Map and pairs with snail i through the fields below.
        var markers = Enumerable.Range(1, 5).Select(i => NewObject("Marker" + i, parent: map.gameObject).transform).ToArray();
        (map.snail1, map.snail2, map.snail3, map.snail4, map.snail5) = (mover.snails[0], mover.snails[1], mover.snails[2], mover.snails[3], mover.snails[4]);
        (map.snailMap1, map.snailMap2, map.snailMap3, map.snailMap4, map.snailMap5) = (markers[0], markers[1], markers[2], markers[3], markers[4]);
        var shells = NewObject("Shells").AddComponent<ShellChanger>();
        // The sprite array follows shellNames, so sprite index i is shell i.
        shells.shells = shellNames.Select(name => new Sprite(name)).ToArray();
        shells.snails = game.snails;
        var background = NewObject("Background");
        background.AddComponent<SpriteRenderer>();
        background.AddComponent<BackgroundSelector>().sprites = new[] { new Sprite("background1"), new Sprite("background2"), new Sprite("background3") };
        mover.parallax = NewObject("Parallax").AddComponent<FreeParallax>();
        NewObject("Cloud", 0, 4).AddComponent<Mover>();
    }

    static void Upgrade()
    {
        var shop = NewObject("Upgrade");
        var upgrade = shop.AddComponent<UpgradeScript>();
        upgrade.audioSource = shop.AddComponent<AudioSource>();
        upgrade.audioBuy = new AudioClip("buy");
        upgrade.audioBuyFailed = new AudioClip("buy_failed");
        upgrade.audioMusic = new AudioClip("shop_music");
        upgrade.coinText = Label("Coins");
        upgrade.panel = NewObject("Panel");
        upgrade.carcanetAnimator = NewObject("Carcanet").AddComponent<Animator>();
        // Prices pair with shellNames by index: ShellAir costs 3000 and ShellCarcanet 12000. This
        // array must be at least as long as shellNames.
        int[] prices = { 3000, 4000, 5000, 6000, 7500, 9000, 10000, 12000 };
        for (int i = 0; i < shellNames.Length; i++)
        {
            var shell = NewObject(shellNames[i]);
            shell.tag = "Shell";
            // The price is copied into a loop-local variable so each lambda captures its own value
            // rather than the shared loop counter.
            int price = prices[i];
            var buy = AddButton(NewObject("Buy", parent: shell), () => upgrade.Buy(price));
            // The Price label is a child of the Buy button and shows the price as text.
            Label("Price", price.ToString(), buy.gameObject);
        }
        AddButton("Back", upgrade.Back);
        AddButton("CarcanetInfo", upgrade.Carcanet);
        AddButton("Thanks", upgrade.Thanks);
        AddButton("Close", upgrade.Close);
    }

    /// <summary>The parallax asset's demo: arrow keys drive the parallax, a cloud drifts.</summary>
    static void Demo()
    {
        var parallax = NewObject("Parallax").AddComponent<FreeParallax>();
        var demo = NewObject("ParallaxDemo").AddComponent<FreeParallaxDemo>();
        demo.parallax = parallax;
        demo.cloud = NewObject("Cloud", 0, 3);
        // A Rigidbody2D lets the engine move the cloud by its velocity each frame.
        demo.cloud.AddComponent<Rigidbody2D>();
    }

    static GameObject MusicButton(Action toggle, out Sprite musicOn, out Sprite musicOff)
    {
        var music = AddButton("Music", toggle);
        // The button starts with the music_on sprite; the off sprite is only handed out for the
        // script to swap in.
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
        // The world position is set before parenting.
        gameObject.transform.position = new Vector3(x, y);
        gameObject.transform.SetParent(parent?.transform);
        return gameObject;
    }

    /// <summary>An object kept out of the scene, for its clones to join it.</summary>
    static GameObject Prefab(string name)
    {
        var prefab = NewObject(name);
        // Removing the object keeps it out of the frame loop, Load's Awake pass and print.
        Engine.Objects.Remove(prefab);
        return prefab;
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
        // Every button gets an Image first, which print lists once it has a sprite.
        gameObject.AddComponent<Image>();
        var button = gameObject.AddComponent<Button>();
        foreach (var call in onClick)
            button.onClick.AddListener(call);
        return button;
    }

    static Animator AddAnimator(GameObject gameObject, float clipLength, params (float, string)[] clipEvents)
    {
        var animator = gameObject.AddComponent<Animator>();
        // Event times are seconds from the clip start. An event at the clip's length fires each
        // loop just before the clip wraps.
        animator.clipLength = clipLength;
        animator.clipEvents = clipEvents;
        return animator;
    }

    static AudioSource AddAudio(GameObject gameObject, string clip)
    {
        var audio = gameObject.AddComponent<AudioSource>();
        // The source only names its clip; it plays only when a script calls Play.
        audio.clip = new AudioClip(clip);
        return audio;
    }
}
