/*
 * Shows the safe game table popup, where close and return share one Close handler. Close removes
 * both subscriptions before the manager slides the window out and destroys it.
 */
using IxriRex.AlteaSlots;
using IxriRex.AlteaSlots.Core;
using UnityEngine;

public class SafeTableController : BaseWindowController
{
    private SafeTableWindow view;
    
    public override void Show()
    {
        logicView.ShowWindow(_type);
        view = logicView.GetClass<SafeTableWindow>(_type);
        
        view.buttonClose.OnClick += Close;
        view.buttonReturn.OnClick += Close;
    }

    private void Close()
    {
        ClearListener();
        logicView.CloseWindowByType(_type);
    }

    private void ClearListener()
    {
        view.buttonReturn.OnClick -= Close;
        view.buttonClose.OnClick -= Close;
    }
}
