/*
 * Immutable record of a notification type, count and string key, set once through the constructor
 * and read back through getter-only properties.
 */
using System;
using UnityEngine;

public class NotificationItem
{
    private Notification _type;
    private int _count;
    private string _key;

    public NotificationItem(Notification type, int count, string key)
    {
        _type = type;
        _count = count;
        _key = key;
    }

    public Notification Type
    {
        get
        {
            return _type;
        }
    }

    public int Count
    {
        get
        {
            return _count;
        }
    }

    public string Key
    {
        get
        {
            return _key;
        }
    }

}
