/*
 * Shows up to three AwardItem rewards as a timed pop-in sequence and then as a final list. Init
 * builds one hidden card per award, and after a delay of 3000 the TimerManager runs AwardMove,
 * which animates the first card from birthnote to note and schedules ShowTwo, ShowThree and
 * finally AllShow. ShowTwo and ShowThree each hide the previous card. AllShow swaps the animated
 * cards for fresh ones inside the Award list and reveals the close button. The skip toggle is
 * stored in DataManager.ischeck, so once set it makes SpeedinessGet cancel the pending timers and
 * jump to AllShow, on this and later openings.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 商城奖励 赠送道具展示
/// </summary>
public class UIShopAward : BaseWnd
{
    private MyAtlasManager sprites = MyAtlasManager.Instance();
    private string Icon;
    private string Num;
    /// <summary>
    /// World position given to the baoxiangdakai effect started in ShowTeXIao.
    /// </summary>
    private Vector3 position = new Vector3(-20.7f, 0.65f, -3);
    private Vector3 wupinhuodeposition = new Vector3(-20.54f, 2.57f, -3);
    /// <summary>
    /// Award is the scroll content that receives the final cards; birthnote and note are the start
    /// and end points of each pop-in tween, and wupinhuodeNote places the wupinhuode effect.
    /// </summary>
    private Transform Award;
    private Transform note;
    private Transform wupinhuodeNote;
    private Transform birthnote;
    private Button Btn_closeWin;
    /// <summary>
    /// Cards currently shown; AllShow tests them with Unity's object truthiness, so a missing or
    /// destroyed card is skipped.
    /// </summary>
    private GameObject obj1;
    private GameObject obj2;
    private GameObject obj3;
    private Button Btn_check;
    /// <summary>
    /// Mirror of DataManager.ischeck; SpeedinessGet reloads it from there before deciding anything.
    /// </summary>
    private bool isSkip;
    private GameObject AwardItem;
    /// <summary>
    /// Kept so AllShow can rebuild each card from its award after destroying the animated copy.
    /// </summary>
    private AwardItem _award1;
    private AwardItem _award2;
    private AwardItem _award3;
    private GameObject texiao;
    /// <summary>
    /// Last sprite loaded by LoadSprite or GetBg; every call overwrites it.
    /// </summary>
    private Sprite sprite;

    public void Init(AwardItem award1,AwardItem award2 = null,AwardItem award3 = null)
    {
        this._award1 = award1;
        _award2 = award2;
        _award3 = award3;
        // Started before any card exists, so it runs during the delay before AwardMove; AllShow
        // and CloseWin turn it off.
        ShowTeXIao();
        note = transform.Find("note");
        wupinhuodeNote = transform.Find("wupinhuodeNote");
        birthnote = transform.Find("birthnote");
        Btn_closeWin = transform.Find("Btn_closeWin").GetComponent<Button>();
        Btn_check = transform.Find("Btn_check").GetComponent<Button>();
        Award = transform.Find("Award/Viewport/Content");
        Btn_check.onClick.AddListener(Showcheck);
        Btn_closeWin.onClick.AddListener(CloseWin);
        // The close button appears only when AllShow runs.
        Btn_closeWin.gameObject.SetActive(false);
        AwardItem = Resources.Load<GameObject>("UI/shopAwardItem");
        
        // Each card is built now but left inactive; AwardMove, ShowTwo and ShowThree activate them
        // in turn.
        obj1 = CreatItem(award1);
        obj1.gameObject.SetActive(false);
        // Both bounds are inclusive, so CfgId 3021 and 3050 both hide the "suipian" child.
        if(award1.CfgId >=3021 && award1.CfgId <= 3050)
        {
            obj1.transform.Find("suipian").gameObject.SetActive(false);
        }
        if (award2 != null)
        {
            obj2 = CreatItem(award2);
            obj2.gameObject.SetActive(false);
        }
        if (award3 != null)
        {
            obj3 = CreatItem(award3);
            obj3.gameObject.SetActive(false);
        }
        // Hands all three cards, null for missing awards, to AwardMove after a delay of 3000;
        // SpeedinessGet and CloseWin cancel it through the same delegate.
        PureSingleton<TimerManager>.instance.doOnce<GameObject, GameObject, GameObject>(3000, AwardMove, obj1,obj2,obj3);

        // Runs after the timer is queued, so a skip flag already set in DataManager cancels that
        // timer and jumps straight to AllShow.
        SpeedinessGet();
    }
    /// <summary>
    /// Instantiates the shopAwardItem prefab under this window and fills it from the ZTConfig entry
    /// for award.CfgId: background from the item's Type and Grade, icon from its CfgId, its name,
    /// and the count as "x{num}", so num 5 gives "x5".
    /// </summary>
    GameObject CreatItem(AwardItem award)
    {
        GameObject go = GameObject.Instantiate(AwardItem);
        go.transform.SetParent(transform);
        go.transform.localScale = Vector3.one;
        DBItem dBItem = PureSingleton<ZTConfig>.instance.GetItemInfor(award.CfgId);
        go.GetComponent<Image>().sprite = GetBg(dBItem.Type, dBItem.Grade);
        go.transform.Find("icon_item").GetComponent<Image>().sprite = LoadSprite(dBItem.CfgId);
        
        go.transform.Find("txt_itemName").GetComponent<Text>().text = string.Format("{0}", dBItem.ItemName);
        go.transform.Find("txt_awardNum").GetComponent<Text>().text = string.Format("x{0}", award.num);
        // AwardMove later moves the card to birthnote before showing it.
        go.transform.position = Vector3.one;
        if (award.isjiqi)
        {
            // Relies on the prefab's child order: the fifth child is switched on for isjiqi
            // awards.
            go.transform.GetChild(4).gameObject.SetActive(true);
        }

        return go;
    }

    /// <summary>
    /// Flips the skip flag and stores it in DataManager so later openings read it in SpeedinessGet.
    /// It then shows the tick child and lets SpeedinessGet act on the new value.
    /// </summary>
    private void Showcheck()
    {
        isSkip = !isSkip;
        PureSingleton<DataManager>.instance.ischeck = isSkip;
        Btn_check.transform.GetChild(0).gameObject.SetActive(isSkip);
        SpeedinessGet();
    }
    void ShowTeXIao()
    {
        PureSingleton<EffectAction>.instance.ShowEffect("baoxiangdakai", true).transform.position = position;
    }

    /// <summary>
    /// When skipping, all four pending timers are cleared before AllShow is called, so no scheduled
    /// ShowTwo, ShowThree or second AllShow runs against the rebuilt cards. With the flag off
    /// nothing happens and the timed sequence continues.
    /// </summary>
    private void SpeedinessGet()
    {
        isSkip = PureSingleton<DataManager>.instance.ischeck;
        if (isSkip)
        {
            PureSingleton<TimerManager>.instance.clearTimer<GameObject,GameObject,GameObject>(AwardMove);
            PureSingleton<TimerManager>.instance.clearTimer(AllShow);
            PureSingleton<TimerManager>.instance.clearTimer<GameObject>(ShowTwo);
            PureSingleton<TimerManager>.instance.clearTimer<GameObject>(ShowThree);
            AllShow();
        }
    }
    /// <summary>
    /// Timeline in TimerManager delays: the first card tweens at once, ShowTwo at 700, ShowThree at
    /// 1400 and AllShow at t. t starts at 700 and gains 700 per extra card, so three cards give
    /// 2100, two give 1400 and one gives 700, leaving each card about 700 on screen.
    /// </summary>
    void AwardMove(GameObject obj1 = null,GameObject obj2 = null,GameObject obj3 = null)
    {
        int t = 700;
        obj1.gameObject.SetActive(true);
        // Starts at 1% size at birthnote and grows to full size while moving to note over 0.4
        // seconds through DOTween.
        obj1.transform.localScale = Vector3.one * 0.01f;
        obj1.transform.position = birthnote.position;
        obj1.transform.DOMove(note.position, 0.4f);
        obj1.transform.DOScale(Vector3.one, 0.4f);
        if (obj2)
        {
            PureSingleton<TimerManager>.instance.doOnce<GameObject>(700, ShowTwo, obj2);
            t += 700;
        }
        if (obj3)
        {
            PureSingleton<TimerManager>.instance.doOnce<GameObject>(1400, ShowThree, obj3);
            t += 700;
        }
        PureSingleton<TimerManager>.instance.doOnce(t, AllShow);
    }
    /// <summary>
    /// Same pop-in as the first card in AwardMove, after hiding obj1 so only one card is visible at
    /// a time.
    /// </summary>
    void ShowTwo(GameObject obj2)
    {
        obj1.gameObject.SetActive(false);
        obj2.gameObject.SetActive(true);
        obj2.transform.localScale = Vector3.one * 0.01f;
        obj2.transform.position = birthnote.position;
        obj2.transform.DOMove(note.position, 0.4f);
        obj2.transform.DOScale(Vector3.one, 0.4f);
    }
    void ShowThree(GameObject obj3)
    {
        // Hides the second card before popping in the third.
        obj2.gameObject.SetActive(false);
        obj3.gameObject.SetActive(true);
        obj3.transform.localScale = Vector3.one * 0.01f;
        obj3.transform.position = birthnote.position;
        obj3.transform.DOMove(note.position, 0.4f);
        obj3.transform.DOScale(Vector3.one, 0.4f);
    }
    /// <summary>
    /// Each animated item is destroyed and rebuilt inside the Award list, because the animated copy
    /// carries the tweened position and scale. The "suipian" hiding from Init is reapplied to the
    /// first item.
    /// </summary>
    void AllShow()
    {
        // Stops the opening effect before the wupinhuode effect and sound mark the end of the
        // sequence.
        PureSingleton<EffectAction>.instance.ShowEffect("baoxiangdakai", false);
        if (obj1)
        {
            GameObject.Destroy(obj1);
            obj1 = CreatItem(_award1);
            // Parenting to the Award content moves the fresh card into the final list; cards two
            // and three follow the same steps.
            obj1.transform.SetParent(Award);
            if (_award1.CfgId >= 3021 && _award1.CfgId <= 3050)
            {
                obj1.transform.Find("suipian").gameObject.SetActive(false);
            }
        }

        if (obj2)
        {
            GameObject.Destroy(obj2);
            obj2 = CreatItem(_award2);
            obj2.transform.SetParent(Award);
        }

        if (obj3)
        {
            GameObject.Destroy(obj3);
            obj3 = CreatItem(_award3);
            obj3.transform.SetParent(Award);
        }
        // The skip toggle has no use after this point, and the close button takes its place.
        Btn_check.gameObject.SetActive(false);
        Btn_closeWin.gameObject.SetActive(true);
        PureSingleton<EffectAction>.instance.ShowEffect("wupinhuode", true).transform.position = wupinhuodeNote.position;
        AudioController.Instance.SoundPlay("wupinhuode");

    }
    /// <summary>
    /// Cancels every timer the sequence may still hold, so no callback fires after the cards are
    /// destroyed. It then removes the cards and both effects before asking WindowManager to close
    /// this window.
    /// </summary>
    public override void CloseWin()
    {
        AudioController.Instance.SoundPlay("CloseWin");
        PureSingleton<EffectAction>.instance.ShowEffect("baoxiangdakai", false);
        PureSingleton<TimerManager>.instance.clearTimer<GameObject,GameObject,GameObject>(AwardMove);
        PureSingleton<TimerManager>.instance.clearTimer(AllShow);
        PureSingleton<TimerManager>.instance.clearTimer<GameObject>(ShowTwo);
        PureSingleton<TimerManager>.instance.clearTimer<GameObject>(ShowThree);
        GameObject.Destroy(obj1);
        if (obj2)
        {
            GameObject.Destroy(obj2);
        }
        if (obj3)
        {
            GameObject.Destroy(obj3);
        }
        PureSingleton<EffectAction>.instance.ShowEffect("wupinhuode", false);
        WindowManager.GetInstance().Close<UIShopAward>();
    }

    //精灵赋值
    Sprite LoadSprite(int cfgid)
    {
        // Picks the atlas by cfgid range, checked in order: 2000 to 3000 inclusive uses
        // ShiPinSpriteAtlas, so the second branch only takes 1100 to 1999, and anything else, such
        // as 3021, uses TuBiaoSpriteAtlas. The sprite name is the cfgid as text.
        if (cfgid <= 3000 && cfgid >= 2000)
        {
            sprite = sprites.LoadSprite("ShiPinSpriteAtlas", cfgid.ToString());
            return sprite;
        }
        else if (cfgid >= 1100 && cfgid < 3000)
        {
            sprite = sprites.LoadSprite("DogSpriteAtlas", cfgid.ToString());
            return sprite;
        }
        else
        {
            sprite = sprites.LoadSprite("TuBiaoSpriteAtlas", cfgid.ToString());
            return sprite;
        }
    }

    //背景精灵设置
    Sprite GetBg(string type, int grade)
    {
        // The seven listed types map grades 1 to 5 onto sprites type1 to type5 in
        // TuBiaoSpriteAtlas, and guizu always gets type5. Any other type, or a grade outside 1 to
        // 5, returns null, so the card's background Image gets no sprite.
        if (type == "ornament" || type == "jianzhu" || type == "showerGel" || type == "drug" || type == "food" || type == "interaction" || type == "zhuangshi")
        {
            if (grade == 1)
                return sprite = sprites.LoadSprite("TuBiaoSpriteAtlas", "type1");
            if (grade == 2)
                return sprite = sprites.LoadSprite("TuBiaoSpriteAtlas", "type2");
            if (grade == 3)
                return sprite = sprites.LoadSprite("TuBiaoSpriteAtlas", "type3");
            if (grade == 4)
                return sprite = sprites.LoadSprite("TuBiaoSpriteAtlas", "type4");
            if (grade == 5)
                return sprite = sprites.LoadSprite("TuBiaoSpriteAtlas", "type5");
        }
        else if (type == "guizu")
        {
            return sprite = sprites.LoadSprite("TuBiaoSpriteAtlas", "type5");
        }
        return null;
    }
}
