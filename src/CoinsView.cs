/*
 * Keeps a coin label in step with the user's balance. It starts from the current coins, and each
 * CHANGE_COINS event tweens the public tweenMoney field toward the new total over half a second,
 * rewriting the label on every tween update.
 */
using UnityEngine;
using Holoville.HOTween;
using TMPro;
using UnityEngine.Purchasing;

public class CoinsView : MonoBehaviour
{
    public TextMeshPro txtCoins;
    public int tweenMoney;

    public void Awake()
    {
        txtCoins.text = "$" + GameCore.Instance.User.Coins.ToString();
        tweenMoney = GameCore.Instance.User.Coins;
        GameEvents.addListener(GameEvents.CHANGE_COINS, ChangeCoins);
    }

    void OnDestroy()
    {
        GameEvents.removeListener(GameEvents.CHANGE_COINS, ChangeCoins);
    }

    void ChangeCoins(object data)
    {
        TweenMoney((int)data, EaseType.EaseOutQuad);
    }

    public void CallBackBuy(Product p)
    {
        GameCore.Instance.User.AddBalance(2000);
    }

    private void TweenMoneyUpdate()
    {
        txtCoins.text = "$" + tweenMoney.ToString("#,##0");
    }

    private void TweenMoney(int val, EaseType easeType)
    {
        // HOTween finds the field through the string "tweenMoney", so renaming the field without
        // changing this string breaks the animation.
        TweenParms parms = new TweenParms().
            Prop("tweenMoney", val).
            Ease(easeType).
            OnUpdate(TweenMoneyUpdate);
        HOTween.To(this, 0.5f, parms);
    }
}
