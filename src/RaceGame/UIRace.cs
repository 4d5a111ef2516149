/*
 * Runs the race screen and decides what its buttons do. Start builds the race scene under
 * sceneNote, looks up the UI by path, wires the buttons, shows the top three ranked dogs, spawns
 * the player's dog and starts a gold tick every 3 seconds. Begin locks navigation and starts a
 * race. Three thousand milliseconds later DaoJishiRace hands the dogs to Skill.instance, and
 * RaceShengLi ends the race, updates the stored data and unlocks the buttons. Update advances each
 * timer in TimerManager.timerList every frame, keeps MyTab over the player's dog and flies any
 * thrown skill at the opponent. Leaving for another scene clears the timers first, then loads the
 * scene after a short delay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace RaceGame
{
    /// <summary>
    /// MonoBehaviour singleton for the race screen. Many fields are filled by Start through Find
    /// calls, so methods that use them must not run before Start.
    /// </summary>
    public class UIRace : MonoSingletion<UIRace>
    {
        /// <summary>
        /// 是否可以点击引用
        /// </summary>
        public bool IsCanClick = true;
        #region Button

        private Button Btn_start;        //开始
        private Button Btn_return;       //返回
        private Button Btn_homeland;     //家园

        private Button Btn_Shop;            //商店

        #endregion

        #region Transform + Vector3

        /// <summary>
        /// ShowMyTab adds this to the projected dog position, so MyTab sits 0.3 units above the
        /// point under the dog.
        /// </summary>
        private Vector3 offect = new Vector3(0, 0.3f, 0);
        public Transform birth1;                            //我方出生点
        public Transform birth2;                            //对手出生点
        public Transform note;                              //场景里的base根节点
        public Transform FrontNote;                         //展示物品节点
        public Animator _animator;                          //animator

        private Transform down;                             //底部背包区域出现定位

        private Transform bottomPaneNote;                   //底部背包区域隐藏定位

        private Transform bottomPanel;                      // 底部移动面板

        public Transform AiXinUI;                           // 爱心区域
        /// <summary>
        /// Begin resets this to 0 at the start of every race.
        /// </summary>
        public double awakeNum;                              //副属性附加精神

        #region 头部区域

        private Transform gold;                             //金币icon
        private Text txt_Gold;                              //金币数量

        private Text txt_Dia;                              //钻石数量

        private Text txt_CharmValue;                        //魅力值

        private Text txt_moodNum;                           //心情值数量

        private Slider moodSlider;                          //心情值滑动条

        /// <summary>
        /// Start copies this once from CurRole.earnings, and each GetGold tick adds it to goldnum.
        /// A later change to CurRole.earnings takes effect only after the scene is loaded again.
        /// </summary>
        private double Earnings;                            //每3秒钟获得金币数量

        #endregion

        public Transform Btn6;                              //顶部弹出位置
        public Transform Btn7;                              //顶部弹出位置
        public int Newquanshu;                              //每局对战数
        public Transform LevelOne;
        public Transform LevelTwo;
        public Transform LevelThree;

        public Transform sceneNote;                              //场景节点

        #endregion

        #region GameObject

        public GameObject raceScene;

        #region Camera

        public Camera UICamera;                             //主摄像机
        public Camera RaceCamera;                           //对战摄像机

        #endregion

        #region Transform

        public Transform UICanvas;                          //画布
        public Transform yimanMask;                         //右边遮罩
        #endregion

        #region Animation

        public Animation ani_gold;

        #endregion
        #endregion

        #region 动画资源

        private Transform GoldBirth;                        //金币出生点
        private Vector3 GoldBirthPos;
        private Transform target;                           //金币目标

        #endregion

        #region 出场动画

        public Transform race;                               //赛道
        public Transform goujia;                              //狗舍
        private Vector3 RacePos;
        private Vector3 JiaZiPos;
        public Transform UP;                                 //顶部弹出
        public Transform UpLocation;
        public Transform HeadCanvas;
        #endregion

        public Transform ShowQuanshu;                     //赛道圈数
        private Text txt_tmes;                            //显示圈数
        public GameObject xinzengquanshu;                 //新增圈数
        private AsyncOperation aync;                      //异步加载
        public  GameObject MyObj;                         //我的狗
        public  float   MySpeed;                          //我的狗速
        public float opponentSpeed;                       //对手狗速
        public  GameObject opponent;                      //对手

        /// <summary>
        /// 我的粒子
        /// </summary>
        public GameObject mySaipaoyanwu;

        public int _Mycfgid;                               //我狗的cfgid
        public XRace _opponentxRace;                       //竞技场对手数据
        /// <summary>
        /// Begin sets this to true and DaoJishiRace sets it back to false, so it is true for the
        /// 3000 ms countdown.
        /// </summary>
        public bool isdaojishi = false;                    //是否播放倒计时

       

        bool isJiaSu = false;                             //是否加速
        /// <summary>
        /// Begin sets this to true and RaceShengLi sets it to false.
        /// </summary>
        private bool isRace = false;                      //是否正在比赛
        GameObject pro;
        /// <summary>
        /// Holds the skill id of the object in flight, so Update knows which Skill effect to
        /// trigger when it reaches the opponent.
        /// </summary>
        private int skillCfgid;                           //技能Cfgid
        /// <summary>
        /// Not null only while a thrown skill object is flying. Update steers it and destroys it
        /// when it arrives.
        /// </summary>
        private GameObject skillMove;

        private float time;                               //道具倒计时

        /// <summary>
        /// The first accepted click on Return or ReturnHomeland sets this, and nothing here clears
        /// it. Only one scene load can start from this screen.
        /// </summary>
        private bool isdianji = false;                    //是否连续点击按钮

        private AsyncOperation ayncJiaZi;                 //加载异步对象
        /// <summary>
        /// 第一名狗
        /// </summary>
        private GameObject firstDog;
        /// <summary>
        /// 第二名狗
        /// </summary>
        private GameObject secondDog;
        /// <summary>
        /// 第三名狗
        /// </summary>
        private GameObject thirdDog;
        /// <summary>
        /// 我的竞技场数据
        /// </summary>
        public Transform MyTab;
        /// <summary>
        /// 技能容器
        /// </summary>
        private Transform skillContent;
        /// <summary>
        /// 增加金币的倍数
        /// </summary>
        public int GoldCoefficient = 1;
        /// <summary>
        /// Loads "ScenePre/race" from Resources and parents it to sceneNote at the local origin.
        /// This must run before any raceScene.transform.Find, because the birth points, FrontNote
        /// and GoldBirth live inside that prefab.
        /// </summary>
        private void CreatScene()
        {
            raceScene = Instantiate(Resources.Load<GameObject>("ScenePre/race"));
            raceScene.transform.SetParent( sceneNote.transform);
            raceScene.transform.localPosition = Vector3.zero;
        }
        /// <summary>
        /// The order of steps matters. The managers are initialized first, then the scene prefab is
        /// created, then the lookups that depend on it run. ShowForefront runs only after
        /// FrontNote, yimanMask and UICanvas are available.
        /// </summary>
        public void Start()
        {
            WindowManager.GetInstance().Initialize();
            GlobalManager.GetInstance().Initialize(LevelOne, LevelTwo, LevelThree);
            Earnings = DataManager.instance.CurRole.earnings;
            CreatScene();
            #region 底部坐标刷新

            Btn_start = transform.Find("bottomPanel/Btn_start").GetComponent<Button>();
            Btn_return = transform.Find("bottomPanel/Btn_return").GetComponent<Button>();
            Btn_homeland = transform.Find("bottomPanel/Btn_homeland").GetComponent<Button>();

            // The mask that signals the full state is the fourth child of the return button.
            yimanMask = Btn_return.transform.GetChild(3);

            skillContent = transform.Find("skill/skill/Viewport/Content");

            transform.Find("HendPanel/Btn_HeadInfor/txt_nickname").GetComponent<Text>().text = DataManager.instance.CurRole.nickname;



            Btn_start.onClick.AddListener(SelectObj);
            Btn_return.onClick.AddListener(Return);
            Btn_homeland.onClick.AddListener(ReturnHomeland);



            FrontNote = raceScene.transform.Find("FrontNote").transform;
            down = transform.Find("down");
            bottomPanel = transform.Find("bottomPanel");
            bottomPaneNote = transform.Find("bottomPaneNote");

            #endregion

            #region 刷新UI

            transform.Find("bottomPanel/Btn_Shop").GetComponent<Button>().onClick.AddListener(GoShop);

            gold = transform.Find("HendPanel/HomegoldUI/gold");
            ani_gold = gold.GetComponent<Animation>();
            txt_Gold = transform.Find("HendPanel/HomegoldUI/GoldNum").GetComponent<Text>();
           

            txt_CharmValue = transform.Find("HendPanel/CharmValueUI/Num").GetComponent<Text>();
            txt_moodNum = transform.Find("HendPanel/AiXinUI/txt_moodNum").GetComponent<Text>();
            moodSlider = transform.Find("HendPanel/AiXinUI/MoodSlider").GetComponent<Slider>();

            // Places the three ranking dogs and their charm labels. It also shows yimanMask if
            // isman was already set before this scene loaded.
            ShowForefront();

            #endregion

            #region 实例化狗体

            DisposeAction.instance.CreareModel(DataManager.instance.CurRole.rolemodel, null);

            // The player's dog is built from the role's rzcfgid. Skill.instance.Init later
            // receives the same id.
            _Mycfgid = DataManager.instance.CurRole.rzcfgid;
            birth1 = raceScene.transform.Find("birth1").transform;
            birth2 = raceScene.transform.Find("birth2").transform;
            MyObj = InitScene.instance.InitDog(_Mycfgid);

            #endregion

            #region 心情（AiXin）

            ShowGold();
            ShowCharmValue();
            isJiaSu = false;

            transform.Find("HendPanel/HomegoldUI/Btn_GoShop").GetComponent<Button>().onClick.AddListener(GoShop);
            transform.Find("HendPanel/CharmValueUI/Btn_OpenWin").GetComponent<Button>().onClick.AddListener(GoMeiLi);

            AiXinUI = transform.Find("HendPanel/AiXinUI");
            AiXinUI.Find("Btn_OpenWin").GetComponent<Button>().onClick.AddListener(Goxnqing);
            ShowAiXin();
            #endregion

            // Calls GetGold every 3000 ms. clearAllTimer is called before every scene change in
            // this class, which also stops this loop.
            TimerManager.instance.doLoop(3000, GetGold);

            txt_tmes = ShowQuanshu.Find("txt_times").GetComponent<Text>();


            #region 入场动画

            // The starting positions are saved before EnterScene, so BtnMove can put race and
            // goujia back here each time before it tweens them.
            RacePos = race.position;
            JiaZiPos = goujia.position;

            EnterScene();

            
            #endregion

            Skill.instance.isSkill = false;

            #region 金币飞效果

            GoldBirth = raceScene.transform.Find("GoldBirth").transform;
            // Converts GoldBirth from the race camera's world space to the UI camera's world space
            // by going through screen coordinates. This is done only once, so ShowGoldMove uses
            // this point even if either camera moves later.
            Vector3 screenPos = this.RaceCamera.WorldToScreenPoint(GoldBirth.position);
            GoldBirthPos = UICamera.ScreenToWorldPoint(screenPos);

            // Points at the same header gold icon that is assigned to gold earlier in Start.
            target = transform.Find("HendPanel/HomegoldUI/gold");

            #endregion

            EffectAction.instance.Initialize(UICanvas);
            EffectAction.instance.InitRaceDog();

            EffectAction.instance.CreatEffectOnce("zhuanchangKAI", 0.9f);
        }

        #region 进场动画

        /// <summary>
        /// Snaps race and goujia back to their saved positions, then tweens them to Btn6 and Btn7
        /// over 0.25 s, so every call replays the same slide.
        /// </summary>
        public void BtnMove()
        {
            race.position = RacePos;
            goujia.position = JiaZiPos;
            race.DOMove(Btn6.position, 0.25f);
            goujia.transform.DOMove(Btn7.position, 0.25f);
        }

        #region 进入场景_退出场景

        /// <summary>
        /// 进入场景
        /// </summary>
        void EnterScene()
        {
            // The head bar is first placed at UP so that WithinBtnMove slides it from there to
            // UpLocation.
            HeadCanvas.transform.position = UP.transform.position;
            WithinBtnMove();
            BtnMove();
        }

        /// <summary>
        /// 顶部按钮移出
        /// </summary>
        public void OuterBtnMove()
        {
            // Tweens the head bar back to UP over 0.5 s with OutQuart easing. The leave-scene
            // paths call this before they load the next scene.
            HeadCanvas.transform.DOMove(UP.transform.position, 0.5f).SetEase(Ease.OutQuart);
        }

        /// <summary>
        /// 顶部按钮移入
        /// </summary>
        public void WithinBtnMove()
        {
            HeadCanvas.transform.DOMove(UpLocation.transform.position, 0.5f).SetEase(Ease.OutQuart);
        }

        #region 出去家园玩儿

        /// <summary>
        /// Slides the header out and then goes through ReturnHomeland, so the IsCanClick and
        /// isdianji checks still apply.
        /// </summary>
        public void GoPlayDog()
        {
            OuterBtnMove();
            ReturnHomeland();
        }

        /// <summary>
        /// Plays the transition effect and sound, then loads PlayDog. Unlike Return and
        /// ReturnHomeland, this path does not check IsCanClick or isdianji.
        /// </summary>
        public void GoHuiFu()
        {
            EffectAction.instance.CreatEffect("zhuanchang");
            AudioController.Instance.SoundPlay("zhuanchang");
            StartCoroutine(LoadPlayDogScence());
        }

        IEnumerator LoadPlayDogScence()
        {
            // These DataManager values are set before the load so the PlayDog scene can read them.
            DataManager.instance.jzid = 3;       //告诉服务器从哪里过来的
            DataManager.instance.intCanves = 4;
            DataManager.instance.PlayIndex = 4; //告诉服务器从哪里过来的
            // Timers are cleared before the 0.3 s wait, so the gold tick cannot fire while the
            // transition plays.
            TimerManager.instance.clearAllTimer();
            yield return new WaitForSeconds(0.3f);
            SceneManager.LoadSceneAsync("PlayDog");
        }

        #endregion


        #endregion

        #endregion

        #region 赛道信息

        /// <summary>
        /// 显示赛道圈数
        /// </summary>
        /// <param name="times"></param>
        public void ShowQuanShu(int times)
        {
            txt_tmes.text = times.ToString();
        }

        /// <summary>
        /// 显示新增圈数
        /// </summary>
        public void ShowEffect(bool isshow, double gold)
        {
            // Refreshes the gold text, starts the gold fly effect and shows the new-lap banner. A
            // 4000 ms one-shot timer then hides the banner. Each call schedules its own Delay, so
            // an earlier timer can hide a banner that a later call showed.
            ShowGold();
            ShowGoldMove(gold);
            xinzengquanshu.SetActive(isshow);
            TimerManager.instance.doOnce(4000, Delay);
        }

        /// <summary>
        /// 金币出现飞入金币罐
        /// </summary>
        public void ShowGoldMove(double goldNum)
        {
            // No gold popup is shown while any window is open.
            if (WindowManager._windows.Count != 0) return;

            GameObject goldLabel = Instantiate<GameObject>(Resources.Load<GameObject>("UI/RaceGold"));
            goldLabel.transform.SetParent(UICanvas);
            goldLabel.transform.localScale = Vector3.one;
            // The amount is shown with a leading "+" and formatted by ChangeChinese, the same
            // formatter ShowGold uses.
            goldLabel.transform.Find("Image/txt_gold").GetComponent<Text>().text = "+" + Transition.instance.ChangeChinese(goldNum);

            goldLabel.transform.position = GoldBirthPos;
            // The floating label is destroyed after 1 second, whatever happens to the effect
            // object.
            Destroy(goldLabel, 1f);
            //effect2
            GameObject moveEffect = EffectAction.instance.CreatEffectOnce("jinbiyidong", 0.6f);
            // The effect is parented to this UI root and then moved to GoldBirthPos. Its scale is
            // forced back to one after parenting.
            moveEffect.transform.SetParent(transform);
            moveEffect.transform.position = GoldBirthPos;
            moveEffect.transform.transform.localScale = Vector3.one;        //缩放不可
            BezierDrawLine bezierDrawLine = moveEffect.GetComponent<BezierDrawLine>();

            // The BezierDrawLine on the effect is initialized with the header gold icon transform
            // stored in gold.
            bezierDrawLine.Init(1, null, gold);
        }

        private void Delay()
        {
            xinzengquanshu.SetActive(false);
        }

        #endregion

        void GoShop()
        {
            AudioController.Instance.SoundPlay("OpenWin");
            // The shop opens on LevelOne without a backdrop and without the WinDoScale call the
            // other windows use.
            WindowManager.GetInstance().Open<UIShop>(LevelOne).Init();
        }

        /// <summary>
        /// 打开排行榜
        /// </summary>
        public void OpenRank()
        {
            // A Black window is opened on LevelTwo first, then the rankings window on the same
            // layer. The rankings window is initialized with 3, and its transform is passed to
            // WinDoScale.
            AudioController.Instance.SoundPlay("OpenWin");
            WindowManager.GetInstance().Open<Black>(LevelTwo);
            UIRankings window = WindowManager.GetInstance().Open<UIRankings>(LevelTwo).Init(3);
            WinPopout.GetInstance().WinDoScale(window.transform);
        }

        /// <summary>
        /// 打开玩法说明
        /// </summary>
        public void OpenUIExplain()
        {
            AudioController.Instance.SoundPlay("OpenWin");
            WindowManager.GetInstance().Open<Black>(LevelTwo);
            UIExplain window = WindowManager.GetInstance().Open<UIExplain>(LevelTwo).Init();
            WinPopout.GetInstance().WinDoScale(window.transform);
        }

        #region 进入魅力系统界面

        void GoMeiLi()
        {
            // Same pattern as OpenRank, but it uses UIFewBlackBG and the LevelOne layer.
            AudioController.Instance.SoundPlay("OpenWin");
            WindowManager.GetInstance().Open<UIFewBlackBG>(LevelOne);
            UIMeiLi window = WindowManager.GetInstance().Open<UIMeiLi>(LevelOne).Init();
            WinPopout.GetInstance().WinDoScale(window.transform);
        }

        #endregion

        #region 进入心情系统界面

        void Goxnqing()
        {
            // Same pattern as GoMeiLi, but it opens the mood window.
            AudioController.Instance.SoundPlay("OpenWin");
            WindowManager.GetInstance().Open<UIFewBlackBG>(LevelOne);
            UIXingQing window = WindowManager.GetInstance().Open<UIXingQing>(LevelOne).Init();
            WinPopout.GetInstance().WinDoScale(window.transform);
        }

        #endregion

        /// <summary>
        /// 返回家园
        /// </summary>
        public void ReturnHomeland()
        {
            // A race in progress blocks navigation with a hint.
            if (!IsCanClick)
            {
                GlobalManager.GetInstance().ErrorHint("比赛中...");
                return;
            }

            // Stops a second click from starting another load while the first one is waiting in
            // LoadScence.
            if (isdianji) return;
            isdianji = true;
            EffectAction.instance.CreatEffect("zhuanchang");
            AudioController.Instance.SoundPlay("zhuanchang");
            AudioController.Instance.SoundPlay("OpenWin");
            // Timers and the object pool are cleared before the header slides out, and the "Game"
            // scene is loaded 0.3 s later.
            TimerManager.instance.clearAllTimer();
            PoolManager.Instance.ClearPool();
            OuterBtnMove();
            StartCoroutine(LoadScence());
        }

        IEnumerator LoadScence()
        {
            // The delay gives the transition effect and the header tween time to start before the
            // scene changes.
            yield return new WaitForSeconds(0.3f);
            SceneManager.LoadSceneAsync("Game");
        }


        #region 获取收益每三秒

        /// <summary>
        /// 获取收益每三秒
        /// </summary>
        private void GetGold()
        {
            // Each tick adds Earnings to goldnum. For example, Earnings = 50 gives 50 gold every 3
            // s, which is 1000 per minute.
            DataManager.instance.CurRole.goldnum += Earnings;
            ShowGold();
            CreatBox();
        }

        private void CreatBox()
        {
            // Once isman is set, it stays set for the rest of this scene, and the check is
            // skipped.
            if (DataManager.instance.isman)
            {
                return;
            }
            int emptySlots = 0;
            // Reads keys 1 through Count, so DicItem must be keyed with consecutive numbers
            // starting at 1.
            for (int i = 1; i <= DataManager.instance.DicItem.Count; i++)
            {
                if (DataManager.instance.DicItem[i].cfgid == 0)
                {
                    emptySlots++;
                }

            }
            // Example: 3 empty slots with speedTime = 10 give mantime = 30, so a LiveJIaZitime of
            // 30 or more sets isman and shows the mask. With no empty slots mantime is 0, and any
            // LiveJIaZitime of 0 or more triggers it.
            double mantime = emptySlots * DataManager.instance.speedTime;
            if (DataManager.instance.LiveJIaZitime >= mantime)
            {
                DataManager.instance.isman = true;
                yimanMask.gameObject.SetActive(true);
            }
        }

        #endregion

        #region 显示金币

        /// <summary>
        /// 显示金币
        /// </summary>
        public void ShowGold()
        {
            // goldnum is formatted by ChangeChinese instead of plain ToString.
            txt_Gold.text = Transition.instance.ChangeChinese(DataManager.instance.CurRole.goldnum);
        }

        /// <summary>
        /// 显示魅力值
        /// </summary>
        public void ShowCharmValue()
        {
            // Charm value is shown as a plain integer string.
            txt_CharmValue.text = DataManager.instance.CurRole.charmvalue.ToString();
        }

        #endregion

        #region 显示心情（爱心）

        /// <summary>
        /// 显示心情（爱心）
        /// </summary>
        public void ShowAiXin()
        {
            int mood = DataManager.instance.CurRole.moodvalue;
            txt_moodNum.text = mood.ToString();
            // The slider gets the raw mood value, so its max value set in the editor decides how
            // full it looks.
            moodSlider.value = mood;

            // Below 20 mood, a warning effect is spawned on AiXinUI. Begin calls this method too,
            // so each low-mood race start adds one more effect. The threshold matches the one in
            // SelectObj.
            if (DataManager.instance.CurRole.moodvalue < 20)
            {
                EffectAction.instance.CreatEffect("xinqingzhidi", AiXinUI, 1f);
            }
        }

        #endregion

        #region 是否心情大于20能开始游戏

        /// <summary>
        /// 选择对手
        /// </summary>
        public void SelectObj()
        {
            // The same race lock as Return and ReturnHomeland.
            if (!IsCanClick)
            {
                GlobalManager.GetInstance().ErrorHint("比赛中...");
                return;
            }

            // With mood below 20, a race cannot be chosen. The go-play window opens instead.
            if (DataManager.instance.CurRole.moodvalue < 20)      //失败
            {
                OpenUIGoPlayDog();
                return;
            }
            AudioController.Instance.SoundPlay("OpenWin");
            // Opens the challenge window and slides the bottom panel to the down marker.
            WindowManager.GetInstance().Open<UIChallenge>(LevelOne).Init();         //打开选择界面
            BtnSetActive(true);
        }


        private void OpenUIGoPlayDog()
        {
            // A Black window is opened before the UIGoPlayDog window on LevelOne, and the window's
            // transform is passed to WinDoScale.
            WindowManager.GetInstance().Open<Black>(LevelOne);
            UIGoPlayDog display = WindowManager.GetInstance().Open<UIGoPlayDog>(LevelOne).Init();
            WinPopout.GetInstance().WinDoScale(display.transform);
        }

        #endregion


        #region 开始跑

        /// <summary>
        /// 开始跑
        /// </summary>
        public void Begin(List<DBSkill> cfgidSkill)
        {
            // The order of steps matters. The per-race values are reset before ShowSkill, because
            // ShowSkill may raise GoldCoefficient again. The opponent dog is created before the
            // countdown, and the race itself only starts when the 3000 ms timer calls
            // DaoJishiRace.
            AudioController.Instance.SoundPlay("bisaikaipao");
            // awakeNum and the gold multiplier are reset for each race before anything adds to it.
            awakeNum = 0;
            GoldCoefficient = 1;
           
            IsCanClick = false;                 //按钮不可点击
            // Slides the bottom panel out to bottomPaneNote while the race runs.
            BtnSetActive(false);

            isRace = true;
            ShowAiXin();

            InitScene.instance.OpponentDog(_opponentxRace);         //对手
            ShowSkill(cfgidSkill);

            // The countdown prefab is destroyed after 2.8 s, just before the 3000 ms timer starts
            // the race.
            GameObject daojishi = Instantiate<GameObject>(Resources.Load<GameObject>("UI/daojishi"));
            daojishi.transform.SetParent(LevelOne);
            daojishi.transform.localScale = (Vector3.one);
            daojishi.transform.localPosition = Vector3.zero;
            Destroy(daojishi, 2.8f);

            // The countdown effect is parented to UICanvas and centred at its local origin.
            GameObject Daojishieffect = EffectAction.instance.CreatEffectOnce("daojishieffect", 3f, false, 1f);
            Daojishieffect.transform.SetParent(UICanvas);
            Daojishieffect.transform.localScale = (Vector3.one);
            Daojishieffect.transform.localPosition = Vector3.zero;

            // One-shot timer. Update advances it every frame.
            TimerManager.instance.doOnce(3000, DaoJishiRace);

            AudioController.Instance.SoundPlay("daojishi");

            isdaojishi = true;
        }

        /// <summary>
        /// 倒计时结束
        /// </summary>
        void DaoJishiRace()
        {
            // Runs when the countdown timer fires.
            isdaojishi = false;

            //播放粒子
            mySaipaoyanwu = InitScene.instance.MyDogSpeed(_opponentxRace);
            // opponent is assigned here. Update uses it to steer thrown skills, and RaceShengLi
            // destroys it on a win.
            opponent = InitScene.instance.OpponentSpeed();

            ShowQuanshu.gameObject.SetActive(true);
            // The lap counter is shown and starts at 0 at the beginning of each race.
            ShowQuanShu(0);
            // MySpeed and opponentSpeed are public fields. They must already hold this race's
            // values when this line runs.
            Skill.instance.Init(MyObj, opponent, _Mycfgid, MySpeed, opponentSpeed);
        }

        /// <summary>
        /// 底部区域是否显示
        /// </summary>
        /// <param name="IsSet"></param>
        public void BtnSetActive(bool IsSet)
        {
            // true moves the panel to the down marker and false moves it to bottomPaneNote, each
            // over 0.5 s. Only local positions are copied, so the markers line up only if they
            // share bottomPanel's parent.
            if (IsSet)
            {
                bottomPanel.DOLocalMove(down.localPosition, 0.5f);
            }
            else
            {
                bottomPanel.DOLocalMove(bottomPaneNote.localPosition, 0.5f);

            }
        }

        #endregion

        #region 释放技能

        /// <summary>
        /// 释放技能
        /// </summary>
        /// <param name="cfgid"></param>
        /// <param name="position"></param>
        public void ReleaseSkill(int cfgid, Vector3 position)
        {
            // Remembers the id so Update can trigger the matching effect when the object arrives.
            skillCfgid = cfgid;
            string skillName = null;
            // Id 5 maps to prefab "UI/xiangjiaopi" and id 6 to "UI/zhadan".
            if (cfgid == 5)//响脚皮
            {
                skillName = "xiangjiaopi";
            }
            else if (cfgid == 6)//炸弹
            {
                skillName = "zhadan";
            }
            skillMove = Instantiate<GameObject>(Resources.Load<GameObject>("UI/" + skillName));
            // The thrown object always starts at the fixed world point (2.6, 2, -6.2). Update then
            // moves it toward the opponent.
            skillMove.transform.position = new Vector3(2.6f, 2f, -6.2f);
            skillMove.transform.localScale = Vector3.one;
            // Tells Skill that a thrown skill is now in flight.
            Skill.instance.isSkill = true;
        }

        Vector3 GetUIPosition(Vector3 pos)
        {
            // Converts a screen point into UI camera world space. The value returned is uiPos.
            Vector3 uiPos = UICamera.ScreenToWorldPoint(pos);
            Vector3 dogpos = RaceCamera.WorldToScreenPoint(uiPos);
            return uiPos;
        }


        #endregion

        #region 界面刷新 -》返回

        void Return()
        {
           
            // While a race runs, leaving only shows the hint.
            if (!IsCanClick)
            {
                GlobalManager.GetInstance().ErrorHint("比赛中...");
                return;
            }
            else
            {
                // Guards against repeat clicks the same way ReturnHomeland does.
                if (isdianji) return;
                isdianji = true;
                AudioController.Instance.SoundPlay("OpenWin");
                EffectAction.instance.CreatEffect("zhuanchang");
                AudioController.Instance.SoundPlay("zhuanchang");

                OuterBtnMove();
                // Unlike ReturnHomeland, this path also closes all windows and sets IsGoHome to
                // false before loading "Game".
                StartCoroutine(LoadScenceJiaZi());
            }
        }

        IEnumerator LoadScenceJiaZi()
        {
            // Windows, timers and the pool are cleared before the 0.5 s wait, so nothing from this
            // screen fires during the transition.
            WindowManager.GetInstance().CloseAll();
            TimerManager.instance.clearAllTimer();
            PoolManager.Instance.ClearPool();
            DataManager.instance.IsGoHome = false;
            yield return new WaitForSeconds(0.5f);
            SceneManager.LoadSceneAsync("Game");
        }

        #region 倒计时转化

        private string DownTime(int Countdown)//int转string
        {
            // Subtracts one second first, then splits the rest into zero-padded minutes and
            // seconds. Example: 125 becomes 124, which gives min = 2 and sec = 4, so the result is
            // "02:04".
            Countdown = Countdown - 1;
            int min = Countdown / 60;
            int sec = Countdown - (min * 60);
            return string.Format("{0}:{1}", min.ToString("D2"), sec.ToString("D2"));
        }


        #endregion

        #endregion

        #region 显示前三

        /// <summary>
        /// 显示前三
        /// </summary>
        private void ShowForefront()
        {

            // One charm label prefab is loaded and instantiated three times.
            GameObject meilizhi = Resources.Load<GameObject>("UI/meilizhi");


            // DictRanking keys 3, 4 and 5 hold places one to three. The model id is doggrade +
            // 1000. Example: doggrade 12 gives id 1012, which loads "DogModel/1012".
            int modelcfgid1 = DataManager.instance.DictRanking[3].doggrade + 1000;
            int modelcfgid2 = DataManager.instance.DictRanking[4].doggrade + 1000;
            int modelcfgid3 = DataManager.instance.DictRanking[5].doggrade + 1000;
            //第一名
            #region 第一名

            GameObject ModelObj1 = Resources.Load<GameObject>("DogModel/" + modelcfgid1);
            // The scale is set on the loaded prefab before Instantiate, so the copy starts at 12
            // times its size.
            ModelObj1.transform.localScale = (Vector3.one) * 12;
            firstDog = Instantiate<GameObject>(ModelObj1);
            // Each dog copies the rotation and position of the matching FrontNote child, 0 to 2.
            firstDog.transform.rotation = FrontNote.GetChild(0).rotation;
            firstDog.transform.position = FrontNote.GetChild(0).position;
            // The model prefab must contain a child named "shadow", or Find returns null here.
            firstDog.transform.Find("shadow").gameObject.SetActive(false);

            GameObject tab1 = Instantiate<GameObject>(meilizhi);
            tab1.transform.SetParent(UICanvas);
            tab1.transform.localScale = Vector3.one;
            tab1.transform.Find("txt_meilizhi").GetComponent<Text>().text = DataManager.instance.DictRanking[3].charmvalue.ToString();

            // The label is placed once at the projected point. It does not follow the dog if a
            // camera moves later.
            tab1.transform.position = WorldToScreenPoint(FrontNote.GetChild(0));
            // Even model ids play the second idle. Example: 1012 sets isidle2, 1013 does not.
            if ((modelcfgid1 % 2) == 0)
            {
                firstDog.GetComponent<Animator>().SetBool("isidle2", true);
            }

            #endregion
            //第二名
            #region 第二名

            GameObject ModelObj2 = Resources.Load<GameObject>("DogModel/" + modelcfgid2);
            ModelObj2.transform.localScale = (Vector3.one) * 12;
            secondDog = Instantiate<GameObject>(ModelObj2);
            secondDog.transform.rotation = FrontNote.GetChild(1).rotation;
            secondDog.transform.position = FrontNote.GetChild(1).position;
            secondDog.transform.Find("shadow").gameObject.SetActive(false);

            GameObject tab2 = Instantiate<GameObject>(meilizhi);
            tab2.transform.SetParent(UICanvas);
            tab2.transform.localScale = Vector3.one;
            tab2.transform.Find("txt_meilizhi").GetComponent<Text>().text = DataManager.instance.DictRanking[4].charmvalue.ToString();
            tab2.transform.position = WorldToScreenPoint(FrontNote.GetChild(1));
            if ((modelcfgid2 % 2) == 0)
            {
                secondDog.GetComponent<Animator>().SetBool("isidle2", true);
            }

            #endregion
            //第三名
            #region 第三名

            GameObject ModelObj3 = Resources.Load<GameObject>("DogModel/" + modelcfgid3);
            ModelObj3.transform.localScale = (Vector3.one) * 12;
            thirdDog = Instantiate<GameObject>(ModelObj3);
            thirdDog.transform.rotation = FrontNote.GetChild(2).rotation;
            thirdDog.transform.position = FrontNote.GetChild(2).position;
            thirdDog.transform.Find("shadow").gameObject.SetActive(false);

            GameObject tab3 = Instantiate<GameObject>(meilizhi);
            tab3.transform.SetParent(UICanvas);
            tab3.transform.localScale = Vector3.one;
            tab3.transform.Find("txt_meilizhi").GetComponent<Text>().text = DataManager.instance.DictRanking[5].charmvalue.ToString();
            tab3.transform.position = WorldToScreenPoint(FrontNote.GetChild(2));
            if ((modelcfgid3 % 2) == 0)
            {
                thirdDog.GetComponent<Animator>().SetBool("isidle2", true);
            }

            #endregion

            // The full mask also shows on entry when isman was already set before this scene
            // loaded.
            if (DataManager.instance.isman)
            {
                yimanMask.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Despite its name, this returns a UI camera world point. The position is projected to
        /// screen space by RaceCamera and then unprojected by UICamera.
        /// </summary>
        private Vector3 WorldToScreenPoint(Transform pos)
        {

            Vector3 targetPosition = RaceCamera.WorldToScreenPoint(pos.position);
            return UICamera.ScreenToWorldPoint(targetPosition);
        }

        #endregion




        void Update()
        {
            // The TimerManager callbacks in this class, such as GetGold, Delay and DaoJishiRace,
            // are advanced here each frame.
            foreach (var item in TimerManager.timerList)
            {
                item.AdvanceTime();
            }


            // Runs every frame, so the label keeps following the dog while it runs.
            ShowMyTab();

            if (skillMove)
            {
                // opponent must already exist when this runs. It is assigned in DaoJishiRace.
                skillMove.transform.LookAt(opponent.transform.position);
                // The object moves 0.25 units per frame, so its speed depends on the frame rate.
                skillMove.transform.Translate(Vector3.forward * 0.25f);
                // Only the x distance is checked. The object counts as arrived within 0.3 units on
                // x, whatever its y or z.
                if (Math.Abs(skillMove.transform.position.x - opponent.transform.position.x) <= 0.3f)
                {
                    // The object is destroyed first. skillCfgid then picks which Skill method
                    // runs: 5 to 9 each map to one effect, and any other id triggers nothing.
                    Destroy(skillMove);
                    if (skillCfgid == 5)//响脚皮
                    {
                        Skill.instance.Skill_xiangjiaopi();
                    }
                    else if (skillCfgid == 6) //炸弹
                    {
                        Skill.instance.Skill_zhadan();
                    }
                    else if (skillCfgid == 7) //地刺
                    {
                        Skill.instance.Skill_dici();
                    }
                    else if (skillCfgid == 8) //眩晕
                    {
                        Skill.instance.Skill_xuanyun();
                    }
                    else if (skillCfgid == 9) //冰冻
                    {
                        Skill.instance.Skill_bingdong();
                    }
                }
            }


            this.Guide();
        }

        /// <summary>
        /// 引导机制
        /// </summary>
        void Guide()
        {
            // Checked every frame. At guide step 16 it opens the guide whenever no window is open.
            // While the guide window is open, the count is not zero, so it does not open again.
            if (DataManager.instance.CurRole.step == 16 && WindowManager._windows.Count == 0)
            {
                WindowManager.GetInstance().Open<UINewPlayerGuide>(LevelOne).Init(16);
            }
        }

        /// <summary>
        /// 显示我的界限tab
        /// </summary>
        void ShowMyTab()
        {
            // On a loss MyObj is destroyed, and Unity's bool check on the object stops this
            // update.
            if (MyObj)
            {
                // The dog's world position goes to screen space through RaceCamera, then into UI
                // world space through UICamera, with offect added.
                Vector3 pos = RaceCamera.WorldToScreenPoint(MyObj.transform.position);            //WorldToScreenPoint  世界坐标转摄像机坐标
                MyTab.position = UICamera.ScreenToWorldPoint(pos) + offect;
            }
        }

        #region 输赢界面

        /// <summary>
        /// 比赛获胜，失败
        /// </summary>
        public void RaceShengLi(GameObject ShengLiobj)
        {
            // These updates run for both a win and a loss.
            DataManager.instance.xTime.skill1 = 0;
            DataManager.instance.UpdateMainTask(28);
            DataManager.instance.UpdateEveryTask(12);
            ShowQuanshu.gameObject.SetActive(false);
            // The result is decided by reference: only MyObj counts as the player's win.
            if (ShengLiobj == MyObj)//，我方胜利
            {
                // On a win the player's dog returns to birth1, and the opponent and run particles
                // are removed.
                MyObj.transform.position = birth1.position;
                Destroy(opponent);
                Destroy(mySaipaoyanwu);

                // Updates the beaten opponent's record before the award window is built from the
                // same _opponentxRace.
                UpdateCharmValue(_opponentxRace);
                WindowManager.GetInstance().Open<UIRaceAward>(LevelOne).Init(true, _opponentxRace);

                DisposeAction.instance.PlayAction("paishou");

                AudioController.Instance.SoundPlay("bisaishengli");

                // A win adds one point to jifen.
                DataManager.instance.CurRole.jifen++;

                DataManager.instance.UpdateBiSaiTask();

                DataManager.instance.UpdateMainTask(29);
            }
            else//对手胜利
            {
                Destroy(MyObj);
                WindowManager.GetInstance().Open<UIRaceAward>(LevelOne).Init(false, null);

                AudioController.Instance.SoundPlay("bisaishibai");


                DisposeAction.instance.PlayAction("jusang");

                // A loss takes one point off jifen but never goes below 0. Example: 3 becomes 2,
                // and 0 stays 0.
                if (DataManager.instance.CurRole.jifen >= 1)
                {
                    DataManager.instance.CurRole.jifen--;
                }

            }
            // Unlocks the buttons that Begin locked.
            isRace = false;
            IsCanClick = true;

            if (skillContent.childCount > 0)
            {
                // Destroy takes effect at the end of the frame, so childCount stays the same
                // during the loop and every skill button is reached.
                for (int i = 0; i < skillContent.childCount; i++)
                {
                    Destroy(skillContent.GetChild(i).gameObject);
                }
            }
            // The two skill objects held by Skill are removed after every race.
            Destroy(Skill.instance.chongci);
            Destroy(Skill.instance.qitaSkill);
        }
        #endregion

        #region 创建使用的技能

        /// <summary>
        /// 显示技能
        /// </summary>
        /// <param name="skll"></param>
        public void ShowSkill(List<DBSkill> skll)
        {

            // Loads the skill button prefab once. Each button is made from it in the loop.
            GameObject item = Resources.Load<GameObject>("UI/skillItem");
            for (int i = 0; i < skll.Count; i++)
            {
                DBSkill skillItem = skll[i];
                if (skillItem.CfgId == 4)
                {//金币双倍
                    // Item 4 gives no button; it only doubles the gold multiplier, which Begin sets
                    // back to 1 before each race's skills.
                    GoldCoefficient = 2;
                }
                else
                {
                    // Every skill other than 4 gets a button under skillContent with a SkillItem
                    // component initialized from its DBSkill. RaceShengLi later destroys these
                    // buttons.
                    GameObject skillobj = Instantiate<GameObject>(item);
                    skillobj.transform.SetParent(skillContent);
                    skillobj.transform.localScale = Vector3.one;
                    skillobj.AddComponent<SkillItem>().Init(skillItem);
                }

            }
        }

        #endregion

        #region 赢了后赛跑

        /// <summary>
        /// 赢了后赛跑
        /// </summary>
        void UpdateCharmValue(XRace xRace)
        {
            // xingxiang flips between 0 and 1 on each win. cfgid goes up only on the flip from 1
            // to 0 and stops at 1050. Example: xingxiang 1 with cfgid 1049 becomes 0 with 1050,
            // and a later flip from 1 to 0 leaves it at 1050.
            if (xRace.xingxiang == 0)
            {

                xRace.xingxiang = 1;
            }
            else
            {
                xRace.xingxiang = 0;
                if (xRace.cfgid < 1050)
                {
                    xRace.cfgid++;
                }

            }
            // Any pos outside 1 to 4 leaves newCharm at 0, which sets the opponent's charm to 0.
            int newCharm = 0;
            // The opponent's pos chooses which growth band GetChengZhangBi applies to the current
            // charm value.
            if (xRace.pos == 1) //第一名
            {
                newCharm = ZTConfig.instance.GetChengZhangBi(1, xRace.charmvalue);
            }
            else if (xRace.pos == 2)//第二名
            {
                newCharm = ZTConfig.instance.GetChengZhangBi(2, xRace.charmvalue);
            }
            else if (xRace.pos == 3)//第三名
            {
                newCharm = ZTConfig.instance.GetChengZhangBi(3, xRace.charmvalue);
            }
            else if (xRace.pos == 4)//第四-五-六名
            {
                newCharm = ZTConfig.instance.GetChengZhangBi(4, xRace.charmvalue);
                // Random.Range with int arguments excludes the max, so the new cfgid is between
                // 1101 and 1109.
                xRace.cfgid = UnityEngine.Random.Range(1101, 1110);
            }
            xRace.charmvalue = newCharm;

            // The updated record is written back under its pos key in DicRace.
            DataManager.instance.DicRace[xRace.pos] = xRace;

        }

        #endregion

    }
}
