/*
 * Wires the lobby's shop, sound and social buttons, the level progress readout and the two
 * mini-game buttons to the shared user in GameCore. Subscriptions made in Awake are removed in
 * OnDisable, which also stops the lobby music started in Awake. The social button icon changes on
 * the login and logout events, not on the click itself.
 */
using TMPro;
using UnityEngine;
using Stores;
using UnityEngine.Purchasing;

public class LobbyView : MonoBehaviour
{
    [SerializeField]
    private SlotCore.SlotButton btnShop;
    public SlotCore.SlotButton buttonShop
    { get { return btnShop; } }

    [SerializeField]
    private SlotCore.SlotButton btnSound;
    public SlotCore.SlotButton buttonSound
    { get { return btnSound; } }

    [SerializeField]
    private SlotCore.SlotButton btnFB;
    public SlotCore.SlotButton buttonFB
    { get { return btnFB; } }

    [SerializeField]
    private Sprite[] FBStateIcons;

    [SerializeField]
    private ProgressBar viewProgress;
    [SerializeField]
    private TextMeshPro txtCurrentLevel, txtExp;
    [SerializeField]
    private MiniGameButtonView bonusSlotButton, safeGameButton;

    private void Awake()
    {
        buttonShop.OnClick += ClickShop;
        ShowProgress();
        GameCore.Instance.User.Social.eLogin += LoginListener;
        GameCore.Instance.User.Social.eLogout += LogoutListener;
        btnFB.OnClick += SocailButtonLogic;
        btnSound.OnClick += ClickSound;
        // Each mini-game button gets its own DailyGame, the event that marks it ready again, and
        // the scene it opens.
        bonusSlotButton.Activate(GameCore.Instance.User.DailyGame, GameEvents.RESPAWN_FREE_BONUS, Scenes.BonusSlot);
        safeGameButton.Activate(GameCore.Instance.User.StrongBoxGame, GameEvents.RESPAWN_FREE_BONUS_SAFE, Scenes.SafeGame);
        GameCore.Instance.gSound.PlayMusic(SoundEnums.MAIN_SOUND);
        // The sound button's state is flipped once, and only when the stored setting is off; after
        // that, clicks toggle the setting itself through ClickSound.
        if(!GameCore.Instance.User.Settings.Sound)
            buttonSound.ChangeState();
    }

    void OnDisable()
    {
        buttonShop.OnClick -= ClickShop;
        btnSound.OnClick -= ClickSound;
        btnFB.OnClick -= SocailButtonLogic;
        GameCore.Instance.User.Social.eLogin -= LoginListener;
        GameCore.Instance.User.Social.eLogout -= LogoutListener;
        GameCore.Instance.gSound.StopMusic();
    }

    private void ShowProgress()
    {
        txtCurrentLevel.text = GameCore.Instance.User.Level.ToString();
        txtExp.text = GameCore.Instance.User.GetExp();
        // The progress bar takes the fraction of the current level's experience that has been
        // gathered. The text shows the same value as a percentage, and it is empty past the last
        // level in the experience table.
        viewProgress.SetProcent(GameCore.Instance.User.GetProgress());
    }

    public void CallBackBuy(Product p)
    {

        // A completed purchase adds a flat 2000 coins through AddBalance, so CHANGE_COINS is
        // dispatched.
        GameCore.Instance.User.AddBalance(2000);
    }

    private void ClickShop()
    {
        // Without a connection, the NoInternet window opens instead of the bank.
        if (InternetChecker.IsInternet())
        {
            GameCore.Instance.windowControlManager.GetControl(Windows.BANK).Show();
        }
        else
        {
            GameCore.Instance.windowControlManager.GetControl(Windows.NoInternet).Show();
        }
    }

    private void LogoutListener()
    {
        btnFB.ChangeMainIcon(FBStateIcons[0]);
    }

    private void LoginListener()
    {
        btnFB.ChangeMainIcon(FBStateIcons[1]);
    }

    private void ClickSound()
    {
        GameCore.Instance.User.Settings.Sound = !GameCore.Instance.User.Settings.Sound;
    }

    private void SocailButtonLogic()
    {
        ISocial socialMaster = GameCore.Instance.User.Social;

        if (socialMaster.IsLogin)
        {
            socialMaster.Logout();
        }
        else
        {
            socialMaster.Login();
        }
    }
}
