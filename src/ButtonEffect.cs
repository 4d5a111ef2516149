/*
 * Gives a button press feedback: pointer down plays a click sound if the role's sound setting is
 * on and shrinks the button to 0.85. Pointer up, or a 6 s fallback timer, scales it back to 1.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonEffect : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    /// <summary>
    /// 按下
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        // Needs a Button on this object; a non-interactable button gets neither sound nor scaling.
        if (!this.transform.GetComponent<Button>().interactable)
        {
            return;
        }
        if (PureSingleton<DataManager>.instance.CurRole.issoundeffect)
        {
            AudioController.Instance.SoundPlay("按钮点击", 1.0f);
        }
        this.transform.DOScale(new Vector3(0.85f, 0.85f, 0.85f), 0.1f);
        // Fallback that restores the scale if pointer up never arrives.
        PureSingleton<TimerManager>.instance.doOnce(6000, ButtonSc);
    }
    /// <summary>
    /// 松开
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        ButtonSc();
    }

    private void ButtonSc()
    {
        // Cancels the fallback, so it does not fire again after release.
        PureSingleton<TimerManager>.instance.clearTimer(ButtonSc);
        this.transform.DOScale(new Vector3(1, 1, 1), 0.1f);
    }
}
