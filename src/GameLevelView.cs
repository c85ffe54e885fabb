/*
 * A lobby tile gated by player level rather than by coins: cost is shown as "Level N", and a
 * release loads the scene only once the tile is open, focused and the carousel is not moving.
 */
using TMPro;
using UnityEngine;

public class GameLevelView : GameView
{
    protected override void Awake()
    {
        mainRender = GetComponent<SpriteRenderer>();
        mainTransform = transform;
        txtCost.text = "Level "+cost.ToString();
        GameEvents.addListener(GameEvents.UNLOCK_GAME, Unlock);
    }

    protected override void OnMouseUp()
    {
        if(!_state)
            return;

        StartCoroutine(WaitFrame(() =>{
            if (open && focus && !GamesView.moving)
            {
                GameCore.Instance.gSound.PlaySound(SoundEnums.LOBBY_ICON);
                LoaderView.I.ShowLoader(GetComponent<SpriteRenderer>().sprite, scene);
            }
        }));
    }
}
