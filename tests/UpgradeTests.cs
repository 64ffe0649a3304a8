/*
 * Checks the Upgrade shop reached from SelectRace. The shells, found by their Shell tag, go on
 * sale one at a time. Each purchase spends coins, plays a sound, and saves the next index along
 * with the shell and bonus prefs. Once every shell is bought, the carcanet view shows. The helpers
 * read which shell buttons can be pressed and which int values are saved under given keys.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Player;

public class UpgradeTests
{
    /// <summary>
    /// The order FindGameObjectsWithTag returns is the sale order: index 0 is the first shell on
    /// sale.
    /// </summary>
    static GameObject[] Shells() => GameObject.FindGameObjectsWithTag("Shell");

    static bool[] Interactable() => Shells().Select(shell => shell.GetComponentInChildren<Button>().interactable).ToArray();

    static int[] Saved(params string[] keys) => keys.Select(key => PlayerPrefs.GetInt(key)).ToArray();

    [Fact]
    public void ShopOpensWithTheCoinsAndOnlyTheFirstShellForSale()
    {
        Start("SelectRace", "money=8000").Enter("tap Upgrade");
        Assert.Equal("Upgrade", Engine.LoadedScene);
        Assert.Equal("8000", Text("Coins"));
        Assert.Equal(new[] { true, false, false, false, false, false, false, false }, Interactable());
        // The default of -1 shows that buyable is really saved as 0 on entering the shop, not
        // merely missing.
        Assert.Equal(0, PlayerPrefs.GetInt("buyable", -1));
        Assert.True(Find<AudioSource>("Upgrade").isPlaying);
    }

    [Fact]
    public void BuyingPaysForTheShellAndPutsTheNextOnSale()
    {
        // ShellFire is not yet on sale, so only the ShellAir tap buys: 8000 - 3000 = 5000, and the
        // next button becomes the only one enabled.
        var game = Start("SelectRace", "money=8000").Enter("tap Upgrade", "tap ShellFire", "tap ShellAir");
        var sound = Find<AudioSource>("Upgrade");
        Assert.Equal("5000", Text("Coins"));
        Assert.Equal("buy", sound.lastOneShot.name);
        Assert.Equal("BOUGHT", Shells()[0].GetComponentInChildren<Text>().text);
        Assert.Equal(new[] { false, true, false, false, false, false, false, false }, Interactable());
        Assert.Equal(new[] { 5000, 1, 0, -1, 0, 5 }, Saved("money", "buyable", "shell1", "shell2", "bonusCoins", "bonusBoost"));
        game.Enter("tap ShellFire");
        // ShellFire then costs 4000, leaving 1000, and saves bonusCoins 50. The newest shell goes
        // to shell1 (1) and the earlier one moves to shell2 (0).
        Assert.Equal(new[] { 1000, 2, 1, 0, 50, 5 }, Saved("money", "buyable", "shell1", "shell2", "bonusCoins", "bonusBoost"));
        Assert.Equal("ShellNature", Shells().Single(shell => shell.GetComponentInChildren<Button>().interactable).name);
        // With 1000 coins left, ShellNature fails: the buy_failed sound plays and nothing is
        // saved.
        game.Enter("tap ShellNature");
        Assert.Equal("buy_failed", sound.lastOneShot.name);
        Assert.Equal("1000", Text("Coins"));
        Assert.Equal(new[] { 1000, 2 }, Saved("money", "buyable"));
    }

    [Fact]
    public void WithEveryShellBoughtTheCarcanetShows()
    {
        // buyable = 8 counts all eight shells as bought, so no button is enabled and the carcanet
        // animates at once. Thanks and Close stop it, and CarcanetInfo starts it again.
        var game = Start("SelectRace", "buyable=8").Enter("tap Upgrade");
        var carcanet = Find<Animator>("Carcanet");
        Assert.True(carcanet.GetBool("animate"));
        Assert.DoesNotContain(true, Interactable());
        game.Enter("tap Thanks");
        Assert.False(carcanet.GetBool("animate"));
        game.Enter("tap CarcanetInfo");
        Assert.True(carcanet.GetBool("animate"));
        game.Enter("tap Close");
        Assert.False(carcanet.GetBool("animate"));
        game.Enter("tap Back");
        Assert.Equal("SelectRace", Engine.LoadedScene);
    }

    [Fact]
    public void BoughtShellsRaiseTheRedrawPriceAndDressTheFavourites()
    {
        // Two shells bought raise the redraw price from 2 to 6. The newest shell dresses Snail1
        // and the earlier one Snail2.
        var game = Start("SelectRace", "money=8000").Enter("tap Upgrade", "tap ShellAir", "tap ShellFire", "tap Back");
        Assert.Equal("6", Text("NextRacePrice"));
        game.Enter("tap Next", "tap Play");
        Assert.Equal(new[] { "ShellFire", "ShellAir" }, new[] { "Snail1", "Snail2" }.Select(snail => Find<SpriteRenderer>(snail).sprite.name));
    }
}
