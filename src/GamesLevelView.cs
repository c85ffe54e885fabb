/// <summary>
/// Unlocks each child GameLevelView whose cost does not exceed the user's level, then restores the
/// saved page.
/// </summary>
public class GamesLevelView : GamesView
{
    protected override void Start()
    {
        GameView[] views = GetComponentsInChildren<GameLevelView>();

        foreach (GameView item in views)
        {
                if (GameCore.Instance.User.Level >= item.cost)
                    item.Unlock();
        }

        LoadGame();
    }
}
