using IxriRex.AlteaSlots.Core;
using UnityEngine;

/// <summary>
/// Base of the pop-up views; the window type is set in the prefab.
/// </summary>
public class BaseWindow : MonoBehaviour, IWindow
{
    [SerializeField]
    private Windows type;

    public Windows Type
    {
        get { return type; }
    }

    public Transform MainTransform
    {
        get { return transform; }
    }

    public void Open()
    {
    }
}
