/*
 * View for the safe game info popup, exposing its serialized close and return buttons read-only to
 * its controller.
 */
using SlotCore;
using UnityEngine;
using UnityEngine.UI;

public class SafeInfoWindow : BaseWindow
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
