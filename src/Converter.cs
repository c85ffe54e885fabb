using System;
using System.Text;

public class Converter
{
    /// <summary>
    /// Decodes base64 to UTF-8 text, the config protocol's encoding.
    /// </summary>
    public static string FromBase64String(string text)
    {
        return Encoding.UTF8.GetString(Convert.FromBase64String(text));
    }
}
