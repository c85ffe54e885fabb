/*
 * Holds configuration values as settable properties and builds a redirect value that carries the
 * referrer when one is set.
 */
using UnityEngine;

public class Config
{
    public string redirect { get; set; }
    public string autolog { get; set; }
    public string validationUrl { get; set; }
    public bool isDemo { get; set; }
    public int countValidations { get; set; }
    public string installSource { get; set; }
    public int configVersion { get; set; }
    public bool isValidation { get; set; }
    public string successUrl { get; set; }
    public bool sourceModule { get; set; }

    public string Redirect
    {
        get
        {
            // The text "empty" marks that there is no referrer: with redirect "x" and referrer "y"
            // the result is "x_y", otherwise just "x".
            if (ReferrerUtils.Refer != "empty")
            {
                return redirect + "_" + ReferrerUtils.Refer;
            }
            return redirect;
        }
    }
}
