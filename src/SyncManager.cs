/*
 * Charges a cost against the balance set by Initialization. When the balance is at least the cost
 * (for example, 100 against 100), the cost is subtracted and SuccessPay runs; otherwise FailPay
 * runs. Before Initialization, the method only logs an error.
 */
using UnityEngine;
public class SyncManager
{
    private static IBalance balanceController;
    private static bool init;

    public static void Initialization(IBalance controller)
    {
        init = true;
        balanceController = controller;
    }

    public static void SyncCoins(int cost, IPay worker)
    {
        if (!init)
        {
            Debug.LogError("[SyncManager] Not initialization");
            return;
        }

        if (balanceController.GetBalance() >= cost)
        {
            balanceController.AddBalance(-cost);
            worker.SuccessPay();
        }
        else
        {
            worker.FailPay();
        }
    }
}
