/*
 * Reward dialog that instantiates one AwardItem row per award under its scroll content. Init
 * builds a single row from a task's award count. AwardInit builds one to three rows, each with an
 * icon chosen by id range, a count and the item name from ZTConfig. Confirm and close both close
 * this window and its UIFewBlackBG backdrop.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIAward : BaseWnd
{
    string Icon;
    string Num;
    Transform Award;
    private TaskItemInfor taskItem;
    private Sprite sprite;
    private MyAtlasManager sprites = MyAtlasManager.Instance();
    public UIAward Init(TaskEventArgs Task)
    {
        Award = transform.Find("Award/Viewport/Content");
        GameObject item = GameObject.Instantiate(Resources.Load<GameObject>("UI/AwardItem"));
        // SetParent with false keeps the prefab's local transform. AwardInit parents with world
        // position kept instead, so it resets the scale by hand.
        item.transform.SetParent(Award, false);
        item.transform.Find("awardName").GetComponent<Text>().text = "x" + Task.Award;
        transform.Find("Btn_Affirm").GetComponent<Button>().onClick.AddListener(CloseWin);
        transform.Find("Btn_close").GetComponent<Button>().onClick.AddListener(CloseWin);
        return this;
    }

    /// <summary>
    /// Chooses an atlas by ID range: 2001-2999 uses ShiPin, 1001-1999 uses Dog, and every other
    /// id uses TuBiao.
    /// </summary>
    private Sprite LoadSprite(int AwardTypeID)
    {
        // Traced: 2500 picks ShiPin, 2000 and 3500 fall to TuBiao, and 1500 fails the first two
        // tests and reaches the Dog branch.
        if (AwardTypeID > 2000 && AwardTypeID < 3000)
        {
            sprite = sprites.LoadSprite("ShiPinSpriteAtlas", AwardTypeID.ToString());
        }
        else if (AwardTypeID <= 1000 || AwardTypeID >= 2000)
        {
            sprite = sprites.LoadSprite("TuBiaoSpriteAtlas", AwardTypeID.ToString());
        }
        else if (AwardTypeID > 1000 && AwardTypeID < 2000)
        {
            sprite = sprites.LoadSprite("DogSpriteAtlas", AwardTypeID.ToString());
        }
        // The result is also kept in the sprite field; each call overwrites it.
        return sprite;
    }

    public override void CloseWin()
    {
        AudioController.Instance.SoundPlay("CloseWin", 1f);
        WindowManager.GetInstance().Close<UIFewBlackBG>();
        WindowManager.GetInstance().Close<UIAward>();
    }

    /// <summary>
    /// 通用奖励弹窗
    /// </summary>
    public UIAward AwardInit(AwardItem award1, AwardItem award2 = null, AwardItem award3 = null)
    {
        AudioController.Instance.SoundPlay("OpenWin", 1f);
        Award = transform.Find("Award/Viewport/Content");
        transform.Find("Btn_Affirm").GetComponent<Button>().onClick.AddListener(CloseWin);
        transform.Find("Btn_close").GetComponent<Button>().onClick.AddListener(CloseWin);
        var prefab = Resources.Load<GameObject>("UI/AwardItem");
        GameObject item1 = GameObject.Instantiate(prefab);
        item1.transform.SetParent(Award);
        item1.transform.localScale = Vector3.one;
        // award1 is required; award2 and award3 are optional and skipped when null.
        item1.transform.Find("awardIcon").GetComponent<Image>().sprite = LoadSprite(award1.CfgId);
        item1.transform.Find("awardName").GetComponent<Text>().text = "x" + award1.num;
        item1.transform.Find("txt_award").GetComponent<Text>().text = PureSingleton<ZTConfig>.instance.GetDBItem(award1.CfgId).ItemName;
        if (award1.isSuiPian)
        {
            // Child 4 of the row is shown for fragment awards.
            item1.transform.GetChild(4).gameObject.SetActive(true);
        }
        if (award2 != null)
        {
            GameObject item2 = GameObject.Instantiate(prefab);
            item2.transform.SetParent(Award);
            item2.transform.localScale = Vector3.one;
            item2.transform.Find("awardIcon").GetComponent<Image>().sprite = LoadSprite(award2.CfgId);
            if(award2.CfgId==5002)
            {
                // For id 5002 the shown count is num × CurRole.earnings × 200, e.g. num 2 with
                // earnings 50 shows 20000 formatted by ChangeChinese; other ids show num as is.
                var msg = PureSingleton<Transition>.instance.ChangeChinese(award2.num * PureSingleton<DataManager>.instance.CurRole.earnings * 200);
                item2.transform.Find("awardName").GetComponent<Text>().text = "x" + msg;
            }
            else
            {
                item2.transform.Find("awardName").GetComponent<Text>().text = "x" + award2.num;
            }
            
            if (award2.isSuiPian)
            {
                item2.transform.GetChild(4).gameObject.SetActive(true);
            }
            item2.transform.Find("txt_award").GetComponent<Text>().text = PureSingleton<ZTConfig>.instance.GetDBItem(award2.CfgId).ItemName;
        }
        if (award3 != null)
        {
            GameObject item3 = GameObject.Instantiate(prefab);
            item3.transform.SetParent(Award);
            item3.transform.localScale = Vector3.one;
            item3.transform.Find("awardIcon").GetComponent<Image>().sprite = LoadSprite(award3.CfgId);
            item3.transform.Find("awardName").GetComponent<Text>().text = "x" + award3.num;
            item3.transform.Find("txt_award").GetComponent<Text>().text = PureSingleton<ZTConfig>.instance.GetDBItem(award3.CfgId).ItemName;
            if (award3.isSuiPian)
            {
                item3.transform.GetChild(4).gameObject.SetActive(true);
            }
        }

        return this;
    }
}
