/*
 * Shows a vertical scroll list of home items, filling nine pooled item objects around a row picked
 * from the current role's doggrade and reusing them as the list scrolls. Init must run first: it
 * loads the prefab, finds the ScrollRect and its content, hooks scrolling, then SetScroller sizes
 * the content, picks the starting ids and creates the items. itemList always holds the live
 * objects in top-to-bottom order, with firstIndex and lastIndex naming the rows they show. A
 * staggered tween slides the items in, and the first scroll event ends that intro at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class UIDogHome1 : MonoBehaviour
{
    private ScrollRect mScrollRect;

    private RectTransform mContentRect;
    /// <summary>
    /// 当前存在的格子数目
    /// </summary>
    private int currentItemCount;
    /// <summary>
    /// firstIndex and lastIndex are the rows held by itemList's first and last object, from 0 to
    /// datasNum - 1; row r shows config id r + 1001.
    /// </summary>
    private int firstIndex;
    private int lastIndex;
    private List<GameObject> itemList;
    private GameObject itemPrefab;
    /// <summary>
    /// Rows sit at y = -row * itemHeight below the content's top anchor, and the content scroll
    /// position is measured in the same steps.
    /// </summary>
    private float itemHeight = 205;
    private int maxItemCount = 8;
    /// <summary>
    /// Sets the content height (50 * 205 = 10250) and the last row (49) that recycling may reach.
    /// </summary>
    private int datasNum = 50;
    int _pos;

    int initIndex;
    Sprite sprite;
    MyAtlasManager sprites = MyAtlasManager.Instance();

    private void Awake()
    {

    }
    //初始化
    public void Init(int pos)
    {
        // itemList, itemPrefab and mContentRect are all needed by SetScroller, so Init has to run
        // before any other method here.
        _pos = pos;
        itemList = new List<GameObject>();
        itemPrefab = Resources.Load<GameObject>("UI/HomeItem");

        mScrollRect = transform.GetComponent<ScrollRect>();
        mContentRect = mScrollRect.content.transform.GetComponent<RectTransform>();
        mScrollRect.onValueChanged.AddListener((e) => OnScrollMove());
        SetScroller();
    }
    //设置滚动列表
    public void SetScroller()
    {
        // ShowOrder must run before InitCountent, because it sets firstIndex and currentItemCount,
        // which give the first item's slot.
        SetContentHeight();
        ShowOrder();
        InitCountent();
    }
    //重置列表高度
    public void SetContentHeight()
    {
        mContentRect.sizeDelta = new Vector2(mContentRect.sizeDelta.x, itemHeight * datasNum);
    }
    //设置排序
    List<int> order = new List<int>();
    void ShowOrder()
    {
        // The center id is doggrade + 1002, and the nine ids from center - 4 to center + 4 are
        // picked; for example doggrade 10 gives 1012, ids 1008..1016, firstIndex 7 and a content
        // scroll of 7 * 205 = 1435.
        int index = PureSingleton<DataManager>.instance.CurRole.doggrade + 1000 + 2;
        // From doggrade 44 up the center is held at 1046, so the window is ids 1042..1050, rows
        // 41..49, and ends on the last row.
        if (index >= 1046)
        {
            index = 1046;
            for (int i = index - 4; i <= index + 4; i++)
            {
                order.Add(i);
            }
            firstIndex = index - 1005;
            currentItemCount = index - 1005;
            mContentRect.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, (index - 1005) * (itemHeight));
        }
        else if (index >= 1005)
        {
            for (int i = index - 4; i <= index + 4; i++)
            {
                order.Add(i);
            }
            firstIndex = index - 1005;
            currentItemCount = index - 1005;
            mContentRect.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, (index - 1005) * (itemHeight));
        }
        else
        {
            // Under 1005 (doggrade below 3) the window starts at row 0, and firstIndex,
            // currentItemCount and the scroll position keep their defaults.
            for (int i = 1001; i <= 1009; i++)
            {
                order.Add(i);
            }
        }
    }
    //初始化内容
    public void InitCountent()
    {

        foreach (var item in order)
        {
            var temp = GameObject.Instantiate(itemPrefab);
            temp.transform.SetParent(mContentRect.transform);
            temp.transform.localPosition = new Vector3(temp.transform.localPosition.x, temp.transform.localPosition.y, 0);
            temp.transform.localScale = Vector3.one;
            var dbItem = PureSingleton<ZTConfig>.instance.GetDBItem(item);
            temp.transform.Find("txt_name").GetComponent<Text>().text = dbItem.ItemName;
            // The second Init argument is whether DicProItems has the item's CfgId; the third is
            // true only when that CfgId is also the role's rzcfgid, in which case this item's
            // HomeItemOnClick is also given to UICatHome.
            if (PureSingleton<DataManager>.instance.DicProItems.ContainsKey(dbItem.CfgId))
            {
                var itemOnclick = temp.GetComponent<HomeItemOnClick>();
                bool isRuZhu = false;
                if (PureSingleton<DataManager>.instance.CurRole.rzcfgid == dbItem.CfgId)
                {
                    WindowManager.GetInstance().Get<UICatHome>().rzHomeItemOnClick = itemOnclick;
                    isRuZhu = true;
                }
                itemOnclick.Init(dbItem, true, isRuZhu);
            }
            else
                temp.GetComponent<HomeItemOnClick>().Init(dbItem, false, false);
            var rect = temp.GetComponent<RectTransform>();
            rect.pivot = new Vector2(0.5f, 1);
            rect.anchorMax = new Vector2(0.5f, 1);
            rect.anchorMin = new Vector2(0.5f, 1);
            // currentItemCount is the slot number, so in the doggrade-10 case the first item lands
            // at y = -1435; x 700 is the start point that BurnGranule slides from.
            rect.anchoredPosition = new Vector2(700, -itemHeight * currentItemCount);

            currentItemCount++;
            // When the loop ends lastIndex is the last id minus 1001, for example 15 for id 1016.
            lastIndex = item - 1001;
            itemList.Add(temp);
        }
        StartCoroutine(BurnGranule());
    }
    bool isstop = true;
    /// <summary>
    /// Moves each item to x 360 over 0.7 seconds with an overshoot ease, starting one item every
    /// 0.1 seconds; the tween id is the item's list index, so Post can pause it by the same number.
    /// </summary>
    IEnumerator BurnGranule()
    {
        for (int i = 0; i < itemList.Count; ++i)
        {
            if (isstop)
            {
                float y = itemList[i].GetComponent<RectTransform>().anchoredPosition.y;
                itemList[i].transform.DOLocalMove(new Vector2(360, y), 0.7f).SetEase(Ease.OutBack).SetId(i);
                yield return new WaitForSeconds(0.1f);
            }
        }

    }
    void Post()
    {
        // Pauses each tween by its index id and puts each item at its final x 360, keeping its y.
        for (int i = 0; i < itemList.Count; ++i)
        {
            float y = itemList[i].GetComponent<RectTransform>().anchoredPosition.y;
            DOTween.Pause(i);
            itemList[i].transform.localPosition = new Vector2(360, y);
        }
    }
    //拖动背景更新磁贴
    void OnScrollMove()
    {
        // Runs on the first scroll event only; setting isstop to false also makes BurnGranule skip
        // every item it has not reached yet.
        if (isstop)
        {
            StopCoroutine("BurnGranule");
            Post();
            isstop = false;
        }
        // Scrolling down past the next row boundary moves the top object to the row after
        // lastIndex; for example with firstIndex 7 a scroll above 1640 sends it to row 16 (y
        // -3280) and binds it to id 1017.
        while (mContentRect.anchoredPosition.y > (firstIndex + 1) * itemHeight)
        {
            // Stops once row 49 is shown, so ids never pass 1050.
            if (lastIndex == datasNum - 1)
            {
                break;
            }
            GameObject temp = itemList[0];
            RectTransform tempRt = temp.GetComponent<RectTransform>();
            itemList.RemoveAt(0);
            itemList.Add(temp);
            tempRt.anchoredPosition = new Vector2(0, -(lastIndex + 1) * itemHeight);
            firstIndex++;
            lastIndex++;
            var dbItem = PureSingleton<ZTConfig>.instance.GetDBItem(lastIndex + 1001);
            if (PureSingleton<DataManager>.instance.DicProItems.ContainsKey(dbItem.CfgId))
            {
                var itemOnclick = temp.GetComponent<HomeItemOnClick>();
                bool isRuZhu = false;
                if (PureSingleton<DataManager>.instance.CurRole.rzcfgid == dbItem.CfgId)
                {
                    WindowManager.GetInstance().Get<UICatHome>().rzHomeItemOnClick = itemOnclick;
                    isRuZhu = true;
                }
                itemOnclick.Init(dbItem, true, isRuZhu);
            }
            else
                temp.GetComponent<HomeItemOnClick>().Init(dbItem, false, false);
        }
        // Scrolling up below firstIndex * 205 + 100 moves the bottom object to the row above
        // firstIndex; for example with firstIndex 8 and a scroll of 1500 it fills rows 7 then 6
        // and stops, because 1500 is not below 6 * 205 + 100 = 1330.
        while (mContentRect.anchoredPosition.y < (firstIndex * itemHeight) + 100 && firstIndex != 0)
        {
            GameObject temp = itemList[itemList.Count - 1];
            RectTransform tempRt = temp.GetComponent<RectTransform>();
            itemList.RemoveAt(itemList.Count - 1);
            itemList.Insert(0, temp);
            tempRt.anchoredPosition = new Vector2(0, -(firstIndex - 1) * itemHeight);
            firstIndex--;
            lastIndex--;
            var dbItem = PureSingleton<ZTConfig>.instance.GetDBItem(firstIndex + 1001);
            if (PureSingleton<DataManager>.instance.DicProItems.ContainsKey(dbItem.CfgId))
            {
                var itemOnclick = temp.GetComponent<HomeItemOnClick>();
                bool isRuZhu = false;
                if (PureSingleton<DataManager>.instance.CurRole.rzcfgid == dbItem.CfgId)
                {
                    WindowManager.GetInstance().Get<UICatHome>().rzHomeItemOnClick = itemOnclick;
                    isRuZhu = true;
                }
                itemOnclick.Init(dbItem, true, isRuZhu);
            }
            else
                temp.GetComponent<HomeItemOnClick>().Init(dbItem, false, false);
        }
    }
    //根据名字加载Sprite
    private Sprite LoadSprite(int assetName)
    {
        // The sprite name is the number's decimal text, and the result is also kept in the sprite
        // field.
        sprite = sprites.LoadSprite("DogSpriteAtlas", assetName.ToString());

        return sprite;
    }
}
