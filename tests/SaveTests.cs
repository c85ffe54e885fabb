/*
 * Checks what survives a restart: each test runs twice over one save file, the first run writing
 * or overwriting the stored user and the second starting fresh on it and asserting what was
 * loaded. Play.Run tells the two runs apart, and the return at the end of run 1 keeps its state
 * from being checked there.
 */
using System;
using UnityEngine;
using Xunit;

public class SaveTests
{
    /// <summary>
    /// Unix seconds now, the same unit as the time fields set and checked below.
    /// </summary>
    private static int Now()
    {
        return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    [Fact]
    public void PlayerIsSavedOnQuitAndLoadedOnTheNextStart()
    {
        if (Play.Outside(this, 2))
        {
            return;
        }
        Play.Start();
        UserInfo user = GameCore.Instance.User;
        if (Play.Run == 1)
        {
            // Entering game1 costs 1000 of the starting 5000, which is why run 2 expects 4000;
            // btnSound turns sound off.
            Play.Do("click game1", "wait 0.5", "click btnSound", "wait 0.2");
            user.InstallDate = "2024-05-06";
            user.Level = 3;
            user.CurrentExp = 120;
            user.CountLoginDemo = 2;
            user.CountLoginCasino = 3;
            user.CountLoginThisDay = 4;
            user.CurrentDayOfYear = 5;
            user.FirstConfig = true;
            user.TimeClickBonus = Now() - 10;
            user.DailyGame.CountBonusSpin = 6;
            user.DailyGame.LastTimeBonusSpin = Now() - 20;
            user.StrongBoxGame.CountBonusSpin = 7;
            user.StrongBoxGame.LastTimeBonusSpin = Now() - 30;
            user.Settings.Music = false;
            user.RegisterURL = "http://register";
            // Quitting is what saves; run 2 sees only what was written here.
            Play.Do("quit");
            return;
        }
        Assert.Equal("2024-05-06", user.InstallDate);
        Assert.Equal(4000, user.Coins);
        Assert.Equal(3, user.Level);
        Assert.Equal(120, user.CurrentExp);
        Assert.Equal(2, user.CountLoginDemo);
        Assert.Equal(3, user.CountLoginCasino);
        Assert.Equal(4, user.CountLoginThisDay);
        Assert.Equal(5, user.CurrentDayOfYear);
        Assert.True(user.FirstConfig);
        // Ranges rather than exact times allow for seconds passing between the two runs.
        Assert.InRange(user.TimeClickBonus, Now() - 20, Now() - 10);
        Assert.Equal(6, user.DailyGame.CountBonusSpin);
        Assert.InRange(user.DailyGame.LastTimeBonusSpin, Now() - 30, Now() - 20);
        Assert.NotNull(user.DailyGame.BonusTimer);
        Assert.Equal(7, user.StrongBoxGame.CountBonusSpin);
        Assert.InRange(user.StrongBoxGame.LastTimeBonusSpin, Now() - 40, Now() - 30);
        Assert.NotNull(user.StrongBoxGame.BonusTimer);
        Assert.False(user.Settings.Sound);
        Assert.False(user.Settings.Music);
        Assert.Equal("http://register", user.RegisterURL);
        string screen = Play.Do("look");
        Assert.Contains("txtCurrentLevel: 3", screen);
        // 120 experience at level 3 reads as 40%, so that level needs 300.
        Assert.Contains("txtExp: 40%", screen);
        // The safe game's countdown began 30 seconds before the save, so after the restart it
        // still reads 23:59.
        Assert.Contains("safeGameTime: 23:59", screen);
        Assert.Equal("btnSoundPressed", Play.Find<SpriteRenderer>("btnSound").sprite.name);
        // The saved sound setting leaves every AudioSource under gSound muted after loading.
        Assert.True(Array.TrueForAll(GameCore.Instance.gSound.GetComponentsInChildren<AudioSource>(), s => s.mute));
    }

    [Fact]
    public void ASaveWithFewFieldsAndRunOutCountdownsLoadsDefaultsAndReadyBonuses()
    {
        if (Play.Outside(this, 2))
        {
            return;
        }
        Play.Start();
        UserInfo user = GameCore.Instance.User;
        if (Play.Run == 1)
        {
            Assert.Equal(5000, user.Coins);
            Assert.Equal(1, user.DailyGame.CountBonusSpin);
            // Saving the default user leaves OpenGamesIds out of the JSON.
            StorageManager.SaveUserInfo(user);
            Assert.DoesNotContain("OpenGamesIds", PlayerPrefs.GetString("user_info"));
            // A save with only four fields, all times long past, replaces the stored user before
            // the second run.
            PlayerPrefs.SetString("user_info", "{\"Coins\":700,\"TimeClickBonus\":1000,\"LastTimeBonusSpin\":1000,\"LastTimeBonusSpinSafe\":1000}");
            PlayerPrefs.Save();
            return;
        }
        Assert.Equal(700, user.Coins);
        Assert.Equal(1, user.Level);
        Assert.Empty(user.OpenGamesIds);
        Assert.True(user.Settings.Sound);
        // A bonus click time that has run out loads as -1 with no EventsManager countdown.
        Assert.Equal(-1, user.TimeClickBonus);
        Assert.Null(EventsManager.BonusTimer);
        // A run-out daily countdown adds its play to the default 1, giving 2, and resets
        // LastTimeBonusSpin to 0; the safe game does the same and keeps no timer.
        Assert.Equal(2, user.DailyGame.CountBonusSpin);
        Assert.Equal(0, user.DailyGame.LastTimeBonusSpin);
        Assert.Equal(2, user.StrongBoxGame.CountBonusSpin);
        Assert.Null(user.StrongBoxGame.BonusTimer);
        string screen = Play.Do("look");
        // With every countdown gone, no label containing "Time" is printed.
        Assert.DoesNotContain("Time", screen);
        Assert.Contains("txtExp: 0%", screen);
    }
}
