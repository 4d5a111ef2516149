/*
 * Shows a gold reward popup. Init picks the amount, displays it and wires the OK button. It also
 * stores the two transforms that CreatEffect reads later, so Init must run before any close.
 * Pressing OK plays a click and launches a coin effect from the "note" node toward the target
 * passed in. After a 600 delay on TimerManager, EffectDestroy hides both effects and closes this
 * window and the Black backdrop.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIGoldPopout : BaseWnd
{
    public float goldNum;     //当前金币数
    public Text txt_goldNum;

    public Transform BirthNote;
    public Transform disappearNote;
   
    int multiple = 1;
    public UIGoldPopout Init(Transform disappearNote,double num=0)
    {
        BirthNote = transform.Find("note");
        this.disappearNote = disappearNote;
        
        PureSingleton<EffectAction>.instance.ShowEffect("zhuanpan", true);

        // Random.Range with ints excludes the upper bound, so r is 50 to 199; with earnings 10 and
        // r 120, goldNum becomes 1200.
        int r = UnityEngine.Random.Range(50, 200);
        multiple = 1;
        // An explicit amount of 0 cannot be shown, because the default value 0 always selects the
        // earnings-based amount.
        if (num==0)
        {
            goldNum = (float)PureSingleton<DataManager>.instance.CurRole.earnings * r;
        }else{
            goldNum = (float)num;
        }
        txt_goldNum = transform.Find("txt_goldNum").GetComponent<Text>();
        txt_goldNum.text = PureSingleton<Transition>.instance.ChangeChinese(goldNum);
        transform.Find("Btn_OK").GetComponent<Button>().onClick.AddListener(CloseWin);
        return this;
    }

    public override void CloseWin()
    {
        AudioController.Instance.SoundPlay("按钮点击", 1f);

        CreatEffect();
        // The coin and wheel effects and the window itself stay up until this one-shot 600 delay
        // ends.
        PureSingleton<TimerManager>.instance.doOnce(600, EffectDestroy);      
    }

    void EffectDestroy()
    {
        PureSingleton<EffectAction>.instance.ShowEffect("jinbiyidong", false);
        PureSingleton<EffectAction>.instance.ShowEffect("zhuanpan", false);
        WindowManager.GetInstance().Close<Black>();
        WindowManager.GetInstance().Close<UIGoldPopout>();
    }

    void CreatEffect()
    {
        GameObject add = PureSingleton<EffectAction>.instance.ShowEffect("jinbiyidong", true);
        
        // The "note" node must have at least one child, or GetChild(0) throws.
        add.transform.position = BirthNote.GetChild(0).position;
        // Coins fly toward the target passed to Init.
        add.GetComponent<BezierDrawLine>().Init(1, BirthNote, disappearNote);
    }
}
