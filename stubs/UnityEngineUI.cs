// Stand-in for Unity's UI button and events (UnityEngine.UI, UnityEngine.Events), scene loading
// (UnityEngine.SceneManagement) and TextMesh Pro (TMPro).
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            new List<UnityAction>(listeners).ForEach(call => call());
        }
    }

    public class UnityEvent<T0>
    {
        private List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            new List<UnityAction<T0>>(listeners).ForEach(call => call(arg0));
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent : Events.UnityEvent
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// As in Unity, the scene is replaced at the start of the next frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Engine.pendingScene = sceneName;
        }
    }
}

namespace TMPro
{
    public class TextMeshPro : UnityEngine.Component
    {
        public string text = string.Empty;
    }
}
