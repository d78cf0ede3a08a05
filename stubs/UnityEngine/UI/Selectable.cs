// Stand-in for UnityEngine.UI's Selectable, Button, Toggle, ToggleGroup and ScrollRect: plain data; the host invokes onClick.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Selectable : Behaviour { public bool interactable = true; }
    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
    public class Toggle : Selectable
    {
        public bool isOn;
        public ToggleGroup group;
    }
    public class ToggleGroup : Behaviour { }
    public class ScrollRect : Behaviour { }
}
