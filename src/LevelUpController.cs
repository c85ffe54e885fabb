/*
 * Shows the level-up reward popup. Initizalization subscribes to the level-up event, whose payload
 * is the new level. Show credits the level's coin reward, opens the window and fills it with the
 * reward, the last entry of the level's bet list, the level number and a game icon. Continue only
 * closes the window, while Lobby closes it and then ends the running slot game.
 */
using IxriRex.AlteaSlots;
using IxriRex.AlteaSlots.Core;
using UnityEngine;

public class LevelUpController: BaseWindowController
{
    private LevelUpWindow view;

    public override void Initizalization(Windows type, ILogicViewWindow manager)
    {
        base.Initizalization(type, manager);
        GameEvents.addListener(GameEvents.LEVEL_UP, UpLevel);
    }

    private void UpLevel(object data)
    {
        // A single object argument is wrapped into the params array, so list[0] in Show is the
        // event payload and must be a boxed int.
        Show(data);
    }

    public override void Show(params object[] list)
    {
        int level = (int)list[0];
        LevelInfo info = GameCore.Instance.User.LevelInfo;
        // The coins are credited before the window opens, so the reward is kept however the popup
        // is dismissed.
        GameCore.Instance.User.AddBalance(info.Coins);

        logicView.ShowWindow(_type);
        view = logicView.GetClass<LevelUpWindow>(_type);

        // The icon is null when the level names no game (Scenes.None), which leaves the sprite
        // empty.
        view.UpdateWindow(info.Coins.ToString(), info.BetList[info.BetList.Length - 1].ToString(), level.ToString(), info.GameName != Scenes.None ? ResourcesManager.Instance.GetIcon(info.GameName) : null);

        view.buttonClose.OnClick += Continue;
        view.buttonContinue.OnClick += Continue;
        view.buttonLobby.OnClick += Lobby;
    }
    
    private void Lobby()
    {
        ClearListener();
        // CloseGame is passed as the close callback, so it runs only after the exit animation ends
        // and the window is destroyed.
        logicView.CloseWindowByType(_type, GameCore.Instance.slotController.CloseGame);
    }

    private void Continue()
    {
        ClearListener();
        logicView.CloseWindowByType(_type);
    }

    private void ClearListener()
    {
        view.buttonClose.OnClick -= Continue;
        view.buttonContinue.OnClick -= Continue;
        view.buttonLobby.OnClick -= Lobby;
    }
}
