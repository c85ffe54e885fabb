/*
 * Serializable pair of a URL string and a contains flag.
 */
using UnityEngine;

[System.Serializable]
public class UrlItem
{
    public string URL;
    public bool contains;
}
