/*
 * Tests for the game's data paths: the level table and language files from JsonLoader, the main
 * config as HTTPParser reads it from a server reply, coin payment through SyncManager, the
 * IdsSetting values and the store purchase callbacks. Each test first asks Play.Outside and
 * returns at once when it answers true, and most call Play.Start before touching GameCore or
 * Globals. Response builds a fake reply, and Announced records every LOAD_MAIN_CONFIG payload so a
 * test can check what the parser broadcast.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine.Purchasing;
using Xunit;

public class DataTests
{
    /// <summary>
    /// Records each callback as a word and a space in calls, so a test compares the whole order of
    /// success and fail calls as one string.
    /// </summary>
    private class Pay : IPay
    {
        public string calls = string.Empty;

        public void SuccessPay()
        {
            calls += "success ";
        }

        public void FailPay()
        {
            calls += "fail ";
        }
    }

    /// <summary>
    /// The body is UTF-8 encoded and then Base64-encoded into massage; the config test expects the
    /// parser to read the values back from this form.
    /// </summary>
    private static HTTPResponse Response(HttpSTATUS status, string body)
    {
        HTTPResponse response = new HTTPResponse();
        response.status = status;
        response.massage = Convert.ToBase64String(Encoding.UTF8.GetBytes(body));
        return response;
    }

    /// <summary>
    /// Every LOAD_MAIN_CONFIG payload, null included, is appended to the returned list in the order
    /// it is sent.
    /// </summary>
    private static List<object> Announced()
    {
        List<object> announced = new List<object>();
        GameEvents.addListener(GameEvents.LOAD_MAIN_CONFIG, delegate(object data)
        {
            announced.Add(data);
        });
        return announced;
    }

    private const string Body = "{\"version\": 3, \"url\": \"http://x\", \"red\": \"r\", \"clc\": \"c\", \"sclc\": \"s\", \"demo\": true}";

    [Fact]
    public void LevelTableLoadsAndLocalizationIsByLanguage()
    {
        if (Play.Outside(this))
        {
            return;
        }
        // The table must hold MAX_LEVEL rows numbered 1 upward in order; row 3 names Desert and
        // row 1 names no game.
        List<LevelInfo> levels = JsonLoader.GetLevelsInfo();
        Assert.Equal(Globals.MAX_LEVEL, levels.Count);
        for (int i = 0; i < levels.Count; i++)
        {
            Assert.Equal(i + 1, levels[i].Level);
        }
        Assert.Equal(Scenes.Desert, levels[2].GameName);
        Assert.Equal(Scenes.None, levels[0].GameName);
        Assert.StartsWith("{", JsonLoader.GetLocalizationByLang("en").ToString());
        // An unknown language gives null and logs an error naming lang_xx; Console.Error is
        // swapped for a synchronized writer only for the call and restored in finally, so later
        // output reaches the real stream.
        StringWriter errors = new StringWriter();
        TextWriter synced = TextWriter.Synchronized(errors);
        TextWriter console = Console.Error;
        Console.SetError(synced);
        try
        {
            Assert.Null(JsonLoader.GetLocalizationByLang("xx"));
        }
        finally
        {
            Console.SetError(console);
        }
        Assert.Contains("lang_xx", errors.ToString());
    }

    [Fact]
    public void ConfigParseSetsAndAnnouncesConfigAndRedirectAddsReferrer()
    {
        if (Play.Outside(this))
        {
            return;
        }
        Play.Start();
        List<object> announced = Announced();
        HTTPParser.MainConfigParse(Response(HttpSTATUS.OK, Body));
        Config config = Globals.config;
        // Exactly one announcement, and it carries the very object now stored in Globals.config.
        Assert.Same(config, Assert.Single(announced));
        Assert.Equal(3, config.configVersion);
        Assert.True(config.isDemo);
        Assert.Equal("http://x", config.Redirect);
        ReferrerUtils.Refer = "store";
        Assert.Equal("http://x_store", config.Redirect);
        // A second good parse neither replaces the stored config nor announces again, so the
        // changed url is not taken.
        HTTPParser.MainConfigParse(Response(HttpSTATUS.OK, Body.Replace("http://x", "http://y")));
        Assert.Same(config, Globals.config);
        Assert.Single(announced);
    }

    [Fact]
    public void ConfigParseOfBadBodyOrStatusAnnouncesNullAndShowsServerError()
    {
        if (Play.Outside(this))
        {
            return;
        }
        Play.Start();
        List<object> announced = Announced();
        // A malformed JSON body and a plain HTML body each announce null without showing the
        // server error text; the ERROR status is the case that shows it.
        HTTPParser.MainConfigParse(Response(HttpSTATUS.OK, "{bad"));
        HTTPResponse html = Response(HttpSTATUS.OK, string.Empty);
        html.massage = "<html>oops</html>";
        HTTPParser.MainConfigParse(html);
        Assert.DoesNotContain("txtServerError", Play.Do("look"));
        GameCore.Instance.User.RegisterURL = "http://register";
        HTTPParser.MainConfigParse(Response(HttpSTATUS.ERROR, Body));
        Assert.Contains("txtServerError: Server error", Play.Do("look"));
        Assert.Null(Globals.config);
        Assert.Equal(new object[] { null, null, null }, announced.ToArray());
    }

    [Fact]
    public void SyncCoinsPaysWhenCoinsCoverTheCostOrFails()
    {
        if (Play.Outside(this))
        {
            return;
        }
        Pay pay = new Pay();
        // Before Play.Start the call leaves pay untouched. After it, against the 5000 starting
        // coins, 5001 fails and 5000 succeeds, leaving 0.
        SyncManager.SyncCoins(1, pay);
        Assert.Equal(string.Empty, pay.calls);
        Play.Start();
        SyncManager.SyncCoins(5001, pay);
        SyncManager.SyncCoins(5000, pay);
        Assert.Equal("fail success ", pay.calls);
        Assert.Equal(0, GameCore.Instance.User.Coins);
    }

    [Fact]
    public void IdsSettingIsBlankWithoutAssetAndTrimsValues()
    {
        if (Play.Outside(this))
        {
            return;
        }
        IdsSetting ids = IdsSetting.Instance;
        Assert.Equal(string.Empty, ids.GameConfig);
        // Reflection sets the private _OneSignalKey to "  key \n" to show that the property trims
        // it to "key".
        typeof(IdsSetting).GetField("_OneSignalKey", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(ids, "  key \n");
        Assert.Equal("key", ids.OneSignalKey);
    }

    [Fact]
    public void StoreCallbacksOfCoinsViewAndOfferCredit2000()
    {
        if (Play.Outside(this))
        {
            return;
        }
        Play.Start();
        // With IAPButton.storePays set, the coins view and its offer each credit 2000: 5000 + 2000
        // + 2000 = 9000, shown with a thousands separator once the one-second wait lets the text
        // catch up.
        IAPButton.storePays = true;
        Play.Do("click CoinsView", "click btnOffer");
        Assert.Equal(9000, GameCore.Instance.User.Coins);
        Assert.Contains("txtCoins: $9,000", Play.Do("wait 1", "look"));
    }
}
