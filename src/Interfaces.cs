/*
 * Declares contracts only: a balance that can be read and added to, a play count that reports
 * changes through eChangeCount, pay success and failure, sign-in with login and logout events,
 * sound and music switches whose events carry the new state, an IRiskGame that is set up, shown
 * with a count and an Action<int> callback, and disposed, and window lookup by Windows type.
 */
using System;
using UnityEngine;

public interface IBalance
{
    int GetBalance();
    void AddBalance(int count);
}

/// <summary>
/// A balance of plays (or coins) that raises eChangeCount when it changes.
/// </summary>
public interface IGame : IBalance
{
    void AddGameCount(int count);
    event Action eChangeCount;
}

public interface IPay
{
    void SuccessPay();
    void FailPay();
}

public interface ISocial
{
    bool IsLogin { get; }
    void Login();
    void Logout();
    event Action eLogin;
    event Action eLogout;
}

public interface ISettins
{
    bool Sound { get; set; }
    bool Music { get; set; }
    event Action<bool> eChangeStateSound;
    event Action<bool> eChangeStateMusic;
}

public interface IRiskGame
{
    void Initialization(RiskGame type, string NameBaseGame, params object[] list);
    void Show(int countMonet, Action<int> closeView);
    void DisposeConntroller();
}

namespace IxriRex.AlteaSlots.Core
{
    public interface ILogicViewWindow
    {
        void ShowWindow(Windows type);
        T GetClass<T>(Windows type);
        void CloseWindowByType(Windows type, Action callback = null);
    }

    public interface IWindow
    {
        Windows Type { get; }
        Transform MainTransform { get; }
        void Open();
    }
}
