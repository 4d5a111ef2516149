/*
 * Shows one build icon over each of eight home slots. Init reads HomeManger's tubiao, clones the
 * BtnJianZhu prefab eight times, places each clone over tubiao child i-1 and gives it a TuBiaoItem
 * for that slot index. UpdataRed then sets each icon's red dot from DicDebris. Closing also closes
 * an open UIShowJianZhu.
 */
using UnityEngine;

public class UIJianZhuTuBiao : BaseWnd
{

    private Transform tubiao;
    /// <summary>
    /// Filled at indices 1 to 8, so each slot number equals its array index.
    /// </summary>
    GameObject[] BtnJianZhu = new GameObject[9];
    public Transform guide;
    public void Init()
    {
        tubiao = MonoSingletion<HomeManger>.GetInstance().tubiao;
        GameObject go = Resources.Load<GameObject>("UI/BtnJianZhu");


        for (int i = 1; i <= 8; i++)
        {
            GameObject clon = GameObject.Instantiate(go);
            clon.transform.SetParent(transform);            //添加投币到他的canvas下
            clon.transform.localScale = Vector3.one;
            clon.transform.position= POS(i);
            clon.AddComponent<TuBiaoItem>().Init(i);     //添加上拖动的功能
            BtnJianZhu[i] = clon;
        }
        UpdataRed();
    }

    public void UpdataRed()
    {
        foreach (var debris in PureSingleton<DataManager>.instance.DicDebris)
        {
            // && binds tighter than ||, so this matches cfgid 3051–3071 or 6001–6999. The piece's
            // pos indexes BtnJianZhu directly and must be 1 to 8.
            if (debris.Value.cfgid>=3051 && debris.Value.cfgid<=3071 || debris.Value.cfgid >= 6001 && debris.Value.cfgid < 7000)           //新玩具的cfgid
            {
                if(debris.Value.isred)
                {
                    BtnJianZhu[debris.Value.pos].GetComponent<TuBiaoItem>().UpdateRed(true);
                }
                else
                {
                    BtnJianZhu[debris.Value.pos].GetComponent<TuBiaoItem>().UpdateRed(false);
                }
            }
        }
    }

    private Vector3 POS(int i)
    {
        // Projects the slot's world position through the home camera to screen space, then back
        // through the UI camera. Z is flattened to 0.
        Vector3 screenPos = MonoSingletion<HomeManger>.Instance.HomeCamera.GetComponent<Camera>().WorldToScreenPoint(tubiao.GetChild(i - 1).position);
        Vector3 uiPos = MonoSingletion<HomeManger>.Instance.UICamera.ScreenToWorldPoint(screenPos);
        return new Vector3(uiPos.x, uiPos.y, 0);
    }

    public override void CloseWin()
    {
        if (WindowManager.GetInstance().Get<UIShowJianZhu>() != null)
        {
            WindowManager.GetInstance().Get<UIShowJianZhu>().CloseWin();
        }
        WindowManager.GetInstance().Close<UIJianZhuTuBiao>();
    }
}
