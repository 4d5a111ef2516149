/*
 * Buys from a shop entry at the price shown in txt_showPrice. ShopItem converts that text to a
 * number and checks it against the role's gold. The gold then goes to placing a new item on a free
 * shelf, or, when no shelf is free, to merging with a matching placed item in Compound. After a
 * purchase, PriceReduce raises and stores the price, and Effect briefly enlarges the text and
 * turns it red.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ShopItemOnclick : MonoBehaviour
{
    private ShopItem item;
    private Text txt_showPrice;
    private GameObject box;
    /// <summary>
    /// Set from the text at the start of each ShopItem call; Compound and PriceReduce both read it,
    /// so it must be set before they run.
    /// </summary>
    private double price;
    private Color red = new Color(1, 0, 0);
    private Color white = new Color(1, 1, 1);

    private void Awake()
    {
    }
    private void ShopItem()
    {
        // Gold is checked first. With a free shelf the price is paid and a new item of item.grade
        // is placed. With no free shelf a merge is tried instead, and paid only when it merges. Task
        // 5 is updated only when something was placed or merged.
        price = PureSingleton<Transition>.instance.ChangeNum(txt_showPrice.text);

        if (PureSingleton<DataManager>.instance.CurRole.goldnum >= price)
        {
            if (PureSingleton<DisposeAction>.instance.FindEmptySheif()) //找到空的架子
            {
                PureSingleton<DataManager>.instance.CurRole.goldnum -= price;
                int position = PureSingleton<DisposeAction>.instance.EmptySheifPos();
                if (position == -1) return;
                Debug.Log(item);
                PureSingleton<DisposeAction>.instance.CreatItem(item.grade, position, null, false);
                Effect();
                // The raised price is stored under item.grade in DicPrice.
                PriceReduce(item.grade);
                PureSingleton<DataManager>.instance.UpdateEveryTask(5); //更新商店购买物品任务
            }
            else
            {
                Debug.Log(item);
                Compound(item.cfgid);
            }
        }
        else
        {
            MonoSingletion<GlobalManager>.Instance.OpenHint("金币不足哦！");
        }
    }
    private void Compound(int cfgid)
    {
        bool isCompound = false;
        int pos = 0; //记下位置
        // The two objects in DisposeAction.use are never picked as the merge target.
        GameObject use1 = PureSingleton<DisposeAction>.instance.use[0];
        GameObject use2 = PureSingleton<DisposeAction>.instance.use[1];
        // Picks the first DicItem entry, in dictionary order, whose cfgid matches. dicInsItem must
        // hold an object for each item's pos.
        foreach (var data in PureSingleton<DataManager>.instance.DicItem)
        {
            GameObject go = PureSingleton<DataManager>.instance.dicInsItem[data.Value.pos];
            if (data.Value.cfgid == cfgid && (go != use1 && go != use2))
            {
                isCompound = true;
                pos = data.Value.pos;
                break;
            }
        }
        if (isCompound)
        {
            try
            {
                DBItem dBItem = PureSingleton<ZTConfig>.instance.GetDBItem(cfgid);
                GameObject GameItem = PureSingleton<DataManager>.instance.dicInsItem[pos];
                // Gold is taken only after RecycleUpgrade returns. If it throws, nothing is paid
                // and the message is logged before the exception is rethrown.
                PureSingleton<DisposeAction>.instance.RecycleUpgrade(pos, GameItem);
                PureSingleton<DataManager>.instance.CurRole.goldnum -= price;
                // This path raises the price under the config Grade of cfgid, not item.grade.
                PriceReduce(dBItem.Grade);
                Effect();
                PureSingleton<DataManager>.instance.UpdateEveryTask(5);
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
        }
    }
    private void PriceReduce(int grade)
    {
        // Next price is the current price times 2.13, rounded down. For example, 100 becomes 213
        // and 150 becomes 319.
        double d = System.Math.Floor(price * 2.13f);//获取商品当前价格
        // ChangeChinese formats the number for display, and DicPrice must already hold an entry
        // for grade.
        string priceS = PureSingleton<Transition>.instance.ChangeChinese(d);//把价格用汉语
        txt_showPrice.text = priceS;
        PureSingleton<DataManager>.instance.DicPrice[grade].price = d;//记录商品价格
    }
    private void Effect()
    {
        txt_showPrice.transform.DOScale(Vector3.one * 1.2f, 0.1f);
        txt_showPrice.color = red;
        // PointerUp runs once through doOnce. It clears its own timer and then resets the scale to
        // 1 and the colour to white.
        PureSingleton<TimerManager>.instance.doOnce(100, PointerUp);
    }
    public void PointerUp()
    {
        PureSingleton<TimerManager>.instance.clearTimer(PointerUp);
        txt_showPrice.transform.DOScale(Vector3.one * 1.0f, 0.1f);
        txt_showPrice.color = white;
    }
}
