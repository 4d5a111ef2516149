/*
 * Four-tab window whose panels pro1..pro4 list config items of type "interaction", one panel for
 * each Pos value from 1 to 4, each cell getting an OnclickPlayDog handler. The tab buttons switch
 * panels by changing CanvasGroup settings and swap each button's selected and plain child. ShowPro
 * spawns an effect prefab at a world point, can attach it to a parent after a timer, and destroys
 * it after a delay; only one effect is held at a time.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIProPlayDog:BaseWnd
{
    GameObject dot;
    Transform guide;
    public Button Btn_confirm;
    public Transform Btn_item;
    public int _pos = 0;
    /// <summary>
    /// Starts at 1, so a click on the first tab right after Init is ignored; Init sets no
    /// CanvasGroup, so which panel shows first comes from the panels' own settings.
    /// </summary>
    int index = 1;
    Transform pro1;
    Transform pro2;
    Transform pro3;
    Transform pro4;
    Button Btn_pro1;
    Button Btn_pro2;
    Button Btn_pro3;
    Button Btn_pro4;
    public Transform Content1;
    public Transform Content2;
    public Transform Content3;
    public Transform Content4;
    Transform Btn;

    public Transform conrent;
    public Transform btn;

    GameObject proEffect;
    public UIProPlayDog Init()
    {
        pro1 = transform.Find("pro1");
        pro2 = transform.Find("pro2");
        pro3 = transform.Find("pro3");
        pro4 = transform.Find("pro4");

        Content1 = pro1.Find("Viewport/Content").transform;
        Content2 = pro2.Find("Viewport/Content").transform;
        Content3 = pro3.Find("Viewport/Content").transform;
        Content4 = pro4.Find("Viewport/Content").transform;

        Btn_pro1 = transform.Find("BtnPaging/Btn_pro1").GetComponent<Button>();
        Btn_pro2 = transform.Find("BtnPaging/Btn_pro2").GetComponent<Button>();
        Btn_pro3 = transform.Find("BtnPaging/Btn_pro3").GetComponent<Button>();
        Btn_pro4 = transform.Find("BtnPaging/Btn_pro4").GetComponent<Button>();
        Btn_pro1.onClick.AddListener(Play1);
        Btn_pro2.onClick.AddListener(Play2);
        Btn_pro3.onClick.AddListener(Play3);
        Btn_pro4.onClick.AddListener(Play4);

        // Gives ShowBtn an old button to switch back on the first tab change.
        Btn = Btn_pro1.transform;
        Show(Content1, 1);
        Show(Content2, 2);
        Show(Content3, 3);
        Show(Content4, 4);

        return this;
    }

    void Play1()
    {
        if (index == 1)
        {
            return;
        }
        AudioController.Instance.SoundPlay("按钮点击", 1);
        index = 1;
        ShowBtn(Btn_pro1.transform);
        ShowHighlight(pro1, 1, true);
        ShowHighlight(pro2, 0, false);
        ShowHighlight(pro3, 0, false);
        ShowHighlight(pro4, 0, false);

    }
    void Play2()
    {
        if (index == 2)
        {
            return;
        }
        AudioController.Instance.SoundPlay("按钮点击", 1);
        index = 2;
        ShowBtn(Btn_pro2.transform);
        ShowHighlight(pro1, 0, false);
        ShowHighlight(pro2, 1, true);
        ShowHighlight(pro3, 0, false);
        ShowHighlight(pro4, 0, false);
    }
    void Play3()
    {
        if (index == 3)
        {
            return;
        }
        AudioController.Instance.SoundPlay("按钮点击", 1);
        index = 3;
        ShowBtn(Btn_pro3.transform);
        ShowHighlight(pro1, 0, false);
        ShowHighlight(pro2, 0, false);
        ShowHighlight(pro3, 1, true);
        ShowHighlight(pro4, 0, false);
    }
    void Play4()
    {
        if (index == 4)
        {
            return;
        }
        AudioController.Instance.SoundPlay("按钮点击", 1);
        index = 4;
        ShowBtn(Btn_pro4.transform);
        ShowHighlight(pro1, 0, false);
        ShowHighlight(pro2, 0, false);
        ShowHighlight(pro3, 0, false);
        ShowHighlight(pro4, 1, true);

    }
    void ShowHighlight(Transform show, int alpha, bool isshow)
    {
        show.GetComponent<CanvasGroup>().alpha = alpha;
        show.GetComponent<CanvasGroup>().interactable = isshow;
        show.GetComponent<CanvasGroup>().blocksRaycasts = isshow;
    }
    void ShowBtn(Transform btn)
    {
        btn.GetChild(1).gameObject.SetActive(true);
        btn.GetChild(0).gameObject.SetActive(false);

        Btn.GetChild(1).gameObject.SetActive(false);
        Btn.GetChild(0).gameObject.SetActive(true);
        Btn = btn;
    }
    void Show(Transform content,int pos)
    {
        // cout starts at -1 and is raised before use, so the first match goes to child 0; for
        // example three items with Pos 2 fill children 0, 1 and 2 of Content2, in the order
        // DicItem enumerates them.
        int cout = -1;
        foreach (var item in PureSingleton<ZTConfig>.instance.DicItem)
        {
            if (item.Value.Type == "interaction" && item.Value.Pos == pos)
            {
                cout++;
                // The content needs at least as many children as there are matching items, or
                // GetChild throws.
                GameObject obj = content.GetChild(cout).gameObject;
                if (PureSingleton<DataManager>.instance.DicDebris.ContainsKey(item.Value.CfgId))
                {
                    XDebris xdebris = PureSingleton<DataManager>.instance.DicDebris[item.Value.CfgId];
                    obj.AddComponent<OnclickPlayDog>().Init(false, xdebris);
                }
                else
                {
                    XDebris xdebris = new XDebris();
                    xdebris.cfgid = item.Value.CfgId;
                    xdebris.num = 0;
                    obj.AddComponent<OnclickPlayDog>().Init(false, xdebris);
                }

            }
        }
    }

    public void ShowPro(int cfgid, Vector3 pos, Transform parent, int time, float destroyTime)
    {
        // Any effect from an earlier call is destroyed first, so proEffect only ever refers to the
        // newest one.
        GameObject.Destroy(proEffect);
        var prefab = Resources.Load<GameObject>("Pro/" + cfgid);
        // The scale is set on the loaded prefab, so the copy made next comes out 35 times its base
        // size.
        prefab.transform.localScale = Vector3.one * 35;
        proEffect = GameObject.Instantiate(prefab);
        proEffect.transform.position = pos;
        // A time of 0 schedules nothing, and the effect stays where it was placed without a
        // parent.
        if (time != 0)
            PureSingleton<TimerManager>.instance.doOnce(time, GuaDian, parent);
        // The effect is destroyed destroyTime seconds after it is created.
        GameObject.Destroy(proEffect, destroyTime);
    }
    /// <summary>
    /// Reparents whatever proEffect holds when the timer fires.
    /// </summary>
    void GuaDian(Transform parent)
    {
        proEffect.transform.SetParent(parent);
    }
    public void CloseUI() //关闭自身
    {
        WindowManager.GetInstance().Close<UIProPlayDog>();
    }
}
