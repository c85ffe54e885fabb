/*
 * Carries per-symbol settings as public fields hidden from the Inspector: a wild flag, clamps,
 * indices and a frequency flag.
 */
using UnityEngine;

public class SlotSymbol : MonoBehaviour {

    [HideInInspector]
    public bool isWild;

    [HideInInspector]
    public int clampPerReel;
    [HideInInspector]
    public int clampTotal;

    [HideInInspector]
    public int symbolIndex;

    [HideInInspector]
    public bool perReelFrequency;

    [HideInInspector]
    public int reelIndex;

    void Start () {
		
	}
	
	void Update () {
		
	}
}
