using System;
using System.Collections.Generic;
using SlotCore;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// View for the shop pop-up; a completed purchase of an item's store button is passed on to
/// buyListener as the product id.
/// </summary>
public class BankWindow : BaseWindow
{
    [SerializeField]
    private SlotButton btnBuy;
    [SerializeField]
    private SlotButton btnClose;

    public List<BankItem> bankItems;
    public Action<string> buyListener;

    public SlotButton buttonBuy
    {
        get { return btnBuy; }
    }

    public SlotButton buttonClose
    {
        get { return btnClose; }
    }

    void Awake()
    {
        bankItems.ForEach(item => item.InAppButton.GetComponent<IAPButton>().onPurchaseComplete.AddListener(PurchaseComplete));
    }

    private void PurchaseComplete(Product product)
    {
        if (buyListener != null)
            buyListener(product.definition.id);
    }
}
