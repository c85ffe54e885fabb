using SlotCore;
using UnityEngine;

/// <summary>
/// View for the bonus slot's rules table pop-up.
/// </summary>
public class BonusTableWindow : BaseWindow
{
    [SerializeField]
    private SlotButton btnClose;
    [SerializeField]
    private SlotButton btnReturn;

    public SlotButton buttonClose
    {
        get { return btnClose; }
    }

    public SlotButton buttonReturn
    {
        get { return btnReturn; }
    }
}
