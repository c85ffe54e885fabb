/// <summary>
/// View for the bonus slot's rules table pop-up, with the same close and return buttons as the
/// safe table.
/// </summary>
public class BonusTableWindow : SafeTableWindow
{
}
