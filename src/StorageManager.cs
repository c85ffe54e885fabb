/*
 * Persists the user profile as one JSON string under a single PlayerPrefs key. SaveUserInfo writes
 * every stored field and flattens the two DailyGame objects into separately named keys.
 * LoadUserInfo reads the fields back into a fresh UserInfo one at a time, so a missing key leaves
 * that field at its constructor default. When no saved key exists at all, a default UserInfo is
 * returned.
 */
using UnityEngine;
public class StorageManager
{
    /// <summary>
    /// Changing this key makes previously saved profiles invisible to LoadUserInfo, which then
    /// returns defaults.
    /// </summary>
    private static string SAVE_USER_FIELD = "user_info";
    public static void SaveUserInfo(UserInfo info)
    {
        JSONObject data = JSONObject.Create();
        data.AddField("InstallDate", info.InstallDate);
        data.AddField("Coins", info.Coins);
        data.AddField("CountLoginDemo", info.CountLoginDemo);
        data.AddField("TimeClickBonus", info.TimeClickBonus);
        data.AddField("CountLoginCasino", info.CountLoginCasino);
        data.AddField("CountLoginThisDay", info.CountLoginThisDay);
        data.AddField("CurrentDayOfYear", info.CurrentDayOfYear);
        data.AddField("CurrentExp", info.CurrentExp);
        data.AddField("FirstConfig", info.FirstConfig);
        data.AddField("Level", info.Level);
        // The safe game's counters use the same names with a Safe suffix, so they do not overwrite
        // the daily game's keys.
        data.AddField("CountBonusSpin", info.DailyGame.CountBonusSpin);
        data.AddField("LastTimeBonusSpin", info.DailyGame.LastTimeBonusSpin);
        data.AddField("CountBonusSpinSafe", info.StrongBoxGame.CountBonusSpin);
        data.AddField("LastTimeBonusSpinSafe", info.StrongBoxGame.LastTimeBonusSpin);
        data.AddField("SoundState", info.Settings.Sound);
        data.AddField("MusicState", info.Settings.Music);
        data.AddField("RegisterURL", info.RegisterURL);
        // The id list is written only when it is non-empty; on load, its absence leaves the new
        // UserInfo's empty list in place.
        if (info.OpenGamesIds.Count > 0)
        {
            JSONObject openGamesIds = JSONObject.Create();
            info.OpenGamesIds.ForEach(item =>
                                          {
                                              openGamesIds.Add(item);


                                          });
            data.AddField("OpenGamesIds", openGamesIds);
        }
        PlayerPrefs.SetString(SAVE_USER_FIELD, data.ToString());
        // Save writes the preferences to storage immediately rather than waiting for the
        // application to exit.
        PlayerPrefs.Save();
    }

    public static UserInfo LoadUserInfo()
    {
        if (PlayerPrefs.HasKey(SAVE_USER_FIELD))
        {
            string userJson = PlayerPrefs.GetString(SAVE_USER_FIELD);
            JSONObject data = JSONObject.Create(userJson, -2, false, false);
            // Constructing a UserInfo registers its event listeners and creates both DailyGame
            // objects, so the loaded instance is live as soon as it exists.
            UserInfo info = new UserInfo();
            if (data.HasField("InstallDate"))
                info.InstallDate =  data["InstallDate"].str;
            if (data.HasField("Coins"))
                info.Coins = (int)data["Coins"].f;
            if (data.HasField("Level"))
                info.Level = (int) data["Level"].f;
            if (data.HasField("CurrentExp"))
                info.CurrentExp = (int)data["CurrentExp"].f;
            if (data.HasField("CountLoginDemo"))
                info.CountLoginDemo = (int)data["CountLoginDemo"].f;
            if (data.HasField("CountLoginCasino"))
                info.CountLoginCasino = (int)data["CountLoginCasino"].f;
            if (data.HasField("TimeClickBonus"))
                info.TimeClickBonus = (int) data["TimeClickBonus"].n;
            if (data.HasField("CountBonusSpin"))
                info.DailyGame.CountBonusSpin = (int)data["CountBonusSpin"].f;
            if (data.HasField("LastTimeBonusSpin"))
                info.DailyGame.LastTimeBonusSpin = (int)data["LastTimeBonusSpin"].n;

            if (data.HasField("CountBonusSpinSafe"))
                info.StrongBoxGame.CountBonusSpin = (int)data["CountBonusSpinSafe"].f;
            if (data.HasField("LastTimeBonusSpinSafe"))
                info.StrongBoxGame.LastTimeBonusSpin = (int) data["LastTimeBonusSpinSafe"].n;

            if (data.HasField("CountLoginThisDay"))
                info.CountLoginThisDay = (int)data["CountLoginThisDay"].f;
            if (data.HasField("CurrentDayOfYear"))
                info.CurrentDayOfYear = (int)data["CurrentDayOfYear"].f;
            if (data.HasField("SoundState"))
                info.Settings.Sound = data["SoundState"].b;
            if (data.HasField("FirstConfig"))
                info.FirstConfig = data["FirstConfig"].b;
            if (data.HasField("MusicState"))
                info.Settings.Music = data["MusicState"].b;
            if (data.HasField("RegisterURL"))
                info.RegisterURL = data["RegisterURL"].str;

            if (data.HasField("OpenGamesIds"))
            {
                System.Collections.Generic.List<int> ids = new System.Collections.Generic.List<int>();

                data["OpenGamesIds"].list.ForEach(item =>
                                                      {
                                                          // Numbers come back as JSON floats and are cast to
                                                          // int; for example, 3.0 becomes id 3.
                                                          ids.Add((int)item.f);

                                                      });
                info.OpenGamesIds = ids;
            }
            return info;
        }
        return new UserInfo();
    }
}
