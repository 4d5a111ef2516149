/*
 * Box-upgrade notice showing the current gradebox level. It places the zhuanpan_hou effect at the
 * Note node shifted by pos, and the OK button destroys the effect and closes this window and
 * UIFewBlackBG.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIUpgradeBoxHint : BaseWnd
{
    /// <summary>
    /// Offset of -1 on z added to the Note position for the effect.
    /// </summary>
    private Vector3 pos = new Vector3(0,0,-1);
    private Transform Note;
    public UIUpgradeBoxHint Init()
    {
        transform.Find("txt_hint").GetComponent<Text>().text = string.Format("{0}级狗箱", PureSingleton<DataManager>.instance.CurRole.gradebox);
        GameObject zhuanpan = PureSingleton<EffectAction>.instance.CreatEffect("zhuanpan_hou", true, 2f);
        zhuanpan.transform.position = transform.Find("Note").transform.position + pos;
        transform.Find("Btn_OK").GetComponent<Button>().onClick.AddListener(CloseWin);
        return this;
    }

    public override void CloseWin()
    {
        PureSingleton<EffectAction>.instance.DestroyEffect("zhuanpan_hou");
        WindowManager.GetInstance().Close<UIFewBlackBG>();
        WindowManager.GetInstance().Close<UIUpgradeBoxHint>();
    }
}
