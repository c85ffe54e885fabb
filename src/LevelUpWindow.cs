/*
 * View for the level-up popup. It exposes its three serialized buttons to the controller read-only
 * and fills the reward, bet and level texts and the game icon in one call.
 */
using SlotCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LevelUpWindow : BaseWindow
{
    [SerializeField]
    private SlotButton btnClose;
    [SerializeField]
    private SlotButton btnLobby;
    [SerializeField]
    private SlotButton btnContinue;
    [SerializeField]
    private TextMesh txtBonus;
    [SerializeField]
    private TextMesh txtBet;
    [SerializeField]
    private TextMeshPro txtLevel;
    [SerializeField]
    private SpriteRenderer icoField;

    public SlotButton buttonClose
    {
        get { return btnClose; }
    }

    public SlotButton buttonLobby
    {
        get { return btnLobby; }
    }

    public SlotButton buttonContinue
    {
        get { return btnContinue; }
    }

    /// <summary>
    /// The level goes to a TextMeshPro label while bonus and bet use TextMesh, and a null sprite
    /// leaves the icon blank.
    /// </summary>
    public void UpdateWindow(string bonus, string bet, string level, Sprite game)
    {
        txtBonus.text = bonus;
        txtBet.text = bet;
        txtLevel.text = level;
        icoField.sprite = game;
    }
}
