/*
 * Shows a vertical scroll list of 50 pet entries, ids 1001 to 1050, using at most nine item
 * objects built from the UI/DogItem prefab. On Awake it sizes the content, picks the ids around
 * the player's doggrade and scrolls there. It then builds one item per id and slides them in one
 * after another. The first scroll event stops that entry animation and snaps the items into place.
 * From then on, scrolling moves items from one end of the list to the other and rebinds each to
 * the id for its new row.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

//猫图鉴滑动
public class CatPhotos : MonoBehaviour
{
    private ScrollRect mScrollRect;
    private RectTransform mContentRect;
    private float itemHeight = 205;//每一个条目的高度
    private int maxItemCount = 7;//条目的最大数量
    /// <summary>
    /// Total row count: the content height is 205 × 50 = 10250, and lastIndex stops at 49.
    /// </summary>
    private int datasNum = 50;//个数
    private int currentItemCount;//展示当前item的数量
    /// <summary>
    /// Row index equals config id minus 1001, so row 0 shows id 1001.
    /// </summary>
    private int firstIndex;//数据最上面的Item索引,从0开始
    private int lastIndex;//数据具体最下面的Item的索引
    List<int> order = new List<int>();
    private List<GameObject> itemList;
    private int HighGrade;
    //图片管理器
    MyAtlasManager sprites = MyAtlasManager.Instance();
    private int HighNum;
    GameObject itemPrefab;
    private int initIndex;
    private Sprite sprite;
    float time = 0.1f;
    float timeMove = 0.7f;
    bool isstop = true;
    void Awake()
    {
        itemList = new List<GameObject>();
        itemPrefab = Resources.Load<GameObject>("UI/DogItem");
        HighNum = DataManager.instance.CurRole.doggrade;
        HighGrade = HighNum - 5;
        mScrollRect = transform.GetComponent<ScrollRect>();
        mContentRect = mScrollRect.content.transform.GetComponent<RectTransform>();
        //给滑动条添加事件
        mScrollRect.onValueChanged.AddListener(delegate (Vector2 value)
        {
            OnScrollMove();
        });
        //设置滚动条
        SetScroller();

    }
    //滑动条
    public void SetScroller()
    {
        //设置滚动条的高度
        SetContentHeight();
        //设置当前的order，如果满了第一条为最低级的宠物
        ShowOrder();
        InitCountent();
    }

    private void ShowOrder()
    {
        // num is doggrade + 997 and the shown ids start at num − 4, so the first row index, num −
        // 1005, equals doggrade − 8. For example, doggrade 10 gives num 1007, ids 1003 to 1011,
        // firstIndex 2 and content y 410.
        int num = DataManager.instance.CurRole.doggrade + 1000 - 3;
        // From doggrade 50 (num 1047) one fewer id is taken, ending at num + 3; for doggrade 50
        // that is id 1050, row 49.
        if (num >= 1047)
        {
            for (int i = num - 4; i <= num + 3; i++)
            {
                order.Add(i);
            }
            firstIndex = num - 1005;
            currentItemCount = firstIndex;
            mContentRect.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, (num - 1005) * 205);
        }
        else if (num >= 1005)
        {
            for (int i = num - 4; i <= num + 4; i++)
            {
                order.Add(i);
            }
            firstIndex = num - 1005;
            currentItemCount = firstIndex;
            mContentRect.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, (num - 1005) * 205);
        }
        else
        {
            // Below doggrade 8 the list starts at the top with ids 1001 to 1009, and firstIndex
            // stays 0.
            for (int i = 1001; i <= 1009; i++)
            {
                order.Add(i);
            }
        }
    }

    //设置滚动的高度
    public void SetContentHeight()
    {
        mContentRect.sizeDelta = new Vector2(mContentRect.sizeDelta.x, itemHeight * datasNum);
    }

    //创建物体
    public void InitCountent()
    {
        foreach (int i in order)
        {
            GameObject go = Instantiate(itemPrefab);
            go.transform.SetParent(mContentRect.transform);
            go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, 0);
            go.transform.localScale = Vector3.one;
            DBItem item = ZTConfig.instance.GetDBItem(i);
            // An entry is passed true when doggrade is at least the item's Grade.
            if (HighNum >= item.Grade)
            {
                go.GetComponent<PhotoItem>().Init(item, HighGrade, true);
            }
            else
            {
                go.GetComponent<PhotoItem>().Init(item, HighGrade, false);
            }
            RectTransform rect = go.GetComponent<RectTransform>();
            rect.pivot = new Vector2(0.5f, 1);
            rect.anchorMax = new Vector2(0.5f, 1);
            rect.anchorMin = new Vector2(0.5f, 1);
            // Items start at x 700 and are stacked 205 apart downward from the first shown row;
            // BurnGranule then slides them to x 360.
            rect.anchoredPosition = new Vector2(700, -itemHeight * currentItemCount);
            currentItemCount++;
            //最下面的Item索引
            lastIndex = i - 1001;
            itemList.Add(go);
        }
        StartCoroutine(BurnGranule());
    }
    //控制物体入场动画
    IEnumerator BurnGranule()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            if (isstop)
            {
                float y = itemList[i].GetComponent<RectTransform>().anchoredPosition.y;
                // Each tween's DOTween id is its loop index, which is how Post pauses it.
                itemList[i].transform.DOLocalMove(new Vector2(360, y), timeMove).SetEase(Ease.OutQuart).SetEase(Ease.OutBack).SetId(i);
                // The next item starts 0.1 seconds later while each move lasts 0.7 seconds, so
                // several moves run at once.
                yield return new WaitForSeconds(time);
            }
            else
            {
                break;
            }
        }
    }
    void Post()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            float y = itemList[i].GetComponent<RectTransform>().anchoredPosition.y;
            // Pauses the tween instead of completing it, then sets the end position directly.
            DOTween.Pause(i);
            itemList[i].transform.localPosition = new Vector2(360, y);
        }
    }
    void OnScrollMove()
    {
        if (isstop)
        {
            StopCoroutine("BurnGranule");
            Post();
            isstop = false;
        }
        // When scrolled down past the top row, the top item moves just below the last row and
        // takes the next id. For example, with firstIndex 0, lastIndex 8 and content y 320 > 205,
        // it moves to y −1845 with id 1010.
        while (mContentRect.anchoredPosition.y > (firstIndex + 1) * itemHeight && lastIndex != datasNum - 1)
        {
            GameObject itemFirst = itemList[0];
            RectTransform rectFirst = itemFirst.GetComponent<RectTransform>();
            itemList.RemoveAt(0);
            itemList.Add(itemFirst);
            rectFirst.anchoredPosition = new Vector2(0, -(lastIndex + 1) * itemHeight);

            firstIndex += 1;
            lastIndex += 1;

            itemFirst.name = lastIndex.ToString();

            DBItem item = ZTConfig.instance.GetDBItem(lastIndex + 1001);
            if (HighNum >= item.Grade)
            {
                itemFirst.GetComponent<PhotoItem>().Init(item, HighGrade, true);
            }
            else
            {
                itemFirst.GetComponent<PhotoItem>().Init(item, HighGrade, false);
            }
        }
        //只到第一个元素
        while (mContentRect.anchoredPosition.y < firstIndex * itemHeight + 100 && firstIndex != 0)
        {
            GameObject itemLast = itemList[itemList.Count - 1];
            RectTransform rectLast = itemLast.GetComponent<RectTransform>();
            itemList.RemoveAt(itemList.Count - 1);

            itemList.Insert(0, itemLast);
            rectLast.anchoredPosition = new Vector2(0, -(firstIndex - 1) * itemHeight);
            lastIndex -= 1;
            firstIndex -= 1;
            itemLast.name = firstIndex.ToString();
            DBItem item = ZTConfig.instance.GetDBItem(firstIndex + 1001);
            if (HighNum >= item.Grade)
            {
                itemLast.GetComponent<PhotoItem>().Init(item, HighGrade, true);
            }
            else
            {
                itemLast.GetComponent<PhotoItem>().Init(item, HighGrade, false);
            }
        }
    }

    Sprite LoadSprite(int assetName)
    {
        // Looks up the sprite named by the number in the DogSpriteAtlas atlas and also keeps it in
        // the sprite field.
        sprite = sprites.LoadSprite("DogSpriteAtlas", assetName.ToString());
        return sprite;
    }


}
