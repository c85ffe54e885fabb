using System;
using UnityEngine;

/// <summary>
/// Turns a press moved far enough sideways into a Left or Right swipe; any other release leaves
/// LastSwipe at None.
/// </summary>
public class SwipeManager : MonoBehaviour
{
    public static event Action<Swipe, Vector2> OnSwipeDetected;
    public static Swipe LastSwipe;

    private const float minDistance = 100f;
    private Vector3 startPosition;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
            startPosition = Input.mousePosition;

        if (!Input.GetMouseButtonUp(0))
            return;

        Vector3 move = Input.mousePosition - startPosition;
        if (Math.Abs(move.x) > minDistance && Math.Abs(move.x) > Math.Abs(move.y))
        {
            LastSwipe = move.x < 0 ? Swipe.Left : Swipe.Right;
            if (OnSwipeDetected != null)
                OnSwipeDetected(LastSwipe, new Vector2(move.x, move.y));
        }
        else
        {
            LastSwipe = Swipe.None;
        }
    }
}
