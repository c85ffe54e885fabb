/*
 * Shows a table popup whose close and return buttons both run Close. Close unhooks both handlers
 * and then has the manager animate the window away, so a later Show wires each handler once.
 */
using IxriRex.AlteaSlots;
using IxriRex.AlteaSlots.Core;
using UnityEngine;

public class BonusTableController : BaseWindowController
{
    private BonusTableWindow view;

    public override void Show()
    {
        logicView.ShowWindow(_type);
        view = logicView.GetClass<BonusTableWindow>(_type);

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
