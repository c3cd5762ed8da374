// Stand-in for Unity's UI components (UnityEngine.UI): the fields that the scripts set and read.
using System;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        float fill = 1;

        public float fillAmount
        {
            get { return fill; }
            set { fill = Math.Clamp(value, 0, 1); }
        }
    }

    public class Button : Component
    {
        public bool interactable = true;
    }
}
