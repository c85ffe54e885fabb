using System;

/// <summary>
/// A mini-game's plays. Picking one starts a countdown when none runs; at its end one play comes
/// back. Coins won go to the user.
/// </summary>
public class DailyGame : IGame
{
    private UserInfo _user;
    private int _seconds;
    private string _pickEvent, _respawnEvent, _startTimerEvent, _changeCountEvent;
    private int _countBonusSpin = 1;
    private int _lastTimeBonusSpin;
    private UTimer _bonusTimer;

    public DailyGame(UserInfo user, int seconds, string pickEvent, string respawnEvent, string startTimerEvent, string changeCountEvent)
    {
        _user = user;
        _seconds = seconds;
        _pickEvent = pickEvent;
        _respawnEvent = respawnEvent;
        _startTimerEvent = startTimerEvent;
        _changeCountEvent = changeCountEvent;
        GameEvents.addListener(_pickEvent, Pick);
    }

    public event Action eChangeCount;

    public int CountBonusSpin
    {
        get { return _countBonusSpin; }
        set { _countBonusSpin = value; }
    }

    /// <summary>
    /// Unix seconds of the pick that started the countdown, 0 for none. Setting it (on load)
    /// resumes the countdown for the time left, or gives the play back at once if it ran out.
    /// </summary>
    public int LastTimeBonusSpin
    {
        get { return _lastTimeBonusSpin; }
        set
        {
            _lastTimeBonusSpin = value;
            if (value == 0)
                return;

            int left = value + _seconds - (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            if (left > 0)
                _bonusTimer = UTimer.SetTimeout(Respawn, left);
            else
                Respawn();
        }
    }

    public UTimer BonusTimer
    {
        get { return _bonusTimer; }
    }

    public int GetBalance()
    {
        return CountBonusSpin;
    }

    public void AddBalance(int count)
    {
        _user.AddBalance(count);
    }

    public void AddGameCount(int count)
    {
        CountBonusSpin += count;
        if (eChangeCount != null)
            eChangeCount();
        GameEvents.Dispatch(_changeCountEvent, CountBonusSpin);
    }

    public void Dispose()
    {
        GameEvents.removeListener(_pickEvent, Pick);
        if (_bonusTimer != null)
            _bonusTimer.Stop();
        _bonusTimer = null;
    }

    private void Pick(object data)
    {
        if (_bonusTimer != null)
            return;

        LastTimeBonusSpin = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        GameEvents.Dispatch(_startTimerEvent, _bonusTimer);
    }

    private void Respawn()
    {
        _bonusTimer = null;
        _lastTimeBonusSpin = 0;
        AddGameCount(1);
        GameEvents.Dispatch(_respawnEvent);
    }
}
