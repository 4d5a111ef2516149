/*
 * Lucky draw popup. Init rolls four item ids, passes them to LuckyDraw.StartGame and hides both
 * buttons until ShowName reveals the prize name and buttons. Closing always calls CreatItem with
 * the prize id minus 1000 at the stored position. After a rewarded ad, OnAdFinished raises the id
 * by one first.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class UILuckyDraw : BaseWnd
{
    public int[] _Arrcfgid = new int[4];
    private int _pos;
    int cfgid;
    private Transform Btn_ShengJi;
    private Transform Btn_OK;
    public UILuckyDraw Init(int pos)
    {
        AudioController.Instance.SoundPlay("laohuji", 1f);
        _pos = pos;
        Random();
        MonoSingletion<LuckyDraw>.GetInstance().StartGame(_Arrcfgid);
        Btn_ShengJi = transform.Find("Btn_ShengJi");
        Btn_OK = transform.Find("Btn_OK");
        Btn_ShengJi.GetComponent<Button>().onClick.AddListener(GetMoreCat);
        Btn_OK.GetComponent<Button>().onClick.AddListener(CloseWin);
        Btn_ShengJi.gameObject.SetActive(false);
        Btn_OK.gameObject.SetActive(false);
        return this;
    }

    void Random()
    {
        // The draw range comes from the gap between doggrade and gradebox. With Unity's exclusive
        // int maximum, gradebox 3 and doggrade 5 give Range(4,6), so each id is 1004 or 1005. A
        // gap of 1 gives Range(4,5), always 1004. A gap of 0 or less gives Range(3,4), always
        // 1003.
        int num = PureSingleton<DataManager>.instance.CurRole.gradebox + 1;
        int max = 0;
        int gradeGap = PureSingleton<DataManager>.instance.CurRole.doggrade - PureSingleton<DataManager>.instance.CurRole.gradebox;        //看新等级距盒子等级还相差几级
        if (gradeGap >= 2)
        {
            max = num + 2;
        }
        else if (gradeGap == 1)
        {
            max = num + 1;
        }
        else
        {
            max = num;
            num--;
        }

        for (int i = 0; i < 4; i++)
        {
            _Arrcfgid[i] = 1000 + UnityEngine.Random.Range(num, max);
        }
        // Four ids are drawn independently for the reel display; only the first becomes the
        // awarded cfgid.
        cfgid = _Arrcfgid[0];
    }

    public void ShowName()
    {
        transform.GetChild(0).gameObject.SetActive(true);                    //选择奖品框
        transform.GetChild(1).gameObject.SetActive(true);            //奖品帧
        transform.Find("txt_ItemName").GetComponent<Text>().text = PureSingleton<ZTConfig>.instance.GetDBItem(cfgid).ItemName;
        Btn_ShengJi.gameObject.SetActive(true);
        Btn_OK.gameObject.SetActive(true);
    }

    public override void CloseWin()
    {
        MonoSingletion<LuckyDraw>.Instance.CloseWIn();
        // Converts back to the level number: cfgid 1005 creates item 5 at _pos.
        PureSingleton<DisposeAction>.instance.CreatItem(cfgid - 1000, _pos,null);
        WindowManager.GetInstance().Close<Black>();
        WindowManager.GetInstance().Close<UILuckyDraw>();
    }


    private void GetMoreCat()
    {
        AudioController.Instance.SoundPlay("按钮点击", 1f);
        // FinishedEvent is set before the ad request.
        PureSingleton<DataManager>.instance.FinishedEvent = 5;
        MonoSingletion<VungleAd>.GetInstance().ShowRewardAd("YOUR_VUNGLE_PLACEMENT_ID");
    }


    public void OnAdFinished()
    {
        // Raises the prize by one id, for example 1004 to 1005, before CloseWin awards it.
        cfgid++;        //这是计算更新多少级
        CloseWin();
    }
}
