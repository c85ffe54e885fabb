/*
 * Routes named events to listeners through one static table keyed by the event name, shared by
 * every caller for the life of the program. addListener creates a name's list the first time that
 * name is used and appends to it, and removeListener takes away one registration. Dispatch passes
 * its data, null by default, to each listener of that name in the order they were added.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Named events with one object of data. Dispatch calls a copy of the listener list, so listeners
/// may add or remove listeners while it runs.
/// </summary>
public class GameEvents
{
    public const string CHANGE_COINS = "CHANGE_COINS";
    public const string INC_EXP = "INC_EXP";
    public const string LEVEL_UP = "LEVEL_UP";
    public const string LEVEL_INFO_CHANGE = "LEVEL_INFO_CHANGE";
    public const string OPEN_GAMES = "OPEN_GAMES";
    public const string UNLOCK_GAME = "UNLOCK_GAME";
    public const string LOAD_MAIN_CONFIG = "LOAD_MAIN_CONFIG";
    public const string CLICK_BONUS = "CLICK_BONUS";
    public const string BONUS_SET_TIMER = "BONUS_SET_TIMER";
    public const string RESPAWN_BONUS = "RESPAWN_BONUS";
    public const string PICK_FREE_BONUS = "PICK_FREE_BONUS";
    public const string RESPAWN_FREE_BONUS = "RESPAWN_FREE_BONUS";
    public const string START_TIMER_BONUS = "START_TIMER_BONUS";
    public const string CHANGE_COUNT_BONUS = "CHANGE_COUNT_BONUS";
    public const string PICK_FREE_BONUS_SAFE = "PICK_FREE_BONUS_SAFE";
    public const string RESPAWN_FREE_BONUS_SAFE = "RESPAWN_FREE_BONUS_SAFE";
    public const string START_TIMER_BONUS_SAFE = "START_TIMER_BONUS_SAFE";
    public const string CHANGE_COUNT_BONUS_SAFE = "CHANGE_COUNT_BONUS_SAFE";

    private static Dictionary<string, List<Action<object>>> listeners = new Dictionary<string, List<Action<object>>>();

    public static void addListener(string name, Action<object> listener)
    {
        if (!listeners.ContainsKey(name))
            listeners.Add(name, new List<Action<object>>());
        // Nothing checks for duplicates, so adding the same delegate twice makes Dispatch call it
        // twice, and one removeListener call then removes only one of the two.
        listeners[name].Add(listener);
    }

    public static void removeListener(string name, Action<object> listener)
    {
        if (listeners.ContainsKey(name))
            listeners[name].Remove(listener);
    }

    public static void Dispatch(string name, object data = null)
    {
        // A name never passed to addListener does nothing here. A name whose listeners were all
        // removed keeps an empty list, so it also calls nothing.
        if (!listeners.ContainsKey(name))
            return;

        foreach (Action<object> listener in listeners[name].ToArray())
        {
            listener(data);
        }
    }
}
