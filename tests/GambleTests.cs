/*
 * Tests of the gamble that follows a slot win. Gamble seeds the random generator, opens either the
 * Island slot or, through the lobby carousel, the second game, spins on nine lines, presses
 * btnRisk and returns the screen. The red and black card tests check doubling, a loss and collect;
 * the higher-card tests check doubled stakes, the risk step and collect.
 */
using Xunit;

public class GambleTests
{
    // Seeds 13, 3 and 32 win 10, 2 and 15 on the first 9-line spin; the gamble draws follow.
    private static string Gamble(int seed, bool desert)
    {
        Play.Start(seed);
        if (desert)
        {
            Play.Do("click btnRightL", "wait 1", "click game2", "wait 1", "click game2", "wait 3");
        }
        else
        {
            SlotTests.Island();
        }
        // The waits let the reels stop and the gamble open before the next click; clicking earlier
        // would act on a screen that is not ready yet.
        return Play.Do("click btnLine9", "click btnSpin", "wait 1.5", "click btnRisk", "wait 0.5", "look");
    }

    [Fact]
    public void RedBlackRightGuessesDoubleAndCollectPays()
    {
        if (Play.Outside(this))
        {
            return;
        }
        Assert.Contains("txtCurrentMoney: Gamble Amount\n10\ntxtNextMoney: Gamble to Win\n20", Gamble(13, false));
        Assert.Contains("Gamble Amount\n20\n", Play.Do("click btnRedCard", "wait 1.5", "look"));
        Assert.Contains("Gamble Amount\n40\n", Play.Do("click btnBlackCard", "wait 1.5", "look"));
        // The win stays out of the balance while it is being gambled: 3991 now, and collect adds
        // the doubled 40 to reach 4031.
        Assert.Equal(3991, GameCore.Instance.User.Coins);
        Assert.DoesNotContain("Gamble", Play.Do("click btnCollect", "look"));
        Assert.Equal(4031, GameCore.Instance.User.Coins);
    }

    [Fact]
    public void RedBlackWrongGuessLosesAll()
    {
        if (Play.Outside(this))
        {
            return;
        }
        Assert.Contains("Gamble Amount\n2\n", Gamble(3, false));
        // A wrong colour ends the gamble at once, so the gamble texts vanish and the next spin's
        // balance has no win added.
        Assert.DoesNotContain("Gamble", Play.Do("click btnRedCard", "wait 1.5", "look"));
        Play.Do("click btnSpin");
        Assert.Equal(3982, GameCore.Instance.User.Coins);
    }

    [Fact]
    public void HigherCardRoundsDoubleAndCollectPays()
    {
        if (Play.Outside(this))
        {
            return;
        }
        Assert.Contains("txtWin: Double to 30\n", Gamble(32, true));
        // Each right pick doubles the stake, from 30 to 60, and raises txtRiskStep by one.
        Assert.Contains("txtWin: Double to 60\n", Play.Do("click card1", "wait 1.5", "look"));
        Assert.Contains("txtRiskStep: 3", Play.Do("click card2", "wait 1.5", "look"));
        Assert.DoesNotContain("txtRiskStep", Play.Do("click btnCollect", "look"));
        Assert.Equal(2551, GameCore.Instance.User.Coins);
    }

    [Fact]
    public void HigherCardLossPaysNothing()
    {
        if (Play.Outside(this))
        {
            return;
        }
        Assert.Contains("txtRiskStep: 1", Gamble(3, true));
        // A wrong first pick closes the gamble, so the later collect has nothing to pay and the
        // risk step text is gone.
        Assert.DoesNotContain("txtRiskStep", Play.Do("click card1", "click btnCollect", "wait 1.5", "look"));
        Play.Do("click btnSpin");
        Assert.Equal(2482, GameCore.Instance.User.Coins);
    }
}
