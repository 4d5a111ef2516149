/*
 * Wraps the Vungle ads SDK: it initialises the SDK at start, subscribes to its callbacks, loads or
 * plays a rewarded ad on request, and when an ad finishes grants the reward picked by
 * DataManager.FinishedEvent. Callers set that code and then call ShowRewardAd; if no ad is ready,
 * a load is started and nothing plays, so the caller has to ask again. The finished callback runs
 * FinishedEvent, which hands the reward to the shop, upgrade box, lucky draw, race award or other
 * screens.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

/// <summary>
/// Holds one Action as the payload of an event.
/// </summary>
public class FinishedEvent : EventArgs   //用于存储动画播放回调的事件
{
    public Action FinishedActive { get; set; }
}

/// <summary>
/// 使用Vungle完成广告播放的完整流程
/// </summary>
public class VungleAd : MonoSingletion<VungleAd>
{
    private string AppId = "YOUR_VUNGLE_APP_ID";

    private void Start()
    {
        DebugLog("Initializing the Vungle SDK");
        //这里也是参照官方提供的方式，先加载placement，然后按照sdk要求初始化，开发者在接入该SDK的时候，这块需要按照顺序，否则有可能出现placement为空的情况
        // Initialize the Vungle Ad Manager
        Dictionary<string, bool> placements = new Dictionary<string, bool>();
        //这个是在Vungle上申请的placement id，为了安全没有添加autoCached这个属性，具体可见官方文档，这边手动加载，
        placements.Add("YOUR_VUNGLE_PLACEMENT_ID", true);
        // Placement ids are copied into an array, while Vungle.init receives only the app id.
        string[] placementArray = new string[placements.Keys.Count];
        placements.Keys.CopyTo(placementArray, 0);

        Vungle.init(AppId);
        // Initialize event handler functions. This allows for this class to listen for
        // Vungle callbacks and respond when ads completed.
        initializeEventHandlers();

    }
    /// <summary>
    /// 在这里添加广告的回调事件，如果没有完成，那么玩家将无法获取奖励，
    /// </summary>
    private void initializeEventHandlers()
    {
        //这里是广告正式开始后的回调
        Vungle.onAdStartedEvent += (placementID) =>
        {
            DebugLog("开始：");
        };

        // This handler runs on every finished ad and always calls FinishedEvent; IsCompletedView
        // is only logged, not checked.
        Vungle.onAdFinishedEvent += (placementID, args) =>
        {
            DebugLog("Ad finished - placementID " + placementID + ", was call to action clicked:" + args.TimeWatched + ", is completed view:" + args.IsCompletedView);
            //添加奖励方法
            FinishedEvent();
            DebugLog("广告播放结束回调！！！");
        };

        // A false adPlayable is only logged; no new load is started here.
        Vungle.adPlayableEvent += (placementID, adPlayable) =>
        {
            //表示广告加载成功失败
            if (adPlayable == true)
            {
                DebugLog("Ad广告已经加载完成：");
            }
            else
            {
                //广告加载失败
                DebugLog("Ad广告正在加载中...请稍等：");
            }
        };
       
        Vungle.onInitializeEvent += () =>
        {
            DebugLog("SDK initialized");
        };
    }

    /// <summary>
    /// 加载广告
    /// </summary>
    /// <param name="adUnitId"></param>
    public void LoadRewardAd(string adUnitId)
    {
        Vungle.loadAd(adUnitId);
    }

    /// <summary>
    /// Each call adds one more lambda to onAdFinishedEvent and none is removed here, so the action
    /// runs on every later finished ad, once for each call made.
    /// </summary>
    public void AdFinish(Action action)
    {
        Vungle.onAdFinishedEvent += (placementID, args) =>
        {
            action();
        };
    }




    /// <summary>
    /// 展示广告
    /// </summary>
    /// <param name="adUnitId"></param>
    public void ShowRewardAd(string adUnitId="YOUR_VUNGLE_PLACEMENT_ID")
    {
        // Availability and playback are both checked against the fixed placement id.
        if (Vungle.isAdvertAvailable("YOUR_VUNGLE_PLACEMENT_ID"))
        {
            Vungle.playAd("YOUR_VUNGLE_PLACEMENT_ID");
        }
        else
        {
            DebugLog("广告播放失败！！！");
            // Starts a load so that a later ShowRewardAd call can play; this call plays nothing.
            LoadRewardAd("YOUR_VUNGLE_PLACEMENT_ID");
        }
    }

    /// <summary>
    /// The body is empty, so every DebugLog call in this class produces no output.
    /// </summary>
    public void DebugLog(string message)
    {
    }

    /// <summary>
    /// Chooses the reward from DataManager.FinishedEvent, which the caller must set before showing
    /// the ad. Codes 3, 4 and 6 grant nothing here. Code 14, any code above 19, and any other unlisted
    /// code also do nothing.
    /// </summary>
    private void FinishedEvent()
    {
        // comeback is cleared on every finished ad before dispatch, including codes that grant
        // nothing.
        MonoSingletion<HTTPDate>.Instance.comeback = false;
        if (PureSingleton<DataManager>.instance.FinishedEvent == 0) { MonoSingletion<UIButten>.Instance.OnAdFinishedDoubleGold(); }

        else if (PureSingleton<DataManager>.instance.FinishedEvent == 1) { MonoSingletion<UIButten>.Instance.OnAdFinishedAuto(); }

        else if (PureSingleton<DataManager>.instance.FinishedEvent == 2) { WindowManager.GetInstance().Get<UIUpgradeBox>().OnAdFinished(); }

        else if (PureSingleton<DataManager>.instance.FinishedEvent == 3 ||
            PureSingleton<DataManager>.instance.FinishedEvent == 4 ||
            PureSingleton<DataManager>.instance.FinishedEvent == 6) { }

        else if (PureSingleton<DataManager>.instance.FinishedEvent == 5) { WindowManager.GetInstance().Get<UILuckyDraw>().OnAdFinished(); }

        else if (PureSingleton<DataManager>.instance.FinishedEvent == 10) { WindowManager.GetInstance().Get<UIShop>().OnAdFinishedzuanshi(); }

        else if (PureSingleton<DataManager>.instance.FinishedEvent == 11) { WindowManager.GetInstance().Get<UIShop>().OnAdFinishedshipin(); }

        else if (PureSingleton<DataManager>.instance.FinishedEvent == 12) { WindowManager.GetInstance().Get<UIShop>().OnAdFinishedjianzhu(); }

        else if (PureSingleton<DataManager>.instance.FinishedEvent == 13) { WindowManager.GetInstance().Get<UIShop>().OnAdFinishedguizu(); }

        else if (PureSingleton<DataManager>.instance.FinishedEvent == 15) { WindowManager.GetInstance().Get<UIShop>().OnAdFinishedjinbi(); }

        else if (PureSingleton<DataManager>.instance.FinishedEvent == 16)
        {
            WindowManager.GetInstance().Get<RaceGame.UIRaceAward>().OnAdFinished();
        }
        else if (PureSingleton<DataManager>.instance.FinishedEvent == 17) { WindowManager.GetInstance().Get<UIShop>().OnAdFinishedJiaSuHour(); }

        else if (PureSingleton<DataManager>.instance.FinishedEvent == 18) { WindowManager.GetInstance().Get<UIShop>().OnAdFinishedJiaSu(); }

        else if(PureSingleton<DataManager>.instance.FinishedEvent == DataManager.EventFinished.ShiChang)
        {
            // This member is checked last, so an earlier numeric branch with the same value wins;
            // the reward goes to the stored ShichangItem.
            PureSingleton<DataManager>.instance.ShichangItem.OnAdFinished();
        }
    }

}
