// Plain stand-in of the Unity engine's UI: the widgets hold what they would show.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class RawImage : Behaviour
    {
        public Texture2D texture;
    }
}
