/*
 * Box-rain window with two ways to start. The diamond button costs 200 diamonds. The free button
 * is capped at 10 uses, counted in xDayUpdate.xiangziyutimes. Both spawn the xiangzidiaoluo effect
 * under GameControl.UIScene1, call StartXiangziyu, set xiangziyuTime to 26 and close. Init sets
 * isCloseWin, which CloseWin resets while destroying the xiangziyu_hou effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIxiangziyu : BaseWnd 
{
    Transform note;
    Text txt_times;
    public void Init()
    {
        AudioController.Instance.SoundPlay("OpenWin", 1f);
        transform.Find("Btn_kaiqi").GetComponent<Button>().onClick.AddListener(GuangGao);
        transform.Find("Btn_Diakaiqi").GetComponent<Button>().onClick.AddListener(DiaKaiQi);
        transform.Find("Btn_close").GetComponent<Button>().onClick.AddListener(CloseWin);
        txt_times = transform.Find("Btn_kaiqi/txt_times").GetComponent<Text>();
        note = transform.Find("zhong/note");
        GameObject hou = PureSingleton<EffectAction>.instance.CreatEffect("xiangziyu_hou", true, 2f);
        hou.transform.position = note.position;
        ShowTimes();
        PureSingleton<DataManager>.instance.isCloseWin = true;
    }

    void ShowTimes()
    {

        // Shows the count already used, not the count remaining.
        txt_times.text = PureSingleton<DataManager>.instance.xDayUpdate.xiangziyutimes.ToString();
    }

    void DiaKaiQi()
    {
        // With 250 diamonds the cost leaves 50; with 199 only the hint appears and nothing
        // changes.
        if (PureSingleton<DataManager>.instance.CurRole.diamondnum >= 200)
        {
            GameObject diaoluo = PureSingleton<EffectAction>.instance.CreatEffect("xiangzidiaoluo", true, 1f);
            diaoluo.transform.SetParent(MonoSingletion<GameControl>.Instance.UIScene1);
            // Resets local position and scale after reparenting, so the effect sits at the
            // UIScene1 origin at unit scale.
            diaoluo.transform.localPosition = Vector3.zero;
            diaoluo.transform.localScale = Vector3.one;
            PureSingleton<DataManager>.instance.CurRole.diamondnum -= 200;
            MonoSingletion<GameControl>.Instance.StartXiangziyu();
            PureSingleton<DataManager>.instance.xiangziyuTime = 26;
            CloseWin();
        }
        else
        {
            MonoSingletion<GlobalManager>.Instance.OpenHint("钻石不足，去试试免费的吧！", 0, null);
        }
    }

    void GuangGao()
    {

        // The check runs before the increment, so counts 0 to 9 each allow one more use: ten
        // successes in total.
        if (PureSingleton<DataManager>.instance.xDayUpdate.xiangziyutimes>=10)
        {
            MonoSingletion<GlobalManager>.Instance.OpenHint("今日次数已达上限！", 0, null);
        }
        else
        {
            // Called before the increment, so it shows the old count; the window closes right
            // after.
            ShowTimes();
            PureSingleton<EffectAction>.instance.DestroyEffect("zhuanpan_hou");
            GameObject diaoluo = PureSingleton<EffectAction>.instance.CreatEffect("xiangzidiaoluo", true, 1f);
            diaoluo.transform.SetParent(MonoSingletion<GameControl>.Instance.UIScene1);
            diaoluo.transform.localPosition = Vector3.zero;
            diaoluo.transform.localScale = Vector3.one;
            PureSingleton<DataManager>.instance.xDayUpdate.xiangziyutimes++;
            MonoSingletion<GameControl>.Instance.StartXiangziyu();
            PureSingleton<DataManager>.instance.xiangziyuTime=26;
            CloseWin();
        }
       
    }

    public override void CloseWin()
    {
        AudioController.Instance.SoundPlay("CloseWin", 1f);
        PureSingleton<DataManager>.instance.isCloseWin = false;
        PureSingleton<EffectAction>.instance.DestroyEffect("xiangziyu_hou");
        WindowManager.GetInstance().Close<UIxiangziyu>();
    }
}
