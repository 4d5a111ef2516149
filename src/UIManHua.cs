/*
 * Intro comic window. Init starts the comic music and arms a one-shot 26000 timer. Both the timer
 * and the skip button call CloseWin, which shows the Enter child, hides the comic and skip button,
 * clears the pending CloseWin timer and schedules EnterGame after 2000. EnterGame closes the
 * window and opens role selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManHua : BaseWnd {

    private Button Btn_tiaoguo;

    private Transform cartoon;
    private Transform Enter;
    private Transform huaNext;
    private Transform NoteNext;

    public void Init()
    {
        Enter = transform.GetChild(4);
        cartoon = transform.Find("cartoon");
        Btn_tiaoguo = transform.Find("Btn_tiaoguo").GetComponent<Button>();
        AudioController.Instance.BGMPlay("ManHuaMusic", 0.2f);
        Btn_tiaoguo.onClick.AddListener(CloseWin);
        PureSingleton<TimerManager>.instance.doOnce(26000, new Handler(CloseWin));
    }

    private void CloseWin()
    {
        Enter.gameObject.SetActive(true);
        cartoon.gameObject.SetActive(false);
        Btn_tiaoguo.gameObject.SetActive(false);
        // The pending CloseWin timer is cleared here, so the 26000 timer does not call CloseWin
        // again after a skip.
        PureSingleton<TimerManager>.instance.clearTimer(new Handler(CloseWin));
        PureSingleton<TimerManager>.instance.doOnce(2000, new Handler(EnterGame));
    }

    private void EnterGame()
    {
        WindowManager.GetInstance().Close<UIManHua>();
        MonoSingletion<UIButten>.Instance.OpenUISelectRole();
    }
}
