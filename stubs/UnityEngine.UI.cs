// Stand-in for the Unity engine's UI, event system and scene modules (UnityEngine.UI,
// UnityEngine.EventSystems, UnityEngine.SceneManagement): the components hold what the scripts
// set; nothing is drawn, and clicks reach buttons through the host (example/).
using System;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            private Action listeners;

            public void AddListener(Action call)
            {
                listeners += call;
            }

            public void Invoke()
            {
                listeners?.Invoke();
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;

        private void Awake()
        {
            current = this;
        }

        // No UI hit-testing here: the pointer is never over a UI object.
        public bool IsPointerOverGameObject()
        {
            return false;
        }

        public bool IsPointerOverGameObject(int pointerId)
        {
            return false;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Only a using names this module; no member of it is called.
    /// </summary>
    public static class SceneManager
    {
    }
}
