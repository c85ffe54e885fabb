/*
 * Holds references to one bank offer's coin, cost and discount texts and its two buttons, and
 * exposes them read-only to other code. It also shows or hides a toggle sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class BankItem : MonoBehaviour {

    [SerializeField]
    private TextMesh txtCoins;
    public TextMesh textCoins { get { return txtCoins; } }
    [SerializeField]
    private TextMesh txtCost;
    public TextMesh textCost { get { return txtCost; } }
    [SerializeField]
    private TextMesh txtDiscount;
    public TextMesh textDiscount { get { return txtDiscount; } }
    [SerializeField]
    private UnityEngine.UI.Button inAppButton;
    public UnityEngine.UI.Button InAppButton { get { return inAppButton; } } 

    [SerializeField]
    private SlotCore.SlotButton bankBtn;
    public SlotCore.SlotButton BankButton { get { return bankBtn; } }

    [SerializeField]
    private SpriteRenderer Toggle;

    /// <summary>
    /// Only the renderer's visibility changes; the sprite itself stays as assigned.
    /// </summary>
    public void SetState(bool state)
    {
        Toggle.enabled = state;
    }

}
