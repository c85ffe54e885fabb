using SlotCore;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start, kept across scenes: loads the player, sets up the windows and the bonus and opens
/// the lobby. The player is saved on pause and on quit.
/// </summary>
public class GameCore : MonoBehaviour
{
    public static GameCore Instance;

    public UserInfo User;
    public GameSound gSound;
    public WindowControlManager windowControlManager;
    public BaseSlotController slotController;

    void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
        User = StorageManager.LoadUserInfo();
        windowControlManager = new WindowControlManager();
        windowControlManager.Initizalization();
        SyncManager.Initialization(User);
        EventsManager.Initialization(User);
    }

    void Start()
    {
        SceneManager.LoadScene(Globals.CurrentLobby.ToString());
    }

    void OnApplicationPause(bool paused)
    {
        if (paused)
            StorageManager.SaveUserInfo(User);
    }

    void OnApplicationQuit()
    {
        StorageManager.SaveUserInfo(User);
    }
}
