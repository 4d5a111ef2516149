/*
 * Runs a 30-slot merge shelf: it builds the slot and rack objects, spawns items, boxes and gold
 * labels from the pool into slots, and moves, swaps or merges them. Three DataManager tables keyed
 * by slot number stay in step through every change: dicInsItem holds the live object, DicItem the
 * stored cfgid and dicGold the gold label. InitShowSheif must run before any item is placed,
 * because Empty reads the jiaziList array it fills; expSlider must be assigned before Init. Merges
 * grant experience through AddExp, which can add a slot through AddShelf, and that can rescale the
 * whole scene through Shrink. It also drives model animations, daily sign-in rewards and
 * highlights of matching slots during a drag.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;


public class DisposeAction: PureSingleton<DisposeAction>
{
    public static Transform Shelf;
    /// <summary>
    /// Static, so it must be assigned from outside before Init; InitExp and AddExp keep its value
    /// equal to CurRole.exp, and AddExp relies on that to work out the level-up remainder.
    /// </summary>
    public static Slider expSlider;
    /// <summary>
    /// World camera; CreatXingXing uses it to turn an item's world position into a screen point.
    /// </summary>
    public Camera CameraMain;
    public static GameObject Effect1;
    public static GameObject Effect2;
    private GameObject man;
    /// <summary>
    /// Turns that screen point back into a world position on the UI layer, so the star effect
    /// appears over the item.
    /// </summary>
    public Camera UICamera;
    public bool istrue = false;
    /// <summary>
    /// Scenery transforms found by name in InitShowSheif; Shrink scales and moves them once 13
    /// slots are unlocked.
    /// </summary>
    private Transform shanLeft;
    private Transform shanRight;
    private Transform shu;
    private Transform fanchuan;
    /// <summary>
    /// Animator on the first child of the model made by CreareModel; PaiShou, PlayAction and
    /// IdleAction need CreareModel to have run first.
    /// </summary>
    private Animator _animator;
    /// <summary>
    /// Parent for every gold label made by CreatGold.
    /// </summary>
    public Transform GoldCanvas;
    /// <summary>
    /// Target of the star's flight, looked up by path on first use in CreatXingXing and cached
    /// after that.
    /// </summary>
    private Transform note;
    /// <summary>
    /// The Gezi instance; child i, for i from 1 to 30, is slot i, and child 0 is not a slot.
    /// </summary>
    public Transform ShelfRoot;
    /// <summary>
    /// Rack instance whose child i matches slot i: its child 0 marks where the slot sits, and a
    /// child named "effectPos" marks where highlight effects go.
    /// </summary>
    public Transform JiaZi;
    /// <summary>
    /// A box from the three-argument CreateBox starts 1000 units above its slot and then tweens its
    /// local Y to 0, so it drops in.
    /// </summary>
    private Vector3 offect = new Vector3(0, 1000, 0);
    /// <summary>
    /// Indexed directly by slot number, so 31 entries cover slots 1 to 30 and entry 0 stays null;
    /// InitShowSheif fills it with the first child of each slot, which serves as the item's parent.
    /// </summary>
    public GameObject[] jiaziList = new GameObject[31];
    /// <summary>
    /// Compound adds this to the dragged item before tweening it onto its partner.
    /// </summary>
    private Vector3 excursion = new Vector3(0f, 0f, -50f);
    /// <summary>
    /// Holds the merging pair during the 500 ms Compound delay; CompoundMove clears it.
    /// </summary>
    public GameObject[] use = new GameObject[2];//用于合成的时候
    public int[] useInt = new int[2];
    /// <summary>
    /// Gold labels are moved here, 1000 units up in local space, before going back to the pool.
    /// </summary>
    private Vector3 GoldOffect = new Vector3(0f,1000f,0f);
    /// <summary>
    /// True only between Compound and CompoundMove; CreatItem skips Timer.AutomationDog while it is
    /// set.
    /// </summary>
    public bool pause = false;
    /// <summary>
    /// UpDog places the merge effect at the merge position plus this, that is 10 units lower on z.
    /// </summary>
    private Vector3 offset = new Vector3(0f, 0f, -10f);
    public Transform goldUI;

    public Transform HeadPanel;

    /// <summary>
    /// Prefab loaded on each ShowCanPos call; the spawned copies are kept in ListjiaziEffect until
    /// ClearConceal returns them.
    /// </summary>
    private GameObject jiaziEffect;
    private List<GameObject> ListjiaziEffect = new List<GameObject>();
    
    
    /// <summary>
    /// Only refreshes the experience bar.
    /// </summary>
    public void Init()
    {
        InitExp();
    }

    /// <summary>
    /// The bar's maximum comes from the experience table row for the current grade, so grade 3 uses
    /// DicExp[3].Exp as the value needed to level up.
    /// </summary>
    public void InitExp()
    {
        var CurLv = PureSingleton<DataManager>.instance.CurRole.grade;
        expSlider.maxValue = PureSingleton<ZTConfig>.instance.DicExp[CurLv].Exp;
        expSlider.value = PureSingleton<DataManager>.instance.CurRole.exp;
    }

     /// <summary>
     /// 当玩家进入的时候
     /// </summary>
     /// <param name="num"></param>
     /// <param name="parent"></param>
     /// <param name="scene"></param>
    public Transform InitShowSheif(int num,Transform parent,GameObject scene)
    {
        // Both prefabs are instantiated fresh on every call, and the slot root is scaled by
        // CurRole.size, which Shrink sets to 0.7 once 13 slots exist.
        Transform gezi = GameObject.Instantiate(Resources.Load<GameObject>("Prefab/Gezi")).transform;
        JiaZi = GameObject.Instantiate(Resources.Load<GameObject>("Prefab/JiaZi")).transform;
        gezi.SetParent(parent);
        gezi.localScale = Vector3.one * PureSingleton<DataManager>.instance.CurRole.size;
        gezi.position = parent.position;
        Transform _scene = scene.transform;
        
        // The rack hangs under the scene at a fixed local position; Shrink later moves it to other
        // fixed spots.
        JiaZi.SetParent(_scene);
        JiaZi.localScale = Vector3.one * PureSingleton<DataManager>.instance.CurRole.size;
        
        JiaZi.localPosition = new Vector3(-1.06f,-3.17f,0f);
        // Transform.Find returns null when no child has that name, and Shrink scales these four
        // without checking.
        shanLeft = _scene.Find("shanLeft");
        shanRight = _scene.Find("shanRight");
        shu = _scene.Find("shu");
        fanchuan = _scene.Find("fanchuan");
        
        ShelfRoot = gezi;
        
        // Slots 1 to num are shown with their rack pieces and the rest are hidden, but every slot
        // is still recorded and snapped so AddShelf can reveal it later.
        for (int i = 1; i <= 30; i++)
        {
            Transform slot = gezi.GetChild(i);
            Transform posTransform = JiaZi.GetChild(i).GetChild(0);
            if (i<=num)
            {
                slot.gameObject.SetActive(true);
                // Unlocking slot 14, 16 or 18 hides the child named "tui" on rack piece 5, 8 or
                // 11; AddShelf uses the same mapping when slots are added one by one.
                JiaZi.GetChild(i).gameObject.SetActive(true);
                //判断加阻是否带有电线
                if (i == 14)
                    JiaZi.GetChild(5).Find("tui").gameObject.SetActive(false);
                else if (i == 16)
                    JiaZi.GetChild(8).Find("tui").gameObject.SetActive(false);
                else if(i == 18)
                    JiaZi.GetChild(11).Find("tui").gameObject.SetActive(false);
            }
            else
            {
                slot.gameObject.SetActive(false);
                JiaZi.GetChild(i).gameObject.SetActive(false);
            }
            // Filled for locked slots as well, so Empty works for any slot from 1 to 30.
            jiaziList[i] = gezi.GetChild(i).GetChild(0).gameObject;
            // Slots and rack live under different parents, so each slot is moved onto the world
            // position of its rack marker.
            slot.position = posTransform.position;
        }
        // Applies the layout for the stored slot count without tweens; a count of 13 or more jumps
        // straight to the 0.7 scale.
        Shrink(false);
        return gezi;
    }

    /// <summary>
    /// Snaps every slot back onto its rack marker; needed after the rack has been moved or scaled,
    /// since the slots do not follow it on their own.
    /// </summary>
    public void JiaZiPositiom()
    {
        for (int i = 1; i <= 30; i++)
        {
            Transform _pos = JiaZi.GetChild(i).GetChild(0);
            ShelfRoot.GetChild(i).position = _pos.position;
        }
    }

    
    /// <summary>
    /// With no position given, the model goes to the object named "ModelNote". The animator comes
    /// from the model's first child, and GuideMan then places a second model chosen by
    /// CurRole.rolemodel.
    /// </summary>
    public void CreareModel(string name,Transform position = null)
    {
        if (position==null)
        {
            position = GameObject.Find("ModelNote").transform;
        }
        man = GameObject.Instantiate(Resources.Load<GameObject>("Model/"+name));
        man.transform.position = position.position;
        _animator = man.transform.GetChild(0).GetComponent<Animator>();
        GuideMan();
    }

    /// <summary>
    /// No timer is set here, so the clap flag stays on until something calls IdleAction.
    /// </summary>
    public void PaiShou()
    {
        _animator.SetBool("ispaishou",true);
    }

    /// <summary>
    /// Only "paishou" and "jusang" are recognised; each sets its flag and schedules IdleAction 1500
    /// ms later, and any other string does nothing.
    /// </summary>
    public void PlayAction(string action)
    {
        switch (action)
        {
            case "paishou":
                _animator.SetBool("ispaishou",true);
                PureSingleton<TimerManager>.instance.doOnce(1500,IdleAction);
                break;
            case "jusang":
                _animator.SetBool("isjusang",true);
                PureSingleton<TimerManager>.instance.doOnce(1500,IdleAction);
                break;
        }
    }

    /// <summary>
    /// Clears both flags, whichever one was set.
    /// </summary>
    private void IdleAction()
    {
        _animator.SetBool("ispaishou",false);
        _animator.SetBool("isjusang",false);
    }
    
    /// <summary>
    /// 创建元素
    /// </summary>
    /// <param name="xItem"></param>
    public void CreateItem(XItem xItem)
    {
        // A cfgid of 0 marks an empty slot, so nothing is spawned.
        if (xItem.cfgid==0)
        {
            return;
        }
        int pos = xItem.pos;
        DBItem config = PureSingleton<ZTConfig>.instance.GetDBItem(xItem.cfgid);
        // Prefabs are named by cfgid, so config 1003 loads "DogPrefab/1003".
        GameObject cloneITem = Resources.Load<GameObject>("DogPrefab/" + config.CfgId);

        GameObject cloneGo = PoolManager.Instance.Spawn(cloneITem);
        CatObj catObj = cloneGo.GetComponent<CatObj>();
        catObj.cfgid = config.CfgId;
        catObj.name = config.ItemName;
        catObj.grade = config.Grade;
        catObj.earnings = config.Earnings;
        catObj.type = config.Type;
        catObj.pos = pos;
        catObj.price = config.Price;

        // Each accessory flag is set when the matching debris entry exists with num equal to 1;
        // for "cat" items ShowShiPin below sets all three flags again from ischuandai.
        if (PureSingleton<DataManager>.instance.DicDebris.ContainsKey(config.Sketch1) &&
            PureSingleton<DataManager>.instance.DicDebris[config.Sketch1].num == 1)
        {
            catObj.accessories1 = true;
        }
        if (PureSingleton<DataManager>.instance.DicDebris.ContainsKey(config.Sketch2) &&
            PureSingleton<DataManager>.instance.DicDebris[config.Sketch2].num == 1)
        {
            catObj.accessories2 = true;
        }

        if (PureSingleton<DataManager>.instance.DicDebris.ContainsKey(config.Sketch3) &&
            PureSingleton<DataManager>.instance.DicDebris[config.Sketch3].num == 1)
        {
            catObj.accessories3 = true;
        }

        // The item is parented under the slot's first child and scaled to 110 locally.
        var empty = Empty(pos).transform;
        cloneGo.name = config.CfgId.ToString();
        cloneGo.transform.SetParent(empty);
        cloneGo.transform.localScale = Vector3.one * 110;
        cloneGo.transform.position = empty.position;
        // Only "cat" items get a gold label, accessory visuals and idle variant.
        if (config.Type== "cat")
        {
            float num = config.Earnings;
            CreatGold(num,pos,config.Grade,cloneGo);
            ShowShiPin(config.CfgId,cloneGo);
            ShowIdle(cloneGo,config);
        }
        // Only the live-object table is written here; DicItem for this slot is left as it is.
        PureSingleton<DataManager>.instance.dicInsItem[pos] = cloneGo;
    }
    /// <summary>
    /// 创建宝箱
    /// </summary>
    public void CreateBox(int pos = -1)
    {
        // A pos of -1 asks for a random unlocked empty slot; it is still -1 when the shelf is
        // full, and then nothing is created. A call with a single int argument binds to this
        // overload, because C# prefers the candidate that needs no default arguments.
        if (pos == -1)
        {
            pos = EmptySheifPos();
        }
        if (pos == -1)
            return;
        
        var empty = Empty(pos);
        // Unlike the three-argument overload, the box is placed at once with no drop.
        GameObject instance = CloneBox(pos);
        instance.transform.position = empty.transform.position;
        instance.transform.SetParent(empty.transform);
        instance.transform.localScale = Vector3.one* 110;
        PureSingleton<DataManager>.instance.dicInsItem[pos] = instance;
        int cfgid = instance.GetComponent<CatObj>().cfgid;
        // Writes the box's cfgid so the stored slot no longer reads as empty.
        PureSingleton<DataManager>.instance.DicItem[pos].cfgid = cfgid;
        if (PureSingleton<DataManager>.instance.hechengtime > 0)
        {
            if (PureSingleton<DataManager>.instance.intCanves == 1)
            {
            }
        }
    }
    /// <summary>
    /// Same flow as the one-argument overload, but CloneBox gets the two flags and the box drops in
    /// from offect above.
    /// </summary>
    public void CreateBox(int pos = -1,bool isHigh = false,bool isshipin = false)
    {
        if (pos == -1)
        {
            pos = EmptySheifPos();
        }
        if (pos == -1)
            return;
        
        var empty = Empty(pos);
        GameObject instance = CloneBox(pos,isHigh,isshipin);
        instance.transform.position = empty.transform.position + offect;
        instance.transform.SetParent(empty.transform);
        instance.transform.localScale = Vector3.one* 110;
        // This runs after SetParent, so the tween moves the box from 1000 units above down to the
        // slot's origin in 0.8 seconds.
        instance.transform.DOLocalMoveY(0, 0.8f).SetEase(Ease.OutQuart);
        PureSingleton<DataManager>.instance.dicInsItem[pos] = instance;
        int cfgid = instance.GetComponent<CatObj>().cfgid;
        PureSingleton<DataManager>.instance.DicItem[pos].cfgid = cfgid;
        if (PureSingleton<DataManager>.instance.hechengtime > 0)
        {
            if (PureSingleton<DataManager>.instance.intCanves == 1)
            {
            }
        }
    }

    void OpenBox(GameObject box)
    {
        // Opening is handled entirely by the CreatCat component on the box.
        CreatCat _creatCat = box.GetComponent<CreatCat>();
        _creatCat.OpenBox();
    }

    /// <summary>
    /// 新手创建宝箱
    /// </summary>
    public void NewCreateBox()
    {
        // Tutorial step: fills slot 1 first and then slot 2, moving the front guide to step 2 or
        // 4; once both slots hold objects, nothing happens.
        if (PureSingleton<DataManager>.instance.dicInsItem[1]==null)
        {
            CreateBox(1);
            PureSingleton<PlayerInfor>.instance.isStartGame = false;
            WindowManager.GetInstance().Get<UIFrontGuide>().Init(2);
        }
        else if (PureSingleton<DataManager>.instance.dicInsItem[2]==null)
        {
            CreateBox(2);
            PureSingleton<PlayerInfor>.instance.isStartGame = true;
            WindowManager.GetInstance().Get<UIFrontGuide>().Init(4);
        }
    }
    /// <summary>
    /// 生成宠物下的钱
    /// </summary>
    public GameObject CreatGold(float goldNum,int pos,int grade,GameObject dog)
    {
        
        // The label text is the amount formatted by Transition.ChangeChinese, and the label scales
        // with CurRole.size so it matches the shelf.
        var cloneGo = SpawnItem("Gold");
        string num = PureSingleton<Transition>.instance.ChangeChinese(goldNum);
        cloneGo.GetComponent<Gold>().Init(num,grade,dog);
        cloneGo.transform.SetParent(GoldCanvas);
        cloneGo.transform.localScale = Vector3.one * PureSingleton<DataManager>.instance.CurRole.size;
        // Replaces whatever label entry the slot had.
        PureSingleton<DataManager>.instance.dicGold[pos] = cloneGo;
        return cloneGo;
    }
    /// <summary>
    /// 销毁2个升级
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="obj"></param>
    public void RecycleUpgrade(int pos,GameObject obj)
    {
        // A null object means no upgrade.
        if (obj == null)
            return;
        // The next grade is read before the object goes back to the pool.
        int grade = obj.GetComponent<CatObj>().grade+1;
        PureSingleton<DataManager>.instance.dicInsItem[pos] = null;
        PureSingleton<DataManager>.instance.DicItem[pos].cfgid = 0;
        PoolManager.Instance.UnSpawn(obj);
        //销毁钱了 了
        var gold = PureSingleton<DataManager>.instance.dicGold[pos];
        PureSingleton<DataManager>.instance.dicGold[pos] = null;
        PoolManager.Instance.UnSpawn(gold);
        // The new item uses cfgid 1000 + grade, and AddExp gets the new grade: a grade-4 item
        // becomes 1005 and grants 50 experience.
        CreatItem(grade,pos);
        AddExp(grade);
    }

    /// <summary>
    /// Builds the item of the given grade in slot pos and fills both the live-object and cfgid
    /// tables; a box passed in is removed first, so the slot is cleared before it is reused.
    /// </summary>
    public GameObject CreatItem(int grade,int pos,GameObject box = null,bool isHigh = false)
    {
        if (box!=null)
        {
            RemoveBox(box);
        }
        // Worked example: grade 5 gives cfgid 1005, which must exist in ZTConfig.DicItem.
        int cfgid = 1000 + grade;
        DBItem config = PureSingleton<ZTConfig>.instance.DicItem[cfgid];
        GameObject cloneITem = Resources.Load<GameObject>("DogPrefab/" + config.CfgId);

        GameObject cloneGo = PoolManager.Instance.Spawn(cloneITem);
        CatObj catObj = cloneGo.GetComponent<CatObj>();
        catObj.name = config.ItemName;
        catObj.cfgid = config.CfgId;
        catObj.grade = config.Grade;
        catObj.earnings = config.Earnings;
        catObj.type = config.Type;
        catObj.pos = pos;
        catObj.price = config.Price;
        
        
        
        // The same num == 1 checks as CreateItem; ShowShiPin at the end sets all three flags again
        // from ischuandai.
        if (PureSingleton<DataManager>.instance.DicDebris.ContainsKey(config.Sketch1) &&
            PureSingleton<DataManager>.instance.DicDebris[config.Sketch1].num == 1)
        {
            catObj.accessories1 = true;
        }
        if (PureSingleton<DataManager>.instance.DicDebris.ContainsKey(config.Sketch2) &&
            PureSingleton<DataManager>.instance.DicDebris[config.Sketch2].num == 1)
        {
            catObj.accessories2 = true;
        }

        if (PureSingleton<DataManager>.instance.DicDebris.ContainsKey(config.Sketch3) &&
            PureSingleton<DataManager>.instance.DicDebris[config.Sketch3].num == 1)
        {
            catObj.accessories3 = true;
        }
        cloneGo.name = config.CfgId.ToString();
        // Unlike CreateItem, both tables are written, so stored state and live objects stay in
        // step.
        PureSingleton<DataManager>.instance.dicInsItem[pos] = cloneGo;
        PureSingleton<DataManager>.instance.DicItem[pos].cfgid = config.CfgId;
        var empty = Empty(pos);
        cloneGo.transform.SetParent(empty.transform);
        cloneGo.transform.position = empty.transform.position;
        cloneGo.transform.localScale = Vector3.one * 110;
        CreatGold(config.Earnings,pos,config.Grade,cloneGo);
        // Handles first-time grade rewards.
        NewGrade(config);//宠物衣服换取
        // Skipped while a Compound is in flight; CompoundMove clears pause before it calls UpDog,
        // so a merged item does reach this call.
        if (pause==false)
        {
            MonoSingletion<Timer>.Instance.AutomationDog();
        }
        ShowShiPin(config.CfgId,cloneGo);
        ShowIdle(cloneGo,config);
        return cloneGo;
    }

    void ShowIdle(GameObject _object,DBItem dBItem)
    {
        // The animator sits two levels below the root, which is deeper than the one CreareModel
        // uses for the player model.
        var animation = _object.transform.GetChild(0).GetChild(0).GetComponent<Animator>();
        // Even grades switch to the second idle animation; odd grades keep the default.
        if (dBItem.Grade%2==0)
        {
            animation.SetBool("isidle2",true);
        }
    }

    public void ShowShiPin(int cfgid,GameObject dog)
    {
        DBItem dBItem = PureSingleton<ZTConfig>.instance.GetDBItem(cfgid);
        CatObj _catObj = dog.GetComponent<CatObj>();
        // Accessory k (0 to 2) is the k-th child under child 0/0/0 and is shown only when the
        // debris for Sketch k+1 exists and is worn (ischuandai); otherwise the flag and visual are
        // both turned off.
        if (PureSingleton<DataManager>.instance.DicDebris.ContainsKey(dBItem.Sketch1) && PureSingleton<DataManager>.instance.DicDebris[dBItem.Sketch1].ischuandai)
        {
            _catObj.accessories1 = true;
            dog.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            _catObj.accessories1 = false;
            dog.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).gameObject.SetActive(false);
        }
        if (PureSingleton<DataManager>.instance.DicDebris.ContainsKey(dBItem.Sketch2) && PureSingleton<DataManager>.instance.DicDebris[dBItem.Sketch2].ischuandai)
        {
            _catObj.accessories2 = true;
            dog.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(true);
        }
        else
        {
            _catObj.accessories2 = false;
            dog.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(false);
        }

        if (PureSingleton<DataManager>.instance.DicDebris.ContainsKey(dBItem.Sketch3) && PureSingleton<DataManager>.instance.DicDebris[dBItem.Sketch3].ischuandai)
        {
            _catObj.accessories3 = true;
            dog.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(2).gameObject.SetActive(true);
        }
        else
        {
            _catObj.accessories3 = false;
            dog.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(2).gameObject.SetActive(false);
        }
    }

    public void ShowModelShiPin(int cfgid,GameObject dog)
    {
        // Configs above 1100 return at once; for the others the same three accessory rules apply,
        // but on the shallower path child 0/child k of a display model, and no CatObj flags
        // change.
        if(cfgid>1100)
            return;
        DBItem dBItem = PureSingleton<ZTConfig>.instance.GetDBItem(cfgid);
        if (PureSingleton<DataManager>.instance.DicDebris.ContainsKey(dBItem.Sketch1) && PureSingleton<DataManager>.instance.DicDebris[dBItem.Sketch1].ischuandai)
        {
            dog.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            dog.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
        }
        if (PureSingleton<DataManager>.instance.DicDebris.ContainsKey(dBItem.Sketch2) && PureSingleton<DataManager>.instance.DicDebris[dBItem.Sketch2].ischuandai)
        {
            dog.transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
        }
        else
        {
            dog.transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
        }

        if (PureSingleton<DataManager>.instance.DicDebris.ContainsKey(dBItem.Sketch3) && PureSingleton<DataManager>.instance.DicDebris[dBItem.Sketch3].ischuandai)
        {
            dog.transform.GetChild(0).GetChild(2).gameObject.SetActive(true);
        }
        else
        {
            dog.transform.GetChild(0).GetChild(2).gameObject.SetActive(false);
        }
    }
    private void NewGrade(DBItem dBItem)
    {
        // Runs only when the item's grade is higher than the best grade reached so far, so each
        // new grade is rewarded once.
        if (PureSingleton<DataManager>.instance.CurRole.doggrade < dBItem.Grade)
        {
            PureSingleton<DataManager>.instance.CurRole.charmvalue += dBItem.Charmvalue;
            XPrice xPrice = new XPrice(PureSingleton<DataManager>.instance.CurRole.roleid,dBItem.Grade,dBItem.Price);
            PureSingleton<DataManager>.instance.CurRole.doggrade = dBItem.Grade;
            // Records the price for this grade, with the grade as the key.
            PureSingleton<DataManager>.instance.DicPrice.Add(dBItem.Grade,xPrice);
            XItem xItem = new XItem(dBItem.CfgId,PureSingleton<DataManager>.instance.CurRole.roleid,dBItem.Pos,null,0,0);
            // The product list is guarded, so a cfgid already in it is not added twice.
            if (PureSingleton<DataManager>.instance.DicProItems.ContainsKey(dBItem.CfgId)==false)
            {
                PureSingleton<DataManager>.instance.DicProItems.Add(dBItem.CfgId,xItem);
            }
            
            // Grade 2 and above opens the share popup, and reaching grade 2 also marks the game as
            // started.
            if (dBItem.Grade >= 2)
            {
                PureSingleton<PopUpWindows>.instance.Share(dBItem);
            }

            if (dBItem.Grade ==2)
            {
                PureSingleton<PlayerInfor>.instance.isStartGame = true;
            }

            PureSingleton<DataManager>.instance.UpdateMainTask(23);
            //猫的数量增加
            if (dBItem.Grade == 3||dBItem.Grade%5==0)
            {
                PureSingleton<DataManager>.instance.UpdateMainTask(27);
            }
        }
    }
    
    public void CreatXingXing(GameObject targetItem)
    {
        // The z of this screen point is the item's distance from CameraMain, and the same value is
        // used as the distance for UICamera below.
        Vector3 pos =  CameraMain.WorldToScreenPoint(targetItem.transform.position);
        
        GameObject go = Resources.Load<GameObject>("UI/xingXing");
        GameObject instance = PoolManager.Instance.Spawn(go);
        instance.transform.SetParent(HeadPanel);
        Vector3 worldPos = PureSingleton<DisposeAction>.instance.UICamera.ScreenToWorldPoint(pos);
        instance.transform.position = worldPos;
        instance.transform.localScale = Vector3.one;
        instance.transform.position = worldPos;
        if (note==null)
        {
            // Looked up by path only on the first call; the cached transform is the target the
            // star flies toward through BezierDrawLine.
            note = GameObject.Find("UICanvas/Note/Note/targetExp").transform;
        }
        instance.GetComponent<BezierDrawLine>().Init(0,note);
        
        // Each star advances daily tasks 6 to 9 by one call each.
        PureSingleton<DataManager>.instance.UpdateEveryTask(6);
        PureSingleton<DataManager>.instance.UpdateEveryTask(7);
        PureSingleton<DataManager>.instance.UpdateEveryTask(8);
        PureSingleton<DataManager>.instance.UpdateEveryTask(9);
    }

    public GameObject CloneBox(int pos,bool isHigh = false,bool isshipin = false)
    {
        // Later checks override earlier ones: isHigh beats isshipin, and the timed box beats both.
        int cfgid = 103;
        if (PureSingleton<DataManager>.instance.CurRole.exp<=50)
        {
            cfgid = 103;
        }

        if (isshipin==true)
        {
            cfgid = 102;
        }

        if (isHigh==true)
        {
            cfgid = 104;
        }
        
        //老虎计
        if (PureSingleton<DataManager>.instance.laohujiTime<=0&&PureSingleton<DataManager>.instance.CurRole.step >= 5)
        {
            PureSingleton<DataManager>.instance.laohujiTime = 120;
            cfgid = 101;
        }
        
        DBItem config = PureSingleton<ZTConfig>.instance.GetDBItem(cfgid);
        GameObject cloneITem = Resources.Load<GameObject>("DogPrefab/" + config.CfgId);

        GameObject cloneGo = PoolManager.Instance.Spawn(cloneITem);
        CatObj catObj = cloneGo.GetComponent<CatObj>();
        // Only cfgid, type and pos are set on a box; grade, earnings and price are left as the
        // pooled object had them.
        catObj.cfgid = config.CfgId;
        catObj.type = config.Type;
        catObj.pos = pos;
        return cloneGo;
    }

    public void RemoveBox(GameObject item)
    {
        // The slot comes from the box itself, so callers only pass the object.
        int pos = item.GetComponent<CatObj>().pos;
        PureSingleton<DataManager>.instance.dicInsItem[pos] = null;
        PureSingleton<DataManager>.instance.DicItem[pos].cfgid = 0;
        PoolManager.Instance.UnSpawn(item);
    }

    public GameObject CloneEffect(string EffectName)
    {
        // Pooled effect loaded from the SpecialEffects resources folder.
        GameObject cloneItem = Resources.Load<GameObject>("SpecialEffects/"+EffectName);
        GameObject clone = PoolManager.Instance.Spawn(cloneItem);
        return clone;
    }
    /// <summary>
    /// 测试生成 拿GameObjectpool 的obj是从PoolManager.Instance.Spawn
    /// </summary>
    /// <param name="itemName"></param>
    /// <returns></returns>
    public  GameObject SpawnItem(string itemName)
     {
        // Pooled object loaded from the Prefab resources folder; CreatGold uses it for "Gold".
        GameObject cloneItem = Resources.Load<GameObject>("Prefab/"+itemName);
        GameObject cloneGo = PoolManager.Instance.Spawn(cloneItem);
        return cloneGo;
     }

    public void AddExp(int Itemgrade)
    {
        int curGrade = PureSingleton<DataManager>.instance.CurRole.grade;
        // Each merge is worth ten times the item's grade, e.g. grade 3 gives 30.
        int num = Itemgrade * 10;//增加经验
        int curexp = PureSingleton<DataManager>.instance.CurRole.exp;
        curexp += num;
        float maxexp = PureSingleton<ZTConfig>.instance.DicExp[curGrade].Exp;
        // Levels up only when the total goes strictly above the maximum; exactly reaching it stays
        // in the else branch. At most one level is gained per call.
        if (curexp > maxexp)
        {
            // Worked example: max 100, bar at 90, gain 30 gives a total of 120; the gap is 10, so
            // the new exp is 30 - 10 = 20 and the bar's maximum switches to the next grade's row.
            var newexp = (maxexp - expSlider.value).ToString();
            PureSingleton<DataManager>.instance.CurRole.exp = num - int.Parse(newexp);
            expSlider.value = PureSingleton<DataManager>.instance.CurRole.exp;
            expSlider.maxValue = PureSingleton<ZTConfig>.instance.DicExp[curGrade+1].Exp;
            PureSingleton<DataManager>.instance.CurRole.grade++;
            MonoSingletion<GameControl>.GetInstance().UpdateGrade();
            // Each level-up unlocks one more slot (up to 30) and opens the upgrade popup.
            AddShelf();
            UpgradeTanChuang();//打开升级弹窗
            int grade = PureSingleton<DataManager>.instance.CurRole.grade;
            // Reaching grade 4 or 11 advances main task 21.
            if (grade == 4||grade == 11)
            {
                PureSingleton<DataManager>.instance.UpdateMainTask(21); 
            }
            
        }
        else
        {
            expSlider.value += num;
            PureSingleton<DataManager>.instance.CurRole.exp = curexp;
        }
    }

    void AddShelf()
    {
        // Thirty is the slot limit, after which levelling up adds nothing.
        if(PureSingleton<DataManager>.instance.CurRole.shelfnum>=30)
            return;
        int num = PureSingleton<DataManager>.instance.CurRole.shelfnum;
        num++;
        PureSingleton<DataManager>.instance.CurRole.shelfnum = num;
        ShelfRoot.GetChild(num).gameObject.SetActive(true);
        JiaZi.GetChild(num).gameObject.SetActive(true);
        // The new slot gets an empty entry (cfgid 0) so the lookups in DicItem find it.
        XItem xItem = new XItem(0,PureSingleton<DataManager>.instance.CurRole.roleid,num);
        PureSingleton<DataManager>.instance.DicItem.Add(num,xItem);
        PureSingleton<DataManager>.instance.UpdateMainTask(25);
        // Shrink sees the new count, so it tweens only at the points where the layout changes.
        Shrink(true);
        //判断电线是否生效
        if (num == 14)
            JiaZi.GetChild(5).Find("tui").gameObject.SetActive(false);
        else if (num == 16)
            JiaZi.GetChild(8).Find("tui").gameObject.SetActive(false);
        else if(num == 18)
            JiaZi.GetChild(11).Find("tui").gameObject.SetActive(false);
    }

    /// <summary>
    /// Layout follows the slot count: 10 to 12 slots move the rack lower, and 13 or more also scale
    /// the shelf and rack to 0.7 and shrink and move the scenery; CurRole.size becomes 0.7, and
    /// later slots and gold labels are scaled by it.
    /// </summary>
    public void Shrink(bool isTweening)
    {
        int index = PureSingleton<DataManager>.instance.CurRole.shelfnum;
        if (isTweening)
        {
            // With tweens, the 0.7 change runs only at exactly 13, because AddShelf adds one slot
            // per call and so passes 13 once; moving from 13 to 14 changes nothing here.
            if (index >= 10 && index<13)
            {
                JiaZi.DOLocalMove(new Vector3(-1.06f, -3.57f, 0), 0.5f);
                MonoSingletion<GameControl>.Instance.GeZiPosition();
            }

            if (index == 13)
            {
                Debug.Log("suoxiao");
                ShelfRoot.transform.DOScale(Vector3.one*0.7f,0.4f);
                JiaZi.transform.DOScale(Vector3.one*0.7f,0.4f);
                JiaZi.transform.DOLocalMove(new Vector3(-1.58f, -3.68f, 0),0.4f);
                MonoSingletion<GameControl>.Instance.GeZiPosition();
                
                PureSingleton<DataManager>.instance.CurRole.size = 0.7f;
                shanLeft.DOScale(Vector3.one * 0.8f,0.5f);
                shanRight.DOScale(Vector3.one * 0.8f,0.5f);
                shu.DOScale(Vector3.one * 0.8f,0.5f);
                fanchuan.DOScale(Vector3.one * 0.8f,0.5f);
                shanLeft.transform.DOLocalMove(new Vector3(-1.2f,2.09f,0f),0.5f);
                shanRight.transform.DOLocalMove(new Vector3(3.09f,1.9f,0f),0.5f);
                shu.transform.DOLocalMove(new Vector3(-2.44f,2.76f,0f),0.5f);
                fanchuan.transform.DOLocalMove(new Vector3(2.42f,-0.31f,0f),0.5f);
                Debug.Log("jiesu");
            }
        }
        else
        {
            // Without tweens, 13 or more is checked, since a stored count can already be above 13
            // when the shelf is built.
            if (index >= 10 && index<13)
            {
                JiaZi.transform.localPosition = new Vector3(-1.06f, -3.57f, 0);
                JiaZiPositiom();
            }

            if (index >= 13)
            {
                ShelfRoot.transform.localScale = Vector3.one*0.7f;
                JiaZi.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                JiaZi.transform.localPosition = new Vector3(-1.58f, -3.68f, 0);
                JiaZiPositiom();

                PureSingleton<DataManager>.instance.CurRole.size = 0.7f;
                shanLeft.localScale = Vector3.one * 0.8f;
                shanRight.localScale = Vector3.one * 0.8f;
                shu.localScale = Vector3.one * 0.8f;
                fanchuan.localScale = Vector3.one * 0.8f;
                shanLeft.transform.localPosition = new Vector3(-1.2f,2.09f,0f);
                shanRight.transform.localPosition = new Vector3(3.09f,1.9f,0f);
                shu.transform.localPosition = new Vector3(-2.44f,2.76f,0f);
                fanchuan.transform.localPosition = new Vector3(2.42f,-0.31f,0f);
            }
        }

    }

    public void UpgradeTanChuang()
    {
        // Shows nothing unless intCanves is 1 and isCloseWin is false.
        if (PureSingleton<DataManager>.instance.intCanves != 1 || PureSingleton<DataManager>.instance.isCloseWin==true)
            return;
        // Any open windows are closed first, so the popup opens on its own behind the Black
        // overlay.
        if (WindowManager._windows.Count != 0&&PureSingleton<DataManager>.instance.isCloseWin==false)
        {
            WindowManager.GetInstance().CloseAllCloseWin();
        }
        AudioController.Instance.SoundPlay("HuoDeGou");
        WindowManager.GetInstance().Open<Black>(null);
        UIAddCatShelf _uiAddCatShelf =  WindowManager.GetInstance().Open<UIAddCatShelf>(null).Init(0);
        WinPopout.GetInstance().WinDoScale(_uiAddCatShelf.transform);

    }
    /// <summary>
    /// 根据记录的插入位置来返回对应槽位
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    public GameObject Empty(int pos)
    {
        // Maps a slot number to its parent object; 0 gives null, and anything above 30 is outside
        // the array.
        return jiaziList[pos];
    }

    public Vector3 EffectiaZiPos(int pos)
    {
        // Highlight effects go to the rack piece's "effectPos" child, not to the slot itself.
        return JiaZi.GetChild(pos).transform.Find("effectPos").position;
    }
    /// <summary>
    /// 获取空的格
    /// </summary>
    /// <returns></returns>
    public int EmptySheifPos()
    {
        // Only unlocked slots, 1 up to shelfnum, are considered; the result is -1 when all hold an
        // object, otherwise one of the empty ones picked with GTTools.RandomNum.
        List<int> emptyNum = new List<int>();

        for (int i = 1; i <= PureSingleton<DataManager>.instance.CurRole.shelfnum; i++)
        {
            if (PureSingleton<DataManager>.instance.dicInsItem[i]==null)
            {
                emptyNum.Add(i);
            }
        }

        if (emptyNum.Count==0)
        {
            return -1;
        }
        int num = GTTools.RandomNum(0, emptyNum.Count);
        return emptyNum[num];
    }

    /// <summary>
    /// 是否有空格子
    /// </summary>
    /// <returns></returns>
    public bool FindEmptySheif()
    {
        // The same scan as EmptySheifPos, but it stops at the first empty slot.
        for (int i = 1; i <= PureSingleton<DataManager>.instance.CurRole.shelfnum; i++)
        {
            if (PureSingleton<DataManager>.instance.dicInsItem[i] == null)
                return true;
        }

        return false;
    }


    /// <summary>
    /// 单纯移动
    /// </summary>
    /// <param name="selfpos"></param>
    /// <param name="item"></param>
    /// <param name="targetPos"></param>
    public void ChangePosition(int selfpos,GameObject item,int targetPos)
    {

        // Move into an empty slot: targetPos is assumed empty, because its three table entries are
        // overwritten with the moving item's entries, not swapped.
        PositionExchange(item, targetPos);
        item.GetComponent<CatObj>().pos = targetPos;
        PureSingleton<DataManager>.instance.dicInsItem[selfpos] = null;
        PureSingleton<DataManager>.instance.dicInsItem[targetPos] = item;
        int firstcfgid  = PureSingleton<DataManager>.instance.DicItem[selfpos].cfgid;
        PureSingleton<DataManager>.instance.DicItem[selfpos].cfgid = 0;
        PureSingleton<DataManager>.instance.DicItem[targetPos].cfgid = firstcfgid;
        //移动Gold元素
        GameObject goldFirst = PureSingleton<DataManager>.instance.dicGold[selfpos];
        PureSingleton<DataManager>.instance.dicGold[selfpos] = null;
        PureSingleton<DataManager>.instance.dicGold[targetPos] = goldFirst;

        
    }

    public void ChangePosition(int selfpos,GameObject selfItem,int targetPos,GameObject targetItem)
    {
        CatObj _catObj = selfItem.GetComponent<CatObj>();
        CatObj _targetCatObj = targetItem.GetComponent<CatObj>();
        // Matching cfgids below 1050 merge at once through Recycle with no lift animation, e.g.
        // two 1003 items become one 1004 in the target slot; anything else is a swap.
        if(_catObj.cfgid == _targetCatObj.cfgid&&_catObj.cfgid < 1050)//向合成
        {
            Recycle(selfpos,selfItem,targetPos,targetItem);
            return;
        }
        PositionExchange(selfpos, selfItem, targetPos, targetItem);

        //GO记录
        int selfObjectPos = _catObj.pos;
        _catObj.pos = _targetCatObj.pos;
        _targetCatObj.pos = selfObjectPos;
        //改变动态数据
        PureSingleton<DataManager>.instance.dicInsItem[selfpos] = targetItem;
        PureSingleton<DataManager>.instance.dicInsItem[targetPos] = selfItem;
        //交换两个位置的cfgid
        int firstcfgid  = PureSingleton<DataManager>.instance.DicItem[selfpos].cfgid;
        int secondcfgid = PureSingleton<DataManager>.instance.DicItem[targetPos].cfgid;
        PureSingleton<DataManager>.instance.DicItem[selfpos].cfgid = secondcfgid;
        PureSingleton<DataManager>.instance.DicItem[targetPos].cfgid = firstcfgid;
        //移动Gold
        GameObject goldFirst = PureSingleton<DataManager>.instance.dicGold[selfpos];
        GameObject goldSecond = PureSingleton<DataManager>.instance.dicGold[targetPos];
        PureSingleton<DataManager>.instance.dicGold[selfpos] = goldSecond;
        PureSingleton<DataManager>.instance.dicGold[targetPos] = goldFirst;
    }

    void PositionExchange(int selfpos, GameObject selfItem, int targetPos, GameObject targetItem)
    {
        // Items are reparented first and then tweened in world space over 0.3 s; both target
        // positions are read before either move starts.
        var firstEmpty = Empty(selfpos);
        var secondEmpty = Empty(targetPos);
        //换加阻关系
        selfItem.transform.SetParent(secondEmpty.transform);
        targetItem.transform.SetParent(firstEmpty.transform);
        
        //移动
        var firstEmptyPos = Empty(selfpos).transform.position;
        var secondEmptyPos = Empty(targetPos).transform.position;
        selfItem.transform.DOMove(secondEmptyPos, 0.3f).SetEase(Ease.OutQuart);
        //彼此交换位置
        targetItem.transform.DOMove(firstEmptyPos, 0.3f).SetEase(Ease.OutQuart);
    }

    /// <summary>
    /// One-way version for moving into an empty slot, with a faster 0.1 s tween.
    /// </summary>
    void PositionExchange(GameObject selfItem, int targetPos)
    {
        var toEmpty = Empty(targetPos);
        //加阻关系换了
        selfItem.transform.SetParent(toEmpty.transform);

        var toPos = Empty(targetPos).transform.position;
        //移动
        selfItem.transform.DOMove(toPos, 0.1f);
    }

    /// <summary>
    /// 合成
    /// </summary>
    /// <param name="selfpos"></param>
    /// <param name="selfItem"></param>
    /// <param name="targetPos"></param>
    /// <param name="targetItem"></param>
    public void Compound(int selfpos,GameObject selfItem,int targetPos,GameObject targetItem)
    {
        // The pair is held in use/useInt and pause is set until CompoundMove runs 500 ms later.
        pause = true;
        use[0] = selfItem;
        use[1] = targetItem;
        useInt[0] = selfpos;
        useInt[1] = targetPos;
        
        selfItem.transform.position += excursion;
        int _cfgid = selfItem.GetComponent<CatObj>().cfgid;
        // The dragged item slides onto its partner while the lift animation plays: odd cfgids use
        // "istiqi" and even ones "istiqi2".
        selfItem.transform.DOMove(targetItem.transform.position, 0.5f).SetEase(Ease.OutQuart);
        if (_cfgid%2 != 0)
        {
            selfItem.transform.GetChild(0).GetChild(0).GetComponent<Animator>().SetBool("istiqi", true);
        }
        else
        {
            selfItem.transform.GetChild(0).GetChild(0).GetComponent<Animator>().SetBool("istiqi2", true);
        }
        PureSingleton<TimerManager>.instance.doOnce<int, GameObject, int, GameObject>(500, CompoundMove,selfpos,selfItem,targetPos,targetItem);
    }

    /// <summary>
    /// Runs after the Compound delay: clears the pair from all three tables, releases both gold
    /// labels, resets the held pair and pause, and then merges through UpDog at the target's
    /// position.
    /// </summary>
    void CompoundMove(int selfpos,GameObject selfItem, int targetPos,GameObject targetItem)
    {
        //改变动态数据
        PureSingleton<DataManager>.instance.dicInsItem[selfpos] = null;
        PureSingleton<DataManager>.instance.dicInsItem[targetPos] = null;
        //吧当前位置的cfgid设置zero
        PureSingleton<DataManager>.instance.DicItem[selfpos].cfgid = 0;
        PureSingleton<DataManager>.instance.DicItem[targetPos].cfgid = 0;
        //移动Gold
        GameObject goldFirst = PureSingleton<DataManager>.instance.dicGold[selfpos];
        GameObject goldSecond = PureSingleton<DataManager>.instance.dicGold[targetPos];
        // Labels are moved out of view before going back to the pool.
        goldFirst.transform.localPosition = GoldOffect;
        goldSecond.transform.localPosition = GoldOffect;
        PureSingleton<DataManager>.instance.dicGold[selfpos] = null;
        PureSingleton<DataManager>.instance.dicGold[targetPos] = null;
        PoolManager.Instance.UnSpawn(goldFirst);
        PoolManager.Instance.UnSpawn(goldSecond);

        use[0] = null;
        use[1] = null;
        useInt[0] = 0;
        useInt[1] = 0;
        pause = false;
        UpDog(selfItem,targetItem,targetItem.transform.position);
        
    }

    /// <summary>
    /// Same table clearing and gold release as CompoundMove, but with no delay, animation or held
    /// pair.
    /// </summary>
    public void Recycle(int firstPos, GameObject first,int secondPos, GameObject second)
    {
        //改变动态数据
        PureSingleton<DataManager>.instance.dicInsItem[firstPos] = null;
        PureSingleton<DataManager>.instance.dicInsItem[secondPos]= null;
        //吧当前位置的cfgid设置zero
        PureSingleton<DataManager>.instance.DicItem[firstPos].cfgid = 0;
        PureSingleton<DataManager>.instance.DicItem[secondPos].cfgid = 0;
        //移动Gold
        GameObject goldFirst = PureSingleton<DataManager>.instance.dicGold[firstPos];
        GameObject goldSecond = PureSingleton<DataManager>.instance.dicGold[secondPos];
        goldFirst.transform.localPosition = GoldOffect;
        goldSecond.transform.localPosition = GoldOffect;
        PureSingleton<DataManager>.instance.dicGold[firstPos] = null;
        PureSingleton<DataManager>.instance.dicGold[secondPos] = null;
        PoolManager.Instance.UnSpawn(goldFirst);
        PoolManager.Instance.UnSpawn(goldSecond);
        UpDog(first,second,second.transform.position);
    }
    
    void UpDog(GameObject first, GameObject second,Vector3 mergePos)
    {
        //释放合成的对象
        PoolManager.Instance.UnSpawn(first);
        PoolManager.Instance.UnSpawn(second);

        var _catObj = second.GetComponent<CatObj>();
        // Experience uses the old grade and arrives 600 ms later, e.g. two grade-3 items grant 30
        // experience after the grade-4 item appears in second's slot.
        PureSingleton<TimerManager>.instance.doOnce<int>(600, AddExp, _catObj.grade);
        //生成合成后的对象
        int grade = _catObj.grade + 1;
        var pos = _catObj.pos;
        var cloneGo = CreatItem(grade, pos);
        CreatXingXing(cloneGo);

        // The merge effect and sound play only when intCanves is 1; the star above is made every
        // time.
        if (PureSingleton<DataManager>.instance.intCanves == 1)
        {
            var effectHeCheng = CloneEffect("hecheng");
            AudioController.Instance.SoundPlay("hecheng",0.8f);
            effectHeCheng.transform.position = mergePos+1*offset;
            effectHeCheng.GetComponent<DelayDisappear>().Init(1000);
        }
    }

    public void Ani_GoldBag()
    {
        // Pulse: after 300 ms the gold icon grows to 0.8, then 100 ms later it shrinks back to
        // 0.5, each step taking 0.1 s.
        PureSingleton<TimerManager>.instance.doOnce(300,Enlarge);
    }

    public void Enlarge()
    {
        PureSingleton<TimerManager>.instance.clearTimer(Enlarge);
        goldUI.Find("gold").DOScale(Vector3.one*0.8f,0.1f);
        PureSingleton<TimerManager>.instance.doOnce(100, GoldShrink);
    }

    void GoldShrink()
    {
        goldUI.Find("gold").DOScale(Vector3.one * 0.5f, 0.1f);
        PureSingleton<TimerManager>.instance.clearTimer(GoldShrink);
    }

    public int JudgeSignTimes(DateTime today,DateTime signDataing)
    {
        //不是这个月了
        if (today.Year != signDataing.Year || today.Month != signDataing.Month)
        {
            return 1;
        }
        //同个月或者上个月
        int _signnum = PureSingleton<DataManager>.instance.CurRole.signnum;
        //对比天数
        var chaDay = today.Day - signDataing.Day;
        if (chaDay > 6)
        {
            return 1;
        }
        else
        {
            return chaDay;
        }
    }

    /// <summary>
    /// Walks the sign config in dictionary order. Each matching key advances signTimes by one until
    /// the key reaches signTimes + times.
    /// </summary>
    public void Sign(int signTimes,int times)
    {
        Debug.Log(signTimes+"次数"+times);
        DateTime now = DateTime.Now;
        int _type = 0;
        // Target count after this sign-in; it is stored even if the walk below stops early. The
        // walk only advances when DicSign enumerates consecutive keys in ascending order from
        // signTimes.
        int _signNum = signTimes+times;
        int _days = DateTime.DaysInMonth(now.Year, now.Month);
        int monmeyTimes = 0;
        foreach (var data in PureSingleton<ZTConfig>.instance.DicSign)
        {
            if (data.Key == signTimes)
            {
                if (data.Key>=_signNum)
                {
                    break;
                }
                signTimes++;
                // Reaching 7, 15 or 21, or the month's last day once past 21, sets the reward
                // type; every other step adds one plain day. Example: signTimes 5 with times 3
                // steps to 6 (plain), 7 (type 1) and 8 (plain), then key 8 reaches the target and
                // ends the walk.
                if (signTimes == 7 )
                {
                    _type = 1;
                }else if (signTimes == 15)
                {
                    _type = 2;
                }else if (signTimes == 21)
                {
                    _type = 3;
                }else if (signTimes>21&&signTimes == _days)//月末调用
                {
                    _type = 4;
                }
                else
                {
                    monmeyTimes++;
                }
            }
        }

        // The new count goes to the sign view and the sign date is stored as a long date string.
        PureSingleton<DataManager>.instance.CurRole.signnum = _signNum;
        MonoSingletion<TaskDateSign>.Instance.UpdateTime(PureSingleton<DataManager>.instance.CurRole.signnum);
        //时间刷新
        PureSingleton<DataManager>.instance.CurRole.signdata = DateTime.Now.ToLongDateString();
        // The last milestone reached decides the reward, and the number of plain days is passed to
        // it.
        switch (_type)
        {
            case 0://时间奖励
                // Plain days pay 20 times the role's earnings each: 2 days at earnings 50 give
                // 2000 gold.
                double money = monmeyTimes * PureSingleton<DataManager>.instance.CurRole.earnings * 20;
                PureSingleton<DataManager>.instance.CurRole.goldnum += money;
                MonoSingletion<GlobalManager>.Instance.OpenAward(money,1);
                break;
            case 1://碎片
                PureSingleton<RandomDebris>.instance.RandomShiPin(monmeyTimes);
                break;
            case 2://玩具
                PureSingleton<RandomDebris>.instance.RandomwanJu(monmeyTimes);
                break;
            case 3://柜子
                PureSingleton<RandomDebris>.instance.RandomGuiZu(monmeyTimes);
                break;
            case 4://各种碎片
                PureSingleton<RandomDebris>.instance.RandomJianzhu(monmeyTimes);
                break;
        }

    }
    /// <summary>
    /// 根据选择隐藏对应的关系元素
    /// </summary>
    /// <param name="bg"></param>
    /// <param name="isshowNan"></param>
    public void Guanxi(Transform bg,bool isshowNan)
    {
        //关系选择项
        //关系UI元素
        if (isshowNan==true)
        {
            bg.GetChild(2).gameObject.SetActive(false);
        }
        else
        {
            bg.GetChild(1).gameObject.SetActive(false);
        }
    }

    public void GuideMan()
    {
        GameObject _go;
        // A "man" role gets the WomanIdleBig model and every other value gets ManIdleBig, placed
        // at the object named "GuideModelNote".
        if (PureSingleton<DataManager>.instance.CurRole.rolemodel == "man")
        {
            _go = GameObject.Instantiate(Resources.Load<GameObject>("Model/WomanIdleBig"));
        }
        else
        {
            _go = GameObject.Instantiate(Resources.Load<GameObject>("Model/ManIdleBig"));
        }
        Transform _position = GameObject.Find("GuideModelNote").transform;
        _go.transform.position = _position.position;
    }
    
    public void ShowCanPos(int cfgid, GameObject dragged)
    {
        jiaziEffect = Resources.Load<GameObject>("SpecialEffects/goujiafazhen");
        // Treats DicItem keys as running from 1 to its count, and for each slot whose stored cfgid
        // matches, other than the dragged object's own slot, spawns a highlight at the rack's
        // "effectPos".
        for (int i=1; i<=PureSingleton<DataManager>.instance.DicItem.Count;i++)
        {
            XItem xItem = PureSingleton<DataManager>.instance.DicItem[i];
            GameObject go = PureSingleton<DataManager>.instance.dicInsItem[xItem.pos];
            if (xItem.cfgid ==cfgid&&go!=dragged)
            {
                //出现相同cfgid显示特效
                GameObject _go = PoolManager.Instance.Spawn(jiaziEffect);
                _go.transform.position = PureSingleton<DisposeAction>.instance.EffectiaZiPos(xItem.pos);
                // Calls without a ClearConceal between them add more highlights to the same list.
                ListjiaziEffect.Add(_go);
            }
        }
    }

    public void ClearConceal()
    {
        // Returns every highlight to the pool and empties the list, so the next drag starts with
        // none.
        for (int i = 0; i < ListjiaziEffect.Count; i++)
        {
            PoolManager.Instance.UnSpawn(ListjiaziEffect[i]);
        }
        ListjiaziEffect.Clear();
    }
    
}
