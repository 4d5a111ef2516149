/*
 * Drives one dog card in a shop grid. Awake caches child objects by path and by sibling index.
 * Init fills in the icon and name and, for unlocked cards, reads the grade's XPrice and picks a
 * purchase mode from how far the dog's cfgid sits above _HighGrade. Each mode wires Btn_price to
 * one handler. The handlers spend gold, diamonds or a times counter and place a dog of this grade
 * on an empty shelf; when no shelf is free, they pass an already placed dog with the same cfgid to
 * RecycleUpgrade instead.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PhotoItem : MonoBehaviour
{
    Color red = new Color(1, 0, 0);
    Color white = new Color(1, 1, 1);

    DBItem _dBItem;

    MyAtlasManager sprites = MyAtlasManager.Instance();
    GameObject box;

    double price;

    int _HighGrade;

    Transform priceNote;
    Transform gold;
    Transform guanggao;
    Transform zuan50;
    Transform zuan100;
    Transform btnLock;
    Image Icon;
    Button Btn_Icon;
    Text txt_name;
    Text txt_showPrice;
    Button Btn_price;
    Text txt_times;
    XPrice _xPrice;
    /// <summary>
    /// Remembers which priceNote child ShowState last showed so the next call can hide it; 4 marks
    /// the locked case, which has no child to hide, and the default 0 makes the first call hide
    /// child 0.
    /// </summary>
    int state;

    Sprite sprite;
    // Start is called before the first frame update
    private void Awake()
    {
        priceNote = transform.Find("Btn_price/Btn_price");
        gold = priceNote.Find("gold");
        // The price children are taken by sibling index (1, 2 and 3 under Btn_price/Btn_price) and
        // the lock is the second child of Btn_price, so reordering the prefab changes which
        // objects these fields hold.
        guanggao = priceNote.GetChild(1);
        zuan50 = priceNote.GetChild(2);
        zuan100 = priceNote.GetChild(3);
        btnLock = transform.Find("Btn_price").GetChild(1);
        Icon = transform.Find("Btn_Icon").GetComponent<Image>();
        Btn_Icon = transform.Find("Btn_Icon").GetComponent<Button>();
        txt_name = transform.Find("txt_name").GetComponent<Text>();
        txt_showPrice = gold.Find("txt_price").GetComponent<Text>();
        Btn_price = transform.Find("Btn_price/Btn_price").GetComponent<Button>();
        txt_times = guanggao.GetChild(2).GetComponent<Text>();

    }

    public void Init(DBItem dBItem, int HighGrade, bool ISjiesuo)
    {
        _HighGrade = HighGrade;
        _dBItem = dBItem;
        Icon.sprite = LoadSprite(dBItem.CfgId);
        txt_name.text = dBItem.ItemName;

        // Locked cards skip the price lookup and ShowState, so _xPrice and any Btn_price listeners
        // from an earlier Init stay as they were.
        if (ISjiesuo)
        {
            Btn_Icon.enabled = true;

            // DicPrice is keyed by grade, so every card of the same grade shares one price entry,
            // and PriceReduce and the times counter write back to that entry.
            _xPrice = PureSingleton<DataManager>.instance.DicPrice[dBItem.Grade];
            txt_showPrice.text = PureSingleton<Transition>.instance.ChangeChinese(_xPrice.price);
            ShowState(dBItem.CfgId);
            Btn_Icon.onClick.RemoveAllListeners();
            Btn_Icon.onClick.AddListener(ShowInfor);
            Icon.material = null;
        }
        else
        {
            Btn_Icon.enabled = false;
            btnLock.gameObject.SetActive(true);
            Icon.material = Resources.Load<Material>("Materials/ColorSprites");
        }
    }

    private void ShowState(int cfgid)
    {
        Btn_price.onClick.RemoveAllListeners();
        gold.gameObject.SetActive(false);
        btnLock.gameObject.SetActive(false);
        if (state != 4)
        {
            priceNote.GetChild(state).gameObject.SetActive(false);
        }

        // Example with _HighGrade 3: cfgid 1003 gives num 2, which is below 3, so the gold mode;
        // 1004 gives 3, the times mode; 1005 gives 4, the 50-diamond mode; 1006 and above stay
        // locked.
        int num = (cfgid - 1001);
        if ((num - _HighGrade) < 0)
        {
            state = 0;
            gold.gameObject.SetActive(true);
            Btn_price.onClick.AddListener(ShopItem);
            return;
        }


        if ((num - _HighGrade) == 0)
        {
            state = 1;
            guanggao.gameObject.SetActive(true);
            txt_times.text = _xPrice.times.ToString();
            Btn_price.onClick.AddListener(GuangGaoShop);
            return;
        }


        if ((num - _HighGrade) == 1)
        {
            state = 2;
            zuan50.gameObject.SetActive(true);
            Btn_price.onClick.AddListener(ZuanShiShop1);
            return;
        }

        state = 4;
        btnLock.gameObject.SetActive(true);
    }

    private void ShowInfor()//显示狗狗介绍
    {
        MonoSingletion<UIButten>.Instance.OpenUIShowDog(_dBItem);
    }

    /// <summary>
    /// 零钱兑换
    /// </summary>
    private void GuangGaoShop()
    {
        AudioController.Instance.SoundPlay("goumaigou");
        // Purchases stop once the stored times count reaches 3.
        if (_xPrice.times >= 3)
        {
            MonoSingletion<GlobalManager>.Instance.OpenHint("狗狗购买已达上限！");
            return;
        }
        GuanGaoShopCallBack();
    }

    public void GuanGaoShopCallBack()
    {
        // The count rises before the shelf check, so it goes up even when no shelf is free and
        // Compound finds nothing.
        PureSingleton<DataManager>.instance.DicPrice[_dBItem.Grade].times += 1;
        txt_times.text = _xPrice.times.ToString();
        if (PureSingleton<DisposeAction>.instance.FindEmptySheif())
        {
            int pos = PureSingleton<DisposeAction>.instance.EmptySheifPos();
            if (pos == -1)
            {
                return;
            }
            PureSingleton<DisposeAction>.instance.CreatItem(_dBItem.Grade, pos, null);
        }
        else if (Compound(_dBItem.CfgId))
        {
            return;
        }
    }

    private void ZuanShiShop1()
    {
        // The diamond price is a fixed 1000; with a free shelf it is taken before the slot lookup,
        // while on the full-shelf path it is taken only if Compound succeeds.
        if (PureSingleton<DataManager>.instance.CurRole.diamondnum >= 1000)
        {
            AudioController.Instance.SoundPlay("goumaigou");
            if (PureSingleton<DisposeAction>.instance.FindEmptySheif())
            {
                PureSingleton<DataManager>.instance.CurRole.diamondnum -= 1000;
                int pos = PureSingleton<DisposeAction>.instance.EmptySheifPos();
                if (pos == -1)
                {
                    return;
                }
                PureSingleton<DisposeAction>.instance.CreatItem(_dBItem.Grade, pos, null);
            }
            else
            {
                if (Compound(_dBItem.CfgId))
                {
                    PureSingleton<DataManager>.instance.CurRole.diamondnum -= 1000;
                }
            }
        }
        else
        {
            MonoSingletion<GlobalManager>.Instance.OpenHint("钻石不足哦！");
        }
    }

    private void ShopItem()
    {
        // At role step 8, a click here also calls CloseXiangceGuide on the new-player mask.
        if (PureSingleton<DataManager>.instance.CurRole.step == 8)
        {
            WindowManager.GetInstance().Get<UINewPlayerMask>().CloseXiangceGuide();
        }
        // The price is copied into the field so that PriceReduce can raise it from the amount just
        // paid.
        price = _xPrice.price;
        if (PureSingleton<DataManager>.instance.CurRole.goldnum >= price)
        {
            AudioController.Instance.SoundPlay("goumaigou");
            if (PureSingleton<DisposeAction>.instance.FindEmptySheif())
            {
                PureSingleton<DataManager>.instance.CurRole.goldnum -= price;
                int pos = PureSingleton<DisposeAction>.instance.EmptySheifPos();
                if (pos == -1)
                {
                    return;
                }
                PureSingleton<DisposeAction>.instance.CreatItem(_dBItem.Grade, pos, null);
                Effect();
                PriceReduce(_dBItem.Grade);
            }
            else
            {
                if (Compound(_dBItem.CfgId))
                {
                    PureSingleton<DataManager>.instance.CurRole.goldnum -= price;
                    PriceReduce(_dBItem.Grade);
                    Effect();
                }
            }
        }
        else
        {
            MonoSingletion<GlobalManager>.Instance.OpenHint("金币不足哦！");
        }
    }

    /// <summary>
    /// Picks the first saved item with this cfgid whose placed object is neither use[0] nor use[1]
    /// and hands it to RecycleUpgrade; any exception there is logged and rethrown. If no such item
    /// exists, it shows a hint and returns false.
    /// </summary>
    private bool Compound(int cfgid)
    {
        bool found = false;
        int pos = 0;
        GameObject use1 = PureSingleton<DisposeAction>.instance.use[0];
        GameObject use2 = PureSingleton<DisposeAction>.instance.use[1];
        foreach (var item in PureSingleton<DataManager>.instance.DicItem)
        {
            GameObject go = PureSingleton<DataManager>.instance.dicInsItem[item.Value.pos];
            if (item.Value.cfgid == cfgid && go!=use1 && go != use2)
            {
                found = true;
                pos = item.Value.pos;
                break;
            }
        }

        if (found)
        {
            try
            {
                GameObject item = PureSingleton<DataManager>.instance.dicInsItem[pos];
                PureSingleton<DisposeAction>.instance.RecycleUpgrade(pos, item);
                MonoSingletion<GlobalManager>.Instance.OpenHint("已为您自动合成宠物！");
                return true;
            }
            catch (System.Exception ex)
            {
                Debug.Log(ex.Message);
                throw;
            }
        }
        else
        {
            MonoSingletion<GlobalManager>.Instance.OpenHint("快去合成宠物吧，架子放不下啦~~o(>_<)o ~~");
            return false;
        }     
    }

    /// <summary>
    /// 每次售价降价
    /// </summary>
    private void PriceReduce(int grade)
    {
        // Raises the price by 20% and rounds down, so 100 becomes 120 and 105 becomes 126. The
        // float 1.2f is slightly above 1.2, so the product lands just above these values and the
        // floor still gives them.
        double changePrice = System.Math.Floor(price * 1.2f);
        string strPrice = PureSingleton<Transition>.instance.ChangeChinese(changePrice);
        txt_showPrice.text = strPrice;

        PureSingleton<DataManager>.instance.DicPrice[grade].price = changePrice;
        WindowManager.GetInstance().Get<UICatPhotoes>().UpdateGold();
    }

    /// <summary>
    /// 点击特效
    /// </summary>
    void Effect()
    {
        // Pops the price text to 1.2 scale in red; the timer delay of 100 matches the 0.1-second
        // tween, after which PointerUp restores scale 1 and white.
        txt_showPrice.transform.DOScale(Vector3.one * 1.2f, 0.1f);
        txt_showPrice.color = red;

        TimerManager.instance.doOnce(100, PointerUp);
    }

    public void PointerUp()
    {
        TimerManager.instance.clearTimer(PointerUp);
        txt_showPrice.transform.DOScale(Vector3.one * 1f, 0.1f);
        txt_showPrice.color = white;
    }

    private Sprite LoadSprite(int assetName)
    {
        sprite = sprites.LoadSprite("DogSpriteAtlas", assetName.ToString());
        return sprite;
    }
}
