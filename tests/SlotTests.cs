/*
 * Plays the first island slot through Play.Do commands: spinning, stakes, autospin, level-ups, the
 * top bar and the experience rule behind them. Island enters the island from the lobby, where
 * entering costs 1000 of the starting 5000, so most balances here start from 4000, and then runs
 * the test's own commands. Slot state and balances are read straight from the game objects between
 * commands.
 */
using UnityEngine;
using Xunit;

public class SlotTests
{
    public static string Island(params string[] commands)
    {
        // Clicks game1 twice with waits so the slot scene is up before the caller's commands run.
        Play.Do("click game1", "wait 1", "click game1", "wait 3");
        return Play.Do(commands);
    }

    [Fact]
    public void SpinTakesBetAddsExperienceShowsWinAndPaysItOnNextSpin()
    {
        if (Play.Outside(this))
        {
            return;
        }
        // Seed 13: the first 9-line spin wins 10, the second wins 1.
        Play.Start(13);
        Island("click btnLine9", "click btnSpin");
        UserInfo user = GameCore.Instance.User;
        Assert.Equal(SlotState.spinning, Play.Find<Slot>("Slot").state);
        // A 9-line spin at bet 1 takes 9 at once, 4000 to 3991, and adds the same 9 as experience.
        Assert.Equal(3991, user.Coins);
        Assert.Equal(9, user.CurrentExp);
        string screen = Play.Do("wait 1.5", "look");
        Assert.Contains("txtWin: WIN : 10", screen);
        Assert.Contains("txtBank: 3991", screen);
        // The shown win of 10 is paid only when the next spin starts: 3991 - 9 + 10 = 3992.
        Play.Do("click btnSpin", "wait 1.5");
        Assert.Equal(3992, user.Coins);
        user.AddBalance(-3990);
        // With 2 coins a 9-line spin can't be paid, so the bank window opens and the balance stays
        // at 2.
        Assert.Contains("windows: BANK", Play.Do("click btnSpin", "wait 1", "look"));
        Assert.Equal(2, user.Coins);
    }

    [Fact]
    public void BetStepsAndWrapsMaxBetAndLineButtonsSetTheStake()
    {
        if (Play.Outside(this))
        {
            return;
        }
        Play.Start();
        // Three bet steps from 1 reach 10 on one line; a fourth wraps back to 1.
        string screen = Island("click btnBet", "wait 0.2", "click btnBet", "wait 0.2", "click btnBet", "wait 0.2", "look");
        Assert.Contains("txtBet: 10\ntxtMaxBet: 10", screen);
        Assert.Contains("txtBet: 1\ntxtMaxBet: 5", Play.Do("click btnBet", "wait 0.2", "click btnLine5", "look"));
        // Max bet sets bet 10 on all nine lines, 90 in all; three lines then make 30, which the
        // spin takes from 4000.
        Assert.Contains("txtBet: 10\ntxtMaxBet: 90", Play.Do("click btnMaxbet", "look"));
        Assert.Contains("txtMaxBet: 30", Play.Do("click btnLine3", "click btnSpin", "look"));
        Assert.Equal(3970, GameCore.Instance.User.Coins);
    }

    [Fact]
    public void BetAndLinesChangeOnlyWhenIdleOrShowingWins()
    {
        if (Play.Outside(this))
        {
            return;
        }
        // Seed 13: the first 9-line spin wins.
        Play.Start(13);
        // Bet, line and max-bet clicks while the reels spin are ignored, so the stake stays 1 × 9.
        string screen = Island("click btnLine9", "click btnSpin", "click btnBet", "click btnLine5", "click btnMaxbet", "look");
        Assert.Contains("txtBet: 1\ntxtMaxBet: 9", screen);
        // Once wins are showing, the bet button works again: 2 × 9 = 18.
        Assert.Contains("txtBet: 2\ntxtMaxBet: 18", Play.Do("wait 1.5", "click btnBet", "look"));
        Assert.Equal(SlotState.playingwins, Play.Find<Slot>("Slot").state);
    }

    [Fact]
    public void AutospinSpinsEveryThreeSecondsUntilCoinsRunShort()
    {
        if (Play.Outside(this))
        {
            return;
        }
        // Seed 1: no win in the first spins.
        Play.Start(1);
        Island();
        UserInfo user = GameCore.Instance.User;
        // Leaves 3 coins, enough for three one-line spins at bet 1.
        user.AddBalance(-3997);
        Play.Do("click btnAutoSpin", "wait 1");
        // Each autospin, three seconds apart, takes one coin; at 0 no spin can be paid, so
        // autospin stops and spinLocker is removed.
        Assert.Equal(2, user.Coins);
        Assert.NotNull(GameObject.Find("spinLocker"));
        Play.Do("wait 3");
        Assert.Equal(1, user.Coins);
        Play.Do("wait 6");
        Assert.Equal(0, user.Coins);
        Assert.Null(GameObject.Find("spinLocker"));
    }

    [Fact]
    public void LevelUpWindowCreditsCoinsShowsBetLevelIconThenContinueOrLobby()
    {
        if (Play.Outside(this))
        {
            return;
        }
        // Seed 1: no win in the first four spins.
        Play.Start(1);
        UserInfo user = GameCore.Instance.User;
        // Two max-bet spins at 90 reach level 2, whose window credits 1000: 4000 - 180 + 1000 =
        // 4820.
        string screen = Island("click btnMaxbet", "click btnSpin", "wait 1.5", "click btnSpin", "wait 1.5", "look");
        Assert.Equal(2, user.Level);
        Assert.Equal(4820, user.Coins);
        Assert.Contains("windows: DailyBonus", screen);
        Assert.Contains("txtBonus: 1000\ntxtBet: 20\ntxtLevel: 2", screen);
        Assert.Null(Play.Find<SpriteRenderer>("icoField").sprite);
        // Two more spins at 180 reach level 3 while the first window is still open, so a second
        // DailyBonus stacks on it: 4820 - 360 + 1500 = 5960.
        screen = Play.Do("click btnMaxbet", "click btnSpin", "wait 1.5", "click btnSpin", "wait 1.5", "look");
        Assert.Contains("windows: DailyBonus DailyBonus\n", screen);
        Assert.Contains("txtMaxBet: 180\ntxtCurrentLevel: Level 3", screen);
        Assert.EndsWith("txtBonus: 1500\ntxtBet: 20\ntxtLevel: 3\n", screen);
        // The level 3 window shows the Desert icon, where the level 2 one had none.
        Assert.Equal("Desert", Play.Find<SpriteRenderer>("icoField").sprite.name);
        Assert.Equal(5960, user.Coins);
        // Continue closes only the top window; Lobby from the one left leaves no windows.
        Assert.Contains("windows: DailyBonus\n", Play.Do("click btnContinue", "wait 1", "look"));
        Assert.Contains("scene: Lobby\nwindows:\n", Play.Do("click btnLobby", "wait 1", "look"));
    }

    [Fact]
    public void TopBarShowsInfoShopSoundLevelAndLeavesPayingTheWin()
    {
        if (Play.Outside(this))
        {
            return;
        }
        // Seed 13: the first 9-line spin wins 10.
        Play.Start(13);
        string screen = Island("look");
        Assert.Contains("txtCurrentLevel: Level 1", screen);
        Assert.DoesNotContain("txtInfo", screen);
        // btnInfo shows the info text and btnClose hides it; clicking both in turn leaves it
        // hidden.
        Assert.Contains("txtInfo: Line pays from the left", Play.Do("click btnInfo", "look"));
        Assert.DoesNotContain("txtInfo", Play.Do("click btnClose", "look"));
        Assert.DoesNotContain("txtInfo", Play.Do("click btnInfo", "click btnClose", "look"));
        Assert.Contains("windows: BANK\n", Play.Do("click btnShop", "wait 1", "look"));
        Assert.Contains("windows: NoInternet\n", Play.Do("click btnClose", "wait 1", "offline", "click btnShop", "wait 1", "look"));
        // btnSetting turns sound off and a second click turns it back on.
        Play.Do("click btnClose", "wait 1", "online", "click btnSetting");
        Assert.False(GameCore.Instance.User.Settings.Sound);
        Play.Do("click btnSetting", "click btnLine9", "click btnSpin", "wait 1.5");
        Assert.True(GameCore.Instance.User.Settings.Sound);
        Assert.Contains("scene: Lobby", Play.Do("click btnLobby", "wait 0.5", "look"));
        // Leaving for the lobby pays the shown win: 4000 - 9 + 10 = 4001.
        Assert.Equal(4001, GameCore.Instance.User.Coins);
    }

    [Fact]
    public void ExperienceGivesOneLevelPerCallDropsExcessAndStopsAtMaxLevel()
    {
        if (Play.Outside(this))
        {
            return;
        }
        Play.Start();
        UserInfo user = GameCore.Instance.User;
        // 5000 experience raises only one level and the rest is dropped, leaving 0.
        GameEvents.Dispatch(GameEvents.INC_EXP, 5000);
        Assert.Equal(2, user.Level);
        Assert.Equal(0, user.CurrentExp);
        GameEvents.Dispatch(GameEvents.INC_EXP, 37);
        // 37 of the 200 needed at level 2 is 18.5%.
        Assert.Equal("18.5%", user.GetExp());
        user.Level = Globals.MAX_LEVEL;
        user.CurrentExp = 0;
        // At MAX_LEVEL experience is neither kept nor turned into levels.
        GameEvents.Dispatch(GameEvents.INC_EXP, 100000);
        Assert.Equal(Globals.MAX_LEVEL, user.Level);
        Assert.Equal(0, user.CurrentExp);
    }
}
