/*
 * Drives the two lobby mini-games, the bonus slot and the safe game, through Play.Do commands and
 * checks both the printed screen and the user's counters. Each test first hands itself to
 * Play.Outside, which reruns the same method inside a fresh copy of the game and returns true to
 * the outer call, so the body after the early return runs only in that copy. Play.Start seeds
 * UnityEngine.Random, which is why the seed comments can name exact wins.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class MiniGameTests
{
    [Fact]
    public void BonusSlotSpinsUsePlaysPayTenTimesAndCountsDown()
    {
        if (Play.Outside(this))
        {
            return;
        }
        // Seed 35: the first bonus spin wins 2.
        Play.Start(35);
        string screen = Play.Do("click bonusSlotButton", "wait 0.5", "look");
        Assert.Contains("scene: BonusSlot", screen);
        // Plays start at 1 with the countdown showing ready; one spin uses that play and starts a
        // countdown shown as 04:00.
        Assert.Contains("txtFreeTimer: ready\ntxtCountSpin: 1", screen);
        Assert.Contains("txtFreeTimer: 04:00\ntxtCountSpin: 0", Play.Do("click btnSpin", "wait 0.1", "look"));
        // The reel win of 2 is shown and paid as 20, so the starting 5000 becomes 5020.
        Assert.Contains("txtWin: 20\n", Play.Do("wait 1.5", "look"));
        Assert.Equal(5020, GameCore.Instance.User.Coins);
        // With no plays left, btnSpin opens the BonusBank window instead of spinning.
        Assert.Contains("windows: BonusBank\n", Play.Do("wait 1", "click btnSpin", "wait 1", "look"));
        Assert.Contains("windows: BonusTable\n", Play.Do("click btnClose", "wait 1", "click btnTable", "wait 1", "look"));
        Assert.Contains("scene: Lobby", Play.Do("click btnClose", "wait 1", "click btnLobby", "wait 0.5", "look"));
    }

    [Fact]
    public void DailyGameCountsDownOncePerPickAndResumesOrRespawns()
    {
        if (Play.Outside(this))
        {
            return;
        }
        Play.Start();
        DailyGame bonus = GameCore.Instance.User.DailyGame;
        Play.Do("click bonusSlotButton", "wait 0.5", "click btnSpin", "wait 2");
        UTimer timer = bonus.BonusTimer;
        int picked = bonus.LastTimeBonusSpin;
        // Adding a play while the countdown runs must not replace the timer or move
        // LastTimeBonusSpin; the next spin shows 03:59, the same countdown a couple of seconds on.
        bonus.AddGameCount(1);
        Assert.Contains("txtFreeTimer: 03:59\ntxtCountSpin: 0", Play.Do("click btnSpin", "wait 2", "look"));
        Assert.Same(timer, bonus.BonusTimer);
        Assert.Equal(picked, bonus.LastTimeBonusSpin);
        DailyGame safe = GameCore.Instance.User.StrongBoxGame;
        int now = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        // 86398 is two seconds short of a day, so the setter makes a countdown at once; after
        // three seconds it has run out, adds a play (1 to 2) and the timer is dropped.
        safe.LastTimeBonusSpin = now - 86398;
        Assert.NotNull(safe.BonusTimer);
        Assert.Equal(1, safe.CountBonusSpin);
        Play.Do("wait 3");
        Assert.Equal(2, safe.CountBonusSpin);
        Assert.Null(safe.BonusTimer);
        // Four hours of frames off a full day's countdown, as Core steps them.
        safe.LastTimeBonusSpin = now - 30;
        Time.deltaTime = Host.Frame;
        // 14400 seconds is four hours, so 24:00 less 30 seconds less four hours leaves 19:59:30,
        // shown as 19:59.
        for (int frame = 0; frame < 14400 * 30; frame++)
        {
            UTimer.Update();
        }
        Assert.Equal("19:59", safe.BonusTimer.GetTimeString("HH:MM"));
    }

    [Fact]
    public void SafeGamePlayCostsOneAndPickupPaysCoinsTimesMultiplier()
    {
        if (Play.Outside(this))
        {
            return;
        }
        // Seed 2: round 1 gives 750, round 2 x3.
        Play.Start(2);
        string screen = Play.Do("click safeGameButton", "wait 0.5", "click btnSpin", "wait 1", "look");
        // A play uses the safe game's only play and starts its day-long countdown, already at
        // 23:59 a second later.
        Assert.Contains("txtFreeTimer: 23:59\ntxtCountSpin: 0\ntxtRound: Round 1", screen);
        Assert.Equal(0, GameCore.Instance.User.StrongBoxGame.CountBonusSpin);
        Assert.Contains("txtWin: 750\n", Play.Do("click safe1", "look"));
        Assert.Contains("txtRound: Round 2", Play.Do("wait 2.5", "look"));
        // Round 2 multiplies the 750 by 3 to 2250; picking up adds it to 5000 for 7250.
        Assert.Contains("txtWin: 2250\n", Play.Do("click safe2", "look"));
        Play.Do("click btnPickup");
        Assert.Equal(7250, GameCore.Instance.User.Coins);
        Assert.DoesNotContain("Round 3", Play.Do("wait 3", "look"));
        Assert.Contains("windows: BonusBank\n", Play.Do("click btnSpin", "wait 1", "look"));
    }

    [Fact]
    public void SafeGameZeroJackpotPaysNothing()
    {
        if (Play.Outside(this))
        {
            return;
        }
        // Seed 3: 250 times 4, then a zero jackpot.
        Play.Start(3);
        // Round 1 shows 250 × 4 = 1000.
        string screen = Play.Do("click safeGameButton", "wait 0.5", "click btnSpin", "wait 1", "click safe1", "wait 2.5", "click safe2", "wait 2.5", "look");
        Assert.Contains("txtWin: 1000\n", screen);
        // safe1 is gone once it has been opened, so only safe2 is left to click.
        Assert.Contains("nothing named safe1", Play.Do("click safe1"));
        Assert.Contains("txtWin: 0\n", Play.Do("click safe2", "look"));
        Play.Do("wait 2.5");
        // The zero jackpot wipes the 1000 shown, so the balance stays at the starting 5000.
        Assert.Equal(5000, GameCore.Instance.User.Coins);
    }

    [Fact]
    public void BonusBankBuysPlaysOnlyWhenTheStorePays()
    {
        if (Play.Outside(this))
        {
            return;
        }
        Play.Start();
        Assert.Contains("windows: BonusBank\n", Play.Do("click bonusSlotButton", "wait 0.5", "click btnBank", "wait 1", "look"));
        IAPButton.storePays = true;
        // With the store paying, bonusItem2 takes the play count from 1 to 6.
        Assert.Contains("txtCountSpin: 6\n", Play.Do("click bonusItem2", "wait 0.5", "look"));
        Assert.Equal(6, GameCore.Instance.User.DailyGame.CountBonusSpin);
    }
}
