/*
 * A lobby tile that can be bought with coins and then launched. Hover and release act after a 0.1
 * s delay, and hover sets focus only when no swipe is in progress. Only the tile put in the active
 * state by SetStateGame reacts to a release. Buying deducts the cost, records the id and
 * dispatches UNLOCK_GAME, which every tile receives and matches against its own id.
 */
using DG.Tweening;
using System.Collections;
using SlotCore;
using TMPro;
using UnityEngine;

public class GameView : MonoBehaviour
{
    public Scenes scene;
    [SerializeField]
    protected GameObject goLock;
    [SerializeField] 
    protected TextMesh txtCost;
    public int cost;
    public int id = 0;
    public bool open = false;
    public bool focus = false;
    protected SpriteRenderer mainRender;
    protected Transform mainTransform;
   protected bool _state;
    protected virtual void Awake()
    {
        mainRender = GetComponent<SpriteRenderer>();
        mainTransform = transform;
        txtCost.text = cost.ToString();
        GameEvents.addListener(GameEvents.UNLOCK_GAME,Unlock);
    }

    protected void OnDestroy()
    {
        GameEvents.removeListener(GameEvents.UNLOCK_GAME,Unlock);
    }

    protected virtual void OnMouseUp()
    {
        if(!_state)
            return;

        StartCoroutine(WaitFrame(() =>
                                     {
        // A locked tile never launches: a release either buys it, when the coins cover the cost,
        // or does nothing.
        if (!open && focus)
        {
            if (GameCore.Instance.User.Coins >= cost)
            {
                // Going through the Coins property also dispatches CHANGE_COINS, so the coin
                // labels update.
                GameCore.Instance.User.Coins -= cost;
                GameCore.Instance.User.OpenGamesIds.Add(id);
                GameEvents.Dispatch(GameEvents.UNLOCK_GAME, id);
            }
            return;
        }

        if (focus && !GamesView.moving)
        {
            GameCore.Instance.gSound.PlaySound(SoundEnums.LOBBY_ICON);
            LoaderView.I.ShowLoader(GetComponent<SpriteRenderer>().sprite, scene);
        }
                                         }));
    }

    protected void OnMouseEnter()
    {
        StartCoroutine(WaitFrame(() =>
                                     {
                                 if (SwipeManager.LastSwipe == Swipe.None)
                    focus = true;
                                     }));
    }

    protected void OnMouseExit()
    {
        focus = false;
    }

    protected IEnumerator WaitFrame(System.Action callback )
    {
        yield return new WaitForSeconds(.1f);

        callback();
    }

    public void SetStateGame(bool state)
    {
        _state = state;
        // An inactive tile is dimmed to half brightness and shrinks to 0.8. The active tile
        // returns to full colour and scales to 1.6 over 0.3 s.
        mainRender.color = !state ? new Color(.5f, .5f, .5f) : new Color(1f, 1f, 1f);
        mainTransform.DOScale(!state ? new Vector3(.8f, .8f, 1f) : new Vector3(1.6f, 1.6f, 1f), .3f).SetEase(Ease.InBack);
    }

    public virtual void Unlock(object data = null)
    {
        // A null argument unlocks the tile unconditionally, as the carousels do at start; an id
        // unlocks only the matching tile.
        if (data == null || (int)data == id)
        {
            goLock.SetActive(false);
            open = true;
        }
    }
}
