/*
 * Pairs an integer chance with a prize of any type; both are fixed at construction and exposed
 * read-only.
 */
using UnityEngine;

public class ChanceItem<T>
{
    private int _chance;
    private T _prize;

    public int Chance
    {
        get
        {
            return _chance;
        }
    }

    public T Prize
    {
        get
        {
            return _prize;
        }
    }

    public ChanceItem(int chance, T prize)
    {
        _chance = chance;
        _prize = prize;
    }
}
