/// <summary>
/// Hands out the sign-in service the player uses.
/// </summary>
public class FabricSocial
{
    public static ISocial GetSocial()
    {
        return new SignInService();
    }
}
