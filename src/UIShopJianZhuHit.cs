/*
 * Message window that puts its text in the Text on child index 5 and wires Btn_close to CloseWin,
 * which also closes the Black window.
 */
using UnityEngine;
using UnityEngine.UI;
class UIShopJianZhuHit : BaseWnd
{
    public UIShopJianZhuHit Init(string txt)
    {
        transform.GetChild(5).GetComponent<Text>().text = txt;
        transform.Find("Btn_close").GetComponent<Button>().onClick.AddListener(CloseWin);
        return this;
    }
    public override void CloseWin()
    {
        WindowManager.GetInstance().Close<Black>();
        WindowManager.GetInstance().Close<UIShopJianZhuHit>();
    }
}
