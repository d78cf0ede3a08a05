// Stand-in for UnityEngine.UI's Selectable, Button, Toggle, ToggleGroup and ScrollRect: plain data; the host invokes onClick; a ScrollRect drags its content with the finger.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Selectable : Behaviour { public bool interactable = true; }
    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
    public class Toggle : Selectable { }
    public class ToggleGroup : Behaviour { }
    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;
        public bool horizontal = true, vertical = true;
        Vector2 last;

        void Update()
        {
            if (content == null || Input.touchCount == 0) return;
            Touch t = Input.GetTouch(0);
            Vector2 d = t.phase == TouchPhase.Began ? Vector2.zero : t.position - last;
            content.anchoredPosition += new Vector2(horizontal ? d.x : 0f, vertical ? d.y : 0f);
            last = t.position;
        }
    }
}
