/*
 * Shows one market item row and sells it two ways: for gold, at a price multiplied by the item's
 * configured Price after each purchase, or free up to a daily count. Init must run first, because
 * it caches the market record, config entry and text fields that every later handler reads. Both
 * ways end in AddPro, which adds one fragment to DataManager.DicDebris and opens the award popup.
 * ShopGuangGao keeps the free count in a per-item field of DataManager.xDayUpdate, chosen by
 * cfgid. ShowMianFeiNum stops free claims once that count reaches 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShichangItem:MonoBehaviour {
    private Text txt_price;
	private Text txt_num;
	/// <summary>
	/// Market record passed to Init. ShopGold changes its price in place, and its cfgid selects
	/// both the config entry and the daily counter.
	/// </summary>
	private XShiChang _xShiChang;
    /// <summary>
    /// Config entry for the record's cfgid. Its Price is the multiplier applied to the market price
    /// after each gold purchase.
    /// </summary>
    private DBItem dBItem;
    private MyAtlasManager sprites = MyAtlasManager.Instance();
    private Sprite sprite;

    /// <summary>
    /// Binds this row to one market record. txt_price and txt_num are looked up before ShowPrice
    /// and the counter display, because both of those write to them.
    /// </summary>
    public void Init(XShiChang xShiChang)
    {
        _xShiChang = xShiChang;
        dBItem = PureSingleton<ZTConfig>.instance.GetDBItem(xShiChang.cfgid);
        transform.Find("icon_item").GetComponent<Image>().sprite = LoadSprite(dBItem.CfgId);
        transform.Find("txt_name").GetComponent<Text>().text = dBItem.ItemName;
        transform.Find("txt_Caption").GetComponent<Text>().text =string.Format("({0})",dBItem.Sound);
        txt_price = transform.Find("Btn/Btn_get/txt_price").GetComponent<Text>();
        txt_num = transform.Find("Btn/Btn_mianfei/txt_num").GetComponent<Text>();
        ShowPrice(xShiChang.price);
        // With no argument ShopGuangGao adds 0, so it only reads today's count for this item;
        // nothing changes and nothing is granted.
        txt_num.text = ShopGuangGao().ToString();
        transform.Find("Btn/Btn_mianfei").GetComponent<Button>().onClick.AddListener(ShowMianFeiNum);
        transform.Find("Btn/Btn_get").GetComponent<Button>().onClick.AddListener(ShopGold);
    }

    private void ShowPrice(double price)
    {
        txt_price.text = PureSingleton<Transition>.instance.ChangeChinese(price);
    }

    private void ShowMianFeiNum()
    {
        // The read-only count is compared with 3 exactly. Below 3 the free claim goes ahead; at 3
        // only the sound and the out-of-times hint follow.
        if (ShopGuangGao(0) == 3)
        {
            AudioController.Instance.SoundPlay("OpenWin", 1f);
            MonoSingletion<GlobalManager>.GetInstance().OpenHint("今日次数已用完，明天再来吧！");
            // At role step 19, UINewPlayerMask still gets CloseShiChang even though nothing was
            // granted. This is the same call OnAdFinished makes after a successful claim.
            if (PureSingleton<DataManager>.instance.CurRole.step == 19)
            {
                WindowManager.GetInstance().Open<UINewPlayerMask>().CloseShiChang();
            }
        }
        else
        {
            CallBack();
        }
    }

    /// <summary>
    /// 看视频回调
    /// </summary>
    void CallBack()
    {
        // Both branches call OnAdFinished straight away. The only difference is that outside step
        // 19 DataManager first gets FinishedEvent set to ShiChang and a reference to this row.
        if (PureSingleton<DataManager>.instance.CurRole.step == 19)
        {
            OnAdFinished();
        }
        else
        {
            PureSingleton<DataManager>.instance.FinishedEvent = DataManager.EventFinished.ShiChang;
            PureSingleton<DataManager>.instance.ShichangItem = this;
            OnAdFinished();
        } 
    }

    /// <summary>
    /// 商品免费 看视频回调
    /// </summary>
    public void OnAdFinished()
    {
        // ShopGuangGao(1) grants one fragment, raises the stored count and returns the new value.
        // Example: from 2 it returns 3, and ShowMianFeiNum then treats this item as used up for
        // the day.
        txt_num.text = ShopGuangGao(1).ToString();
        if (PureSingleton<DataManager>.instance.CurRole.step == 19)
        {
            WindowManager.GetInstance().Open<UINewPlayerMask>().CloseShiChang();
        }
    }

    /// <summary>
    /// 市场广告
    /// </summary>
    private int ShopGuangGao(int add=0)
    {
        // AddPro runs before the counter lookup, so a nonzero add grants a fragment even when
        // cfgid matches none of the branches below. In that case no counter changes and 0 is
        // returned. Example: cfgid 3042 with shichangshiwu2times at 1 and add 1 gives times 2 and
        // stores 2.
        AddPro(add,_xShiChang.cfgid);
        int times = 0;
        if (_xShiChang.cfgid == 3041)
        {
            times = PureSingleton<DataManager>.instance.xDayUpdate.shichangshiwu1times + add;
            PureSingleton<DataManager>.instance.xDayUpdate.shichangshiwu1times += add;
        }
        else if (_xShiChang.cfgid == 3042)
        {
            times = PureSingleton<DataManager>.instance.xDayUpdate.shichangshiwu2times + add;
            PureSingleton<DataManager>.instance.xDayUpdate.shichangshiwu2times += add;
        }
        else if (_xShiChang.cfgid == 3043)
        {
            times = PureSingleton<DataManager>.instance.xDayUpdate.shichangshiwu3times + add;
            PureSingleton<DataManager>.instance.xDayUpdate.shichangshiwu3times += add;
        }
        else if (_xShiChang.cfgid == 3031)
        {
            times = PureSingleton<DataManager>.instance.xDayUpdate.shichangyaopin1times + add;
            PureSingleton<DataManager>.instance.xDayUpdate.shichangyaopin1times += add;
        }
        else if (_xShiChang.cfgid == 3032)
        {
            times = PureSingleton<DataManager>.instance.xDayUpdate.shichangyaopin2times + add;
            PureSingleton<DataManager>.instance.xDayUpdate.shichangyaopin2times += add;
        }
        else if (_xShiChang.cfgid == 3033)
        {
            times = PureSingleton<DataManager>.instance.xDayUpdate.shichangyaopin3times + add;
            PureSingleton<DataManager>.instance.xDayUpdate.shichangyaopin3times += add;
        }
        else if (_xShiChang.cfgid == 3021)
        {
            times = PureSingleton<DataManager>.instance.xDayUpdate.shichangmuyulu1times + add;
            PureSingleton<DataManager>.instance.xDayUpdate.shichangmuyulu1times += add;
        }
        else if (_xShiChang.cfgid == 3022)
        {
            times = PureSingleton<DataManager>.instance.xDayUpdate.shichangmuyulu2times + add;
            PureSingleton<DataManager>.instance.xDayUpdate.shichangmuyulu2times += add;
        }
        else if (_xShiChang.cfgid == 3023)
        {
            times = PureSingleton<DataManager>.instance.xDayUpdate.shichangmuyulu3times + add;
            PureSingleton<DataManager>.instance.xDayUpdate.shichangmuyulu3times += add;
        }
        else if (_xShiChang.cfgid == 3001)
        {
            times = PureSingleton<DataManager>.instance.xDayUpdate.shichangpro1onetimes + add;
            PureSingleton<DataManager>.instance.xDayUpdate.shichangpro1onetimes += add;
        }
        else if (_xShiChang.cfgid == 3002)
        {
            times = PureSingleton<DataManager>.instance.xDayUpdate.shichangpro1twotimes + add;
            PureSingleton<DataManager>.instance.xDayUpdate.shichangpro1twotimes += add;
        }
        else if (_xShiChang.cfgid == 3003)
        {
            times = PureSingleton<DataManager>.instance.xDayUpdate.shichangpro1threetimes + add;
            PureSingleton<DataManager>.instance.xDayUpdate.shichangpro1threetimes += add;
        }
        else if (_xShiChang.cfgid == 3005)
        {
            times = PureSingleton<DataManager>.instance.xDayUpdate.shichangpro2onetimes + add;
            PureSingleton<DataManager>.instance.xDayUpdate.shichangpro2onetimes += add;
        }
        else if (_xShiChang.cfgid == 3006)
        {
            times = PureSingleton<DataManager>.instance.xDayUpdate.shichangpro2twotimes + add;
            PureSingleton<DataManager>.instance.xDayUpdate.shichangpro2twotimes += add;
        }
        else if (_xShiChang.cfgid == 3007)
        {
            times = PureSingleton<DataManager>.instance.xDayUpdate.shichangpro2threetimes + add;
            PureSingleton<DataManager>.instance.xDayUpdate.shichangpro2threetimes += add;
        }
        else if (_xShiChang.cfgid == 3009)
        {
            times = PureSingleton<DataManager>.instance.xDayUpdate.shichangpro3onetimes + add;
            PureSingleton<DataManager>.instance.xDayUpdate.shichangpro3onetimes += add;
        }
        else if (_xShiChang.cfgid == 3010)
        {
            times = PureSingleton<DataManager>.instance.xDayUpdate.shichangpro3twotimes + add;
            PureSingleton<DataManager>.instance.xDayUpdate.shichangpro3twotimes += add;
        }
        else if (_xShiChang.cfgid == 3011)
        {
            times = PureSingleton<DataManager>.instance.xDayUpdate.shichangpro3threetimes + add;
            PureSingleton<DataManager>.instance.xDayUpdate.shichangpro3threetimes += add;
        }
        else if (_xShiChang.cfgid == 3013)
        {
            times = PureSingleton<DataManager>.instance.xDayUpdate.shichangpro4onetimes + add;
            PureSingleton<DataManager>.instance.xDayUpdate.shichangpro4onetimes += add;
        }
        else if (_xShiChang.cfgid == 3014)
        {
            times = PureSingleton<DataManager>.instance.xDayUpdate.shichangpro4twotimes + add;
            PureSingleton<DataManager>.instance.xDayUpdate.shichangpro4twotimes += add;
        }
        else if (_xShiChang.cfgid == 3015)
        {
            times = PureSingleton<DataManager>.instance.xDayUpdate.shichangpro4threetimes + add;
            PureSingleton<DataManager>.instance.xDayUpdate.shichangpro4threetimes += add;
        }
        return times;
    }

    /// <summary>
    /// 增加碎片
    /// </summary>
    private void AddPro(int add,int cfgid)
    {
        // A zero add is the read-only call from ShopGuangGao and grants nothing. Any nonzero add
        // grants exactly one fragment, whatever its size.
        if (add == 0)
        {
            return;
        }
        // The first fragment of an id creates an XDebris for the current role with num 1. Later
        // fragments increment num on the existing entry.
        if (!PureSingleton<DataManager>.instance.DicDebris.ContainsKey(cfgid))
        {
            XDebris xdebris = new XDebris();
            xdebris.roleid = PureSingleton<DataManager>.instance.CurRole.roleid;
            xdebris.cfgid = cfgid;
            xdebris.num = 1;
            PureSingleton<DataManager>.instance.DicDebris.Add(cfgid,xdebris);
        }
        else
        {
            PureSingleton<DataManager>.instance.DicDebris[cfgid].num++;
        }
        AwardItem item = new AwardItem(cfgid, 1);
        MonoSingletion<GlobalManager>.GetInstance().OpenUIAward(item);
    }

    /// <summary>
    /// 商品金币购买
    /// </summary>
    private void ShopGold()
    {
        // Gold must cover the current price; an equal amount is enough.
        if (PureSingleton<DataManager>.instance.CurRole.goldnum >= _xShiChang.price)
        {
            // The fragment is granted before the gold is taken and the price is raised.
            AddPro(1, _xShiChang.cfgid);
            PureSingleton<DataManager>.instance.CurRole.goldnum -= _xShiChang.price;
            // Raises the next price by the config multiplier. Example: a price of 100 with Price
            // 1.5 costs 150 next time, then 225.
            _xShiChang.price *= dBItem.Price;
            ShowPrice(_xShiChang.price);
            // Also stores the raised price in DataManager.DicShiChange under this cfgid, keeping
            // the shared table in step with this row.
            PureSingleton<DataManager>.instance.DicShiChange[_xShiChang.cfgid].price = _xShiChang.price;

            // Fetches the existing UIShiChang window with Get rather than Open and has it run
            // ShowDiaAadGold after the purchase.
            WindowManager.GetInstance().Get<UIShiChang>().ShowDiaAadGold();
        }
        else
        {
            AudioController.Instance.SoundPlay("OpenWin", 1f);
            MonoSingletion<GlobalManager>.GetInstance().OpenHint("金币不足，快去商城中获取吧！");
        }
    }

    /// <summary>
    /// Loads the icon named by the numeric id from TuBiaoSpriteAtlas and also keeps it in the
    /// sprite field.
    /// </summary>
    private Sprite LoadSprite(int assetName)
    {
        sprite = sprites.LoadSprite("TuBiaoSpriteAtlas", assetName.ToString());
        return sprite;
    }
}
