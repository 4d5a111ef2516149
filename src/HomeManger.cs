/*
 * Runs the home screen: it instantiates the home scene prefab, places the player's buildings,
 * market and resident dog, and drives per-frame behaviour while DataManager.intCanves equals 2.
 * Start builds everything from DataManager state (DicDebris entries typed "XSjianzhu",
 * CurRole.rzcfgid, CurRole.shichangcfgid). Update then runs the tutorial prompts, the mood
 * dialogue timer, click handling, the status bubble, dialogue tracking and the market upgrade
 * countdown. World objects seen by HomeCamera are mapped onto UICamera space so that UI labels
 * follow them. Leaving for another activity sets intCanves to 4, clears timers and the pool, and
 * loads the "PlayDog" scene asynchronously.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;

public class HomeManger : MonoSingletion<HomeManger>
{
    Transform ChangeOnclick;
    GameObject HeadPanel;
    GameObject bottomPanel;
    public Transform birth, panzi;
    public GameObject model, heliu, changjinghaishui;
    public Transform tubiao, UP, UpLocation, HeadCanvas, btn1, btn2, btn3, hint;
    public Transform HomeScene, SceneHomeNote;
    public GameObject home;
    public Camera HomeCamera, UICamera;
    public Transform UICanvas;
    public Transform moveNote;
    GameObject JianZhuEarnings;
    Transform JianZhuEarningsNote;
    public Transform UIScene2;
    public Transform Btn_Return;
    public Transform Btn_home;
    /// <summary>
    /// Start positions of the two buttons, captured in Start so BtnMove can snap back to them
    /// before each slide-in.
    /// </summary>
    Vector3 ReturnPos;
    Vector3 homePos;
    [Header("宠物")]
    public GameObject[] Dog = new GameObject[5];
    /// <summary>
    /// Indexed by building slot: slots 1 and up hold buildings placed by CreateJianZhu, and slot 8
    /// holds the market.
    /// </summary>
    [Header("建造")]
    public GameObject[] Jianzh = new GameObject[9];
    GameObject shichang;
    public GameObject rzDog;
    GameObject Dialogue;
    public GameObject DialogueHintPre;
    [HideInInspector]
    int delay;
    bool isdelay;
    RaycastHit hit;
    /// <summary>
    /// 气泡
    /// </summary>
    GameObject qipao;
    /// <summary>
    /// Upgrade countdown label; ShowShiChangTime creates it and ShowEffect destroys it.
    /// </summary>
    public GameObject shichangTime;
    Text txt_shichangTime;
    /// <summary>
    /// Earnings label per building slot, same indexing as Jianzh; InitJZGold reuses an existing
    /// entry instead of creating a second one.
    /// </summary>
    GameObject[] jzgold = new GameObject[9];
    bool isdianji;

    Vector3 dialogueOffset = new Vector3(0, 0.9f, 0);
    /// <summary>
    /// Does nothing unless intCanves is 2. When the shared DialogueTime equals 0, it is reset to 30
    /// and the low-mood line is shown only if moodvalue is under 70.
    /// </summary>
    void Update()
    {
        if (PureSingleton<DataManager>.instance.intCanves != 2)
            return;

        if (PureSingleton<DataManager>.instance.CurRole.step <= 22)
            Guide();

        if (PureSingleton<DataManager>.instance.DialogueTime == 0)
        {
            PureSingleton<DataManager>.instance.DialogueTime = 30;
            if (PureSingleton<DataManager>.instance.CurRole.moodvalue < 70)
            {
                ShowDialogue("我现在心情不太好，陪我玩会汪！");
            }
        }

        OnClickDog();
        ShowQiPao();
        DiaPos();
        ShowShiChangTime();
    }

    MyAtlasManager sprites = MyAtlasManager.Instance();
    public void Start()
    {
        // Must run first: every Find below searches inside the instantiated home prefab.
        CreateScene();

      JianZhuEarnings = Resources.Load<GameObject>("UI/JianZhuEarnings");
      JianZhuEarningsNote = UIScene2.Find("JianZhuEarningsNote");

        HomeCamera.gameObject.SetActive(false);
        HomeScene = home.transform.Find("HomeScene").transform;
        moveNote = home.transform.Find("HomeScene/moveNote");
        birth = HomeScene.Find("birth").transform;
        tubiao = HomeScene.Find("tubiao").transform;
        panzi = HomeScene.Find("panzi").transform;
        ChangeOnclick = HomeScene.Find("ChangeOnclick").transform;
        // Init needs ChangeOnclick, birth and panzi, so it runs after those lookups.
        Init();

        heliu = home.transform.Find("heliu").gameObject;
        changjinghaishui = home.transform.Find("changjinghaishui").gameObject;
        // Hides the two effect objects at start; this also destroys any bubble or countdown label.
        ShowEffect(false);

        ReturnPos = Btn_Return.transform.position;
        homePos = Btn_home.transform.position;
        DialogueHintPre= Resources.Load<GameObject>("UI/DialogueHint");
    }
    void CreateScene()
    {
        // The prefab is placed at the local origin of SceneHomeNote, so the home scene follows
        // that node.
        home = Instantiate<GameObject>(Resources.Load<GameObject>("ScenePre/home"));
        home.transform.SetParent(SceneHomeNote.transform);
        home.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Opens the new-player guide page matching CurRole.step (11, 12, 14, 19, 20 or 22), but only
    /// while no window is open. Update calls this every frame while step is 22 or less, so the page
    /// reopens once open windows close.
    /// </summary>
    void Guide()
    {
        if (PureSingleton<DataManager>.instance.intCanves != 2)
            return;

        if (PureSingleton<DataManager>.instance.CurRole.step == 11 && WindowManager._windows.Count == 0)
        {
            MonoSingletion<UIButten>.GetInstance().OpenUINewPlayerGuide(11);
        }

        if (PureSingleton<DataManager>.instance.CurRole.step == 12 && WindowManager._windows.Count == 0)
        {
            MonoSingletion<UIButten>.GetInstance().OpenUINewPlayerGuide(12);
        }

        if (PureSingleton<DataManager>.instance.CurRole.step == 14 && WindowManager._windows.Count == 0)
        {
            MonoSingletion<UIButten>.GetInstance().OpenUINewPlayerGuide(14);
        }

        if (PureSingleton<DataManager>.instance.CurRole.step == 19 && WindowManager._windows.Count == 0)
        {
            MonoSingletion<UIButten>.GetInstance().OpenUINewPlayerGuide(19);
        }
        if (PureSingleton<DataManager>.instance.CurRole.step == 20 && WindowManager._windows.Count == 0)
        {
            MonoSingletion<UIButten>.GetInstance().OpenUINewPlayerGuide(20);
        }
        if (PureSingleton<DataManager>.instance.CurRole.step == 22 && WindowManager._windows.Count == 0)
        {
            MonoSingletion<UIButten>.GetInstance().OpenUINewPlayerGuide(22);
        }
    }
    /// <summary>
    /// Resetting DialogueTime to 30 delays the next mood line after entry. The greeting is shown
    /// only after tutorial step 14.
    /// </summary>
    public void EnterScene()
    {
        WithinBtnMove();
        BtnMove();
        PureSingleton<DataManager>.instance.DialogueTime = 30;
        if (PureSingleton<DataManager>.instance.CurRole.step > 14)
        {
            ShowDialogue("铲屎官你回来啦，汪！");
        }
    }
    /// <summary>
    /// Snapping back to the stored start positions first makes the 0.25 s slide to btn2/btn3 replay
    /// on every entry, even if the buttons were left elsewhere.
    /// </summary>
    public void BtnMove()
    {
        Btn_Return.position = ReturnPos;
        Btn_home.position = homePos;
        Btn_Return.transform.DOMove(btn2.position, 0.25f);
        Btn_home.transform.DOMove(btn3.position, 0.25f);
    }

    /// <summary>
    /// Slides the head canvas back to UP; WithinBtnMove is the reverse, snapping to UP and then
    /// sliding to UpLocation.
    /// </summary>
    public void OuterBtnMove()
    {
        HeadCanvas.transform.DOMove(UP.transform.position, 0.5f).SetEase(Ease.Linear);
    }
    public void WithinBtnMove()
    {
        HeadCanvas.transform.position = UP.transform.position;
        HeadCanvas.transform.DOMove(UpLocation.transform.position, 0.5f).SetEase(Ease.Linear);
    }
    /// <summary>
    /// Returns the num-th spawn point under birth; InitDog uses child 1.
    /// </summary>
    public Transform GetPosition(int num)
    {
        return birth.GetChild(num);
    }

    /// <summary>
    /// Besides toggling the two effects, this destroys the bubble and the countdown label, so
    /// Update rebuilds them if their conditions still hold.
    /// </summary>
    public void ShowEffect(bool iseffect)
    {
        Destroy(qipao);
        Destroy(shichangTime);
        heliu.gameObject.SetActive(iseffect);
        changjinghaishui.gameObject.SetActive(iseffect);
    }

    /// <summary>
    /// Shows or hides the dog, bubble, dialogue and every earnings label together. The isidle2 flag
    /// is set again under the same rule as InitDog (rzcfgid below 1100 and even).
    /// </summary>
    public void ShowGoldDOg(bool isshow)
    {
        if (rzDog)
        {
            rzDog.gameObject.SetActive(isshow);
            if(PureSingleton<DataManager>.instance.CurRole.rzcfgid < 1100 && (PureSingleton<DataManager>.instance.CurRole.rzcfgid %2) ==0 )
            {
                rzDog.GetComponent<Animator>().SetBool("isidle2", true);
            }
        }  
        if (qipao)
        {
            qipao.gameObject.SetActive(isshow);
        }
        if (Dialogue)
        {
            Dialogue.gameObject.SetActive(isshow);
        }

        for (int i = 0; i < jzgold.Length; i++)
        {
            if (jzgold[i] != null)
            {
                jzgold[i].gameObject.SetActive(isshow);
            }
        }
    }

    /// <summary>
    /// Rebuilds the placed buildings from DicDebris entries typed "XSjianzhu", then the dog and the
    /// market.
    /// </summary>
    void Init()
    {
        foreach (var item in PureSingleton<DataManager>.instance.DicDebris)
        {
            if (item.Value.type == "XSjianzhu")
            {
                CreateJianZhu(item.Value);
            }
        }
        int rzid = PureSingleton<DataManager>.instance.CurRole.rzcfgid;
        InitDog(rzid);

        CreatShiChang();
    }
    /// <summary>
    /// The market prefab is chosen by CurRole.shichangcfgid and sits at ChangeOnclick child 7. Any
    /// previous market object is destroyed first.
    /// </summary>
    public void CreatShiChang()
    {
        Destroy(shichang);
        int cfgid = PureSingleton<DataManager>.instance.CurRole.shichangcfgid;
        Transform pos = ChangeOnclick.GetChild(7);
        shichang = Instantiate<GameObject>(Resources.Load<GameObject>("JIanZhuPre/" + cfgid));
        shichang.transform.position = pos.position;
        // The market fills slot 8, which UIHome.ExamineJianZhu counts among the built slots.
        Jianzh[8] = shichang;
    }
    /// <summary>
    /// Preview variant: same placement as CreatShiChang but it does not store the object in
    /// Jianzh[8]. A later CreatShiChang destroys it through the shared shichang field.
    /// </summary>
    public void YuLanShiChang(int cfgid)
    {
        Destroy(shichang);
        Transform pos = ChangeOnclick.GetChild(7);
        shichang = Instantiate<GameObject>(Resources.Load<GameObject>("JIanZhuPre/" + cfgid));
        shichang.transform.position = pos.position;
    }
    /// <summary>
    /// A cfgid of 0 means no dog, and nothing is created. Zoom from the config scales the loaded
    /// prefab before it is instantiated. Even ids below 1100 use the second idle animation, e.g.
    /// 1002 does, while 1003 and 1100 do not.
    /// </summary>
    void InitDog(int cfgid)
    {
        DBItem dataHC = PureSingleton<ZTConfig>.instance.GetDBItem(cfgid);
        if (cfgid != 0)
        {
            GameObject dogHC = Resources.Load<GameObject>("DogModel/" + cfgid);
            dogHC.transform.localScale = Vector3.one * dataHC.Zoom;
            GameObject dog = Instantiate(dogHC);
            var dogpos = birth.GetChild(1);
            // The dog has no parent, so setting localPosition places it at the world position of
            // spawn point 1.
            dog.transform.localPosition = dogpos.position;
            dog.transform.Rotate(new Vector3(19, -155, 0));
            rzDog = dog;
            if (cfgid < 1100&& (cfgid % 2) == 0)
            {
                dog.GetComponent<Animator>().SetBool("isidle2", true);
            }
            dog.GetComponent<RaceGameAIDog>().InitMove(cfgid);
        }
    }
    /// <summary>
    /// Replaces the resident dog and records the new id in CurRole.rzcfgid before greeting.
    /// </summary>
    public void SwitchDoG(int cfgid)
    {
        if (rzDog)
        {
            Destroy(rzDog);
        }
        InitDog(cfgid);

        PureSingleton<DataManager>.instance.CurRole.rzcfgid = cfgid;
        ShowDialogue("好漂亮的家，我以后就住在这里汪！");
    }
    /// <summary>
    /// No bubble is shown while the building panel is open or while no dog (the rzDog anchor) lives
    /// here. A new line replaces the old one, and each is removed after 5 seconds.
    /// </summary>
    public void ShowDialogue(string txt)
    {
        if (MonoSingletion<UIHome>.GetInstance().isOpenJianZhu || rzDog == null)
        {
            return;
        }
        if (Dialogue != null)
        {
            Destroy(Dialogue);
        }
        Dialogue = Instantiate(DialogueHintPre);
        // Parented under hint so the bubble renders in the UI layer; its position comes from the
        // dog's screen position mapped through GetUIPosition.
        Dialogue.transform.SetParent(hint);
        Dialogue.transform.localScale = Vector3.one;
        // dialogueOffset (0, 0.9, 0) lifts the bubble above the dog.
        Dialogue.transform.position = GetUIPosition(rzDog.transform) + dialogueOffset;
        Dialogue.GetComponent<Text>().text = txt;
        Destroy(Dialogue, 5f);
    }
    /// <summary>
    /// For slots 1–4, a sign stays visible only while that slot's jianzhuCfgid is 0. For example, a
    /// building in slot 2 hides panzi child 2.
    /// </summary>
    public void PaiziShow()
    {
        for (int i = 1; i <= 4; i++)
        {
            if (PureSingleton<DataManager>.instance.jianzhuCfgid[i] != 0)
            {
                panzi.GetChild(i).gameObject.SetActive(false);
            }
            else
            {
                panzi.GetChild(i).gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Hides one slot's sign unconditionally; used by the preview path, which does not record a
    /// cfgid.
    /// </summary>
    void PaiziShow(int pos)
    {
        panzi.GetChild(pos).gameObject.SetActive(false);
    }
    /// <summary>
    /// The first call for a slot creates the earnings label under JianZhuEarningsNote and
    /// initialises it with the config's Earnings. Later calls only move it and pass the new
    /// Earnings to ChangeJianZhu.
    /// </summary>
    void InitJZGold(int pos, Transform jianzhuNote, int cfgid, bool isFirst = false)
    {
        DBItem jztn = PureSingleton<ZTConfig>.instance.GetDBItem(cfgid);
        if (jzgold[pos] == null)
        {
            GameObject Earnings = Instantiate(JianZhuEarnings);
            Earnings.transform.SetParent(JianZhuEarningsNote);
            Earnings.transform.localScale = Vector3.one;

            Earnings.transform.position= GetUIPosition(jianzhuNote);
            jzgold[pos] = Earnings;
            Earnings.AddComponent<JianZhuEarningsItem>().Init(pos, jztn.Earnings,isFirst);
        }
        else
        {
            jzgold[pos].transform.position = GetUIPosition(jianzhuNote);
            jzgold[pos].GetComponent<JianZhuEarningsItem>().ChangeJianZhu(jztn.Earnings);
        }
    }

    /// <summary>
    /// Projects a world point through HomeCamera to the screen, then back out through UICamera. z
    /// is set to 0 so the result lies on the UI plane rather than at the home camera's depth.
    /// </summary>
    Vector3 GetUIPosition(Transform obj)
    {
        Vector3 pos = HomeCamera.WorldToScreenPoint(obj.position);
        Vector3 posUI = UICamera.ScreenToWorldPoint(pos);
        posUI.z = 0;
        return posUI;
    }
    /// <summary>
    /// A slot number pos uses anchor ChangeOnclick child pos-1. For example, pos 3 uses child 2 and
    /// fills Jianzh[3], jianzhuCfgid[3] and jzgold[3]. The HomeItemInfor three levels down receives
    /// the debris so clicks can identify it, and child 1 anchors the earnings label.
    /// </summary>
    void CreateJianZhu(XDebris xDebris, bool isFirst = false)
    {
        Transform pos = ChangeOnclick.GetChild(xDebris.pos-1);
        GameObject jz = Instantiate(Resources.Load<GameObject>("JIanZhuPre/" + xDebris.cfgid));
        jz.transform.position = pos.position;
        jz.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<HomeItemInfor>().xDebris = xDebris;
        Jianzh[xDebris.pos] = jz;
        PureSingleton<DataManager>.instance.jianzhuCfgid[xDebris.pos] = xDebris.cfgid;
        PaiziShow();
        InitJZGold(xDebris.pos, jz.transform.GetChild(1), xDebris.cfgid, isFirst);
    }

    /// <summary>
    /// Clears all nine slots, including the market in slot 8, and resets every cfgid to 0. It then
    /// rebuilds only the "XSjianzhu" buildings; the market is recreated by CreatShiChang, not here.
    /// </summary>
    public void CloseJianzhu()
    {
        for (int i = 0; i < Jianzh.Length; i++)
        {
            Destroy(Jianzh[i]);
            Jianzh[i] = null;
            PureSingleton<DataManager>.instance.jianzhuCfgid[i] = 0;
        }

        foreach (var item in PureSingleton<DataManager>.instance.DicDebris)
        {
            if (item.Value.type == "XSjianzhu")
            {
                CreateJianZhu(item.Value);
            }
        }
    }
    /// <summary>
    /// Without UpxDebris, the slot was empty: the new debris is marked placed and built with
    /// isFirst set. With UpxDebris, the replaced debris goes back to type "jianzhu" so that Init
    /// and CloseJianzhu stop rebuilding it. Both branches play a smoke effect at the slot's anchor.
    /// </summary>
    public void ChangedJianZhu(XDebris xDebris,XDebris UpxDebris = null)
    {
        AudioController.Instance.SoundPlay("xiujianzhu", 1);

        if (UpxDebris == null)
        {
            Destroy(Jianzh[xDebris.pos]);
            PureSingleton<DataManager>.instance.DicDebris[xDebris.cfgid].type = "XSjianzhu";
            CreateJianZhu(xDebris, true);
            PureSingleton<EffectAction>.instance.CreatEffectOnce("jianzhuwuyanwu", 2.2f, false, 1).transform.position = ChangeOnclick.GetChild(xDebris.pos - 1).position;
        }
        else
        {
            Destroy(Jianzh[xDebris.pos]);
            PureSingleton<DataManager>.instance.DicDebris[UpxDebris.cfgid].type = "jianzhu";
            PureSingleton<DataManager>.instance.DicDebris[xDebris.cfgid].type = "XSjianzhu";
            CreateJianZhu(xDebris);
            PureSingleton<EffectAction>.instance.CreatEffectOnce("jianzhuwuyanwu", 2.2f, false, 1).transform.position = ChangeOnclick.GetChild(xDebris.pos - 1).position;
        }
       
    }
    /// <summary>
    /// Preview placement: it swaps in the prefab and hides the sign, but leaves DicDebris,
    /// jianzhuCfgid, HomeItemInfor and the earnings label unchanged.
    /// </summary>
    public void ChangedJianZhuDBItem(XDebris xDebris)
    {
        GameObject _parent = ChangeOnclick.GetChild(xDebris.pos-1).gameObject;
        GameObject item = Instantiate(Resources.Load<GameObject>("JIanZhuPre/" + xDebris.cfgid));
        item.transform.position = _parent.transform.position;
        if (Jianzh[xDebris.pos] != null)
        {
            Destroy(Jianzh[xDebris.pos]);
        }
        Jianzh[xDebris.pos] = item;

        PaiziShow(xDebris.pos);
    }

    public void ChangedJianZhuDBItem(int pos)
    {
        Destroy(Jianzh[pos]);
    }

    Sprite GetSprite(string spriteName)
    {
        if (spriteName == null)
            return null;
        return sprites.LoadSprite("HomeSpriteAtlas", spriteName);
    }

    /// <summary>
    /// True when any UI raycaster reports a hit at screen point (x, y).
    /// </summary>
    public bool IsPointerOverUIObject(float x, float y)
    {
        PointerEventData eventData = new PointerEventData(EventSystem.current);
        eventData.position = new Vector2(x, y);
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventData, results);
        return results.Count > 0;
    }

    /// <summary>
    /// Acts on a left-button press only when no window is open and the pointer is not over UI. A 3D
    /// ray against the "model" layer triggers a dog line. Separately, a 2D hit is tested at the
    /// click point.
    /// </summary>
    void OnClickDog()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (WindowManager._windows.Count != 0)
                return;
            isdelay = false;

            if (EventSystem.current.IsPointerOverGameObject())
            {
                return;
            }

            Ray ray = HomeCamera.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit, int.MaxValue, 1 << LayerMask.NameToLayer("model")))
            {

                ShowDialogue("生活终于对我这只可爱的小狗子下手了吗");
            }


            // A zero direction turns the 2D raycast into a point test at the clicked world
            // position.
            RaycastHit2D hit2d = Physics2D.Raycast(HomeCamera.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (hit2d.collider != null)
            {


                GameObject go = hit2d.collider.gameObject;
                if (go.tag == "jianzhu")
                {
                    var itemHome = go.GetComponent<HomeItemInfor>();
                    XDebris xDebris = itemHome.xDebris;
                    // HomeItemInfor.pos selects the action: 1 opens CatHome, 2 washing, 3 the
                    // feeding scene and 4 the DouGou scene. Actions 2–4 show a hint instead until
                    // tutorial step exceeds 14.
                    if (itemHome.pos == 1)
                    {
                        AudioController.Instance.SoundPlay("OpenWin", 1);
                        MonoSingletion<UIHome>.GetInstance().CatHome();
                    } else if (itemHome.pos == 2)
                    {
                        go.transform.DOScale(0.8f, 0.2f);
                        AudioController.Instance.SoundPlay("OpenWin", 1);
                        if (PureSingleton<DataManager>.instance.CurRole.step <= 14)
                        {
                            MonoSingletion<GlobalManager>.GetInstance().OpenHint("狗狗还没入住呢！");
                        }
                        else
                        {
                            GoXiZaoScene();
                        }
                    }
                    else if (itemHome.pos == 3)
                    {
                        go.transform.DOScale(0.8f, 0.2f);
                        AudioController.Instance.SoundPlay("OpenWin", 1);
                        if (PureSingleton<DataManager>.instance.CurRole.step <= 14)
                        {
                            MonoSingletion<GlobalManager>.GetInstance().OpenHint("狗狗还没入住呢！");
                        }
                        else
                        {
                            OuterBtnMove();
                            GoWeiShiScene();
                        }
                    }
                    else if (itemHome.pos == 4)
                    {
                        go.transform.DOScale(0.8f, 0.2f);
                        AudioController.Instance.SoundPlay("OpenWin", 1);
                        if (PureSingleton<DataManager>.instance.CurRole.step <= 14)
                        {
                            MonoSingletion<GlobalManager>.GetInstance().OpenHint("狗狗还没入住呢！");
                        }
                        else
                        {
                            GoDouGouScene();
                        }
                    }
               
                }
                else if (go.tag == "shichang")
                {
                    OpenShiChang();
                }
            }
        }
       
    }



    void ClickDog()
    {
        RaycastHit hit;
        Ray ray = HomeCamera.ScreenPointToRay(Input.mousePosition); //射线由摄像机产生穿过鼠标点击位置
        if (Physics.Raycast(ray, out hit, int.MaxValue, 1 << LayerMask.NameToLayer("model")))
        {
            Debug.Log("检测到物体");
        }
    }

    /// <summary>
    /// Keeps an existing dialogue bubble tracking the dog every frame, with the same offset as
    /// ShowDialogue.
    /// </summary>
    void DiaPos()
    {
        if (rzDog && Dialogue)
        {
            Dialogue.transform.position = GetUIPosition(rzDog.transform)+ dialogueOffset;
            return;
        }
    }

    /// <summary>
    /// An existing bubble only follows the dog and stays until ShowEffect destroys it. Otherwise
    /// the first true condition picks the bubble: mood below 20 (feed, note child 0), then JiEState
    /// (feed, note child 1), then CleanState false (wash). A dog is required in every case.
    /// </summary>
    void ShowQiPao()
    {
        if (qipao)
        {
            qipao.transform.position = GetUIPosition(rzDog.transform);
            return;
        }
        if (PureSingleton<DataManager>.instance.CurRole.moodvalue < 20 && rzDog!= null)
        {
            qipao = Instantiate(Resources.Load<GameObject>("UI/QiPao"));
            qipao.transform.SetParent(hint);
            qipao.transform.localScale = Vector3.one;
            qipao.transform.position = GetUIPosition(rzDog.transform);

            qipao.transform.Find("Btn_Go").GetComponent<Image>().sprite = MyAtlasManager.Instance().LoadSprite("TuBiaoSpriteAtlas", "face_yiyu");
            qipao.transform.Find("Btn_Go").GetComponent<Button>().onClick.AddListener(GoFood);
            qipao.transform.Find("note").GetChild(0).gameObject.SetActive(true);
        }
        else if (PureSingleton<DataManager>.instance.JiEState && rzDog != null)
        {
            qipao = Instantiate(Resources.Load<GameObject>("UI/QiPao"));
            qipao.transform.SetParent(hint);
            qipao.transform.localScale = Vector3.one;
            qipao.transform.position = GetUIPosition(rzDog.transform);
            qipao.transform.Find("Btn_Go").GetComponent<Image>().sprite = MyAtlasManager.Instance().LoadSprite("TuBiaoSpriteAtlas", "face_jie");
            qipao.transform.Find("Btn_Go").GetComponent<Button>().onClick.AddListener(GoFood);
            qipao.transform.Find("note").GetChild(1).gameObject.SetActive(true);
        }
        else if ((!PureSingleton<DataManager>.instance.CleanState) && rzDog != null)
        {
            qipao = Instantiate(Resources.Load<GameObject>("UI/QiPao"));
            qipao.transform.SetParent(hint);
            qipao.transform.localScale = Vector3.one;
            qipao.transform.position = GetUIPosition(rzDog.transform);
            qipao.transform.Find("Btn_Go").GetComponent<Image>().sprite = MyAtlasManager.Instance().LoadSprite("TuBiaoSpriteAtlas", "face_angzang");
            qipao.transform.Find("Btn_Go").GetComponent<Button>().onClick.AddListener(GoXiZao);
        }
    }

    /// <summary>
    /// While shichangupgradetime is positive, it creates or refreshes the countdown label above the
    /// GuideNote/shichang point. When the time equals 0, it is set to -1 so this branch fires once,
    /// and then the market is rebuilt with the current cfgid.
    /// </summary>
    void ShowShiChangTime()
    {
        if (PureSingleton<DataManager>.instance.xTime.shichangupgradetime > 0)
        {
            if (shichangTime == null)
            {
                shichangTime = Instantiate(Resources.Load<GameObject>("UI/shichangTime"));
                shichangTime.transform.SetParent(hint);
                shichangTime.transform.localScale = Vector3.one;
                Vector3 pos = HomeCamera.WorldToScreenPoint(HomeScene.Find("GuideNote/shichang").transform.position);
                shichangTime.transform.position = UICamera.ScreenToWorldPoint(pos);
                txt_shichangTime = shichangTime.transform.Find("txt_shichangTime").GetComponent<Text>();
                txt_shichangTime.text = DownTime(PureSingleton<DataManager>.instance.xTime.shichangupgradetime);
                shichangTime.transform.Find("Btn_Shengji").GetComponent<Button>().onClick.AddListener(OpenJiaSu);
            }
            else
            {
                txt_shichangTime.text = DownTime(PureSingleton<DataManager>.instance.xTime.shichangupgradetime);
            }
        }
        if (PureSingleton<DataManager>.instance.xTime.shichangupgradetime == 0)
        {
            PureSingleton<DataManager>.instance.xTime.shichangupgradetime = -1;
            Destroy(shichangTime);
            HomeManger.Instance.CreatShiChang();
        }
    }

    /// <summary>
    /// Subtracts one second, then splits the total into 3600 s and 60 s units. For example, 3725
    /// becomes 3724, giving 1, (3724−3600)/60 = 2 and 3724−(60·1+2)·60 = 4, formatted as
    /// "01:02:04".
    /// </summary>
    string DownTime(int Countdown)
    {
        Countdown = Countdown -1;
        var minute = Countdown / 3600;
        var second = (Countdown - minute * 3600) / 60;
        var seco = Countdown - (60 * minute + second) * 60;
        return string.Format("{0}:{1}:{2}", minute.ToString("D2"), second.ToString("D2"), seco.ToString("D2"));
    }


    /// <summary>
    /// jzid tells the PlayDog scene which activity to open (2 here). Setting intCanves to 4 stops
    /// Update's home logic before timers and the pool are cleared and the scene load starts.
    /// </summary>
    void GoXiZao()
    {
        PureSingleton<DataManager>.instance.jzid = 2;
        PureSingleton<DataManager>.instance.intCanves = 4;
        PureSingleton<TimerManager>.instance.clearAllTimer();
        PoolManager.Instance.ClearPool();
        StartCoroutine(LoadScence());
    }
    /// <summary>
    /// Same transition as GoXiZao, with jzid 3.
    /// </summary>
    void GoFood()
    {
     
        OuterBtnMove();
        PureSingleton<DataManager>.instance.jzid = 3;
        PureSingleton<DataManager>.instance.intCanves = 4;
        PureSingleton<TimerManager>.instance.clearAllTimer();
        PoolManager.Instance.ClearPool();
        StartCoroutine(LoadScence());
    }
    void OpenJiaSu()
    {
        MonoSingletion<UIHome>.GetInstance().OpenUIJiaSuShiChang();
    }
    void GoXiZaoScene()
    {
        if (isdianji)
            return;
        OuterBtnMove();
        PureSingleton<DataManager>.instance.jzid = 2;
        PureSingleton<DataManager>.instance.intCanves = 4;
        PureSingleton<TimerManager>.instance.clearAllTimer();
        PoolManager.Instance.ClearPool();
        StartCoroutine(LoadScence());
    }
    /// <summary>
    /// Feeding activity, jzid 3; unlike the other routes, it does not call OuterBtnMove before
    /// LoadScence.
    /// </summary>
    public void GoWeiShiScene()
    {
        if (isdianji)
            return;

        PureSingleton<DataManager>.instance.jzid = 3;
        PureSingleton<DataManager>.instance.intCanves = 4;
        PureSingleton<TimerManager>.instance.clearAllTimer();
        PoolManager.Instance.ClearPool();
        StartCoroutine(LoadScence());
    }

    /// <summary>
    /// At tutorial step 20, entering here closes the guide, removes its pointer effect and advances
    /// the step to 21 before the DouGou scene (jzid 4) loads.
    /// </summary>
    public void GoDouGouScene()
    {
        if (isdianji)
            return;
        if(PureSingleton<DataManager>.instance.CurRole.step == 20)
        {
            PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", false);
            WindowManager.GetInstance().Close<UINewPlayerGuide>();
           PureSingleton<DataManager>.instance.CurRole.step = 21;
        }
        OuterBtnMove();
        PureSingleton<DataManager>.instance.jzid = 4;
        PureSingleton<DataManager>.instance.intCanves = 4;
        PureSingleton<TimerManager>.instance.clearAllTimer();
        PoolManager.Instance.ClearPool();
        StartCoroutine(LoadScence());
    }

    public void OpenShiChang()
    {
        MonoSingletion<UIHome>.GetInstance().OpenShiChang();
    }

    AsyncOperation aync;
    /// <summary>
    /// Slides the head canvas out, then waits for the asynchronous load of "PlayDog"; the operation
    /// is kept in aync.
    /// </summary>
    IEnumerator LoadScence()
    {
        OuterBtnMove();
        aync = SceneManager.LoadSceneAsync("PlayDog");
        yield return aync;
    }

    /// <summary>
    /// Looks the panels up again on each call. True moves the head to local y 75 and the bottom to
    /// -140; false restores -48 and 0. The targets are absolute, so repeated calls do not
    /// accumulate.
    /// </summary>
    public void Conceal(bool isConceal)
    {
        HeadPanel = MonoSingletion<GameControl>.Instance.UIScene2.Find("HomeHeadPanelCanvas/HeadPanel").gameObject;
        bottomPanel = MonoSingletion<GameControl>.Instance.UIScene2.Find("HomebottomPanelCanvas/bottomPanel").gameObject;
        if (isConceal)
        {
            HeadPanel.transform.DOLocalMoveY(75, 0.3f);
            bottomPanel.transform.DOLocalMoveY(-140, 0.3f);
        }
        else
        {
            HeadPanel.transform.DOLocalMoveY(-48, 0.3f);
            bottomPanel.transform.DOLocalMoveY(0, 0.3f);
        }
    }
    /// <summary>
    /// Moves the bottom panel by 1.2 world units relative to where it is, so two calls with the
    /// same flag move it twice.
    /// </summary>
    public void ConcealNext(bool isConceal)
    {
        bottomPanel = MonoSingletion<GameControl>.Instance.UIScene2.Find("HomebottomPanelCanvas/bottomPanel").gameObject;
        if (isConceal)
        {
            bottomPanel.transform.DOMoveY(1.2f, 0.3f).SetRelative();
        }
        else
        {
            bottomPanel.transform.DOMoveY(-1.2f, 0.3f).SetRelative();
        }
    }
}
