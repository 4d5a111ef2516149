/*
 * Reward popup showing an amount and an icon for award id 1, 2 or 3. In shop mode, Init also moves
 * the shop's gold and diamond displays under the Black backdrop. Confirming then plays a flying
 * effect toward a target, waits on a timer, returns those displays to the shop, refreshes it and
 * plays its counter animation. Outside shop mode, closing tears down at once.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIAwardItem : BaseWnd
{
    public Text txt_goldNum;
    public Transform BirthNote;//赠送金币时开始产生的位置
    public Transform notezuanshi;
    public Transform disappearNote;
    Transform btn;
    int _AwardID;
    Transform _target;
    bool _isshop;

    Transform diamondUI;
    Transform goldUI;
    /// <summary>
    /// target defaults to this window's own "target" child; it is where the flying effect ends.
    /// </summary>
    public UIAwardItem Init(double AwardNum, int AwardID, Transform target = null, bool isshop = false)
    {
        if (target == null)
        {
            _target = transform.Find("target");
        }
        else
        {
            _target = target;
        }

        _isshop = isshop;
        _AwardID = AwardID;
        BirthNote = transform.Find("note");
        notezuanshi = transform.Find("notezuanshi");

        // The looping background effect is created here and removed by name in EffectDestroy.
        PureSingleton<EffectAction>.instance.CreatEffect("zhuanpan_hou", true, 2f).transform.position = BirthNote.GetChild(0).position + pos;

        txt_goldNum = transform.Find("txt_goldNum").GetComponent<Text>();
        // ChangeChinese formats the amount for display.
        txt_goldNum.text = PureSingleton<Transition>.instance.ChangeChinese(AwardNum);

        btn = transform.Find("Btn_OK");
        btn.GetComponent<Button>().onClick.AddListener(CloseWin);

        // Ids 1, 2 and 3 select the gold, mood and diamond icons; any other id keeps the prefab's
        // sprite.
        if (_AwardID == 1)
        {
            transform.Find("icon_item").GetComponent<Image>().sprite = MyAtlasManager.Instance().LoadSprite("TuBiaoSpriteAtlas", "gold");
        }
        else if (_AwardID == 2)
        {
            transform.Find("icon_item").GetComponent<Image>().sprite = MyAtlasManager.Instance().LoadSprite("TuBiaoSpriteAtlas", "mood");
        }
        else if (_AwardID == 3)
        {
            transform.Find("icon_item").GetComponent<Image>().sprite = MyAtlasManager.Instance().LoadSprite("TuBiaoSpriteAtlas", "diamond");
        }
        if (_isshop)
        {
            TiQi();
        }
        return this;
    }


    void TiQi()
    {
        // Both displays are lifted under the Black window while this popup is up; ReturnTiQi must
        // undo this before Black closes.
        var balck = WindowManager.GetInstance().Get<Black>().transform;
        diamondUI = WindowManager.GetInstance().Get<UIShop>().diamondUI;
        goldUI = WindowManager.GetInstance().Get<UIShop>().goldUI;
        diamondUI.SetParent(balck);
        goldUI.SetParent(balck);
    }

    void ReturnTiQi()
    {
        diamondUI.SetParent(WindowManager.GetInstance().Get<UIShop>().transform);
        goldUI.SetParent(WindowManager.GetInstance().Get<UIShop>().transform);
    }

    public override void CloseWin()
    {
        AudioController.Instance.SoundPlay("按钮点击", 1f);
        // Hiding the button stops a second click from starting the close sequence again.
        btn.gameObject.SetActive(false);
        if (_isshop)
        {
            CreatEffect();
            // In shop mode teardown is delayed 600 timer units so the flying effect can play
            // before the shop counters update.
            PureSingleton<TimerManager>.instance.doOnce(600, EffectDestroy);
        }
        else
        {
            EffectDestroy();
        }

    }

    void EffectDestroy()
    {
        if (_isshop)
        {
            // The shop is refreshed and its displays are put back first, so they are no longer
            // children of Black when it is closed below.
            WindowManager.GetInstance().Get<UIShop>().Update();
            ReturnTiQi();
            if (_AwardID == 1)
            {
                WindowManager.GetInstance().Get<UIShop>().PlayGoldAni();
            }
            else if (_AwardID == 3)
            {
                WindowManager.GetInstance().Get<UIShop>().PlayDiaAni();
            }
        }

        PureSingleton<EffectAction>.instance.DestroyEffect("zhuanpan_hou");

        WindowManager.GetInstance().Close<Black>();
        WindowManager.GetInstance().Close<UIAwardItem>();
    }

    int multiple = 1;
    readonly Vector3 pos = new Vector3(0, 0, -1);

    void CreatEffect()
    {
        if (_AwardID == 1)
        {
            AudioController.Instance.SoundPlay("paoquanGold", 1);
            var effect1 = PureSingleton<EffectAction>.instance.CreatEffectOnce("jinbiyidong", 0.6f, true, 2f);
            // Gold and mood start from the first child of BirthNote; diamond starts from
            // notezuanshi's. The -1 z offset in pos is added to each start point.
            effect1.transform.position = BirthNote.GetChild(0).position + pos;
            effect1.GetComponent<BezierDrawLine>().Init(1, BirthNote, _target);
        }
        else if (_AwardID == 2)
        {

            var effect3 = PureSingleton<EffectAction>.instance.CreatEffect("aixinyidong", true, 1f);
            effect3.transform.position = BirthNote.GetChild(0).position + pos;
            effect3.GetComponent<BezierDrawLine>().Init(3, BirthNote, _target);
        }
        else if (_AwardID == 3)
        {
            AudioController.Instance.SoundPlay("zuanshi", 1);

            var effect2 = PureSingleton<EffectAction>.instance.CreatEffectOnce("zuanshiyidong", 0.6f, true, 2f);
            effect2.transform.position = notezuanshi.GetChild(0).position + pos;
            effect2.GetComponent<BezierDrawLine>().Init(2, notezuanshi, _target);
        }
    }
}
