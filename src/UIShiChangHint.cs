/*
 * Confirmation dialog: Init puts the message on the second child and wires both buttons, and
 * confirming calls ShichangShop on the given window before closing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIShiChangHint : BaseWnd
{
    private UIShowJianZhu _baseWnd;
    public UIShiChangHint Init(string txt, UIShowJianZhu baseWnd = null)
    {
        _baseWnd = baseWnd;
        transform.GetChild(1).GetComponent<Text>().text = txt;
        transform.Find("Btn_close").GetComponent<Button>().onClick.AddListener(CloseWin);
        transform.Find("Btn_Affirm").GetComponent<Button>().onClick.AddListener(OKUIHint);
        return this;
    }

    public override void CloseWin()
    {
        AudioController.Instance.SoundPlay("CloseWin");

        // Closing the dialog also closes the Black window.
        WindowManager.GetInstance().Close<Black>();
        WindowManager.GetInstance().Close<UIShiChangHint>();
    }

    private void OKUIHint()
    {
        AudioController.Instance.SoundPlay("CloseWin");

        // When no window was passed to Init, confirming only closes the dialog.
        if (_baseWnd != null)
        {
            _baseWnd.ShichangShop();
        }
        CloseWin();
    }
}
