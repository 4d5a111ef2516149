/*
 * A confirm window. Btn_Affirm closes it and the Black backdrop, sets openID to 1 and closes the
 * PlayDogManger scene, while Btn_close only closes.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIGoShiChang : BaseWnd
{
    public UIGoShiChang Init()
    {
        transform.Find("Btn_close").GetComponent<Button>().onClick.AddListener(CloseWin);

        transform.Find("Btn_Affirm").GetComponent<Button>().onClick.AddListener(GoShiChang);

        return this;
    }

    void GoShiChang()
    {
        CloseWin();
        // openID is set before CloseScene, so it already holds 1 when the scene closes.
        DataManager.instance.openID = 1;
        PlayDogManger.Instance.CloseScene();
    }

    public override void CloseWin()
    {
        WindowManager.GetInstance().Close<Black>();
        WindowManager.GetInstance().Close<UIGoShiChang>();
    }
}
