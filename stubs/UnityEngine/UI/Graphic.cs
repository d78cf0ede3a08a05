// Stand-in for UnityEngine.UI's Graphic, MaskableGraphic, Image and Text: plain data, nothing is drawn.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour { public Color color = Color.white; }
    public class MaskableGraphic : Graphic { }
    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public void SetNativeSize() { }
    }
    public class Text : MaskableGraphic
    {
        public string text = "";
        public int fontSize = 14;
    }
}
