/*
 * An explanation window whose Btn_close closes it together with the Black backdrop.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIExplain : BaseWnd
{
    public UIExplain Init()
    {
        transform.Find("Btn_close").GetComponent<Button>().onClick.AddListener(CloseWin);


        return this;
    }

    public override void CloseWin()
    {
        AudioController.Instance.SoundPlay("CloseWin", 1);
        // UIChallenge.OpenHint hides its rival models before this window opens, so they are shown
        // again here.
        WindowManager.GetInstance().Get<UIChallenge>().ShowModel(true);
        WindowManager.GetInstance().Close<Black>();
        WindowManager.GetInstance().Close<UIExplain>();
    }
}
