/// <summary>
/// Holds the string keys used to find assets: Resources paths for prefabs and JSON configs, card
/// suit and art file names, and a jar: URL into the assets folder of the Android package, built
/// from Application.dataPath. CONFIG_LOCALIZATION is only a prefix, which callers finish with a
/// language code.
/// </summary>
public class Paths
{
	public static string StreamPath = "jar:file://" + UnityEngine.Application.dataPath + "!/assets/";

    //GAME
    public static string BASE_ART = "BaseArt/";
    /// <summary>
    /// Static initializers run in declaration order, so StreamPath and BASE_ART must stay above
    /// this line, or they would still be null here and add nothing to the path.
    /// </summary>
    public static string RISK_BACK_BACK = StreamPath + BASE_ART + "back.png";
    public static string RISK_ART = "RiskGames/";
    public static string CLUBS_CARD = "Clubs";
    public static string DIAMONDS_CARD = "Diamonds";
    public static string HEARTS_CARD = "Hearts";
    public static string PEAKS = "Peaks";

    public static string[] RISK_GAME_ART = new string[] { "back.png", "backCard.png", "btnDealer.png", "btnPick.png"};

    // GAME VIEW
    public const string TOP_VIEW_IPHONE = "Prefabs/TopViewiPhone";
	public const string TOP_VIEW_IPAD 	= "Prefabs/TopViewiPad";
	public const string BOT_VIEW_IPHONE = "Prefabs/BotViewiPhone";
	public const string BOT_VIEW_IPAD 	= "Prefabs/BotViewiPad";
    public const string RISK_GAME_CARD  = "Prefabs/RiskGame/RiskPanel";
    public const string RISK_GAME_CARD2 = "Prefabs/RiskGame/RiskCardViewPanel";


    public const string PathPrefabs = "Prefabs/";

	public const string WEB_VIEW_PREFAB = "WebViewPref";

	//CONFIG PATH
	public const string UNI_WEB_PREFAB = "UniWebViewObject";
	public const string GAME_COST_PREFAB = "Prefabs/GameMoney";
    public const string GAME_LEVEL_PREFAB = "Prefabs/GameLevel";
    public const string CONFIG_LEVEL = "Json/levelConfig";
    public const string CONFIG_BANK = "Json/bankConfig";
    public const string CONFIG_LOCALIZATION = "Localization/lang_";
}
