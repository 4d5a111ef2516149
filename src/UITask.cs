/*
 * Task window with daily, main-line and weekly-contest tabs stacked in one panel. Tabs switch by
 * fading CanvasGroups instead of activating and deactivating objects. Init closes the settings,
 * rankings and notice windows, hides the menu and wires the buttons. It also starts a 100 loop on
 * ShowTaskRed and sets DataManager.isCloseWin. CloseWin undoes each of these and then calls
 * TaskSort.Init. The show field and indexTask track the visible panel and the selected tab
 * together, and both start on the daily tab.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UITask : BaseWnd
{
    GameObject PrincipalDateTask;
    GameObject TaskView;
    GameObject zhoubisai;
    public Transform bisaiConent;

    GameObject baoxiang;

    #region 按钮
    Button Btn_everyDayTask;
    Button Btn_Principal;
    Button Btn_zhoubisai;
    #endregion
    GameObject DateView;
    Transform rawImage;

    /// <summary>
    /// 1 is daily, 2 is main line and 3 is weekly contest; each tab handler returns early when its
    /// own index is already selected.
    /// </summary>
    private int indexTask = 1;

    GameObject show;

    /// <summary>
    /// One-way latches: once an award flag is seen false, its latch turns false and that tab's red
    /// dot stays hidden for the rest of this window, even if the flag becomes true again.
    /// </summary>
    bool isevery=true;
    bool iszhuxian=true;
    bool isbisai=true;
    public UITask Init ()
    {
        WindowManager.GetInstance().Close<UISet>();
        WindowManager.GetInstance().Close<UIRankings>();
        WindowManager.GetInstance().Close<UINotice>();
        MonoSingletion<UIButten>.GetInstance().isShowMuen = false;
        transform.Find("Btn/Btn_Close").GetComponent<Button>().onClick.AddListener(CloseWin);
        PrincipalDateTask = transform.Find("principalDateView").gameObject;   
        TaskView = transform.Find("TaskView").gameObject;
        DateView = transform.Find("DateView").gameObject;
        zhoubisai = transform.Find("zhoubisai").gameObject;
        baoxiang = transform.Find("baoxiang").gameObject;
        bisaiConent = baoxiang.transform.Find("Content");
        

        Btn_Principal = transform.Find("Btn/Btn_principal").GetComponent<Button>();
        Btn_everyDayTask = transform.Find("Btn/Btn_everyday").GetComponent<Button>();
        Btn_zhoubisai = transform.Find("Btn/Btn_zhoubisai").GetComponent<Button>();

        Btn_everyDayTask.onClick.AddListener(EveryDayTask);
        Btn_Principal.onClick.AddListener(PrincipalDateView);
        Btn_zhoubisai.onClick.AddListener(ZhoubiSaiClick);

        // This loop keeps touching the tab buttons until CloseWin clears it.
        PureSingleton<TimerManager>.instance.doLoop(100, ShowTaskRed);
        // Matches indexTask 1, so the first switch to another tab fades out TaskView.
        show = TaskView;
        ShowJifen();
        // The chest strip is shown only on the weekly tab.
        baoxiang.SetActive(false);

        PureSingleton<DataManager>.instance.isCloseWin = true;
        return this;
    }

    /// <summary>
    /// Task ids 41 to 45 map in order to children 0 to 4 of the chest Content. When a task's
    /// isfinish is 2, that chest's icon becomes "openBox"; any other value leaves the sprite as it
    /// is.
    /// </summary>
    public void ShowJifen()
    {
        if (PureSingleton<DataManager>.instance.DicTask[41].isfinish==2)
        {
            bisaiConent.GetChild(0).GetChild(0).GetComponent<Image>().sprite = MyAtlasManager.Instance().LoadSprite("TuBiaoSpriteAtlas", "openBox");
        }
        if (PureSingleton<DataManager>.instance.DicTask[42].isfinish==2)
        {
            bisaiConent.GetChild(1).GetChild(0).GetComponent<Image>().sprite = MyAtlasManager.Instance().LoadSprite("TuBiaoSpriteAtlas", "openBox");
        }
        if (PureSingleton<DataManager>.instance.DicTask[43].isfinish==2)
        {
            bisaiConent.GetChild(2).GetChild(0).GetComponent<Image>().sprite = MyAtlasManager.Instance().LoadSprite("TuBiaoSpriteAtlas", "openBox");
        }
        if (PureSingleton<DataManager>.instance.DicTask[44].isfinish==2)
        {
            bisaiConent.GetChild(3).GetChild(0).GetComponent<Image>().sprite = MyAtlasManager.Instance().LoadSprite("TuBiaoSpriteAtlas", "openBox");
        }
        if (PureSingleton<DataManager>.instance.DicTask[45].isfinish==2)
        {
            bisaiConent.GetChild(4).GetChild(0).GetComponent<Image>().sprite = MyAtlasManager.Instance().LoadSprite("TuBiaoSpriteAtlas", "openBox");
        }
    }

    /// <summary>
    /// Both child 0 and child 1 of a button have their own second child set together, so the dot
    /// matches whichever of the two is visible.
    /// </summary>
    void ShowTaskRed()
    {
        if (MonoSingletion<GameControl>.GetInstance().isEverydayTaskAward&&isevery)
        {
            Btn_everyDayTask.transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
            Btn_everyDayTask.transform.GetChild(1).GetChild(1).gameObject.SetActive(true);
        }
        else
        {
            // Latches off here; see the field comment.
            isevery=false;
            Btn_everyDayTask.transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
            Btn_everyDayTask.transform.GetChild(1).GetChild(1).gameObject.SetActive(false);
        }

        if (MonoSingletion<GameControl>.GetInstance().isGetTaskAward&&iszhuxian)
        {
            Btn_Principal.transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
            Btn_Principal.transform.GetChild(1).GetChild(1).gameObject.SetActive(true);
        }
        else
        {
            iszhuxian=false;
            Btn_Principal.transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
            Btn_Principal.transform.GetChild(1).GetChild(1).gameObject.SetActive(false);
        }

        if (MonoSingletion<GameControl>.GetInstance().iszhoubisaiTaskAward&&isbisai)
        {
            Btn_zhoubisai.transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
            Btn_zhoubisai.transform.GetChild(1).GetChild(1).gameObject.SetActive(true);
        }
        else
        {
            isbisai=false;
            Btn_zhoubisai.transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
            Btn_zhoubisai.transform.GetChild(1).GetChild(1).gameObject.SetActive(false);
        }
    }

    public override void CloseWin()
    {
        AudioController.Instance.SoundPlay("CloseWin", 1f);
        MonoSingletion<UIButten>.GetInstance().isShowMuen = true;
        PureSingleton<DataManager>.instance.isCloseWin = false;
        // Stops the loop before the window goes away, so ShowTaskRed no longer reaches the closed
        // window's buttons.
        PureSingleton<TimerManager>.instance.clearTimer(ShowTaskRed);
        WindowManager.GetInstance().Close<UITask>();  
        MonoSingletion<TaskSort>.GetInstance().Init();
    }

    void EveryDayTask()
    {
        if (indexTask == 1)
        {
            return;
        }
        AudioController.Instance.SoundPlay("按钮点击", 1f);
        indexTask = 1;
        ShowHighlight(TaskView, show);
        // Child 1 of a tab button is on only for the selected tab; each handler sets all three
        // buttons.
        Btn_everyDayTask.transform.GetChild(1).gameObject.SetActive(true);
        Btn_Principal.transform.GetChild(1).gameObject.SetActive(false);
        Btn_zhoubisai.transform.GetChild(1).gameObject.SetActive(false);
        // DateView shows only on the daily tab; the other two handlers hide it.
        DateView.SetActive(true);

        show = TaskView;
        baoxiang.SetActive(false);
    }

    void PrincipalDateView()
    {
        if (indexTask == 2)
        {
            return;
        }
        AudioController.Instance.SoundPlay("按钮点击", 1f);
        indexTask = 2;
        ShowHighlight(PrincipalDateTask, show);
        Btn_everyDayTask.transform.GetChild(1).gameObject.SetActive(false);
        Btn_Principal.transform.GetChild(1).gameObject.SetActive(true);
        Btn_zhoubisai.transform.GetChild(1).gameObject.SetActive(false);

        show = PrincipalDateTask;
        DateView.SetActive(false);
        baoxiang.SetActive(false);
    }

    void ZhoubiSaiClick()
    {
         if (indexTask == 3)
        {
            return;
        }
        AudioController.Instance.SoundPlay("按钮点击", 1f);
        indexTask = 3;
        ShowHighlight(zhoubisai, show);
        Btn_everyDayTask.transform.GetChild(1).gameObject.SetActive(false);
        Btn_Principal.transform.GetChild(1).gameObject.SetActive(false);
        Btn_zhoubisai.transform.GetChild(1).gameObject.SetActive(true);
        show = zhoubisai;
        DateView.SetActive(false);
        baoxiang.SetActive(true);
    }

    /// <summary>
    /// Both objects need a CanvasGroup. The concealed panel keeps its state but gets no input
    /// because interactable and blocksRaycasts are off. If both arguments were the same object it
    /// would end up hidden, but the indexTask guards prevent that.
    /// </summary>
    void ShowHighlight(GameObject show, GameObject conceal)
    {
        show.GetComponent<CanvasGroup>().alpha = 1f;
        show.GetComponent<CanvasGroup>().interactable = true;
        show.GetComponent<CanvasGroup>().blocksRaycasts = true;

        conceal.GetComponent<CanvasGroup>().alpha = 0.0f;
        conceal.GetComponent<CanvasGroup>().interactable = false;
        conceal.GetComponent<CanvasGroup>().blocksRaycasts = false;
    }


   
}
