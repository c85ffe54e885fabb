/*
 * Opens and closes popups in front of a UI camera using DOTween. ShowWindow instantiates a popup
 * above the view, slides it down to the main position and calls Open when it arrives.
 * CloseWindowByType slides the newest window of a type down and out, then FinalClose removes and
 * destroys it and makes the newest remaining window current. Windows are listed in opening order,
 * so lookups by type find the latest one.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using IxriRex.AlteaSlots.Core;
using UnityEngine;

public class WindowManager: ILogicViewWindow
{
    private Vector3 mainPosition;
    private Vector3 startPosition;
    private Vector3 endPosition;
    private List<IWindow> listWindows = new List<IWindow>();
    private float timeAnimation = 0.5f;
    private IWindow _currentWindow;
    private Action closeEvent;
    private Action openEvent;

    public void Initizalization()
    {
        // Reuses a camera named UICamera or spawns the prefab at 1000,1000,1000, and
        // DontDestroyOnLoad keeps it across scene loads.
        GameObject camera = GameObject.Find("UICamera");

        if (camera == null)
        {
            camera = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/UICamera"), new Vector3(1000, 1000, 1000), Quaternion.identity);
        }
        GameObject.DontDestroyOnLoad(camera);

        // Windows rest 10 units along z from the camera, enter from 10 above and leave to 10
        // below. With the camera at 1000,1000,1000, the main y is 1000, the start y 1010 and the
        // end y 990.
        mainPosition = camera.transform.position + new Vector3(0, 0, 10);
        startPosition = mainPosition + new Vector3(0, 10, 0);
        endPosition = mainPosition + new Vector3(0, -10, 0);
    }

    public void CloseCurrentWindow(Action callback = null)
    {
        // Requires an open window, because _currentWindow is dereferenced.
        CloseWindowByType(_currentWindow.Type, callback);
    }

    public void CloseWindowByType(Windows type, Action callback = null)
    {
        var win = listWindows.FindLast(item => item.Type == type);
        // A single field holds the callback, and FinalClose consumes it.
        closeEvent = callback;
        // Animates the window found by type; FinalClose then removes and destroys that window.
        win.MainTransform.DOMoveY(endPosition.y, timeAnimation).SetEase(Ease.InBack).OnComplete(() => FinalClose(win));
    }

    public void ShowWindow(Windows type)
    {
        // Each new window gets a z one unit smaller than the previous one, so the first sits at -1
        // and the third at -3 relative to startPosition.
        var window = GameObject.Instantiate(ResourcesManager.Instance.GetPopup(type), startPosition + new Vector3(0, 0, -(listWindows.Count + 1)), Quaternion.identity);
        _currentWindow = window.GetComponent<IWindow>();
        listWindows.Add(_currentWindow);
        // This local copy makes the completion handler open this window even if another ShowWindow
        // replaces _currentWindow before the 0.5 second tween ends.
        IWindow opening = _currentWindow;

        // Only y is tweened, so the window keeps its spawn x and z.
        _currentWindow.MainTransform.DOMoveY(mainPosition.y, timeAnimation).SetEase(Ease.InBack).OnComplete(() => FinalOpen(opening));
    }

    private void FinalOpen(IWindow window)
    {
        Debug.LogError("Window " + window + " opened");
        window.Open();
    }

    private void FinalClose(IWindow window)
    {
        Debug.LogError("Window " + window + " closed");
        listWindows.Remove(window);
        GameObject.Destroy(window.MainTransform.gameObject);
        // Falls back to the most recently opened remaining window, or null when none are left.
        _currentWindow = listWindows.Count > 0 ? listWindows[listWindows.Count - 1] : null;
        if(closeEvent != null)
        {
            // The callback runs after the window is destroyed; it is cleared first, so it fires
            // only once and a close that it starts keeps its own callback.
            Action callback = closeEvent;
            closeEvent = null;
            callback();
        }
    }

    public T GetClass<T>(Windows type)
    {
        // Returns the newest window of that type; throws if none is open.
        return listWindows.FindLast(item => item.Type == type).MainTransform.GetComponent<T>();
    }
}
