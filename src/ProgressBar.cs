using UnityEngine;

/// <summary>
/// Shows a 0..1 progress as the bar's horizontal scale.
/// </summary>
public class ProgressBar : MonoBehaviour
{
    [SerializeField]
    private Transform bar;

    public void SetProcent(float procent)
    {
        bar.localScale = new Vector3(procent, bar.localScale.y, bar.localScale.z);
    }
}
