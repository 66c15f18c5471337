// Stand-in for the Unity engine; it is not Unity. The UI components that the scripts use.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Image : Behaviour { }

    public class Button : Behaviour { }
}
