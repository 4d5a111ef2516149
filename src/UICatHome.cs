/*
 * Drives the home window and its building icon buttons. Each TuBiaoItem gets a position number
 * that names its sprite and is passed to UIShowJianZhu on click; UpdateRed toggles its red-dot
 * child. UICatHome.Init builds three tab panels, shown and hidden through their CanvasGroup, and
 * fills the first with UIDogHome1. It fills the third with one ProItem per item of four types and
 * creates two description popups under UIButten.LevelOne. A TimerManager loop then polls the third
 * panel's scrollbar and hides the popups when it moves; CloseWin stops that loop and destroys the
 * popups.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TuBiaoItem:MonoBehaviour
{
    /// <summary>
    /// Position number, used as the sprite name in TuBiaoSpriteAtlas and passed to UIShowJianZhu.
    /// </summary>
    private int _pos;
    private Transform red;
    public void Init( int pos)
    {
        _pos = pos;
        transform.Find("icon_item").GetComponent<Image>().sprite = MyAtlasManager.Instance().LoadSprite("TuBiaoSpriteAtlas", pos.ToString());
        transform.Find("Btn_icon").GetComponent<Button>().onClick.AddListener(OpenWin);
        // The red-dot marker is taken by child index 2, not by name, so it depends on the prefab's
        // child order.
        red = this.transform.GetChild(2);
    }

    /// <summary>
    /// 显示红点
    /// </summary>
    public void UpdateRed(bool isshow)
    {
        // Same effect as SetActive(isshow). Init must have run first so that red is set.
        if (isshow)
        {
            red.gameObject.SetActive(true);
        }
        else
        {
            red.gameObject.SetActive(false);
        }
    }
    private void OpenWin()
    {
        AudioController.Instance.SoundPlay("OpenWin", 1f);
        // At position 8, nothing opens when the role's shichangcfgid is 3083; only the max-level
        // hint is shown.
        if ((_pos == 8) && (PureSingleton<DataManager>.instance.CurRole.shichangcfgid == 3083))
        {
            HintCreat("市场已经满级！");
            return;
        }
        // If a UIShowJianZhu window already exists, Cut switches it to this position. Otherwise
        // Open creates it and Init sets it up.
        if (WindowManager.GetInstance().Get<UIShowJianZhu>() != null)
        {
            WindowManager.GetInstance().Open<UIShowJianZhu>().Cut(_pos, transform);
        }
        else
        {
            WindowManager.GetInstance().Open<UIShowJianZhu>().Init(_pos, transform);
        }
        // After the window is shown, role step 12 and role step 22 each trigger a different
        // UINewPlayerMask call.
        if (PureSingleton<DataManager>.instance.CurRole.step == 12)
        {
            WindowManager.GetInstance().Open<UINewPlayerMask>().CloseJIanZhuQiPao();
        }
        else if (PureSingleton<DataManager>.instance.CurRole.step == 22)
        {
            WindowManager.GetInstance().Open<UINewPlayerMask>().OpenludengQiPao();
        }
    }
    /// <summary>
    /// 自动消失的弹窗
    /// </summary>
    private void HintCreat(string txt)
    {
        MonoSingletion<GlobalManager>.Instance.OpenHint(txt);
    }
}
/// <summary>
/// 猫咪主页
/// </summary>
public class UICatHome : BaseWnd
{
    /// <summary>
    /// Tab panels. Each one needs a CanvasGroup, because ShowHighlight reads it.
    /// </summary>
    private Transform shop1;
    private Transform shop2;
    private Transform shop3;
    private Transform content_1;
    private Transform content_2;
    private Transform content_3;
    private Transform Btn_Shop1;
    private Transform Btn_Shop2;
    private Transform Btn_Shop3;
    /// <summary>
    /// Tab button currently marked as selected. ShowBtn hides child 1 of this button and shows
    /// child 1 of the new one.
    /// </summary>
    private Transform Btn;
    public HomeItemOnClick rzHomeItemOnClick;
    /// <summary>
    /// These are the first child of shop1's content and its Btn_ruzhuzhong. Both are read in Init
    /// after ShowInfor has run UIDogHome1.Init.
    /// </summary>
    public Transform conrent;
    public Transform btn;
    /// <summary>
    /// Current tab, 1 to 3. It starts at 1 to match Btn being Btn_Shop1, so a click on the tab
    /// already open does nothing.
    /// </summary>
    private int index = 1;
    private bool isdouble = true;
    /// <summary>
    /// Running index handed to each ProItem. Starting at -1 makes the first one 0.
    /// </summary>
    private int number = -1;
    private GameObject prefab;
    private Sprite sprite;
    private GameObject des;
    private GameObject desLeft;
    private Text txt_describe;
    private Text txt_describeLeft;
    /// <summary>
    /// Offset added to the hovered transform's world position, placing a popup 0.5 units above it.
    /// </summary>
    private Vector3 offest = new Vector3( 0, 0.5f, 0);
    private Scrollbar bar;
    /// <summary>
    /// Last scrollbar value seen by YingCang. Init seeds it from bar before the loop starts, so the
    /// first poll sees no change.
    /// </summary>
    private float value;
    private MyAtlasManager sprites = MyAtlasManager.Instance();
    /// <summary>
    /// Finds the panels and buttons, builds the tab content and then creates the popups. The timer
    /// loop is registered last, and CloseWin must clear it because UpdateShow touches des and
    /// desLeft.
    /// </summary>
    public UICatHome Init( int _index = 0)
    {
        shop1 = transform.Find("ShopPrefab1");
        shop2 = transform.Find("ShopPrefab2");
        shop3 = transform.Find("ShopPrefab3");
        content_1 = shop1.Find("Viewport/Content");
        content_2 = shop2.Find("Viewport/Content");
        bar = shop3.Find("Scrollbar Vertical").GetComponent<Scrollbar>();
        value = bar.value;
        content_3 = shop3.Find("Viewport/Content");
        Btn_Shop1 = transform.Find("Btn/Btn_dog");
        Btn_Shop2 = transform.Find("Btn/Btn_guizu");
        Btn_Shop3 = transform.Find("Btn/Btn_pro");
        Btn_Shop1.GetComponent<Button>().onClick.AddListener(OnHome1);
        Btn_Shop2.GetComponent<Button>().onClick.AddListener(OnHome2);
        Btn_Shop3.GetComponent<Button>().onClick.AddListener(OnHome3);
        transform.Find("Btn_close").GetComponent<Button>().onClick.AddListener(CloseWin);
        Btn = Btn_Shop1;
        ShowInfor();
        ShowPro();
        conrent = shop1.Find("Viewport/Content").GetChild(0);
        btn = shop1.Find("Viewport/Content").GetChild(0).Find("Btn_ruzhuzhong");
        // Each popup is instantiated once and parented under UIButten.LevelOne rather than under
        // this window. It stays hidden until CreateDes shows it.
        des = GameObject.Instantiate(Resources.Load<UnityEngine.GameObject>("UI/Describe"));
        txt_describe = des.transform.Find("txt_describe").GetComponent<Text>();
        des.transform.SetParent(MonoSingletion<UIButten>.Instance.LevelOne);
        // localScale is reset after SetParent, which by default keeps the world transform and so
        // changes the local scale.
        des.transform.localScale = Vector3.one;
        des.gameObject.SetActive(false);
        desLeft = GameObject.Instantiate(Resources.Load<UnityEngine.GameObject>("UI/DescribeLeft"));
        txt_describeLeft = desLeft.transform.Find("txt_describe").GetComponent<Text>();
        desLeft.transform.SetParent(MonoSingletion<UIButten>.Instance.LevelOne);
        desLeft.transform.localScale = Vector3.one;
        desLeft.gameObject.SetActive(false);
        // UpdateShow runs on TimerManager's loop with interval 100 until CloseWin clears it.
        PureSingleton<TimerManager>.instance.doLoop(100,UpdateShow);
        return this;
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public override void CloseWin()
    {
        // The loop is stopped before the popups are destroyed, so YingCang does not reach them
        // afterwards. The popups sit outside this window's hierarchy, which is why closing the
        // window must destroy them here.
        PureSingleton<TimerManager>.instance.clearTimer(UpdateShow);
        GameObject.Destroy(des);
        GameObject.Destroy(desLeft);
        AudioController.Instance.SoundPlay("CloseWin", 1f);
        WindowManager.GetInstance().Close<UICatHome>();
    }

    /// <summary>
    /// 切换1
    /// </summary>
    private void OnHome1()
    {
        // A click on the open tab does nothing. The chosen tab is also written to the shared
        // DataManager.index. Tabs 1 and 2 hide both popups.
        if (index == 1) return;
        AudioController.Instance.SoundPlay("按钮点击", 1f);
        PureSingleton<DataManager>.instance.index = 1;
        index = 1;
        ShowBtn( Btn_Shop1);
        ShowHighlight( shop1, 1, true);
        ShowHighlight( shop2, 0, false);
        ShowHighlight( shop3, 0, false);
        des.gameObject.SetActive(false);
        desLeft.gameObject.SetActive(false);
    }

    /// <summary>
    /// 切换2
    /// </summary>
    private void OnHome2()
    {
        if (index == 2) return;
        AudioController.Instance.SoundPlay("按钮点击", 1f);
        PureSingleton<DataManager>.instance.index = 2;
        index = 2;
        ShowBtn( Btn_Shop2);
        ShowHighlight( shop1, 0, false);
        ShowHighlight( shop2, 1, true);
        ShowHighlight( shop3, 0, false);
        des.gameObject.SetActive(false);
        desLeft.gameObject.SetActive(false);
    }

    /// <summary>
    /// 切换3
    /// </summary>
    private void OnHome3()
    {
        // Same switch for tab 3, except that it leaves the popups as they are.
        if (index == 3) return;
        AudioController.Instance.SoundPlay("按钮点击", 1f);
        PureSingleton<DataManager>.instance.index = 3;
        index = 3;
        ShowBtn( Btn_Shop3);
        ShowHighlight( shop1, 0, false);
        ShowHighlight( shop2, 0, false);
        ShowHighlight( shop3, 1, true);
    }

    /// <summary>
    /// 切换按钮
    /// </summary>
    private void ShowBtn(Transform btn)
    {
        // Shows the new marker first, then hides the old one. The guards in the OnHome methods
        // keep btn different from Btn; with the same button, the second line would hide the marker
        // just shown.
        btn.GetChild(1).gameObject.SetActive(true);
        Btn.GetChild(1).gameObject.SetActive(false);
        Btn = btn;
    }

    /// <summary>
    /// 显示猫猫
    /// </summary>
    private void ShowInfor()
    {
        // Adds UIDogHome1 to shop1 and initialises it with 1. This runs once, from Init.
        shop1.gameObject.AddComponent<UIDogHome1>().Init(1);
    }

    /// <summary>
    /// 显示道具
    /// </summary>
    private void ShowPro()
    {
        // Items are visited in DicItem's enumeration order, so the four kinds are not grouped.
        // Each type match creates one ProItem under content_3 and advances number; items of other
        // types get no row and no number. The count passed is the DicDebris num when that entry
        // exists and is at least 1, otherwise 0.
        prefab = Resources.Load<GameObject>("UI/ProItem");
        foreach (KeyValuePair<int, DBItem> item in PureSingleton<ZTConfig>.instance.DicItem)
        {
            //互动
            if (item.Value.Type == "interaction")
            {
                GameObject obj = GameObject.Instantiate(prefab);
                obj.transform.SetParent(content_3);
                // localScale is reset after SetParent, which keeps the world scale by default.
                obj.transform.localScale = Vector3.one;
                if (PureSingleton<DataManager>.instance.DicDebris.ContainsKey(item.Value.CfgId) && PureSingleton<DataManager>.instance.DicDebris[item.Value.CfgId].num>=1)
                {
                    // Example: with number at -1, the first matching item gets 0 and the next gets
                    // 1.
                    number = number + 1;
                    obj.AddComponent<ProItem>().Init(item.Value, PureSingleton<DataManager>.instance.DicDebris[item.Value.CfgId].num, number);
                }
                else
                {
                    number = number + 1;
                    obj.AddComponent<ProItem>().Init(item.Value, 0, number);
                }
            }
            //沐浴露
            if (item.Value.Type == "showerGel")
            {
                GameObject obj = GameObject.Instantiate(prefab);
                obj.transform.SetParent(content_3);
                obj.transform.localScale = Vector3.one;
                if (PureSingleton<DataManager>.instance.DicDebris.ContainsKey(item.Value.CfgId) && PureSingleton<DataManager>.instance.DicDebris[item.Value.CfgId].num >= 1)
                {
                    number = number + 1;
                    obj.AddComponent<ProItem>().Init(item.Value, PureSingleton<DataManager>.instance.DicDebris[item.Value.CfgId].num, number);
                }
                else
                {
                    number = number + 1;
                    obj.AddComponent<ProItem>().Init(item.Value, 0, number);
                }
            }
            //药品
            if (item.Value.Type == "drug")
            {
                GameObject obj = GameObject.Instantiate(prefab);
                obj.transform.SetParent(content_3);
                obj.transform.localScale = Vector3.one;
                if (PureSingleton<DataManager>.instance.DicDebris.ContainsKey(item.Value.CfgId) && PureSingleton<DataManager>.instance.DicDebris[item.Value.CfgId].num >= 1)
                {
                    number = number + 1;
                    obj.AddComponent<ProItem>().Init(item.Value, PureSingleton<DataManager>.instance.DicDebris[item.Value.CfgId].num, number);
                }
                else
                {
                    number = number + 1;
                    obj.AddComponent<ProItem>().Init(item.Value, 0, number);
                }
            }
            //零食
            if (item.Value.Type == "food")
            {
                GameObject obj = GameObject.Instantiate(prefab);
                obj.transform.SetParent(content_3);
                obj.transform.localScale = Vector3.one;
                if (PureSingleton<DataManager>.instance.DicDebris.ContainsKey(item.Value.CfgId) && PureSingleton<DataManager>.instance.DicDebris[item.Value.CfgId].num >= 1)
                {
                    number = number + 1;
                    obj.AddComponent<ProItem>().Init(item.Value, PureSingleton<DataManager>.instance.DicDebris[item.Value.CfgId].num, number);
                }
                else
                {
                    number = number + 1;
                    obj.AddComponent<ProItem>().Init(item.Value, 0, number);
                }
            }
        }
    }

    /// <summary>
    /// Loads a sprite by name from DogSpriteAtlas and also keeps it in the sprite field.
    /// </summary>
    private Sprite LoadSprite(string assetName)
    {
        sprite = sprites.LoadSprite("DogSpriteAtlas", assetName);
        return sprite;
    }

    /// <summary>
    /// 显示底部高亮
    /// </summary>
    /// <param name="show"></param>
    /// <param name="alpha"></param>
    /// <param name="isshow"></param>
    private void ShowHighlight(Transform show,int alpha,bool isshow)
    {
        // Callers pass alpha as 0 or 1. interactable and blocksRaycasts follow isshow, so a hidden
        // panel does not take clicks meant for the visible one.
        show.GetComponent<CanvasGroup>().alpha = alpha;
        show.GetComponent<CanvasGroup>().interactable = isshow;
        show.GetComponent<CanvasGroup>().blocksRaycasts = isshow;
    }

    /// <summary>
    /// 鼠标放上产生描述
    /// </summary>
    /// <param name="Describe"></param>
    /// <param name="pos"></param>
    public void CreateDes(string Describe,Transform pos,bool isLeft)
    {
        // Only one popup is visible at a time: isLeft picks desLeft, otherwise des, and the other
        // one is hidden. The chosen popup gets the text and is placed at the target's world
        // position plus offest.
        if (isLeft)
        {
            desLeft.gameObject.SetActive(true);
            des.gameObject.SetActive(false);
            txt_describeLeft.text = Describe;
            desLeft.transform.position = pos.position + offest;
        }
        else
        {
            desLeft.gameObject.SetActive(false);
            des.gameObject.SetActive(true);
            txt_describe.text = Describe;
            des.transform.position = pos.position + offest;
        }
    }

    /// <summary>
    /// 滚动隐藏
    /// </summary>
    private void YingCang()
    {
        // Any change in the scroll value hides both popups. value follows every change, so a scroll
        // made while both are hidden does not hide the next popup that appears.
        if (Math.Abs(bar.value-value)>0)
        {
            if (des.activeInHierarchy == true || desLeft.activeInHierarchy==true)
            {
                des.gameObject.SetActive(false);
                desLeft.gameObject.SetActive(false);
            }
            value = bar.value;
        }
    }

    /// <summary>
    /// Timer callback. The same method is passed to both doLoop and clearTimer.
    /// </summary>
    private void UpdateShow()
    {
        YingCang();
    }
}
