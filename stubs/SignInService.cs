// Stand-in for the sign-in service: Login and Logout succeed at once, with no account behind them.
using System;

public class SignInService : ISocial
{
    private bool isLogin;

    public event Action eLogin;

    public event Action eLogout;

    public bool IsLogin
    {
        get
        {
            return isLogin;
        }
    }

    public void Login()
    {
        isLogin = true;

        if (eLogin != null)
        {
            eLogin();
        }
    }

    public void Logout()
    {
        isLogin = false;

        if (eLogout != null)
        {
            eLogout();
        }
    }
}
