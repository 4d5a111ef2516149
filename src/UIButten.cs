/*
 * Drives the lobby HUD: Init finds buttons and panels under UICanvas by hierarchy path, wires
 * their click handlers and starts a once-a-second loop that refreshes the auto-merge and
 * double-gold countdowns held in DataManager. The head, buffer and menu panels are tweened between
 * off-screen anchors (UP, Right, Left) and on-screen anchors (UpLocation, RightLocation,
 * LeftLocation), and the menu can also slide out to location behind a clickable shade. Windows
 * open through WindowManager under the LevelOne or LevelTwo parents, often after a dark backdrop
 * and with a WinPopout scale-in. The homeland and race buttons check the same CurRole.step and
 * doggrade thresholds that JieSuoBtn uses to grey their icons, so the two sets of checks must
 * change together.
 */
using UnityEngine.SceneManagement;
using System.Collections;
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
using Random = UnityEngine.Random;
using Vector3 = UnityEngine.Vector3;
using Text = UnityEngine.UI.Text;

/// <summary>
/// Singleton for the lobby UI; Init must run before any other member, because nearly every field it
/// reads is assigned there.
/// </summary>
public class UIButten : MonoSingletion<UIButten>
{
    //左边按钮
    private Button Btn_Photo;
    public Button Btn_shop;
    private Button Btn_notice;
    private Button Btn_ranking;
    private Button Btn_set;
    //右边按钮

    //上边按钮
    private Button Btn_homeland;
    private Button Btn_HeadInfor;
    private Button Btn_GoShop;

    
    //自动合成 双倍金币 微气泵
    private Button Btn_hecheng;
    private Button Btn_DoubleGold;
    private Button Btn_DeBuff;

	private Text txt_doubleGold;
	private Text txt_selfMotion;

    private Transform hecheng;
    private Transform jinbi;
    private Transform selfMotionbg;
    private Transform doubleGoldbg;


    private Button Btn_upgradeBox;
    private Button Btn_muen;
    private Button Btn_Race;

    private Transform Muen;
    /// <summary>
    /// True while the menu is slid out; ShowMuen uses it to choose between opening and closing, and
    /// both close paths reset it to false.
    /// </summary>
    public bool isOpen;



    /// <summary>
    /// ShadeCloseMuen does nothing while this is false; the code shown here only ever sets it to
    /// true.
    /// </summary>
    public bool isShowMuen = true;

    /// <summary>
    /// The menu's world position from the scene layout, captured in Init, used as the tween target
    /// when the menu closes.
    /// </summary>
    private Vector3 position;
    /// <summary>
    /// Target the menu slides to when it opens, both from ShowMuen and from Ball.
    /// </summary>
    public Transform location;
    public GameObject shade;

    public Transform UICanvas;
    public Transform JiaZiCanvas;
    public Camera Camera;
    public Transform MuenRed;
    public Transform rankingRed;
    public Transform UP;
    public Transform UpLocation;
    public Transform Right;
    public Transform RightLocation;
    public Transform Left;
    public Transform LeftLocation;
    public Transform HeadCanvas;
    public Transform BufferCanvas;
    public Transform btn4;
    public Transform btn5;
    public Transform Click;
    public Transform UIScene1;

    public Transform LevelOne;
    public Transform LevelTwo;
    public Transform LevelThree;

    public Animation ani_gold;
    public Animation ani_dia;

    public Transform Btn_home;
    /// <summary>
    /// ClickPos and homePos are read once in Init; BtnMove snaps Click and Btn_home back to them
    /// before tweening, so repeated entries always start from the same place.
    /// </summary>
    Vector3 ClickPos;
    Vector3 homePos;

    /// <summary>
    /// Holds the double-gold effect created by ShowEffectGold; each call with time remaining
    /// creates a new effect and overwrites this reference.
    /// </summary>
    GameObject DoubleEffect;

    public Transform guide;
    public GameObject GoldCanvas;

    public GameObject UIHomeCanvas;
    public GameObject HomelandCanvas;


    #region 初始化

    /// <summary>
    /// Order matters: UICanvas and Muen must be found before any path lookup under them, and the
    /// buttons must exist before listeners are added, ShowTime runs, or Click and Btn_homeland
    /// positions are read.
    /// </summary>
    public void Init()
    {
        MonoSingletion<GlobalManager>.Instance.Initialize(LevelOne, LevelTwo, LevelThree);
        isShowMuen = true;


        WindowManager.GetInstance().Initialize();

        // Overwrites any UICanvas set in the inspector with the object named "UICanvas", which
        // every later Find depends on.
        UICanvas = GameObject.Find("UICanvas").transform;

        PureSingleton<EffectAction>.instance.Initialize(UICanvas);

        JiaZiCanvas = GameObject.Find("Canvas").transform;

        // Muen and UIScene1 are searched under this object's own transform, while the buttons are
        // searched under UICanvas.
        Muen = transform.Find("UIScene1/UILobby/Menu");
        UIScene1 = transform.Find("UIScene1");

		

		Btn_Photo = UICanvas.Find("UIScene1/UILobby/bottomPanel/Btn_Photo").GetComponent<Button>();
        Btn_shop = UICanvas.Find("UIScene1/UILobby/bottomPanel/Btn_shop").GetComponent<Button>();
        Btn_notice = UICanvas.Find("UIScene1/UILobby/Menu/menu/Btn_notice").GetComponent<Button>();
        Btn_ranking = UICanvas.Find("UIScene1/UILobby/Menu/menu/Btn_ranking").GetComponent<Button>();
        Btn_set = UICanvas.Find("UIScene1/UILobby/Menu/menu/Btn_set").GetComponent<Button>();
        Btn_homeland = UICanvas.Find("UIScene1/UILobby/bottomPanel/Btn_homeland").GetComponent<Button>();
        Btn_HeadInfor = UICanvas.Find("UIScene1/HeadCanvas/HeadPanel/Btn_HeadInfor").GetComponent<Button>();

        Btn_upgradeBox = UICanvas.Find("UIScene1/UILobby/bottomPanel/Btn_upgradeBox").GetComponent<Button>();
        Btn_muen = UICanvas.Find("UIScene1/UILobby/Menu/Btn_muen").GetComponent<Button>();
        Btn_Race = UICanvas.Find("UIScene1/UILobby/bottomPanel/Btn_Race").GetComponent<Button>();

        Btn_hecheng = UICanvas.Find("UIScene1/BufferCanvas/Btn_hecheng").GetComponent<Button>();
        Btn_DoubleGold = UICanvas.Find("UIScene1/BufferCanvas/Btn_DoubleGold").GetComponent<Button>();
        Btn_DeBuff = UICanvas.Find("UIScene1/BufferCanvas/Btn_DeBuff").GetComponent<Button>();

        ani_gold = UIScene1.Find("HeadCanvas/HeadPanel/goldUI/gold").GetComponent<Animation>();
        ani_dia = UIScene1.Find("HeadCanvas/HeadPanel/diamondUI/dia").GetComponent<Animation>();

        HeadCanvas = UICanvas.Find("UIScene1/HeadCanvas");
		BufferCanvas = UICanvas.Find("UIScene1/BufferCanvas");
		// The red dots, shade, guide and countdown backgrounds are taken by child index, so
		// reordering children in these prefabs changes which object is used.
		MuenRed = Btn_muen.transform.GetChild(1);
		rankingRed = Btn_ranking.transform.GetChild(2);

        hecheng = Btn_hecheng.transform.Find("hecheng");
        jinbi = Btn_DoubleGold.transform.Find("jinbi");
        selfMotionbg = Btn_hecheng.transform.GetChild(3);
        doubleGoldbg = Btn_DoubleGold.transform.GetChild(3);

        shade = UICanvas.Find("UIScene1/UILobby").GetChild(1).gameObject;
		UICanvas.Find("UIScene1/HeadCanvas/HeadPanel/diamondUI/Btn_GoShop").GetComponent<Button>().onClick.AddListener(GoShop);
		UICanvas.Find("UIScene1/HeadCanvas/HeadPanel/goldUI/Btn_GoShop").GetComponent<Button>().onClick.AddListener(GoShop);

        // Captured before EnterScene moves the menu, so this is the resting position from the
        // scene layout.
        position = Muen.position;
        guide = Muen.transform.GetChild(2).GetChild(2);

		txt_doubleGold = doubleGoldbg.GetChild (0).GetComponent<Text> ();
		txt_selfMotion = selfMotionbg.GetChild (0).GetComponent<Text> ();


        Btn_shop.onClick.AddListener(ShowShop);
        Btn_set.onClick.AddListener(ShowSet);
        Btn_ranking.onClick.AddListener(ShowRanking);
        Btn_notice.onClick.AddListener(ShowNotice);

        Btn_homeland.onClick.AddListener(OpenHomeland);
        Btn_Photo.onClick.AddListener(Showphoto);

        Btn_upgradeBox.onClick.AddListener(ShowUpgradeBox);
        Btn_muen.onClick.AddListener(ShowMuen);

        Btn_HeadInfor.onClick.AddListener(ShowPlayerInfor);

        Btn_Race.onClick.AddListener(OpenRace);

        Btn_hecheng.onClick.AddListener(Automatic);
        Btn_DoubleGold.onClick.AddListener(DoubleGold);
        Btn_DeBuff.onClick.AddListener(Debuffer);

        shade.GetComponent<Button>().onClick.AddListener(ShadeCloseMuen);

        // Called once here so the labels are right before the first tick of the 1000 ms loop
        // registered below.
        ShowTime();

        PureSingleton<TimerManager>.instance.doLoop(1000, ShowTime);

        // With its default arguments JieSuoBtn only greys locked icons and unlocks nothing.
        JieSuoBtn();

        // Click and Btn_home come from serialized fields, not from a lookup in Init, so they must
        // be set in the inspector.
        ClickPos = Click.transform.position;
        homePos = Btn_homeland.transform.position;

		ShowState ();

        ShowEffectGold();

        // The first call only sets isDengLu; each later Init plays the "zhuanchangKAI" effect
        // instead.
        if (PureSingleton<DataManager>.instance.isDengLu)
        {
			PureSingleton<EffectAction>.instance.CreatEffectOnce("zhuanchangKAI", 0.9f, true);
        }
        else PureSingleton<DataManager>.instance.isDengLu = true;
    }

	/// <summary>
	/// The debuff button shows only when moodvalue is below 20: 19 shows it, 20 hides it.
	/// </summary>
	public void ShowState()
	{
		if (PureSingleton<DataManager>.instance.CurRole.moodvalue < 20)
		{
			Btn_DeBuff.gameObject.SetActive (true);
		}
		else
		{
			Btn_DeBuff.gameObject.SetActive (false);
		}
	}

    /// <summary>
    /// 进入场景动画，顶，右，中三个框
    /// </summary>
    public void EnterScene()
    {
        // Snaps the three panels to their off-screen anchors first, so WithinBtnMove always tweens
        // them in from outside instead of from wherever they were left.
        HeadCanvas.transform.position = UP.transform.position;
        BufferCanvas.transform.position = Right.transform.position;
        Muen.transform.position = Left.transform.position;
        WithinBtnMove();
        BtnMove();

		ShowRankingRed ();

    }

	/// <summary>
	/// 排名红点
	/// </summary>
	public void ShowRankingRed()
	{
		// Both red dots show if any one of the three DataManager ranking flags is set, and hide
		// only when all three are clear.
		if (PureSingleton<DataManager>.instance.iszuanshi ||
			PureSingleton<DataManager>.instance.ismeili ||
		    PureSingleton<DataManager>.instance.isjifen) 
		{
			MuenRed.gameObject.SetActive (true);
			rankingRed.gameObject.SetActive (true);
		} else 
		{
			MuenRed.gameObject.SetActive (false);
			rankingRed.gameObject.SetActive (false);
		}
	}


    /// <summary>
    /// 播放金币加一动画
    /// </summary>
    public void PlayGold()
    {
        // PlayGold and PlayDia both play the same clip name, "suofangAni", on their own Animation
        // components.
        ani_gold.Play("suofangAni");
    }

    /// <summary>
    /// 播放钻石加一动画
    /// </summary>
    public void PlayDia()
    {
        ani_dia.Play("suofangAni");
    }


    /// <summary>
    /// 判断自己是否在TOP3
    /// </summary>
    public void JudgeRanking()
    {
		// selfRanking entries 0, 1 and 2 are compared with the ranks stored on CurRole. A flag is
		// set only for a top-three rank that is smaller than the stored one: stored 5 and new 2
		// sets it, stored 2 and new 2 does not. Flags are never cleared here. The stored ranks are
		// overwritten after the comparisons, so moving those writes earlier would stop any flag
		// from being set.
		int zuanshirank = PureSingleton<DataManager>.instance.selfRanking[0];//钻石
        int meilizhirank = PureSingleton<DataManager>.instance.selfRanking[1];//魅力
        int jifenrank = PureSingleton<DataManager>.instance.selfRanking[2];//竞技
        if (zuanshirank <= 3 && zuanshirank < PureSingleton<DataManager>.instance.CurRole.zuanshiranking)
        {
            PureSingleton<DataManager>.instance.iszuanshi = true;
        }
        if (meilizhirank <= 3 && meilizhirank < PureSingleton<DataManager>.instance.CurRole.meilizhiranking)
        {
            PureSingleton<DataManager>.instance.ismeili = true;
        }
        if (jifenrank <= 3 && jifenrank < PureSingleton<DataManager>.instance.CurRole.jifenranking)
        {
            PureSingleton<DataManager>.instance.isjifen = true;
        }
        PureSingleton<DataManager>.instance.CurRole.zuanshiranking = zuanshirank;
        PureSingleton<DataManager>.instance.CurRole.meilizhiranking = meilizhirank;
        PureSingleton<DataManager>.instance.CurRole.jifenranking = jifenrank;
    }

    #endregion

    #region 打开窗口

    /// <summary>
    /// The backdrop is opened before the hint, both under LevelOne.
    /// </summary>
    public void Hint(string hint, int leve)
    {
        WindowManager.GetInstance().Open<UIFewBlackBG>(LevelOne);
        WindowManager.GetInstance().Open<UIHint>(LevelOne).Init(hint, leve);
    }

    /// <summary>
    /// The backdrop goes under LevelOne and the box hint under LevelTwo.
    /// </summary>
    public void BoxHint()
    {
        WindowManager.GetInstance().Open<UIFewBlackBG>(LevelOne);
        UIUpgradeBoxHint uiupgradeboxhint = WindowManager.GetInstance().Open<UIUpgradeBoxHint>(LevelTwo).Init();
        WinPopout.GetInstance().WinDoScale(uiupgradeboxhint.transform);
    }

    public void OpenXiangZiYu()
    {
        WindowManager.GetInstance().Open<UIxiangziyu>(LevelOne).Init();
    }

    public void OpenUISelectRole()
    {
        WindowManager.GetInstance().Open<UISelectRole>(LevelOne).Init();

    }
    public void OpenUISManHua()
    {
        WindowManager.GetInstance().Open<UIManHua>(LevelOne).Init();
    }

    public void OpenUINewPlayerGuide(int step)
    {

        WindowManager.GetInstance().Open<UINewPlayerGuide>(LevelOne).Init(step);

    }

    public void OpenUIBox()
    {
        WindowManager.GetInstance().Open<UINewPlayerGuide>(LevelOne).GuideBox();

    }

    public void OpenUINewPlayerMask(int step)
    {
        WindowManager.GetInstance().Open<UINewPlayerMask>(LevelTwo).Init(step);
    }


    public void OpenGaiNickName(UIPlayerInfor uIPlayerInfor)
    {
        WindowManager.GetInstance().Open<UIFewBlackBG>(LevelOne);
        UIAmendNickName uIAmendNickName = WindowManager.GetInstance().Open<UIAmendNickName>(LevelOne).Init(uIPlayerInfor);
        WinPopout.GetInstance().WinDoScale(uIAmendNickName.transform);
    }

    /// <summary>
    /// 打开提示
    /// </summary>
    /// <param name="hint"></param>
    public void ErrorHint(string hint)
    {
        // Unlike Hint, this goes through PopUpWindows, parented to LevelTwo, with the error sound.
        AudioController.Instance.SoundPlay("错误提示音");
        PureSingleton<PopUpWindows>.instance.Hint(hint, LevelTwo);
    }


    /// <summary>
    /// Items with CfgId above 1100 are ignored: 1101 opens nothing and no backdrop is shown.
    /// </summary>
    public void OpenUIShowDog(DBItem dBItem)
    {
        if (dBItem.CfgId > 1100)
        {
            return;
        }
        WindowManager.GetInstance().Open<UIFewBlackBG>(LevelTwo);
        UIShowDog uIShowDog = WindowManager.GetInstance().Open<UIShowDog>(LevelTwo).Init(dBItem);
        WinPopout.GetInstance().WinDoScale(uIShowDog.transform);

    }

    public void OpenUIShowShiPin(DBItem dBItem, string jiacheng)
    {
        WindowManager.GetInstance().Open<UIFewBlackBG>(LevelTwo);
        UIShowShiPin uIShowShiPin = WindowManager.GetInstance().Open<UIShowShiPin>(LevelTwo).Init(dBItem, jiacheng);
        WinPopout.GetInstance().WinDoScale<UIShowCat>(uIShowShiPin.transform);
    }


    public void DogHint(string txt)
    {
        PureSingleton<PopUpWindows>.instance.DogHint(UIScene1, txt);
    }

    public void OnShareClick(DBItem dBItem = null)
    {
        WindowManager.GetInstance().Open<UIShare>(LevelOne).Init(dBItem);
    }
    #endregion

    #region 按钮位移动画
    /// <summary>
    /// 外部进出对应按钮动画
    /// </summary>
    public void OuterBtnMove()
    {
        // Sends the head, buffer and menu panels to their off-screen anchors over 0.5 s; used
        // before full-screen windows and the race scene load.
        HeadCanvas.transform.DOMove(UP.transform.position, 0.5f).SetEase(Ease.OutQuart);
        BufferCanvas.transform.DOMove(Right.transform.position, 0.5f).SetEase(Ease.OutQuart);
        Muen.transform.DOMove(Left.transform.position, 0.5f).SetEase(Ease.OutQuart);
    }

    /// <summary>
    /// 内部进出对应按钮动画
    /// </summary>
    public void WithinBtnMove()
    {
        // Mirror of OuterBtnMove, bringing the three panels to their on-screen anchors with the
        // same 0.5 s OutQuart ease.
        HeadCanvas.transform.DOMove(UpLocation.transform.position, 0.5f).SetEase(Ease.OutQuart);
        BufferCanvas.transform.DOMove(RightLocation.transform.position, 0.5f).SetEase(Ease.OutQuart);
        Muen.transform.DOMove(LeftLocation.transform.position, 0.5f).SetEase(Ease.OutQuart);
    }

    /// <summary>
    /// Resets the two buttons to their Init positions, then tweens them to the btn4 and btn5
    /// anchors over 0.25 s.
    /// </summary>
    public void BtnMove()
    {
        Click.position = ClickPos;
        Btn_home.position = homePos;
        Click.DOMove(btn4.position, 0.25f);
        Btn_homeland.transform.DOMove(btn5.position, 0.25f);
    }

    #endregion

    #region Set

    /// <summary>
    /// Both head-panel shop buttons use this, so they share ShowShop's open-window check.
    /// </summary>
    void GoShop()
    {
		ShowShop ();
    }

 

    //按钮是否解锁
    public void JieSuoBtn(bool isjiesuo = false, int index = 0)
    {
        // Homeland stays grey while step is at most 10 or doggrade is below 6; race stays grey
        // while step is below 15 or doggrade is below 7. For example, step 12 with doggrade 6
        // greys only the race icon. These checks never restore colour: only isjiesuo with index 1
        // (homeland) or 2 (race) sets the material back to null, the Image default.
        if (PureSingleton<DataManager>.instance.CurRole.step <= 10 || PureSingleton<DataManager>.instance.CurRole.doggrade < 6)
        {
            Btn_homeland.transform.Find("icon_home").GetComponent<Image>().material = Resources.Load<Material>("Materials/ImageGreyShaderBtn");
        }
        if (PureSingleton<DataManager>.instance.CurRole.step < 15 || PureSingleton<DataManager>.instance.CurRole.doggrade < 7)
        {
            Btn_Race.transform.Find("icon_race").GetComponent<Image>().material = Resources.Load<Material>("Materials/ImageGreyShaderBtn");
        }

        if (isjiesuo)
        {
            if (index == 1)
            {
                Btn_homeland.transform.Find("icon_home").GetComponent<Image>().material = null;
            }
            if (index == 2)
            {
                Btn_Race.transform.Find("icon_race").GetComponent<Image>().material = null;
            }
        }
    }

    //自动合成

    void Automatic()
    {
        // A positive hechengtime means auto-merge is already running, so a click only shows a hint
        // and does not restart the timer.
        if (PureSingleton<DataManager>.instance.hechengtime > 0)
        {
            AudioController.Instance.SoundPlay("错误提示音");
            PureSingleton<PopUpWindows>.instance.Hint("自动合成中...", UICanvas);
        }
        else
        {
            AudioController.Instance.SoundPlay("OpenWin");
            OnAdFinishedAuto();

        }
    }

    /// <summary>
    /// Sets the countdown to 120 seconds, which ShowTime displays, and starts the merge through
    /// Timer.
    /// </summary>
    public void OnAdFinishedAuto()
    {
        PureSingleton<DataManager>.instance.hechengtime = 120;
        MonoSingletion<Timer>.Instance.AutomationDog();
    }


    //双倍金币

    void DoubleGold()
    {


        // A positive doublegoldtime means the bonus is already active; otherwise FinishedEvent is
        // reset to 0 before the bonus starts.
        if (PureSingleton<DataManager>.instance.doublegoldtime > 0)
        {
            AudioController.Instance.SoundPlay("错误提示音");
            PureSingleton<PopUpWindows>.instance.Hint("双倍金币中...", UICanvas);
        }
        else
        {
            AudioController.Instance.SoundPlay("OpenWin");
            PureSingleton<DataManager>.instance.FinishedEvent = 0;
            OnAdFinishedDoubleGold();

        }
    }

    /// <summary>
    /// 进入场景时双倍金币是否显示
    /// </summary>
    public void ShowEffectGold()
    {
        // When time remains, creates the effect, parents it to the double-gold button and resets
        // its local scale and position so it sits on the button. Otherwise the stored effect is
        // destroyed.
        if (PureSingleton<DataManager>.instance.doublegoldtime > 0)
        {
            DoubleEffect = PureSingleton<EffectAction>.instance.CreatEffect("shuangbeijinbi", true);
            DoubleEffect.transform.SetParent(Btn_DoubleGold.transform);
            DoubleEffect.transform.localScale = Vector3.one;
            DoubleEffect.transform.localPosition = Vector3.zero;
        }
        else
        {
            Destroy(DoubleEffect);
        }
    }

    /// <summary>
    /// 双倍金币开启
    /// </summary>
    public void OnAdFinishedDoubleGold()
    {
        // GameControl's state update runs before the timer is set to 300 seconds; ShowEffectGold
        // then sees a positive time and attaches the effect.
        MonoSingletion<GameControl>.Instance.UpdateDoubleGoldState();
        PureSingleton<DataManager>.instance.doublegoldtime = 300;

        ShowEffectGold();

    }

    /// <summary>
    /// 显示个人信息
    /// </summary>
    void ShowPlayerInfor()
    {
        // Opens the Black backdrop before the player info window, then scales the window in.
        AudioController.Instance.SoundPlay("OpenWin");
        WindowManager.GetInstance().Open<Black>(LevelOne);
        UIPlayerInfor uIPlayerInfor = WindowManager.GetInstance().Open<UIPlayerInfor>(LevelOne).Init();
        WinPopout.GetInstance().WinDoScale(uIPlayerInfor.transform);
    }


    /// <summary>
    /// 动态显示时间
    /// </summary>
    void ShowTime()
    {
        // Each timer is checked on its own: a positive value shows the countdown background with
        // the formatted time, and exactly zero shows the idle icon with an empty label. A negative
        // value matches neither branch and leaves the display as it was.
        if (PureSingleton<DataManager>.instance.hechengtime > 0)
        {
            selfMotionbg.gameObject.SetActive(true);
            hecheng.gameObject.SetActive(false);
            txt_selfMotion.text = DownTime(PureSingleton<DataManager>.instance.hechengtime);
        }

        if (PureSingleton<DataManager>.instance.hechengtime == 0)
        {
            selfMotionbg.gameObject.SetActive(false);
            hecheng.gameObject.SetActive(true);
            txt_selfMotion.text = "";
        }

        if (PureSingleton<DataManager>.instance.doublegoldtime > 0)
        {
            jinbi.gameObject.SetActive(false);
            doubleGoldbg.gameObject.SetActive(true);
            txt_doubleGold.text = DownTime(PureSingleton<DataManager>.instance.doublegoldtime);
        }
        if (PureSingleton<DataManager>.instance.doublegoldtime == 0)
        {
            doubleGoldbg.gameObject.SetActive(false);
            jinbi.gameObject.SetActive(true);
            txt_doubleGold.text = "";
        }
    }



    /// <summary>
    ///显示目录菜单
    /// </summary>
    public void ShowMuen()
    {
        // Toggles on isOpen. Opening shows and enables the shade, then slides the menu to location
        // with an OutBack overshoot. Closing hides the shade, closes the settings, rankings and
        // notice windows, and slides the menu back. The step-7 guide check runs after either
        // branch.
        AudioController.Instance.SoundPlay("OpenWin");

        if (isOpen == false)
        {
            shade.SetActive(true);

			Muen.transform.DOMove(location.transform.position, 0.5f).SetEase(Ease.OutBack);
			shade.GetComponent<Button>().enabled = true;
            isOpen = true;
        }
        else
        {
            shade.SetActive(false);
            WindowManager.GetInstance().Close<UISet>();

			WindowManager.GetInstance().Close<UIRankings>();
			WindowManager.GetInstance().Close<UINotice>();                                                 
			Muen.transform.DOMove(position,0.3f);
            isOpen = false;
            isShowMuen = true;
        }
        if (PureSingleton<DataManager>.instance.CurRole.step == 7)
        {
            WindowManager.GetInstance().Get<UIFrontGuide>().Init(8);
        }
    }
    
    


    /// <summary>
    /// Same close path as ShowMuen, but it also disables the shade button and plays the close
    /// sound.
    /// </summary>
    public void ShadeCloseMuen()
    {
        if (!isShowMuen)
        {
            return;
        }
        AudioController.Instance.SoundPlay("CloseWin");
        shade.GetComponent<Button>().enabled = false;
        shade.SetActive(false);
        WindowManager.GetInstance().Close<UISet>();
        WindowManager.GetInstance().Close<UIRankings>();
        WindowManager.GetInstance().Close<UINotice>();
        Muen.transform.DOMove(position, 0.3f);

        isOpen = false;
        isShowMuen = true;
    }

    /// <summary>
    /// Removes itself from TimerManager, so the menu slide to location over 0.2 s runs once, then
    /// re-enables the shade button.
    /// </summary>
    void Ball()
    {
        PureSingleton<TimerManager>.instance.clearTimer(Ball);
        Muen.DOMove(new Vector3(location.position.x, location.position.y, location.position.z), 0.2f);
        shade.GetComponent<Button>().enabled = true;
    }

    public void ShowRawImage(Transform RawImage, bool isShow)
    {
        RawImage.gameObject.SetActive(isShow);
    }



    #endregion

    #region 需要跳转至新场景按钮

    /// <summary>
    /// Uses the same locked condition as JieSuoBtn's homeland check. On unlock it copies isman to
    /// DataManager, swaps UIScene1 for UIScene2, sets intCanves to 2, switches from the main camera
    /// to the home camera, turns on multi-touch and hides GameControl's Canvas before
    /// HomeManger.EnterScene runs.
    /// </summary>
    public void OpenHomeland()
    {
        if (PureSingleton<DataManager>.instance.CurRole.step <= 10 || PureSingleton<DataManager>.instance.CurRole.doggrade < 6)
        {
            AudioController.Instance.SoundPlay("错误提示音");
            PureSingleton<PopUpWindows>.instance.Hint("升级至六级狗狗可以解锁", UICanvas);
        }
        else
        {
            PureSingleton<DataManager>.instance.isman = MonoSingletion<GameControl>.Instance.isman;
            AudioController.Instance.SoundPlay("OpenWin");

            MonoSingletion<GameControl>.Instance.UIScene1.gameObject.SetActive(false);
            MonoSingletion<GameControl>.Instance.UIScene2.gameObject.SetActive(true);

            PureSingleton<DataManager>.instance.intCanves = 2;
            MonoSingletion<GameControl>.Instance.MainCamera.SetActive(false);
            MonoSingletion<HomeManger>.Instance.HomeCamera.gameObject.SetActive(true);
            MonoSingletion<HomeManger>.Instance.ShowEffect(true);
            Input.multiTouchEnabled = true;
            MonoSingletion<GameControl>.Instance.Canvas.gameObject.SetActive(false);

            MonoSingletion<HomeManger>.Instance.EnterScene();

        }


    }

	/// <summary>
	/// Opens the Black backdrop and the UIJianKang window, then scales the window in.
	/// </summary>
	void Debuffer()
	{
        AudioController.Instance.SoundPlay("OpenWin");
        WindowManager.GetInstance().Open<Black>(LevelOne);
        UIJianKang uijiankang = WindowManager.GetInstance().Open<UIJianKang>(LevelOne).Init();
        WinPopout.GetInstance().WinDoScale(uijiankang.transform);
    }

    /// <summary>
    /// Returns at once once LoadScence has set isdianjiRace, so repeated clicks during the
    /// transition start no second load. Otherwise it uses the same locked condition as JieSuoBtn's
    /// race check.
    /// </summary>
    public void OpenRace()
    {
        if (isdianjiRace)
        {
            return;
        }
        if (PureSingleton<DataManager>.instance.CurRole.step < 15 || PureSingleton<DataManager>.instance.CurRole.doggrade < 7)
        {
            AudioController.Instance.SoundPlay("错误提示音");
            PureSingleton<PopUpWindows>.instance.Hint("升级至七级狗狗可以解锁", UICanvas);
        }
        else
        {
            PureSingleton<EffectAction>.instance.CreatEffect("zhuanchang", true);
            AudioController.Instance.SoundPlay("zhuanchang");
            StartCoroutine(LoadScence());


        }



    }

    /// <summary>
    /// Set only by LoadScence.
    /// </summary>
    bool isdianjiRace;

    /// <summary>
    /// Before the 0.3 s wait it sets the guard flag, moves the panels off screen, stores isman and
    /// intCanves 3, clears TimerManager's timers and the pool, and sets IsGoHome. Only then does it
    /// load "Race" with LoadSceneAsync in single mode, which replaces the current scene.
    /// </summary>
    IEnumerator LoadScence()
    {
        isdianjiRace = true;
        OuterBtnMove();
        PureSingleton<DataManager>.instance.isman = MonoSingletion<GameControl>.Instance.isman;
        PureSingleton<DataManager>.instance.intCanves = 3;
        AudioController.Instance.SoundPlay("OpenWin");
        PureSingleton<TimerManager>.instance.clearAllTimer();

        PoolManager.Instance.ClearPool();
        PureSingleton<DataManager>.instance.IsGoHome = true;
        yield return new WaitForSeconds(0.3f);
        SceneManager.LoadSceneAsync("Race");
    }

    /// <summary>
    /// Needs a CanvasGroup on the object; zero alpha hides it, and the other two settings stop it
    /// taking clicks while hidden.
    /// </summary>
    void Hide(GameObject conceal)
    {
        conceal.GetComponent<CanvasGroup>().alpha = 0;
        conceal.GetComponent<CanvasGroup>().interactable = false;
        conceal.GetComponent<CanvasGroup>().blocksRaycasts = false;
    }

    #region UI
    //打开各种UI按钮
    public void ShowUpgradeBox()
    {
        // Black backdrop first, then the upgrade box window with a scale-in.
        AudioController.Instance.SoundPlay("OpenWin");
        WindowManager.GetInstance().Open<Black>(LevelOne);
        UIUpgradeBox uIUpgradeBox = WindowManager.GetInstance().Open<UIUpgradeBox>(LevelOne).Init();
        WinPopout.GetInstance().WinDoScale(uIUpgradeBox.transform);
    }

    /// <summary>
    /// The task window opens only when WindowManager._windows holds at most one window, while
    /// ShowShop requires none.
    /// </summary>
    public void ShowTask()
    {
        if (WindowManager._windows.Count > 1)
        {
            return;
        }
        AudioController.Instance.SoundPlay("OpenWin");
        WindowManager.GetInstance().Open<UITask>(LevelOne).Init();
    }

    private void ShowRanking()
    {
        AudioController.Instance.SoundPlay("OpenWin");
        UIRankings rankings = WindowManager.GetInstance().Open<UIRankings>(LevelOne).Init(1);
        WinPopout.GetInstance().WinDoScale(rankings.transform);
    }

    private void ShowSet()
    {
        AudioController.Instance.SoundPlay("OpenWin");
        UISet uiSet = WindowManager.GetInstance().Open<UISet>(LevelOne).Init();
        WinPopout.GetInstance().WinDoScale(uiSet.transform);
    }

    private void ShowNotice()
    {
        AudioController.Instance.SoundPlay("OpenWin");
        UINotice uiNotice = WindowManager.GetInstance().Open<UINotice>(LevelOne).Init();
        WinPopout.GetInstance().WinDoScale(uiNotice.transform);
    }

    /// <summary>
    /// Returns if any window is open: with one window open the shop stays shut, though ShowTask
    /// would still open. Otherwise the panels move off screen before the shop opens.
    /// </summary>
    public void ShowShop()
    {
        if (WindowManager._windows.Count >= 1)
        {
            return;
        }
		OuterBtnMove ();
        AudioController.Instance.SoundPlay("OpenWin");
        WindowManager.GetInstance().Open<UIShop>(LevelOne).Init();
    }

    /// <summary>
    /// Unlike ShowShop, this has no open-window check before moving the panels off screen and
    /// opening the photo window.
    /// </summary>
    public void Showphoto()
    {
        AudioController.Instance.SoundPlay("OpenWin");
		OuterBtnMove ();
        WindowManager.GetInstance().Open<UICatPhotoes>(LevelOne).Init();
    }
    #endregion

    #region 通用

    /// <summary>
    /// Subtracts one before splitting into minutes and seconds, each padded to two digits: 120
    /// gives 119, then "01:59"; 300 gives "04:59"; 1 gives "00:00". Above 99 minutes the minute
    /// part shows three digits.
    /// </summary>
    private string DownTime(int Countdown)
    {
        Countdown--;
        int minute = Countdown / 60;
        int second = Countdown - 60 * minute;
        return string.Format("{0}:{1}", minute.ToString("D2"), second.ToString("D2"));
    }

    private void RankingRed()
    {
    }
    #endregion
}
#endregion
