/*
 * A window that closes itself through the window manager when asked.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIFewBlackBG : BaseWnd
{
    public override void CloseWin()
    {
        WindowManager.GetInstance().Close<UIFewBlackBG>();
    }
}
