/*
 * Drives one entry in the home list: Init fills the icon and name from a DBItem and, for unlocked
 * entries, wires the icon to a detail popup and the move-in button to OnclickRuZhu. RuzhuState
 * records 0 (locked), 1 (moved in) or 2 (available), and RuzhuSate keeps the label and the
 * can/select markers in step with it. UICatHome.rzHomeItemOnClick holds the entry currently moved
 * in, so a click passes that state from the previous entry to this one. With isGuiZu set, a debris
 * panel compares collected debris against the item's Price.
 */
using UnityEngine;
using UnityEngine.UI;

public class HomeItemOnClick : MonoBehaviour
{
    private Transform icon_item;
    private Transform txt_name;
    private Button Btn_item;
    private Text txt_ruzhu;
    private Transform Btn_ruzhuzhong;
    private Transform xian;
    private bool isRuZhu = false;
    private DBItem _dBItem;
    private Transform can;
    private Transform select;
    private Transform debris;
    private MyAtlasManager sprites = MyAtlasManager.Instance();
    private int RuzhuState;


    private Sprite sprite;
    /// <summary>
    /// Caches the icon button, which Init uses, so this must run before Init.
    /// </summary>
    void Awake()
    {
        Btn_item = transform.Find("icon_item").GetComponent<Button>();
    }
    public void Init(DBItem dBItem, bool isjiedsuo, bool _isRuZhu, bool isGuiZu = false, XDebris xDebris = null)
    {
        isRuZhu = _isRuZhu;
        _dBItem = dBItem;
        can = this.transform.Find("Btn_ruzhuzhong/can");
        select = this.transform.Find("Btn_ruzhuzhong/select");
        txt_ruzhu = this.transform.Find("Btn_ruzhuzhong/txt_ruzhu").GetComponent<Text>();
        this.transform.Find("icon_item").GetComponent<Image>().sprite = LoadSprite(_dBItem.CfgId + "");
        // Clears old icon and move-in handlers so calling Init again does not stack ShowItem and
        // OnclickRuZhu calls, nor leave a locked entry able to move in.
        Btn_item.onClick.RemoveAllListeners();
        this.transform.Find("Btn_ruzhuzhong").GetComponent<Button>().onClick.RemoveAllListeners();
        // Locked entries get state 0, the locked label, the greyed material and no click handlers,
        // so neither the icon nor the move-in button responds.
        if (isjiedsuo == false)
        {
            RuzhuState = 0;
            this.transform.Find("txt_name").GetComponent<Text>().text = _dBItem.ItemName;
            txt_ruzhu.text = "未解锁";
            can.gameObject.SetActive(false);
            select.gameObject.SetActive(true);
            this.transform.Find("icon_item").GetComponent<Image>().material = Resources.Load<Material>("Materials/ColorSprites");
        }
        else
        {
            this.transform.Find("txt_name").GetComponent<Text>().text = _dBItem.ItemName;
            this.transform.Find("Btn_ruzhuzhong").gameObject.AddComponent<ButtonEffect>().GetComponent<Button>().onClick.AddListener(() => { OnclickRuZhu(); });
            // Sets state 1 or 2 from the caller's flag, which also sets the label and markers.
            RuzhuSate(_isRuZhu);
            this.transform.Find("icon_item").GetComponent<Image>().material = null;
            Btn_item.onClick.AddListener(() => { ShowItem(); });
        }
        if (isGuiZu == true)
        {
            debris = transform.Find("debris");
            // Example: Price 30 with no debris record shows /30 and an empty slider; with
            // debrisnum 12 it shows 12, /30 and a slider at 12 of 30. A record whose num is 1
            // hides the panel instead.
            if (xDebris == null)
            {
                debris.Find("sum").GetComponent<Text>().text = string.Format("/{0}", dBItem.Price.ToString());
                debris.Find("Slider").GetComponent<Slider>().maxValue = dBItem.Price;
                debris.Find("Slider").GetComponent<Slider>().value = 0;
                debris.Find("Btn_SuiPian").GetComponent<Button>().onClick.AddListener(() => { OpenShop(); });
            }
            else if (xDebris.num != 1)
            {
                debris.Find("txt_have").GetComponent<Text>().text = xDebris.debrisnum.ToString();
                debris.Find("sum").GetComponent<Text>().text = string.Format("/{0}", dBItem.Price.ToString());
                debris.Find("Slider").GetComponent<Slider>().maxValue = dBItem.Price;
                debris.Find("Slider").GetComponent<Slider>().value = xDebris.debrisnum;
                debris.Find("Btn_SuiPian").GetComponent<Button>().onClick.AddListener(() => { OpenShop(); });
            }
            else
            {
                debris.gameObject.SetActive(false);
            }
        }

    }
    void OpenShop()
    {
        WindowManager.GetInstance().Close<UICatHome>();
        WindowManager.GetInstance().Open<UIShop>().Init();
    }

    void ShowItem()
    {
        MonoSingletion<UIButten>.Instance.OpenUIShowDog(_dBItem);
    }

    public void RuzhuSate(bool isRuZhu)
    {
        if (isRuZhu)
        {
            RuzhuState = 1;
            txt_ruzhu.text = "入住中";
            can.gameObject.SetActive(false);
            select.gameObject.SetActive(true);
        }
        else
        {
            RuzhuState = 2;
            txt_ruzhu.text = "入住";
            can.gameObject.SetActive(true);
            select.gameObject.SetActive(false);
        }
    }
    void OnclickRuZhu()
    {
        // Only one entry can be moved in at a time.
        if (WindowManager.GetInstance().Get<UICatHome>().rzHomeItemOnClick == null)
        {
            RuzhuSate(true);
            MonoSingletion<HomeManger>.Instance.SwitchDoG(_dBItem.CfgId);
            WindowManager.GetInstance().Get<UICatHome>().rzHomeItemOnClick = this;
        }
        else
        {
            // Clicking the entry that is already moved in does nothing, and the guide step below
            // is skipped too.
            if (WindowManager.GetInstance().Get<UICatHome>().rzHomeItemOnClick == this)
            {
                return;
            }
            RuzhuSate(true);
            var item = WindowManager.GetInstance().Get<UICatHome>().rzHomeItemOnClick;
            // A previous entry in state 0 keeps its locked display instead of being reset to
            // available.
            if (item.RuzhuState != 0)
            {
                item.RuzhuSate(false);
            }
            WindowManager.GetInstance().Get<UICatHome>().rzHomeItemOnClick = this;
            MonoSingletion<HomeManger>.Instance.SwitchDoG(_dBItem.CfgId);

        }
        // At guide step 14, a move-in closes the dog guide, sets both timers to 21600 (6 × 3600),
        // and sets CleanState true and JiEState false.
        if (PureSingleton<DataManager>.instance.CurRole.step == 14)
        {
            WindowManager.GetInstance().Get<UINewPlayerMask>().CloseDogGuide();
            PureSingleton<DataManager>.instance.xTime.qingjiezhitime = 6 * 3600;
            PureSingleton<DataManager>.instance.xTime.jiezhitime = 6 * 3600;
            PureSingleton<DataManager>.instance.CleanState = true;
            PureSingleton<DataManager>.instance.JiEState = false;
        }
    }


    void ShowHint(string txt)
    {
        // Opens the dim background first, then the hint, and plays the popout scale on the hint's
        // transform.
        WindowManager.GetInstance().Open<UIFewBlackBG>();
        UIHint uIHint = WindowManager.GetInstance().Open<UIHint>().Init(txt, 0);
        WinPopout.GetInstance().WinDoScale(uIHint.transform);
    }

    private Sprite LoadSprite(string assetName)
    {
        // Icons come from DogSpriteAtlas, keyed by the CfgId string, and the result is also kept
        // in the sprite field.
        sprite = sprites.LoadSprite("DogSpriteAtlas", assetName);
        return sprite;
    }
}
