// Stand-in for Unity's UI: the widgets' values only, nothing is drawn. Not Unity's code.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public float fillAmount = 1;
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

namespace UnityEngine.EventSystems
{
    /// <summary>Stand-in: the scripts import this namespace and use nothing from it.</summary>
    public class EventSystem : MonoBehaviour { }
}
