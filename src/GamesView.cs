/*
 * A horizontal carousel of game tiles, paged by buttons or swipes. The page number is one-based:
 * it indexes items as page-1 and is mirrored into Globals.CurrentGame, so LoadGame can restore the
 * previous page by shifting the strip stepMove units per page. While a slide tween runs, the
 * static moving flag is set and swipes are unsubscribed; CompliteMove clears both. Only the item
 * on the current page is put in the active state.
 */
using DG.Tweening;
using SlotCore;
using TMPro;
using UnityEngine;

public class GamesView : MonoBehaviour
{
    private Transform mainTransform;
	public float stepMove = 10f;
    protected int currentPage = 1;

    [SerializeField]
    protected int allPage = 2;
    [SerializeField]
    protected float durationAnimation = 0.25f;
    public GameView[] items;
    [SerializeField]
    protected SlotButton leftButton;
    [SerializeField]
    protected SlotButton rightButton;

    [SerializeField] 
    protected PageIndicatorView pageIndicator;
    public static bool moving;

    public int CurrentPage
    {
        get { return currentPage; }
        private set
        {
            currentPage = value;
            Globals.CurrentGame = value;
            // Two pages share one indicator dot through integer division: pages 1 and 2 map to dot
            // 1, and pages 3 and 4 map to dot 2.
            pageIndicator.SetPage((value-1)/2+1);
        }
    }

    protected void Awake()
    {
        mainTransform = transform;
        SwipeManager.OnSwipeDetected += Swipe;
        leftButton.OnClick += ClickLeft;
        rightButton.OnClick += ClickRight;
        pageIndicator.SetPage((CurrentPage - 1) / 2 + 1);
    }

    protected virtual void Start()
    {
        GameView[] views = GetComponentsInChildren<GameView>();

        foreach (GameView item in views)
        {
            // Tiles whose ids the user already owns are unlocked before the saved page is
            // restored.
            if (GameCore.Instance.User.OpenGamesIds.Contains(item.id))
                item.Unlock();
        }

        LoadGame();
    }

    protected void LoadGame()
    {
        CurrentPage = Globals.CurrentGame;
        items[Globals.CurrentGame - 1].SetStateGame(true);
         // The offset is added to the current position; for example, stepMove 10 on game 3 shifts
         // x by -20.
         mainTransform.localPosition += new Vector3(-stepMove * (Globals.CurrentGame - 1), 0f, 0f);
    }

    protected void OnDestroy()
    {
        SwipeManager.OnSwipeDetected -= Swipe;
        leftButton.OnClick -= ClickLeft;
        rightButton.OnClick -= ClickRight;
    }

    public void Swipe(Swipe swipeDirection, Vector2 swipeVelocity)
    {
        // A carousel hidden by EasyModule ignores swipes.
        if (!gameObject.activeInHierarchy)
            return;
        // A left swipe advances to the next page, and a right swipe goes back one page.
        if (swipeDirection == global::Swipe.Left)
            ClickRight();
        else if (swipeDirection == global::Swipe.Right)
            ClickLeft();
    }

    protected void OnDisable()
    {
        if(moving)
            CompliteMove();
    }

    protected void ClickLeft()
    {
        if (CurrentPage > 1 && !moving)
        {
            // MoveGames runs before the page changes, so it receives the old page number and then
            // the new one.
            MoveGames(stepMove, CurrentPage, CurrentPage - 1);
            CurrentPage--;
        }
    }

    protected void ClickRight()
    {
        if (CurrentPage < allPage && !moving)
        {
            MoveGames(-stepMove, CurrentPage, CurrentPage + 1);
            CurrentPage++;
        }
    }

    protected void MoveGames(float direction, int oldIndex, int newIndex)
    {
        mainTransform.DOMoveX(direction, durationAnimation)
            .OnComplete(CompliteMove)
            .SetRelative()
            .SetEase(Ease.InBack);

        items[oldIndex - 1].SetStateGame(false);
        items[newIndex - 1].SetStateGame(true);

        SwipeManager.OnSwipeDetected -= Swipe;
        moving = true;
    }

    protected void CompliteMove()
    {
        // Removed first: OnDisable may already have completed a move whose tween completes later.
        SwipeManager.OnSwipeDetected -= Swipe;
        SwipeManager.OnSwipeDetected += Swipe;
        moving = false;
    }
}
