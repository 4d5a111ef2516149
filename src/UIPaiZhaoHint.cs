/*
 * Shows a message with two buttons. Btn_close closes the window and its UIFewBlackBG backdrop and
 * shows GameControl's UIScene2 again. Btn_Affirm does the same, then opens UIPaiZhao and hides
 * UIScene2.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class UIPaiZhaoHint : BaseWnd
{
    public UIPaiZhaoHint Init(string txt)
    {
        transform.GetChild(1).GetComponent<Text>().text = txt;
        transform.Find("Btn_close").GetComponent<Button>().onClick.AddListener(CloseWin);
        transform.Find("Btn_Affirm").GetComponent<Button>().onClick.AddListener(OKUIHint);
        return this;
    }

    public override void CloseWin()
    {
        AudioController.Instance.SoundPlay("CloseWin", 1);
        GameControl.Instance.UIScene2.gameObject.SetActive(true);
        WindowManager.GetInstance().Close<UIFewBlackBG>();
        WindowManager.GetInstance().Close<UIPaiZhaoHint>();
    }

    void OKUIHint()
    {
        AudioController.Instance.SoundPlay("CloseWin", 1);
        CloseWin();
        WindowManager.GetInstance().Open<UIPaiZhao>(null).Init();
        // UIScene2 is hidden after CloseWin has turned it on, so it stays hidden while UIPaiZhao
        // is open.
        GameControl.Instance.UIScene2.gameObject.SetActive(false);
    }
}
