using System;

/// <summary>
/// The lobby bonus: a click gives coins and starts BonusTimer; a countdown still running from the
/// saved click time resumes at start.
/// </summary>
public class EventsManager
{
    public static UTimer BonusTimer;

    private static UserInfo user;

    public static void Initialization(UserInfo info)
    {
        user = info;
        GameEvents.addListener(GameEvents.CLICK_BONUS, ClickBonus);

        if (user.TimeClickBonus == -1)
            return;

        int left = user.TimeClickBonus + Globals.BONUS_TIME - (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        if (left > 0)
            BonusTimer = UTimer.SetTimeout(EndBonus, left);
        else
            user.TimeClickBonus = -1;
    }

    private static void ClickBonus(object data)
    {
        user.AddBalance(Globals.BONUS_COINS);
        user.TimeClickBonus = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        BonusTimer = UTimer.SetTimeout(EndBonus, Globals.BONUS_TIME);
        GameEvents.Dispatch(GameEvents.BONUS_SET_TIMER);
    }

    private static void EndBonus()
    {
        BonusTimer = null;
        user.TimeClickBonus = -1;
        GameEvents.Dispatch(GameEvents.RESPAWN_BONUS);
    }
}
