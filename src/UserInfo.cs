/*
 * Holds the player profile and its rules for coins, level and experience. The constructor
 * subscribes to OPEN_GAMES and INC_EXP and creates the daily and safe DailyGame objects, and
 * ClearUser tears all of these down. A change to Coins is broadcast twice, as CHANGE_COINS and
 * through eChangeCount, and the level setter keeps the experience threshold needExp in step.
 * UserSettings holds the sound and music flags and raises an event on every assignment.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class UserInfo : IBalance, IGame
{
    private int _countLoginDemo, _countLoginCasino,_countLoginThisDay,_currentDayOfYear;
    private string _installDate = string.Empty;
    private ISocial _social = FabricSocial.GetSocial();
    private ISettins _settings = new UserSettings();
    private int _coins = 5000;
    private List<int> _openGamesIds = new List<int>();
    private int needExp, currentExp;
    private bool firstConfig;
    private int _timeClickBonus = -1;
    private int level = 1;
    private string  _registerURL = string.Empty;
    private DailyGame _dailyGame, _strongBoxGame;

    public UserInfo()
    {
        GameEvents.addListener(GameEvents.OPEN_GAMES,OpenGames);
        GameEvents.addListener(GameEvents.INC_EXP, AddExp);
        _dailyGame = new DailyGame(this, 14400,GameEvents.PICK_FREE_BONUS,
            GameEvents.RESPAWN_FREE_BONUS,GameEvents.START_TIMER_BONUS,GameEvents.CHANGE_COUNT_BONUS);
        _strongBoxGame = new DailyGame(this, 86400, GameEvents.PICK_FREE_BONUS_SAFE,
         GameEvents.RESPAWN_FREE_BONUS_SAFE, GameEvents.START_TIMER_BONUS_SAFE, GameEvents.CHANGE_COUNT_BONUS_SAFE);
        MathExp();
    }

    public string InstallDate
    {
        get { return _installDate; }
        set { _installDate = value; }
    }

    public ISocial Social
    {
        get { return _social; }
    }

    public ISettins Settings
    {
        get { return _settings; }
    }

    public void ClearUser()
    {
        _dailyGame.Dispose();
        _strongBoxGame.Dispose();
        GameEvents.removeListener(GameEvents.OPEN_GAMES, OpenGames);
        GameEvents.removeListener(GameEvents.INC_EXP, AddExp);
    }

    public int Coins
    {
        get { return _coins; }
        // Every assignment, even one to the same value, dispatches CHANGE_COINS with the new total
        // and then calls any eChangeCount subscribers.
        set {
            _coins = value;
            GameEvents.Dispatch(GameEvents.CHANGE_COINS, _coins);
            if (changeCountHandler != null)
                changeCountHandler();
        }
    }

    public int GetBalance()
    {
        return Coins;
    }

    public void AddBalance(int count)
    {
        // A negative count spends coins; this is how SyncManager charges a cost.
        Coins += count;
    }

    public void AddGameCount(int count)
    {
        AddBalance(count);
    }

    public LevelInfo LevelInfo
    {
        get
        {
            // Level is one-based, so level 1 reads the first entry of the levels table.
            return JsonLoader.GetLevelsInfo()[level - 1];
        }
    }

    private void AddExp(object data)
    {
        int exp = (int) data;

        // At the maximum level, experience is no longer gathered.
        if(Level == Globals.MAX_LEVEL)
            return;

        // Reaching the threshold resets experience to zero and drops any excess, so one call
        // raises the level by at most one. With 80 of 100 and 30 gained, the level rises and
        // experience becomes 0, not 10.
        if (currentExp + exp >= needExp)
        {
            currentExp = 0;
            // Incrementing through the property recomputes needExp before LEVEL_INFO_CHANGE and
            // LEVEL_UP are dispatched.
            Level++;
            GameCore.Instance.gSound.PlaySound(SoundEnums.UP_LEVEL);
            GameEvents.Dispatch(GameEvents.LEVEL_INFO_CHANGE, LevelInfo);
            GameEvents.Dispatch(GameEvents.LEVEL_UP,level);
            return;
        }
        currentExp += exp;
    }

    private void OpenGames(object info)
    {
        int gameID = (int)info;

        // An id that is already present is not added again.
        if (!OpenGamesIds.Contains(gameID))
            OpenGamesIds.Add(gameID);
    }

    public List<int> OpenGamesIds
    {
        get { return _openGamesIds; }
        set { _openGamesIds = value; }
    }

    public int CountLoginDemo
    {
        get { return _countLoginDemo; }
        set { _countLoginDemo = value; }
    }

    public int CountLoginCasino
    {
        get { return _countLoginCasino; }
        set { _countLoginCasino = value; }
    }

    public int CountLoginThisDay
    {
        get { return _countLoginThisDay; }
        set { _countLoginThisDay = value; }
    }

    public int CurrentDayOfYear
    {
        get { return _currentDayOfYear; }
        set { _currentDayOfYear = value; }
    }

    public int TimeClickBonus
    {
        get { return _timeClickBonus; }
        set { _timeClickBonus = value; }
    }

    public int Level
    {
        get { return level; }
        set
        {
            level = value;
            MathExp();
        } 
    }
    public int CurrentExp
    {
        get { return currentExp; }
        set { currentExp = value; }
    }
    public bool FirstConfig
    {
        get { return firstConfig; }
        set { firstConfig = value; }
    }

    public string RegisterURL
    {
        get { return _registerURL; }
        set { _registerURL = value; }
    }

    public DailyGame DailyGame
    {
        get { return _dailyGame; }
    }

    public DailyGame StrongBoxGame
    {
        get
        {
            return _strongBoxGame;
        }
    }

    private void MathExp()
    {
        // A level beyond the LevelExp table gets a threshold of 0; for example, level 12 with a
        // 10-entry table.
        needExp = level <= Globals.LevelExp.Length ? Globals.LevelExp[level - 1] : 0;
    }

    public float GetProgress()
    {
        return (float) currentExp/needExp;
    }

    public string GetExp()
    {
        // A zero threshold yields an empty string instead of a percentage.
        if (needExp == 0)
            return string.Empty;

        // The percentage is rounded to two decimals; for example, 1 of 3 gives 33.33%.
        return (System.Math.Round((float)currentExp/needExp * 100f,2) ).ToString()+"%";
    }
   
    #region CALLBACK
    /// <summary>
    /// The Coins setter raises this event; the public eChangeCount event only adds handlers to it
    /// and removes them.
    /// </summary>
    private event Action changeCountHandler;
    public event Action eChangeCount
    {
        add { changeCountHandler += value; }
        remove { changeCountHandler -= value; }
    }
    #endregion
}

public class UserSettings : ISettins
{
    private bool _soundState = true, _musicState = true;
    #region Listener

    /// <summary>
    /// Starting from an empty delegate lets the setters invoke it when there are no subscribers.
    /// </summary>
    private Action<bool> soundStateChanged = delegate { };
    public event Action<bool> eChangeStateSound
    {
        add { soundStateChanged += value; }
        remove { soundStateChanged -= value; }
    }

    private Action<bool> musicStateChanged = delegate { };
    public event Action<bool> eChangeStateMusic
    {
        add { musicStateChanged += value; }
        remove { musicStateChanged -= value; }
    }
    #endregion
    public bool Sound
    {
        get { return _soundState; }
        set
        {
            // The event fires on every assignment, including one that does not change the value.
            _soundState = value;
            soundStateChanged(value);
        }
    }

    public bool Music
    {
        get { return _musicState; }
        set
        {
            _musicState = value;
            musicStateChanged(value);
        }
    }
}
