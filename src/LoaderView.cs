/*
 * A full-screen loading overlay, reached through the static I, which Awake sets before hiding the
 * overlay. ShowLoader displays the tile image and starts loading the scene named after the enum
 * value. It holds scene activation back until duratiron seconds have passed, so the overlay stays
 * up at least that long.
 */
using UnityEngine;
using System.Collections;

public class LoaderView : MonoBehaviour
{

    [SerializeField]
    private SpriteRenderer ico;
    [SerializeField]
    private float duratiron = 1f;
    public static LoaderView I;
    private GameObject mainGo;
    private float currentLoadTime;
    private void Awake()
    {
        I = this;
        mainGo = gameObject;
        mainGo.SetActive(false);
    }

    public void ShowLoader(Sprite image, Scenes scenes)
    {
        transform.position = new Vector3(0,0,-9);
        ico.sprite = image;
        currentLoadTime = 0f;
        mainGo.SetActive(true);
        StartCoroutine(AsyncLoad(scenes));
    }

    IEnumerator AsyncLoad(Scenes scenes)
    {
        AsyncOperation async = Application.LoadLevelAsync(scenes.ToString());
        async.allowSceneActivation = false;
        while (currentLoadTime< duratiron)
        {
            currentLoadTime += Time.deltaTime;
            yield return null;
        }

        async.allowSceneActivation = true;
    }
}
