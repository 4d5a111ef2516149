// Stand-in for UnityEngine.UI's controls (Selectable, Button, Slider, Scrollbar, InputField, ScrollRect): values and events, no drawing.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
    {
        public bool interactable { get; set; } = true;
        /// <summary>
        /// Parent CanvasGroups are ignored here, unlike Unity.
        /// </summary>
        public virtual bool IsInteractable() { return interactable; }
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // Unity also ignores non-left buttons; any button clicks here.
            if (IsActive() && IsInteractable()) onClick.Invoke();
        }
    }

    public class Slider : Selectable, IDragHandler
    {
        float min, max = 1, value_;
        public float minValue { get { return min; } set { min = value; this.value = value_; } }
        public float maxValue { get { return max; } set { max = value; this.value = value_; } }
        public float value
        {
            get { return value_; }
            set { value_ = Mathf.Clamp(value, min, max); }
        }
        public virtual void OnDrag(PointerEventData eventData) { }
    }

    public class Scrollbar : Selectable, IDragHandler
    {
        float value_;
        public float value { get { return value_; } set { value_ = Mathf.Clamp01(value); } }
        public virtual void OnDrag(PointerEventData eventData) { }
    }

    public class InputField : Selectable
    {
        public string text { get; set; } = "";
    }

    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IScrollHandler
    {
        public class ScrollRectEvent : UnityEvent<Vector2> { }
        Vector2 position_ = new Vector2(0, 1);
        public RectTransform content { get; set; }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();

        // Without layout the normalised position is only kept; setting it reports a change.
        public Vector2 normalizedPosition
        {
            get { return position_; }
            set { position_ = value; onValueChanged.Invoke(position_); }
        }
        public float horizontalNormalizedPosition
        {
            get { return position_.x; }
            set { normalizedPosition = new Vector2(value, position_.y); }
        }
        public float verticalNormalizedPosition
        {
            get { return position_.y; }
            set { normalizedPosition = new Vector2(position_.x, value); }
        }

        public virtual void OnBeginDrag(PointerEventData eventData) { }
        // A drag moves the content with the pointer, as Unity does, and reports the change.
        public virtual void OnDrag(PointerEventData eventData)
        {
            if (content == null) return;
            Vector2 d = eventData.delta;
            content.anchoredPosition += new Vector2(horizontal ? d.x : 0, vertical ? d.y : 0);
            // Unlike Unity, the normalised position is not recomputed, so listeners get the value
            // from before the drag.
            onValueChanged.Invoke(position_);
        }
        public virtual void OnEndDrag(PointerEventData eventData) { }
        public virtual void OnScroll(PointerEventData eventData) { }
    }
}
