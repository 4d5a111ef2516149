/*
 * Confirmation popup: the confirm button sets xTime.shichangupgradetime to 1 and closes, and
 * closing removes both the Black overlay and this window.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIJiaSuShiChang : BaseWnd
{

    // Use this for initialization
    public void Init()
    {
        transform.Find("Btn_Affirm").GetComponent<Button>().onClick.AddListener(JIasu);
        transform.Find("Btn_close").GetComponent<Button>().onClick.AddListener(CloseWin);
    }

    private void JIasu()
    {
        PureSingleton<DataManager>.instance.xTime.shichangupgradetime = 1;
        CloseWin();
    }

    public override void CloseWin()
    {
        WindowManager.GetInstance().Close<Black>();
        WindowManager.GetInstance().Close<UIJiaSuShiChang>();
    }

}
