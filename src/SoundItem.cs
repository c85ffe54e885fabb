/*
 * Serializable pair linking a SoundEnums value to an AudioClip, editable in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class SoundItem {

    public SoundEnums type;
    public AudioClip clip;
}
