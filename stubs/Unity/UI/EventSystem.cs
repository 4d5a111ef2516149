// Stand-in for UnityEngine.EventSystems: handler interfaces, event data and an EventSystem whose raycasts report Player.PointerTarget.
using System.Collections.Generic;
using UnityEngine.Headless;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }
    public interface IScrollHandler : IEventSystemHandler { void OnScroll(PointerEventData eventData); }

    public abstract class AbstractEventData
    {
        public bool used { get; private set; }
        public void Use() { used = true; }
    }

    public class BaseEventData : AbstractEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
        public GameObject selectedObject { get; set; }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left, Right, Middle }
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public RaycastResult pointerCurrentRaycast { get; set; }
        public RaycastResult pointerPressRaycast { get; set; }
        public GameObject pointerEnter { get; set; }
        public GameObject pointerPress { get; set; }
        public GameObject pointerDrag { get; set; }
        public InputButton button { get; set; }
        public int clickCount { get; set; }
        public bool dragging { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
        public BaseRaycaster module;
        public float distance;
        public Vector2 screenPosition;
        public Vector3 worldPosition;
        /// <summary>
        /// Unity also requires module; here results without one, as RaycastAll makes them, still
        /// count as valid.
        /// </summary>
        public bool isValid { get { return gameObject != null; } }
    }

    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    public abstract class BaseRaycaster : UIBehaviour
    {
        public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);
    }

    public class EventSystem : UIBehaviour
    {
        static EventSystem current_;
        // A scene need not carry one: the first use makes a detached EventSystem.
        public static EventSystem current
        {
            get { return current_ ?? (current_ = new EventSystem()); }
            set { current_ = value; }
        }

        /// <summary>
        /// Unlike Unity, no raycaster is asked: at most one result, the pointer target, with no
        /// module or distance.
        /// </summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            if (IsPointerOverGameObject())
                raycastResults.Add(new RaycastResult { gameObject = Player.PointerTarget, screenPosition = eventData.position });
        }

        public bool IsPointerOverGameObject() { return IsUI(Player.PointerTarget); }

        // A UI object (the stand-in gives every object a RectTransform) is one with a Canvas or a UI component
        // (Graphic, Selectable, ScrollRect…) on itself or a parent, live and active.
        internal static bool IsUI(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) return false;
            for (Transform t = go.transform; t != null; t = t.parent)
                foreach (Component c in t.GetComponents<Component>())
                    if (c is Canvas || c is UIBehaviour) return true;
            return false;
        }
    }
}
