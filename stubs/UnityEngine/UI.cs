// Stand-in for Unity's UnityEngine.UI: the fields of Text, Image, Button and Slider that the
// game's scripts set; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public bool raycastTarget = true;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Slider : MonoBehaviour
    {
        public float value;
    }
}
