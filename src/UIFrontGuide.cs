/*
 * Drives a step-by-step beginner guide window. Init looks up its child objects and jumps to one
 * step by number. Each step places a dialogue bubble, a click marker and a click effect, sets the
 * darkening mask's material radius and Guide target, may play a voice clip, and writes the reached
 * step to the current role. Steps share fields, so GuideClickBox relies on GuideClick having run
 * first on this instance to set Btn_Speed and bottomPanel; the last steps close the window.
 */
using DG.Tweening;
using Ghost.Utils;
using LitJson;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIFrontGuide : BaseWnd
{
    private Transform Guide_dialogue;
    private Text txt_dialogue;
    private Transform Click;
    private Transform txt_nv;
    private Transform txt_nan;
    private Vector3 offect = new Vector3(0, 0, -1);
    private Transform temp;
    private Button BtnClick;
    private Transform black;

    private Transform target;
    private Transform bottomPanel;
    private Transform Btn_Speed;
    private Transform menu;
    private Transform Btn_Task;
    private Transform Btn_sign;

    /// <summary>
    /// Only steps 1, 2, 3 and 5 do anything; any other value leaves the window with both click
    /// controls hidden. Step 3 is deferred through TimerManager with 500 as its delay.
    /// </summary>
    public void Init(int step)
    {
        Guide_dialogue = transform.Find("Guide_dialogue");
        Click = transform.Find("Click");
        txt_nv = Guide_dialogue.Find("bg/txt_nv");
        txt_nan = Guide_dialogue.Find("bg/txt_nan");
        txt_dialogue = transform.Find("Guide_dialogue/bg/txt_dialogue").GetComponent<Text>();
        black = transform.Find("black");
        temp = transform.Find("temp");
        target = transform.Find("target");
        BtnClick = transform.Find("BtnClick").GetComponent<Button>();

        BtnClick.gameObject.SetActive(false);
        Click.gameObject.SetActive(false);

        if (step == 1)
        {
            GuideBegin();
        }

        if (step == 2)
        {
            GuideClickBox();
        }

        if (step == 3)
        {
            TimerManager.instance.doOnce(500, GuideHeceng);
        }

        if (step == 5)
        {
            GuideHecengOk();
        }
    }

    /// <summary>
    /// 获取性别
    /// </summary>
    private string GetMan(string name)
    {
        // Returns the opposite of the role model: "man" gives "woman", and any other value,
        // including null, gives "man", so the voice clip prefix differs from the role.
        if (name=="man")
        {
            return "woman";
        }
        else
        {
            return "man";
        }
    }

    private void PlayAudio(string step)
    {
        // Stops the clip recorded by the previous step before playing and recording the new one,
        // so the two lines do not overlap.
        AudioController.Instance.SoundStop(DataManager.instance.GuideAudio);
        // For rolemodel "man" and step "dianji", the clip name is "woman_Guide_dianji".
        string clip = GetMan(DataManager.instance.CurRole.rolemodel) + "_Guide_" + step;
        AudioController.Instance.SoundPlay(clip, 1);
        DataManager.instance.GuideAudio = clip;
    }

    /// <summary>
    /// 指引第一步
    /// </summary>
    private void GuideBegin()
    {
        Chongzhi();
        BtnClick.gameObject.SetActive(true);
        //角色
        Transform point = transform.GetChild(2);
        point.gameObject.SetActive(true);
        Guide_dialogue.position = point.position;
        // The two full-width spaces indent the first line of the text.
        txt_dialogue.text = "　　" + "HI~亲爱的铲屎官你好呀，这里是可爱Q萌的狗狗乐园哦";
        // The first tap on BtnClick advances to GuideClick, which removes this listener.
        BtnClick.onClick.AddListener(GuideClick);
        Showxingbie();
        Guide_dialogue.GetChild(2).gameObject.SetActive(true);
        DisposeAction.instance.GuideMan();
        DisposeAction.instance.CreatItem(1, 2);
        string clip = GetMan(DataManager.instance.CurRole.rolemodel) + "_Guide_huanying";
        AudioController.Instance.SoundPlay(clip, 1);
        // Recording the clip lets the next step stop it before its own line plays.
        DataManager.instance.GuideAudio = clip;
    }

    /// <summary>
    /// 指引第二步
    /// </summary>
    private void GuideClick()
    {
        // Removing the listeners first keeps a second tap from running this step again.
        BtnClick.onClick.RemoveAllListeners();
        Guide_dialogue.GetChild(2).gameObject.SetActive(false);
        DataManager.instance.CurRole.step = 1;
        PlayerInfor.instance.isStartGame = true;
        bottomPanel = GameControl.Instance.UIScene1.Find("UILobby/bottomPanel");
        Btn_Speed = bottomPanel.Find("Btn_Speed");
        // Moving the speed button under temp lifts it out of the lobby panel into this window, so
        // it draws in front of the mask; GuideClickBox later returns it.
        Btn_Speed.SetParent(temp);
        Transform point = transform.GetChild(3);
        point.gameObject.SetActive(true);
        Click.gameObject.SetActive(true);
        Guide_dialogue.position = point.position;
        // The rich-text dashes have alpha 00, so they are invisible and only pad the start of the
        // line.
        txt_dialogue.text = "<color=#FFFFFF00>---</color>" + "快速连续点击狗箱收养更多可爱狗狗吧！";
        Click.transform.position = Btn_Speed.position;

        Showxingbie();
        // The effect sits at the marker, shifted by offect, that is -1 on z.
        EffectAction.instance.ShowEffect("yindaodianji", true).transform.position = Click.position + offect;
        black.GetComponent<Image>().material.SetInt("_Radius", 500);
        black.GetComponent<Guide>().Init(Btn_Speed.gameObject, 150);

        AudioController.Instance.SoundStop(DataManager.instance.GuideAudio);
        string clip = GetMan(DataManager.instance.CurRole.rolemodel) + "_Guide_dianji";
        AudioController.Instance.SoundPlay(clip, 1);
        DataManager.instance.GuideAudio = clip;
    }

    /// <summary>
    /// 指引第三步
    /// </summary>
    private void GuideClickBox()
    {
        Chongzhi();
        Debug.Log("指引点击狗箱1");
        DataManager.instance.CurRole.step = 2;
        // Returns the speed button to bottomPanel, and the lines below put it back at sibling
        // index 3 in the lobby layout.
        Btn_Speed.transform.SetParent(bottomPanel);
        Guide_dialogue.gameObject.SetActive(false);
        Click.gameObject.SetActive(true);
        GameObject go = DataManager.instance.dicInsItem[1];

        // The box is seen by the main camera, so its position goes through screen space into the
        // UI camera's world space to place the marker and mask target over it.
        Vector3 screenP = (Camera.main.WorldToScreenPoint(go.transform.position));
        Vector3 pos = DisposeAction.instance.UICamera.ScreenToWorldPoint(screenP);
        Click.position = pos;
        target.position = pos;


        Btn_Speed.transform.SetParent(bottomPanel);
        Btn_Speed.transform.SetParent(bottomPanel);
        Btn_Speed.transform.SetSiblingIndex(3);
        black.GetComponent<Image>().material.SetInt("_Radius", 500);
        black.GetComponent<Guide>().Init(target.gameObject, 120);

        EffectAction.instance.ShowEffect("yindaodianji", true).transform.position = Click.position+offect;

        AudioController.Instance.SoundStop(DataManager.instance.GuideAudio);
    }

    /// <summary>
    /// 指引第四步
    /// </summary>
    private void GuideClickTwo()
    {
    }

    /// <summary>
    /// 指引第五步
    /// </summary>
    private void GuideClickBoxTwo()
    {
    }

    private void GuideHeceng()
    {
        Chongzhi();
        // Step 4 hides the mask and the dialogue and shows child 5 instead; point is read but not
        // used.
        DataManager.instance.CurRole.step = 4;
        Transform point = transform.GetChild(4);
        transform.GetChild(5).gameObject.SetActive(true);
        black.gameObject.SetActive(false);
        Guide_dialogue.gameObject.SetActive(false);
        black.GetComponent<Image>().material.SetInt("_Radius", 500);

        EffectAction.instance.ShowEffect("yindaodianji", false);
    }

    private void GuideHecengOk()
    {
        Click.gameObject.SetActive(true);
        Chongzhi();
        // Records step 7, hides child 5 again and closes this window.
        DataManager.instance.CurRole.step = 7;
        transform.GetChild(5).gameObject.SetActive(false);
        black.gameObject.SetActive(true);
        Guide_dialogue.gameObject.SetActive(false);
        black.GetComponent<Image>().material.SetInt("_Radius", 500);

        WindowManager.GetInstance().Close<UIFrontGuide>();
    }

    /// <summary>
    /// 指引点击任务
    /// </summary>
    private void GuideMenu()
    {
    }

    /// <summary>
    /// 指引点击任务
    /// </summary>
    private void GuideTask()
    {
        Chongzhi();
        Click.gameObject.SetActive(true);
        Transform point = transform.GetChild(5);
        Guide_dialogue.position = point.position;

        DataManager.instance.CurRole.step = 8;
        black.transform.SetSiblingIndex(7);
        BtnClick.gameObject.SetActive(true);
        Btn_Task = GameControl.Instance.UIScene1.Find("UILobby/Menu");
        // Parenting the lobby Menu to black makes it draw after the mask image, so it stays
        // visible through the darkening.
        Btn_Task.transform.SetParent(black);

        Click.transform.position = Btn_Task.position;
        target.position = Click.transform.position;

        black.GetComponent<Image>().material.SetInt("_Radius", 500);
        black.GetComponent<Guide>().Init(target.gameObject, 100);
        EffectAction.instance.ShowEffect("yindaodianji", true).transform.position = Click.position + offect;
    }

    /// <summary>
    /// 指引签到按钮
    /// </summary>
    private void GuideTaskSign()
    {
        Click.gameObject.SetActive(true);
        Chongzhi();
        DataManager.instance.CurRole.step = 9;
        // Step 9 hands over to UINewPlayerMask, initialised with the same step number, before this
        // window closes.
        WindowManager.GetInstance().Open<UINewPlayerMask>(null).Init(9);
        black.transform.SetSiblingIndex(7);
        Guide_dialogue.gameObject.SetActive(false);
        Btn_Task.SetParent(menu.Find("menu"));
        menu.SetParent(GameControl.Instance.UIScene1.Find("UILobby").transform);
        WindowManager.GetInstance().Close<UIFrontGuide>();
    }

    /// <summary>
    /// 性别
    /// </summary>
    private void Showxingbie()
    {
        // Hides the label that does not match: a "man" role keeps txt_nv visible, and any other
        // role keeps txt_nan.
        if (DataManager.instance.CurRole.rolemodel == "man")
        {
            txt_nan.gameObject.SetActive(false);
        }
        else
        {
            txt_nv.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 重置
    /// </summary>
    private void Chongzhi()
    {
        // Radius 0 resets the mask before a step sets its own radius and target.
        black.GetComponent<Image>().material.SetInt("_Radius", 0);
    }
}
