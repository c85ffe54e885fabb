/*
 * Resolves game assets: prefabs, gamble panels and scene icons come back at once from Resources,
 * while sprite lists reach a callback after a coroutine on GameCore.Instance fetches their files.
 * The singleton is made on first use of Instance, and its constructor starts one base-card load
 * per suit, so GameCore.Instance must already exist by then. Each suit's list is stored empty and
 * filled in place when its files arrive.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Loads pop-ups, gamble panels and icons from Resources, and the streamed card art with WWW on
/// GameCore's coroutines. The base cards of every suit start loading when the instance is made.
/// </summary>
public class ResourcesManager
{
    private static ResourcesManager instance;

    private Dictionary<CardType, List<Sprite>> baseCards = new Dictionary<CardType, List<Sprite>>();

    public static ResourcesManager Instance
    {
        get
        {
            if (instance == null)
                instance = new ResourcesManager();
            return instance;
        }
    }

    private ResourcesManager()
    {
        string[] files = new string[] { "2.png", "3.png", "4.png", "5.png", "6.png", "7.png", "8.png", "9.png", "10.png", "A.png" };
        foreach (CardType type in Enum.GetValues(typeof(CardType)))
        {
            List<Sprite> cards = new List<Sprite>();
            baseCards.Add(type, cards);
            // AddRange fills the very list already stored for the suit, so a caller that got it
            // from GetBaseCardByType sees the ten sprites appear once loading ends.
            LoadSprites(Paths.StreamPath + Paths.BASE_ART + SuitFolder(type), files, cards.AddRange);
        }
    }

    public GameObject GetPopup(Windows type)
    {
        return Resources.Load<GameObject>(Paths.PathPrefabs + type);
    }

    public GameObject GetRiskGame(RiskGame type)
    {
        return Resources.Load<GameObject>(type == RiskGame.CARD ? Paths.RISK_GAME_CARD : Paths.RISK_GAME_CARD2);
    }

    public Sprite GetIcon(Scenes scene)
    {
        return Resources.Load<Sprite>("Icons/" + scene);
    }

    public void GetSingleSprite(string path, Action<Sprite> callback)
    {
        // An empty folder makes path the whole address, and the callback gets the only sprite
        // loaded.
        LoadSprites(string.Empty, new string[] { path }, sprites => callback(sprites[0]));
    }

    public void GetBaseArtByGame(string game, Action<List<Sprite>> callback)
    {
        LoadSprites(Paths.StreamPath + Paths.RISK_ART + game + "/", Paths.RISK_GAME_ART, callback);
    }

    /// <summary>
    /// The J, Q, K and joker of one suit, named after their files.
    /// </summary>
    public void GetCardByGame(CardType type, string game, Action<List<Sprite>> callback)
    {
        string[] files = new string[] { "J.png", "Q.png", "K.png", "joker.png" };
        LoadSprites(Paths.StreamPath + Paths.RISK_ART + game + "/" + SuitFolder(type), files, callback);
    }

    /// <summary>
    /// The 2 to 10 and A of one suit; empty until their loading has finished.
    /// </summary>
    public List<Sprite> GetBaseCardByType(CardType type)
    {
        return baseCards[type];
    }

    private string SuitFolder(CardType type)
    {
        string[] folders = new string[] { Paths.CLUBS_CARD, Paths.DIAMONDS_CARD, Paths.HEARTS_CARD, Paths.PEAKS };
        // CardType starts at 1, so Clubs (1) picks index 0 and Peaks (4) picks index 3; this array
        // must keep the enum's order.
        return folders[(int)type - 1] + "/";
    }

    private void LoadSprites(string folder, string[] files, Action<List<Sprite>> callback)
    {
        GameCore.Instance.StartCoroutine(Load(folder, files, callback));
    }

    private IEnumerator Load(string folder, string[] files, Action<List<Sprite>> callback)
    {
        List<Sprite> sprites = new List<Sprite>();
        foreach (string file in files)
        {
            // Files load one at a time, each waiting for the one before.
            WWW www = new WWW(folder + file);
            yield return www;
            Sprite sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f));
            // The name drops the extension, so "joker.png" becomes "joker".
            sprite.name = Path.GetFileNameWithoutExtension(file);
            sprites.Add(sprite);
        }
        // The callback runs once, after the last file, with the sprites in the order of files.
        callback(sprites);
    }
}
