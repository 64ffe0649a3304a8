/*
 * Drives the Menu scene as a player would. Each test starts fresh through Player.Start, taps Next
 * in SelectRace and then sends tap, slide and wait commands to the Runner, reading back texts,
 * saved prefs and scene objects. Several things must carry over from SelectRace: the field of five
 * racers, the cloud positions and the coin total. The stake slider lowers the shown coins without
 * saving them until Play. The two favourite numbers step within 1 to 5 without ever sharing a
 * value.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Player;

public class MenuTests
{
    static Runner ToMenu() => Start().Enter("tap Next");

    /// <summary>
    /// Used before and after a scene change; the cloud may drift by at most 0.01 in between, so it
    /// must keep its place rather than restart.
    /// </summary>
    static float Cloud1X() => GameObject.Find("Cloud1").transform.position.x;

    [Fact]
    public void MenuShowsTheFieldCoinsAndBetsFollowsTheMusicAndTheClouds()
    {
        // Music is saved as off before the start, so the menu's music begins silent, and the Music
        // tap must start it and save "on".
        var game = Start("SelectRace", "music=off").Enter("wait 1");
        var field = Texts("Racer");
        float cloud = Cloud1X();
        game.Enter("tap Next");
        Assert.Equal(field, Texts("Racer"));
        // A fresh start shows 2000 coins, no stake and favourites 1 and 2.
        Assert.Equal(new[] { "2000", "0", "1", "2" }, new[] { "Money", "Stake", "TextBet1", "TextBet2" }.Select(Text));
        Assert.InRange(Cloud1X(), cloud, cloud + 0.01f);
        var music = Find<PlayScript>("Bets").backgroundMusic;
        Assert.False(music.isPlaying);
        game.Enter("tap Music");
        Assert.True(music.isPlaying);
        Assert.Equal("on", PlayerPrefs.GetString("music"));
    }

    [Fact]
    public void StakeComesOffTheShownCoinsAndLeavesAtLeastOne()
    {
        // Sliding to 30 shows 2000 - 30 = 1970 coins, while the saved money stays 2000 until Play.
        var game = ToMenu().Enter("slide BetSlider 30");
        Assert.Equal("30", Text("Stake"));
        Assert.Equal("1970", Text("Money"));
        Assert.Equal(2000, PlayerPrefs.GetInt("money"));
        // A slide to the whole 2000 is held to 1999, so one coin is left.
        game.Enter("slide BetSlider 2000");
        Assert.Equal("1999", Text("Stake"));
        Assert.Equal("1", Text("Money"));
        Assert.Equal(1999, Find<Slider>("BetSlider").value);
    }

    [Fact]
    public void FavouritesStepWithinOneToFiveAndNeverMeet()
    {
        var game = ToMenu();
        // Each row is a tap and the favourites it must leave. A step onto the other favourite
        // jumps past it: Bet1Right takes 1 to 3 while 2 is held. A step with nowhere to go inside
        // 1..5 changes nothing: Bet1Right at 4 stays 4 while 5 is held.
        foreach (var (tap, bet1, bet2) in new[] {
            ("Bet1Left", "1", "2"), ("Bet2Left", "1", "2"), ("Bet1Right", "3", "2"), ("Bet2Right", "3", "4"),
            ("Bet2Right", "3", "5"), ("Bet2Right", "3", "5"), ("Bet1Right", "4", "5"), ("Bet1Right", "4", "5"),
            ("Bet2Left", "4", "3"), ("Bet1Left", "2", "3"), ("Bet2Left", "2", "1"), ("Bet1Left", "2", "1"),
            ("Bet2Left", "2", "1") })
        {
            game.Enter("tap " + tap);
            Assert.Equal((bet1, bet2), (Text("TextBet1"), Text("TextBet2")));
        }
    }

    [Fact]
    public void SwapExchangesTheFavouritesOnce()
    {
        // The swap animator is on right after the tap and off one second later; the favourites
        // read 2 and 1 after a further second.
        var game = ToMenu().Enter("tap Swap");
        var swap = Find<Animator>("SwapAnim");
        Assert.True(swap.enabled);
        game.Enter("wait 1");
        Assert.False(swap.enabled);
        game.Enter("wait 1");
        Assert.Equal(("2", "1"), (Text("TextBet1"), Text("TextBet2")));
    }

    [Fact]
    public void PlaySavesTheBetAndStartsTheRace()
    {
        var game = ToMenu();
        var field = Texts("Racer");
        // Bet1Right turns 1 and 2 into 3 and 2, and Swap turns them into 2 and 3. These are saved
        // with the stake of 30, and money drops to 2000 - 30 = 1970 only once Play is tapped.
        game.Enter("slide BetSlider 30", "tap Bet1Right", "tap Swap", "wait 1", "tap Play");
        Assert.Equal("Main", Engine.LoadedScene);
        Assert.Equal(field, SavedField());
        Assert.Equal(1970, PlayerPrefs.GetInt("money"));
        Assert.Equal(("30", "2", "3"), (PlayerPrefs.GetString("CoinBet"), PlayerPrefs.GetString("Bet1"), PlayerPrefs.GetString("Bet2")));
    }

    [Fact]
    public void PlayWithoutAStakeStakesOneCoin()
    {
        // Without a slider move the stake is 0, so Play stakes one coin instead and saves 1999.
        ToMenu().Enter("tap Play");
        Assert.Equal(1999, PlayerPrefs.GetInt("money"));
        Assert.Equal("1", PlayerPrefs.GetString("CoinBet"));
    }

    [Fact]
    public void BackKeepsTheCloudsAndTheField()
    {
        var game = ToMenu().Enter("wait 1");
        var field = Texts("Racer");
        float cloud = Cloud1X();
        game.Enter("tap Back");
        Assert.Equal("SelectRace", Engine.LoadedScene);
        Assert.Equal(field, Texts("Racer"));
        Assert.InRange(Cloud1X(), cloud, cloud + 0.01f);
    }
}
