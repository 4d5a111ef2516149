/*
 * Collection window with three tab panels (cat, nobility, decorate) switched through their
 * CanvasGroups. index remembers the active tab (1, 2 or 3) and showList/showButton the panel and
 * button to hide on the next switch. While open it sets DataManager.isCloseWin, which
 * PopUpWindows.Share checks. A one-second loop timer keeps the gold label current until CloseWin
 * clears it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICatPhotoes : BaseWnd
{
    GameObject catphotoList;
    GameObject Ornament;
    GameObject Nobility;

    UnityEngine.UI.Button Btn_cat;
    UnityEngine.UI.Button Btn_CatOrnament;
    UnityEngine.UI.Button Btn_Nobility;

    GameObject showList;
    UnityEngine.UI.Button showButton;

    UnityEngine.UI.Button Btn_Close;
    public Transform Content;
    private Text txt_gold;
    /// <summary>
    /// Starts at 1 to match showList being the cat panel, so clicking the cat tab first does
    /// nothing.
    /// </summary>
    int index = 1;
    public UICatPhotoes Init()
    {
        Btn_Close = transform.Find("Btn/Btn_closePhoto").GetComponent<UnityEngine.UI.Button>();
        Btn_Close.onClick.AddListener(CloseWin);
        catphotoList = transform.Find("cat").gameObject;
        Nobility = transform.Find("nobility").gameObject;
        Ornament = transform.Find("decorate").gameObject;

        Btn_cat = transform.Find("Btn/Btn_Cat").GetComponent<UnityEngine.UI.Button>();
        Btn_cat.onClick.AddListener(ShowCat);

        Btn_Nobility = transform.Find("Btn/Btn_nobility").GetComponent<UnityEngine.UI.Button>();
        Btn_Nobility.onClick.AddListener(ShowNobility);

        Btn_CatOrnament = transform.Find("Btn/Btn_CatOrnament").GetComponent<UnityEngine.UI.Button>();
        Btn_CatOrnament.onClick.AddListener(ShowOrnament);

        txt_gold = transform.Find("goldUI/GoldNum").GetComponent<Text>();

        showList = catphotoList;
        showButton = Btn_cat;
        UpdateGold();

        Content = transform.Find("cat/Viewport/Content");

        // isCloseWin and the UpdateGold loop are both undone in CloseWin; closing by any other
        // route would leave them set.
        PureSingleton<DataManager>.instance.isCloseWin = true;
        PureSingleton<TimerManager>.instance.doLoop(1000, UpdateGold);
        return this;
    }

    public override void CloseWin()
    {
        AudioController.Instance.SoundPlay("CloseWin", 1f);
        PureSingleton<TimerManager>.instance.clearTimer(UpdateGold);
        PureSingleton<DataManager>.instance.isCloseWin = false;
        WindowManager.GetInstance().Close<UICatPhotoes>();
        MonoSingletion<UIButten>.Instance.WithinBtnMove();
    }

    public void UpdateGold()
    {
        // Shows CurRole.goldnum formatted by ChangeChinese, refreshed each second by the loop set
        // in Init.
        txt_gold.text = PureSingleton<Transition>.instance.ChangeChinese(PureSingleton<DataManager>.instance.CurRole.goldnum);
    }

    void ShowCat()
    {
        // Clicking the tab that is already shown returns early, with no sound or state change.
        if (index == 1) { return; }
        AudioController.Instance.SoundPlay("按钮点击", 1f);
        ShowHighlight(catphotoList, showList, showButton);
        index = 1;
        // Child 1 of a tab button is its highlight; ShowHighlight turned off the old one and this
        // turns on the new one.
        Btn_cat.transform.GetChild(1).gameObject.SetActive(true);
        showButton = Btn_cat;
        showList = catphotoList;
    }

    void ShowNobility()
    {
        if (index == 2) { return; }
        AudioController.Instance.SoundPlay("按钮点击", 1f);
        ShowHighlight(Nobility, showList, showButton);
        index = 2;
        Btn_Nobility.transform.GetChild(1).gameObject.SetActive(true);
        showButton = Btn_Nobility;
        showList = Nobility;
    }

    void ShowOrnament()
    {
        if (index == 3) { return; }
        AudioController.Instance.SoundPlay("按钮点击", 1f);
        ShowHighlight(Ornament, showList, showButton);
        index = 3;
        Btn_CatOrnament.transform.GetChild(1).gameObject.SetActive(true);
        showButton = Btn_CatOrnament;
        showList = Ornament;
    }

    /// <summary>
    /// Makes show visible and clickable, hides conceal and stops it taking input, and clears the
    /// highlight of the button being left.
    /// </summary>
    void ShowHighlight(GameObject show, GameObject conceal, UnityEngine.UI.Button button)
    {
        show.GetComponent<CanvasGroup>().alpha = 1; show.GetComponent<CanvasGroup>().interactable = true; show.GetComponent<CanvasGroup>().blocksRaycasts = true;
        conceal.GetComponent<CanvasGroup>().alpha = 0; conceal.GetComponent<CanvasGroup>().interactable = false; conceal.GetComponent<CanvasGroup>().blocksRaycasts = false;
        button.transform.GetChild(1).gameObject.SetActive(false);
    }
}
