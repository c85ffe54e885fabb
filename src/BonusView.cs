/*
 * Shows the bonus button in one of two states driven by the shared EventsManager.BonusTimer.
 * RESPAWN_BONUS clears the timer and shows the ready icon. BONUS_SET_TIMER shows the countdown and
 * the waiting icon, and Update rewrites the countdown text each frame while the timer exists. A
 * click dispatches CLICK_BONUS only when no timer is running.
 */
using TMPro;
using UnityEngine;
using SlotCore;

public class BonusView : MonoBehaviour
{
    public GameObject goTimer;
    public SlotButton btnBonus;

    public TextMeshPro txtTimer;
    public Sprite[] stateBonusIcons;

    void Start()
    {
        btnBonus.OnClick += ClickButton;
        GameEvents.addListener(GameEvents.RESPAWN_BONUS,RespawnBonus);
        GameEvents.addListener(GameEvents.BONUS_SET_TIMER,SetTimer);

        // If a timer already exists when this view starts, the view switches straight to the
        // waiting state instead of waiting for the next event.
        if(EventsManager.BonusTimer != null)
            SetTimer(null);
    }

    void OnDestroy()
    {
        btnBonus.OnClick -= ClickButton;
        GameEvents.removeListener(GameEvents.RESPAWN_BONUS,RespawnBonus);
        GameEvents.removeListener(GameEvents.BONUS_SET_TIMER,SetTimer);
    }

    public void SetTimer(object data)
    {
        goTimer.SetActive(true);
        btnBonus.ChangeMainIcon(stateBonusIcons[1]);
    }

    private void ClickButton()
    {
        if (EventsManager.BonusTimer == null)
        {
            GameEvents.Dispatch(GameEvents.CLICK_BONUS,null);
        }
    }

    private void RespawnBonus(object data)
    {
        goTimer.SetActive(false);
        btnBonus.ChangeMainIcon(stateBonusIcons[0]);
        EventsManager.BonusTimer = null;
    }

    void Update()
    {
        if (EventsManager.BonusTimer != null)
        {
            txtTimer.text = EventsManager.BonusTimer.GetTimeString("MM:SS");
        }
    }
}
