/*
 * Owns one controller per popup type and a shared WindowManager. Initizalization sets up the
 * manager, maps window types to controllers and hands each controller its type and the manager.
 * After that, GetControl returns the controller for a type.
 */
using System.Collections.Generic;
using UnityEngine;

public class WindowControlManager
{
    private LevelUpController _LevelUpController = new LevelUpController();
    private NoInternetController _noInternetController = new NoInternetController();
    private BankController _bankController = new BankController();
    private BonusTableController _bonusTableController = new BonusTableController();
    private BonusBankController _bonusBankController = new BonusBankController();
    private SafeTableController _safeTableController = new SafeTableController();
    private SafeInfoController _safeInfoController = new SafeInfoController();
    /// <summary>
    /// Filled only in Initizalization, and Add throws on a repeated key, so a second call fails.
    /// </summary>
    private Dictionary<Windows, BaseWindowController> controllers = new Dictionary<Windows, BaseWindowController>();
    private WindowManager windowManager = new WindowManager();

    public void Initizalization()
    {
        windowManager.Initizalization();

        // The level-up controller is keyed as DailyBonus, so it opens that popup type and
        // GetControl(Windows.DailyBonus) returns it.
        controllers.Add(Windows.DailyBonus, _LevelUpController);
        controllers.Add(Windows.NoInternet, _noInternetController);
        controllers.Add(Windows.BANK, _bankController);
        controllers.Add(Windows.BonusTable, _bonusTableController);
        controllers.Add(Windows.BonusBank, _bonusBankController);
        controllers.Add(Windows.SafeInfo, _safeInfoController);
        controllers.Add(Windows.SafeTable, _safeTableController);

        foreach (var item in controllers)
        {
            item.Value.Initizalization(item.Key, windowManager);
        }
    }

    public BaseWindowController GetControl(Windows type)
    {
        // Throws KeyNotFoundException for a type with no registered controller.
        return controllers[type];
    }
}
