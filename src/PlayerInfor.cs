using UnityEngine;

/// <summary>
/// Plain singleton holding session flags and counters. This class itself neither loads nor saves
/// them.
/// </summary>
class PlayerInfor :PureSingleton<PlayerInfor>
{

    public bool isStartGame;
    /// <summary>
    /// 看视频广告记录 商店1，神力钻石3
    /// </summary>
    public int VungleAdNum;
    /// <summary>
    /// 商店接口
    /// </summary>
    public int ShopVungleNum;
    /// <summary>
    /// 速度加快倒计时间
    /// </summary>
    public int SpeedTime=10;
    /// <summary>
    /// 通关倍数
    /// </summary>
    public int BeiShu=1;
    /// <summary>
    /// 累充汇率
    /// </summary>
    public double conversionDia;
    public bool isBegin;
    /// <summary>
    /// 随机数
    /// </summary>
    public int randomNum;
}
