/*
 * Checks the modal windows: which one opens from which button, how the bank's item toggles and
 * purchases behave, and how windows slide into place and stack. Lit reads whether a SpriteRenderer
 * is shown, and Height reads a window's y so its slide can be compared with the UICamera's.
 */
using UnityEngine;
using Xunit;

public class WindowTests
{
    private static bool Lit(string name)
    {
        return Play.Find<SpriteRenderer>(name).enabled;
    }

    private static float Height(string window)
    {
        return GameObject.Find(window).transform.position.y;
    }

    [Fact]
    public void ShopOpensTheBankOnlineAndNoInternetOffline()
    {
        if (Play.Outside(this))
        {
            return;
        }
        Play.Start();
        Assert.Contains("windows: BANK\n", Play.Do("click btnShop", "wait 1", "look"));
        Assert.Contains("windows:\n", Play.Do("click btnClose", "wait 1", "look"));
        // Offline, the same shop button opens NoInternet instead of BANK.
        Assert.Contains("windows: NoInternet\n", Play.Do("offline", "click btnShop", "wait 1", "look"));
    }

    [Fact]
    public void BankWindowPicksAnItemCreditsOnlyAPaidPurchaseAndCloses()
    {
        if (Play.Outside(this))
        {
            return;
        }
        Play.Start();
        UserInfo user = GameCore.Instance.User;
        Play.Do("click btnShop", "wait 1");
        // The first item's toggle is lit when the bank opens; bankBtn2 moves the highlight to the
        // second.
        Assert.True(Lit("toggle1"));
        Play.Do("click bankBtn2", "wait 0.2");
        Assert.False(Lit("toggle1"));
        Assert.True(Lit("toggle2"));
        Assert.False(Lit("toggle3"));
        // While the store doesn't pay, Buy leaves coins untouched; once storePays is set, Buy
        // credits bankInfo["coins_2"].
        Play.Do("click btnBuy", "wait 0.2");
        Assert.Equal(5000, user.Coins);
        UnityEngine.Purchasing.IAPButton.storePays = true;
        Play.Do("click btnBuy", "wait 0.2");
        Assert.Equal(5000 + Globals.bankInfo["coins_2"], user.Coins);
        Assert.Contains("windows:\n", Play.Do("click btnClose", "wait 1", "look"));
        Play.Do("click btnShop", "wait 1");
        // Reopening the bank keeps the second item picked, so another Buy credits it again.
        Assert.True(Lit("toggle2"));
        Play.Do("click btnBuy", "wait 0.2");
        Assert.Equal(5000 + 2 * Globals.bankInfo["coins_2"], user.Coins);
    }

    [Fact]
    public void InfoWindowsOpenAndCloseFromTheirGames()
    {
        if (Play.Outside(this))
        {
            return;
        }
        Play.Start();
        Play.Do("click bonusSlotButton", "wait 0.2");
        Assert.Contains("windows: BonusTable\n", Play.Do("click btnTable", "wait 1", "look"));
        Assert.Contains("windows:\n", Play.Do("click btnReturn", "wait 1", "look"));
        Play.Do("click btnLobby", "wait 0.2", "click safeGameButton", "wait 0.2");
        Assert.Contains("windows: SafeInfo\n", Play.Do("click btnInfo", "wait 1", "look"));
        Assert.Contains("windows:\n", Play.Do("click btnClose", "wait 1", "look"));
        Assert.Contains("windows: SafeTable\n", Play.Do("click btnTable", "wait 1", "look"));
        Assert.Contains("windows:\n", Play.Do("click btnReturn", "wait 1", "look"));
    }

    [Fact]
    public void WindowsSlideInAndOutAndStackOverEachOther()
    {
        if (Play.Outside(this))
        {
            return;
        }
        Play.Start();
        float open = Height("UICamera");
        Play.Do("click btnShop", "wait 0.2");
        // Two tenths of a second in, the window is neither at the camera's height nor 10 above it.
        Assert.NotEqual(open, Height("BANK"));
        Assert.NotEqual(open + 10f, Height("BANK"));
        Play.Do("wait 0.8");
        // After a second it rests at the camera's height, to three decimal places.
        Assert.Equal(open, Height("BANK"), 3);
        Play.Do("offline", "click btnShop", "wait 1");
        Assert.Contains("windows: BANK NoInternet\n", Play.Do("look"));
        Assert.Equal(open, Height("NoInternet"), 3);
        // The window opened later sits at a smaller z than the one below it.
        Assert.True(GameObject.Find("NoInternet").transform.position.z < GameObject.Find("BANK").transform.position.z);
        Play.Do("click btnClose", "wait 0.3");
        // Three tenths of a second after closing, NoInternet is still sliding away; BANK is the
        // only window once the full second has passed.
        Assert.NotEqual(open, Height("NoInternet"));
        Assert.Contains("windows: BANK\n", Play.Do("wait 0.7", "look"));
        Assert.Equal(open, Height("BANK"), 3);
        Assert.Contains("windows:\n", Play.Do("click btnClose", "wait 1", "look"));
        // Closing the lower window leaves the one above it.
        GameEvents.Dispatch(GameEvents.LEVEL_UP, 2);
        // The level-up window opens first, so BANK lands above it, and btnContinue belongs to the
        // lower window.
        Play.Do("wait 1", "online", "click btnShop", "wait 1");
        Assert.Contains("windows: BANK\n", Play.Do("click btnContinue", "wait 1", "look"));
        Assert.Equal(open, Height("BANK"), 3);
    }
}
