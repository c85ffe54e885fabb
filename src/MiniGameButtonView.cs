/*
 * A mini-game entry button driven by the DailyGame passed to Activate. Activate must be called
 * before use, because it subscribes to the click and to the game's respawn event, which OnDestroy
 * later removes. With no running bonus timer, the button shows the ready icon and hides the
 * countdown. Otherwise it caches the timer and shows the waiting icon, and Update prints the
 * remaining time as hours and minutes.
 */
using TMPro;
using UnityEngine;
using DG.DeInspektor.Attributes;
using SlotCore;
using UnityEngine.SceneManagement;

public class MiniGameButtonView : MonoBehaviour
{
   

    public GameObject goTimer;
    public SlotButton btnBonus;

    public TextMeshPro txtTimer;
    private UTimer timer;
    private string _eRespawnName;
    private DailyGame _dailyGame;
    private Scenes _gameScene;

    public Sprite[] stateBonusIcons;

    public void Activate(DailyGame game, string nameEvent, Scenes gameScene)
    {
        _gameScene = gameScene;
        _eRespawnName = nameEvent;
        _dailyGame = game;
        btnBonus.OnClick += ClickButton;
        GameEvents.addListener(_eRespawnName, RespawnBonus);
        if (_dailyGame.BonusTimer == null)
        {
            RespawnBonus(null);
        }
        else
        {
            timer = _dailyGame.BonusTimer;
            SetTimer(null);
        }

    }

    void OnDestroy()
    {
        btnBonus.OnClick -= ClickButton;
        GameEvents.removeListener(_eRespawnName, RespawnBonus);
    }

    public void SetTimer(object data)
    {
        goTimer.SetActive(true);
        btnBonus.ChangeMainIcon(stateBonusIcons[1]);
    }

    private void ClickButton()
    {
        // A click loads the game scene whether or not the timer is running.
        SceneManager.LoadScene(_gameScene.ToString());
    }

    private void RespawnBonus(object data)
    {
        goTimer.SetActive(false);
        btnBonus.ChangeMainIcon(stateBonusIcons[0]);
    }

    void Update()
    {
        if (timer != null)
            txtTimer.text = timer.GetTimeString("HH:MM");
    }
}
