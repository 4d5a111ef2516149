/*
 * Runs the main scene. Start builds the UI references, the shelf and its items, then registers
 * periodic callbacks with TimerManager, whose timer list Update advances every frame. Once
 * isStartGame is set, each frame also runs the box production countdown in TimeUpdate and the
 * checks in Guide. The 3000 loop pays income through GetGold and raises throttled hints, the 500
 * loop lets Automatic open boxes on the shelf, and the 100 loop redraws gold and diamonds. Nearly
 * all state lives in DataManager's singleton, which DisposeAction, UIButten and CreatCat share.
 */
using UnityEngine;
using LitJson;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using System.Security.Cryptography;

/// <summary>
/// 游戏总控制 
/// </summary>
public class GameControl : MonoSingletion<GameControl> {

    public Transform UICanvas;
    public Transform Canvas;
    public Transform GoldCanvas;
    private Text txt_time;
    private Image Shade;
    private Button Btn_Speed;
    private Transform TranSpeed;
    public Text PlayerGrade, goldPregabNum, diamondPregabNum;
    private Text txt_taskNum;
    public GameObject experience;
    public int intCanves = 0;
    private GameObject reqiqiu;
    public Transform CountDown;
    public GameObject yimanMask;
    public bool isman=false;
    private GameObject TaskReadShow;
    /// <summary>
    /// Seconds needed to produce one box, loaded from DataManager.speedTime by TimeReduce.
    /// TimeReduce only reacts to the values 10 and 5.
    /// </summary>
    public float SpeedTime = 10f;
    /// <summary>
    /// Added straight into the income multiplier in GetGold, so the default of 1 already doubles
    /// each dog's earnings: earnings 10 with no accessories gives 10*(1+0+1)=20.
    /// </summary>
    public int Speed=1;
    /// <summary>
    /// Whole seconds left until the next box; shown in txt_time and lowered both by TimeUpdate and
    /// by each speed tap.
    /// </summary>
    private float times = 10f;
    /// <summary>
    /// Sub-second accumulator that frame time drains; each time it reaches 0, one second comes off
    /// times.
    /// </summary>
    private float tempTime=1f;
    private string txt_showTime;
    public GameObject xingxing;
    public Slider expSlider;
    public GameObject hint;

    public bool isGetTaskAward;//是否有主线任务可以领取
    public bool isEverydayTaskAward;//是否有每日任务可以领取
    public bool iszhoubisaiTaskAward;//是否有周邦赛任务可以领取

    public int count = 0;
    private Vector3 pos = new Vector3(0, 0, -30f);
    public string UI;
    public Transform UIScene1, UIScene2;
    private Text nickname;
    public GameObject MainCamera;
    public GameObject UICamera;
    private Text txt_CDtime;
    public Transform SceneNote;
    public GameObject scene;
    public GameObject sceneHome;
    public Transform Shelf;
    /// <summary>
    /// Last SurBox that Automatic opened, with its slot key, so that an open window does not make
    /// the same one reopen on every pass.
    /// </summary>
    private GameObject SurBox;
    private int SurBoxPos;
    void Start() {
        // Must come first, because it fills Shade, TranSpeed, TaskReadShow and txt_taskNum, which
        // TimeReduce and Red write to later in Start.
        InitUI();
        // SendData runs on its own loop. Like every doLoop callback, it is advanced from Update
        // even before isStartGame is set.
        PureSingleton<TimerManager>.instance.doLoop(6000, SendData);
        // CreatCat and Automatic test for the value 1 before opening popups or spawning the open
        // effect.
        PureSingleton<DataManager>.instance.intCanves = 1;
        // -1 is SleepTimeout.NeverSleep, which keeps the screen awake.
        Screen.sleepTimeout = -1;
        PureSingleton<EffectAction>.instance.InitEffect(UICanvas);
        Input.multiTouchEnabled = false;
        MonoSingletion<UIButten>.Instance.JudgeRanking();
        MonoSingletion<UIButten>.Instance.EnterScene();
        PureSingleton<DisposeAction>.instance.pause = false;
        MonoSingletion<Timer>.Instance.AutomationDog();
        // ShowCountDown writes to this label once the box rain timer is running.
        txt_CDtime = CountDown.GetChild(1).GetComponent<Text>();
        TimeReduce();
        Red();
        GoHome();
        PureSingleton<DataManager>.instance.isCloseWin = false;
    }
   
    private void InitUI()
    {
        WindowManager.GetInstance().CloseAll();
		// The scene is instantiated here so that InitScene can later pass it to InitShowSheif.
		scene=GameObject.Instantiate(Resources.Load<GameObject>("ScenePre/Scene"));
		scene.transform.SetParent(SceneNote.transform);
        scene.transform.localPosition = Vector3.zero;
        //刷新金币、钻石、玩家等级
        PlayerGrade = UIScene1.Find("HeadCanvas/HeadPanel/PlayerGrade/PlayerGrade").GetComponent<Text>();
        goldPregabNum = UIScene1.Find("HeadCanvas/HeadPanel/goldUI/GoldNum").GetComponent<Text>();
        diamondPregabNum = UIScene1.Find("HeadCanvas/HeadPanel/diamondUI/diamondNum").GetComponent<Text>();
        DisposeAction.expSlider = UIScene1.Find("HeadCanvas/HeadPanel/Experience").GetComponent<Slider>();
        PureSingleton<DisposeAction>.instance.UICamera = UICamera.GetComponent<Camera>();
        PureSingleton<DisposeAction>.instance.CameraMain = MainCamera.GetComponent<Camera>();
        //头顶合成时间
        txt_time = UIScene1.Find("UILobby/bottomPanel/Btn_Speed/Time").GetComponent<Text>();
        Shade = UIScene1.Find("UILobby/bottomPanel/Btn_Speed/Shade").GetComponent<Image>();
        TaskReadShow = UIScene1.Find("BufferCanvas/Btn_task/red").gameObject;
        Btn_Speed = UIScene1.Find("UILobby/bottomPanel/Btn_Speed/Btn_Speed").GetComponent<Button>();
        TranSpeed = UIScene1.Find("UILobby/bottomPanel/Btn_Speed");
        yimanMask = UIScene1.transform.Find("UILobby/bottomPanel/Btn_Speed/yimanMask").gameObject;
        nickname = UIScene1.Find("HeadCanvas/HeadPanel/Btn_HeadInfor/txt_nickname").GetComponent<Text>();
        Shelf = Canvas.Find("Shelf").transform;
        MonoSingletion<UIButten>.Instance.Init();
        // Sets txt_taskNum, which Red needs later in Start.
        CreatTaskSort();
        // Runs before CreatBox and InitScene. Slots 1 and 2, which it may clear, are therefore
        // already empty when offline boxes fill slots and when items are built.
        NewPlayerGuideStep();
        TaskReadShow.SetActive(false);
        UpdateGrade();
        // Offline box count is allTime / DataManager.speedTime, because TimeReduce has not yet
        // loaded it into the SpeedTime field here.
        CreatBox();//重新开启游戏，计算离线时间内的合成完成的狗架
        InitScene();
        StartGame();
        UIComeBack();
    }
    private void UIComeBack()
    {
        // The flag is held on DataManager, so ComeBack is sent only while that flag is still
        // false, not on every scene load.
        if (!PureSingleton<DataManager>.instance.isComeBack)
        {
            PureSingleton<DataManager>.instance.isComeBack = true;
            MonoSingletion<HTTPDate>.Instance.ComeBack();
        }
    }
    private void GoHome()
    {
        if (!PureSingleton<DataManager>.instance.IsGoHome)
            return;
        // The flag is cleared first, so the homeland opens once per request. An openID of 1 also
        // opens the market and is then reset to 0.
        PureSingleton<DataManager>.instance.IsGoHome = false;
        MonoSingletion<UIButten>.Instance.OpenHomeland();
        if (PureSingleton<DataManager>.instance.openID == 1)
        {
            MonoSingletion<HomeManger>.Instance.OpenShiChang();
            PureSingleton<DataManager>.instance.openID = 0;
        }
    }
    private void NewPlayerGuideStep()
    {
        // Below step 7 the guide restarts at step 0 with isStartGame false, so Update skips
        // TimeUpdate and Guide, and slots 1 and 2 are emptied; OpenUISManHua runs only for a new
        // role. At step 7 or later, the game starts at once and the role's model is created.
        if (PureSingleton<DataManager>.instance.CurRole.step < 7)
        {
            PureSingleton<DataManager>.instance.CurRole.step = 0;
            PureSingleton<PlayerInfor>.instance.isStartGame = false;
            PureSingleton<DataManager>.instance.DicItem[1].cfgid = 0;
            PureSingleton<DataManager>.instance.DicItem[2].cfgid = 0;
            if (PureSingleton<DataManager>.instance.CurRole.isnew)
            {
                    MonoSingletion<UIButten>.Instance.OpenUISManHua();
            }
        }
        else
        {
            PureSingleton<PlayerInfor>.instance.isStartGame = true;
            PureSingleton<DisposeAction>.instance.CreareModel(PureSingleton<DataManager>.instance.CurRole.rolemodel,null);
        }
        Shownickname();
    }
    /// <summary>
    /// Called every 6000 from the loop set in Start, not only when the app exits.
    /// </summary>
    private void SendData()
    {
        MonoSingletion<HTTPDate>.Instance.QuitApp();
    }
    //UI界面窗体
    private void InitScene()
    {      
		// shelfnum decides how many slots InitShowSheif builds under Shelf in the scene.
		int num = PureSingleton<DataManager>.instance.CurRole.shelfnum;//根据用户等级获取狗架数量
        PureSingleton<DisposeAction>.instance.InitShowSheif(num, Shelf, scene);

        PureSingleton<DisposeAction>.instance.GoldCanvas = GoldCanvas;
        PureSingleton<DisposeAction>.instance.goldUI = UIScene1.Find("HeadCanvas/HeadPanel/goldUI").transform;
        PureSingleton<DisposeAction>.instance.HeadPanel = UIScene1.Find("HeadCanvas/HeadPanel").transform;
        // Init runs only after the GoldCanvas, goldUI and HeadPanel fields above are set.
        PureSingleton<DisposeAction>.instance.Init();
        //根据狗架字典生成道具/狗
        foreach (KeyValuePair<int, XItem> keyValuePair in PureSingleton<DataManager>.instance.DicItem)
        {
            // Every DicItem entry is handed to CreateItem, including slots that CreatBox just set
            // to 103.
            PureSingleton<DisposeAction>.instance.CreateItem(keyValuePair.Value);
        }
    }
	//开始游戏 生成金币 合成时间 生成道具 自动合成
	public void StartGame()
	{
        // All three loops run from Update's timer pass, like SendData.
        PureSingleton<TimerManager>.instance.doLoop(3000, Earnings);
        PureSingleton<TimerManager>.instance.doLoop(100, UpdateNum);
        PureSingleton<TimerManager>.instance.doLoop(500, Automatic);
        Btn_Speed.onClick.AddListener(TimeOnclick);
	}
    /// <summary>
    /// 时间减少
    /// </summary>
    public void TimeReduce()
    {

        // Restarts the countdown from a full shade. Child 4 of the speed button is shown for 5 and
        // hidden for 10; any other value leaves it as it was.
        SpeedTime = PureSingleton<DataManager>.instance.speedTime; //合成时间
        times = SpeedTime;
        Shade.fillAmount = 1f;
        if (SpeedTime == 10f)
        {
            TranSpeed.transform.GetChild(4).gameObject.SetActive(false);
        }
        else if (SpeedTime == 5f)
        {
            TranSpeed.transform.GetChild(4).gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// 合成时间加速
    /// </summary>
    private void TimeOnclick()
    { 
        // Taps do nothing while every slot is full or before the game has started.
        if (!PureSingleton<DisposeAction>.instance.FindEmptySheif()) return;
        if (!PureSingleton<PlayerInfor>.instance.isStartGame) return;
        AudioController.Instance.SoundPlay("dianjiTime",0.8f);
        // One tap removes a whole second: with SpeedTime 10, times goes from 10 to 9 and the shade
        // from 1 to 0.9. TimeUpdate spawns the box once times reaches 0.
        times -= 1f;
        txt_time.text = times.ToString();
        Shade.fillAmount = Shade.fillAmount - 1f / SpeedTime;
    }
    /// <summary>
    /// 合成时间逻辑，并生成道具
    /// </summary>
    private void TimeUpdate()
    {
        // Setting -1 here makes the box rain timer started by StartXiangziyu get cleared once,
        // rather than on every frame while the value stays at 0.
        if(PureSingleton<DataManager>.instance.xiangziyuTime == 0)
        {
            PureSingleton<DataManager>.instance.xiangziyuTime = -1;
            PureSingleton<TimerManager>.instance.clearTimer(XiangZiYuStart);
        }
         
		// With no empty slot, the countdown is held at its start, the full mask is shown and
		// JiaZiHint may prompt the player.
		if (!PureSingleton<DisposeAction>.instance.FindEmptySheif())//如果工作区格否则道具满了
		{
            txt_time.text = SpeedTime.ToString();
			Shade.fillAmount = 1f;
            JiaZiHint(); 
            yimanMask.SetActive(true);
            isman = true;
            return;
        }
		else
        {
            isman = false;
            yimanMask.SetActive(false);


            // The shade drains smoothly by frame time, while times drops only in whole seconds
            // through tempTime. At SpeedTime 10, both reach their end after about 10 seconds.
            tempTime -= Time.deltaTime;
            if(tempTime <= 0f)
            {
                times -= 1f;
                tempTime = 1f;
            }
            Shade.fillAmount -= Time.deltaTime/SpeedTime;

            // Both branches reset the shade, times and tempTime in the same way; only the spawn
            // call depends on the guide step.
            if (PureSingleton<DataManager>.instance.CurRole.step > 3 )
			{			
				if (times <= 0f)	
				{	
				    Shade.fillAmount = 1f;
				    times = SpeedTime;
                    tempTime = 1f;
				    PureSingleton<DisposeAction>.instance.CreateBox(-1);//从空出狗架出生箱子
				}
			}
			else//假币，先教用户学会合成
			{
				if (times <= 0f)
				{
					Shade.fillAmount = 1f;
					times = SpeedTime;
                    tempTime = 1f;
					PureSingleton<DisposeAction>.instance.NewCreateBox();//产生重复的箱子
				}
			}
			//刷新时间
			txt_time.text = times.ToString();
		}
   }
   
	/// <summary>
	/// Income for one 3 s tick: the earnings of each dog times (1 + accessory bonus + Speed).
	/// Example: earnings 10, accessories 1 and 3 (0.20), Speed 1 gives 10*2.2=22, halved to 11 if
	/// mood is below 20. While double gold runs (doublegoldtime > 0) the gold credited is twice that;
	/// earnings keeps the plain rate.
	/// </summary>
	private void GetGold()//找已经放置的狗架来产生利润//主刷新
	{
		float gain =0;
        float DieBuff = 1;
		if (PureSingleton<DataManager>.instance.CurRole.moodvalue < 20)//如果失望了，利润就会减半
		{
			DieBuff = 0.5f;
		}
        GameObject go;
		// dicInsItem is indexed by slot. Empty slots are null, and only items of type cat add
		// income.
		for( int i=0;i<PureSingleton<DataManager>.instance.dicInsItem.Length;i++)
		{
			go=PureSingleton<DataManager>.instance.dicInsItem[i];
			if (go != null)
			{
                CatObj cat=go.GetComponent<CatObj>();
				if(cat.type== "cat")
				{						
						float classBuff =0;//遍历配件，给利润加成
                        PureSingleton<ZTConfig>.instance.GetDBItem (cat.cfgid);
						if (cat.accessories1==true)
						{
							classBuff += 0.05f;
						}
					 	if (cat.accessories2==true)
						{
							classBuff += 0.01f;
						}
						if (cat.accessories3==true)
						{
							classBuff += 0.15f;
						}
				      gain +=  cat.earnings* (1+classBuff+Speed);
				}							
			}
		}

        PureSingleton<DataManager>.instance.CurRole.goldnum += gain*DieBuff*(PureSingleton<DataManager>.instance.doublegoldtime > 0 ? 2 : 1);
        PureSingleton<DataManager>.instance.CurRole.earnings = gain * DieBuff;

        if (PureSingleton<DataManager>.instance.CurRole.grade >= 4 && PureSingleton<DataManager>.instance.reqiqiuTime == 0)
		{
			XiangZiYu();		
		}
	}
	/// <summary>
	/// Runs every frame. Nothing happens unless intCanves is 1 and step is 23 or below, and no
	/// window is open. Each guide window opens only at its exact step: steps 8 and 10 also need
	/// doggrade 6 or more, step 15 needs doggrade exactly 7, and step 21 needs isludeng.
	/// </summary>
	private void Guide()//新手引导
	{
		if (PureSingleton<DataManager>.instance.intCanves == 1)
		{
			if (PureSingleton<DataManager>.instance.CurRole.step <= 23)
			{
				if (PureSingleton<DataManager>.instance.CurRole.step == 7 && WindowManager._windows.Count==0)
				{
					MonoSingletion<UIButten>.Instance.OpenUINewPlayerGuide(7);
				}
				if (PureSingleton<DataManager>.instance.CurRole.step == 8 && PureSingleton<DataManager>.instance.CurRole.doggrade >= 6 && WindowManager._windows.Count == 0)
				{
                    
                    MonoSingletion<UIButten>.Instance.OpenUINewPlayerGuide(8);
				}
				if (PureSingleton<DataManager>.instance.CurRole.step == 10 && WindowManager._windows.Count==0  && PureSingleton<DataManager>.instance.CurRole.doggrade >= 6)
				{
					MonoSingletion<UIButten>.Instance.OpenUINewPlayerGuide(10);
				}
				if (PureSingleton<DataManager>.instance.CurRole.step == 15 && WindowManager._windows.Count==0  && PureSingleton<DataManager>.instance.CurRole.doggrade == 7)
                {
					MonoSingletion<UIButten>.Instance.OpenUINewPlayerGuide(15);
				}
                if(PureSingleton<DataManager>.instance.CurRole.isludeng)
                {
                    if (PureSingleton<DataManager>.instance.CurRole.step == 21 && WindowManager._windows.Count==0)
                    {
                        MonoSingletion<UIButten>.GetInstance().OpenUINewPlayerGuide(21);
                    }
                }
			}
		}

	    // This check sits outside the intCanves and step conditions, so it applies in any state
	    // once the game has started.
	    if (!PureSingleton<DataManager>.instance.CurRole.isupgradebox && PureSingleton<DataManager>.instance.CurRole.goldnum >= 1600000 && WindowManager._windows.Count == 0)
		{
			MonoSingletion<UIButten>.Instance.OpenUIBox();
		}

	}

    void Update()
    {
        // Timers advance before the isStartGame check, so every doLoop callback keeps running
        // while the guide holds the game at its start.
        foreach (IAnimatable a in TimerManager.timerList)
        {
            a.AdvanceTime();
        }
        if (!PureSingleton<PlayerInfor>.instance.isStartGame) return;
        TimeUpdate();
        Guide();
	}
	public void GoldFollow()
	{
	}
    /// <summary>
    /// 开箱子
    /// </summary>
    public void ShowShiPin()//开食品箱子
	{
        // Calls DisposeAction.ShowShiPin for each occupied slot whose item type is cat, passing
        // that item's cfgid and object.
        GameObject go;
        for (int i=0;i<PureSingleton<DataManager>.instance.dicInsItem.Length;i++)
        {
            go=PureSingleton<DataManager>.instance.dicInsItem[i];
            if (go != null)
            {
				if(go.GetComponent<CatObj>().type =="cat")
                {
                    int cfgId = go.GetComponent<CatObj>().cfgid;
                    PureSingleton<DisposeAction>.instance.ShowShiPin(cfgId,go);
                }
            }
        }
    }
	/// <summary>
	/// 刷新金币数量
	/// </summary>
	private void UpdateNum()
	{
        // Refreshed on the 100 loop, so the labels follow gold changes made anywhere without any
        // explicit calls.
        goldPregabNum.text = PureSingleton<Transition>.instance.ChangeChinese(PureSingleton<DataManager>.instance.CurRole.goldnum);
        diamondPregabNum.text = PureSingleton<Transition>.instance.ChangeChinese(PureSingleton<DataManager>.instance.CurRole.diamondnum);
	}
    /// <summary>
    /// 刷新玩家昵称
    /// </summary>
    public void Shownickname()
    {
        nickname.text = PureSingleton<DataManager>.instance.CurRole.nickname;
    }
    /// <summary>
    /// 更新玩家等级
    /// </summary>
    public void UpdateGrade()
    {
        PlayerGrade.text = PureSingleton<DataManager>.instance.CurRole.grade.ToString();
    }
    //刷新红点
    public void Red()
    {
        // The flags and the count are rebuilt from scratch on each call. The count gets one for a
        // due sign-in (which also sets isEverydayTaskAward), each mainTask's awardtimes, and one
        // per finished everyday or bisai task. Example: a due sign-in, a main task with awardtimes
        // 2 and one finished everyday task give 4.
        isEverydayTaskAward = false;
        isGetTaskAward = false;
        iszhoubisaiTaskAward = false;
        int sumnum = 0;
        DateTime nowtime = System.DateTime.Now;
        DateTime signtime = GTTools.StringToTime(PureSingleton<DataManager>.instance.CurRole.signdata);
        if(PureSingleton<DisposeAction>.instance.JudgeSignTimes(nowtime,signtime) > 0)
        {
           
            sumnum++;
            isEverydayTaskAward = true;
        }
        foreach (KeyValuePair<int,XTask> item in PureSingleton<DataManager>.instance.DicTask)
        {
            if(item.Value!=null)
            {
                if (item.Value.type == "mainTask")
                {
                    if (item.Value.awardtimes >= 1)
                    {

                        sumnum += item.Value.awardtimes;
                        isGetTaskAward = true;
                    }

                }
                else if (item.Value.type == "everyday")
                {
                    if (item.Value.isfinish == 1)
                    {
                        sumnum++;
                        isEverydayTaskAward = true;
                    }
                }
                else if(item.Value.type == "bisai")
                {
                    if (item.Value.isfinish == 1)
                    {
                        sumnum++;
                        iszhoubisaiTaskAward = true;
                    }
                }               
            }

        }
        if(isEverydayTaskAward || isGetTaskAward || iszhoubisaiTaskAward)
        {
            TaskReadShow.SetActive(true);
        }
        else
        {
            TaskReadShow.SetActive(false);
        }
        if (sumnum>0)
        {
            txt_taskNum.text = sumnum.ToString();
        }
        else
        {
            txt_taskNum.text = "";
        }
        
    }

 
    /// <summary>
    /// 泡泡产生、赏金打开
    /// </summary>
    private void Earnings()
    {
        // Runs on the 3000 loop: state bubbles first, then income, then the race hint.
        MonoSingletion<UIButten>.Instance.ShowState();

        GetGold();
		ShowGoRace();
		GoldFollow();
    }

    public void GeZiPosition()
    {
        // JiaZiPositiom runs 0.7 seconds after this call. It goes through a coroutine on this
        // component, so it does not run if the object is disabled before then.
        StartCoroutine(DelayedJiaZiPosition());
    }
    IEnumerator DelayedJiaZiPosition()
    {
        yield return new WaitForSeconds(0.7f);
        PureSingleton<DisposeAction>.instance.JiaZiPositiom();
    }

    public void UpdateDoubleGoldState()
    {
        // Runs only when intCanves is 1 or 2. Each non-null entry of dicGold gets its Gold
        // component refreshed.
        if (PureSingleton<DataManager>.instance.intCanves == 1 || PureSingleton<DataManager>.instance.intCanves == 2)
        {
            foreach (GameObject go in PureSingleton<DataManager>.instance.dicGold)
            {
                if (go != null)
                {
                    go.GetComponent<Gold>().DoubleUpdateState();
                }
            }
        }
    }
    public void UpdateGoldState()
    {
        if (PureSingleton<DataManager>.instance.intCanves == 1 || PureSingleton<DataManager>.instance.intCanves == 2)
        {
            foreach (GameObject go in PureSingleton<DataManager>.instance.dicGold)
            {
                if (go != null)
                {
                    go.GetComponent<Gold>().GoldState();
                }
            }
        }
    }
    /// <summary>
    /// 箱子雨
    /// </summary>
    private void XiangZiYu()
    {
        // The 60 cooldown is set before the balloon is shown, so GetGold cannot trigger it again
        // until reqiqiuTime is back to 0. The balloon is instantiated once and only reactivated
        // after that.
        PureSingleton<DataManager>.instance.reqiqiuTime = 60;//设置天女散花的cd时间
        if (reqiqiu == null)
        {
            reqiqiu = Instantiate(Resources.Load<GameObject>("UI/reqiqiu"));
            
        }
        else
        {
            reqiqiu.gameObject.SetActive(true);
        }
    }
    public void StartXiangziyu()
    {
        // Shows the countdown and spawns one box per 1000 loop until TimeUpdate finds
        // xiangziyuTime at 0 and clears this timer.
        CountDown.gameObject.SetActive(true);
        PureSingleton<TimerManager>.instance.doLoop(1000, XiangZiYuStart);
    }
    private void ShowCountDown()
    {
        // Shows one less than xiangziyuTime. At 1 or below, the xiangzidiaoluo effect is destroyed
        // and the countdown is hidden.
        txt_CDtime.text = (PureSingleton<DataManager>.instance.xiangziyuTime-1).ToString();
        if (PureSingleton<DataManager>.instance.xiangziyuTime <= 1)
        {
            PureSingleton<EffectAction>.instance.DestroyEffect("xiangzidiaoluo");
            CountDown.gameObject.SetActive(false);
        }
    }
    private void XiangZiYuStart()
    {
        ShowCountDown();
        XRole role = PureSingleton<DataManager>.instance.CurRole;
        // Int Range excludes 10, so num runs from 1 to 9. Seven in nine boxes are plain, one in
        // nine passes true as the second flag, and one in nine passes true as the third.
        int num = UnityEngine.Random.Range(1, 10);
        if (num <= 7)
        {
            PureSingleton<DisposeAction>.instance.CreateBox(-1, false, false);
        }
        else if (num <= 8)
        {
            PureSingleton<DisposeAction>.instance.CreateBox(-1, true, false);
        }
        else
        {
            PureSingleton<DisposeAction>.instance.CreateBox(-1, false, true);
        }


    }
    public void Automatic()//产生大礼包、冰激凌箱子
    {
        // Auto-opening works only while hechengtime is above 0. Slots are walked in DicItem order,
        // and only those with cfgid from 1 to 999 are looked at.
        if (PureSingleton<DataManager>.instance.hechengtime <= 0)
        {
            return;
        }
        foreach (KeyValuePair<int,XItem> item in PureSingleton<DataManager>.instance.DicItem)
        {
            if (item.Value.cfgid != 0 && item.Value.cfgid < 1000)
            {

                // dicInsItem is indexed by the DicItem key, so a slot with a nonzero cfgid must
                // have an object here. An object above local y 20 ends the whole pass, so later
                // slots wait for the next 500 loop.
                GameObject go = PureSingleton<DataManager>.instance.dicInsItem[item.Key];
                if (go.transform.localPosition.y > 20f) return;
                CatObj obj = go.GetComponent<CatObj>();
                // With a window open: a Box still opens and ends the pass. A SurBox closes the
                // windows and opens, unless it is the one remembered in SurBox and SurBoxPos. A
                // ShiPinBox closes the windows, opens and ends the pass. Other types are skipped.
                if (WindowManager._windows.Count != 0)//不为0（窗口已经打开）：
                {
                    if (obj.type == "Box")
                    {
                        go.GetComponent<CreatCat>().OpenBox();
                        return;
                    }
                    else if (obj.type == "SurBox" && !PureSingleton<DataManager>.instance.isCloseWin && PureSingleton<DataManager>.instance.intCanves == 1)
                    {
                        if(SurBox == go && SurBoxPos == item.Key)
                        {
                            continue;
                        }
                        else
                        {
                            SurBox = go;
                            SurBoxPos = item.Key;
                        }
                        WindowManager.GetInstance().CloseAllCloseWin();
                        go.GetComponent<CreatCat>().OpenBox();
                        continue;
                    }
                    else if (obj.type == "ShiPinBox" && !PureSingleton<DataManager>.instance.isCloseWin && PureSingleton<DataManager>.instance.intCanves == 1)
                    {
                        WindowManager.GetInstance().CloseAllCloseWin();
                        go.GetComponent<CreatCat>().OpenBox();
                        return;
                    }
                    continue;
                }
                // With no window open, a SurBox is remembered and opened but the pass goes on,
                // while a Box or ShiPinBox ends the pass after one opening.
                if (obj.type == "Box")
                {
                    go.GetComponent<CreatCat>().OpenBox();
                    return;
                }
                else if (obj.type == "SurBox" && !PureSingleton<DataManager>.instance.isCloseWin && PureSingleton<DataManager>.instance.intCanves == 1)
                {
                    SurBox = go;
                    SurBoxPos = item.Key;
                    WindowManager.GetInstance().CloseAllCloseWin();
                    go.GetComponent<CreatCat>().OpenBox();
                }
                else if (obj.type == "ShiPinBox" && !PureSingleton<DataManager>.instance.isCloseWin)
                {
                    go.GetComponent<CreatCat>().OpenBox();
                    return;
                }
            }
        }
    }
    /// <summary>
    /// 狗架满提示
    /// </summary>
    private void JiaZiHint()
    {
        // Setting HintTime to 15 below blocks the hint until HintTime is 0 again. Any slot below
        // 1000, whether empty or holding a box, ends the check without a hint.
        if (PureSingleton<DataManager>.instance.HintTime != 0)
        {
            return;
        }

        bool noPair = true;
        for(int i =1;i<= PureSingleton<DataManager>.instance.DicItem.Count;i++)
        {
            if (PureSingleton<DataManager>.instance.DicItem[i].cfgid < 1000)
                return;
        }
        // A pair is two different slots with the same cfgid above 1000, where the second is not
        // 1050. If no pair is found, the hint appears.
        for(int i =1;i<= PureSingleton<DataManager>.instance.DicItem.Count;i++)
        {
            for (int j = 1; j <= PureSingleton<DataManager>.instance.DicItem.Count; j++)
            {
                XItem item1 = PureSingleton<DataManager>.instance.DicItem[i];
                XItem item2 = PureSingleton<DataManager>.instance.DicItem[j];
                if (item1.cfgid > 1000 && item2.cfgid != 1050)
                {
                    if (item1.cfgid == item2.cfgid && item1!= item2)
                    {
                        noPair = false;
                        break;
                    }

                }
            }
        }
        if (noPair)
        {
            PureSingleton<DataManager>.instance.HintTime = 15;
            MonoSingletion<UIButten>.Instance.DogHint("狗架已满，快去相册买狗进行合并吧！");
        }
    }
    /// <summary>
    /// 待机状态改变
    /// </summary>
    public void ChangeIdle()
    {
        // Keys 1 to Count are read, so DicItem must hold exactly those keys. Items with an even
        // cfgid above 1000 get isidle2 set on the animator two levels below their object.
        for (int i = 1; i <= PureSingleton<DataManager>.instance.DicItem.Count; i++)
        {
            XItem item = PureSingleton<DataManager>.instance.DicItem[i];
            if (item.cfgid > 1000 && item.cfgid%2==0)
            {
                PureSingleton<DataManager>.instance.dicInsItem[i].transform.GetChild(0).GetChild(0).GetComponent<Animator>().SetBool("isidle2", true);
            }
        }
    }
    /// <summary>
    /// 赛狗产生
    /// </summary>
    private void ShowGoRace()
    {
        // A raceTime above 0 suppresses the hint. Once the charm value reaches that of DicRace[4],
        // the hint shows and raceTime 30 holds off the next one.
        if (PureSingleton<DataManager>.instance.raceTime > 0)
        {     
            return;
        }
        else
        {
            if (PureSingleton<DataManager>.instance.CurRole.charmvalue >= PureSingleton<DataManager>.instance.DicRace[4].charmvalue)
            {
                PureSingleton<DataManager>.instance.raceTime = 30;
                MonoSingletion<UIButten>.Instance.DogHint("狗狗现在足以称霸赛场了，快去征战赛场吧！");
            }
        }
        
    }
    /// <summary>
    /// 创建任务排序
    /// </summary>
    private void CreatTaskSort()
    {
        // The count label read from this prefab into txt_taskNum is the one that Red writes to.
        GameObject taskSort = Instantiate(Resources.Load<GameObject>("UI/TaskSort"));
        taskSort.transform.SetParent(UIScene1.Find("hint/taskSortNote"));
        taskSort.transform.localPosition = Vector3.zero;
        taskSort.transform.localScale = Vector3.one;
        txt_taskNum = taskSort.transform.Find("Get/Btn_Get/txt_taskNum").GetComponent<Text>();
        taskSort.AddComponent<TaskSort>();
    }
    /// <summary>
    /// 第二次创建箱子
    /// </summary>
    private void CreatBox()
    {
        // Example: LiveJIaZitime 23 and speedTime 10 give sum 2 by integer division, so the first
        // two empty slots in key order get cfgid 103. Below 5, nothing is added and the time is
        // left unchanged. After boxes are placed, the time is zeroed so they are granted only
        // once.
        int allTime = PureSingleton<DataManager>.instance.LiveJIaZitime;
        int sum = 0;
        if(allTime >= 5)
        {
            sum = allTime / PureSingleton<DataManager>.instance.speedTime;
        }
        if(sum == 0)
        {
            return;
        }
        for(int i = 1;i<= PureSingleton<DataManager>.instance.DicItem.Count;i++)
        {
            XItem item1 = PureSingleton<DataManager>.instance.DicItem[i];
            if(item1.cfgid == 0&& sum >0)
            {
                sum--;
                item1.cfgid = 103;
            }
        }
        PureSingleton<DataManager>.instance.LiveJIaZitime = 0;
    }

}
