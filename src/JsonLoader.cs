/*
 * Reads level and localization data from JSON text assets under Resources, and maps a parsed JSON
 * object into a Config. GetLevelsInfo parses the level file once and caches the list in a static
 * field, so later calls return that same list object. Each array entry becomes a LevelInfo
 * numbered from 1 in file order, and its bet array is converted through ConvertJsonToInt.
 * Localization is loaded again on every call, and a missing file gives null and a logged error.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class JsonLoader
{
    private static List<LevelInfo> levels;

    public static List<LevelInfo> GetLevelsInfo()
    {
        // levels is assigned before any parsing, so if loading or parsing throws partway, later
        // calls return the partly filled list instead of trying again.
        if (levels == null)
        {
            levels = new List<LevelInfo>();

            TextAsset res = Resources.Load(Paths.CONFIG_LEVEL) as TextAsset;
            JSONObject jsonLevels = JSONObject.Create(res.ToString());

            var levelNumber = 1;
            foreach (JSONObject level in jsonLevels.list)
            {
                LevelInfo info = new LevelInfo();
                info.Level = levelNumber;
                // The cast truncates the float, so a value of 2.9 in the file becomes 2 coins.
                info.Coins = (int)level["coins"].f;
                info.BetList = ConvertJsonToInt(level["bet"].list);

                if (level.HasField("game"))
                {
                    // Enum.Parse with this overload is case-sensitive and throws on a name that is
                    // not a Scenes member; only entries with no game field get Scenes.None.
                    info.GameName = (Scenes)System.Enum.Parse(typeof(Scenes), level["game"].str);
                }
                else
                {
                    info.GameName = Scenes.None;
                }
                levels.Add(info);
                levelNumber++;
            }
        }

        return levels;
    }

    public static JSONObject GetLocalizationByLang(string lang)
    {
        TextAsset res = Resources.Load(Paths.CONFIG_LOCALIZATION + lang) as TextAsset;
        if (res == null)
        {
            Debug.LogError("[JsonLoader] Localization file [" + Paths.CONFIG_LOCALIZATION + lang + "] is not found ");
            return null;
        }
        JSONObject localization = JSONObject.Create(res.ToString());
        return localization;
    }

    public static Config ParseConfig(JSONObject json)
    {
        Config config = new Config();
        config.configVersion = (int)json["version"].f;
        // The validation count and the three flags set here are fixed values, not read from the
        // JSON.
        config.countValidations = 10;
        config.redirect = json["url"].str;
        config.autolog = json["red"].str;
        config.validationUrl = json["clc"].str;
        config.successUrl = json["sclc"].str;
        config.isDemo = json["demo"].b;
        config.isValidation = true;
        config.sourceModule = false;
        return config;
    }

    private static Vector2 ConvertStringToVector2(JSONObject json)
    {
        return new Vector2(json["x"].f, json["y"].f);
    }

    private static Vector3 ConvertStringToVector3(JSONObject json)
    {
        return new Vector3(json["x"].f, json["y"].f, json["z"].f);
    }

    /// <summary>
    /// Truncates each float to int in list order; an empty list gives an empty array.
    /// </summary>
    private static int[] ConvertJsonToInt(List<JSONObject> arr)
    {
        int[] result = new int[arr.Count];
        for (int i = 0; i < arr.Count; i++)
        {
            result[i] = (int)arr[i].f;
        }
        return result;
    }
}
