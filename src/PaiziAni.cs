/*
 * Started in Start on a 3000 loop, ShowAni rolls 1 to 4 and plays "lubiao" on 3 or 4, which is
 * half the time.
 */
using UnityEngine;

public class PaiziAni : MonoBehaviour
{
    Animation Animation;
    void Start()
    {
        Animation = transform.GetComponent<Animation>();
        PureSingleton<TimerManager>.instance.doLoop(3000, ShowAni);
    }
    void ShowAni()
    {
        int roll = Random.Range(1, 5);
        if (roll > 2)
        {
            Animation.Play("lubiao");
        }
    }
}
