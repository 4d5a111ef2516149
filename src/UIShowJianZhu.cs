/*
 * Lets the player pick a building for one slot (pos) from a scrollable list and previews the
 * choice in the home scene before confirming. Init or Cut builds one SelectJianZhu entry per
 * configured item for the slot. ShoeDot marks a clicked entry, records it in _xDebris and previews
 * it through HomeManger. BtnConfirm applies an unlocked building or, for slot 8, runs the purchase
 * checks and hands confirmation to UIHome, with ShichangShop charging the gold. Restore puts the
 * scene back whenever the window closes or switches slots without confirming.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//展示建筑信息 
public class UIShowJianZhu : BaseWnd
{
    public Button Btn_close;
    public Button Btn_Ok;
    public Transform Btn_item;
    public Transform Content;
    public Transform zhuangxiu;
    GameObject dot;
    Transform guide;
    //已选择的建筑物
    SelectJianZhu xuanzhongJianZhu;
    /// <summary>
    /// Entry for the building in use at this slot (DicDebris type "XSjianzhu"), or null if none;
    /// xuanzhongJianZhu starts equal to it and then follows each click.
    /// </summary>
    SelectJianZhu XSjianzhu;
    //可滑动区域
    ScrollRect mScrollRect;
    /// <summary>
    /// Its width is set per slot in ShowJianZhuInfor.
    /// </summary>
    RectTransform mContentRect;
    /// <summary>
    /// Every entry built for the current slot; Cut destroys their GameObjects before rebuilding.
    /// </summary>
    List<SelectJianZhu> Select = new List<SelectJianZhu>();
    private Transform _tubiao;
    //建筑物图片创建
    GameObject jianzhuItem;
    GameObject shichangJianZhuItem;
    /// <summary>
    /// Slot shown now; Cut ignores a request for the same slot.
    /// </summary>
    int _pos;

    /// <summary>
    /// 点击图标时进入
    /// </summary>
    public void Init(int pos, Transform tubiao)
    {
        // The slot's icon stays hidden while this window handles the slot; CloseWin, BtnConfirm,
        // ShichangShop and Cut show it again.
        tubiao.gameObject.SetActive(false);
        _tubiao = tubiao;
        _pos = pos;

        mScrollRect = transform.Find("jianzhu").GetComponent<ScrollRect>();
        mContentRect = mScrollRect.content.transform.GetComponent<RectTransform>();

        jianzhuItem = Resources.Load<GameObject>("UI/jianzhuItem");
        shichangJianZhuItem = Resources.Load<GameObject>("UI/shichangJianZhuItem");

        Btn_close = transform.Find("Btn_Close").GetComponent<Button>();
        Btn_Ok = transform.Find("Btn_Ok").GetComponent<Button>();
        Btn_close.onClick.AddListener(CloseWin);
        Btn_Ok.onClick.AddListener(BtnConfirm);
        Content = transform.Find("jianzhu/Viewport/Content");

        ShowJianZhuInfor(pos);
    }
    //关闭列表时的刷新方法
    public void Cut(int pos, Transform tubiao)
    {
        // Clicking the slot that is already open does nothing, keeping the current selection and
        // preview.
        if (pos == _pos)
        {
            return;
        }
        // The previous slot's icon comes back and the new one is hidden, as in Init.
        _tubiao.gameObject.SetActive(true);
        tubiao.gameObject.SetActive(false);

        _tubiao = tubiao;
        _pos = pos;
        for (int i = 0; i < Select.Count; i++)
        {
            if (Select[i] != null)
            {
                GameObject.Destroy(Select[i].gameObject);
            }
        }
        // Restore runs before the selection fields are cleared because it reads _xDebris and
        // XSjianzhu to undo the previous slot's preview.
        Restore();
        xuanzhongJianZhu = null;
        XSjianzhu = null;
        ShowJianZhuInfor(pos);
        // Cleared after rebuilding, so until the player clicks an entry the OK button just closes
        // the window.
        _xDebris = null;
    }

    /// <summary>
    /// Leaving by the close button reverts any preview through Restore; BtnConfirm closes through
    /// WindowManager without calling Restore, so a confirmed choice stays.
    /// </summary>
    public override void CloseWin()
    {
        AudioController.Instance.SoundPlay("CloseWin");
        _tubiao.gameObject.SetActive(true);
        Restore();
        WindowManager.GetInstance().Close<UIShowJianZhu>();
    }


    /// <summary>
    /// Data of the entry last clicked in ShoeDot, null until then; BtnConfirm and Restore branch on
    /// its pos.
    /// </summary>
    XDebris _xDebris;
    private SelectJianZhu _LastxDebris;

    //界面确定按钮
    private void BtnConfirm()
    {
        // No click yet means nothing to apply, so the window just closes.
        if (_xDebris == null)
        {
            AudioController.Instance.SoundPlay("CloseWin");
            _tubiao.gameObject.SetActive(true);
            WindowManager.GetInstance().Close<UIShowJianZhu>();
            return;
        }


        // Slot 8 is a purchase: its entries carry num 0, so the inner branch runs, and a num of 1
        // returns without closing.
        if (_xDebris.pos == 8)
        {
            if (_xDebris.num != 1)
            {
                // A positive shichangupgradetime blocks a new purchase; ShichangShop is where it
                // is set.
                if (PureSingleton<DataManager>.instance.xTime.shichangupgradetime > 0)
                {
                    HintCreat("市场升级时间未冷却！");
                    return;
                }

                // With enough gold, only shichangcfgid 3081 and 3082 open the UIHome confirmation,
                // passing this window; any other value reaches the return below with no message.
                if (PureSingleton<DataManager>.instance.CurRole.goldnum >= xuanzhongJianZhu._dBItem.Price)
                {
                    if(PureSingleton<DataManager>.instance.CurRole.shichangcfgid == 3081)
                    {
                        MonoSingletion<UIHome>.Instance.OpenShiChangHint("确定需要花费1亿金币购买吗？",this);
                        return;
                    }
                    else if(PureSingleton<DataManager>.instance.CurRole.shichangcfgid == 3082)
                    {
                        MonoSingletion<UIHome>.Instance.OpenShiChangHint("确定需要花费5亿金币购买吗？", this);
                        return;
                    }

                    
                }
                else
                {
                    HintCreat("金币不足，快去商城获取吧！");
                }
            }
            return;
        }
        else
        {
            // Entries made for items missing from DicDebris start with num 0, so they stop here,
            // and only owned entries reach the DicDebris lookup below.
            if (_xDebris.num != 1)
            {
                HintCreat("建筑还没解锁呢，快去解锁吧！");
                return;
            }
            else
            {
                AudioController.Instance.SoundPlay("CloseWin");
                _tubiao.gameObject.SetActive(true);
                // Confirming clears this entry's red flag and refreshes the red markers on
                // UIJianZhuTuBiao and UIHome.
                PureSingleton<DataManager>.instance.DicDebris[_xDebris.cfgid].isred = false;
                WindowManager.GetInstance().Get<UIJianZhuTuBiao>().UpdataRed();
                MonoSingletion<UIHome>.Instance.UpdateRed();

                XDebris cur = null;
                // Equal when the player clicked back onto the building already in use, so only its
                // data is refreshed; otherwise ChangedJianZhu gets the new debris and the one
                // being replaced, or null when the slot had none.
                if (XSjianzhu == xuanzhongJianZhu)
                {
                    MonoSingletion<HomeManger>.Instance.ChangedJianZhuDBItem(_xDebris);
                    WindowManager.GetInstance().Close<UIShowJianZhu>();
                }
                else
                {
                    if (XSjianzhu != null)
                    {
                        cur = XSjianzhu._xDebris;
                    }
                    MonoSingletion<HomeManger>.Instance.ChangedJianZhu(_xDebris, cur);
                    WindowManager.GetInstance().Close<UIShowJianZhu>();
                }
            }
        }
        // These tutorial steps advance only when the building path completes. The market path
        // and a locked building always return earlier.
        if (PureSingleton<DataManager>.instance.CurRole.step == 12)
        {
            WindowManager.GetInstance().Get<UINewPlayerMask>().CloseJianZhuconfirm();
        }
        if(PureSingleton<DataManager>.instance.CurRole.step == 22)
        {
            WindowManager.GetInstance().Get<UINewPlayerMask>().CloseLuDeng();
        }
    }

    void HintCreat(string txt)
    {
        MonoSingletion<GlobalManager>.GetInstance().OpenHint(txt);
    }

    /// <summary>
    /// 通过购买建筑 出现这个
    /// </summary>
    public void ShichangShop()
    {
        // For shichangcfgid 3081 or 3082 CreatShiChang runs and the cooldown starts at 10800 or
        // 21600 respectively; BtnConfirm rejects new purchases while it is above zero.
        MonoSingletion<GlobalManager>.GetInstance().OpenHint("购买市场成功，建造完成之后可使用！");
        if( PureSingleton<DataManager>.instance.CurRole.shichangcfgid == 3081)
        {
            MonoSingletion<HomeManger>.Instance.CreatShiChang();
            PureSingleton<DataManager>.instance.xTime.shichangupgradetime = 10800;
        }
        else if(PureSingleton<DataManager>.instance.CurRole.shichangcfgid == 3082)
        {
            MonoSingletion<HomeManger>.Instance.CreatShiChang();
            PureSingleton<DataManager>.instance.xTime.shichangupgradetime = 21600;
        }
        
        _tubiao.gameObject.SetActive(true);
        // The price comes from the entry selected in ShoeDot, so xuanzhongJianZhu must be set when
        // this runs; the gold is taken whatever shichangcfgid holds.
        PureSingleton<DataManager>.instance.CurRole.goldnum -= xuanzhongJianZhu._dBItem.Price;
        WindowManager.GetInstance().Close<UIShowJianZhu>();

    }

    /// <summary>
    /// 建筑物信息
    /// </summary>
    /// <param name="pos">对应图标</param>
    private void ShowJianZhuInfor(int pos)
    {
        
        //这些图标需要额外加大滑动面板
        if (pos == 5 || pos == 6|| pos == 7)
        {
            // Slots 5, 6 and 7 get a width delta of 320 on the scroll content; other slots reset
            // it to 0, since Cut reuses the same content for a new slot.
            mContentRect.sizeDelta = new Vector2(320, mContentRect.sizeDelta.y);
        }
        else
        {
            mContentRect.sizeDelta = new Vector2(0, mContentRect.sizeDelta.y);
        }

        if (pos == 8)
        {
            // Slot 8 gets at most one entry: the first Pos 8 item met in DicItem whose CfgId is
            // above the player's shichangcfgid, after which the loop breaks. If none is above it,
            // the list stays empty.
            foreach (var item in PureSingleton<ZTConfig>.instance.DicItem)
            {
                if (item.Value.Type == "shichang" || item.Value.Type == "zhuangshi"||item.Value.Type == "jianzhu")
                {
                    if (item.Value.Pos == pos)
                    {
                        SelectJianZhu select = null;
                        //创建市场：和市场升级
                        if (PureSingleton<ZTConfig>.instance.GetDBItem(item.Value.CfgId).CfgId > PureSingleton<DataManager>.instance.CurRole.shichangcfgid)
                        {
                            GameObject go = GameObject.Instantiate(shichangJianZhuItem);
                            go.transform.SetParent(Content);
                            go.transform.localScale = Vector3.one;
                            select = go.AddComponent<SelectJianZhu>();
                            // A fresh XDebris with num 0 keeps BtnConfirm on the purchase path.
                            XDebris _xdebris = new XDebris();
                            _xdebris.cfgid = item.Value.CfgId;
                            _xdebris.debrisnum = 0;
                            _xdebris.pos = item.Value.Pos;
                            _xdebris.num = 0;

                            select.Init(_xdebris, item.Value.Pos, false);
                            Select.Add(select);
                            break;
                        }

                    }
                }

            }
            return;
        }
        else
        {
            //建筑显示
            int num = 0;
            foreach (var item in PureSingleton<ZTConfig>.instance.DicItem)
            {
                if (item.Value.Type == "zhuangshi" || item.Value.Type == "jianzhu")
                {
                    // Every zhuangshi or jianzhu item for this slot gets an entry, in DicItem's
                    // enumeration order.
                    if (item.Value.Pos == pos)
                    {
                        SelectJianZhu select = null;
                        num++;
                            GameObject go = GameObject.Instantiate(jianzhuItem);
                            go.transform.SetParent(Content);
                            go.transform.localScale = Vector3.one;
                            select = go.AddComponent<SelectJianZhu>();

                            //判断是否是拥有的建筑 是否是当前校色
                            if (PureSingleton<DataManager>.instance.DicDebris.ContainsKey(item.Value.CfgId))
                            {
                                XDebris _xdebris = PureSingleton<DataManager>.instance.DicDebris[item.Value.CfgId];
                                if (_xdebris.type == "XSjianzhu")
                                {
                                    select.Init(_xdebris, item.Value.Pos, true);
                                    xuanzhongJianZhu = select;
                                    XSjianzhu = select;
                                }
                                else
                                {
                                    select.Init(_xdebris, item.Value.Pos, false);
                                }
                            }
                            else
                            {
                                // Unowned items get a new XDebris with num 0, which BtnConfirm
                                // treats as locked.
                                XDebris _xdebris = new XDebris();
                                _xdebris.cfgid = item.Value.CfgId;
                                _xdebris.debrisnum = 0;
                                _xdebris.pos = item.Value.Pos;
                                _xdebris.num = 0;
                                select.Init(_xdebris, item.Value.Pos, false);
                            }
                            Select.Add(select);
                        

                    }
                }

            }
        }


    }


    //点击展示建筑信息
    public void ShoeDot(SelectJianZhu select)
    {
        XDebris _xdebris = select._xDebris;
        // Clicking the selected entry returns early, so _xDebris is not set and no preview is
        // made.
        if (select == xuanzhongJianZhu)
        {
            Debug.Log("点击自己，返回...");
            return;
        }

        // The dot moves: on for the new entry, off for the old one only if it is showing.
        select.ShowDot(true);
        if (xuanzhongJianZhu != null)
        {
            if (xuanzhongJianZhu._isShow)
            {
                xuanzhongJianZhu.ShowDot(false);
            }
        }


        xuanzhongJianZhu = select;
        _xDebris = _xdebris;

        // The scene previews the click at once, and Restore undoes it if the window closes without
        // confirming. Slot 8 uses YuLanShiChang with the cfgid, other slots ChangedJianZhuDBItem.
        if(select._xDebris.pos != 8)
        {
            MonoSingletion<HomeManger>.Instance.ChangedJianZhuDBItem(_xDebris);
        }
        else
        {
            MonoSingletion<HomeManger>.Instance.YuLanShiChang(_xDebris.cfgid);
        }
        

    }

    //取消展示时的还原
    private void Restore()
    {
        // Without a click there is no preview to undo.
        if (_xDebris == null)
        {
            return;
        }

        if (_xDebris.pos == 8)
        {
            // For slot 8 the preview is undone by calling CreatShiChang.
            MonoSingletion<HomeManger>.Instance.CreatShiChang();
        }
        else
        {
            // Other slots go back to the in-use building's data or, when the slot has none, to the
            // pos overload of ChangedJianZhuDBItem; PaiziShow runs in both cases.
            if (XSjianzhu != null)
            {
                MonoSingletion<HomeManger>.Instance.ChangedJianZhuDBItem(XSjianzhu._xDebris);
            }
            else
            {
                MonoSingletion<HomeManger>.Instance.ChangedJianZhuDBItem(_xDebris.pos);
            }
            
            MonoSingletion<HomeManger>.Instance.PaiziShow();
        }

        
    }



    
}
