/*
 * Runs the tutorial mask. For a guide step it takes one button out of another window and puts it
 * under its own "temp" child, places the Click marker and the "yindaodianji" effect on a point,
 * and has the Guide component on bg cut out a hole of a set radius around "target". Each show
 * method has a close method that reads the fields the show method set, puts the button back, hides
 * the effect, usually writes the next CurRole.step and closes the window, so the pair must run in
 * order on the same instance. Two guides have a second stage: their close method closes the mask
 * and, after a TimerManager delay of 300, reopens it and runs a method that finds its own children
 * because it does not go through Init.
 */
using UnityEngine;
using UnityEngine.UI;

public class UINewPlayerMask : BaseWnd
{

    private Transform temp;//临时存放位置
    private Transform Click;//点击引导特效
    private Transform bg;//黑色遮罩背景
    private Transform target;//存储目标位置
    /// <summary>
    /// The effect is placed one unit along negative z from the click point.
    /// </summary>
    private Vector3 offect=new Vector3(0,0,-1);

    private Transform shipinshop;
    private Transform Btn_shipinshop;
    private Transform Btn_price;
    private Transform shopContent;
    private Transform JinBishop;
    private Transform Btn_JinBishop;
    private Transform Btn_Get;
    private Transform Btn_jianzhushop;
    private GameObject jianzushop;
    private Transform btnJianZhu;
    private Transform Btn_item;
    private Transform zhuangxiu;
    private Transform confirm;
    private Transform btn;
    private Transform ShiChangContent;
    private Transform shichangItem;
    /// <summary>
    /// Finds the four shared children, hides Click and sets the hole radius to 0, then picks a
    /// guide by step; a step with no branch, e.g. 1, leaves the mask open with no guide shown.
    /// Close methods write the next step, e.g. CloseGuideShop sets 8, which this method maps to
    /// XiangceGuide.
    /// </summary>
    public void Init(int step)
    {
        this.temp = transform.Find("temp");
        this.Click = transform.Find("Click");
        this.bg = transform.Find("bg");
        this.target = transform.Find("target");
        Click.gameObject.SetActive(false);
        bg.GetComponent<Image>().material.SetInt("_Radius",0);

        if(step == 0)
        {
            UpgradeBoxGuide();
        }
        else if (step == 7)
        {
            ShopShipinGuide();
        }
        else if (step == 8)
        {
            XiangceGuide();
        }
        else if (step == 9)
        {
            ShopjinBiGuide();
        }
        else if (step == 11)
        {
            JianZhuShopGuide();
        }
        else if (step == 12)
        {
            ShowJIanZhuQiPao();
        }
        else if(step == 14)
        {
            DogRuzhuGuide();
        }
        else if (step == 18)
        {
            CloseBisai();
        }
        else if(step == 19)
        {
            ShiChangShop();
        }
        else if (step == 22)
        {
            GuideLudengQiPao();
        }
    }
    //引导
    private void ShowGuide(int _Radius)
    {
        // The radius is set back to 0 before Guide.Init gets the target and radius; the guides
        // here pass 150, 100 or 90.
        bg.GetComponent<Image>().material.SetInt("_Radius", 0);
        bg.GetComponent<Guide>().Init(target.gameObject, _Radius);
    }
    #region  商店视频引导
    //商店视频购买广告引导
    private void ShopShipinGuide()
    {
        Click.gameObject.SetActive(true);
        //在任务窗口上显示点击引导
        shipinshop = WindowManager.GetInstance().Get<UIShop>().shipinshop.transform;
        Btn_shipinshop = shipinshop.Find("Btn_shipinshop");
        // The button leaves the shop while the guide runs, so CloseGuideShop must put it back.
        Btn_shipinshop.transform.SetParent(temp);
        Btn_shipinshop.transform.SetSiblingIndex(0);
        //将购买的按钮移到当前界面上
        //按钮点击处为当前位置
        Click.position = shipinshop.Find("bg/mianfei").position;
        GameObject effect = PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", true);
        effect.transform.position = Click.position + offect;
        target.position = Click.position;
        ShowGuide(150);
    }
    //关闭窗口及特效
    public void CloseGuideShop()
    {
        //将按钮还回去
        Btn_shipinshop.transform.SetParent(shipinshop);
        // Puts the button back at sibling index 3 of shipinshop.
        Btn_shipinshop.transform.SetSiblingIndex(3);
        CloseWin();
        PureSingleton<DataManager>.instance.CurRole.step = 8;
        PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", false);
        // TaskSort is initialized again after the step changes to 8.
        MonoSingletion<TaskSort>.GetInstance().Init();
    }
    #endregion

    #region  打开相册引导
    //打开相册引导
    private void XiangceGuide()
    {
        Click.gameObject.SetActive(true);
        // The button is child 3 of the first entry in the album content, the same index
        // CloseXiangceGuide restores.
        Btn_price = WindowManager.GetInstance().Get<UICatPhotoes>().Content.GetChild(0).GetChild(3);
        Btn_price.SetParent(temp);
        Btn_price.SetSiblingIndex(0);
        Click.position = Btn_price.position;
        GameObject effect = PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", true);
        effect.transform.position = Click.position + offect;
        target.position = Click.position;
        ShowGuide(150);
    }
    //关闭引导
    public void CloseXiangceGuide()
    {
        // Returns the button to index 3, where XiangceGuide took it from.
        Btn_price.SetParent(WindowManager.GetInstance().Get<UICatPhotoes>().Content.GetChild(0));
        Btn_price.SetSiblingIndex(3);
        CloseWin();
        // Writes step 10, the value CloseGuidejinBiShop also writes.
        PureSingleton<DataManager>.instance.CurRole.step = 10;
        PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", false);
    }
    #endregion

    #region  商店金币鉴定引导
    //商店金币鉴定引导
    private void ShopjinBiGuide()
    {
        Click.gameObject.SetActive(true);
        JinBishop = WindowManager.GetInstance().Get<UIShop>().JinBishop.transform;
        Btn_JinBishop = JinBishop.Find("Btn_jinbiKanshop");
        Btn_JinBishop.transform.SetParent(temp);
        Btn_JinBishop.transform.SetSiblingIndex(0);
        // As in the video shop guide, the click point is a child of the panel, "mianfei", and not
        // the moved button.
        Click.position = JinBishop.Find("mianfei").position;
        GameObject effect = PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", true);
        effect.transform.position = Click.position + offect;
        target.position = Click.position;
        ShowGuide(150);
    }
    public void CloseGuidejinBiShop()
    {
        //将按钮还回去
       Btn_JinBishop.transform.SetParent(JinBishop);
        // Restores the button at sibling index 3 of JinBishop.
        Btn_JinBishop.transform.SetSiblingIndex(3);
        CloseWin();
        PureSingleton<DataManager>.instance.CurRole.step = 10;
        PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", false);
    }
    #endregion



    #region  升级宝箱引导
    //升级宝箱引导
    private void UpgradeBoxGuide()
    {
        Click.gameObject.SetActive(true);
        //在任务窗口上显示点击引导
        Btn_Get = WindowManager.GetInstance().Get<UIUpgradeBox>().Btn_Get.transform;
        Btn_Get.SetParent(temp);
        Btn_Get.SetSiblingIndex(0);
        //按钮点击处为当前位置
        Click.position = Btn_Get.position;
        GameObject effect = PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji",true);
        effect.transform.position = Click.position + offect;
        target.position = Click.position;
        // Like the other single-stage guides, this needs the matching close method to return the
        // button.
        ShowGuide(150);
    }
    //关闭窗口及特效
    public void CloseUpgradeBoxGuide()
    {
        //将按钮还回去
        Btn_Get.transform.SetParent(WindowManager.GetInstance().Get<UIUpgradeBox>().TaskItem);
        PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", false);
        CloseWin();
        // This guide sets isupgradebox instead of writing a step.
        PureSingleton<DataManager>.instance.CurRole.isupgradebox = true;
    }
    #endregion



    #region  商店建筑引导

    private void JianZhuShopGuide()
    {
        Click.gameObject.SetActive(true);
        //在任务窗口上显示点击引导
       jianzushop = WindowManager.GetInstance().Get<UIShop>().jianzushop;
        Btn_jianzhushop = jianzushop.transform.Find("Btn_jianzu");
        Btn_jianzhushop.SetParent(temp);
        Btn_jianzhushop.transform.SetSiblingIndex(0);
        //按钮点击处为当前位置
        Click.position = Btn_jianzhushop.transform.position;
        GameObject effect = PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", true);
        effect.transform.position = Click.position + offect;
        target.position = Click.position;
        ShowGuide(150);
    }
    /// <summary>
    /// 引导建筑
    /// </summary>
    public void CloseJianZhuShopGuide()
    {
        //将按钮还回去
        Btn_jianzhushop.transform.SetParent(jianzushop.transform);
        // Restores the button at sibling index 1, then moves Click onto its restored position.
        Btn_jianzhushop.transform.SetSiblingIndex(1);
        Click.position = Btn_jianzhushop.transform.position;
        PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", false);
        // Step 12 maps in Init to ShowJIanZhuQiPao, the next stage of the build guide.
        PureSingleton<DataManager>.instance.CurRole.step = 12;
        CloseWin();
    }
    #endregion
    #region 建造气泡指引
    /// <summary>
    /// 装修气泡指引
    /// </summary>
    public void ShowJIanZhuQiPao()
    {
        Click.gameObject.SetActive(true);
        // The button is child 1 of the build icon window, and the hand goes on that button's own
        // child 1.
        btnJianZhu = WindowManager.GetInstance().Get<UIJianZhuTuBiao>().transform.GetChild(1);
        btnJianZhu.transform.SetParent(temp);
        btnJianZhu.transform.SetSiblingIndex(0);

        //按钮点击处为当前位置
        Click.position = btnJianZhu.GetChild(1).transform.position;
        GameObject effect = PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", true);
        effect.transform.position = Click.position + offect;

        // The guide window is closed so only this mask is shown; the hole here uses radius 90.
        WindowManager.GetInstance().Close<UINewPlayerGuide>();
        target.position = Click.position;
        ShowGuide(90);
    }
    /// <summary>
    /// 引导建筑装修
    /// </summary>
    public void CloseJIanZhuQiPao()
    {
        // The button goes back as the last child of the icon window.
        btnJianZhu.SetParent(WindowManager.GetInstance().Get<UIJianZhuTuBiao>().transform);
        CloseWin();
        // After 300 on TimerManager, OpShow reopens the mask for the next stage.
        PureSingleton<TimerManager>.instance.doOnce(300, OpShow);
    }
    private void OpShow()
    {
        // Calls ShowJIanZhuGuide on the instance that Open returns, so this stage does not go
        // through Init.
        WindowManager.GetInstance().Open<UINewPlayerMask>().ShowJIanZhuGuide();
    }
    /// <summary>
    /// 建造引导点击装修tippy
    /// </summary>
    public void ShowJIanZhuGuide()
    {
        // These repeat the lookups from Init because this method is reached through OpShow and not
        // through Init.
        this.temp = transform.Find("temp");
        this.Click = transform.Find("Click");
        this.bg = transform.Find("bg");
        this.target = transform.Find("target");
        Click.gameObject.SetActive(false);
        bg.GetComponent<Image>().material.SetInt("_Radius", 0);
        Click.gameObject.SetActive(true);
        // The first entry in the build window's content holds the Btn_item that is lifted out.
        zhuangxiu = WindowManager.GetInstance().Get<UIShowJianZhu>().Content.GetChild(0);
        Btn_item = zhuangxiu.Find("Btn_item");
        Btn_item.transform.SetParent(temp);
        Btn_item.transform.SetSiblingIndex(0);

        //按钮点击处为当前位置
        Click.position = Btn_item.transform.position;
        GameObject effect = PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", true);
        effect.transform.position = Click.position + offect;
        WindowManager.GetInstance().Close<UINewPlayerGuide>();
        target.position = Click.position;
        ShowGuide(150);
    }
    /// <summary>
    /// 建造引导点击确认按钮
    /// </summary>
    public void JianZhuconfirm()
    {
        //将按钮还回去
        Btn_item.transform.SetParent(zhuangxiu);
        // Btn_item goes back at sibling index 3 of zhuangxiu before the guide moves on to the
        // window's OK button.
        Btn_item.transform.SetSiblingIndex(3);
        Click.gameObject.SetActive(true);
        //在任务窗口上显示点击引导
        confirm = WindowManager.GetInstance().Get<UIShowJianZhu>().Btn_Ok.transform;
        confirm.transform.SetParent(temp);
        confirm.transform.SetSiblingIndex(0);
        //按钮点击处为当前位置
        Click.position = confirm.position;
        GameObject effect = PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", true);
        effect.transform.position = Click.position + offect;
        target.position = Click.position;
        ShowGuide(100);
    }
    /// <summary>
    /// 引导建筑装修
    /// </summary>
    public void CloseJianZhuconfirm()
    {
        PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", false);
        // Step 14 maps in Init to DogRuzhuGuide.
        PureSingleton<DataManager>.instance.CurRole.step = 14;
        CloseWin();
    }
    #endregion

    #region 狗入主引导
    /// <summary>
    /// 狗入主
    /// </summary>
    public void DogRuzhuGuide()
    {
        Click.gameObject.SetActive(true);
        // The button is read from a field of the home window; CloseDogGuide returns it under that
        // window's conrent.
        btn = WindowManager.GetInstance().Get<UICatHome>().btn;

        btn.transform.SetParent(temp);
        btn.transform.SetSiblingIndex(0);
        //按钮点击处为当前位置
        Click.position = btn.position;
        GameObject effect = PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", true);
        effect.transform.position = Click.position + offect;
        target.position = Click.position;
        ShowGuide(150);
    }
    public void CloseDogGuide()
    {
        btn.transform.SetParent(WindowManager.GetInstance().Get<UICatHome>().conrent);
        PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", false);
        // Writes step 15.
        PureSingleton<DataManager>.instance.CurRole.step = 15;
        CloseWin();
    }
    #endregion

    #region 比赛引导
    /// <summary>
    /// Runs the show half of the race guide for step 18: it lifts the award window's close button
    /// into temp.
    /// </summary>
    public void CloseBisai()
    {
        Click.gameObject.SetActive(true);
        //在任务窗口上显示点击引导
        Transform Btn_close = WindowManager.GetInstance().Get<RaceGame.UIRaceAward>().Btn_close;
        Btn_close.transform.SetParent(temp);
        Btn_close.transform.SetSiblingIndex(0);
        //按钮点击处为当前位置
        Click.position = Btn_close.position;
        GameObject effect = PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", true);
        effect.transform.position = Click.position + offect;
        target.position = Click.position;
        ShowGuide(150);
    }

    public void CloseBisaiEND()
    {
        PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", false);
        CloseWin();
        // Reopens the guide window at 18 without changing CurRole.step.
        WindowManager.GetInstance().Open<UINewPlayerGuide>().Init(18);
    }
    #endregion

    #region 市场引导
    public void ShiChangShop()
    {
        Click.gameObject.SetActive(true);
        ShiChangContent= WindowManager.GetInstance().Get<UIShiChang>().Content;
        // The target is Btn/Btn_mianfei inside the first entry of the market content.
        shichangItem = ShiChangContent.GetChild(0).Find("Btn/Btn_mianfei");

        shichangItem.transform.SetParent(temp);
        shichangItem.transform.SetSiblingIndex(0);
        //按钮点击处为当前位置
        Click.position = shichangItem.position;
        GameObject effect = PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", true);
        effect.transform.position = Click.position + offect;
        target.position = Click.position;
        ShowGuide(150);
    }
    /// <summary>
    /// 关闭市场引导
    /// </summary>
    public void CloseShiChang()
    {
        //将按钮还回去
        shichangItem.transform.SetParent(ShiChangContent.GetChild(0).Find("Btn"));
        PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", false);
        // Step 20 is written once the market guide is closed.
        PureSingleton<DataManager>.instance.CurRole.step = 20;
        CloseWin();
    }
    #endregion
    #region  路灯引导
    /// <summary>
    /// 路灯装修气泡指引
    /// </summary>
    public void GuideLudengQiPao()
    {
        Click.gameObject.SetActive(true);
        // Uses child 5 of the build icon window and stores it in the same btnJianZhu field as the
        // build guide.
        btnJianZhu = WindowManager.GetInstance().Get<UIJianZhuTuBiao>().transform.GetChild(5);
        btnJianZhu.transform.SetParent(temp);
        btnJianZhu.transform.SetSiblingIndex(0);

        //按钮点击处为当前位置
        Click.position = btnJianZhu.GetChild(1).transform.position;
        GameObject effect = PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", true);
        effect.transform.position = Click.position + offect;
        WindowManager.GetInstance().Close<UINewPlayerGuide>();
        target.position = Click.position;
        ShowGuide(100);
    }
    /// <summary>
    /// 引导建筑装修
    /// </summary>
    public void OpenludengQiPao()
    {
        // Returns the button, closes the mask and, after 300 on TimerManager, reopens it through
        // OpenUI.
        btnJianZhu.SetParent(WindowManager.GetInstance().Get<UIJianZhuTuBiao>().transform);
        CloseWin();
        PureSingleton<TimerManager>.instance.doOnce(300, OpenUI);
    }
    private void OpenUI()
    {
        // GuideClickLuDeng is private, so it is reached only through this call on the instance
        // that Open returns.
        WindowManager.GetInstance().Open<UINewPlayerMask>().GuideClickLuDeng();
    }
    /// <summary>
    /// 引导点击替换路灯
    /// </summary>
    private void GuideClickLuDeng()
    {
        // Finds the shared children again because this stage does not go through Init.
        this.temp = transform.Find("temp");
        this.Click = transform.Find("Click");
        this.bg = transform.Find("bg");
        this.target = transform.Find("target");
        Click.gameObject.SetActive(false);
        bg.GetComponent<Image>().material.SetInt("_Radius", 0);
        Click.gameObject.SetActive(true);
        zhuangxiu = WindowManager.GetInstance().Get<UIShowJianZhu>().Content.GetChild(0);
        Btn_item = zhuangxiu.Find("Btn_item");
        Btn_item.transform.SetParent(temp);
        Btn_item.transform.SetSiblingIndex(0);

        //按钮点击处为当前位置
        Click.position = Btn_item.transform.position;
        GameObject effect = PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", true);
        effect.transform.position = Click.position + offect;
        WindowManager.GetInstance().Close<UINewPlayerGuide>();
        target.position = Click.position;
        ShowGuide(150);
    }

    public void LuDengQueRen()
    {
        //将按钮还回去
        Btn_item.transform.SetParent(zhuangxiu);
        // Puts Btn_item back at sibling index 3, then sets up the guide on the OK button as
        // JianZhuconfirm does, also closing the guide window.
        Btn_item.transform.SetSiblingIndex(3);
        //在任务窗口上显示点击引导
        confirm = WindowManager.GetInstance().Get<UIShowJianZhu>().Btn_Ok.transform;
        confirm.transform.SetParent(temp);
        confirm.transform.SetSiblingIndex(0);
        //按钮点击处为当前位置
        Click.position = confirm.position;
        GameObject effect = PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", true);
        effect.transform.position = Click.position + offect;
        WindowManager.GetInstance().Close<UINewPlayerGuide>();
        target.position = Click.position;
        ShowGuide(150);
    }
    /// <summary>
    /// 引导建筑装修
    /// </summary>
    public void CloseLuDeng()
    {
        // Clears isludeng and writes step 23.
        PureSingleton<DataManager>.instance.CurRole.isludeng = false;
        PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", false);
        PureSingleton<DataManager>.instance.CurRole.step = 23;
        CloseWin();
    }
    #endregion
    public override void CloseWin()
    {
        // Closes through WindowManager by type, not by this instance.
        WindowManager.GetInstance().Close<UINewPlayerMask>();
    }
}
