/*
 * Charm breakdown window. Calculate adds up per-category bonuses from owned items, and Init shows
 * the total charm value and each category as "+n". Every shop button closes this window and the
 * dim background, then opens the shop.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMeiLi : BaseWnd
{
    int gougou=0;
    int shipin=0;
    int wanju=0;
    int guizu =0;
    int jianzhu = 0;

    public UIMeiLi Init()
    {
        Calculate();
        transform.Find("Btn_gougou").GetComponent<Button>().onClick.AddListener(GoShop);
        transform.Find("Btn_shipin").GetComponent<Button>().onClick.AddListener(GoShop);
        transform.Find("Btn_guizu").GetComponent<Button>().onClick.AddListener(GoShop);
        transform.Find("Btn_jianzhu").GetComponent<Button>().onClick.AddListener(GoShop);

        transform.Find("Btn_close").GetComponent<Button>().onClick.AddListener(CloseWin);

        transform.Find("txt_meilizhi").GetComponent<Text>().text = PureSingleton<DataManager>.instance.CurRole.charmvalue.ToString();

        // The label name txt_gouogu is used as it stands in the prefab lookup.
        transform.Find("txt_gouogu").GetComponent<Text>().text = string.Format("+{0}", gougou);
        transform.Find("txt_shipin").GetComponent<Text>().text = string.Format("+{0}", shipin);
        transform.Find("txt_guizu").GetComponent<Text>().text = string.Format("+{0}", guizu);
        transform.Find("txt_jianzhu").GetComponent<Text>().text = string.Format("+{0}", jianzhu);

        return this;
    }


    private void GoShop()
    {
        AudioController.Instance.SoundPlay("OpenWin", 1f);
        WindowManager.GetInstance().Close<UIFewBlackBG>();
        WindowManager.GetInstance().Close<UIMeiLi>();
        WindowManager.GetInstance().Open<UIShop>(null).Init();
    }



    public override void CloseWin()
    {
        AudioController.Instance.SoundPlay("CloseWin", 1f);
        WindowManager.GetInstance().Close<UIFewBlackBG>();
        WindowManager.GetInstance().Close<UIMeiLi>();
    }

    /// <summary>
    /// The counters start at zero and are only added to, so each Init call adds a full pass on top
    /// of the current values.
    /// </summary>
    void Calculate()
    {
        foreach (var item in PureSingleton<DataManager>.instance.DicProItems)
        {
            // Each entry in DicProItems with a cfgid strictly between 1000 and 2000 adds 100 with
            // no num check. Three such entries show "+300".
            if(item.Value.cfgid > 1000&&item.Value.cfgid < 2000)
            {
                gougou += 100;
            }
        }

        foreach (var item in PureSingleton<DataManager>.instance.DicDebris)
        {
            // Debris count only when num is 1. A cfgid of exactly 2000 misses this first branch
            // and falls into the 1101–2000 branch below.
            if(item.Value.cfgid> 2000 && item.Value.cfgid < 3000&&item.Value.num==1)
            {
                shipin += 35;
            }
            else if(item.Value.cfgid >=3001 && item.Value.cfgid <= 3020 && item.Value.num == 1)
            {
                wanju += 200;
            }
            else if (item.Value.cfgid >= 1101 && item.Value.cfgid <= 2000 && item.Value.num == 1)
            {
                guizu += 200;
            }
            else if (item.Value.cfgid >= 6001 && item.Value.cfgid <= 6100 && item.Value.num == 1)
            {
                // Both the 6001–6100 and 3051–3071 ranges add to the jianzhu figure. One owned
                // piece in each range shows "+400".
                jianzhu += 200;
            }
            else if (item.Value.cfgid >= 3051 && item.Value.cfgid <= 3071 && item.Value.num == 1)
            {
                jianzhu += 200;
            }
        }
    }
}
