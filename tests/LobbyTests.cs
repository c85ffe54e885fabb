/*
 * Tests that drive the lobby through Play's scripted steps (click, wait, swipe, rotate, quit) and
 * check the result through the screen dump, through objects found by name and through GameCore's
 * user data. They cover the coin roll-up, level and experience bar, the game carousel with its
 * dots, tile locks and purchases, the loader, the sound and sign-in buttons, the timed bonus, the
 * mini-game buttons and the layout swap on rotation. Tests started with Play.Outside(this, 2) run
 * twice, and in the second run they check what the first run left after quit.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LobbyTests
{
    /// <summary>
    /// Counts an object as shown when GameObject.Find returns it, so a hidden or destroyed one
    /// reads as not shown.
    /// </summary>
    private static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    private static SpriteRenderer Render(string name)
    {
        return Play.Find<SpriteRenderer>(name);
    }

    [Fact]
    public void LobbyShowsCoinsLevelExperienceAndRollsTheCoins()
    {
        if (Play.Outside(this))
        {
            return;
        }
        Play.Start();
        string screen = Play.Do("look");
        Assert.Contains("scene: Lobby", screen);
        // At start the balance is written without a separator ("$5000"), while the amount after
        // the roll-up below has one ("$6,500").
        Assert.Contains("txtCoins: $5000", screen);
        Assert.Contains("txtCurrentLevel: 1", screen);
        Assert.Contains("txtExp: 0%", screen);
        // Level and experience are set directly and the lobby is reloaded so its texts are built
        // again; 50 experience at level 2 reads as 25% and scales the bar to 0.25.
        GameCore.Instance.User.Level = 2;
        GameCore.Instance.User.CurrentExp = 50;
        SceneManager.LoadScene("Lobby");
        screen = Play.Do("wait 0.1", "look");
        Assert.Contains("txtCurrentLevel: 2", screen);
        Assert.Contains("txtExp: 25%", screen);
        Assert.Equal(0.25f, GameObject.Find("bar").transform.localScale.x, 3);
        // AddBalance(1500) takes coins from 5000 to 6500, but the text counts up toward it: after
        // 0.2 s it lies strictly between the two, and it reaches $6,500 a second later. The $ and
        // the commas are stripped before parsing.
        GameCore.Instance.User.AddBalance(1500);
        Play.Do("wait 0.2");
        int rolling = int.Parse(Play.Find<TextMeshPro>("txtCoins").text.Substring(1).Replace(",", string.Empty));
        Assert.InRange(rolling, 5001, 6499);
        Assert.Contains("txtCoins: $6,500", Play.Do("wait 1", "look"));
    }

    [Fact]
    public void CarouselPagesByButtonsAndSwipesWithDotsAndALitTile()
    {
        if (Play.Outside(this))
        {
            return;
        }
        Play.Start();
        // Each page shifts the strip 10 units left, so page 2 puts gamesL at -10 and page 4 at
        // -30. The focused tile is drawn at scale 1.6 with full red, the others at 0.8 with red
        // 0.5. dot1 is lit on pages 1 and 2 and dot2 on page 3.
        Play.Do("click btnRightL", "wait 0.5");
        Assert.Equal(2, Globals.CurrentGame);
        Assert.Equal(-10f, GameObject.Find("gamesL").transform.position.x, 3);
        Assert.True(Render("dot1").enabled);
        Assert.False(Render("dot2").enabled);
        Assert.Equal(1.6f, GameObject.Find("game2").transform.localScale.x, 3);
        Assert.Equal(1f, Render("game2").color.r, 3);
        Assert.Equal(0.8f, GameObject.Find("game1").transform.localScale.x, 3);
        Assert.Equal(0.5f, Render("game1").color.r, 3);
        Play.Do("swipe left", "wait 0.5");
        Assert.Equal(3, Globals.CurrentGame);
        Assert.False(Render("dot1").enabled);
        Assert.True(Render("dot2").enabled);
        Play.Do("swipe right", "wait 0.5", "click btnLeftL", "wait 0.5");
        Assert.Equal(1, Globals.CurrentGame);
        Assert.Equal(0f, GameObject.Find("gamesL").transform.position.x, 3);
        Assert.True(Render("dot1").enabled);
    }

    [Fact]
    public void CarouselStaysWithinItsPagesAndMovesOneAtATime()
    {
        if (Play.Outside(this))
        {
            return;
        }
        Play.Start();
        // Paging past either end does nothing, and a second input given before the 0.5 s move ends
        // is dropped, so two inputs with no wait advance one page; page 4 is the last one.
        Play.Do("click btnLeftL", "wait 0.5", "swipe right", "wait 0.5");
        Assert.Equal(1, Globals.CurrentGame);
        Play.Do("click btnRightL", "swipe left", "wait 0.5");
        Assert.Equal(2, Globals.CurrentGame);
        Play.Do("swipe left", "click btnRightL", "wait 0.5");
        Assert.Equal(3, Globals.CurrentGame);
        Play.Do("click btnRightL", "wait 0.5", "click btnRightL", "wait 0.5", "swipe left", "wait 0.5");
        Assert.Equal(4, Globals.CurrentGame);
        Assert.Equal(-30f, GameObject.Find("gamesL").transform.position.x, 3);
    }

    [Fact]
    public void CoinTileIsBoughtOnlyWhenCurrentAndAffordableAndStaysOpen()
    {
        if (Play.Outside(this, 2))
        {
            return;
        }
        Play.Start();
        UserInfo user = GameCore.Instance.User;
        // Run 2 finds run 1's purchase kept: 4000 coins, game 1 open and unlocked, game 2 still
        // locked.
        if (Play.Run == 2)
        {
            Assert.Equal(4000, user.Coins);
            Assert.Equal(new int[] { 1 }, user.OpenGamesIds);
            Assert.False(Shown("lock1"));
            Assert.True(Shown("lock2"));
            return;
        }
        // A tap on game2 while game1 is focused spends nothing. A tap on the focused game1 takes
        // 1000 of the 5000 coins and opens it without the loader. game3, once reached, stays
        // locked and the coins stay at 4000.
        Play.Do("click game2", "wait 0.5");
        Assert.Equal(5000, user.Coins);
        Play.Do("click game1", "wait 0.5");
        Assert.Equal(4000, user.Coins);
        Assert.Contains(1, user.OpenGamesIds);
        Assert.False(Shown("lock1"));
        Assert.False(Shown("LoaderView"));
        Play.Do("click btnRightL", "wait 0.5", "click btnRightL", "wait 0.5", "click game3", "wait 0.5");
        Assert.Equal(4000, user.Coins);
        Assert.True(Shown("lock3"));
        Play.Do("quit");
    }

    [Fact]
    public void LevelTilesOpenByThePlayersLevel()
    {
        if (Play.Outside(this))
        {
            return;
        }
        Play.Start();
        // At level 3 tiles 1 and 3 are open, and tile 4 stays locked with the label "Level 5".
        GameCore.Instance.User.Level = 3;
        string screen = Play.Do("rotate", "wait 0.1", "look");
        Assert.Contains("cost4: Level 5", screen);
        Assert.False(Shown("lock1"));
        Assert.False(Shown("lock3"));
        Assert.True(Shown("lock4"));
    }

    [Fact]
    public void TapOnAnOpenFocusedTileShowsTheLoaderThenLoadsItsGame()
    {
        if (Play.Outside(this))
        {
            return;
        }
        Play.Start();
        Assert.False(Shown("ico"));
        // The first tap focuses the tile and the second shows the loader with the game's icon; 0.3
        // s later the scene still reads Lobby, and it reads Island after another 1.5 s.
        Play.Do("click game1", "wait 0.5", "click game1", "wait 0.3");
        Assert.True(Shown("LoaderView"));
        Assert.Equal("Island", Play.Find<SpriteRenderer>("ico").sprite.name);
        Assert.Contains("scene: Lobby", Play.Do("look"));
        Assert.Contains("scene: Island", Play.Do("wait 1.5", "look"));
    }

    [Fact]
    public void SoundButtonMutesAndUnmutesAndLobbyPlaysMusic()
    {
        if (Play.Outside(this))
        {
            return;
        }
        Play.Start();
        // The sound object holds one looping music source, playing MAIN_SOUND in the lobby, and
        // one non-looping source. The button flips the user's Sound setting and mutes that second
        // source.
        AudioSource[] sources = GameCore.Instance.gSound.GetComponentsInChildren<AudioSource>();
        AudioSource music = Array.Find(sources, s => s.loop);
        AudioSource sound = Array.Find(sources, s => !s.loop);
        Assert.True(music.isPlaying);
        Assert.Equal("MAIN_SOUND", music.clip.name);
        Play.Do("click btnSound", "wait 0.2");
        Assert.False(GameCore.Instance.User.Settings.Sound);
        Assert.True(sound.mute);
        Play.Do("click btnSound", "wait 0.2");
        Assert.True(GameCore.Instance.User.Settings.Sound);
        Assert.False(sound.mute);
    }

    [Fact]
    public void SignInButtonLogsInAndOutAndItsIconFollows()
    {
        if (Play.Outside(this))
        {
            return;
        }
        Play.Start();
        // The sign-in button's sprite name follows the login state.
        Play.Do("click btnFB", "wait 0.2");
        Assert.True(GameCore.Instance.User.Social.IsLogin);
        Assert.Equal("fbLoggedIn", Render("btnFB").sprite.name);
        Play.Do("click btnFB", "wait 0.2");
        Assert.False(GameCore.Instance.User.Social.IsLogin);
        Assert.Equal("fbLoggedOut", Render("btnFB").sprite.name);
    }

    [Fact]
    public void LobbyBonusPaysThenCountsDownOnceAndResumesAfterARestart()
    {
        if (Play.Outside(this, 2))
        {
            return;
        }
        Play.Start();
        UserInfo user = GameCore.Instance.User;
        if (Play.Run == 2)
        {
            // Run 2 starts with the 7000 coins left by run 1, and the countdown started by run 1's
            // last claim still shows 14:5x, so the tap pays nothing.
            Assert.Contains("txtBonusTimer: 14:5", Play.Do("wait 1", "look"));
            Play.Do("click btnBonus", "wait 0.2");
            Assert.Equal(7000, user.Coins);
            return;
        }
        // The first tap pays 1000, and its countdown reads 14:59 a second later. A tap during the
        // countdown pays nothing. After BONUS_TIME seconds the timer text is gone and the button
        // shows bonusReady, ready to pay again.
        Play.Do("click btnBonus", "wait 1");
        Assert.Equal(6000, user.Coins);
        Assert.Contains("txtBonusTimer: 14:59", Play.Do("look"));
        Play.Do("click btnBonus", "wait 0.2");
        Assert.Equal(6000, user.Coins);
        Assert.DoesNotContain("txtBonusTimer", Play.Do("wait " + Globals.BONUS_TIME, "look"));
        Assert.Equal("bonusReady", Render("btnBonus").sprite.name);
        Play.Do("click btnBonus", "wait 0.2");
        Assert.Equal(7000, user.Coins);
        Play.Do("quit");
    }

    [Fact]
    public void MiniGameButtonsOpenTheirGamesAndCountDownAfterAPlay()
    {
        if (Play.Outside(this))
        {
            return;
        }
        Play.Start();
        // Before any play the bonus slot button shows its ready sprite and no timer. After one
        // bonus-slot spin the lobby shows a countdown from 03:59 and the wait sprite, while the
        // safe game, which was only opened, gets no timer.
        Assert.Equal("bonusSlotReady", Render("bonusSlotButton").sprite.name);
        Assert.False(Shown("bonusSlotTimer"));
        Assert.Contains("scene: SafeGame", Play.Do("click safeGameButton", "wait 0.2", "look"));
        Play.Do("click btnLobby", "wait 0.2", "click bonusSlotButton", "wait 0.2");
        Assert.Contains("scene: BonusSlot", Play.Do("click btnSpin", "wait 3", "look"));
        string screen = Play.Do("click btnLobby", "wait 0.2", "look");
        Assert.Contains("scene: Lobby", screen);
        Assert.Contains("bonusSlotTime: 03:59", screen);
        Assert.Equal("bonusSlotWait", Render("bonusSlotButton").sprite.name);
        Assert.False(Shown("safeGameTimer"));
    }

    [Fact]
    public void RotationSwapsLayoutsAndPortraitPicturesAndIslandButtonsWaitTwoSeconds()
    {
        if (Play.Outside(this))
        {
            return;
        }
        Play.Start();
        Assert.True(Shown("gamesL"));
        Assert.False(Shown("gamesP"));
        Assert.False(Shown("Portrait"));
        // Right after start btnIslandL does nothing. It loads Island only once the 2 s wait after
        // rotating back has passed.
        Assert.Contains("scene: Lobby", Play.Do("click btnIslandL", "wait 0.2", "look"));
        // Rotation swaps gamesL for gamesP and shows the Portrait pictures, and the portrait strip
        // pages by the same 10 units.
        Play.Do("rotate");
        Assert.False(Shown("gamesL"));
        Assert.True(Shown("gamesP"));
        Assert.True(Shown("Portrait"));
        Play.Do("swipe left", "wait 0.5");
        Assert.Equal(-10f, GameObject.Find("gamesP").transform.position.x, 3);
        Play.Do("rotate", "wait 2");
        Assert.Contains("scene: Island", Play.Do("click btnIslandL", "wait 0.2", "look"));
        // In Island, img is hidden in landscape and appears after a rotation to portrait.
        Assert.False(Shown("img"));
        Play.Do("rotate");
        Assert.True(Shown("img"));
    }
}
