/*
 * Fills a ScrollRect's content with one row for each config item whose Type is "guizu", stacked
 * from the top at a fixed 205-unit spacing, and gives each row a HomeItemOnClick set up from the
 * player's debris data. Start caches the prefab and the content RectTransform, then SetScroller
 * creates the rows before sizing the content, because the height uses the row count that
 * InitCountent leaves in currentItemCount.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NobilityPhoto : MonoBehaviour
{
    ScrollRect mScrollRect;

    RectTransform mContentRect;
    private float itemHeight = 205;
    int datasNum = 10;
    int maxItemCount = 0;

    MyAtlasManager sprites = MyAtlasManager.Instance();

    int currentItemCount = 0;    //当前可复用item个数

    GameObject itemPrefab;

    Sprite sprite;
    // Start is called before the first frame update
    void Start()
    {
        itemPrefab = Resources.Load<GameObject>("UI/GuiZuDogItem");
        mScrollRect = transform.GetComponent<ScrollRect>();
        mContentRect = mScrollRect.content.transform.GetComponent<RectTransform>();
        SetScroller();
    }

    /// <summary>
    /// currentItemCount is never reset, so each further call appends new rows below the existing
    /// ones and the height grows to match.
    /// </summary>
    public void SetScroller()
    {
        InitCountent();
        SetContentHeight();
    }

    public void SetContentHeight()
    {
        // Height is itemHeight × the rows InitCountent created: 205 × 9 = 1845 for nine noble dogs.
        mContentRect.sizeDelta = new Vector2(mContentRect.sizeDelta.x, itemHeight * currentItemCount);
    }

    /// <summary>
    /// 添复用item
    /// </summary>
    public void InitCountent()
    {
        foreach (KeyValuePair<int, DBItem> pair in PureSingleton<ZTConfig>.instance.DicItem)
        {
            if (pair.Value.Type == "guizu")
            {
                GameObject go = GameObject.Instantiate(itemPrefab);
                go.transform.SetParent(mContentRect.transform);
                go.transform.localScale = Vector3.one;
                RectTransform rf = go.GetComponent<RectTransform>();
                // With pivot and anchors at top centre, anchoredPosition is measured from the
                // content's top edge: row index 2 sits at -205 × 2 = -410.
                rf.pivot = new Vector2(0.5f, 1);
                rf.anchorMax = new Vector2(0.5f, 1);
                rf.anchorMin = new Vector2(0.5f, 1);
                rf.anchoredPosition = new Vector2(0, -itemHeight * currentItemCount);
                // The count is incremented after positioning, so the first row lands at 0.
                currentItemCount += 1;
                if (PureSingleton<DataManager>.instance.DicDebris.ContainsKey(pair.Value.CfgId))
                {
                    XDebris insDebris = PureSingleton<DataManager>.instance.DicDebris[pair.Value.CfgId];
                    HomeItemOnClick home = go.AddComponent<HomeItemOnClick>();
                    bool isRuZhu = false;
                    // A debris count of exactly 1 passes true as the second Init argument; if that
                    // item is also the role's rzcfgid, the row is registered on UICatHome and the
                    // third argument also becomes true.
                    if (PureSingleton<DataManager>.instance.DicDebris[pair.Value.CfgId].num == 1)
                    {
                        if (PureSingleton<DataManager>.instance.CurRole.rzcfgid == pair.Value.CfgId)
                        {
                            WindowManager.GetInstance().Get<UICatHome>().rzHomeItemOnClick = home;
                            isRuZhu = true;
                        }
                        home.Init(pair.Value, true, isRuZhu, true, insDebris);
                    }
                    else
                    {
                        home.Init(pair.Value, false, false, true, insDebris);
                    }
                }
                else
                {
                    // Items with no debris entry get false flags and a null debris.
                    go.AddComponent<HomeItemOnClick>().Init(pair.Value, false, false, true, null);
                }
            }
        }
    }

    /// <summary>
    /// Loads the sprite named by the cfgid's decimal text from DogSpriteAtlas and keeps it in the
    /// sprite field.
    /// </summary>
    private Sprite LoadSprite(int cfgid)
    {
        sprite = sprites.LoadSprite("DogSpriteAtlas", cfgid.ToString());
        return sprite;
    }
}
