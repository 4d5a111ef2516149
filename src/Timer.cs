/// <summary>
/// Runs a once-per-second tick that advances the shared countdowns held on DataManager, and merges
/// a matching pair of dogs on request. Each tick counts most timers down to zero and counts the
/// jzpos timers up to 30. Some timers fire one-off effects when they reach zero, and a few of those
/// start further timers that are read later in the same tick. AutomationDog looks for the first two
/// slots holding the same cfgid and hands them to DisposeAction.Compound, but only while the game
/// has started and hechengtime, which Update counts down, is above zero.
/// </summary>
public class Timer : MonoSingletion<Timer>
{
    /// <summary>
    /// Fraction of a second carried between frames toward the next tick.
    /// </summary>
    float ctime;
    /// <summary>
    /// Set by AutomationDog's scan when it finds a pair, and cleared after the merge call.
    /// </summary>
    private bool pairFound;
    private void Update()
    {
        ctime += UnityEngine.Time.deltaTime;
        // Taking one second off keeps the fraction beyond it for the next tick, and at most one
        // tick happens per frame.
        if (ctime >= 1)
        {
            ctime -= 1;
            // LiveJIaZitime counts seconds only while intCanves is neither 1 nor 2. The
            // doublegoldtime and clickreducetime expiries below touch the UI only when it is 1 or
            // 2.
            if (PureSingleton<DataManager>.instance.intCanves != 1 && PureSingleton<DataManager>.instance.intCanves != 2)
            {
                PureSingleton<DataManager>.instance.LiveJIaZitime++;
            }

            // These countdowns stop at zero: 1 becomes 0 and then stays there, and a negative
            // value is left as it is.
            if (PureSingleton<DataManager>.instance.xTime.getdiatime > 0)
            {
                PureSingleton<DataManager>.instance.xTime.getdiatime -= 1;
            }
            if (PureSingleton<DataManager>.instance.xTime.getshipintime > 0)
            {
                PureSingleton<DataManager>.instance.xTime.getshipintime -= 1;
            }
            if (PureSingleton<DataManager>.instance.xTime.getjianzhutime > 0)
            {
                PureSingleton<DataManager>.instance.xTime.getjianzhutime -= 1;
            }
            if (PureSingleton<DataManager>.instance.xTime.getguizutime > 0)
            {
                PureSingleton<DataManager>.instance.xTime.getguizutime -= 1;
            }
            if (PureSingleton<DataManager>.instance.xTime.getgoldtime > 0)
            {
                PureSingleton<DataManager>.instance.xTime.getgoldtime -= 1;
            }
            if (PureSingleton<DataManager>.instance.hechengtime > 0)
            {
                PureSingleton<DataManager>.instance.hechengtime -= 1;
            }

            // When qingjiezhitime reaches zero, CleanState is cleared and hangzangTime starts at
            // 21600 seconds, which is six hours. The hangzangTime block runs later in this same
            // tick, so it already reads 21599 when Update returns.
            if (PureSingleton<DataManager>.instance.xTime.qingjiezhitime > 0)
            {
                PureSingleton<DataManager>.instance.xTime.qingjiezhitime -= 1;
                if (PureSingleton<DataManager>.instance.xTime.qingjiezhitime == 0)
                {
                    PureSingleton<DataManager>.instance.CleanState = false;
                    PureSingleton<DataManager>.instance.hangzangTime = 21600;
                }
            }

            // Follows the block above: when jiezhitime reaches zero, JiEState is set and jiETime
            // starts at 21600, and the jiETime block below takes one second off it in the same
            // tick.
            if (PureSingleton<DataManager>.instance.xTime.jiezhitime > 0)
            {
                PureSingleton<DataManager>.instance.xTime.jiezhitime -= 1;
                if (PureSingleton<DataManager>.instance.xTime.jiezhitime == 0)
                {
                    PureSingleton<DataManager>.instance.JiEState = true;
                    PureSingleton<DataManager>.instance.jiETime = 21600;
                }
            }
            // When either hangzangTime or jiETime counts down to zero, the current role's
            // moodvalue is set to 10.
            if (PureSingleton<DataManager>.instance.hangzangTime > 0)
            {
                PureSingleton<DataManager>.instance.hangzangTime -= 1;
                if (PureSingleton<DataManager>.instance.hangzangTime == 0)
                {
                    PureSingleton<DataManager>.instance.CurRole.moodvalue = 10;
                }
            }

            if (PureSingleton<DataManager>.instance.jiETime > 0)
            {
                PureSingleton<DataManager>.instance.jiETime -= 1;
                if (PureSingleton<DataManager>.instance.jiETime == 0)
                {
                    PureSingleton<DataManager>.instance.CurRole.moodvalue = 10;
                }
            }


            // -1 is the idle value here. Positive values count down, and the tick that finds
            // exactly 0 runs the expiry once and sets -1 so it does not repeat. The expiry lands
            // one tick after the count reaches 0: for example 2 becomes 1, then 0, and the third
            // tick calls UpdateGoldState.
            if (PureSingleton<DataManager>.instance.doublegoldtime > 0)
            {
                PureSingleton<DataManager>.instance.doublegoldtime -= 1;

            }
            else if (PureSingleton<DataManager>.instance.doublegoldtime == 0)
            {
                MonoSingletion<GameControl>.Instance.UpdateGoldState();
                PureSingleton<DataManager>.instance.doublegoldtime -= 1;
                if (PureSingleton<DataManager>.instance.intCanves == 1 || PureSingleton<DataManager>.instance.intCanves == 2)
                {
                    MonoSingletion<UIButten>.Instance.ShowEffectGold();
                }
            }

            // Uses the same -1 idle pattern. Every tick that finds clickreducetime positive holds
            // speedTime at 5. The tick that finds 0 restores speedTime to 10, calls TimeReduce
            // only when intCanves is 1 or 2, then sets -1.
            if (PureSingleton<DataManager>.instance.clickreducetime > 0)
            {
                PureSingleton<DataManager>.instance.speedTime = 5;
                PureSingleton<DataManager>.instance.clickreducetime -= 1;
            }
            else if (PureSingleton<DataManager>.instance.clickreducetime == 0)
            {
                PureSingleton<DataManager>.instance.speedTime = 10;
                if (PureSingleton<DataManager>.instance.intCanves == 1 || PureSingleton<DataManager>.instance.intCanves == 2)
                {
                    MonoSingletion<GameControl>.Instance.TimeReduce();
                }
                PureSingleton<DataManager>.instance.clickreducetime -= 1;

            }

            if (PureSingleton<DataManager>.instance.reqiqiuTime > 0)
            {
                PureSingleton<DataManager>.instance.reqiqiuTime -= 1;
            }

            if (PureSingleton<DataManager>.instance.xiangziyuTime > 0)
            {
                PureSingleton<DataManager>.instance.xiangziyuTime -= 1;
            }
            if (PureSingleton<DataManager>.instance.HintTime > 0)
            {
                PureSingleton<DataManager>.instance.HintTime -= 1;
            }
            if (PureSingleton<DataManager>.instance.raceTime > 0)
            {
                PureSingleton<DataManager>.instance.raceTime -= 1;
            }

            // When shichangupgradetime counts down to zero, the current role's shichangcfgid goes
            // up by one, once per countdown.
            if (PureSingleton<DataManager>.instance.xTime.shichangupgradetime > 0)
            {
                PureSingleton<DataManager>.instance.xTime.shichangupgradetime -= 1;
                if (PureSingleton<DataManager>.instance.xTime.shichangupgradetime == 0)
                {
                    PureSingleton<DataManager>.instance.CurRole.shichangcfgid += 1;
                }
            }
            if (PureSingleton<DataManager>.instance.xTime.shuaxindogtime > 0)
            {
                PureSingleton<DataManager>.instance.xTime.shuaxindogtime -= 1;
            }

            // The jzpos timers count up instead and stop at 30; a value already at or above 30 is
            // left unchanged.
            if (PureSingleton<DataManager>.instance.xTime.jzpos1time < 30)
            {
                PureSingleton<DataManager>.instance.xTime.jzpos1time += 1;
            }

            if (PureSingleton<DataManager>.instance.xTime.jzpos2time < 30)
            {
                PureSingleton<DataManager>.instance.xTime.jzpos2time += 1;
            }

            if (PureSingleton<DataManager>.instance.xTime.jzpos3time < 30)
            {
                PureSingleton<DataManager>.instance.xTime.jzpos3time += 1;
            }

            if (PureSingleton<DataManager>.instance.xTime.jzpos4time < 30)
            {
                PureSingleton<DataManager>.instance.xTime.jzpos4time += 1;
            }

            if (PureSingleton<DataManager>.instance.xTime.jzpos5time < 30)
            {
                PureSingleton<DataManager>.instance.xTime.jzpos5time += 1;
            }

            if (PureSingleton<DataManager>.instance.xTime.jzpos6time < 30)
            {
                PureSingleton<DataManager>.instance.xTime.jzpos6time += 1;
            }

            if (PureSingleton<DataManager>.instance.xTime.jzpos7time < 30)
            {
                PureSingleton<DataManager>.instance.xTime.jzpos7time += 1;
            }

            if (PureSingleton<DataManager>.instance.laohujiTime > 0)
            {
                PureSingleton<DataManager>.instance.laohujiTime -= 1;
            }

            if (PureSingleton<DataManager>.instance.DialogueTime > 0)
            {
                PureSingleton<DataManager>.instance.DialogueTime -= 1;
            }


        }

    }

    public void AutomationDog()
    {
        // Does nothing unless the game has started and hechengtime is positive. hechengtime is
        // only read here; Update counts it down.
        if (PureSingleton<PlayerInfor>.instance.isStartGame && PureSingleton<DataManager>.instance.hechengtime > 0)
        {
            UnityEngine.GameObject objburrowA = null;
            UnityEngine.GameObject objburrowB = null;
            int iFromTilIndex = 0;//被合成的狗舍格子
            int iToTilIndex = 0;//等待合成的狗舍格子
            // Both loops read DicItem by keys 1 through Count, so they rely on all of those keys
            // being present.
            for (int i = 1; i <= PureSingleton<DataManager>.instance.DicItem.Count; i++)
            {

                for (int j = 1; j <= PureSingleton<DataManager>.instance.DicItem.Count; j++)
                {

                    // Both sides must share a cfgid and the target may not be 1050, so cfgid 1050
                    // never pairs. The test reads the same with From and To swapped, and i
                    // advances first, so the first match always has the smaller key as From. For
                    // example, with slots 2 and 5 both holding 1003, i=2 meets j=5, and 2 goes to
                    // Compound as From and 5 as To.
                    XItem itemFrom = PureSingleton<DataManager>.instance.DicItem[i];
                    XItem itemTo = PureSingleton<DataManager>.instance.DicItem[j];

                    //将每个空格对应狗的id与其他格子的高级狗id相同，且不相等，就进行合成
                    if (itemFrom.cfgid > 1000 && itemTo.cfgid != 1050 && itemFrom.cfgid == itemTo.cfgid && itemFrom != itemTo)
                    {
                        // Objects are looked up in dicInsItem by each item's pos, and Compound
                        // receives those pos values, not the DicItem keys.
                        objburrowA = PureSingleton<DataManager>.instance.dicInsItem[itemFrom.pos];
                        objburrowB = PureSingleton<DataManager>.instance.dicInsItem[itemTo.pos];

                        iFromTilIndex = itemFrom.pos;
                        iToTilIndex = itemTo.pos;
                        pairFound = true;
                        // Leaves only the inner loop; pairFound then stops the outer loop at the first
                        // match.
                        break;

                    }

                }

                if (pairFound) { break; }
            }

            if (pairFound)
            {
                PureSingleton<DisposeAction>.instance.Compound(iFromTilIndex, objburrowA, iToTilIndex, objburrowB);
                // pairFound is a field, so clearing it lets the next call start fresh.
                pairFound = false;
            }
        }
    }
}
