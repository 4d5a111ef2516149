/*
 * Dog-box upgrade window. Init caches widgets, labels the target level and calls Dispose, which
 * decides whether an upgrade is allowed (iscan) and its price (Gold). Init also starts a 100 loop
 * on ShowUpdateTime, which swaps the speed-up button for a countdown while clickreducetime is
 * positive. UpdateCat spends Gold and raises the box level only when iscan is true, then reruns
 * Dispose. ReduceTime sets speedTime and a 120 countdown through OnAdFinished. CloseWin clears the
 * loop and closes the window and Black.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIUpgradeBox : BaseWnd
{
    Transform NowCat;
    Transform NextCat;

    /// <summary>
    /// Snapshot taken in Dispose; later gold changes are not seen until Dispose runs again.
    /// </summary>
    double goldNum;//当前金币数
    int NowBoxGrade;//当前狗箱等级
    int NowCatGrade;//当前小狗最高等级
    public Button Btn_Get;

    Button Btn_Speed;//加快的按钮
    Text txt_condition;//升级的条件
    /// <summary>
    /// Assigned only when iscan becomes true; UpdateCat reads it only under iscan.
    /// </summary>
    float Gold;//升级需要的金币
    Button Btn_close;

    public Transform TaskItem;
    public Transform ShowTime;
    public Text txt_time;
    public Text txt_grade;
    private GameObject UpdateBox;

    bool iscan=false;
    Sprite sprite;

    MyAtlasManager sprites = MyAtlasManager.Instance();

    public UIUpgradeBox Init()
    {
        
        Btn_Speed = transform.Find("ReduceTime/Btn_Get").GetComponent<Button>();

        Btn_Get = transform.Find("TaskItem/Btn_Get").GetComponent<Button>();
        txt_condition = transform.Find("TaskItem/txt_condition").GetComponent<Text>();
        txt_grade = transform.Find("TaskItem/txt_grade").GetComponent<Text>();

        TaskItem = transform.Find("TaskItem");
        ShowTime = transform.Find("ReduceTime/ShowTime");
        txt_time = ShowTime.Find("txt_time").GetComponent<Text>();

        ShowTime.gameObject.SetActive(false);
        txt_grade.text = string.Format("升级至{0}级狗箱", PureSingleton<DataManager>.instance.CurRole.gradebox + 1);

        Dispose();

        Btn_Get.onClick.AddListener(UpdateCat); 
        Btn_close = transform.Find("Btn_close").GetComponent<Button>();
        Btn_close.onClick.AddListener(CloseWin);
        transform.Find("ReduceTime/Btn_Get").GetComponent<Button>().onClick.AddListener(ReduceTime);
       
        PureSingleton<TimerManager>.instance.doLoop(100, ShowUpdateTime);
        
        return this;
    }

    /// <summary>
    /// Recomputes the upgrade state from the role. Level 18 is the maximum. At levels up to 4, the
    /// dog grade must exceed the box grade. Above 4, the dog grade must reach
    /// DicUpgrade[next].GradeBox. Either way, the gold must then cover DicUpgrade[next].Price.
    /// </summary>
    void Dispose()
    {
      
        goldNum = PureSingleton<DataManager>.instance.CurRole.goldnum;
        NowBoxGrade = PureSingleton<DataManager>.instance.CurRole.gradebox;
        NowCatGrade = PureSingleton<DataManager>.instance.CurRole.doggrade;

        if (NowBoxGrade == 18)
        {
            // Clears the target-level label at the maximum level.
            txt_grade.text = null;
            txt_condition.text = "已满级";
            iscan = false;
            return;
        }
        if (NowBoxGrade <= 4)
        {
            // With box 3 and dog 3, this shows "请升级狗狗". With dog 4, price 500 and gold 600, iscan
            // becomes true and Gold is 500.
            if (NowCatGrade - NowBoxGrade < 1)
            {
                txt_condition.text = "请升级狗狗";
                iscan = false;
                return;
            }
            txt_condition.text = string.Format("需金币{0}", PureSingleton<Transition>.instance.ChangeChinese(PureSingleton<ZTConfig>.instance.DicUpgrade[NowBoxGrade + 1].Price));
            iscan = false;
            if (goldNum >= PureSingleton<ZTConfig>.instance.DicUpgrade[NowBoxGrade + 1].Price)
            {
                Gold = PureSingleton<ZTConfig>.instance.DicUpgrade[NowBoxGrade + 1].Price;
                iscan = true;
            }
            return;
        }
        // Above level 4, the required dog grade comes from the table's GradeBox for the next
        // level.
        if (NowCatGrade >= PureSingleton<ZTConfig>.instance.DicUpgrade[NowBoxGrade + 1].GradeBox)
        {
            txt_condition.text = string.Format("需金币{0}", PureSingleton<Transition>.instance.ChangeChinese(PureSingleton<ZTConfig>.instance.DicUpgrade[NowBoxGrade + 1].Price));
            if (goldNum >= PureSingleton<ZTConfig>.instance.DicUpgrade[NowBoxGrade + 1].Price)
            {
                Gold = PureSingleton<ZTConfig>.instance.DicUpgrade[NowBoxGrade + 1].Price;
                iscan = true;
            }
            else
            {
                iscan = false;
            }
        }
        else
        {
            txt_condition.text = string.Format("解锁{0}级狗", PureSingleton<ZTConfig>.instance.DicUpgrade[NowBoxGrade + 1].GradeBox);
            iscan = false;
        }
    }

    void UpdateCat ()
    {   
        if (iscan)
        {
            AudioController.Instance.SoundPlay("按钮点击", 1f);
            // Raises the level first, then subtracts the price cached by Dispose, then passes task
            // id 22 to UpdateMainTask.
            PureSingleton<DataManager>.instance.CurRole.gradebox++;
            PureSingleton<DataManager>.instance.CurRole.goldnum = PureSingleton<DataManager>.instance.CurRole.goldnum - Gold;
            PureSingleton<DataManager>.instance.UpdateMainTask(22);
            // After the increment, gradebox + 1 is the next target level.
            txt_grade.text = string.Format("{0}级狗箱", PureSingleton<DataManager>.instance.CurRole.gradebox + 1);
            // Re-run after the grade bump so the condition and the price apply to the next level; at
            // the maximum it clears the label.
            Dispose();
            MonoSingletion<UIButten>.Instance.BoxHint();
            // The upgrade-box guide is closed only while the role's isupgradebox flag is false.
            if(!PureSingleton<DataManager>.instance.CurRole.isupgradebox)
            {
                WindowManager.GetInstance().Get<UINewPlayerMask>().CloseUpgradeBoxGuide();
            }
        }
        else
        {
            // Shows the current condition text as the error, so the message always matches the
            // reason Dispose chose.
            MonoSingletion<UIButten>.Instance.ErrorHint(txt_condition.text);
        }
    }

    public override void CloseWin()
    {
        AudioController.Instance.SoundPlay("CloseWin", 1f);
        PureSingleton<TimerManager>.instance.clearTimer(ShowUpdateTime);
        WindowManager.GetInstance().Close<Black>();
        WindowManager.GetInstance().Close<UIUpgradeBox>();
    }

    Sprite LoadSprite(string assetName)
    {
        sprite = sprites.LoadSprite("SpriteAtlas", assetName);
        return sprite;
    }

    void ReduceTime()
    {
        AudioController.Instance.SoundPlay("按钮点击", 1f);
        // FinishedEvent is set to 2, then OnAdFinished runs at once in the same call.
        PureSingleton<DataManager>.instance.FinishedEvent = 2;
        OnAdFinished();
    }

    public void OnAdFinished()
    {
        PureSingleton<DataManager>.instance.speedTime = 5;
        MonoSingletion<GameControl>.GetInstance().TimeReduce();
        PureSingleton<DataManager>.instance.clickreducetime = 120;
    }

    void ShowUpdateTime()
    {
        // While the countdown is positive, the speed-up button is hidden and the remaining time is
        // shown instead.
        if (PureSingleton<DataManager>.instance.clickreducetime > 0)
        {
            ShowTime.gameObject.SetActive(true);
            Btn_Speed.gameObject.SetActive(false);
            txt_time.text = DownTime(PureSingleton<DataManager>.instance.clickreducetime);
        }
        else
        {
            ShowTime.gameObject.SetActive(false);
            Btn_Speed.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Subtracts one from a copy of the value before formatting, so 120 shows "01:59" and 1 shows
    /// "00:00"; the caller's value is unchanged.
    /// </summary>
    string DownTime(int Countdown)
    {
        Countdown--;
        int min = Countdown / 60;
        int sec = Countdown - 60 * min;
        return string.Format("{0}:{1}", min.ToString("D2"), sec.ToString("D2"));
    }
}
