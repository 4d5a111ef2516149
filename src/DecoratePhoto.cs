/*
 * Builds one card for each config item whose Type is "cat" inside the ScrollRect's content,
 * stacked from the top down. Each card's DecorateInfor is kept in decorateInfors so that
 * ResetInfor can refresh them all. Start has to load the prefab and find the content before
 * InitCountent uses them, and it sizes the content once all the cards exist.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 装饰图鉴：the decoration cards of the photo album, one per dog, each with its three accessory slots.
/// </summary>
public class DecoratePhoto : MonoSingletion<DecoratePhoto>
{
    ScrollRect mScrollRect;

    RectTransform mContentRect;
    /// <summary>
    /// Height of one card in content units. Both the card offsets and the content height are
    /// multiples of it.
    /// </summary>
    private float itemHeight = 205;

    GameObject itemPrefab;

    public List<DecorateInfor> decorateInfors = new List<DecorateInfor>();

    void Start()
    {
        itemPrefab = Resources.Load<GameObject>("UI/DecorateItem");
        mScrollRect = transform.GetComponent<ScrollRect>();
        mContentRect = mScrollRect.content.transform.GetComponent<RectTransform>();
        InitCountent();
        // This runs after InitCountent because the height depends on the card count: 5 cards give
        // 205 * 5 = 1025.
        mContentRect.sizeDelta = new Vector2(mContentRect.sizeDelta.x, itemHeight * decorateInfors.Count);
    }

    /// <summary>
    /// 每只狗狗一张卡片，从上往下排列
    /// </summary>
    public void InitCountent()
    {
        foreach (KeyValuePair<int, DBItem> pair in PureSingleton<ZTConfig>.instance.DicItem)
        {
            if (pair.Value.Type == "cat")
            {
                GameObject go = GameObject.Instantiate(itemPrefab);
                go.transform.SetParent(mContentRect.transform);
                go.transform.localScale = Vector3.one;
                RectTransform rf = go.GetComponent<RectTransform>();
                // The pivot and both anchors sit at the top centre, so anchoredPosition measures
                // down from the content's top edge.
                rf.pivot = new Vector2(0.5f, 1);
                rf.anchorMax = new Vector2(0.5f, 1);
                rf.anchorMin = new Vector2(0.5f, 1);
                // The count before this card is added is the card's index, so the first card sits
                // at 0, the second at -205 and the third at -410.
                rf.anchoredPosition = new Vector2(0, -itemHeight * decorateInfors.Count);
                DecorateInfor infor = go.AddComponent<DecorateInfor>();
                infor.Init(pair.Value.CfgId);
                decorateInfors.Add(infor);
            }
        }
    }

    /// <summary>
    /// 刷新所有卡片（饰品穿戴后）
    /// </summary>
    public void ResetInfor()
    {
        foreach (DecorateInfor item in decorateInfors)
        {
            item.Refresh();
        }
    }
}
