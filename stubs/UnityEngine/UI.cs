// Stand-in for Unity's UI widgets (UnityEngine.UI): they keep what is set, for the host to show.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}
