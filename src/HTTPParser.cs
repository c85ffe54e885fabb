/*
 * Handles the main config response. A successful status is Base64-decoded and parsed as JSON into
 * a Config. That Config replaces Globals.config unless the current one has the same isDemo value,
 * in which case the method returns before dispatching anything. On a failure the method logs an
 * error, shows the server error only when a RegisterURL is stored, and dispatches LOAD_MAIN_CONFIG
 * with a null config.
 */
using UnityEngine;

public class HTTPParser {

    public static void MainConfigParse(HTTPResponse response)
    {
        Config config = null;

        if (response.status == HttpSTATUS.OK)
        {
            string responseStr = Converter.FromBase64String(response.massage);

            JSONObject result = JSONObject.Create(responseStr, -2, false, false);

            if (!result.IsNull)
            {
                config = JsonLoader.ParseConfig(result);

                if (Globals.config != null && Globals.config.isDemo == config.isDemo)
                    return;

                Globals.SetConfig(config);
            }
            else
            {
                if(GameCore.Instance.User.RegisterURL!=string.Empty)
                    ServerError.Inst.Show();

                Debug.LogError("[init] config is null");
            }
        }
        else
        {
            if (GameCore.Instance.User.RegisterURL != string.Empty)
                ServerError.Inst.Show();
            Debug.LogError("[init] status " + response.status);
        }
        GameEvents.Dispatch(GameEvents.LOAD_MAIN_CONFIG, config);
    }
}
