using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// <任务：让任务时间可以计算>
/// </summary>
public class TimerMgr : MonoBehaviour
{
    private bool _isLog = true;//日志开关
    private static Dictionary<string, TimerMgr> _instanceDic = new Dictionary<string, TimerMgr>();
    private CompleteTimerDel _onCompletTimerHandle;//计时结束时回调
    private UpdateTimerDel _onUpdateTimerHandle;//计时过程中回调

    private float _timerTarget;//目标时间
    private float _timerStart;//开始计时的时间
    private float _timerNow;//现在计时时间
    private float _offsetTimer; //计时偏移量
    private bool _isTimer;//是否计时中
    private bool _isDestroy;//计时结束后是否销毁此脚本
    private bool _isEnd;//是否计时结束
    private bool _isRepeate;//是否重复计时
    private bool _isIngoreTimeScale;//是否不受缩放影响的计时
    private float _pauseTimer;//暂停时间
    private float _now;//计时过程时间
    private bool _isAppPause;//是否因程序进入后台而暂停

    private float time
    {
        get
        {
            return _isIngoreTimeScale ? Time.realtimeSinceStartup : Time.time;//realtimeSinceStartup返回游戏开始到现在的运行时间
        }
    }

    void Update()
    {
        if (_isTimer)
        {
            // Subtracting the offset removes the time spent paused, so elapsed time only counts
            // running time.
            _timerNow = time - _offsetTimer;
            _now = _timerNow - _timerStart;
            if (_onUpdateTimerHandle != null)
            {
                // Progress is reported as a 0 to 1 fraction. For example, 15 of 60 seconds gives
                // 0.25.
                _onUpdateTimerHandle(Mathf.Clamp01(_now / _timerTarget));//0~1
            }
            // Completion fires on the first frame strictly past the target.
            if (_now > _timerTarget)
            {
                if (_onCompletTimerHandle != null)
                {
                    _onCompletTimerHandle();
                }
                if (!_isRepeate)
                {
                    EndTimer();
                }
                else
                {
                    // A repeating timer restarts from the current time, so the overshoot of the
                    // previous round is dropped.
                    ReStartTimer();
                }
            }
        }
    }
    /// <summary>
    /// 生成唯一的计时器,如果计时器已经存在则取出，如果没有则重新生成
    /// </summary>
    /// <param name="timerName">计时器标识</param>
    public static TimerMgr GetGlobalInstance(string timerName)
    {
        // Named timers are shared and live across scene loads; asking again with the same name
        // returns the existing one, or a new one where that one was destroyed when it ended.
        if (!_instanceDic.ContainsKey(timerName) || _instanceDic[timerName] == null)
        {
            GameObject go = new GameObject(timerName);
            TimerMgr timerMgr = go.AddComponent<TimerMgr>();
            DontDestroyOnLoad(go);		//不销毁
            _instanceDic[timerName] = timerMgr;
        }
        return _instanceDic[timerName];
    }
    /// <summary>
    /// 创建一个新的计时器
    /// </summary>
    public static TimerMgr GetTimerMgr(string timerName)
    {
        // Creates a fresh timer on every call. It is not registered by name and is not kept across
        // scene loads.
        GameObject go = new GameObject(timerName);
        return go.AddComponent<TimerMgr>();
    }

    /// <summary>
    /// 从新开始计时
    /// </summary>
    private void ReStartTimer()
    {
        _timerStart = time;
        _offsetTimer = 0;
    }
    /// <summary>
    /// 设置当前计时为结束状态
    /// </summary>
    private void EndTimer()
    {
        _isTimer = false;
        _isEnd = true;
        if (_isDestroy)
        {
            Destroy(gameObject);	//结束后删除
        }
    }
    void OnApplicationPause(bool isPause)
    {
        // Only a timer that was running when the app paused goes on when it returns; one the caller
        // paused, or never started, stays as it was.
        if (isPause)
        {
            _isAppPause = _isTimer;
            PauseTimer();
        }
        else if (_isAppPause)
        {
            ContinueTimer();
        }
    }
    /// <summary>
    /// 开始计时
    /// </summary>
    /// <param name="targetTime">EG:60秒</param>
    /// <param name="completeTimeHandl">当计时结束时回调</param>
    /// <param name="updateTimeHandle">每帧刷新</param>
    /// <param name="isIgnoreTimeScale">是否不受事件缩放的参数影响，默认true:不受影响(UI最好不受影响)</param>
    /// <param name="isRepeate">是否重复计时</param>
    /// <param name="isDestroy">是否当计时结束后删除挂载的物体</param>
    public void StartTimer(float targetTime, CompleteTimerDel completeTimeHandl, UpdateTimerDel updateTimeHandle = null, bool isIgnoreTimeScale = true, bool isRepeate = false, bool isDestroy = false)
    {
        _timerTarget = targetTime;
        // A null callback keeps the handler set earlier on this instance.
        if (completeTimeHandl != null)
        {
            _onCompletTimerHandle = completeTimeHandl;
        }
        if (updateTimeHandle != null)
        {
            _onUpdateTimerHandle = updateTimeHandle;
        }
        _isIngoreTimeScale = isIgnoreTimeScale;
        _isRepeate = isRepeate;
        _isDestroy = isDestroy;
        _timerStart = time;//记录开始计时时间
        _offsetTimer = 0;
        _isEnd = false;
        _isTimer = true;//开始计时
    }

    public void ChangeTargetTime(float time)
    {
        // Adds to the current target, so a negative value shortens it.
        _timerTarget += time;
    }

    /// <summary>
    /// 获取剩余时间
    /// </summary>
    /// <returns>The left time.</returns>
    public float GetLeftTime()
    {
        // For example, target 60 with 45 elapsed leaves 15. The result never goes below 0 or above
        // the target.
        return Mathf.Clamp(_timerTarget - _now, 0, _timerTarget);
    }

    /// <summary>
    /// 开始继续计时
    /// </summary>
    public void ContinueTimer()
    {
        if (_isEnd)
        {
            if (_isLog) Debug.Log("计时器已经结束计时");
            return;
        }
        if (!_isTimer)
        {
            // The pause length builds up in the offset. Paused at 10 and resumed at 13 adds 3.
            _offsetTimer += (time - _pauseTimer);
            _isTimer = true;
        }
    }

    /// <summary>
    /// 暂停计时
    /// </summary>
    public void PauseTimer()
    {
        if (_isEnd)
        {
            if (_isLog) Debug.Log("计时器已经结束计时");
            return;
        }
        if (_isTimer)
        {
            _isTimer = false;
            _pauseTimer = time;
        }
    }

}
