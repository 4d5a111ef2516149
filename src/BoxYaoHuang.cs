/*
 * Starts a looping animation timer chosen by the parent object's name and stops it on destroy. A
 * parent named "103" replays one clip every 5 s, "惊喜箱" replays another every 3 s, and any other
 * name starts nothing.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 盒子摇晃
/// </summary>
public class BoxYaoHuang : MonoBehaviour
{
    private Animation boxAni;
    private string boxName;

    private void Start()
    {
        // Both clips are played from this Animation component on the same object.
        boxAni = this.transform.GetComponent<Animation>();
        // Reads the parent's name, so this object needs a parent.
        boxName = this.transform.parent.name;
        if (boxName == "103")
        {
            // Plays every 5 seconds, also while disabled; the timer is cleared when the box is destroyed.
            PureSingleton<TimerManager>.instance.doLoop(5000, YaoHuang);
        }else if(boxName == "惊喜箱")
        {
            // The loop interval is 3000 ms here, against 5000 for the other box.
            PureSingleton<TimerManager>.instance.doLoop(3000, JInxiYaoHuang);
        }
    }

    private void YaoHuang()
    {
        boxAni.Play("baoxiangyaohuang");  
    }

    private void JInxiYaoHuang()
    {
        boxAni.Play("baoxiangtantiao");
    }

    private void OnDisable()
    {
        
    }

    private void OnDestroy()
    {
        // Clearing both covers whichever loop Start registered.
        PureSingleton<TimerManager>.instance.clearTimer(YaoHuang);
        PureSingleton<TimerManager>.instance.clearTimer(JInxiYaoHuang);
    }
}
