/*
 * Runs the kennel scene, where the player's dog sits among three buildings labelled pool, canteen
 * and playground, with pos values 2, 3 and 4. Start wires up the UI and reads the current building
 * and play index from DataManager. It then builds the building sprites and the dog, and slides the
 * head and bottom panels in. Left and Right, fired by the arrow buttons or by a horizontal drag in
 * OnGUI, step pos around the cycle, tween PlayCamera to the new building, swap the bottom panel
 * and rotate the scene list so the buildings wrap round. The dog model is hidden during each move
 * and shown again by a TimerManager callback that Update drives every frame, and CloseScene slides
 * the panels out, clears timers and the pool, and loads the Game scene.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 狗窝界面管理器
/// </summary>
public class PlayDogManger : MonoSingletion<PlayDogManger>
{
    /// <summary>
    /// 滑动方向
    /// </summary>
    private enum slideVector { nullVector, up, down, left, right }
    #region 控件
    #region 头像栏
    public Transform birth;
    /// <summary>
    /// The three building transforms, treated as left, centre and right, so scene[1] is the one in
    /// view; Left and Right move an outer building across and rotate the list to keep that order.
    /// </summary>
    public List<Transform> scene = new List<Transform>();
    /// <summary>
    /// 模型面板
    /// </summary>
    public Transform modelNote;
    /// <summary>
    /// 爱心面板
    /// </summary>
    public Transform aixinNote;
    #endregion

    #region 摄像机区域
    /// <summary>
    /// 玩耍界面摄像机
    /// </summary>
    public Camera PlayCamera;
    public Camera UICamera;
    #endregion

    #region 文字区域
    public Text txt_nickname;
    #endregion

    #region Canvas
    public Transform UICanvas;
    #endregion

    #region 心情指数
    public Text moodNum;
    public Slider MoodSlider;
    #endregion

    #region 狗的位置
    public Transform DogPos;
    public Transform Note;
    public Text txt_name;
    #endregion

    /// <summary>
    /// While true, Left and Right only show the 互动中 hint and leave pos, camera and panels
    /// unchanged.
    /// </summary>
    public bool isplaying;

    private Transform yongchi;
    private Transform shitang;
    private Transform youlechang;

    /// <summary>
    /// 建筑配置ID
    /// </summary> 
    private int jianzhuCfgid;
    /// <summary>
    /// 实际位置
    /// </summary>
    private int pos;
    /// <summary>
    /// 播放的动画下标
    /// </summary>
    private int PlayIndex;
    /// <summary>
    /// 播放的上一个下标
    /// </summary>
    private int UPpos;

   
    #region UI面板
    private Transform mask;

    private Transform HomeHeartUI;
    public Transform LevelOne;
    public Transform LevelTwo;
    public Transform LevelThree;
    public Transform HeadPanel; 
    public Transform OpenUI;
    public Transform UIScene;

    public Transform up;
    public Transform upPosition;
    public Transform down;
    public Transform downPosition;

    #endregion

    public Animation ani_aixin;
    /// <summary>
    /// 食物显示面板
    /// </summary>
    public Transform shiwuNote;

    /// <summary>
    /// Drag origin for swipe detection; after each check it is reset to the latest point, so the
    /// next swipe is measured from where the last one was judged.
    /// </summary>
    private Vector2 touchFirst = Vector2.zero;
    private Vector2 touchSecond = Vector2.zero;
    private slideVector currentVector;
    public float offsetTime = 0.1f;
    public float SlidingDistance = 50;
    /// <summary>
    /// Sums Time.deltaTime over drag events; a swipe is judged only once this passes offsetTime,
    /// and then it restarts at zero.
    /// </summary>
    private float timer;
    #endregion

    private Vector3 vector1;
    /// <summary>
    /// Spacing between neighbouring buildings on x.
    /// </summary>
    private Vector3 buildingSpacing = new Vector3(7.2f, 0f, 0f);
    /// <summary>
    /// Camera offset from the building in view, 50 units back on z, used by both the snap in
    /// PlayCameraPos and the tweens in PlayCameraMove.
    /// </summary>
    private Vector3 offect = new Vector3(0f, 0f, -50f);

    private void Start()
    {
        #region UI初始化
        // The window, effect and global managers are set up first because InitShowJianZhu and
        // Goxnqing later open windows on LevelOne.
        WindowManager.GetInstance().Initialize();
        PureSingleton<EffectAction>.instance.Initialize(UICanvas);
        MonoSingletion<GlobalManager>.GetInstance().Initialize(LevelOne, LevelTwo, LevelThree);

        aixinNote = UICanvas.Find("UIScene/HomeHeadPanelCanvas/HeadPanel/aixinNote"); 
        txt_nickname = UICanvas.Find("UIScene/HomeHeadPanelCanvas/HeadPanel/Btn_HeadInfor/txt_nickname").GetComponent<Text>();

       
        moodNum = UICanvas.Find("UIScene/HomeHeadPanelCanvas/HeadPanel/HomeHeartUI/moodNum").GetComponent<Text>();
        MoodSlider = UICanvas.Find("UIScene/HomeHeadPanelCanvas/HeadPanel/HomeHeartUI/MoodSlider").GetComponent<Slider>();
        // 向左边按钮
        UICanvas.Find("UIScene/move/left").GetComponent<Button>().onClick.AddListener(Left);
        txt_name = UICanvas.Find("UIScene/move/txt_name").GetComponent<Text>();
        // 向右边按钮
        UICanvas.Find("UIScene/move/right").GetComponent<Button>().onClick.AddListener(Right);


        #endregion

        #region 按钮位置 
        up = UIScene.Find("Note/up");
        upPosition = UIScene.Find("Note/upPos");
        down = UIScene.Find("Note/down");
        downPosition = UIScene.Find("Note/downPos");
        #endregion

        #region 界面三处建筑
        yongchi = GameObject.Find("yongchi").transform;
        shitang = GameObject.Find("shitang").transform;
        youlechang = GameObject.Find("youlechang").transform;
        #endregion

        // Third child of Note; shown only while the pool (pos 2) is in view.
        mask = Note.GetChild(2);
        shiwuNote = Note.Find("shiwuNote");
        ShowJueSe();

        #region     获取当前位置信息  

        // pos is expected to be 2, 3 or 4: jianzhuCfgid is indexed by it, and InitShowJianZhu also
        // reads indices 2 to 4, so the array needs at least five entries.
        pos = PureSingleton<DataManager>.instance.jzid;
        PlayIndex = PureSingleton<DataManager>.instance.PlayIndex;
        jianzhuCfgid = PureSingleton<DataManager>.instance.jianzhuCfgid[pos];
        #endregion

        HeadPanel = UICanvas.Find("UIScene/HomeHeadPanelCanvas/HeadPanel");
        // HomeHeartUI has to be found before ShowMood, which parents the low-mood effect to it.
        HomeHeartUI = HeadPanel.Find("HomeHeartUI");
        HomeHeartUI.Find("Btn_openWin").GetComponent<Button>().onClick.AddListener(Goxnqing);
        ani_aixin = HomeHeartUI.Find("Btn_openWin").GetComponent<Animation>();

        ShowMood();
        #region 获取建筑对象图片
        // Needs pos, PlayIndex and mask already set; it also assigns OpenUI, which WithinBtnMove
        // below slides in.
        InitShowJianZhu();
        #endregion

        PureSingleton<EffectAction>.instance.Initialize(UICanvas);

        #region 按钮移动位置
        if (pos==2)
        {
            txt_name.text = "泳池";
        }
        else if (pos ==3)
        {
            txt_name.text = "食堂";
        }
        else if (pos==4)
        {
            txt_name.text = "游乐场";
        }
        WithinBtnMove();
        #endregion
        HeadPanel.Find("Btn_CloseWin").GetComponent<Button>().onClick.AddListener(CloseScene);
    }
     

    /// <summary>
    /// Turns a horizontal mouse drag into a building switch. distance is start minus current point,
    /// so a leftward drag gives positive x. The first test passes when distanceX - distanceY &gt;
    /// SlidingDistance and distanceX + distanceY &gt; -SlidingDistance; with the defaults, a drag
    /// from (300,200) to (220,200) gives distanceX 80 and calls Right. The second test is the
    /// mirror, so a drag of more than 50 to the right calls Left, and a mostly vertical drag passes
    /// neither.
    /// </summary>
    private void OnGUI()
    {
       
        if (Event.current.type == EventType.MouseDown) 
        {

            touchFirst = Event.current.mousePosition;
        }
        if (Event.current.type == EventType.MouseDrag)
        { 
            touchSecond = Event.current.mousePosition;
            timer += Time.deltaTime;
            if (timer > offsetTime)
            {
                touchSecond = Event.current.mousePosition;

                Vector2 distance = touchFirst - touchSecond;

                float distanceX = distance.x;
                float distanceY = distance.y;

                if (distanceY + SlidingDistance < distanceX && distanceY > -distanceX - SlidingDistance)
                {
                    Right();
                    currentVector = slideVector.left;
                }
                else if (distanceY > distanceX + SlidingDistance && distanceY < -distanceX - SlidingDistance)
                {
                    Left();
                    currentVector = slideVector.right;
                }
                timer = 0;
                // Restarting from the current point lets one long drag switch more than once, one
                // step per offsetTime window that covers another 50 pixels.
                touchFirst = touchSecond;
            }

            if (Event.current.type == EventType.MouseUp)
            {
                currentVector = slideVector.nullVector;
            }
        }
    } 
    /// <summary>
    /// 心情腾升动画
    /// </summary>
    public void PlayAniAiXin()
    {
        ani_aixin.Play("suofangAni");
    }
    /// <summary>
    /// 关闭界面
    /// </summary>
    public void CloseScene()
    {
        AudioController.Instance.SoundPlay("CloseWin", 1f);
        StartCoroutine(LoadScence());
    }

    AsyncOperation aync;
    /// <summary>
    /// Slides the panels out, then calls clearAllTimer, clears the object pool and sets IsGoHome
    /// before starting the asynchronous load of the Game scene; the coroutine ends when the load
    /// completes.
    /// </summary>
    private IEnumerator LoadScence()
    {
        OuterBtnMove();
        PureSingleton<TimerManager>.instance.clearAllTimer();
        PoolManager.Instance.ClearPool();
        PureSingleton<DataManager>.instance.IsGoHome = true;
        aync = SceneManager.LoadSceneAsync("Game");
        yield return aync;
    }

    /// <summary>
    /// 界面外的按钮移动
    /// </summary>
    public void OuterBtnMove()
    {
        // Reverse of WithinBtnMove: both panels tween over 0.5 back to the off-screen up and down
        // marks.
        HeadPanel.transform.DOMove(up.transform.position, 0.5f).SetEase(Ease.OutQuart);
        OpenUI.transform.DOMove(down.transform.position, 0.5f).SetEase(Ease.OutQuart);
    }

    /// <summary>
    ///界面内的按钮移动
    /// </summary>
    public void WithinBtnMove()
    {
        // Snapping first makes the slide always start from the off-screen marks, wherever the
        // panels were.
        HeadPanel.transform.position = up.position;
        OpenUI.position = down.position;
        HeadPanel.transform.DOMove(upPosition.transform.position, 0.5f).SetEase(Ease.OutQuart);
        OpenUI.transform.DOMove(downPosition.transform.position, 0.5f).SetEase(Ease.OutQuart);

    }
    /// <summary>
    /// 向左切换场景
    /// </summary>
    void Left()
    {
        if (isplaying)
        {
            MonoSingletion<GlobalManager>.GetInstance().ErrorHint("互动中...");
            return;
        }
        AudioController.Instance.SoundPlay("qiehuanhudong", 1f);
        // Steps pos down and wraps 2 to 4: from 2 it becomes 1 and is reset to 4.
        pos--;
        if (pos == 1)
        {
            pos = 4;
        }
        // Camera tween, panel swap and label below all use the new pos.
        PlayCameraMove();
        
        if (pos == 2)
        {
            txt_name.text = "泳池";
        }
        else if (pos ==3)
        {
            txt_name.text = "食堂";
        }
        else if (pos==4)
        {
            txt_name.text = "游乐场";
        }
        // Moves the rightmost building to one spacing left of the leftmost, then JiaoHuan rotates
        // the list. With buildings at x 0, 7.2 and 14.4, the one at 14.4 goes to -7.2 and the list
        // becomes -7.2, 0, 7.2, so the new scene[1] is the old left building the camera is heading
        // for.
        scene[2].position = scene[0].position - buildingSpacing;
        JiaoHuan();

    }

    /// <summary>
    /// Rotates the list right by one, so [a, b, c] becomes [c, a, b]; callers set the moved
    /// building's position before calling.
    /// </summary>
    void JiaoHuan()
    {
        Transform left = scene[0];
        Transform centre = scene[1];
        scene[0] = scene[2];
        scene[1] = left;
        scene[2] = centre;
    }

    /// <summary>
    /// 向右切换场景
    /// </summary>
    void Right()
    {
        if (isplaying)
        {
            MonoSingletion<GlobalManager>.GetInstance().ErrorHint("互动中...");
            return;
        }
        AudioController.Instance.SoundPlay("qiehuanhudong", 1f);
        pos++;
        // Wraps 4 to 2: the step to 5 is reset to 2.
        if (pos == 5)
        {
            pos = 2;
        }

        PlayCameraMove();
        if (pos == 2)
        {
            txt_name.text = "泳池";
        }
        else if (pos ==3)
        {
            txt_name.text = "食堂";
        }
        else if (pos==4)
        {
            txt_name.text = "游乐场";
        }
        // Mirror of Left: the leftmost building moves one spacing right of the rightmost and
        // JiaoHuan1 rotates left, so with x 0, 7.2 and 14.4 the one at 0 goes to 21.6.
        scene[0].position = scene[2].position + buildingSpacing;
        JiaoHuan1();
    }

    /// <summary>
    /// Rotates the list left by one, so [a, b, c] becomes [b, c, a].
    /// </summary>
    void JiaoHuan1()
    {
        Transform left = scene[0];
        scene.RemoveAt(0);
        scene.Add(left);

    }
     
    void Update()
    {
        // Advances every timer in TimerManager.timerList once per frame; the delayed ShowDog after
        // a switch fires through this.
        foreach (var item in TimerManager.timerList)
        {
            item.AdvanceTime();
        }
    }

    #region 切换场景
    /// <summary>
    /// 启动界面只计算一次
    /// </summary>
    void Init()
    {
        int pos = PureSingleton<DataManager>.instance.jzid;
    }
    /// <summary>
    /// 打开养成种类调节
    /// </summary>
    void Goxnqing()
    { 
        AudioController.Instance.SoundPlay("OpenWin", 1f);
        WindowManager.GetInstance().Open<UIFewBlackBG>(LevelOne);
        // The backdrop window is opened before UIXingQing, whose Init result WinPopout then scales
        // in.
        UIXingQing uixingqing = WindowManager.GetInstance().Open<UIXingQing>(LevelOne).Init();
        WinPopout.GetInstance().WinDoScale(uixingqing.transform);
    }

    /// <summary>
    /// 初始化建筑
    /// </summary>
    private void InitShowJianZhu()
    {
        // Sets each building's art from DataManager.jianzhuCfgid at indices 2, 3 and 4. Zero loads
        // a default sprite into the first slot; otherwise the config item's Grade picks which
        // child slot gets the sprite named after cfgid, so Grade 2 fills child 2. It then opens
        // the bottom panel for the starting building, places the camera and fills the scene list.
        UPpos = pos;
        DogPos = youlechang.Find("DogPos").transform;
        // The single dog model is placed at the playground's DogPos; later switches only hide and
        // show it.
        ShowDogModel(1);
        yongchi.GetComponent<SpriteRenderer>().sprite = MyAtlasManager.Instance().LoadSprite("jzbg", "jz2");
        if (pos == 2)
        {
            mask.gameObject.SetActive(true);
        }

        if (PureSingleton<DataManager>.instance.jianzhuCfgid[2] == 0)
        {
            yongchi.transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sprite = MyAtlasManager.Instance().LoadSprite("jz2", "jz2_0");
        }
        else
        {
            int cfgid = PureSingleton<DataManager>.instance.jianzhuCfgid[2];
            DBItem yongchiDBItem = PureSingleton<ZTConfig>.instance.GetDBItem(cfgid);

            string name = "jz2" + cfgid;
            yongchi.transform.GetChild(0).GetChild(yongchiDBItem.Grade).GetComponent<SpriteRenderer>().sprite = MyAtlasManager.Instance().LoadSprite("jz2", cfgid+"");
        }

        if (PureSingleton<DataManager>.instance.jianzhuCfgid[3] == 0)
        {
            shitang.GetComponent<SpriteRenderer>().sprite = MyAtlasManager.Instance().LoadSprite("jz3_0", "jz3_0");
        }
        else
        {
            int cfgid = PureSingleton<DataManager>.instance.jianzhuCfgid[3];
            DBItem shitangDBItem = PureSingleton<ZTConfig>.instance.GetDBItem(cfgid);
            // The canteen's atlas name joins jz3 and cfgid, so cfgid 12 would load sprite 12 from
            // atlas jz312.
            string name = "jz3" + cfgid;
            shitang.transform.GetChild(1).GetChild(shitangDBItem.Grade).GetComponent<SpriteRenderer>().sprite = MyAtlasManager.Instance().LoadSprite(name, cfgid+"");
        }

        youlechang.GetComponent<SpriteRenderer>().sprite = MyAtlasManager.Instance().LoadSprite("jzbg", "jz4");
        if (PureSingleton<DataManager>.instance.jianzhuCfgid[4] == 0)
        {
            youlechang.transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().sprite = MyAtlasManager.Instance().LoadSprite("jz4", "jz4_0");
        }
        else
        {
            int cfgid = PureSingleton<DataManager>.instance.jianzhuCfgid[4];
            DBItem youlechangDBItem = PureSingleton<ZTConfig>.instance.GetDBItem(cfgid);
            youlechang.transform.GetChild(2).GetChild(youlechangDBItem.Grade).GetComponent<SpriteRenderer>().sprite = MyAtlasManager.Instance().LoadSprite("jz4", cfgid+"");
        }


        // The playground (4) gets UIProPlayDog; the other two get UIPlayDog with the stored
        // PlayIndex.
        if(PureSingleton<DataManager>.instance.jzid==4)
        {
            OpenUI = WindowManager.GetInstance().Open<UIProPlayDog>(LevelOne).Init().transform;
        }
        else
        {

            OpenUI = WindowManager.GetInstance().Open<UIPlayDog>(LevelOne).Init(pos, PlayIndex).transform;
        }
        // The camera is placed before the list shift below; that shift moves only a building other
        // than the current one, so the camera stays on its target.
        PlayCameraPos(); 
       scene.Add(yongchi.transform);
        scene.Add(shitang.transform);
        scene.Add(youlechang.transform);
        // The list starts as pool, canteen, playground. For pos 2 the playground wraps to the
        // left, giving playground, pool, canteen; for pos 4 the pool wraps to the right, giving
        // canteen, playground, pool; pos 3 keeps the starting order.
        if (pos == 2)
        {
            scene[2].position = scene[0].position - buildingSpacing;
            JiaoHuan();
        }
        else if (pos == 4)
        {
            scene[0].position = scene[2].position+buildingSpacing;
            JiaoHuan1();
        }
     }


    void SceneMove()
    {

    }

    /// <summary>
    /// 设置摄像机位置
    /// </summary>
    void PlayCameraPos()
    {
        // Snaps the camera to the current building plus offect; a pos outside 2 to 4 leaves it
        // where it is.
        if (pos == 2)
        {
            PlayCamera.transform.position = yongchi.transform.position + offect;
        }
        else if (pos == 3)
        {
            PlayCamera.transform.position = shitang.transform.position + offect;
        }
        else if (pos == 4)
        {
            PlayCamera.transform.position = youlechang.transform.position + offect;
        }
    }

    /// <summary>
    /// 设置摄像机移动
    /// </summary>
    void PlayCameraMove()
    { 
        // Cancels a ShowDog still pending from an earlier switch, then hides the dog and mask
        // while the camera tweens over 0.5 to the new building.
        PureSingleton<TimerManager>.instance.clearTimer(new Handler(ShowDog));
        model.gameObject.SetActive(false);
        mask.gameObject.SetActive(false);
        if (pos == 2)
        {
            PlayCamera.transform.DOMove(yongchi.transform.position + offect, 0.5f).SetEase(Ease.OutQuart);
        }
        else if (pos == 3)
        {
            PlayCamera.transform.DOMove(shitang.transform.position + offect, 0.5f).SetEase(Ease.OutQuart);
        }
        else if (pos == 4)
        {
            PlayCamera.transform.DOMove(youlechang.transform.position + offect, 0.5f).SetEase(Ease.OutQuart);
        }
        // Replaces the bottom panel: pos 2 and 3 reopen UIPlayDog with play index 2, and pos 4
        // opens UIProPlayDog. The new panel is placed straight at downPosition, without the slide
        // used in Start.
        if (pos==2)
        {
            WindowManager.GetInstance().Close<UIPlayDog>();
            WindowManager.GetInstance().Close<UIProPlayDog>();
            OpenUI = WindowManager.GetInstance().Open<UIPlayDog>(LevelOne).Init(pos, 2).transform;
            OpenUI.position = downPosition.transform.position;
        }
        else if (pos==4)
        {

            WindowManager.GetInstance().Close<UIPlayDog>(); 
            OpenUI = WindowManager.GetInstance().Open<UIProPlayDog>(LevelOne).Init().transform;
            OpenUI.position = downPosition.transform.position;
        }
        else if (pos==3)
        {
            WindowManager.GetInstance().Close<UIPlayDog>();
            WindowManager.GetInstance().Close<UIProPlayDog>();
            OpenUI = WindowManager.GetInstance().Open<UIPlayDog>(LevelOne).Init(pos, 2).transform;
            OpenUI.position = downPosition.transform.position;
        }
 
        // Shows the dog again after the TimerManager delay of 400; UPpos records the building just
        // switched to.
        PureSingleton<TimerManager>.instance.doOnce(400, new Handler(ShowDog));
        UPpos = pos;
    }

     
    void ShowDog()
    {
        // The mask comes back only at the pool.
        if (pos==2)
        {
            mask.gameObject.SetActive(true);
        }
        model.gameObject.SetActive(true);
    }




    /// <summary>
    /// 创建建筑
    /// </summary>
    /// <param name="cfgid"></param>
    /// <param name="pos"></param>
    void CreateJianZhu(int cfgid, Transform pos)
    {
        // Loads the prefab JIanZhuPre/<cfgid> from Resources and places an instance at the given
        // transform's position.
        GameObject go = Resources.Load<GameObject>("JIanZhuPre/" + cfgid);
        GameObject jianzhuGo = Instantiate(go);
        jianzhuGo.transform.position = pos.position;
    }

    void ShowJueSe()
    {
        // Fills the nickname and builds the role model under modelNote; Start calls it after
        // txt_nickname has been found.
        txt_nickname.text = PureSingleton<DataManager>.instance.CurRole.nickname;
        PureSingleton<DisposeAction>.instance.CreareModel(PureSingleton<DataManager>.instance.CurRole.rolemodel,modelNote);
    }

    /// <summary>
    /// 展示心情指数
    /// </summary>
    public void ShowMood()
    {
        // Mirrors CurRole.moodvalue into the label and slider, and keeps the xinqingzhidi effect
        // only while mood is below 20: 19 creates it, 20 removes it.
        moodNum.text = PureSingleton<DataManager>.instance.CurRole.moodvalue.ToString();
        MoodSlider.value = PureSingleton<DataManager>.instance.CurRole.moodvalue;
      if(PureSingleton<DataManager>.instance.CurRole.moodvalue<20)
        {
            PureSingleton<EffectAction>.instance.CreatEffect("xinqingzhidi", HomeHeartUI, 1f);
        }
      else
        {
            PureSingleton<EffectAction>.instance.DestroyEffect("xinqingzhidi");
        }
    }
    public GameObject model;
    public Animator _animator;
    private Animator _Mananimator;
    public DogContorller Contorller;
    /// <summary>
    /// 定位狗的坐标
    /// </summary>
    /// <param name="pos"></param>
    void ShowDogModel(int pos)
    {
        // Loads DogModel/<rzcfgid> and sets the scale on the loaded prefab before Instantiate, so
        // the new instance takes it: ids above 1100 get 2, the rest get Size of the config item's
        // Pos.
        int modelID = PureSingleton<DataManager>.instance.CurRole.rzcfgid;
        DBItem dogItem= PureSingleton<ZTConfig>.instance.GetDBItem(modelID);
       GameObject go= Resources.Load<GameObject>("DogModel/" + modelID);
        if (modelID > 1100)
        {
            go.transform.localScale = Vector3.one * 2;
        }
        else
        {
            go.transform.localScale = Vector3.one *Size(dogItem.Pos);
        }
        model = Instantiate(go);
        model.transform.position = DogPos.transform.position;
        _animator= model.GetComponent<Animator>();
        Contorller = model.GetComponent<DogContorller>();
        PureSingleton<DisposeAction>.instance.ShowModelShiPin(modelID, model);
    }

    /// <summary>
    /// 自动调节大小
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    float Size(int pos)
    {
        // Returns 35 for every pos value.
        if (pos == 1)
        {
            return 35;
        }
        else if (pos == 2)
        {
            return 35;
        }
        return 35;
    }

    /// <summary>
    /// Does not change moodvalue itself, so callers update it first. Exactly 100 plays the
    /// full-mood effect once; then the display refreshes and the heart animation plays.
    /// </summary>
    public void AddMood()
    {
      
        if (PureSingleton<DataManager>.instance.CurRole.moodvalue == 100)
        {
            PureSingleton<EffectAction>.instance.CreatEffectOnce("xinqingzhiman", 5, true
                , 1f);
        }
        ShowMood();
        PlayAniAiXin();
    }
    #endregion
}
