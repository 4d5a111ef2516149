/*
 * Handles one item button on the dog play screen. Init shows the item's name, count and icon,
 * greyed when none are owned. Each click spends one item from DataManager.DicDebris and applies an
 * effect chosen by cfgid range. All buttons share PlayDogManger.isplaying as a lock: every action
 * sets it, and a later DingShi clears it, either on its own timer or through ShowKaiXin. Effects
 * change CurRole.moodvalue through AddAiXin, set timers and flags in DataManager, update daily
 * tasks, and drive the animator, controller and heart effect taken from PlayDogManger.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class OnclickPlayDog:MonoBehaviour
{
    Button Btn_Onclick;
    Text txt_itemname;
    Button Btn_item;
    Text txt_num;
    Text txt_sum;
    XDebris _debris;
    private Transform aixinNote;

    private Animator _animator;
    private DogContorller Contorller;

    private DBItem dBItem;

    public void Init(bool isPro,XDebris debris)
    {
        _debris = debris;
        dBItem = PureSingleton<ZTConfig>.instance.GetDBItem(debris.cfgid);
        Btn_item = transform.Find("Btn_item").GetComponent<Button>();
        txt_itemname = transform.Find("txt_itemname").GetComponent<Text>();
        txt_num = transform.Find("txt_num").GetComponent<Text>();
        DBItem item=PureSingleton<ZTConfig>.instance.GetDBItem(debris.cfgid);
        txt_itemname.text = item.ItemName;

        // Owned items show a count such as "x3". With none owned, the icon gets the grey material,
        // the count is blanked, and clicks take the shop path in Onlick.
        if (debris.num > 0)
        {
            txt_num.text = $"x{debris.num}";
            Btn_item.GetComponent<Image>().sprite = MyAtlasManager.Instance().LoadSprite("TuBiaoSpriteAtlas", debris.cfgid.ToString());
        }
        else
        {
            Btn_item.GetComponent<Image>().sprite = MyAtlasManager.Instance().LoadSprite("TuBiaoSpriteAtlas", debris.cfgid.ToString());
            Material material = Resources.Load<Material>("Materials/ImageGreyShader");
            Btn_item.GetComponent<Image>().material = material;
            txt_num.text = "";
        }
        Btn_item.onClick.AddListener(Onlick);
        _animator = MonoSingletion<PlayDogManger>.Instance._animator;
        Contorller = MonoSingletion<PlayDogManger>.Instance.Contorller;
        aixinNote = MonoSingletion<PlayDogManger>.Instance.aixinNote;
        // A bone under the dog's head, passed as a transform argument to UIProPlayDog.ShowPro.
        z_gd = _animator.transform.Find("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 Head/z_gd");
    }
    //打开商店
    void OpenShow()
    {
        WindowManager.GetInstance().Open<UIShop>().Init();
    }

    int mood = 10;
    Transform z_gd;

    void Onlick()
    {
        // An action running on any item button blocks new clicks until DingShi clears the shared
        // flag.
        if (MonoSingletion<PlayDogManger>.Instance.isplaying)
        {
            return;
        }
        // With nothing owned, this opens Black and UIGoShiChang on the LevelTwo layer with a
        // scale-in, and spends nothing.
        if (_debris.num <= 0)
        {
            //商店
            Transform layer= MonoSingletion<PlayDogManger>.Instance.LevelTwo;
            WindowManager.GetInstance().Open<Black>(layer);
            UIGoShiChang uIGoShiChang = WindowManager.GetInstance().Open<UIGoShiChang>(layer).Init();
            WinPopout.GetInstance().WinDoScale(uIGoShiChang.transform);
            return;
        }
        // cfgid 3001 to 3016 are split into four ranges of four below. All of them are refused
        // while moodvalue is under 20.
        if (_debris.cfgid >= 3001 && _debris.cfgid <= 3016 && _debris.num >= 1)
        {
            if (PureSingleton<DataManager>.instance.CurRole.moodvalue < 20)
            {
                PureSingleton<PopUpWindows>.instance.Hint("抑郁状态，服用药品治疗", MonoSingletion<PlayDogManger>.Instance.UICanvas);
                return;
            }
            //飞盘
            if (_debris.cfgid >= 3001 && _debris.cfgid <= 3004)
            {
                AudioController.Instance.SoundPlay("feipan",1.0f);
                // The ShowPro arguments differ per range: this range passes 735 and 2, and the
                // others pass 0 with 2.5 or 1.5.
                WindowManager.GetInstance().Get<UIProPlayDog>().ShowPro(_debris.cfgid,_animator.transform.position, z_gd, 735, 2);
                OnAnimator();
                _animator.SetBool("isjiefeipan", true);
                Contorller.Init("jiefeipan", false, true);
                // The heart effect and the paishou action follow at 2000, and DingShi frees the
                // lock at 3000, so a play action blocks clicks for 3000.
                PureSingleton<TimerManager>.instance.doOnce(2000, AddMoodPaiShou);
                PureSingleton<TimerManager>.instance.doOnce(3000, DingShi);

                // Mood rises at once by the item's Earnings truncated to int, capped at 100 by
                // AddAiXin; the heart effect only appears later.
                AddAiXin((int)dBItem.Earnings);
            }
            //啃骨头
            if (_debris.cfgid >= 3005 && _debris.cfgid <= 3008)
            {
                AudioController.Instance.SoundPlay("kengutou", 1.0f);
                WindowManager.GetInstance().Get<UIProPlayDog>().ShowPro(_debris.cfgid,_animator.transform.position, z_gd, 0, 2.5f);
                OnAnimator();
                _animator.SetBool("iskengutou", true);
                Contorller.Init("kengutou", false, true);
                PureSingleton<TimerManager>.instance.doOnce(2000, AddMoodPaiShou);
                PureSingleton<TimerManager>.instance.doOnce(3000, DingShi);

                AddAiXin((int)dBItem.Earnings);
            }
            //打滚
            if (_debris.cfgid >= 3009 && _debris.cfgid <= 3012)
            {
                // This range plays no sound, unlike the other three.
                WindowManager.GetInstance().Get<UIProPlayDog>().ShowPro(_debris.cfgid,_animator.transform.position, z_gd, 0, 2.5f);
                OnAnimator();
                _animator.SetBool("isdagun", true);
                Contorller.Init("dagun", false, true);
                PureSingleton<TimerManager>.instance.doOnce(2000, AddMoodPaiShou);
                PureSingleton<TimerManager>.instance.doOnce(3000, DingShi);

                AddAiXin((int)dBItem.Earnings);
            }
            //智慧棒
            if (_debris.cfgid >= 3013 && _debris.cfgid <= 3016)
            {
                AudioController.Instance.SoundPlay("zhihuibang",1.0f);
                WindowManager.GetInstance().Get<UIProPlayDog>().ShowPro(_debris.cfgid,_animator.transform.position, z_gd, 0, 1.5f);
                OnAnimator();
                _animator.SetBool("isfangentou", true);
                Contorller.Init("fangentou", false, true);
                // The heart effect comes sooner in this range, at 1000 instead of 2000.
                PureSingleton<TimerManager>.instance.doOnce(1000, AddMoodPaiShou);
                PureSingleton<TimerManager>.instance.doOnce(3000, DingShi);

                AddAiXin((int)dBItem.Earnings);
            }

            // The lock is set after the range branches. The four ranges cover 3001 to 3016, so
            // each click here has scheduled a DingShi.
            MonoSingletion<PlayDogManger>.Instance.isplaying = true;
            // The count is reduced on the DataManager entry for this cfgid, and UpdateTImes then
            // refreshes the text and grey state.
            PureSingleton<DataManager>.instance.DicDebris[_debris.cfgid].num -= 1;
            UpdateTImes();

            // Play also counts toward daily task 3, besides task 11, which every successful item
            // use in this method updates.
            PureSingleton<DataManager>.instance.UpdateEveryTask(3);

            PureSingleton<DataManager>.instance.xDayUpdate.isdougou = true;
            PureSingleton<DataManager>.instance.UpdateEveryTask(11);
        }
        //沐浴
        else if (_debris.cfgid >= 3021 && _debris.cfgid <= 3023)
        {
            if (PureSingleton<DataManager>.instance.CurRole.moodvalue < 20)
            {
                PureSingleton<PopUpWindows>.instance.Hint("抑郁状态，服用药品治疗", MonoSingletion<PlayDogManger>.Instance.UICanvas);
                return;
            }
            // Bath adds no mood. It sets qingjiezhitime by tier (3021 gives 21600, 3022 gives
            // 28800, 3023 gives 43200) and sets CleanState. It ends with ShowKaiXin at 3000, whose
            // DingShi frees the lock 2000 later, 5000 in total.
            if (_debris.num >= 1)
            {
                GameObject effect= PureSingleton<EffectAction>.instance.CreatEffectOnce("muyuxizao", 3, false);
                effect.transform.position = _animator.gameObject.transform.position;
                MonoSingletion<PlayDogManger>.Instance.isplaying = true;
                PureSingleton<TimerManager>.instance.doOnce(3000, ShowKaiXin);
                PureSingleton<DataManager>.instance.DicDebris[_debris.cfgid].num--; 
                if (_debris.cfgid == 3021)
                {
                    PureSingleton<DataManager>.instance.xTime.qingjiezhitime = 21600;
                }
                else if (_debris.cfgid == 3022)
                {
                    PureSingleton<DataManager>.instance.xTime.qingjiezhitime = 28800;
                }
                else
                {
                    PureSingleton<DataManager>.instance.xTime.qingjiezhitime = 43200;
                }
                PureSingleton<DataManager>.instance.CleanState = true;
                PureSingleton<DataManager>.instance.xDayUpdate.ismuyu=true;
                PureSingleton<DataManager>.instance.UpdateEveryTask(11);
                UpdateTImes();
                AudioController.Instance.SoundPlay("xizao",1.0f);
            }
        }
        //药品水果牛肉
        else if (_debris.cfgid == 3031 || _debris.cfgid == 3032 || _debris.cfgid == 3033)
        {
            //药品
            if (_debris.cfgid == 3031 && _debris.num >= 1)
            {
                // Refused at full mood. The 3031 to 3033 branch has no under-20 check, so these
                // three are the only items usable while moodvalue is below 20.
                if (PureSingleton<DataManager>.instance.CurRole.moodvalue >= 100)
                {
                    PureSingleton<PopUpWindows>.instance.Hint("狗狗状态很好...", MonoSingletion<PlayDogManger>.Instance.UICanvas);
                    return;
                }
                AudioController.Instance.SoundPlay("chiyao",1.0f);
                var effect=PureSingleton<EffectAction>.instance.CreatEffectOnce("zhiliao", 2, false,1.5f);
                effect.transform.position = _animator.gameObject.transform.position;
                // Raises mood to 60 at most: at 35 the gain is 25, and at 70 the gain is 0 but the
                // item is still spent.
                int moodAdd = 0;
                if (PureSingleton<DataManager>.instance.CurRole.moodvalue < 60)
                {
                    moodAdd = 60 - PureSingleton<DataManager>.instance.CurRole.moodvalue;
                }
                AddAiXin(moodAdd);
                // AddMood only shows the heart effect, because the mood was already added above.
                PureSingleton<TimerManager>.instance.doOnce(2000, AddMood);
                MonoSingletion<PlayDogManger>.Instance.isplaying = true;
                // ShowKaiXin at 2000 and its DingShi 2000 later free the lock after 4000.
                PureSingleton<TimerManager>.instance.doOnce(2000, ShowKaiXin);
                PureSingleton<DataManager>.instance.DicDebris[_debris.cfgid].num -= 1;
                UpdateTImes();
                // Using any of these three items zeroes hangzangTime and jiETime.
                PureSingleton<DataManager>.instance.hangzangTime = 0;
                PureSingleton<DataManager>.instance.jiETime = 0;
                PureSingleton<DataManager>.instance.UpdateEveryTask(11);
            }
            //水果
            else if (_debris.cfgid == 3032 && _debris.num >= 1)
            {
                // Fruit is refused from 80 up, so the check below is always true and tops mood up
                // to 80; for example, 50 gains 30.
                if (PureSingleton<DataManager>.instance.CurRole.moodvalue >= 80)
                {
                    PureSingleton<PopUpWindows>.instance.Hint("狗狗状态很好...",MonoSingletion<PlayDogManger>.Instance.UICanvas);
                    return;
                }
                var effect=PureSingleton<EffectAction>.instance.CreatEffectOnce("zhiliao", 2,false,1.5f);
                effect.transform.position = _animator.gameObject.transform.position;
                int moodAdd = 0;
                if (PureSingleton<DataManager>.instance.CurRole.moodvalue < 80)
                {
                    moodAdd = 80 - PureSingleton<DataManager>.instance.CurRole.moodvalue;
                }
                AddAiXin(moodAdd);
                PureSingleton<TimerManager>.instance.doOnce(2000, AddMood);
                MonoSingletion<PlayDogManger>.Instance.isplaying = true;
                PureSingleton<TimerManager>.instance.doOnce(2000, ShowKaiXin);
                PureSingleton<DataManager>.instance.DicDebris[_debris.cfgid].num -= 1;
                UpdateTImes();
                PureSingleton<DataManager>.instance.hangzangTime = 0;
                PureSingleton<DataManager>.instance.jiETime = 0;
                PureSingleton<DataManager>.instance.UpdateEveryTask(11);
            }
            //牛肉
            else if (_debris.cfgid == 3033 && _debris.num >= 1)
            {
                if (PureSingleton<DataManager>.instance.CurRole.moodvalue >=100)
                {
                    PureSingleton<PopUpWindows>.instance.Hint("狗狗状态很好...", MonoSingletion<PlayDogManger>.Instance.UICanvas);
                    return;
                }
                var effect = PureSingleton<EffectAction>.instance.CreatEffectOnce("zhiliao", 2,false,1.5f);
                effect.transform.position = _animator.gameObject.transform.position;
                // AddAiXin caps the 100 added here, so beef always leaves mood at 100.
                AddAiXin(100);
                PureSingleton<TimerManager>.instance.doOnce(2000, AddMood);
                MonoSingletion<PlayDogManger>.Instance.isplaying = true;
                PureSingleton<TimerManager>.instance.doOnce(2000, ShowKaiXin);
                PureSingleton<DataManager>.instance.DicDebris[_debris.cfgid].num -= 1;
                UpdateTImes();
                PureSingleton<DataManager>.instance.hangzangTime = 0;
                PureSingleton<DataManager>.instance.jiETime = 0;
                PureSingleton<DataManager>.instance.UpdateEveryTask(11);
            }
        }
        //豪车 甜甜圈 鸡翅 拉面
        else if (_debris.cfgid == 3041 || _debris.cfgid == 3042 || _debris.cfgid == 3043|| _debris.cfgid == 3044)
        {
            // 3041 to 3044 are refused under 20, like play and bath.
            if (PureSingleton<DataManager>.instance.CurRole.moodvalue < 20)
            {
                PureSingleton<PopUpWindows>.instance.Hint("抑郁状态，服用药品治疗", MonoSingletion<PlayDogManger>.Instance.UICanvas);
                return;
            }
            if (_debris.num >= 1)
            {
                AudioController.Instance.SoundPlay("jiucan",1.0f);
                // ischifan stays set until OnAnimator, called from ShowKaiXin at 2600, clears it.
                _animator.SetBool("ischifan", true);
                Contorller.Init("chifan", false, false);
                // The food prefab is loaded from Resources by cfgid and destroyed after 3. It has
                // no parent, so assigning shiwuNote's world position to localPosition places it
                // there.
                GameObject shiwu = GameObject.Instantiate(Resources.Load<GameObject>($"JIanZhuPre/{_debris.cfgid}"));
              
                shiwu.transform.localScale = Vector3.one;
                shiwu.transform.localPosition = MonoSingletion<PlayDogManger>.GetInstance().shiwuNote.position;
                Destroy(shiwu, 3);
                MonoSingletion<PlayDogManger>.Instance.isplaying = true;
                PureSingleton<TimerManager>.instance.doOnce(2600, ShowKaiXin);
                PureSingleton<DataManager>.instance.DicDebris[_debris.cfgid].num--;
                // jiezhitime is 43200 for 3041 and 64800 for 3042; 3043 and 3044 both fall to the
                // else and get 86400.
                if (_debris.cfgid == 3041)
                {
                    PureSingleton<DataManager>.instance.xTime.jiezhitime = 43200;
                }
                else if (_debris.cfgid == 3042)
                {
                    PureSingleton<DataManager>.instance.xTime.jiezhitime = 43200 + 21600;
                }
                else
                {
                    PureSingleton<DataManager>.instance.xTime.jiezhitime = 43200 + 21600 * 2;
                }
                PureSingleton<DataManager>.instance.JiEState = false;
                PureSingleton<DataManager>.instance.xDayUpdate.ischifan = true;
                PureSingleton<DataManager>.instance.UpdateEveryTask(11);
                UpdateTImes();
            }
        }
    }

    //播放开心
    void ShowKaiXin()
    {
        // OnAnimator drops ischifan, so the eating bool from the food branch does not stay set
        // alongside iskaixin.
        OnAnimator();
        _animator.SetBool("iskaixin", true);
        Contorller.Init("kaixin", false, false);
        // This DingShi frees the lock for bath, medicine, fruit, beef and food, 2000 after
        // ShowKaiXin runs.
        PureSingleton<TimerManager>.instance.doOnce(2000, DingShi);
        PureSingleton<DisposeAction>.instance.PlayAction("paishou");

    }
    //添加爱心
    void AddAiXin(int value)
    {
        // Only the upper cap of 100 is applied, so 90 plus 25 gives 100.
        PureSingleton<DataManager>.instance.CurRole.moodvalue += value;
        if (PureSingleton<DataManager>.instance.CurRole.moodvalue > 100)
        {
            PureSingleton<DataManager>.instance.CurRole.moodvalue = 100;
        }
    }
    public void ShowAixin()
    { 
        GameObject effect=PureSingleton<EffectAction>.instance.CreatEffect("aixinyidong");
        // Needs aixinNote to have at least one child, because the hearts start at its first child;
        // aixinNote itself is passed to BezierDrawLine.Init.
        effect.transform.position = aixinNote.GetChild(0).position;
        effect.GetComponent<BezierDrawLine>().Init(3, aixinNote);
    }
    //吃东西增加心情
    void AddMood()
    {
        ShowAixin();
    }
    //玩耍增加心情
    void AddMoodPaiShou()
    {
        PureSingleton<DisposeAction>.instance.PlayAction("paishou");
        ShowAixin();
    }
    //定时器
    void DingShi()
    {
        // In this class, this is the only place the shared isplaying lock is released.
        MonoSingletion<PlayDogManger>.Instance.isplaying = false;
    }
    void UpdateTImes()
    {
        // The count text comes from DicDebris, while the zero test reads _debris.num. At zero the
        // icon is greyed and the text blanked, matching Init's empty state.
        txt_num.text = $"x{PureSingleton<DataManager>.instance.DicDebris[_debris.cfgid].num}";
        if (_debris.num == 0)
        {
            Material material = Resources.Load<Material>("Materials/ImageGreyShader");
            Btn_item.GetComponent<Image>().material = material;
            txt_num.text = "";
        }
    }

    void OnAnimator()
    {
        // Resets only ischifan; the play bools and iskaixin are left as they were set.
        _animator.SetBool("ischifan", false);
    }
}
