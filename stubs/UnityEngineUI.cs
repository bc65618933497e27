// Stand-in for Unity's UI package (UnityEngine.UI): the widgets' values the scripts read and set. Nothing is drawn.
using System;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1;
        public Sprite sprite;
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0f, 1f); }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public Image image => GetComponent<Image>();
    }

    public class Slider : Behaviour { public float value; }

    public class Text : Behaviour { public string text = ""; }
}
