/*
 * Runs the home screen's header and bottom buttons. Start finds its widgets by hierarchy path,
 * wires their clicks, refreshes the header, greys the locked race icon and updates the red dot. It
 * then registers ShowNum on a repeating TimerManager loop so the header keeps following
 * DataManager.CurRole. Windows opened from here go under LevelOne through WindowManager. The
 * decoration button flips isOpenJianZhu: one click opens the build icon window and hides
 * HomeManger's content, the next click closes it and may show a photo prompt. Race prepares shared
 * state and loads the Race scene after a short coroutine delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class UIHome : MonoSingletion<UIHome>
{
    private Button Btn_shop;            //商店
    private Button Btn_CatHome;         //家具
    private Button Btn_Race;            //比赛
    private Button Btn_Return;          //忆萌
    public Button Btn_zhuangxiu;        //装修
    private Transform Btn_home;         //居家装饰
    private Transform HomeHeartUI;
    private Transform yimanMask;
    private Transform hint;
    
    private Text diamondNum;
    private Text GoldNum;
    public Transform Gold;
    private Text moodNum;
    public Transform LevelOne;
    public Transform LevelTwo;
    public Transform LevelThree;
    public Transform red;
    public Transform DialogueNote;//用于管他们的
    public Animation ani_gold;
    public GameObject Dialogue;
    public GameObject DialogueHint;
    private Slider MoodSlider;//心情条


    public void Start()
    {
        Btn_shop = transform.Find("HomebottomPanelCanvas/bottomPanel/Btn_Shop").GetComponent<Button>();
        Btn_CatHome = transform.Find("HomebottomPanelCanvas/bottomPanel/Btn_CatHome").GetComponent<Button>();
        Btn_Race = transform.Find("HomebottomPanelCanvas/bottomPanel/Btn_Race").GetComponent<Button>();
        Btn_Return = transform.Find("HomebottomPanelCanvas/bottomPanel/Btn_Return").GetComponent<Button>();
        Btn_home = transform.Find("HomebottomPanelCanvas/bottomPanel/Btn_home");

        // Child 3 of the return button is the mask that ShowNum turns on or off from
        // GameControl.isman on every refresh.
        yimanMask = Btn_Return.transform.GetChild(3);

        // The public field is overwritten here by the child found by name, so any value assigned
        // in the Inspector is replaced.
        DialogueNote=transform.Find("DialogueNote");
        hint = transform.Find("hint");

        Btn_shop.onClick.AddListener(OpenShop);
        Btn_CatHome.onClick.AddListener(CatHome);
        Btn_Return.onClick.AddListener(() => { Load(); });
        Btn_Race.onClick.AddListener(Race);

        diamondNum = transform.Find("HomeHeadPanelCanvas/HeadPanel/HomediamondUI/diamondNum").GetComponent<Text>();
        GoldNum = transform.Find("HomeHeadPanelCanvas/HeadPanel/HomegoldUI/GoldNum").GetComponent<Text>();
        Gold = transform.Find("HomeHeadPanelCanvas/HeadPanel/HomegoldUI/gold");
        moodNum = transform.Find("HomeHeadPanelCanvas/HeadPanel/HomeHeartUI/moodNum").GetComponent<Text>();

        Btn_zhuangxiu = transform.Find("Btn_zhuangxiu").GetComponent<Button>();
        // Child 4 of the decoration button is the red dot that UpdateRed shows or hides.
        red = Btn_zhuangxiu.transform.GetChild(4);
        Btn_zhuangxiu.onClick.AddListener(OpenJianZhu);

        // ShowNum needs yimanMask, which is assigned above. Running it before that lookup would
        // throw when it toggles the mask.
        ShowNum();//头部显示
        JieSuoBtn();

        // Refreshes the header every 1000 timer units. LoadScence calls clearAllTimer before the
        // Race scene loads.
        PureSingleton<TimerManager>.instance.doLoop(1000, new Handler(ShowNum));

        ani_gold = Gold.GetComponent<Animation>();

        transform.Find("HomeHeadPanelCanvas/HeadPanel/HomegoldUI/Btn_GoShop").GetComponent<Button>().onClick.AddListener(GoShop);
        transform.Find("HomeHeadPanelCanvas/HeadPanel/HomediamondUI/Btn_GoShop").GetComponent<Button>().onClick.AddListener(GoShop);

        HomeHeartUI = transform.Find("HomeHeadPanelCanvas/HeadPanel/HomeHeartUI");
        HomeHeartUI.Find("Btn_openWin").GetComponent<Button>().onClick.AddListener(GoOpenWin);

        MoodSlider = transform.Find("HomeHeadPanelCanvas/HeadPanel/HomeHeartUI/MoodSlider").GetComponent<Slider>();
        // The slider takes the raw mood value, so the slider's own min and max decide how full it
        // looks.
        UpdatemoodNum(PureSingleton<DataManager>.instance.CurRole.moodvalue);
        // This runs after HomeHeartUI is found, because the low-mood effect is created under that
        // transform.
        ShowXinQingZhiDi();

        UpdateRed();
    }

    public void ShowXinQingZhiDi()
    {
        // The threshold is strict: a mood of 19 creates the effect, and a mood of 20 does not.
        if (PureSingleton<DataManager>.instance.CurRole.moodvalue<20)
        {
            PureSingleton<EffectAction>.instance.CreatEffect("xinqingzhidi", HomeHeartUI,1);
        }
    }

    /// <summary>
    /// 金币缩放动画
    /// </summary>
    public void PlayGoldAni()
    {
        ani_gold.Play("suofangAni");
    }
    /// <summary>
    /// 更新状态
    /// </summary>
    public void UpdateState()
    {
        UpdateRed();
    }

    /// <summary>
    /// 解锁按钮初始化
    /// </summary>
    public void JieSuoBtn()
    {
        // Race stays locked unless step is at least 15 and doggrade is at least 7. For example,
        // step 20 with doggrade 6 still gets the grey material. This only applies the grey
        // material and never removes it. Race checks the same condition before it loads.
        if (PureSingleton<DataManager>.instance.CurRole.step < 15 || PureSingleton<DataManager>.instance.CurRole.doggrade<7)
        {
            Btn_Race.transform.Find("icon_race").GetComponent<Image>().material = Resources.Load<Material>("Materials/ImageGreyShaderBtn");
        }
    }

    private void GoShop()
    {
        AudioController.Instance.SoundPlay("OpenWin", 1f);
        MonoSingletion<UIButten>.Instance.ShowShop();
    }

    private void GoOpenWin()
    {
        AudioController.Instance.SoundPlay("OpenWin", 1f);
        // The dimmed background opens first and the mood window second, both under LevelOne. The
        // window returned by Init is then given the pop-out scale.
        WindowManager.GetInstance().Open<UIFewBlackBG>(LevelOne);
       UIXingQing _uixingqing= WindowManager.GetInstance().Open<UIXingQing>(LevelOne).Init();
        WinPopout.GetInstance().WinDoScale(_uixingqing.transform);
    }

    /// <summary>
    /// 刷新金币钻石体力
    /// </summary>
    public void ShowNum()
    {
        diamondNum.text = PureSingleton<Transition>.instance.ChangeChinese(PureSingleton<DataManager>.instance.CurRole.diamondnum);
        GoldNum.text = PureSingleton<Transition>.instance.ChangeChinese(PureSingleton<DataManager>.instance.CurRole.goldnum);
        moodNum.text= PureSingleton<Transition>.instance.ChangeChinese(PureSingleton<DataManager>.instance.CurRole.moodvalue);


        // The mask is set again on every timer tick, so changes to isman show up within one loop
        // interval.
        if (MonoSingletion<GameControl>.Instance.isman)
        {
            yimanMask.gameObject.SetActive(true);
        }
        else
        {
            yimanMask.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Only moves the slider. The moodNum text changes on the next ShowNum.
    /// </summary>
    public void UpdatemoodNum(int moodvalue)
    {
        MoodSlider.value = moodvalue;
    }
    /// <summary>
    /// Starts false and is flipped only by OpenJianZhu, so the first click opens the build menu and
    /// the second closes it.
    /// </summary>
    public bool isOpenJianZhu;     //是否打开建造图标

    /// <summary>
    /// 打开商店
    /// </summary>
    public void OpenShop()
    {
        AudioController.Instance.SoundPlay("OpenWin", 1f);
        MonoSingletion<UIButten>.Instance.ShowShop();
    }
    /// <summary>
    /// 打开建造菜单
    /// </summary>
    public void OpenJianZhu()
    {
        AudioController.Instance.SoundPlay("OpenWin", 1f);
        isOpenJianZhu = !isOpenJianZhu;
        if (isOpenJianZhu)
        {
            // Children 2 and 3 of the decoration button are shown one at a time to mark the open
            // and closed states.
            Btn_zhuangxiu.transform.GetChild(2).gameObject.SetActive(false);
            Btn_zhuangxiu.transform.GetChild(3).gameObject.SetActive(true);
            MonoSingletion<HomeManger>.Instance.Conceal(true);
            WindowManager.GetInstance().Open<UIJianZhuTuBiao>(LevelOne).Init();
            MonoSingletion<HomeManger>.Instance.ShowGoldDOg(false);
        }
        else
        {
            Btn_zhuangxiu.transform.GetChild(2).gameObject.SetActive(true);
            Btn_zhuangxiu.transform.GetChild(3).gameObject.SetActive(false);
            MonoSingletion<HomeManger>.Instance.Conceal(false);
            // Relies on the window opened by the earlier click still being registered with
            // WindowManager.
            WindowManager.GetInstance().Get<UIJianZhuTuBiao>().CloseWin();
            MonoSingletion<HomeManger>.Instance.ShowGoldDOg(true);
            // The photo prompt check runs only when the build menu is closed.
            ExamineJianZhu();
        }
    }

    /// <summary>
    /// 检查是否够装修 够装修就提示他拍照
    /// </summary>
    private void ExamineJianZhu()
    {
        // The target grade is newdoggrade plus one. A newdoggrade of 2 checks grade 3; a
        // newdoggrade of 3 gives 4 and returns.
        int grade = PureSingleton<DataManager>.instance.CurRole.newdoggrade + 1;        //获得新的阶级
        if (grade > 3) return;      //如果已经装修到最高阶就 就跳出
        bool hasEmptySlot = false;
        // If any of slots 1 to 8 in Jianzh is null, counting is skipped, num stays 0 and no prompt
        // is shown.
        for (int i = 1; i <= 8; i++)
        {
            if (MonoSingletion<HomeManger>.Instance.Jianzh[i] == null)
            {
                hasEmptySlot = true;
                break;
            }
         }
        int num = 0;
        if (!hasEmptySlot)
        {
            foreach (var debris in PureSingleton<DataManager>.instance.DicDebris)
            {
                // Counts owned pieces (num equal to 1) with a cfgid above 3000 whose config type
                // is zhuangshi or jianzhu and whose Grade equals the target grade.
                if (debris.Value.num == 1 && debris.Value.cfgid > 3000)
                {
                    DBItem dBItem = PureSingleton<ZTConfig>.instance.GetDBItem(debris.Value.cfgid);
                    if (dBItem.Type == "zhuangshi" || dBItem.Type== "jianzhu")
                    {
                        if (dBItem.Grade == grade)
                        {
                            num++;
                        }
                    }
                }
            }
        }
        // The prompt needs exactly 7 matches; a count of 6 or 8 shows nothing.
        if(num==7)
        {
            MonoSingletion<GlobalManager>.Instance.OpenPaiZhaoHint("恭喜你的家园建设已初具规模，拍下你的家园纪念这历史性的一刻吧！");
        }
    }

    public void UpdateRed()
    {
        // The dot is hidden first and shown on the first debris flagged isred, which also ends the
        // loop. An empty dictionary leaves it hidden.
        red.gameObject.SetActive(false);
        foreach (var debris in PureSingleton<DataManager>.instance.DicDebris)
        {                  
            if (debris.Value.isred)
            {
                red.gameObject.SetActive(true);
                return;
            }
        }
    }
   
    public void CatHome()
    {
        AudioController.Instance.SoundPlay("OpenWin", 1f);
        WindowManager.GetInstance().Open<UICatHome>(LevelOne).Init();
    }

    public void Load()
    {
        AudioController.Instance.SoundPlay("OpenWin", 1f);
        // Switches from the home view to UIScene1 and the main camera, setting intCanves to 1.
        // LoadScence sets it to 3.
        MonoSingletion<GameControl>.Instance.UIScene1.gameObject.SetActive(true);      //UI界面设置为活跃
        MonoSingletion<GameControl>.Instance.UIScene2.gameObject.SetActive(false);
        PureSingleton<DataManager>.instance.intCanves = 1;
        MonoSingletion<GameControl>.Instance.Canvas.gameObject.SetActive(true);

        MonoSingletion<GameControl>.Instance.MainCamera.SetActive(true);
        MonoSingletion<HomeManger>.Instance.HomeCamera.gameObject.SetActive(false);

        MonoSingletion<HomeManger>.Instance.ShowEffect(false);

        // Multi-touch is turned off when leaving the home view.
        Input.multiTouchEnabled = false;
        MonoSingletion<UIButten>.Instance.EnterScene();
        MonoSingletion<GameControl>.Instance.ChangeIdle();
     
    }

    public void OpenShiChang()
    {
        AudioController.Instance.SoundPlay("OpenWin", 1f);
        WindowManager.GetInstance().Open<UIShiChang>(LevelOne).Init();
    }

    public void OpenUIJiaSuShiChang()
    {
        AudioController.Instance.SoundPlay("OpenWin", 1f);
        WindowManager.GetInstance().Open<Black>(LevelOne);
        WindowManager.GetInstance().Open<UIJiaSuShiChang>(LevelOne).Init();
    }

    public void OpenShiChangHint(string txt, UIShowJianZhu uIShowJianZhu)
    {
        AudioController.Instance.SoundPlay("OpenWin", 1f);
        WindowManager.GetInstance().Open<Black>(LevelOne);
        WindowManager.GetInstance().Open<UIShiChangHint>(LevelOne).Init(txt, uIShowJianZhu);
    }


    /// <summary>
    /// Set when a race load starts so later clicks return at once. Nothing in this class resets it.
    /// </summary>
    private bool israce;
    /// <summary>
    /// 进入竞技场
    /// </summary>
    public void Race()
    {
        if(israce)return;
        // Same unlock rule as JieSuoBtn, checked again here so a locked click plays the error
        // sound and a hint.
        if (PureSingleton<DataManager>.instance.CurRole.step<15 || PureSingleton<DataManager>.instance.CurRole.doggrade<7)
        {
            AudioController.Instance.SoundPlay("错误提示音", 1f);
            PureSingleton<PopUpWindows>.instance.Hint("升级至七级狗狗可以解锁", MonoSingletion<GameControl>.Instance.UICanvas);
            return;
        }
        PureSingleton<EffectAction>.instance.CreatEffect("zhuanchang",true, 1f);
        AudioController.Instance.SoundPlay("zhuanchang", 1f);
        israce = true;
        StartCoroutine(LoadScence());
    }
    AsyncOperation aync;
    IEnumerator LoadScence()
    {
        // Shared state is written before the wait: isman is copied, intCanves becomes 3, timers
        // and pools are cleared and IsGoHome is set.
        PureSingleton<DataManager>.instance.isman = MonoSingletion<GameControl>.Instance.isman;
        PureSingleton<DataManager>.instance.intCanves = 3;
        AudioController.Instance.SoundPlay("OpenWin", 1f);
        PureSingleton<TimerManager>.instance.clearAllTimer();
        PoolManager.Instance.ClearPool();
        PureSingleton<DataManager>.instance.IsGoHome = true;
        MonoSingletion<HomeManger>.Instance.OuterBtnMove();

        // Waits 0.3 seconds after OuterBtnMove before starting the asynchronous load of the Race
        // scene.
        yield return new WaitForSeconds(.3f);
        SceneManager.LoadSceneAsync("Race");
    }
}
