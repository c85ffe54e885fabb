/*
 * Keeps the Portrait object active only while the screen is taller than it is wide. The check runs
 * every frame, and SetActive is called only when the orientation flips.
 */
using UnityEngine;

public class PortraitLoader : MonoBehaviour {
    public GameObject Portrait;

    bool state;

    void Awake()
    {
        state = Screen.width < Screen.height;
        Portrait.SetActive(state);
    }

    void Update()
    {
        // A square screen counts as landscape, since width < height is false.
        if ((Screen.width < Screen.height) != state)
        {
            state = Screen.width < Screen.height;
            Portrait.SetActive(state);
        }
    }
}
