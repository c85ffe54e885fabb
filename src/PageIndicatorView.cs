/*
 * Shows only the sprite at index page-1; a page outside the array's range hides every sprite.
 */
using UnityEngine;

public class PageIndicatorView : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer[] pages;
    public void SetPage(int page)
    {
        for (int i = 0; i < pages.Length; i++)
        {
            pages[i].enabled = page-1 == i;
        }
    }
}
