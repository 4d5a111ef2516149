/*
 * A confirm window. Btn_close closes it and the Black backdrop, and Btn_Affirm does the same and
 * then calls UIRace.GoHuiFu.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using RaceGame;

public class UIGoPlayDog : BaseWnd
{
    public UIGoPlayDog Init()
    {
        transform.Find("Btn_close").GetComponent<Button>().onClick.AddListener(CloseWin);

        transform.Find("Btn_Affirm").GetComponent<Button>().onClick.AddListener(GoPlayDog);

        return this;
    }

    void GoPlayDog()
    {
        // Closing comes first, so the Black backdrop and this window are gone before GoHuiFu runs.
        CloseWin();
        UIRace.Instance.GoHuiFu();
    }

    public override void CloseWin()
    {
        WindowManager.GetInstance().Close<Black>();
        WindowManager.GetInstance().Close<UIGoPlayDog>();
    }
}
