// Stand-in for UnityEngine.UI's graphics (Graphic, MaskableGraphic, Text, Image, GraphicRaycaster): they keep their values, nothing is drawn.
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Headless;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        Material material_;
        public virtual Color color { get; set; } = Color.white;
        // Unity hands out a default material when none is set; src sets values on it.
        public virtual Material material
        {
            get { return material_ ?? (material_ = new Material("Default UI Material")); }
            set { material_ = value; }
        }
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        float fillAmount_ = 1;
        public Sprite sprite { get; set; }
        public Type type { get; set; }
        public float fillAmount
        {
            get { return fillAmount_; }
            set { fillAmount_ = Mathf.Clamp01(value); }
        }
    }

    public class GraphicRaycaster : BaseRaycaster
    {
        // Reports the pointer's UI object when it lies under this raycaster's canvas.
        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            GameObject target = Player.PointerTarget;
            if (!EventSystem.IsUI(target)) return;
            for (Transform t = target.transform; t != null; t = t.parent)
                if (t == transform)
                {
                    resultAppendList.Add(new RaycastResult { gameObject = target, module = this, screenPosition = eventData.position });
                    return;
                }
        }
    }
}
