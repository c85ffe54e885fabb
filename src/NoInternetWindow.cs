/*
 * View for the lost-connection popup, exposing its serialized close button read-only.
 */
using SlotCore;
using UnityEngine;
using UnityEngine.UI;

public class NoInternetWindow:BaseWindow
{
    [SerializeField]
    private SlotButton btnClose;

    public SlotButton buttonClose
    {
        get { return btnClose; }
    }
}
