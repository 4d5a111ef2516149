/*
 * A singleton that animates windows with DOTween and chains the steps through TimerManager
 * one-shots. WinDoScale pops a window up with a small bounce, OpenHead slides a header in and
 * drops the window below it, and CloseWin reverses that slide. Init must supply the three anchor
 * Transforms before OpenHead or CloseWin is called. head and win live in shared fields, so only
 * one slide pair is tracked at a time.
 */
using DG.Tweening;
using UnityEngine;

public class WinPopout 
{
    private static WinPopout instance;
    private WinPopout()
    {

    }

    public static WinPopout GetInstance()
    {
        if (instance==null)
        {
            instance = new WinPopout();
        }
        return instance;
    }

    public void WinDoScale(Transform win)
    {
        WinDoScale<Transform>(win);
    }

    public void WinDoScale<T>(Transform win)
    {
        // Scale runs from 0.3 to 1.05 over 0.3 s, then to 0.95, 1.05 and 1. Each timer delay (300,
        // 100 and 50) equals the tween before it, so each step starts as the previous one ends.
        win.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        win.DOScale(new Vector3(1.05f, 1.05f, 1.05f),0.3f);
        TimerManager.instance.doOnce<Transform>(300, BounceDown,win);
    }

    private void BounceDown(Transform win)
    {
        TimerManager.instance.clearTimer<Transform>(BounceDown);
        win.DOScale(new Vector3(0.95f, 0.95f, 0.95f), 0.1f);
        TimerManager.instance.doOnce<Transform>(100, BounceUp, win);
    }

    private void BounceUp(Transform win)
    {
        TimerManager.instance.clearTimer<Transform>(BounceUp);
        win.DOScale(new Vector3(1.05f, 1.05f, 1.05f), 0.05f);
        TimerManager.instance.doOnce<Transform>(50, BounceSettle, win);
    }


    private void BounceSettle(Transform win)
    {
        TimerManager.instance.clearTimer<Transform>(BounceSettle);
        win.DOScale(new Vector3(1f, 1f, 1f), 0.05f);
    }


    private Transform headPosition;
    private Transform downPosition;
    private Transform UpPosition;
    public void Init(Transform headPosition, Transform downPosition, Transform UpPosition)
    {
        this.headPosition = headPosition;
        this.downPosition = downPosition;
        this.UpPosition = UpPosition;
    }

    public void OpenHead<T>(Transform head, Transform win)
    {
        head.position = headPosition.position;
        win.position = UpPosition.position;

        head.DOMove(downPosition.position, 0.3f);
        TimerManager.instance.doOnce(150, Await);

        // The fields are set after scheduling, which still works because Await runs only later,
        // when the timer fires.
        this.head = head;
        this.win = win;
    }
    Transform head;
    Transform win;
    /// <summary>
    /// Await first moves the window 0.3 below downPosition, then AwaitOne lifts it back, giving a
    /// short drop and settle.
    /// </summary>
    Vector3 offect = new Vector3(0, -0.3f,0);
    void Await()
    {
        win.DOMove(downPosition.position+offect, 0.2f);
        TimerManager.instance.doOnce(200, AwaitOne);
    }

    void AwaitOne()
    {
        win.DOMove(downPosition.position, 0.2f);
        TimerManager.instance.clearTimer(Await);
        TimerManager.instance.clearTimer(AwaitOne);
    }

    public void CloseWin<T>(Transform head, Transform win)
    {
        this.head = head.transform;
        this.win = win.transform;
        win.transform.DOMove(UpPosition.position, 0.3f);
        TimerManager.instance.doOnce(300, CloseAwait);
    }

    void CloseAwait()
    {
        head.DOMove(headPosition.position, 0.3f);
        TimerManager.instance.clearTimer(CloseAwait);
    }
}
