/*
 * Plays whole races in the Main scene. ToRace starts from SelectRace, taps Next, stakes 10 of the
 * 2000 coins and taps Play; each test then moves time on with wait commands, holding an arrow key
 * in the Demo scene. The checks cover the countdown, the snails' movement with their markers and
 * ranks, the finish order, the payout of a won bet and the loss of a lost one, pausing, and the
 * scenery. Prefs given to Start, such as bonusBoost, money or shells, set up each case.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Player;

public class RaceTests
{
    static Runner ToRace(params string[] prefs) => Start("SelectRace", prefs).Enter("tap Next", "slide BetSlider 10", "tap Play");

    /// <summary>
    /// Index i holds racer i + 1, so Snails()[4] is Snail5.
    /// </summary>
    static Transform[] Snails() => Enumerable.Range(1, 5).Select(i => GameObject.Find("Snail" + i).transform).ToArray();

    [Fact]
    public void CountdownShowsThreeTwoOneGoThenStartsTheRace()
    {
        var game = ToRace();
        var mover = Find<SnailMover>("Snails");
        // For each of the first three seconds the countdown shows 3, 2, then 1 while the snails
        // are held back; the fourth second shows GO!, starts the race and scrolls the parallax at
        // -2.
        foreach (var shown in new[] { "3", "2", "1" })
        {
            game.Enter("wait 1");
            Assert.Equal(shown, Text("Countdown"));
            Assert.False(mover.Racing);
        }
        game.Enter("wait 1");
        Assert.Equal("GO!", Text("Countdown"));
        Assert.True(mover.Racing);
        Assert.Equal(-2, Find<FreeParallax>("Parallax").Speed);
        Assert.False(Find<Animator>("PauseButton").bools["pause_up"]);
        game.Enter("wait 1");
        // One second after GO! the text is cleared and the countdown animator is off.
        Assert.Equal("", Text("Countdown"));
        Assert.False(Find<Animator>("Countdown").enabled);
        Assert.True(Find<SpriteRenderer>("Paper5").enabled);
    }

    [Fact]
    public void SnailsRaceToTheFinishWhereTheyAreRecordedThenStop()
    {
        var game = ToRace().Enter("wait 6");
        var snails = Snails();
        float leader = snails.Max(s => s.position.x);
        Assert.All(snails, s => Assert.InRange(s.position.x, 2f, leader));
        Assert.All(snails, s => Assert.Contains(s.Find("Eye").GetComponent<SpriteRenderer>().sprite.name, new[] { "eye", "eye_boost" }));
        Assert.InRange(GameObject.Find("Main Camera").transform.position.x, 1f, leader);
        for (int i = 0; i < 5; i++)
            Assert.Equal(snails[i].position + new Vector3(0.69f, -1 - 0.3f * i), GameObject.Find("Marker" + (i + 1)).transform.position);
        game.Enter("tap PauseButton", "wait 3");
        var places = snails.OrderByDescending(s => s.position.x).ToList();
        // While paused, Rank i sits at height 4 minus its snail's place, compared to one decimal
        // place: the leader's rank is at 4 and the last snail's at 0.
        for (int i = 0; i < 5; i++)
            Assert.Equal(4 - places.IndexOf(snails[i]), GameObject.Find("Rank" + (i + 1)).transform.position.y, 1);
        game.Enter("tap Resume", "wait 30");
        var arrivals = Find<FinishLineScript>("FinishLine").GetResult();
        Assert.Equal(5, arrivals.Distinct().Count());
        // GetResult must list each of the five snails once, and Result1..Result5 show the number
        // after "Snail" in their names: "Snail3" gives "3".
        Assert.Equal(arrivals.Select(snail => snail.name.Substring(5)), Texts("Result"));
        Assert.Equal(0, Find<FreeParallax>("Parallax").Speed);
        // After the finish the parallax stops and the snails must not move during a further
        // second.
        var stopped = snails.Select(s => s.position.x).ToArray();
        game.Enter("wait 1");
        Assert.Equal(stopped, snails.Select(s => s.position.x));
    }

    [Fact]
    public void FavouritesFirstAndSecondWinCoinsByTheirStars()
    {
        // With bonusBoost saved as 200, favourites 1 and 2 are expected to finish first and
        // second.
        var game = ToRace("bonusBoost=200", "bonusCoins=100").Enter("wait 15");
        // Each favourite adds 5 per staked coin if its row has at most one star and 2 otherwise,
        // less 1 in total. Two favourites with one star each give 5 + 5 - 1 = 9, so the stake of
        // 10 pays 90 and leaves 1990 + 90 = 2080 coins.
        int perCoin = (PlayerPrefs.GetInt("RowStat0") <= 1 ? 5 : 2) + (PlayerPrefs.GetInt("RowStat1") <= 1 ? 5 : 2) - 1;
        Assert.Equal(("1", "2"), (Text("Result1"), Text("Result2")));
        Assert.Equal("YOU WON!", Text("ResultText"));
        Assert.Equal("icon_won", Find<Image>("ResultIcon").sprite.name);
        Assert.True(Find<Animator>("ResultPane").enabled);
        Assert.Equal("0", Text("BetCoin"));
        Assert.Equal((1990 + 10 * perCoin).ToString(), Text("Coin"));
        Assert.Equal(1990 + 10 * perCoin, PlayerPrefs.GetInt("money"));
        // CoinsAdded adds the winnings to the saved bonusCoins of 100, and ten CoinEffect objects
        // are expected.
        Assert.Equal((100 + 10 * perCoin).ToString(), Text("CoinsAdded"));
        Assert.Equal(10, Engine.Objects.Count(o => o.name.StartsWith("CoinEffect")));
    }

    [Fact]
    public void WinningsStopAtTheCoinCap()
    {
        // 99990 coins, less the stake of 10, plus the win must stop at 99999.
        Start("SelectRace", "money=99990", "bonusBoost=200").Enter("tap Next", "slide BetSlider 10", "tap Play", "wait 15");
        Assert.Equal("99999", Text("Coin"));
        Assert.Equal(99999, PlayerPrefs.GetInt("money"));
    }

    [Fact]
    public void AnyOtherFinishLosesTheStake()
    {
        // Snail5 and then, 0.1 s later, Snail4 are put at x = 25, so they are expected to finish
        // first and second, ahead of favourites 1 and 2.
        var game = ToRace().Enter("wait 4.5");
        Snails()[4].position = new Vector3(25, -4);
        game.Enter("wait 0.1");
        Snails()[3].position = new Vector3(25, -3);
        game.Enter("wait 2");
        Assert.Equal(("5", "4"), (Text("Result1"), Text("Result2")));
        Assert.Equal("YOU LOST!", Text("ResultText"));
        Assert.Equal("icon_lost", Find<Image>("ResultIcon").sprite.name);
        // The lost stake appears on a cloned LoseCoin text. The shown and saved bet both fall to
        // 0, leaving 1990 coins.
        Assert.Equal("10", Text("LoseCoin(Clone)"));
        Assert.Equal(("0", "0", "1990"), (Text("BetCoin"), PlayerPrefs.GetString("CoinBet"), Text("Coin")));
        Assert.Equal(1990, PlayerPrefs.GetInt("money"));
    }

    [Fact]
    public void RacePickShowsTheFavouritesAndColoursTheirRanks()
    {
        // Bet1Right makes the favourites 3 and 2, shown as "3-2". The first favourite's rank turns
        // green, the second's light blue, and the others stay white.
        Start().Enter("tap Next", "tap Bet1Right", "tap Play");
        Assert.Equal("3-2", Text("RacePickText"));
        Assert.Equal(new Color(.047f, .890f, .086f, 1), Find<Text>("Rank3").color);
        Assert.Equal(new Color(.360f, .901f, .925f, 1), Find<Text>("Rank2").color);
        Assert.Equal(Color.white, Find<Text>("Rank1").color);
    }

    [Fact]
    public void PauseFreezesTheRaceUntilResumeAndMenuLeavesIt()
    {
        // A pause at 2.5 s freezes the countdown, so it still reads 2 after three more seconds.
        var game = ToRace().Enter("wait 2.5", "tap PauseButton", "wait 3");
        Assert.NotNull(GameObject.Find("PausePanel"));
        Assert.Equal("2", Text("Countdown"));
        // Three seconds after Resume the race is on. A second pause holds Snail1 still for two
        // seconds, and one second after the next Resume it has moved on.
        game.Enter("tap Resume", "wait 3", "tap PauseButton");
        Assert.True(Find<SnailMover>("Snails").Racing);
        float x = Snails()[0].position.x;
        game.Enter("wait 2");
        Assert.Equal(x, Snails()[0].position.x);
        game.Enter("tap Resume", "wait 1");
        Assert.True(Snails()[0].position.x > x);
        // Leaving through Menu from the pause panel must return to SelectRace with Time.timeScale
        // at 1.
        game.Enter("tap PauseButton", "tap Menu");
        Assert.Equal("SelectRace", Engine.LoadedScene);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void AgainReturnsToSelectRaceWithNewStars()
    {
        // Again goes back to SelectRace, whose stars must match the newly saved rolls.
        ToRace().Enter("tap Again");
        Assert.Equal("SelectRace", Engine.LoadedScene);
        AssertStarsShowTheSavedRolls();
    }

    [Fact]
    public void SceneryAndBoughtShellsDressTheRace()
    {
        // With shell1 = 1 and shell2 = 0 saved, Snail1 wears ShellFire and Snail2 ShellAir; Snail3
        // has no shell saved and keeps the plain snail sprite.
        var game = ToRace("shell1=1", "shell2=0");
        Assert.Equal(new[] { "ShellFire", "ShellAir", "snail" }, Snails().Take(3).Select(s => s.GetComponent<SpriteRenderer>().sprite.name));
        Assert.Contains(Find<SpriteRenderer>("Background").sprite.name, new[] { "background1", "background2", "background3" });
        float cloud = GameObject.Find("Cloud").transform.position.x;
        game.Enter("wait 1");
        Assert.True(GameObject.Find("Cloud").transform.position.x > cloud);
    }

    [Fact]
    public void EveryFourthRaceIsFollowedByAnInterstitial()
    {
        // The loop runs four races, each left at once through the pause menu. Only after the
        // fourth is the ads_coin flag set. Each Play without a stake costs one coin, so 2000 - 4 =
        // 1996 remain.
        var game = Start();
        for (int race = 1; race <= 4; race++)
        {
            game.Enter("tap Next", "tap Play", "tap PauseButton", "tap Menu", "wait 2");
            Assert.Equal(race == 4, Find<Animator>("Canvas").GetBool("ads_coin"));
        }
        Assert.Equal("1996", Text("Money"));
    }

    [Fact]
    public void DemoArrowKeysDriveTheParallaxAndTheCloudDrifts()
    {
        // Holding LeftArrow for a second sets the parallax speed to 15, RightArrow sets it to -15,
        // and no key sets it back to 0, while the cloud drifts right past 0.25.
        var game = Start("Demo").Enter("wait 1 LeftArrow");
        var parallax = Find<FreeParallax>("Parallax");
        Assert.Equal(15, parallax.Speed);
        game.Enter("wait 1 RightArrow");
        Assert.Equal(-15, parallax.Speed);
        game.Enter("wait 1");
        Assert.Equal(0, parallax.Speed);
        Assert.True(GameObject.Find("Cloud").transform.position.x > 0.25f);
    }
}
