/*
 * After a delay set by Init, removes this effect object. The name zhuanchangyanwu destroys it, any
 * other name hides the shared EffectAction effect of that name, and no name returns it to the
 * pool.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 延迟消失
/// </summary>
public class DelayDisappear : MonoBehaviour
{
    private string _texiaoName;

    public void Init(int time, string texiaoName = null)
    {
        _texiaoName = texiaoName;

        // time goes straight to TimerManager.doOnce, in the same units other callers use for
        // millisecond delays.
        PureSingleton<TimerManager>.instance.doOnce(time,Disappear);
    }

    private void Disappear()
    {
        if(_texiaoName == "zhuanchangyanwu")
        {
            Destroy(this.gameObject);
        }
        else if(_texiaoName != null)
        {
            // ShowEffect with false only deactivates the shared instance; the object itself stays
            // in the scene.
            PureSingleton<EffectAction>.instance.ShowEffect(_texiaoName,false);
        }
        else
        {
            // Runs when Init got no name.
            PoolManager.Instance.UnSpawn(this.gameObject);
        }
    }  
}
