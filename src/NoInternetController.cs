/*
 * Shows the lost-connection popup. Its single close button unhooks itself and has the manager
 * animate the window out and destroy it.
 */
using IxriRex.AlteaSlots;
using IxriRex.AlteaSlots.Core;
using UnityEngine;
using UnityEngine.UI;

public class NoInternetController : BaseWindowController
{

    private NoInternetWindow view;

    public override void Show()
    {
        logicView.ShowWindow(_type);
        view = logicView.GetClass<NoInternetWindow>(_type);

        view.buttonClose.OnClick += Close;
    }

    private void Close()
    {
        ClearListener();
        logicView.CloseWindowByType(_type);
    }

    private void ClearListener()
    {
        view.buttonClose.OnClick -= Close;
    }
}
