/*
 * Mood window that shows moodvalue on a slider and as text. Its four care buttons share one guard.
 * A press is refused with an error sound and "比赛中..." while intCanves is 3 and UIRace.IsCanClick
 * is false, and ignored while intCanves is already 4. Otherwise the button sets jzid (and, for
 * medicine, PlayIndex), sets intCanves to 4, clears all timers and the pool, closes the window and
 * loads PlayDog asynchronously.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using RaceGame;

/// <summary>
/// Mood window: each care button loads the PlayDog scene at its own building (jzid) and page.
/// </summary>
public class UIXingQing : BaseWnd
{
    public UIXingQing Init()
    {
        transform.Find("Btn_dougou").GetComponent<Button>().onClick.AddListener(GoDouGou);
        transform.Find("Btn_shiwu").GetComponent<Button>().onClick.AddListener(GoShiWu);
        transform.Find("Btn_qingjie").GetComponent<Button>().onClick.AddListener(GoQingjie);
        transform.Find("Btn_yaopin").GetComponent<Button>().onClick.AddListener(GoYaopin);
        transform.Find("Btn_close").GetComponent<Button>().onClick.AddListener(CloseWin);
        // Unity's Slider clamps the assigned value to its min and max, while the text shows the
        // raw value.
        transform.Find("HomeHeartUI/MoodSlider").GetComponent<Slider>().value = PureSingleton<DataManager>.instance.CurRole.moodvalue;
        transform.Find("HomeHeartUI/moodNum").GetComponent<Text>().text = PureSingleton<DataManager>.instance.CurRole.moodvalue.ToString();
        return this;
    }

    void GoDouGou()
    {
        if (PureSingleton<DataManager>.instance.intCanves==3 && !MonoSingletion<UIRace>.Instance.IsCanClick)
        {
            AudioController.Instance.SoundPlay("错误提示音", 1f);
            MonoSingletion<GlobalManager>.Instance.ErrorHint("比赛中...");
            return;
        }
        else if (PureSingleton<DataManager>.instance.intCanves == 4)
        {
            // Every successful branch sets intCanves to 4 before loading PlayDog, so further
            // presses while it is 4 do nothing.
            return;

        }
        else
        {
            // DouGou uses jzid 4, ShiWu 3 and Qingjie 2.
            PureSingleton<DataManager>.instance.jzid = 4;
            PureSingleton<DataManager>.instance.intCanves = 4;
            // clearAllTimer also stops loops started by other windows, such as ShowTaskRed or
            // ShowUpdateTime, before the scene changes.
            PureSingleton<TimerManager>.instance.clearAllTimer();
            PoolManager.Instance.ClearPool();
            CloseWin();
            SceneManager.LoadSceneAsync("PlayDog");           
        }
    }

    void GoShiWu()
    {
        if (PureSingleton<DataManager>.instance.intCanves == 3 && !MonoSingletion<UIRace>.Instance.IsCanClick)
        {
            AudioController.Instance.SoundPlay("错误提示音", 1f);
            MonoSingletion<GlobalManager>.Instance.ErrorHint("比赛中...");
            return;
        }
        else if (PureSingleton<DataManager>.instance.intCanves == 4)
        {
            return;

        }
        else
        {
            PureSingleton<DataManager>.instance.jzid = 3;
            PureSingleton<DataManager>.instance.intCanves = 4;
            PureSingleton<TimerManager>.instance.clearAllTimer();
            PoolManager.Instance.ClearPool();
            CloseWin();

            SceneManager.LoadSceneAsync("PlayDog");
        }
    }

    void GoQingjie()
    {
        if (PureSingleton<DataManager>.instance.intCanves == 3 && !MonoSingletion<UIRace>.Instance.IsCanClick)
        {
            AudioController.Instance.SoundPlay("错误提示音", 1f);
            MonoSingletion<GlobalManager>.Instance.ErrorHint("比赛中...");
            return;
        }
        else if (PureSingleton<DataManager>.instance.intCanves == 4)
        {
            return;

        }
        else
        {
            PureSingleton<DataManager>.instance.jzid = 2;
            PureSingleton<DataManager>.instance.intCanves = 4;
            PureSingleton<TimerManager>.instance.clearAllTimer();
            PoolManager.Instance.ClearPool();
            CloseWin();
            SceneManager.LoadSceneAsync("PlayDog");
        }
    }

    void GoYaopin()
    {
        if (PureSingleton<DataManager>.instance.intCanves == 3 && !MonoSingletion<UIRace>.Instance.IsCanClick)
        {
            AudioController.Instance.SoundPlay("错误提示音", 1f);
            MonoSingletion<GlobalManager>.Instance.ErrorHint("比赛中...");
            return;
        }
        else if (PureSingleton<DataManager>.instance.intCanves == 4)
        {
            return;

        }
        else
        {
            // jzid 3 is the canteen, as GoShiWu sets; PlayIndex 4 opens it on the medicine page.
            PureSingleton<DataManager>.instance.jzid = 3;
            // Only this handler sets PlayIndex; the other three leave its previous value in place
            // when PlayDog loads.
            PureSingleton<DataManager>.instance.PlayIndex = 4;
            PureSingleton<DataManager>.instance.intCanves = 4;
            PureSingleton<TimerManager>.instance.clearAllTimer();
            PoolManager.Instance.ClearPool();
            CloseWin();

            SceneManager.LoadSceneAsync("PlayDog");
        }
    }

    public override void CloseWin()
    {
        AudioController.Instance.SoundPlay("CloseWin", 1f);
        // Closes the UIFewBlackBG backdrop together with this window.
        WindowManager.GetInstance().Close<UIFewBlackBG>();
        WindowManager.GetInstance().Close<UIXingQing>();

    }
}
