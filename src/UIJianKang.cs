/*
 * Health popup: Init wires the buttons and shows the debuff text when mood is below 20, the same
 * threshold UIHome uses. The medicine button closes the popup, sets PlayIndex to 4, moves the
 * outer buttons and enters the WeiShi scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIJianKang : BaseWnd
{
    private Text txt_hint;
    private Transform txt_debuffer;

  public UIJianKang Init()
    {
        transform.Find("Btn_close").GetComponent<Button>().onClick.AddListener(CloseWin);
        txt_hint = transform.Find("txt_hint").GetComponent<Text>();
        txt_debuffer = transform.Find("txt_debuffer");
        ShowState();
        transform.Find("Btn_chiyao").GetComponent<Button>().onClick.AddListener(GoChiYao);
        return this;
    }

    private void GoChiYao()
    {
        CloseWin();
        PureSingleton<DataManager>.instance.PlayIndex = 4;
        MonoSingletion<UIButten>.GetInstance().OuterBtnMove();
        MonoSingletion<HomeManger>.GetInstance().GoWeiShiScene();
    }
    void ShowState()
    {
        // Only turns the text on; whether it is visible at higher mood depends on its state in the
        // prefab.
        if (PureSingleton<DataManager>.instance.CurRole.moodvalue<20)
        {
            txt_debuffer.gameObject.SetActive(true);
        }
    }
    public override void CloseWin()
    {
        AudioController.Instance.SoundPlay("CloseWin", 1f);
        WindowManager.GetInstance().Close<Black>();
        WindowManager.GetInstance().Close<UIJianKang>();
    }
}
