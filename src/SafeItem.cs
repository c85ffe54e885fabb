/*
 * Shows one safe that reveals a prize sprite and reports clicks through onClick only while its
 * state flag is set. CloseSafe returns it to the front view. ShowPrize swaps the front for the
 * coins, multiplier or jackpot renderer and clears the flag, so SetState(true) must be called
 * again before it accepts clicks.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SafeItem : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer coins;
    [SerializeField]
    private SpriteRenderer scale;
    [SerializeField]
    private SpriteRenderer jackPot;
    [SerializeField]
    private SpriteRenderer front;

    private bool state = false;

    public Action<SafeItem> onClick;

    public void CloseSafe()
    {
        coins.enabled = false;
        scale.enabled = false;
        jackPot.enabled = false;
        front.enabled = true;
    }

    public void SetState(bool stateItem)
    {
        state = stateItem;
    }

    public void ShowPrize(SafePrize type, Sprite ico)
    {
        SpriteRenderer render = null;

        switch (type)
        {
            case SafePrize.COINS:
                render = coins;
                break;
            case SafePrize.MULTIPLIER:
                render = scale;
                break;
            case SafePrize.JACKPOT:
                render = jackPot;
                break;
        }
        render.sprite = ico;
        render.enabled = true;

        front.enabled = false;
        state = false;
    }

    /// <summary>
    /// Unity calls this when the object's collider is clicked.
    /// </summary>
    void OnMouseDown()
    {
        if (!state)
        {
            return;
        }
        if (onClick != null)
        {
            onClick(this);
        }
    }

}
