/*
 * Plain data for a level: its number, coins, bet list and game scene.
 */
using UnityEngine;

public class LevelInfo
{
    public int Level;
    public int Coins;
    public int[] BetList;
    public Scenes GameName;
}
