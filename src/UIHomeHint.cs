/*
 * Hint window that puts its message in the Text on child index 5, and closes the Black window
 * along with itself.
 */
using UnityEngine;
using UnityEngine.UI;
class UIHomeHint : BaseWnd
{
    public UIHomeHint Init(string txt, string type = null)
    {
        transform.GetChild(5).GetComponent<Text>().text = txt;
        return this;
    }
    public override void CloseWin()
    {
        WindowManager.GetInstance().Close<Black>();
        WindowManager.GetInstance().Close<UIHomeHint>();
    }
}
