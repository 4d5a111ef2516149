/*
 * Four-panel window (PlayDog, Food, Muyu, YaoPin) that shows one panel at a time through each
 * panel's CanvasGroup, with a row of tab buttons. Init caches the panels, their Viewport/Content
 * children and the tab buttons, then ShowScene sets things up from pos. pos 2 hides the tabs and
 * shows only Muyu, pos 3 opens on Food with Food and YaoPin tabs wired, and any other pos only
 * caches. index holds the open panel and Btn the tab button drawn as selected, and these two are
 * what Play2, Play4 and ShowBtn check and update.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIPlayDog:BaseWnd
{
    private Transform PlayDog;
    private Transform Food;
    private Transform Muyu;
    private Transform YaoPin;
    private Transform BtnPaging;

    private Transform content_1;
    private Transform content_2;
    private Transform content_3;
    private Transform content_4;
    
    private Transform Btn_PlayDog;
    private Transform Btn_Food;
    private Transform Btn_Muyu;
    private Transform Btn_YaoPin;



    private Transform Btn;

    public Transform conrent;
    public Transform btn;
    /// <summary>
    /// Number of the open panel: 1 PlayDog, 2 Food, 3 Muyu, 4 YaoPin.
    /// </summary>
    int index = 1;
    List<GameObject> list = new List<GameObject>();
    public UIPlayDog Init(int pos,int _index=2)
    {

        PlayDog = transform.Find("PlayDog");
        Food = transform.Find("Food");
        Muyu = transform.Find("Muyu");
        YaoPin = transform.Find("YaoPin");

        content_1 = PlayDog.Find("Viewport/Content"); 
        content_2 = Food.Find("Viewport/Content"); 
        content_3 = Muyu.Find("Viewport/Content"); 
        content_4 = YaoPin.Find("Viewport/Content");

        BtnPaging = transform.Find("BtnPaging");
        Btn_PlayDog = transform.Find("BtnPaging/Btn_PlayDog");
        Btn_Food = transform.Find("BtnPaging/Btn_Food");
        Btn_Muyu = transform.Find("BtnPaging/Btn_Muyu");
        Btn_YaoPin = transform.Find("BtnPaging/Btn_YaoPin");

        ShowScene(pos,_index);

        return this;
    }
    private void ShowScene(int pos,int _index)
    {
        if (pos == 2)
        {
            // In this mode no tab can be clicked, and only the Muyu cells get click handlers.
            BtnPaging.gameObject.SetActive(false);
            ShowHighlight(PlayDog, 0, false);
            ShowHighlight(Food, 0, false);
            ShowHighlight(Muyu, 1, true);
            ShowHighlight(YaoPin, 0, false);
            ShowMuYuLu();
        }
        else if(pos==3)
        {
            // index is set to 2 before anything else so that a click on the Food tab is ignored
            // while Food is already open.
            index = 2;

            Btn_Food.GetComponent<Button>().onClick.AddListener(Play2);
            Btn_YaoPin.GetComponent<Button>().onClick.AddListener(Play4);
            // Btn must point at a button before the first ShowBtn call, which switches the old
            // button back; with Btn still null that call would throw.
            Btn = Btn_PlayDog;
            ShowBtn(Btn_Food);
            ShowHighlight(PlayDog, 0, false);
            ShowHighlight(Food, 1, true);
            ShowHighlight(Muyu, 0, false);
            ShowHighlight(YaoPin, 0, false);
            ShowShiWu();
            // index is 2 at this point, so Play4 passes its guard, plays the click sound and
            // switches to YaoPin.
            if(_index==4)
            {
                Play4();
            }
            // PlayIndex is set to 2 even when _index 4 has just opened YaoPin.
            PureSingleton<DataManager>.instance.PlayIndex = 2;
        }
    }

    public void CloseUI() //关闭自身
    {
        WindowManager.GetInstance().Close<UIPlayDog>();
    }

    void Play1()
    {
        // Each Play method returns early when its panel is already open, so clicking the open tab
        // plays no sound and changes nothing.
        if(index==1)
        {
            return;
        }
        index = 1;
        ShowBtn(Btn_PlayDog);
        ShowHighlight(PlayDog, 1, true);
        ShowHighlight(Food, 0, false);
        ShowHighlight(Muyu, 0, false);
        ShowHighlight(YaoPin, 0, false);
        
    }
    void Play2()
    {
        if (index == 2)
        {
            return;
        }
        AudioController.Instance.SoundPlay("按钮点击",1);
        index = 2;
        ShowBtn(Btn_Food);
        ShowHighlight(PlayDog, 0, false);
        ShowHighlight(Food, 1, true);
        ShowHighlight(Muyu, 0, false);
        ShowHighlight(YaoPin, 0, false);
    }
    void Play3()
    {
        if (index == 3)
        {
            return;
        }
        index = 3;
        ShowBtn(Btn_Muyu);
        ShowHighlight(PlayDog, 0, false);
        ShowHighlight(Food, 0, false);
        ShowHighlight(Muyu, 1, true);
        ShowHighlight(YaoPin, 0, false);
    }
    void Play4()
    {
        if (index == 4)
        {
            return;
        }
        AudioController.Instance.SoundPlay("按钮点击", 1);
        index = 4;
        ShowBtn(Btn_YaoPin);
        ShowHighlight(PlayDog, 0, false);
        ShowHighlight(Food, 0, false);
        ShowHighlight(Muyu, 0, false);
        ShowHighlight(YaoPin, 1, true);

    }

    /// <summary>
    /// Child 1 is the selected look and child 0 the plain look; the new button gets child 1 and the
    /// old one child 0. The index checks keep btn and Btn apart; with the same transform the second
    /// pair of calls would run last and leave it plain.
    /// </summary>
    void ShowBtn(Transform btn)
    {
        btn.GetChild(1).gameObject.SetActive(true);
        btn.GetChild(0).gameObject.SetActive(false);

        Btn.GetChild(1).gameObject.SetActive(false);
        Btn.GetChild(0).gameObject.SetActive(true);
        Btn = btn;
    }




    /// <summary>
    /// alpha is 0 or 1; turning off interactable and blocksRaycasts too stops a hidden panel from
    /// catching clicks meant for the visible one.
    /// </summary>
    void ShowHighlight(Transform show, int alpha, bool isshow)
    {
        show.GetComponent<CanvasGroup>().alpha = alpha;
        show.GetComponent<CanvasGroup>().interactable = isshow;
        show.GetComponent<CanvasGroup>().blocksRaycasts = isshow;
    }
    void ShowShiWu()
    {
        // Binds the first three Food cells to cfgids 3041..3043 and the first three YaoPin cells
        // to 3031..3033; each content needs at least three children or GetChild throws.
        for (int i = 0; i <= 2; i++)
        {
            int cfgid = i + 3041;
            GameObject obj = content_2.GetChild(i).gameObject;
            if (PureSingleton<DataManager>.instance.DicDebris.ContainsKey(cfgid))
            {
                XDebris xdebris = PureSingleton<DataManager>.instance.DicDebris[cfgid];
                // Uses the player's own XDebris entry when one exists; otherwise a new one with
                // num 0 is made so every cell still gets a handler.
                obj.AddComponent<OnclickPlayDog>().Init(false, xdebris);
            }
            else
            {
                XDebris xdebris = new XDebris();
                xdebris.cfgid = cfgid;
                xdebris.num = 0;
                obj.AddComponent<OnclickPlayDog>().Init(false, xdebris);
            }
            // Every bound Food and YaoPin cell is also collected in list.
            list.Add(obj);
        }
        for(int i=0;i<=2;i++)
        {
            int cfgid = i + 3031;
            GameObject obj = content_4.GetChild(i).gameObject;
            if (PureSingleton<DataManager>.instance.DicDebris.ContainsKey(cfgid))
            {
                XDebris xdebris = PureSingleton<DataManager>.instance.DicDebris[cfgid];
                obj.AddComponent<OnclickPlayDog>().Init(false, xdebris);
            }
            else
            {
                XDebris xdebris = new XDebris();
                xdebris.cfgid = cfgid;
                xdebris.num = 0;
                obj.AddComponent<OnclickPlayDog>().Init(false, xdebris);
            }
            list.Add(obj);
        }


    }
    void ShowMuYuLu()
    {
        // Same binding for the first three Muyu cells with cfgids 3021..3023; these cells are not
        // added to list.
        for (int i = 0; i <= 2; i++)
        {
            int cfgid = i + 3021;
            GameObject obj = content_3.GetChild(i).gameObject;
            if (PureSingleton<DataManager>.instance.DicDebris.ContainsKey(cfgid))
            {
                XDebris xdebris = PureSingleton<DataManager>.instance.DicDebris[cfgid];
                obj.AddComponent<OnclickPlayDog>().Init(false, xdebris);
            }
            else
            {
                XDebris xdebris = new XDebris();
                xdebris.cfgid = cfgid;
                xdebris.num = 0;
                obj.AddComponent<OnclickPlayDog>().Init(false, xdebris);
            }
        }
    }
}
