/*
 * Switches one renderer between two sprites: index 1 while moving and index 0 afterwards, so the
 * array needs at least two.
 */
using UnityEngine;

public class SlotView : MonoBehaviour {

    [SerializeField]
    private Sprite[] _sprites;
    [SerializeField]
    private SpriteRenderer _render;

    public void StartMove()
    {
        _render.sprite = _sprites[1];
    }

    public void EndMove()
    {
        _render.sprite = _sprites[0];
    }

}
