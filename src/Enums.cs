/// <summary>
/// Pop-up windows; each name is also its prefab's name under Paths.PathPrefabs.
/// </summary>
public enum Windows
{
    DailyBonus, NoInternet, BANK, BonusTable, BonusBank, SafeInfo, SafeTable
}

/// <summary>
/// Scene names, loaded by their ToString.
/// </summary>
public enum Scenes
{
    None, Lobby, Island, Desert, BonusSlot, SafeGame
}

public enum SoundEnums
{
    LOBBY_ICON, MAIN_SOUND, UP_LEVEL, WIN, BARABAN, RISK_WIN
}

public enum SafePrize
{
    COINS, MULTIPLIER, JACKPOT
}

/// <summary>
/// Starts at 1, since a suit is cast from a random 1..4.
/// </summary>
public enum CardType
{
    Clubs = 1, Diamonds, Hearts, Peaks
}

public enum RiskGame
{
    CARD, CARD2
}

public enum ScreenMode
{
    IPHONE, IPAD
}

public enum TypeGame
{
    STANDART, AUTOSPIN
}

public enum Swipe
{
    None, Left, Right
}

public enum HttpSTATUS
{
    OK, ERROR
}

public enum Notification
{
}
