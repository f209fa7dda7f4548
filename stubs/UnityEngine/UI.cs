// Stand-in for the Unity engine's UI modules (UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.Events):
// the widgets hold their values; nothing is drawn. Not the engine; plain .NET code.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public float fillAmount = 1;
    }

    public class Button : MonoBehaviour { }

}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    /// <summary>The event system calls these when a pointer presses or releases the object.</summary>
    public class EventTrigger : MonoBehaviour
    {
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
