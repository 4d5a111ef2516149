/*
 * Grants random rewards to the current role: fragment awards for several item families drawn from
 * ZTConfig.DicItem, plus whole consumable items. Each fragment routine first copies a range or
 * grade value from DataManager.CurRole into a field. It then lists config ids whose
 * DataManager.DicDebris entry is missing or not yet at num 1, draws distinct ids, sizes each award
 * and passes every AwardItem to a family-specific unlock method. Those methods create or update
 * the DicDebris entry and add the award's count to debrisnum. Once debrisnum reaches the item's
 * Price they set num to 1 and raise role counters such as charm and the family's range, which
 * widens later candidate lists. Consumable grants store a count directly in an entry's num, and
 * the results are shown through GlobalManager or WindowManager.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomDebris : PureSingleton<RandomDebris>
{
    /// <summary>
    /// Upper offset of the shipin id window: ids 2001 through 2000 + ShiPinRange are candidates.
    /// The initializer is replaced by CurRole.shipinrange at the start of each method that uses the
    /// field.
    /// </summary>
    int ShiPinRange = 12;
    /// <summary>
    /// Grade currently searched for jianzhu items; RandomListJianZhu reads this field, so callers
    /// copy CurRole.jianzhudebrisrange into it first.
    /// </summary>
    int JianZhuDebrisRange = 3;
    /// <summary>
    /// Grade currently searched for zhuangshi items; RandomListZhuangShi reads it and may raise it
    /// together with the role's value.
    /// </summary>
    int zhuangshiDebrisRange = 3;
    /// <summary>
    /// Offset of the interaction id window: ids 3001 through 3001 + wanjurange, inclusive, so a
    /// value of 4 covers five ids.
    /// </summary>
    int wanjurange = 4;
    /// <summary>
    /// Used as a countdown by the guizu scans, so after a scan it no longer matches
    /// CurRole.guizudebrisrange; every caller reloads it first.
    /// </summary>
    int GuizuRange;
    /// <summary>
    /// 随机饰品碎片
    /// </summary>
    public void RandonShiPinDebris(bool isshop = false)
    {
        // Reloading here makes unlocks from earlier calls, which raise shipinrange, widen this
        // draw.
        ShiPinRange = PureSingleton<DataManager>.instance.CurRole.shipinrange;

        List<int> list = new List<int>();
        List<int> listNum = new List<int>();

        // Collects shipin ids inside the window that are not complete: either no DicDebris entry
        // exists yet or its num is not 1.
        foreach (var pair in PureSingleton<ZTConfig>.instance.DicItem)
        {
            if (pair.Value.CfgId >= 2001 && pair.Value.CfgId <= 2000 + ShiPinRange)
            {
                if (!PureSingleton<DataManager>.instance.DicDebris.ContainsKey(pair.Value.CfgId) ||
                    (PureSingleton<DataManager>.instance.DicDebris.ContainsKey(pair.Value.CfgId) && PureSingleton<DataManager>.instance.DicDebris[pair.Value.CfgId].num != 1))
                {
                    list.Add(pair.Value.CfgId);
                }
            }


            // The scan stops at the item whose id is the window's top, so any item DicItem
            // enumerates after it is never checked; the window is fully covered only when the
            // lower ids come first.
            if (pair.Value.CfgId == 2000 + ShiPinRange)
            {
                break;
            }
        }

        // With no candidates nothing is granted and no award UI opens.
        if (list.Count <= 0)
        {
            Debug.Log("饰品都已获得！");
            return;
        }

        int number = 0;

        // Award count from candidate count: odd gives 2, even gives 3, two or fewer gives all of
        // them. For example 5 candidates give 2, 4 give 3, 3 give 2 and 1 gives 1, so number never
        // exceeds the list size and the draw loop below can finish.
        if (list.Count % 2 > 0)
        {
            number = 2;
        }
        else
        {
            number = 3;
        }

        if (list.Count <= 2)
        {
            number = list.Count;
        }

        // Draws with rejection: a repeated id undoes the step with i-- and draws again until
        // number distinct ids are in listNum.
        for (int i = 0; i < number; i++)
        {
            int r = list[Random.Range(0, list.Count)];
            if (!listNum.Contains(r))
            {
                listNum.Add(r);
            }
            else
            {
                i--;
            }
        }

        AwardItem awardItem1 = null;
        AwardItem awardItem2 = null;
        AwardItem awardItem3 = null;

        int num1 = 0;
        int num2 = 0;
        int num3 = 0;

        // Shop path: up to three awards, each sized by RandomNum; listNum.Count equals number
        // here, so both arguments carry the same value.
        if (isshop)
        {
            num1 = RandomNum(number, listNum.Count);
            awardItem1 = new AwardItem(listNum[0], num1);
            if (listNum.Count >= 2)
            {
                num2 = RandomNum(number, listNum.Count);
                awardItem2 = new AwardItem(listNum[1], num2);
            }
            if (listNum.Count >= 3)
            {
                num3 = RandomNum(number, listNum.Count);
                awardItem3 = new AwardItem(listNum[2], num3);
            }
        }
        else
        {
            //领取活动饰品
            num1 = RandomNum(number, listNum.Count);
            awardItem1 = new AwardItem(listNum[0], num1);
            if (listNum.Count >= 2)
            {
                num2 = RandomNum(number, listNum.Count);
                awardItem2 = new AwardItem(listNum[1], num2);
            }
            // The non-shop path never gives a third award and overrides the random counts: with
            // number 2 the first item gets 2 fragments and the second is dropped; with 1 or 3,
            // each of up to two awards gets exactly 1.
            awardItem3 = null;

            if (number == 2)
            {
                awardItem1.num = 2;
                awardItem2 = null;
            }
            else
            {
                awardItem1.num = 1;
                if (awardItem2 != null)
                {
                    awardItem2.num = 1;
                }
            }
        }

        // At role step 7 the random result is replaced by 2 fragments of 2001; this only runs when
        // at least one candidate existed, since an empty list has already returned.
        if (PureSingleton<DataManager>.instance.CurRole.step == 7)
        {
            awardItem1 = new AwardItem(2001, 2);
            awardItem2 = null;
            awardItem3 = null;
        }

        //解锁
        awardItem1.isjiqi = SuiPianUnlock(awardItem1);

        // isjiqi on each award holds SuiPianUnlock's result, true when that award brought its item
        // to its Price; the fragments are applied before the UI opens.
        if (awardItem2 != null)
        {
            awardItem2.isjiqi = SuiPianUnlock(awardItem2);
        }

        if (awardItem3 != null)
        {
            awardItem3.isjiqi = SuiPianUnlock(awardItem3);
        }

        MonoSingletion<GlobalManager>.Instance.OpenShopAward(awardItem1, awardItem2, awardItem3);

    }

    /// <summary>
    /// Fragment count for one shipin award; the callers pass count equal to number. Integer
    /// Random.Range excludes its upper bound, so number 1 with count 1 yields 2 to 5, number 2 with
    /// count 2 yields 2 or 3, and number 3 with count 3 yields 1 or 2. Any other number yields 0.
    /// </summary>
    int RandomNum(int number, int count)
    {
        int num = 4;
        if (count == 3)
        {
            num = 3;
        }
        else if (count == 1)
        {
            num = 6;
        }

        if (number == 1)
        {
            return Random.Range(2, num);
        }
        else if (number == 2)
        {
            return Random.Range(2, num);
        }
        else if (number == 3)
        {
            return Random.Range(1, num);
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// 碎片解锁
    /// </summary>
    /// <param name="award1"></param>
    public bool SuiPianUnlock(AwardItem award1)
    {
        if (award1== null)
        {
            return false;
        }

        // A missing entry is created with zero fragments under the award's id, so the loop below
        // finds it.
        if (!PureSingleton<DataManager>.instance.DicDebris.ContainsKey(award1.CfgId))
        {
            XDebris xDebris = new XDebris();
            xDebris.roleid = PureSingleton<DataManager>.instance.CurRole.roleid;
            xDebris.cfgid = award1.CfgId;
            xDebris.debrisnum = 0;
            PureSingleton<DataManager>.instance.DicDebris.Add(award1.CfgId, xDebris);
        }

        // Entries are matched by their cfgid field rather than by key, and updated in place; the
        // first match that ends at num 1 returns true at once, leaving any later match with the
        // same cfgid unchanged.
        foreach (var debrisPair in PureSingleton<DataManager>.instance.DicDebris)
        {
            if (debrisPair.Value.cfgid == award1.CfgId)
            {
                // debrisnum accumulates across awards; IsUnlock sets num itself and also returns
                // the value stored back here.
                debrisPair.Value.debrisnum += award1.num;
                debrisPair.Value.num = IsUnlock(debrisPair.Value);

                if (debrisPair.Value.num == 1)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// 是否所有碎片已解锁
    /// </summary>
    /// <param name="xDebris"></param>
    int IsUnlock(XDebris xDebris)
    {
        // Unlocks when accumulated fragments reach the item's Price: Price 10 with 8 held plus an
        // award of 3 gives 11, which unlocks. Besides setting num to 1, it widens the shipin
        // window, refreshes shipin state and display, and adds the item's Charmvalue to the role.
        DBItem dBItem = PureSingleton<ZTConfig>.instance.GetDBItem(xDebris.cfgid);
        if (xDebris.debrisnum >= dBItem.Price)
        {
            //解锁
            xDebris.num = 1;
            // Raising shipinrange lets the next draw include id 2000 + the new range.
            PureSingleton<DataManager>.instance.CurRole.shipinrange++;
            PureSingleton<DataManager>.instance.UpdateShiPinState(xDebris.cfgid);
            MonoSingletion<GameControl>.Instance.ShowShiPin();
            PureSingleton<DataManager>.instance.CurRole.charmvalue += dBItem.Charmvalue;
            return 1;
        }
        return 0;
    }

    void UpdateDicProItems(int BelongTo, DBItem dBItem)
    {
        // Stores the item's id in the sketch slot of DicProItems[BelongTo] chosen by Pos 1, 2 or
        // 3; any other Pos leaves the entry unchanged.
        if (dBItem.Pos == 1)
        {
            PureSingleton<DataManager>.instance.DicProItems[BelongTo].Sketch1 = dBItem.CfgId;
        }
        else if (dBItem.Pos == 2)
        {
            PureSingleton<DataManager>.instance.DicProItems[BelongTo].Sketch2 = dBItem.CfgId;
        }
        else if (dBItem.Pos == 3)
        {
            PureSingleton<DataManager>.instance.DicProItems[BelongTo].Sketch3 = dBItem.CfgId;
        }
    }

    /// <summary>
    /// 随机建筑图纸
    /// </summary>
    public void RandomJianZhuDebris()
    {
        // Must be set before RandomListJianZhu, which reads this field and may raise both it and
        // the role's value.
        JianZhuDebrisRange = PureSingleton<DataManager>.instance.CurRole.jianzhudebrisrange;

        List<int> list = new List<int>();
        List<int> listNum = new List<int>();
        list = RandomListJianZhu();
        // null means every grade up to 5 has no unfinished jianzhu item.
        if (list == null)
        {
            MonoSingletion<GlobalManager>.Instance.OpenHint("建筑都已经获得！");
            return;
        }

        int number = 0;

        // Same sizing as the shipin draw: odd count gives 2 awards, even gives 3, two or fewer
        // gives all.
        if (list.Count % 2 > 0)
        {
            number = 2;
        }
        else
        {
            number = 3;
        }

        if (list.Count <= 2)
        {
            number = list.Count;
        }

        for (int i = 0; i < number; i++)
        {
            int r = list[Random.Range(0, list.Count)];
            if (!listNum.Contains(r))
            {
                listNum.Add(r);
            }
            else
            {
                i--;
            }
        }

        AwardItem awardItem1 = null;
        AwardItem awardItem2 = null;
        AwardItem awardItem3 = null;

        int num1 = 0;
        int num2 = 0;
        int num3 = 0;

        // Each award carries the item's Pos from config, which JianZhuSuiPianUnlock copies into a
        // newly created entry.
        num1 = JianzhuRandomNum(number, listNum.Count);
        DBItem dBItem = PureSingleton<ZTConfig>.instance.GetDBItem(listNum[0]);
        awardItem1 = new AwardItem(listNum[0], num1, dBItem.Pos);

        if (listNum.Count >= 2)
        {
            DBItem dBItem2 = PureSingleton<ZTConfig>.instance.GetDBItem(listNum[1]);
            num2 = JianzhuRandomNum(number, listNum.Count);
            awardItem2 = new AwardItem(listNum[1], num2, dBItem2.Pos);
        }
        if (listNum.Count >= 3)
        {
            DBItem dBItem3 = PureSingleton<ZTConfig>.instance.GetDBItem(listNum[2]);
            num3 = JianzhuRandomNum(number, listNum.Count);
            awardItem3 = new AwardItem(listNum[2], num3, dBItem3.Pos);
        }

        // At role step 11 the draw is replaced by 6 fragments of 6001 with Pos 1.
        if (PureSingleton<DataManager>.instance.CurRole.step == 11)
        {
            awardItem1 = new AwardItem(6001, 6, 1);
            awardItem2 = null;
            awardItem3 = null;
        }
        //解锁
        awardItem1.isjiqi = JianZhuSuiPianUnlock(awardItem1);

        if (awardItem2 != null)
        {
            awardItem2.isjiqi = JianZhuSuiPianUnlock(awardItem2);
        }

        if (awardItem3 != null)
        {
            awardItem3.isjiqi = JianZhuSuiPianUnlock(awardItem3);
        }

        MonoSingletion<GlobalManager>.Instance.OpenShopAward(awardItem1, awardItem2, awardItem3);

    }

    List<int> RandomListJianZhu()
    {
        List<int> list = new List<int>();

        // Candidates are unfinished items of type jianzhu whose Grade equals the current grade
        // exactly.
        foreach (var pair in PureSingleton<ZTConfig>.instance.DicItem)
        {
            if (pair.Value.Type == "jianzhu" && pair.Value.Grade == JianZhuDebrisRange)
            {
                if (!PureSingleton<DataManager>.instance.DicDebris.ContainsKey(pair.Value.CfgId) ||
                    (PureSingleton<DataManager>.instance.DicDebris.ContainsKey(pair.Value.CfgId) && PureSingleton<DataManager>.instance.DicDebris[pair.Value.CfgId].num != 1))
                {
                    list.Add(pair.Value.CfgId);
                }
            }
        }

        // An empty grade escalates: below 5 the role's grade is raised and the search repeats; at
        // 5 it returns null. For example, grade 3 fully unlocked moves to 4, then to 5 if 4 is
        // also done, and yields null if 5 is done too. The raise stays on CurRole even when the
        // caller then awards nothing.
        if (list.Count == 0 && JianZhuDebrisRange == 5)
        {
            return null;
        }
        if (list.Count == 0 && JianZhuDebrisRange < 5)
        {
            PureSingleton<DataManager>.instance.CurRole.jianzhudebrisrange++;
            JianZhuDebrisRange = PureSingleton<DataManager>.instance.CurRole.jianzhudebrisrange;
            return RandomListJianZhu();
        }

        return list;
    }

    /// <summary>
    /// 所有建筑都获得，升级几起
    /// </summary>
    void JiQIJianZhu()
    {
        // Once jzgrade is above 3, no further promotion happens.
        if (PureSingleton<DataManager>.instance.CurRole.jzgrade > 3)
            return;

        // Counts unlocked entries of the jz, XSjianzhu or jianzhu types whose config Grade equals
        // jzgrade. Entries created by JianZhuSuiPianUnlock get type jz, so zhuangshi and match
        // prizes applied through it also count when their Grade matches.
        int count = 0;
        int grade = PureSingleton<DataManager>.instance.CurRole.jzgrade;

        foreach (var pair in PureSingleton<DataManager>.instance.DicDebris)
        {
            if (pair.Value.type == "jz" || pair.Value.type == "XSjianzhu" || pair.Value.type == "jianzhu")
            {
                // IsUnlockJianzhu marks the building that triggers the call before calling, so it
                // is counted too.
                if (pair.Value.num == 1 && PureSingleton<ZTConfig>.instance.GetDBItem(pair.Value.cfgid).Grade == grade)
                {
                    count += 1;
                }
            }
        }

        // Only a count of exactly seven promotes, raising jzgrade by one and setting ispaizhao, so
        // one call advances at most one grade.
        if (count == 7)
        {
            PureSingleton<DataManager>.instance.CurRole.jzgrade += 1;
            PureSingleton<DataManager>.instance.CurRole.ispaizhao = true;
        }
    }

    /// <summary>
    /// Fragment count for jianzhu and guizu awards, with count equal to number in the callers.
    /// Number 1 gives Range(1, 2), always 1; number 2 gives Range(1, 3), so 1 or 2; number 3 gives
    /// a fixed 2; any other number gives 0.
    /// </summary>
    int JianzhuRandomNum(int number, int count)
    {
        int num = 3;
        if (count == 3)
        {
            num = 2;
        }
        else if (count == 1)
        {
            num = 2;
        }

        if (number == 1)
        {
            return Random.Range(1, num);
        }
        else if (number == 2)
        {
            return Random.Range(1, num);
        }
        else if (number == 3)
        {
            return 2;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// 建筑碎片解锁
    /// </summary>
    /// <param name="award1"></param>
    public bool JianZhuSuiPianUnlock(AwardItem award1)
    {

        // New entries keep the award's pos and get type jz, the marker JiQIJianZhu counts. There
        // is no null check here, so award1 must be non-null.
        if (!PureSingleton<DataManager>.instance.DicDebris.ContainsKey(award1.CfgId))
        {
            XDebris xDebris = new XDebris();
            xDebris.roleid = PureSingleton<DataManager>.instance.CurRole.roleid;
            xDebris.cfgid = award1.CfgId;
            xDebris.debrisnum = 0;
            xDebris.pos = award1.pos;
            xDebris.type = "jz";
            PureSingleton<DataManager>.instance.DicDebris.Add(award1.CfgId, xDebris);
        }



        // Same in-place accumulation and early return as SuiPianUnlock, but through
        // IsUnlockJianzhu.
        foreach (var debrisPair in PureSingleton<DataManager>.instance.DicDebris)
        {
            if (debrisPair.Value.cfgid == award1.CfgId)
            {
                debrisPair.Value.debrisnum += award1.num;
                debrisPair.Value.num = IsUnlockJianzhu(debrisPair.Value);
                if (debrisPair.Value.num == 1)
                {
                    // A completed item gets isred set; the home screen's red markers are refreshed
                    // only while intCanves is 2.
                    debrisPair.Value.isred = true;
                    if (PureSingleton<DataManager>.instance.intCanves==2)
                    {
                        MonoSingletion<UIHome>.Instance.UpdateRed();
                    }
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Reaching Price marks the entry (num 1), runs the grade check, adds charm and advances main
    /// task 26. The caller stores the returned 1 as well.
    /// </summary>
    int IsUnlockJianzhu(XDebris xDebris)
    {
        DBItem dBItem = PureSingleton<ZTConfig>.instance.GetDBItem(xDebris.cfgid);
        if (xDebris.debrisnum >= dBItem.Price)
        {
            //解锁
            xDebris.num = 1;
            JiQIJianZhu();
            PureSingleton<DataManager>.instance.CurRole.charmvalue += dBItem.Charmvalue;
            PureSingleton<DataManager>.instance.UpdateMainTask(26);
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// 随机装饰图纸
    /// </summary>
    public void RandomZhuangShiDebris(int suipianNum)
    {

        // zhuangshi items are drawn by their own grade but applied through JianZhuSuiPianUnlock,
        // so they share its entry type and unlock steps.
        zhuangshiDebrisRange = PureSingleton<DataManager>.instance.CurRole.zhuangshidebrisrange;

        List<int> list = new List<int>();
        List<int> listNum = new List<int>();
        list = RandomListZhuangShi();
        if (list == null)
        {
            MonoSingletion<GlobalManager>.Instance.OpenHint("装饰都已经获得！");
            return;
        }

        // At most two awards, or one when only one candidate remains.
        int number = 0;
        number = 2;

        if (list.Count <= 2)
        {
            number = list.Count;
        }

        for (int i = 0; i < number; i++)
        {
            int r = list[Random.Range(0, list.Count)];
            if (!listNum.Contains(r))
            {
                listNum.Add(r);
            }
            else
            {
                i--;
            }
        }

        AwardItem awardItem1 = null;
        AwardItem awardItem2 = null;
        AwardItem awardItem3 = null;

        int num1 = 0;
        int num2 = 0;

        // The total suipianNum is split: the first award gets suipianNum / 2 + 1 and the second
        // gets the rest, so 5 gives 3 and 2, and 4 gives 3 and 1. With a single candidate only the
        // first share is granted.
        num1 = ZhuangShiRandomNum(suipianNum);
        DBItem dBItem = PureSingleton<ZTConfig>.instance.GetDBItem(listNum[0]);
        awardItem1 = new AwardItem(listNum[0], num1, dBItem.Pos, true);

        if (listNum.Count >= 2)
        {
            DBItem dBItem2 = PureSingleton<ZTConfig>.instance.GetDBItem(listNum[1]);
            num2 = suipianNum - num1;
            awardItem2 = new AwardItem(listNum[1], num2, dBItem2.Pos, true);
        }

        //解锁
        awardItem1.isjiqi = JianZhuSuiPianUnlock(awardItem1);

        if (awardItem2 != null)
        {
            awardItem2.isjiqi = JianZhuSuiPianUnlock(awardItem2);
        }

        if (awardItem3 != null)
        {
            awardItem3.isjiqi = JianZhuSuiPianUnlock(awardItem3);
        }

        
        // Shown through OpenUIAward instead of OpenShopAward, which the other fragment draws use.
        MonoSingletion<GlobalManager>.Instance.OpenUIAward(awardItem1, awardItem2, awardItem3);

    }

    List<int> RandomListZhuangShi()
    {
        List<int> list = new List<int>();

        foreach (var pair in PureSingleton<ZTConfig>.instance.DicItem)
        {
            if (pair.Value.Type == "zhuangshi" && pair.Value.Grade == zhuangshiDebrisRange)
            {
                if (!PureSingleton<DataManager>.instance.DicDebris.ContainsKey(pair.Value.CfgId) ||
                    (PureSingleton<DataManager>.instance.DicDebris.ContainsKey(pair.Value.CfgId) && PureSingleton<DataManager>.instance.DicDebris[pair.Value.CfgId].num != 1))
                {
                    list.Add(pair.Value.CfgId);
                }
            }
        }

        // Same grade escalation as RandomListJianZhu, up to grade 5, kept on
        // CurRole.zhuangshidebrisrange.
        if (list.Count == 0 && zhuangshiDebrisRange == 5)
        {
            return null;
        }
        if (list.Count == 0 && zhuangshiDebrisRange < 5)
        {
            PureSingleton<DataManager>.instance.CurRole.zhuangshidebrisrange++;
            zhuangshiDebrisRange = PureSingleton<DataManager>.instance.CurRole.zhuangshidebrisrange;
            return RandomListZhuangShi();
        }

        return list;
    }

    int ZhuangShiRandomNum(int suipianNum)
    {
        // Deterministic: with integer division, suipianNum 1 gives 1 and 7 gives 4.
        return suipianNum / 2 + 1;
    }

    /// <summary>
    /// 随机贵族犬碎片
    /// </summary>
    public void RandomGuizuDebris()
    {
        // Reloads the countdown that RandomListGuiZu consumes.
        GuizuRange = PureSingleton<DataManager>.instance.CurRole.guizudebrisrange;

        List<int> list = new List<int>();
        List<int> listNum = new List<int>();

        list = RandomListGuiZu();

        // RandomListGuiZu never returns null, so only the empty case is checked.
        if (list.Count <= 0)
        {
            Debug.Log("贵族犬都已获得！");
            return;
        }

        int number = 0;

        if (list.Count % 2 > 0)
        {
            number = 2;
        }
        else
        {
            number = 3;
        }

        if (list.Count <= 2)
        {
            number = list.Count;
        }

        for (int i = 0; i < number; i++)
        {
            int r = list[Random.Range(0, list.Count)];
            if (!listNum.Contains(r))
            {
                listNum.Add(r);
            }
            else
            {
                i--;
            }
        }

        AwardItem awardItem1 = null;
        AwardItem awardItem2 = null;
        AwardItem awardItem3 = null;

        int num1 = 0;
        int num2 = 0;
        int num3 = 0;

        // guizu award sizes reuse JianzhuRandomNum.
        num1 = JianzhuRandomNum(number, listNum.Count);
        awardItem1 = new AwardItem(listNum[0], num1);

        if (listNum.Count >= 2)
        {
            num2 = JianzhuRandomNum(number, listNum.Count);
            awardItem2 = new AwardItem(listNum[1], num2);
        }
        if (listNum.Count >= 3)
        {
            num3 = JianzhuRandomNum(number, listNum.Count);
            awardItem3 = new AwardItem(listNum[2], num3);
        }

        //解锁
        awardItem1.isjiqi = GuiZuSuiPianUnlock(awardItem1);

        if (awardItem2 != null)
        {
            awardItem2.isjiqi = GuiZuSuiPianUnlock(awardItem2);
        }

        if (awardItem3 != null)
        {
            awardItem3.isjiqi = GuiZuSuiPianUnlock(awardItem3);
        }

        MonoSingletion<GlobalManager>.Instance.OpenShopAward(awardItem1, awardItem2, awardItem3);
    }

    List<int> RandomListGuiZu()
    {
        List<int> list = new List<int>();

        foreach (var pair in PureSingleton<ZTConfig>.instance.DicItem)
        {
            // Takes the first GuizuRange guizu items in DicItem order. The countdown drops for
            // each of them whether unlocked or not, so an unlocked item still uses a slot: range 3
            // with the first of those already unlocked yields two candidates.
            if (pair.Value.Type == "guizu" && GuizuRange > 0)
            {
                GuizuRange--;
                if (!PureSingleton<DataManager>.instance.DicDebris.ContainsKey(pair.Value.CfgId) ||
                    (PureSingleton<DataManager>.instance.DicDebris.ContainsKey(pair.Value.CfgId) && PureSingleton<DataManager>.instance.DicDebris[pair.Value.CfgId].num != 1))
                {
                    list.Add(pair.Value.CfgId);
                }
            }
        }

        return list;
    }

    /// <summary>
    /// 碎片解锁
    /// </summary>
    /// <param name="award1"></param>
    public bool GuiZuSuiPianUnlock(AwardItem award1)
    {
        // Same create-then-accumulate flow as SuiPianUnlock, through IsUnlockGuizu.
        if (!PureSingleton<DataManager>.instance.DicDebris.ContainsKey(award1.CfgId))
        {
            XDebris xDebris = new XDebris();
            xDebris.roleid = PureSingleton<DataManager>.instance.CurRole.roleid;
            xDebris.cfgid = award1.CfgId;
            xDebris.debrisnum = 0;
            PureSingleton<DataManager>.instance.DicDebris.Add(award1.CfgId, xDebris);
        }

        foreach (var debrisPair in PureSingleton<DataManager>.instance.DicDebris)
        {
            if (debrisPair.Value.cfgid == award1.CfgId)
            {
                debrisPair.Value.debrisnum += award1.num;
                debrisPair.Value.num = IsUnlockGuizu(debrisPair.Value);
                if (debrisPair.Value.num == 1)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// 是否所有碎片已解锁
    /// </summary>
    /// <param name="xDebris"></param>
    int IsUnlockGuizu(XDebris xDebris)
    {
        DBItem dBItem = PureSingleton<ZTConfig>.instance.GetDBItem(xDebris.cfgid);
        if (xDebris.debrisnum >= dBItem.Price)
        {
            //解锁
            xDebris.num = 1;
            // Raising guizudebrisrange lets the next guizu scan reach one more item.
            PureSingleton<DataManager>.instance.CurRole.guizudebrisrange++;
            PureSingleton<DataManager>.instance.CurRole.charmvalue += dBItem.Charmvalue;
            PureSingleton<DataManager>.instance.CurRole.haveguizu += 1;
            // Main task 24 advances when the owned total reaches 1, 3, 6 or 10; other totals leave
            // it alone.
            switch (PureSingleton<DataManager>.instance.CurRole.haveguizu)
            {
                case 1:
                case 3:
                case 6:
                case 10:
                    PureSingleton<DataManager>.instance.UpdateMainTask(24);
                    break;
                default:
                    break;
            }

            return 1;
        }
        return 0;
    }

    /// <summary>
    /// 随机玩具碎片
    /// </summary>
    public void RandomWanJuDebris()
    {
        wanjurange = PureSingleton<DataManager>.instance.CurRole.wanjurange;

        List<int> list = new List<int>();
        List<int> listNum = new List<int>();

        foreach (var pair in PureSingleton<ZTConfig>.instance.DicItem)
        {
            // Candidates are interaction items with ids 3001 through 3001 + wanjurange, inclusive,
            // that are not complete.
            if (pair.Value.Type == "interaction" && pair.Value.CfgId >= 3001 && pair.Value.CfgId <= 3001 + wanjurange)
            {
                if (!PureSingleton<DataManager>.instance.DicDebris.ContainsKey(pair.Value.CfgId) ||
                    (PureSingleton<DataManager>.instance.DicDebris.ContainsKey(pair.Value.CfgId) && PureSingleton<DataManager>.instance.DicDebris[pair.Value.CfgId].num != 1))
                {
                    list.Add(pair.Value.CfgId);
                }
            }
        }

        if (list.Count <= 0)
        {
            Debug.Log("玩具都已获得！");
            return;
        }

        int number = 0;

        // Smaller awards here: odd count gives 1, even gives 2, one or fewer gives the count.
        // number is never 3, so the third award stays null.
        if (list.Count % 2 > 0)
        {
            number = 1;
        }
        else
        {
            number = 2;
        }

        if (list.Count <= 1)
        {
            number = list.Count;
        }

        for (int i = 0; i < number; i++)
        {
            int r = list[Random.Range(0, list.Count)];
            if (!listNum.Contains(r))
            {
                listNum.Add(r);
            }
            else
            {
                i--;
            }
        }

        AwardItem awardItem1 = null;
        AwardItem awardItem2 = null;
        AwardItem awardItem3 = null;

        int num1 = 0;
        int num2 = 0;
        int num3 = 0;
        num1 = WanJuRandomNum(number);
        awardItem1 = new AwardItem(listNum[0], num1);
        if(listNum.Count >= 2)
        {
            num2 = WanJuRandomNum(number);
            awardItem2 = new AwardItem(listNum[1], num2);
        }
        if (listNum.Count >= 3)
        {
            num3 = WanJuRandomNum(number);
            awardItem3 = new AwardItem(listNum[2], num3);
        }

        // At role step 19 the draw is replaced by 10 fragments of 3001.
        if (PureSingleton<DataManager>.instance.CurRole.step == 19)
        {
            awardItem1 = new AwardItem(3001, 10);
            awardItem2 = null;
            awardItem3 = null;
        }

        // The window opens with the awards before their fragments are applied, and isjiqi is not
        // set on them.
        WindowManager.GetInstance().Open<UIShopAward>().Init(awardItem1, awardItem2, awardItem3);
        WanJuSuiPianUnlock(awardItem1, awardItem2, awardItem3);
    }

    /// <summary>
    /// Number 1 gives Range(2, 5), so 2 to 4 fragments; number 2 or 3 gives 1 or 2; anything else
    /// gives 0.
    /// </summary>
    int WanJuRandomNum(int number)
    {
        if (number == 1)
        {
            return Random.Range(2, 5);
        }
        else if (number == 2)
        {
            return Random.Range(1, 3);
        }
        else if (number == 3)
        {
            return Random.Range(1, 3);
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// 玩具碎片解锁
    /// </summary>
    /// <param name="award1"></param>
    public void WanJuSuiPianUnlock(AwardItem award1, AwardItem award2 = null, AwardItem award3 = null)
    {
        // Missing entries for all non-null awards are created first, so the single pass below can
        // credit each award to its entry.
        if (!PureSingleton<DataManager>.instance.DicDebris.ContainsKey(award1.CfgId))
        {
            XDebris xDebris = new XDebris();
            xDebris.roleid = PureSingleton<DataManager>.instance.CurRole.roleid;
            xDebris.cfgid = award1.CfgId;
            xDebris.debrisnum = 0;
            PureSingleton<DataManager>.instance.DicDebris.Add(award1.CfgId, xDebris);
        }
        if (award2 != null && !PureSingleton<DataManager>.instance.DicDebris.ContainsKey(award2.CfgId))
        {
            XDebris xDebris = new XDebris();
            xDebris.roleid = PureSingleton<DataManager>.instance.CurRole.roleid;
            xDebris.cfgid = award2.CfgId;
            xDebris.debrisnum = 0;
            PureSingleton<DataManager>.instance.DicDebris.Add(award2.CfgId, xDebris);
        }
        if (award3 != null && !PureSingleton<DataManager>.instance.DicDebris.ContainsKey(award3.CfgId))
        {
            XDebris xDebris = new XDebris();
            xDebris.roleid = PureSingleton<DataManager>.instance.CurRole.roleid;
            xDebris.cfgid = award3.CfgId;
            xDebris.debrisnum = 0;
            PureSingleton<DataManager>.instance.DicDebris.Add(award3.CfgId, xDebris);
        }

        // Nothing is returned and the loop does not stop early; an entry matching several awards
        // is credited with each of them.
        foreach (var debrisPair in PureSingleton<DataManager>.instance.DicDebris)
        {
            if (debrisPair.Value.cfgid == award1.CfgId)
            {
                debrisPair.Value.debrisnum += award1.num;
                debrisPair.Value.num = IsUnlockWanJu(debrisPair.Value);
            }

            if (award2 != null && debrisPair.Value.cfgid == award2.CfgId)
            {
                debrisPair.Value.debrisnum += award2.num;
                debrisPair.Value.num = IsUnlockWanJu(debrisPair.Value);
            }

            if (award3 != null && debrisPair.Value.cfgid == award3.CfgId)
            {
                debrisPair.Value.debrisnum += award3.num;
                debrisPair.Value.num = IsUnlockWanJu(debrisPair.Value);
            }
        }
    }

    /// <summary>
    /// 是否所有碎片已解锁
    /// </summary>
    /// <param name="xDebris"></param>
    int IsUnlockWanJu(XDebris xDebris)
    {
        DBItem dBItem = PureSingleton<ZTConfig>.instance.GetDBItem(xDebris.cfgid);
        if (xDebris.debrisnum >= dBItem.Price)
        {
            // Widens the interaction window by one id and adds charm; no display refresh happens
            // here.
            xDebris.num = 1;
            PureSingleton<DataManager>.instance.CurRole.wanjurange++;
            PureSingleton<DataManager>.instance.CurRole.charmvalue += dBItem.Charmvalue;

            return 1;
        }

        return 0;
    }

    /// <summary>
    /// 随机食物
    /// </summary>
    public void RandomShiWu()
    {
        List<int> list = new List<int>();

        // Candidates are every food, drug and showerGel item plus interaction items with Pos below
        // 4, whether owned or not.
        foreach (var pair in PureSingleton<ZTConfig>.instance.DicItem)
        {
            if (pair.Value.Type == "food" || pair.Value.Type == "drug" || pair.Value.Type == "showerGel" || (pair.Value.Type == "interaction" && pair.Value.Pos < 4))
            {
                list.Add(pair.Value.CfgId);
            }
        }

        int r = list[Random.Range(0, list.Count)];

        AwardItem awardItem = null;
        awardItem = new AwardItem(r, 1);
        MonoSingletion<GlobalManager>.Instance.OpenUIAward(awardItem, null, null);
        // Whole items are counted in num, not debrisnum: an existing entry gains one and a new one
        // starts at 1.
        if (PureSingleton<DataManager>.instance.DicDebris.ContainsKey(r))
        {
            PureSingleton<DataManager>.instance.DicDebris[r].num++;
        }
        else
        {
            XDebris xDebris = new XDebris();
            xDebris.roleid = PureSingleton<DataManager>.instance.CurRole.roleid;
            xDebris.cfgid = r;
            xDebris.num = 1;
            PureSingleton<DataManager>.instance.DicDebris.Add(r, xDebris);
        }
    }

    /// <summary>
    /// 随机养护道具
    /// </summary>
    public void RandomPro()
    {
        AwardItem awardItem = null;
        int cfgid = 0;
        // r picks the base 3020, 3030 or 3040 and k an offset 1 to 3; for example r 1 and k 2 give
        // 3032.
        int r = Random.Range(0, 3);
        int k = Random.Range(1, 4);
        if (r == 0)
        {
            cfgid = 3020 + k;
        }
        else if (r == 1)
        {
            cfgid = 3030 + k;
        }
        else if (r == 2)
        {
            cfgid = 3040 + k;
        }

        AddPro(cfgid);
        awardItem = new AwardItem(cfgid, 1);
        MonoSingletion<GlobalManager>.Instance.OpenUIAward(awardItem, null, null);

    }

    /// <summary>
    /// 饰品
    /// </summary>
    public int RandomShiPin(int times = 0)
    {
        // Same window and early stop as RandonShiPinDebris, but it grants one whole item instead
        // of fragment awards.
        ShiPinRange = PureSingleton<DataManager>.instance.CurRole.shipinrange;

        List<int> list = new List<int>();

        foreach (var pair in PureSingleton<ZTConfig>.instance.DicItem)
        {
            if (pair.Value.CfgId >= 2001 && pair.Value.CfgId <= 2000 + ShiPinRange)
            {
                if (!PureSingleton<DataManager>.instance.DicDebris.ContainsKey(pair.Value.CfgId) ||
                    (PureSingleton<DataManager>.instance.DicDebris.ContainsKey(pair.Value.CfgId) && PureSingleton<DataManager>.instance.DicDebris[pair.Value.CfgId].num != 1))
                {
                    list.Add(pair.Value.CfgId);
                }
            }


            if (pair.Value.CfgId == 2000 + ShiPinRange)
            {
                break;
            }
        }

        if (list.Count <= 0)
        {
            Debug.Log("饰品都已获得！");
            return 0;
        }

        // The chosen item receives 100 fragments at once, which completes it whenever its Price is
        // at most the new total; the award shown reads 1.
        int r = list[Random.Range(0, list.Count)];

        //解锁图纸
        SuiPianUnlock(new AwardItem(r, 100));

        AwardItem awardItem1 = null;
        AwardItem awardItem2 = null;

        awardItem1 = new AwardItem(r, 1);

        // A non-zero times adds a second award of 5002 with count times. Returns the chosen id, or
        // 0 when no candidate was left.
        if (times != 0)
            awardItem2 = new AwardItem(5002, times);

        MonoSingletion<GlobalManager>.Instance.OpenUIAward(awardItem1, awardItem2);

        return r;

    }

    /// <summary>
    /// 玩具
    /// </summary>
    public int RandomwanJu(int times = 0)
    {
        wanjurange = PureSingleton<DataManager>.instance.CurRole.wanjurange;

        List<int> list = new List<int>();

        foreach (var pair in PureSingleton<ZTConfig>.instance.DicItem)
        {
            if (pair.Value.Type == "interaction" && pair.Value.CfgId >= 3001 && pair.Value.CfgId <= 3001 + wanjurange)
            {
                if (!PureSingleton<DataManager>.instance.DicDebris.ContainsKey(pair.Value.CfgId) ||
                    (PureSingleton<DataManager>.instance.DicDebris.ContainsKey(pair.Value.CfgId) && PureSingleton<DataManager>.instance.DicDebris[pair.Value.CfgId].num != 1))
                {
                    list.Add(pair.Value.CfgId);
                }
            }
        }

        if (list.Count <= 0)
        {
            Debug.Log("玩具都已获得！");
            return 0;
        }

        // One random unfinished interaction item gets 100 fragments through WanJuSuiPianUnlock;
        // the window includes 3001 + wanjurange.
        int r = list[Random.Range(0, list.Count)];

        //解锁图纸
        WanJuSuiPianUnlock(new AwardItem(r, 100));

        AwardItem awardItem1 = null;
        AwardItem awardItem2 = null;

        awardItem1 = new AwardItem(r, 1);

        if (times != 0)
            awardItem2 = new AwardItem(5002, times);

        MonoSingletion<GlobalManager>.Instance.OpenUIAward(awardItem1, awardItem2);

        return r;

    }

    /// <summary>
    /// 贵族犬
    /// </summary>
    public int RandomGuiZu(int times = 0)
    {

        // Reloads the countdown before the inline scan, which consumes it the same way
        // RandomListGuiZu does.
        GuizuRange = PureSingleton<DataManager>.instance.CurRole.guizudebrisrange;

        List<int> list = new List<int>();

        foreach (var pair in PureSingleton<ZTConfig>.instance.DicItem)
        {
            if (pair.Value.Type == "guizu" && GuizuRange > 0)
            {
                GuizuRange--;
                if (!PureSingleton<DataManager>.instance.DicDebris.ContainsKey(pair.Value.CfgId) ||
                    (PureSingleton<DataManager>.instance.DicDebris.ContainsKey(pair.Value.CfgId) && PureSingleton<DataManager>.instance.DicDebris[pair.Value.CfgId].num != 1))
                {
                    list.Add(pair.Value.CfgId);
                }
            }
        }

        if (list.Count <= 0)
        {
            Debug.Log("贵族犬都已获得！");
            return 0;
        }

        int r = list[Random.Range(0, list.Count)];
        //解锁图纸
        GuiZuSuiPianUnlock(new AwardItem(r, 100));

        AwardItem awardItem1 = null;
        AwardItem awardItem2 = null;

        awardItem1 = new AwardItem(r, 1);

        if (times != 0)
            awardItem2 = new AwardItem(5002, times);

        MonoSingletion<GlobalManager>.Instance.OpenUIAward(awardItem1, awardItem2);

        return r;

    }

    /// <summary>
    /// 建筑
    /// </summary>
    public int RandomJianzhu(int times = 0)
    {

        JianZhuDebrisRange = PureSingleton<DataManager>.instance.CurRole.jianzhudebrisrange;

        List<int> list = new List<int>();
        // May raise the role's jianzhu grade while searching; a null or empty result ends with 0.
        list = RandomListJianZhu();
        if (list == null || list.Count <= 0)
        {
            Debug.Log("建筑都已获得！");
            return 0;
        }

        // The item's config Pos is passed so that a newly created entry records it.
        int r = list[Random.Range(0, list.Count)];
        //解锁图纸
        JianZhuSuiPianUnlock(new AwardItem(r, 100, PureSingleton<ZTConfig>.instance.GetDBItem(r).Pos));

        AwardItem awardItem1 = null;
        AwardItem awardItem2 = null;
        awardItem1 = new AwardItem(r, 1);

        if (times != 0)
            awardItem2 = new AwardItem(5002, times);

        MonoSingletion<GlobalManager>.Instance.OpenUIAward(awardItem1, awardItem2);
        return r;

    }

    public void RandomAllPro()
    {
        AwardItem awardItem1 = null;
        AwardItem awardItem2 = null;
        AwardItem awardItem3 = null;
        // One item from each family, 3021 to 3023, 3031 to 3033 and 3041 to 3043, each added once
        // to the role.
        int k = Random.Range(1, 4);
        int g = Random.Range(1, 4);
        int v = Random.Range(1, 4);

        int cfgid1 = 3020 + k;
        awardItem1 = new AwardItem(cfgid1, 1);
        AddPro(cfgid1);

        int cfgid2 = 3030 + g;
        awardItem2 = new AwardItem(cfgid2, 1);
        AddPro(cfgid2);

        int cfgid3 = 3040 + v;
        awardItem3 = new AwardItem(cfgid3, 1);
        AddPro(cfgid3);

        MonoSingletion<GlobalManager>.Instance.OpenUIAward(awardItem1, awardItem2, awardItem3);


    }
    void AddPro(int cfgid, int num = 1)
    {
        // Whole-item counter: adds num to an existing entry's num or creates the entry with num as
        // its starting count; debrisnum is left alone.
        if (PureSingleton<DataManager>.instance.DicDebris.ContainsKey(cfgid))
        {
            PureSingleton<DataManager>.instance.DicDebris[cfgid].num += num;
        }
        else
        {
            XDebris xDebris = new XDebris();
            xDebris.roleid = PureSingleton<DataManager>.instance.CurRole.roleid;
            xDebris.cfgid = cfgid;
            xDebris.num = num;
            PureSingleton<DataManager>.instance.DicDebris.Add(cfgid, xDebris);
        }
    }

    /// <summary>
    /// 随机建筑图纸
    /// </summary>
    public void RandomJianzhuTask()
    {
        JianZhuDebrisRange = PureSingleton<DataManager>.instance.CurRole.jianzhudebrisrange;

        List<int> list = new List<int>();
        List<int> listNum = new List<int>();

        list = RandomListJianZhu();

        if (list == null || list.Count <= 0)
        {
            Debug.Log("建筑都已获得！");
            return;
        }

        // Two distinct jianzhu items, or one when only one candidate remains, each receive a fixed
        // 2 fragments.
        int number = 2;

        if (list.Count < 2)
        {
            number = 1;
        }

        for (int i = 0; i < number; i++)
        {
            int r = list[Random.Range(0, list.Count)];
            if (!listNum.Contains(r))
            {
                listNum.Add(r);
            }
            else
            {
                i--;
            }
        }

        AwardItem awardItem1 = null;
        AwardItem awardItem2 = null;

        int num1 = 0;
        int num2 = 0;

        DBItem dBItem = PureSingleton<ZTConfig>.instance.GetDBItem(listNum[0]);

        num1 = 2;
        awardItem1 = new AwardItem(listNum[0], num1, dBItem.Pos, true);

        if (listNum.Count >= 2)
        {
            DBItem dBItem2 = PureSingleton<ZTConfig>.instance.GetDBItem(listNum[1]);

            num2 = 2;
            awardItem2 = new AwardItem(listNum[1], num2, dBItem2.Pos, true);
        }
        ////解锁

        awardItem1.isjiqi = JianZhuSuiPianUnlock(awardItem1);
        if (awardItem2 != null)
        {
            awardItem2.isjiqi = JianZhuSuiPianUnlock(awardItem2);
        }

        MonoSingletion<GlobalManager>.Instance.OpenUIAward(awardItem1, awardItem2);

    }

    /// <summary>
    /// 随机贵族犬碎片
    /// </summary>
    public void RandomGuiZuTask()
    {
        GuizuRange = PureSingleton<DataManager>.instance.CurRole.guizudebrisrange;

        List<int> list = new List<int>();
        List<int> listNum = new List<int>();

        list = RandomListGuiZu();

        if (list.Count <= 0)
        {
            Debug.Log("贵族犬都已获得！");
            return;
        }

        AwardItem awardItem1 = null;
        AwardItem awardItem2 = null;

        // One random guizu candidate gets 12 fragments with pos 0; the second slot stays null.
        awardItem1 = new AwardItem(list[Random.Range(0, list.Count)], 12, 0, true);
        awardItem1.isjiqi = GuiZuSuiPianUnlock(awardItem1);

        MonoSingletion<GlobalManager>.Instance.OpenUIAward(awardItem1, awardItem2);


    }

    /// <summary>
    /// 比赛奖励随机宝物
    /// </summary>
    public void RandomBisai1(int times)
    {
        AwardItem item1 = null;
        AwardItem item2 = null;
        AwardItem item3 = null;

        // times 1 gives three consumables, with 3001 counted twice. times 5, 10 and 30 give 10
        // fragments of 3061, 3071 or 3051, applied through JianZhuSuiPianUnlock with pos 5, 6 or
        // 7. Any other value opens the award UI with all three slots null.
        if (times == 1)
        {
            item1 = new AwardItem(3031, 1);
            item2 = new AwardItem(3041, 1);
            item3 = new AwardItem(3001, 2);
            AddPro(3031);
            AddPro(3041);
            AddPro(3001, 2);
        }
        else if (times == 5)
        {
            item1 = new AwardItem(3061, 10, 5, true);
            JianZhuSuiPianUnlock(item1);
        }
        else if (times == 10)
        {
            item1 = new AwardItem(3071, 10, 6, true);
            JianZhuSuiPianUnlock(item1);
        }
        else if (times == 30)
        {
            item1 = new AwardItem(3051, 10, 7, true);
            JianZhuSuiPianUnlock(item1);
        }

        MonoSingletion<GlobalManager>.Instance.OpenUIAward(item1, item2, item3);
    }

    public void RandomBisaiPro()
    {
        List<int> list = new List<int>();
        list.Add(3002);
        list.Add(3005);
        list.Add(3010);
        list.Add(3014);

        AwardItem item1 = null;
        AwardItem item2 = null;
        AwardItem item3 = null;

        // r1 is 0 to 2, so list[r1] and list[r1 + 1] are two adjacent ids that stay inside the
        // four-element list; r1 2 gives 3010 and 3014.
        int r1 = Random.Range(0, 3);
        int cfgid1 = list[r1];
        item1 = new AwardItem(cfgid1, 2);
        AddPro(cfgid1, 2);

        int cfgid2 = list[r1 + 1];
        item2 = new AwardItem(cfgid2, 2);
        AddPro(cfgid2, 2);

        // A single 3032 is always added as the third award.
        int cfgid3 = 3032;
        item3 = new AwardItem(cfgid3, 1);
        AddPro(cfgid3);

        MonoSingletion<GlobalManager>.Instance.OpenUIAward(item1, item2, item3);

    }

}
