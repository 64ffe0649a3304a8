/*
 * Checks the SelectRace scene, where the five racers are drawn and can be redrawn for coins. It
 * also covers the music switch, the credits, reset, error and ads popups, and Next, which leads to
 * Menu. Most tests run inside the test process through Player.Start. One test runs the separate
 * Host program twice in a temporary folder to show that coins and field survive a program restart
 * through its PlayerPrefs.txt file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Player;

public class SelectRaceTests
{
    [Fact]
    public void FirstStartGivesCoinsAFreeFieldMusicAndStars()
    {
        // A first start saves 2000 coins and music set to on, draws five different racers and
        // prices a redraw at 2. The second AudioSource on the Canvas, which plays the music, is
        // playing.
        Start();
        Assert.Equal("2000", Text("Money"));
        Assert.Equal(2000, PlayerPrefs.GetInt("money"));
        Assert.Equal(5, Texts("Racer").Distinct().Count());
        Assert.Equal("2", Text("NextRacePrice"));
        Assert.Equal("on", PlayerPrefs.GetString("music"));
        Assert.True(GameObject.Find("Canvas").GetComponents<AudioSource>()[1].isPlaying);
        AssertStarsShowTheSavedRolls();
    }

    [Fact]
    public void RedrawChargesItsPriceForANewFieldAndStars()
    {
        // With buyable = 1 the redraw costs 4, taking 2000 to 1996 and drawing a new field that
        // still has five distinct racers.
        var game = Start("SelectRace", "buyable=1");
        var field = Texts("Racer");
        game.Enter("tap NextRace");
        Assert.NotEqual(field, Texts("Racer"));
        Assert.Equal(5, Texts("Racer").Distinct().Count());
        Assert.Equal("1996", Text("Money"));
        Assert.Equal(1996, PlayerPrefs.GetInt("money"));
        AssertStarsShowTheSavedRolls();
    }

    [Fact]
    public void RedrawWithFewerCoinsThanItsPriceOnlyShowsTheErrorPopup()
    {
        // With only 1 coin a redraw raises popup_error and nothing else: field and coins stay, and
        // ErrorClose lowers the flag.
        var game = Start("SelectRace", "money=1");
        var field = Texts("Racer");
        var popups = Find<Animator>("Canvas");
        game.Enter("tap NextRace");
        Assert.True(popups.GetBool("popup_error"));
        Assert.Equal(field, Texts("Racer"));
        Assert.Equal("1", Text("Money"));
        Assert.Equal(1, PlayerPrefs.GetInt("money"));
        game.Enter("tap ErrorClose");
        Assert.False(popups.GetBool("popup_error"));
    }

    [Fact]
    public void MusicButtonSwitchesAndSavesTheMusic()
    {
        var game = Start();
        // Music toggles this source, swaps the button's sprite and saves "on" or "off".
        var music = GameObject.Find("Canvas").GetComponents<AudioSource>()[1];
        game.Enter("tap Music");
        Assert.False(music.isPlaying);
        Assert.Equal("music_off", Find<Image>("Music").overrideSprite.name);
        Assert.Equal("off", PlayerPrefs.GetString("music"));
        game.Enter("tap Music");
        Assert.True(music.isPlaying);
        Assert.Equal("music_on", Find<Image>("Music").overrideSprite.name);
        Assert.Equal("on", PlayerPrefs.GetString("music"));
    }

    [Fact]
    public void NextSavesTheFieldThatLaterStartsShow()
    {
        var game = Start();
        var field = Texts("Racer");
        game.Enter("tap Next");
        Assert.Equal("Menu", Engine.LoadedScene);
        Assert.Equal(field, SavedField());
        // A new Runner is built without clearing the prefs, so it must show the saved field
        // instead of drawing a new one.
        new Runner("SelectRace");
        Assert.Equal(field, Texts("Racer"));
    }

    [Fact]
    public void AProgramStartKeepsTheCoinsAndFieldOfTheLastRun()
    {
        var folder = Directory.CreateTempSubdirectory().FullName;
        // Runs Host.dll as its own process with the temporary folder as working directory. It
        // writes the commands to the process's input and closes it, which lets the host end; it
        // then returns everything printed.
        string Host(string input)
        {
            var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll"))
            { WorkingDirectory = folder, RedirectStandardInput = true, RedirectStandardOutput = true };
            using var host = Process.Start(start);
            host.StandardInput.Write(input);
            host.StandardInput.Close();
            return host.StandardOutput.ReadToEnd();
        }
        // The first run pays 2 for a redraw and taps Next, saving 1998 coins and the field. The
        // second run prints the scene, which must show those coins and every saved racer.
        Host("tap NextRace\ntap Next\n");
        var saved = File.ReadAllLines(Path.Combine(folder, "PlayerPrefs.txt"));
        var output = Host("print\n");
        Assert.Contains("Money x=0 y=0: Text \"1998\"", output);
        foreach (var racer in saved.Where(line => line.StartsWith("Racer")))
            Assert.Contains($"Text \"{racer.Substring(7)}\"", output);
        Directory.Delete(folder, true);
    }

    [Fact]
    public void CreditsAndResetPopupsResetAndQuit()
    {
        // Credits and Reset open their popups and the close buttons lower them. ResetNo keeps the
        // 50 coins. ResetYes reloads SelectRace with 2000 coins and a redraw price of 2, as on a
        // first start. Quit sets Engine.Quitting.
        var game = Start("SelectRace", "money=50", "buyable=2");
        var popups = Find<Animator>("Canvas");
        game.Enter("tap Credits");
        Assert.True(popups.GetBool("popup_credits"));
        game.Enter("tap CreditsClose", "tap Reset");
        Assert.False(popups.GetBool("popup_credits"));
        Assert.True(popups.GetBool("popup_reset"));
        game.Enter("tap ResetNo");
        Assert.False(popups.GetBool("popup_reset"));
        Assert.Equal(50, PlayerPrefs.GetInt("money"));
        game.Enter("tap Reset", "tap ResetYes");
        Assert.Equal("SelectRace", Engine.LoadedScene);
        Assert.Equal("2000", Text("Money"));
        Assert.Equal("2", Text("NextRacePrice"));
        game.Enter("tap Quit");
        Assert.True(Engine.Quitting);
    }

    [Fact]
    public void AdsPayTwiceOnTheCoinsOfTheMoment()
    {
        var game = Start("SelectRace", "buyable=1");
        var ads = Find<Button>("Ads");
        // The Ads button is off at first and becomes usable within three seconds.
        Assert.False(ads.interactable);
        game.Enter("tap NextRace", "wait 3", "tap Ads");
        Assert.True(Find<Animator>("Canvas").GetBool("popup_ads"));
        game.Enter("tap AdsNo");
        Assert.False(Find<Animator>("Canvas").GetBool("popup_ads"));
        game.Enter("tap Ads", "tap AdsYes");
        // Each AdsYes adds 460: 1996 after the redraw becomes 2456, and the second reward makes it
        // 2916.
        Assert.Equal("2456", Text("Money"));
        Assert.Equal(2456, PlayerPrefs.GetInt("money"));
        Assert.False(ads.interactable);
        // After a reward the button stays off for at least five seconds and is usable again by
        // seven; after the second reward it stays off even ten seconds later.
        game.Enter("wait 5");
        Assert.False(ads.interactable);
        game.Enter("wait 2", "tap Ads", "tap AdsYes", "wait 10");
        Assert.Equal("2916", Text("Money"));
        Assert.False(ads.interactable);
    }

    [Fact]
    public void AdRewardStopsAtTheCoinCap()
    {
        // 99950 plus the ad reward must stop at 99999.
        Start("SelectRace", "money=99950").Enter("wait 3", "tap Ads", "tap AdsYes");
        Assert.Equal("99999", Text("Money"));
        Assert.Equal(99999, PlayerPrefs.GetInt("money"));
    }
}
