/*
 * Serializable pairing of a scene with the sprite shown as its icon.
 */
using System;
using UnityEngine;

[Serializable]
public class Game
{
    public Scenes scene;
    public Sprite gameIco;
}
