/*
 * Builds the market list for the current role. Init finds the currency labels, the scroll view and
 * the close button, and loads the item prefab. It then calls Show to fill the list and
 * ShowDiaAadGold to fill the currency texts. Show depends on Content, mContentRect and
 * shichangItem, which Init must set first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIShiChang : BaseWnd
{
    public Transform Content;
    private GameObject shichangItem;
    private ScrollRect mScrollRect;

    private RectTransform mContentRect;

    private Text diamondNum;
    private Text GoldNum;

    public void Init()
    {
        diamondNum = transform.Find("diamondUI/diamondNum").GetComponent<Text>();
        GoldNum = transform.Find("goldUI/GoldNum").GetComponent<Text>();

        Content = transform.Find("shichang/Viewport/Content");
        mScrollRect = transform.Find("shichang").GetComponent<ScrollRect>();
        mContentRect = mScrollRect.content.transform.GetComponent<RectTransform>();

        transform.Find("Btn_Close").GetComponent<Button>().onClick.AddListener(CloseWin);
        shichangItem = Resources.Load<GameObject>("UI/shichangItem");
        Show();
        ShowDiaAadGold();
        // Only these two configuration ids change the title; any other id leaves the prefab's text
        // unchanged.
        if (DataManager.instance.CurRole.shichangcfgid == 3082)
        {
            transform.Find("txt_shichang").GetComponent<Text>().text = "中级市场";
        }
       else  if (DataManager.instance.CurRole.shichangcfgid == 3083)
        {
            transform.Find("txt_shichang").GetComponent<Text>().text = "高级市场";
        }
    }

    public override void CloseWin()
    {
        AudioController.Instance.SoundPlay("CloseWin");

        WindowManager.GetInstance().Close<UIShiChang>();
    }

    /// <summary>
    ///  显示 元宝，金币 UI
    /// </summary>
    public void ShowDiaAadGold()
    {
        GoldNum.text = Transition.instance.ChangeChinese(DataManager.instance.CurRole.goldnum);
        diamondNum.text = Transition.instance.ChangeChinese(DataManager.instance.CurRole.diamondnum);
    }
    /// <summary>
    /// Starts at -1 because Show increments it before placing each item, so the first item sits at
    /// offset 0.
    /// </summary>
    int currentItemCount = -1;
    int itemHeight = 205;
    List<GameObject> items = new List<GameObject>();
    private void Show()
    {
        var cfgid = DataManager.instance.CurRole.shichangcfgid;
        var grade = PureSingleton<ZTConfig>.instance.GetDBItem(cfgid).Grade;
        foreach (var item in DataManager.instance.DicShiChange)
        {
            // An entry is added only when its grade is at or below the grade of the role's market,
            // so grade 2 shows entries of grade 1 and 2.
            if (grade >= item.Value.grade)
            {
                currentItemCount++;
                GameObject itemcontent = GameObject.Instantiate(shichangItem);
                itemcontent.transform.SetParent(Content);
                itemcontent.transform.localScale = Vector3.one;
                itemcontent.AddComponent<ShichangItem>().Init(item.Value);

                var rect = itemcontent.GetComponent<RectTransform>();
                // With pivot and anchors at the top centre, anchoredPosition counts down from
                // Content's top edge, so the third item (count 2) lands at y = -410.
                rect.pivot = new Vector2(0.5f, 1);
                rect.anchorMax = new Vector2(0.5f, 1);
                rect.anchorMin = new Vector2(0.5f, 1);
                rect.anchoredPosition = new Vector2(0, -itemHeight * currentItemCount);

                items.Add(itemcontent);
            }
        }

        // Content height comes from the grade, not from the number of items placed. Grade 2 gives
        // 205 × 14 = 2870; any grade other than 2 or 3 keeps 7 rows, which is 1435.
        var row = 7;
        if(grade == 2)
        {
            row = 14;
        }
        if(grade == 3)
        {
            row = 21;
        }
        mContentRect.sizeDelta = new Vector2(mContentRect.sizeDelta.x, itemHeight * row);
    }
}
