// Stand-in for Unity's UI (engine not available here): Graphic, Image, Text and Button hold their state; a Button runs onClick when it gets the player's OnClick message.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Button : MonoBehaviour
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        // A disabled button ignores clicks.
        void OnClick()
        {
            if (enabled) onClick.Invoke();
        }
    }
}
