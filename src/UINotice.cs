/*
 * Notice window. Init closes the settings and rankings windows and sets UIButten.isShowMuen to
 * false, and CloseWin sets it back to true.
 */
using UnityEngine;
using UnityEngine.UI;

public class UINotice : BaseWnd {

	public UINotice Init()
    {
        WindowManager.GetInstance().Close<UISet>();
        WindowManager.GetInstance().Close<UIRankings>();
        MonoSingletion<UIButten>.GetInstance().isShowMuen = false;
        transform.Find("Btn_close").GetComponent<Button>().onClick.AddListener(CloseWin);
        return this;
    }

    public override void CloseWin()
    {
        AudioController.Instance.SoundPlay("CloseWin", 1f);
        MonoSingletion<UIButten>.GetInstance().isShowMuen = true;
        WindowManager.GetInstance().Close<UINotice>();
    }
}
