/*
 * Shared popup helpers on the PopUpWindows singleton. They open the new-item and lucky-draw
 * windows over a Black backdrop, remove a clicked CatObj from its slot, and spawn short-lived hint
 * texts under a given canvas. Before acting they check DataManager flags and WindowManager's
 * open-window list, and they write DataManager's per-slot tables.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUpWindows : PureSingleton<PopUpWindows>
{
    public void Share(DBItem dBItem)
    {
        // Returns at once unless intCanves is 1 and isCloseWin is false; UICatPhotoes sets
        // isCloseWin while it is open, so no new-item popup appears over it.
        if (PureSingleton<DataManager>.instance.intCanves != 1 || PureSingleton<DataManager>.instance.isCloseWin)
        {
            return;
        }
        if (WindowManager._windows.Count != 0 && !PureSingleton<DataManager>.instance.isCloseWin)
        {
            // Any windows already open are closed first, so the backdrop and UIAddCat end up as
            // the only open windows.
            WindowManager.GetInstance().CloseAllCloseWin();
        }
        AudioController.Instance.SoundPlay("HuoDeGou", 1);
        WindowManager.GetInstance().Open<Black>();
        var ui = WindowManager.GetInstance().Open<UIAddCat>().Init(dBItem);
        WinPopout.GetInstance().WinDoScale(ui.transform);
    }

    /// <summary>
    /// 金币弹窗
    /// </summary>
    /// <param name="box"></param>
    public void GoldTanKuang(GameObject box = null)
    {
    }
    /// <summary>
    /// 点击赠送小狗
    /// </summary>
    /// <param name="box"></param>

    public void DogUIShiPin(GameObject box)
    {
        if (WindowManager._windows.Count != 0)
        {
            return;
        }
        // The slot index is read before UnSpawn hands the object back to the pool. Both slot
        // tables are then cleared: dicInsItem to null and the item's cfgid to 0.
        int pos = box.GetComponent<CatObj>().pos;
        PureSingleton<RandomDebris>.instance.RandonShiPinDebris(false);
        PoolManager.Instance.UnSpawn(box);
        PureSingleton<DataManager>.instance.dicInsItem[pos] = null;
        PureSingleton<DataManager>.instance.DicItem[pos].cfgid = 0;
    }
    /// <summary>
    /// 点击抽老虎机
    /// </summary>
    /// <param name="box"></param>
    public void DogUILaoHuiJi(GameObject box)
    {
        CatObj _CatObj = box.GetComponent<CatObj>();
        WindowManager.GetInstance().Open<Black>();
        // The CatObj slot index goes to the lucky-draw window before the object is pooled.
        UILuckyDraw _LuckyDraw = WindowManager.GetInstance().Open<UILuckyDraw>().Init(_CatObj.pos);
        WinPopout.GetInstance().WinDoScale(_LuckyDraw.transform);
        PoolManager.Instance.UnSpawn(box);

    }

    /// <summary>
    /// 提示文字
    /// </summary>
    public void Hint(string txt, Transform uicanves)
    {
        GameObject hint = Object.Instantiate(Resources.Load<GameObject>("UI/Hint"));
        hint.transform.SetParent(uicanves);
        // SetParent keeps the world transform, so scale and position are reset to place the hint
        // at the canvas centre at natural size.
        hint.transform.localScale = Vector3.one;
        hint.transform.localPosition = new Vector3(0, 0, 0);
        hint.transform.Find("Hint/txt_hint").GetComponent<Text>().text = txt;
        Object.Destroy(hint, 2);
    }
    //在UI上面冒出的窗口
    readonly Vector3 offect = new Vector3(0, 400, 0);
    public void DogHint(Transform uicanves, string txt)
    {
        GameObject hint = Object.Instantiate(Resources.Load<GameObject>("UI/DogHint"));
        hint.transform.SetParent(uicanves);
        hint.transform.localScale = Vector3.one;
        // DogHint sits 400 units above the canvas origin and lives five seconds, against two for
        // Hint; its Text is on the prefab root.
        hint.transform.localPosition = offect;
        hint.GetComponent<Text>().text = txt;
        Object.Destroy(hint, 5);

    }

}
