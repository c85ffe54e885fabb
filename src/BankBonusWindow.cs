using System;
using System.Collections.Generic;
using SlotCore;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// View for the plays shop pop-up; each item carries a store button, and a completed purchase is
/// passed on to buyListener as the product id.
/// </summary>
public class BankBonusWindow : BaseWindow
{
    [SerializeField]
    private SlotButton btnClose;

    public List<SlotButton> bankBonusItems;
    public Action<string> buyListener;

    public SlotButton buttonClose
    {
        get { return btnClose; }
    }

    void Awake()
    {
        bankBonusItems.ForEach(item => item.GetComponent<IAPButton>().onPurchaseComplete.AddListener(PurchaseComplete));
    }

    private void PurchaseComplete(Product product)
    {
        if (buyListener != null)
            buyListener(product.definition.id);
    }
}
