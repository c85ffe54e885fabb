using UnityEngine;

/// <summary>
/// The lobby's server error pop-up, reached through Inst.
/// </summary>
public class ServerError : MonoBehaviour
{
    public static ServerError Inst;

    [SerializeField]
    private GameObject popup;

    void Awake()
    {
        Inst = this;
    }

    public void Show()
    {
        popup.SetActive(true);
    }
}
