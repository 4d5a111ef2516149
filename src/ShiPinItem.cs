/*
 * Fills one ornament slot and handles putting the ornament on or taking it off. Init loads the
 * sprite named by the cfgid and asks IsUse for the ownership state. For owned items it shows the
 * wear buttons through ShowDress. Otherwise it shows fragment progress against the config Price,
 * with a button that opens the shop. Onclick flips the worn state, stores it in DataManager and
 * redraws. It then updates GameControl, and in the change-clothes view (_interFace 2) it also
 * updates UIShowDog.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ShiPinItem : MonoBehaviour
{  //商店物品组件
    private int _cfgid; //物品id
    private string _percentage;//加成
    private bool isDress = false;
    private Transform _Icon;//道具iem
    MyAtlasManager sprite = new MyAtlasManager();

    /// <summary>
    /// Config row for _cfgid, read once in Init; its Price is the fragment total shown and the
    /// slider maximum.
    /// </summary>
    DBItem _dBItem;

    /// <summary>
    /// Only the value 2 changes behaviour: it picks the ColorSpritesshipin material and makes
    /// Onclick refresh UIShowDog.
    /// </summary>
    private int _interFace;
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="cfgid"></param>
    /// <param name="Icon"></param>
    /// <param name="percentage"></param>
    /// <param name="istanchuang"></param>
    /// <param name="interFace">1 在个人界面上 2换装界面上</param>
    public void Init(int cfgid, Transform Icon, string percentage, bool istanchuang = false,int interFace=1)
    {
        _interFace = interFace;
        _cfgid = cfgid;
        _percentage = percentage;
        _Icon = Icon;
        _dBItem = PureSingleton<ZTConfig>.instance.GetDBItem(cfgid);

        Transform icon = Icon.Find("icon_shipin");
        icon.GetComponent<Image>().sprite = LoadSprite("ShiPinSpriteAtlas", cfgid);
        // Listeners are cleared before any are added, so calling Init again on a reused slot does
        // not stack click handlers.
        icon.GetComponent<Button>().onClick.RemoveAllListeners();
        // IsUse gives 1 for an owned item, 2 for a DicDebris entry with num 0, and 3 for no entry.
        switch (IsUse(cfgid))
        {
            
            case 1:
                // A null material makes the Image use its default material, undoing the tint that
                // cases 2 and 3 set.
                icon.GetComponent<Image>().material = null;
                if (istanchuang) //个人界面，弹出道具
                {
                    icon.GetComponent<Button>().onClick.AddListener(delegate { Showdecorte(); });// 查看道具飘窗
                }
                ShowDress();
                break;
            case 2:
                // The DicDebris lookup is safe only because IsUse returns 2 when the key exists.
                // Example: 3 fragments with Price 10 shows "3" and "/10", and the slider sits at 3
                // of 10.
                Icon.Find("debris/txt_have").GetComponent<Text>().text = PureSingleton<DataManager>.instance.DicDebris[cfgid].debrisnum.ToString();//已拥有碎片的数量
                Icon.Find("debris/sum").GetComponent<Text>().text = string.Format("/{0}", _dBItem.Price.ToString());
                Icon.Find("debris/Slider").GetComponent<Slider>().maxValue = _dBItem.Price;
                Icon.Find("debris/Slider").GetComponent<Slider>().value = PureSingleton<DataManager>.instance.DicDebris[cfgid].debrisnum;
                Icon.Find("debris/Btn_SuiPian").GetComponent<Button>().onClick.RemoveAllListeners();
                Icon.Find("debris/Btn_SuiPian").GetComponent<Button>().onClick.AddListener(delegate
                {
                    OpenShop();
                });
                if (_interFace==2)
                {
                    icon.GetComponent<Image>().material = Resources.Load<Material>("Materials/ColorSpritesshipin");
                }
                else
                {
                    icon.GetComponent<Image>().material = Resources.Load<Material>("Materials/ColorSpritesDark");
                }
                
                break;
            case 3:
                // There is no DicDebris entry here, so the count and slider are set to 0 instead
                // of being read.
                Icon.Find("debris/txt_have").GetComponent<Text>().text = "0";
                Icon.Find("debris/sum").GetComponent<Text>().text = string.Format("/{0}", _dBItem.Price.ToString());
                Icon.Find("debris/Slider").GetComponent<Slider>().maxValue = _dBItem.Price;
                Icon.Find("debris/Slider").GetComponent<Slider>().value = 0;
                Icon.Find("debris/Btn_SuiPian").GetComponent<Button>().onClick.RemoveAllListeners();
                Icon.Find("debris/Btn_SuiPian").GetComponent<Button>().onClick.AddListener(delegate
                {
                    OpenShop();
                });
                if (_interFace == 2)
                {
                    icon.GetComponent<Image>().material = Resources.Load<Material>("Materials/ColorSpritesshipin");
                }
                else
                {
                    icon.GetComponent<Image>().material = Resources.Load<Material>("Materials/ColorSpritesDark");
                }
                    break;
        }
    }
    /// <summary>
    /// UIShowDog is closed only if WindowManager returns it; UICatPhotoes is closed unchecked
    /// before UIShop opens and is initialised.
    /// </summary>
    private void OpenShop()
    {
        
        if (WindowManager.GetInstance().Get<UIShowDog>()!=null)
        {
            WindowManager.GetInstance().Get<UIShowDog>().CloseWin();
        }
        WindowManager.GetInstance().Get<UICatPhotoes>().CloseWin();
        WindowManager.GetInstance().Open<UIShop>().Init();
    }
    /// <summary>
    /// Reads ischuandai for _cfgid and copies it into isDress, so the local flag always follows
    /// stored data. Child 1 of the slot is hidden. Under child 2, child 1 shows when worn and child
    /// 0 when not, and the visible one is bound to Onclick. The DicDebris lookup has no key check,
    /// so this runs only for owned items (IsUse case 1).
    /// </summary>
    private void ShowDress()
    {
        XDebris dDebris = PureSingleton<DataManager>.instance.DicDebris[_cfgid];
        isDress = dDebris.ischuandai;
        if (dDebris.ischuandai)
        {
            _Icon.GetChild(1).gameObject.SetActive(false);
            _Icon.GetChild(2).GetChild(0).gameObject.SetActive(false); //脱下
            _Icon.GetChild(2).GetChild(1).gameObject.SetActive(true);   //穿上
            Button button = _Icon.GetChild(2).GetChild(1).GetComponent<Button>();
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(delegate { Onclick(); });
        }
        else
        {
            _Icon.GetChild(1).gameObject.SetActive(false);
            _Icon.GetChild(2).GetChild(0).gameObject.SetActive(true); //脱下
            _Icon.GetChild(2).GetChild(1).gameObject.SetActive(false);   //穿上
            Button button = _Icon.GetChild(2).GetChild(0).GetComponent<Button>();
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(delegate { Onclick(); });
        }
    }
    private void Onclick()
    {
        // isDress is flipped and stored, then ShowDress rereads ischuandai and overwrites isDress
        // with it.
        isDress = !isDress;
        PureSingleton<DataManager>.instance.UpdateShiPinState(_cfgid, isDress); // 存储玩家背包物品穿戴状态
        ShowDress();
        MonoSingletion<GameControl>.Instance.ShowShiPin();
        if (_interFace == 2)
        {
            WindowManager.GetInstance().Get<UIShowDog>().ShowDress(_dBItem.CfgId, isDress);
        }
    }
    /// <summary>
    /// Returns 1 when DicDebris has cfgid with num 1, 2 when it has num 0, and 3 when the key is
    /// absent or num is any other value.
    /// </summary>
    private int IsUse(int cfgid)
    {
        if (PureSingleton<DataManager>.instance.DicDebris.ContainsKey(cfgid) && PureSingleton<DataManager>.instance.DicDebris[cfgid].num == 1)
        {
            return 1;
        }
        else if (PureSingleton<DataManager>.instance.DicDebris.ContainsKey(cfgid) && PureSingleton<DataManager>.instance.DicDebris[cfgid].num == 0)
        {
            return 2;
        }
        else
        {
            return 3;
        }
    }
    private Sprite LoadSprite(string AtlasName, int cfgid)
    {
        // The sprite name is the cfgid as text; for example, 1005 loads sprite "1005" from the
        // given atlas.
        return sprite.LoadSprite(AtlasName, cfgid.ToString());
    }
    private void Showdecorte()
    {
        MonoSingletion<UIButten>.Instance.OpenUIShowShiPin(_dBItem, _percentage);
    }
}
