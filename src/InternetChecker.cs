/*
 * True for carrier or local-area reachability; Unity does not test a real connection.
 */
using UnityEngine;

public class InternetChecker
{
    public static bool IsInternet()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }
}
