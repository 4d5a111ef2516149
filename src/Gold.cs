/*
 * Runs a floating gold label over a dog. Init sets the amount text, the level text and the x2
 * badge, which shows while DataManager.doublegoldtime is above 0, then starts a TimerManager loop
 * on SoundPlay that OnDisable clears. DoubleUpdateState and GoldState force the badge on or off
 * and rewrite the same text. SoundPlay keeps the label on the dog and plays a sound once each time
 * the gold child rises to local y 84.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;

public class Gold : MonoBehaviour
{
    System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(64);
    private Animator goldAni;
    private Text txt_goldNum;
    private Transform gold;
    private bool isOpen;
    private string _goldNum;
    private Text txt_grade;
    private GameObject x2;
    private GameObject _dog;
    private Vector3 pos=new Vector3(0,0,-30f);
    private int _pos;
    void Awake()
    {
        // Child 0 holds the amount text at index 0 and the x2 badge at index 1; the same child is
        // the one whose height SoundPlay watches.
        x2 = transform.GetChild(0).GetChild(1).gameObject;
        txt_goldNum = transform.GetChild(0).GetChild(0).GetComponent<Text>();
        txt_grade = transform.Find("grade/txt_grade").GetComponent<Text>();
        gold = transform.GetChild(0);
    }

    public void Init(string goldNum,int grade,GameObject dog)
    {
        _dog = dog;
        _goldNum = goldNum;
        stringBuilder.Clear();
        stringBuilder.Append(_goldNum);
        if (PureSingleton<DataManager>.instance.doublegoldtime > 0)
        {
            x2.SetActive(true);
        }
        else
        {
            x2.SetActive(false);
        }
        txt_goldNum.text =stringBuilder.ToString();
        PureSingleton<TimerManager>.instance.doLoop(30, SoundPlay);
        txt_grade.text = grade.ToString();
    }

    public void DoubleUpdateState()
    {
        stringBuilder.Clear();
        stringBuilder.Append(_goldNum);
        x2.SetActive(true);
        txt_goldNum.text = stringBuilder.ToString();
    }
    public void GoldState()
    {
        stringBuilder.Clear();
        stringBuilder.Append(_goldNum);
        x2.SetActive(false) ;
        txt_goldNum.text = stringBuilder.ToString();
    }

    void SoundPlay()
    {
        if (_dog)
        {
            // The label follows the dog with a fixed offset of -30 on z; if the dog object is
            // gone, it keeps its last position.
            transform.position = _dog.transform.position +pos;
        }
        float y = gold.localPosition.y;
        // isOpen latches the crossing: y going 80, 90, 95 plays the sound once, and it can only
        // play again after y drops below 84.
        if (y >= 84 && !isOpen)
        {
            isOpen = true;
            // The latch is set even when intCanves is not 1, so in that case no sound plays until
            // y drops below 84 again.
            if (PureSingleton<DataManager>.instance.intCanves == 1)
            {
                transform.transform.localScale = Vector3.one*  PureSingleton<DataManager>.instance.CurRole.size;
                AudioController.Instance.SoundPlay("BuyItem", 0.6f);
            }
        }
        if (y < 84)
        {
            isOpen = false;
        }
    }
    private void OnDisable()
    {
        PureSingleton<TimerManager>.instance.clearTimer(SoundPlay);
    }
}
