/*
 * Runs the shop for extra game plays. Show takes the game whose play count is topped up as its
 * first argument, opens the window and wires the handlers. A purchase reported by the view adds
 * the count looked up by product name to that game, and closing unhooks every handler before the
 * window is removed.
 */
using IxriRex.AlteaSlots;
using IxriRex.AlteaSlots.Core;
using UnityEngine;
using UnityEngine.UI;

public class BonusBankController: BaseWindowController
{
    private BankBonusWindow view;
    private IGame game;

    public override void Show(params object[] list)
    {
        // This is null when the argument is not an IGame. The bonus and safe controllers pass
        // their own play counter here.
        game = list[0] as IGame;
        logicView.ShowWindow(_type);
        view = logicView.GetClass<BankBonusWindow>(_type);

        view.buyListener += SuccessBuy;
        view.buttonClose.OnClick += CloseWindow;

        for (int i = 0; i < view.bankBonusItems.Count; i++)
        {
            int index = i;
            // Each item's click forwards to the Button component on the same object, which starts
            // that item's purchase.
            view.bankBonusItems[i].OnClick = () =>
            {
                view.bankBonusItems[index].GetComponent < Button>().onClick.Invoke();
            };
        }
    }

    private void SuccessBuy(string name)
    {
        game.AddGameCount(Globals.gameInfo[name]);
    }

    private void CloseWindow()
    {
        ClearListener();
        logicView.CloseWindowByType(_type);
    }

    private void ClearListener()
    {
        view.buyListener -= SuccessBuy;
        view.buttonClose.OnClick -= CloseWindow;

        for (int i = 0; i < view.bankBonusItems.Count; i++)
        {
            view.bankBonusItems[i].OnClick = null;
        }
    }
}
