using System.Collections.Generic;

/// <summary>
/// Shared settings and state kept across scenes.
/// </summary>
public class Globals
{
    public static int CurrentGame = 1;
    public static Scenes CurrentLobby = Scenes.Lobby;
    public static Config config;

    /// <summary>
    /// One experience step per level of Json/levelConfig.
    /// </summary>
    public const int MAX_LEVEL = 10;
    public static int[] LevelExp = new int[] { 100, 200, 300, 400, 500, 600, 700, 800, 900, 1000 };

    /// <summary>
    /// Store product ids to the coins (bankInfo) or plays (gameInfo) they buy.
    /// </summary>
    public static Dictionary<string, int> bankInfo = new Dictionary<string, int>() { { "coins_1", 5000 }, { "coins_2", 15000 }, { "coins_3", 50000 } };
    public static Dictionary<string, int> gameInfo = new Dictionary<string, int>() { { "plays_1", 1 }, { "plays_2", 5 }, { "plays_3", 10 } };

    /// <summary>
    /// The lobby bonus: coins per click and the seconds until the next one.
    /// </summary>
    public const int BONUS_COINS = 1000;
    public const int BONUS_TIME = 900;

    public static void SetConfig(Config value)
    {
        config = value;
    }
}
