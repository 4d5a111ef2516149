/*
 * Opens the game's popup windows and runs a periodic day-change check. The Open methods create
 * award, shop, hint and come-back windows through WindowManager, most of them on the stored second
 * parent transform, often behind a dimming backdrop and with a scale-in from WinPopout. Initialize
 * has to run before any of them, because those windows and ErrorHint use the transform it stores.
 * Update counts down a 60-second timer and, each time it runs out, compares the saved login date
 * with today; on a new day a coroutine sends a series of HTTPDate posts for the current role.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class GlobalManager : MonoSingletion<GlobalManager>
{
    /// <summary>
    /// Seconds left until the next day-change check. It is reset to 60 each time it reaches zero,
    /// so the check runs about once a minute while this object updates.
    /// </summary>
    float time = 60;
    Transform _LevelOne;
    Transform _LevelTwo;
    Transform _LevelThree;
    /// <summary>
    /// Only the second transform is read in this class, as the parent for popups and error hints.
    /// </summary>
    public void Initialize(Transform LevelOne, Transform LevelTwo, Transform LevelThree)
    {
        _LevelOne = LevelOne;
        _LevelTwo = LevelTwo;
        _LevelThree = LevelThree;
    }
    /// <summary>
    /// 打开奖励弹窗
    /// </summary>
    /// <param name="AwardNum"></param>
    public void OpenAward(double AwardNum, int AwardID = 1, Transform target = null, bool isshop = false)
    {
        WindowManager.GetInstance().Open<Black>(_LevelTwo);
        // Init returns the window, so its transform can be handed to WinPopout for the scale-in.
        var win = WindowManager.GetInstance().Open<UIAwardItem>(_LevelTwo).Init(AwardNum, AwardID, target,isshop);
        WinPopout.GetInstance().WinDoScale(win.transform);
    }
    public void OpenShopAward(AwardItem award1, AwardItem award2, AwardItem award3)
    {
        AudioController.Instance.SoundPlay("OpenWin", 1);
        // Unlike OpenAward, no backdrop or scale-in is applied; the shop award window is only
        // opened and filled.
        WindowManager.GetInstance().Open<UIShopAward>(_LevelTwo).Init(award1, award2, award3);
    }
    public void OpenUIAward(AwardItem award1, AwardItem award2 = null, AwardItem award3 = null)
    {
        WindowManager.GetInstance().Open<UIFewBlackBG>(_LevelTwo);
        var win = WindowManager.GetInstance().Open<UIAward>(_LevelTwo).AwardInit(award1, award2, award3);
        WinPopout.GetInstance().WinDoScale(win.transform);
    }
    /// <summary>
    /// 打开提示窗口
    /// </summary>
    /// txt:要显示的字符串
    public void OpenHint(string txt, int leve = 0, UIShowJianZhu uIShowJianZhu = null)
    {
        AudioController.Instance.SoundPlay("OpenWin", 1);
        WindowManager.GetInstance().Open<UIFewBlackBG>(_LevelTwo);
        var win = WindowManager.GetInstance().Open<UIHint>(_LevelTwo).Init(txt, leve, uIShowJianZhu);
        WinPopout.GetInstance().WinDoScale(win.transform);
    }
    /// <summary>
    /// 额外功能拍照使用
    /// </summary>
    /// <param name="txt"></param>
    public void OpenPaiZhaoHint(string txt)
    {
        AudioController.Instance.SoundPlay("OpenWin", 1);
        WindowManager.GetInstance().Open<UIFewBlackBG>(_LevelTwo);
        var win = WindowManager.GetInstance().Open<UIPaiZhaoHint>(_LevelTwo).Init(txt);
        WinPopout.GetInstance().WinDoScale(win.transform);
    }

    public void OpenUIComeBackt(double s)
    {
        // Opened with a null parent instead of the stored one, and with no sound, backdrop or
        // scale-in.
        WindowManager.GetInstance().Open<UIComeBack>(null).Init(s);
    }
    public void ErrorHint(string hint)
    {
        AudioController.Instance.SoundPlay("错误提示音", 1);
        PopUpWindows.instance.Hint(hint, _LevelTwo);
    }

    //播放音乐并更新时间记录
    public void InitMusic()
    {
        // Nothing happens until the current role's step reaches 5. Past that, the background music
        // also depends on isplaymusic, while UpDateTime runs either way.
        if (DataManager.instance.CurRole.step >= 5)
        {
            if (DataManager.instance.CurRole.isplaymusic) { AudioController.Instance.BGMPlay("bg", 1); }
            DataManager.instance.UpDateTime();
        }
    }
    private void InitScene()
    {
       
    }
  
    /// <summary>
    /// Called from Update about once a minute, and does nothing unless DataManager.isFirstLogon is
    /// true.
    /// </summary>
    void Request()
    {
        // The whole dates are compared, so a last login on the 3rd checked on the 4th, or on the
        // 3rd of the next month, sends the reset.
        if (DataManager.instance.isFirstLogon)
        {
            DateTime DTtime = GTTools.StringToTime(DataManager.instance.xTime.logintime);
            if (DateTime.Now.Date != DTtime.Date) { SendTime(); }
        }
    }
    /// <summary>
    /// 发送处理第二天系统重置新赛季
    /// </summary>
    public void SendTime()
    {
        // Runs as a coroutine so the half-second wait between QuitApp and the posts does not block
        // the frame.
        StartCoroutine(PostRequestTime());
    }

    IEnumerator PostRequestTime()
    {
        // QuitApp goes first. After 0.5 s the weekly, daily, ranking and task posts follow in that
        // order, all with the same role id.
        HTTPDate.Instance.QuitApp();
        yield return new WaitForSeconds(0.5f);
        HTTPDate.Instance.PostSelfXweekUpdate(DataManager.instance.CurRole.roleid);
        HTTPDate.Instance.PostSelfXdayUpdate(DataManager.instance.CurRole.roleid);
        HTTPDate.Instance.PostSelfRanking(DataManager.instance.CurRole.roleid);
        HTTPDate.Instance.PostTask(DataManager.instance.CurRole.roleid);
    }

    void Update()
    {
        // At 60 fps each frame subtracts about 0.0167, so the timer reaches zero after roughly
        // 3600 frames.
        time -= Time.deltaTime;
        if (time <= 0)
        {
            time = 60;
            Request();
        }
    }
}
