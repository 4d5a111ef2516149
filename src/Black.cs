/*
 * A window whose close request asks the window manager to close it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Black : BaseWnd
{
    public override void CloseWin()
    {
        WindowManager.GetInstance().Close<Black>();
    }
}
