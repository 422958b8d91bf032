// Stand-in for Unity's UI, Events, EventSystems and SceneManagement parts: only the members BeastBreaker's scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (var call in listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
        public bool interactable = true;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static Scene activeScene;

        // The host's part sees each load here.
        public static event Action<Scene> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return activeScene;
        }

        /// <summary>
        /// Loading is immediate here and raises sceneLoaded with only the scene. Unity finishes
        /// LoadScene in the next frame and also passes a load mode.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            activeScene = new Scene { name = sceneName };
            sceneLoaded?.Invoke(activeScene);
        }
    }
}
