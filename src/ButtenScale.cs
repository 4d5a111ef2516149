/*
 * Scales a button down to 0.85 while it is pressed and back to 1 on release, each over 0.1
 * seconds. OnPointerDown starts a TimerManager frame loop running UpdateTime, and OnPointerUp
 * clears it. UpdateTime restores the scale on its own after 6 seconds of holding. Presses on a
 * non-interactable Button do nothing. A press on the object named Btn_Speed also needs
 * DisposeAction.FindEmptySheif to return true.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 按钮的缩放
/// </summary>
public class ButtenScale : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    bool isStart;
    /// <summary>
    /// Seconds the button has been held, summed from Time.deltaTime and reset to 0 when the hold
    /// ends.
    /// </summary>
    float time;
    void UpdateTime()
    {
        if (isStart)
        {
            time += Time.deltaTime;
            // A hold of 6 seconds or more ends like a release, so the button does not stay shrunk
            // while a press is never released.
            if (time >= 6)
            {
                PureSingleton<TimerManager>.instance.clearTimer(UpdateTime);
                transform.DOScale(new Vector3(1, 1, 1), 0.1f);
                isStart = false;
                time = 0;
            }
        }
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        if (!transform.GetComponent<Button>().interactable) return;
        if (transform.name == "Btn_Speed" && !PureSingleton<DisposeAction>.instance.FindEmptySheif()) return;
        isStart = true;
        transform.DOScale(new Vector3(0.85f, 0.85f, 0.85f), 0.1f);
        PureSingleton<TimerManager>.instance.doFrameLoop(1, UpdateTime);

    }
    public void OnPointerUp(PointerEventData eventData)
    {
        PureSingleton<TimerManager>.instance.clearTimer(UpdateTime);
        isStart = false;
        time = 0;
        transform.DOScale(new Vector3(1, 1, 1), 0.1f);

    }
}
