// Stand-in for Unity's UnityEngine.UI Text and Image; not the real package. Nothing is drawn: the host reads them.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1;
    }
}
