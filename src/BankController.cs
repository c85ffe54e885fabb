/*
 * Runs the coin shop popup. Show opens the window and wires the buy, close and per-item selection
 * handlers, then highlights the selected item. The buy button forwards to the selected item's own
 * purchase button, and a purchase reported by the view credits coins looked up by product name.
 * CloseWindow removes every handler before closing, so the next Show adds them once rather than
 * twice.
 */
using IxriRex.AlteaSlots;
using IxriRex.AlteaSlots.Core;
using UnityEngine;

public class BankController: BaseWindowController
{
    private BankWindow view;

    /// <summary>
    /// Index of the highlighted item. It starts at 0 and survives between openings because the
    /// manager keeps one controller instance.
    /// </summary>
    private int currentItem;
    public override void Show()
    {
        logicView.ShowWindow(_type);
        view = logicView.GetClass<BankWindow>(_type);

        view.buyListener += SuccessBuy;
        view.buttonBuy.OnClick += ClickBuy;
        view.buttonClose.OnClick += CloseWindow;

        // The previous selection is highlighted again on reopening.
        view.bankItems[currentItem].SetState(true);
        for (int i = 0; i < view.bankItems.Count; i++)
        {
            // Each iteration gets its own copy, because a for variable is shared by all lambdas.
            // Without it, every item in a list of five would select index 5.
            int index = i;
            view.bankItems[i].BankButton.OnClick = () =>
            {
                view.bankItems[currentItem].SetState(false);
                currentItem = index;
                view.bankItems[currentItem].SetState(true);
            };
        }
    }

    private void SuccessBuy(string name)
    {
        GameCore.Instance.User.AddBalance(Globals.bankInfo[name]);
    }

    public void ClickBuy()
    {
        // The item's button handles the actual purchase, and its result comes back through
        // buyListener.
        view.bankItems[currentItem].InAppButton.onClick.Invoke();
    }

    private void CloseWindow()
    {
        ClearListener();
        logicView.CloseWindowByType(_type);
    }

    private void ClearListener()
    {
        view.buyListener -= SuccessBuy;
        view.buttonBuy.OnClick -= ClickBuy;
        view.buttonClose.OnClick -= CloseWindow;

        for (int i = 0; i < view.bankItems.Count; i++)
        {
            view.bankItems[i].BankButton.OnClick = null;
        }
    }
}
