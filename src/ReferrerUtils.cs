/// <summary>
/// The store referrer; "empty" means there is none.
/// </summary>
public class ReferrerUtils
{
    public static string Refer = "empty";
}
