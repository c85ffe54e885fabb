/*
 * Holds project-wide key and id strings plus a daily bonus time in a ScriptableObject. The asset
 * is loaded from Resources through a lazily created singleton, and its string getters trim
 * whitespace.
 */
using UnityEngine;
using IxriRex.AlteaSlots;

public class IdsSetting : ScriptableObject {
	private const string APSettingsAssetName = "IdsSetting";
	private const string cbSettingsPath = "Resources";
	private const string cbSettingsAssetExtension = ".asset";

	/// <summary>
	/// Cached after the first access to Instance.
	/// </summary>
	private static IdsSetting instance;

  [SerializeField]
  private string _OneSignalKey = string.Empty;
  [SerializeField]
  private string _OneSignalProject = string.Empty;
  [SerializeField]
  private string _YandexMetrics = string.Empty;
  [SerializeField]
  private string _GameConfig = string.Empty;

  [SerializeField]
  private DateTimeCustom _time;

  public static IdsSetting Instance
  {
    get
    {
      if (instance == null)
      {
        // Loads the asset by name from any Resources folder. If no asset is found, a new in-memory
        // instance with default field values is created instead.
        instance = Resources.Load(APSettingsAssetName) as IdsSetting;

        if (instance == null)
        {
          instance = ScriptableObject.CreateInstance<IdsSetting>();
        }
      }

      return instance;
    }
  }

  /// <summary>
  /// A serialized value " abc " is returned as "abc".
  /// </summary>
  public string OneSignalKey { get { return _OneSignalKey.Trim(); } }
  public string OneSignalProject { get { return _OneSignalProject.Trim(); } }
  public string YandexMetrics { get { return _YandexMetrics.Trim(); } }
  public string GameConfig { get { return _GameConfig.Trim(); } }

  /// <summary>
  /// Returned as stored, with no trimming or conversion.
  /// </summary>
  public DateTimeCustom DailyBonus { get { return _time; } }

  private static void DirtyEditor()
  {

  }
}
