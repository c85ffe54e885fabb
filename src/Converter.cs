using System;
using System.Text;

public class Converter
{
    /// <summary>
    /// Decodes base64 to UTF-8 text, the config protocol's encoding; text that is not base64 gives
    /// an empty string.
    /// </summary>
    public static string FromBase64String(string text)
    {
        try
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(text));
        }
        catch (FormatException)
        {
            return string.Empty;
        }
    }
}
