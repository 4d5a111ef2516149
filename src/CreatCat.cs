/*
 * Handles a tap on a slot item by opening it. A Box becomes a new item whose id comes from the
 * player's gradebox. SurBox and ShiPinBox open popup windows, but only when the guide step, the
 * window list and intCanves allow it. Start caches the CatObj and hooks OpenBox to the Button, and
 * GameControl.Automatic also calls OpenBox directly.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class CreatCat : MonoBehaviour
{
    private CatObj catObj;
    /// <summary>
    /// Added to the item's position to place the smoke effect; only z changes, by -10.
    /// </summary>
    Vector3 offset = new Vector3(0,0,-10);
    void Start ()
    {
        catObj = gameObject.GetComponent<CatObj>();
        transform.GetComponent<Button>().onClick.AddListener(OpenBox);
    }
    /// <summary>
    /// Opens the tapped item by its type. It is also called from the auto-opener, so catObj is
    /// fetched here if Start hasn't run yet.
    /// </summary>
    public void OpenBox()
    {
        if(catObj == null)
        {
            catObj = gameObject.GetComponent<CatObj>();
        }
        string type = catObj.type;//道具类型
        int m_Pos = catObj.pos;//道具位置
        int cfgid = catObj.cfgid;//道具对应表格的ID
        if (type == "Box")
        {
            if (PureSingleton<DataManager>.instance.intCanves == 1)
            {
                AudioController.Instance.SoundPlay("dakaiBox",0.8f);
                GameObject effect = PureSingleton<DisposeAction>.instance.CloneEffect("yanwuEffect");
                effect.transform.position = gameObject.transform.position + 1 * offset;
                effect.GetComponent<DelayDisappear>().Init(1000,null);
            }
            // Any Box cfgid other than 103 or 104 leaves id at 0, and that 0 is passed to
            // CreatItem.
            int id = 0;
            if (cfgid == 103)
            {
                id = PureSingleton<DataManager>.instance.CurRole.gradebox;//拿玩家等级
            }
            else if (cfgid == 104)
            {
                // Range with int bounds excludes the upper bound, so p is 1 or 2. With gradebox 5,
                // half of these boxes give id 6 and half give id 7.
                int p = UnityEngine.Random.Range(1,3);
                if(p <= 1)
                {
                    id = PureSingleton<DataManager>.instance.CurRole.gradebox+1;
                }
                else
                {
                    id = PureSingleton<DataManager>.instance.CurRole.gradebox+2;
                }
            }
            PureSingleton<DisposeAction>.instance.CreatItem(id, m_Pos,gameObject,false);
        }
        else if(type == "SurBox")
        {
            if(PureSingleton<DataManager>.instance.CurRole.step>=5 && WindowManager._windows.Count == 0 && PureSingleton<DataManager>.instance.intCanves == 1)
            {
                AudioController.Instance.SoundPlay("dakaiBox",0.8f);
                PureSingleton<PopUpWindows>.instance.DogUILaoHuiJi(gameObject);
            }
        }
        else if(type == "ShiPinBox")
        {
            // Unlike SurBox, the sound plays here even when the popup conditions below fail.
            AudioController.Instance.SoundPlay("dakaiBox",0.8f);
            if (PureSingleton<DataManager>.instance.CurRole.step >= 5 && WindowManager._windows.Count == 0 && PureSingleton<DataManager>.instance.intCanves == 1)
            {
                PureSingleton<PopUpWindows>.instance.DogUIShiPin(gameObject);

            }
        }
		// These guide checks run after every tap, whatever the type, including types that match no
		// branch above.
		if (PureSingleton<DataManager>.instance.CurRole.step ==2)
		{
			WindowManager.GetInstance().Get<UIFrontGuide>().Init(3);
			PureSingleton<PlayerInfor>.instance.isStartGame = true;				
		}
		if (PureSingleton<DataManager>.instance.CurRole.step == 4)
		{
			WindowManager.GetInstance().Get<UIFrontGuide>().Init(5);
		    //第四步时开启狗架引导
		}
       
    }
}
