/*
 * Shows a message in the window's second child. On Btn_close it closes the backdrop chosen by Win,
 * shows UIChallenge's rival models again if that window is open, and closes itself.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class UIHint : BaseWnd
{
    private UIShowJianZhu _baseWnd;
    private int Win;//0:UIFewBlackBG   1:Black
    
    public UIHint Init(string txt,int Win,UIShowJianZhu baseWnd=null)
    {
        _baseWnd = baseWnd;
        this.Win = Win;
        transform.GetChild(1).GetComponent<Text>().text = txt;
        transform.Find("Btn_close").GetComponent<Button>().onClick.AddListener(CloseWin);
        return this;
    }

    public override void CloseWin()
    {
        AudioController.Instance.SoundPlay("CloseWin", 1);
        // A Win of 0 closes UIFewBlackBG and 1 closes Black. Any other value closes no backdrop.
        if (Win == 0)
        {
            WindowManager.GetInstance().Close<UIFewBlackBG>();
        }
        else if (Win == 1)
        {
            WindowManager.GetInstance().Close<Black>();
        }
        // The null check lets the hint close even when no UIChallenge window is open.
        if (WindowManager.GetInstance().Get<UIChallenge>() != null)
        {
            WindowManager.GetInstance().Get<UIChallenge>().ShowModel(true);
        }
        WindowManager.GetInstance().Close<UIHint>();
    }

    void OKUIHint()
    {
        AudioController.Instance.SoundPlay("CloseWin", 1);
        if (_baseWnd != null)
        {
            _baseWnd.ShichangShop();
        }
        CloseWin();
    }
}
