/*
 * Shows a window with the "zhuanpan" effect placed just in front of its Note child. Its OK button
 * turns the effect off and closes both the window and the backdrop that the Init argument selects.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class UIAddCatShelf : BaseWnd
{
    private Transform Note;
    private int CloseNum;
    private Vector3 pos = new Vector3(0, 0, -1);
    public UIAddCatShelf Init(int CloseNum)
    {
        EffectAction.instance.ShowEffect("zhuanpan", true).transform.position = transform.Find("Note").position + pos;
        this.CloseNum = CloseNum;
        transform.Find("Btn_OK").GetComponent<Button>().onClick.AddListener(CloseWin);
        return this;
    }

    public override void CloseWin()
    {
        AudioController.Instance.SoundPlay("CloseWin", 1);
        EffectAction.instance.ShowEffect("zhuanpan", false);
        // A CloseNum of 0 closes Black, and any other value, such as 1, closes UIFewBlackBG.
        if (CloseNum == 0)
        {
            WindowManager.GetInstance().Close<Black>();
        }
        else
        {
            WindowManager.GetInstance().Close<UIFewBlackBG>();
        }
        WindowManager.GetInstance().Close<UIAddCatShelf>();
    }
}
