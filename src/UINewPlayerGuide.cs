/*
 * Runs the new-player tutorial overlay. Init, or GuideBox and GuideWelcomeHomeland when called
 * directly, looks up the shared child transforms. For Init, the step number then picks one Guide
 * method, which turns on a prepared child panel and places the dialogue box, click marker, click
 * effect and highlight target over that panel's button. Clicking the button calls CloseWin, which
 * checks the role's current step rather than the number given to Init. It stops the guide audio,
 * closes the window and opens the screen for that step, and some branches advance the step or have
 * the timer call Delay. Init sets DataManager.isCloseWin to true and CloseWin sets it back to
 * false.
 */
using UnityEngine;
using UnityEngine.UI;

public class UINewPlayerGuide : BaseWnd
{
    /// <summary>
    /// These fields stay null until Init, GuideBox or GuideWelcomeHomeland runs its lookups, so the
    /// private Guide methods only work after Init.
    /// </summary>
    Transform Guide_dialogue;
    Text txt_dialogue;
    Transform Click;
    /// <summary>
    /// Two speaker labels; Showxingbie hides one of them based on the role's model.
    /// </summary>
    Transform txt_nv, txt_nan;
    /// <summary>
    /// temp holds the Image whose material takes _Radius and the Guide component; target is moved
    /// onto the click point and handed to Guide.Init by ShowGuide.
    /// </summary>
    Transform temp, target;
    /// <summary>
    /// Added to the click position when placing the click effect, which moves the effect one unit
    /// along negative z from the marker.
    /// </summary>
    Vector3 offect=new Vector3(0,0,-1);
    /// <summary>
    /// Steps with no case here, such as 9, 13 or 17, still run the lookups and set isCloseWin, but
    /// no panel is shown.
    /// </summary>
    public void Init(int step)
    {
        // Cleared again in CloseWin, so the flag stays true for as long as the guide panel is
        // waiting for its click.
        PureSingleton<DataManager>.instance.isCloseWin = true;
        Guide_dialogue = transform.Find("Guide_dialogue");
        Click = transform.Find("Click");
        txt_nv = Guide_dialogue.Find("bg/txt_nv");
        txt_nan = Guide_dialogue.Find("bg/txt_nan");
        txt_dialogue = transform.Find("Guide_dialogue/bg/txt_dialogue").GetComponent<Text>();
        temp = transform.Find("temp");
        target = transform.Find("target");
        // Each step uses a fixed child index of this window. Reordering the prefab's children
        // would show the wrong panel.
        switch (step)
        {
            case 7:
                GuideShopShipin();
                break;
            case 8:
                Guidexiangce();
                break;
            case 10:
                GuideHomeland();
                break;
            case 11:
                GuideJianzhuShop();
                break;
            case 12:
                GuideJiaHao();
                break;
            case 14:
                GuideDogRuzhu();
                break;
            case 15:
                GuideRace();
                break;
            case 16:
                GuideRaceGame();
                break;
            case 18:
                GuidePlayDog();
                break;
            case 19:
                GuideShiChangPropGuide();
                break;
            case 20:
                GuidePlayDogHint();
                break;
            case 21:
                GuideLudeng();
                break;
            case 22:
                GuideLudeng2();
                break;
        }
    }
    /// <summary>
    /// Resets _Radius to 0 on the temp image's material, then calls Guide.Init with the target and
    /// the highlight radius. Callers pass 200, 150 or 100; GuidePlayDogHint passes 70 to its own
    /// Guide.
    /// </summary>
    void ShowGuide(int _Radius)
    {
        temp.GetComponent<Image>().material.SetInt("_Radius", 0);
        temp.GetComponent<Guide>().Init(target.gameObject, _Radius);
    }
    /// <summary>
    /// A rolemodel of "man" hides txt_nan and leaves txt_nv visible. Any other value, null
    /// included, hides txt_nv instead.
    /// </summary>
    void Showxingbie()
    {
        if (PureSingleton<DataManager>.instance.CurRole.rolemodel=="man")
        {
            txt_nan.gameObject.SetActive(false);
        }
        else
        {
            txt_nv.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Returns the opposite model: "man" gives "woman", and every other input, null included, gives
    /// "man".
    /// </summary>
    string GetMan(string name)
    {
        if (name=="man")
        {
            return "woman";
        }
        else
        {
            return "man";
        }
    }
    /// <summary>
    /// Builds the clip name from the opposite model. For example, rolemodel "man" with step
    /// "jiayuan" gives "woman_Guide_jiayuan". The name is stored in GuideAudio so that CloseWin can
    /// stop the same clip later.
    /// </summary>
    void PlayAudio(string step)
    {
        string name = GetMan(PureSingleton<DataManager>.instance.CurRole.rolemodel) + "_Guide_" + step;
        AudioController.Instance.SoundPlay(name, 1f);
        PureSingleton<DataManager>.instance.GuideAudio = name;
    }
    /// <summary>
    /// Uses child 5 and a highlight radius of 200, plays no audio, and is not among Init's cases.
    /// </summary>
    void GuideTask()
    {
        // Each Guide method finds its button as child 0 of its panel, except GuidePlayDogHint.
        Transform TempObj = this.transform.GetChild(5);
        TempObj.gameObject.SetActive(true);
        Guide_dialogue.position = TempObj.position;
        // The colour tag has zero alpha, so the three dashes are drawn invisibly and only push the
        // visible text to the right.
        txt_dialogue.text = "<color=#FFFFFF00>---</color>与狗狗一起玩，完成各种任务，就可以领取丰富的奖励啦！";
        Click.transform.position = TempObj.GetChild(0).position;
        // AddListener adds a new listener on every call. Running a Guide method twice on the same
        // window makes CloseWin run twice per click.
        TempObj.GetChild(0).GetComponent<Button>().onClick.AddListener(CloseWin);
        Showxingbie();
        // ShowEffect with true returns an object whose transform is placed at the click point plus
        // offect. CloseWin hides it again with false.
        PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", true).transform.position = Click.position + offect;
        // The target has to be moved before ShowGuide, because Guide.Init receives target's
        // GameObject.
        target.position = Click.position;
        ShowGuide(200);
    }
    /// <summary>
    /// Step 7. Child 1 is also used by GuideShopjinBi, GuideJianzhuShop and GuidePropGuide, each
    /// with its own text. CloseWin at step 7 opens the shop and opens the step 7 mask after 700.
    /// </summary>
    void GuideShopShipin()
    {
        Transform TempObj = this.transform.GetChild(1);
        TempObj.gameObject.SetActive(true);
        Guide_dialogue.position = TempObj.position;
        txt_dialogue.text = "<color=#FFFFFF00>---</color>给狗狗穿上可爱的饰品吧，领取饰品碎片合成饰品，还能增加收益哦！";
        Click.transform.position = TempObj.GetChild(0).position;
        TempObj.GetChild(0).GetComponent<Button>().onClick.AddListener(CloseWin);
        Showxingbie();
        PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", true).transform.position = Click.position + offect;
        target.position = Click.position;
        ShowGuide(150);
        PlayAudio("shiping");
    }
    /// <summary>
    /// Step 8, on child 2. CloseWin at step 8 opens the photo screen and then opens the step 8
    /// mask.
    /// </summary>
    void Guidexiangce()//购买小狗
    {
        Transform TempObj = this.transform.GetChild(2);
        TempObj.gameObject.SetActive(true);
        Guide_dialogue.position = TempObj.position;
        txt_dialogue.text = "<color=#FFFFFF00>---</color>你还可以在相册中购买狗狗哦！";
        Click.transform.position = TempObj.GetChild(0).position;
        TempObj.GetChild(0).GetComponent<Button>().onClick.AddListener(CloseWin);
        Showxingbie();
        PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", true).transform.position = Click.position + offect;
        target.position = Click.position;
        ShowGuide(150);
    }
    /// <summary>
    /// Identical layout to GuideShopShipin on child 1, but it plays no audio and is not among
    /// Init's cases.
    /// </summary>
    void GuideShopjinBi()//金币
    {

        Transform TempObj = this.transform.GetChild(1);
        TempObj.gameObject.SetActive(true);
        Guide_dialogue.position = TempObj.position;
        txt_dialogue.text = "<color=#FFFFFF00>---</color>想要剁手买狗，就去商城领取大量金币吧！";
        Click.transform.position = TempObj.GetChild(0).position;
        TempObj.GetChild(0).GetComponent<Button>().onClick.AddListener(CloseWin);
        Showxingbie();
        PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", true).transform.position = Click.position + offect;
        target.position = Click.position;
        ShowGuide(150);
    }
    /// <summary>
    /// Repeats Init's lookups so that it can run without Init. It does not set isCloseWin. Its
    /// button goes to Onclick instead of CloseWin, and it uses the smaller radius of 100.
    /// </summary>
    public void GuideBox()
    {
        Guide_dialogue = transform.Find("Guide_dialogue");
        Click = transform.Find("Click");
        txt_nv = Guide_dialogue.Find("bg/txt_nv");
        txt_nan = Guide_dialogue.Find("bg/txt_nan");
        txt_dialogue = transform.Find("Guide_dialogue/bg/txt_dialogue").GetComponent<Text>();
        temp = transform.Find("temp");
        target = transform.Find("target");
        Transform TempObj = this.transform.GetChild(3);
        TempObj.gameObject.SetActive(true);
        Guide_dialogue.position = TempObj.position;
        txt_dialogue.text = "<color=#FFFFFF00>---</color>升级狗箱可以得到更高级的狗狗哦~";
        Click.transform.position = TempObj.GetChild(0).position;
        TempObj.GetChild(0).GetComponent<Button>().onClick.AddListener(Onclick);
        Showxingbie();
        PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", true).transform.position = Click.position + offect;
        target.position = Click.position;
        ShowGuide(100);
        PlayAudio("gouxiang");
    }
    /// <summary>
    /// Closes this window, shows the upgrade box, and after 500 has the timer call Delay with step
    /// 0.
    /// </summary>
    private void Onclick()
    {
        WindowManager.GetInstance().Close<UINewPlayerGuide>();
        MonoSingletion<UIButten>.Instance.ShowUpgradeBox();
        PureSingleton<TimerManager>.instance.doOnce<int>(500, Delay, 0);// 开启图标
    }
    /// <summary>
    /// Step 10, on child 4, which GuidePlayDog and GuideLudeng also use. CloseWin at step 10 sets
    /// the step to 11 and opens the homeland.
    /// </summary>
    void GuideHomeland()
    {
        Transform TempObj = this.transform.GetChild(4    );

        TempObj.gameObject.SetActive(true);
        Guide_dialogue.position = TempObj.position;
        txt_dialogue.text = "<color=#FFFFFF00>---</color>快去看看我们的温馨小家园吧，狗狗入住以后就可以跟它玩耍了哦！";
        Click.transform.position = TempObj.GetChild(0).position;
        TempObj.GetChild(0).GetComponent<Button>().onClick.AddListener(CloseWin);
        Showxingbie();
        PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", true).transform.position = Click.position + offect;
        // Also called by GuideWelcomeHomeland with the same arguments, so both homeland paths make
        // the same UIButten call.
        MonoSingletion<UIButten>.Instance.JieSuoBtn(true,1);
        target.position = Click.position;
        ShowGuide(150);
        PlayAudio("jiayuan");
    }
    /// <summary>
    /// Repeats the lookups so it can run without Init. It hides panel 4 from GuideHomeland, places
    /// the dialogue at homenote5, turns on the dialogue's third child and hides the click marker.
    /// </summary>
    public void GuideWelcomeHomeland()
    {
        Guide_dialogue = transform.Find("Guide_dialogue");
        Click = transform.Find("Click");
        txt_nv = Guide_dialogue.Find("bg/txt_nv");
        txt_nan = Guide_dialogue.Find("bg/txt_nan");
        txt_dialogue = transform.Find("Guide_dialogue/bg/txt_dialogue").GetComponent<Text>();
        temp = transform.Find("temp");
        target = transform.Find("target");

        transform.GetChild(4).gameObject.SetActive(false);
        Transform homenote = transform.Find("homenote5");
        Guide_dialogue.position = homenote.position;
        Guide_dialogue.GetChild(2).gameObject.SetActive(true);
        Click.gameObject.SetActive(false);
        txt_dialogue.text = "<color=#FFFFFF00>---</color>这里就是我们的温馨小家园，狗狗入住以后就可以跟它玩耍了哦！";

        // The click is taken on temp itself rather than on a panel button. It closes the window
        // and sets step 11 directly without going through CloseWin, so the audio stop and the
        // isCloseWin reset do not run here.
        transform.Find("temp").gameObject.GetComponent<Button>().onClick.AddListener(() => {
            WindowManager.GetInstance().Close<UINewPlayerGuide>();
            PureSingleton<DataManager>.instance.CurRole.step = 11;
        });
        Showxingbie();
        // Hides the click effect. _Radius is set to 0 below, but Guide.Init is not called, so no
        // highlight target is set.
        PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", false);
        temp.GetComponent<Image>().material.SetInt("_Radius", 0);
        MonoSingletion<UIButten>.Instance.JieSuoBtn(true, 1);
    }
    /// <summary>
    /// Step 11, on child 1. CloseWin at step 11 opens the shop and after 700 opens the step 11
    /// mask.
    /// </summary>
    void GuideJianzhuShop()
    {
        Transform TempObj = this.transform.GetChild(1);
        TempObj.gameObject.SetActive(true);
        Guide_dialogue.position = TempObj.position;
        txt_dialogue.text = "<color=#FFFFFF00>---</color>集齐建筑碎片，建设我们的家园吧！";
        Click.transform.position = TempObj.GetChild(0).position;
        TempObj.GetChild(0).GetComponent<Button>().onClick.AddListener(CloseWin);
        Showxingbie();
        PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", true).transform.position = Click.position + offect;
        target.position = Click.position;
        ShowGuide(150);
        PlayAudio("jianzhu");
    }
    /// <summary>
    /// Step 12, on child 7, which GuideLudeng2 also uses. The dialogue is hidden, so no text is
    /// set. CloseWin at step 12 opens the building screen and opens the mask after a delay of 1.
    /// </summary>
    void GuideJiaHao()
    {
        Transform TempObj = this.transform.GetChild(7);
        TempObj.gameObject.SetActive(true);
        Guide_dialogue.gameObject.SetActive(false);
        Click.transform.position = TempObj.GetChild(0).position;
        TempObj.GetChild(0).GetComponent<Button>().onClick.AddListener(CloseWin);
        Showxingbie();
        PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", true).transform.position = Click.position + offect;
        target.position = Click.position;
        ShowGuide(150);

    }
    /// <summary>
    /// Step 14, on child 8. The dialogue is positioned and then hidden. CloseWin at step 14 opens
    /// CatHome and opens the step 14 mask after 700.
    /// </summary>
    public void GuideDogRuzhu()
    {
        Transform TempObj = this.transform.GetChild(8);
        TempObj.gameObject.SetActive(true);
        Guide_dialogue.position = TempObj.position;
        Guide_dialogue.gameObject.SetActive(false);
        Click.transform.position = TempObj.GetChild(0).position;
        TempObj.GetChild(0).GetComponent<Button>().onClick.AddListener(CloseWin);
        Showxingbie();
        PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", true).transform.position = Click.position + offect;
        target.position = Click.position;
        ShowGuide(150);
    }
    /// <summary>
    /// Step 15, on child 9. It calls JieSuoBtn(true, 2) before placing the effect. CloseWin at step
    /// 15 sets the step to 16 and opens the race.
    /// </summary>
    public void GuideRace()
    {
        Transform TempObj = this.transform.GetChild(9);
        TempObj.gameObject.SetActive(true);
        Guide_dialogue.position = TempObj.position;
        txt_dialogue.text = "<color=#FFFFFF00>---</color>斗狗比赛已开始，快去试试你的狗狗跑得有多快吧！";
        Click.transform.position = TempObj.GetChild(0).position;
        TempObj.GetChild(0).GetComponent<Button>().onClick.AddListener(CloseWin);
        Showxingbie();
        MonoSingletion<UIButten>.Instance.JieSuoBtn(true, 2);
        PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", true).transform.position = Click.position + offect;
        target.position = Click.position;
        ShowGuide(150);
        PlayAudio("dougou");
    }
    /// <summary>
    /// Step 16, on child 10. CloseWin at step 16 sets the step to 17 and calls SelectObj on
    /// RaceGame.UIRace.
    /// </summary>
    public void GuideRaceGame()
    {
        Transform TempObj = this.transform.GetChild(10);
        TempObj.gameObject.SetActive(true);
        Guide_dialogue.position = TempObj.position;
        txt_dialogue.text = "<color=#FFFFFF00>---</color>挑战狗狗，胜利能获得大量金币和钻石哦~";
        Click.transform.position = TempObj.GetChild(0).position;
        TempObj.GetChild(0).GetComponent<Button>().onClick.AddListener(CloseWin);
        Showxingbie();
        PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", true).transform.position = Click.position + offect;
        target.position = Click.position;
        ShowGuide(150);
        PlayAudio("tiaozhan");
    }
    /// <summary>
    /// Same child 1 layout with its own text and clip. It is public and is not among Init's cases.
    /// </summary>
    public void GuidePropGuide()
    {
        Transform TempObj = this.transform.GetChild(1);
        TempObj.gameObject.SetActive(true);
        Guide_dialogue.position = TempObj.position;
        txt_dialogue.text = "<color=#FFFFFF00>---</color>收集玩具碎片合成各种玩具逗狗狗玩耍吧！";
        Click.transform.position = TempObj.GetChild(0).position;
        TempObj.GetChild(0).GetComponent<Button>().onClick.AddListener(CloseWin);
        Showxingbie();
        PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", true).transform.position = Click.position + offect;
        target.position = Click.position;
        ShowGuide(150);
        PlayAudio("wanju");
    }
    /// <summary>
    /// Step 19, on child 12. The button is moved to follow an object in the 3D home scene, and the
    /// dialogue stays hidden.
    /// </summary>
    public void GuideShiChangPropGuide()
    {
        Transform TempObj = this.transform.GetChild(12);
        TempObj.gameObject.SetActive(true);
        Guide_dialogue.gameObject.SetActive(false);
        // Projects the scene object's world position to screen space through the home camera. The
        // z of the result is its distance from that camera.
        Vector3 worldToScreen = MonoSingletion<HomeManger>.Instance.HomeCamera.GetComponent<Camera>().WorldToScreenPoint(MonoSingletion<HomeManger>.Instance.HomeScene.Find("GuideNote/shichang").position);
        // ScreenToWorldPoint reads that same z as the distance in front of UICamera, so the depth
        // is carried over from the home camera.
        Vector3 obj_UI = MonoSingletion<HomeManger>.Instance.UICamera.ScreenToWorldPoint(worldToScreen);                 //把世界坐标转换成2D-UI坐标   
        TempObj.GetChild(0).transform.position = obj_UI;
        Click.transform.position = TempObj.GetChild(0).position;
        TempObj.GetChild(0).GetComponent<Button>().onClick.AddListener(CloseWin);
        Showxingbie();
        PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", true).transform.position = Click.position + offect;
        target.position = Click.position;
        ShowGuide(150);
    }
    /// <summary>
    /// Step 18, on child 4. CloseWin at step 18 sets the step to 19 and returns from the race to
    /// the homeland.
    /// </summary>
    public void GuidePlayDog()
    {
        Transform TempObj = this.transform.GetChild(4);
        TempObj.gameObject.SetActive(true);
        Guide_dialogue.position = TempObj.position;
        txt_dialogue.text = "<color=#FFFFFF00>---</color>狗狗有点累了，心情似乎不太好哦，快去逗逗它吧！";
        Click.transform.position = TempObj.GetChild(0).position;
        TempObj.GetChild(0).GetComponent<Button>().onClick.AddListener(CloseWin);
        Showxingbie();
        PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", true).transform.position = Click.position + offect;
        target.position = Click.position;
        ShowGuide(150);
        PlayAudio("dougougou");
    }
    /// <summary>
    /// Step 20, on child 11. The highlight and button are handled inside the panel: temp is hidden,
    /// the panel's bg holds the Guide, and the button is child 2.
    /// </summary>
    public void GuidePlayDogHint()
    {
        Transform TempObj = this.transform.GetChild(11);
        TempObj.gameObject.SetActive(true);
        // Positioned from the panel's first child and then hidden, so only the position changes.
        Guide_dialogue.position = TempObj.GetChild(0).position;
        Guide_dialogue.gameObject.SetActive(false);
        temp.gameObject.SetActive(false);

        // Projects a point under panzi through the home camera and back through UICamera, in the
        // same way as GuideShiChangPropGuide.
        Vector3 worldToScreen = MonoSingletion<HomeManger>.Instance.HomeCamera.GetComponent<Camera>().WorldToScreenPoint(MonoSingletion<HomeManger>.Instance.panzi.Find("lubiao4/chushi").position);
        Vector3 obj_UI = MonoSingletion<HomeManger>.Instance.UICamera.ScreenToWorldPoint(worldToScreen);                 //把世界坐标转换成2D-UI坐标   
        // This local hides the target field, so the shared target is not moved. The highlight
        // centres on the panel's own target with radius 70.
        var target = TempObj.Find("target").gameObject;
        target.transform.position = obj_UI;
        TempObj.Find("bg").GetComponent<Guide>().Init(target, 70);
        TempObj.GetChild(2).GetComponent<Button>().onClick.AddListener(CloseWin);
        // The click marker goes straight to the projected point, since no button here is at child
        // 0.
        Click.transform.position = obj_UI;
        Showxingbie();
        PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", true).transform.position = Click.position + offect;
    }
    /// <summary>
    /// Step 21, reusing child 4 with the dialogue hidden. CloseWin at step 21 opens the homeland
    /// and sets the step to 22.
    /// </summary>
    public void GuideLudeng()
    {
        Transform TempObj = this.transform.GetChild(4);
        TempObj.gameObject.SetActive(true);
        Guide_dialogue.position = TempObj.position;
        Guide_dialogue.gameObject.SetActive(false);
        Click.transform.position = TempObj.GetChild(0).position;
        TempObj.GetChild(0).GetComponent<Button>().onClick.AddListener(CloseWin);
        Showxingbie();
        PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", true).transform.position = Click.position + offect;
        target.position = Click.position;
        ShowGuide(150);
    }
    /// <summary>
    /// Step 22, reusing child 7 in the same way as GuideJiaHao. CloseWin at step 22 opens the
    /// building screen and the step 22 mask after a delay of 1.
    /// </summary>
    public void GuideLudeng2()//路灯2
    {
        Transform TempObj = this.transform.GetChild(7);
        TempObj.gameObject.SetActive(true);
        Guide_dialogue.gameObject.SetActive(false);
        Click.transform.position = TempObj.GetChild(0).position;
        TempObj.GetChild(0).GetComponent<Button>().onClick.AddListener(CloseWin);
        Showxingbie();
        PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", true).transform.position = Click.position + offect;
        target.position = Click.position;
        ShowGuide(150);


    }
    /// <summary>
    /// Branches on CurRole.step as it is now, not on the number passed to Init. For a step with no
    /// branch, such as 13, only the audio stop and flag reset run, and the window stays open.
    /// </summary>
    private void CloseWin()
    {
        // Stops the clip whose name PlayAudio last stored. Guides that play no audio leave an
        // earlier name in GuideAudio.
        AudioController.Instance.SoundStop(PureSingleton<DataManager>.instance.GuideAudio);
        PureSingleton<DataManager>.instance.isCloseWin = false;
        // Step 6 is advanced to 7 after the task view is shown.
        if (PureSingleton<DataManager>.instance.CurRole.step == 6)//装饰
        {
            WindowManager.GetInstance().Close<UINewPlayerGuide>();
            MonoSingletion<UIButten>.Instance.ShowTask();
            PureSingleton<DataManager>.instance.CurRole.step = 7;
            PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", false);
        }
        else if (PureSingleton<DataManager>.instance.CurRole.step == 7)//购买小狗
        {
            WindowManager.GetInstance().Close<UINewPlayerGuide>();
            MonoSingletion<UIButten>.Instance.ShowShop();
            // The step stays 7 here. The mask for the same step opens after the 700 delay, once
            // the shop has been shown.
            PureSingleton<TimerManager>.instance.doOnce<int>(700, Delay, 7);//开启图标
            PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", false);
        }
        else if (PureSingleton<DataManager>.instance.CurRole.step == 8)
        {
            WindowManager.GetInstance().Close<UINewPlayerGuide>();
            MonoSingletion<UIButten>.Instance.Showphoto();
            PureSingleton<TimerManager>.instance.doOnce<int>(700, Delay, 8);//开启图标
            PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", false);
        }
        else if (PureSingleton<DataManager>.instance.CurRole.step == 9)
        {
            WindowManager.GetInstance().Close<UINewPlayerGuide>();
            MonoSingletion<UIButten>.Instance.ShowShop();
            PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", false);
            // Step 9 leaves the step unchanged, the same as steps 7, 8 and 11.
            PureSingleton<TimerManager>.instance.doOnce<int>(700, Delay, 9);//开启图标
        }
        else if (PureSingleton<DataManager>.instance.CurRole.step == 10)
        {
            // Moved to 11 before the homeland opens, so that code run by OpenHomeland sees step
            // 11.
            PureSingleton<DataManager>.instance.CurRole.step = 11;
            WindowManager.GetInstance().Close<UINewPlayerGuide>();
            MonoSingletion<UIButten>.Instance.OpenHomeland();
            PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", false);

        }
        else if (PureSingleton<DataManager>.instance.CurRole.step == 11)
        {
            WindowManager.GetInstance().Close<UINewPlayerGuide>();
            MonoSingletion<UIButten>.Instance.ShowShop();
            PureSingleton<TimerManager>.instance.doOnce<int>(700, Delay, 11);//开启图标
            PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", false);
        }
        else if (PureSingleton<DataManager>.instance.CurRole.step == 12)
        {
            WindowManager.GetInstance().Close<UINewPlayerGuide>();
            MonoSingletion<UIHome>.Instance.OpenJianZhu();
            // A delay of 1, compared with 700 for the shop branches, before the step 12 mask
            // opens.
            PureSingleton<TimerManager>.instance.doOnce<int>(1, Delay, 12);//开启图标
            PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", false);
        }
        else if (PureSingleton<DataManager>.instance.CurRole.step == 14)
        {
            WindowManager.GetInstance().Close<UINewPlayerGuide>();
            // Unlike the other branches, this one does not call ShowEffect with false.
            MonoSingletion<UIHome>.Instance.CatHome();
            PureSingleton<TimerManager>.instance.doOnce<int>(700, Delay, 14);//开启图标
        }
        else if (PureSingleton<DataManager>.instance.CurRole.step == 15)
        {
            // Steps 15 to 18 and 21 each move CurRole.step up by one. The other branches leave it
            // unchanged.
            PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", false);
            WindowManager.GetInstance().Close<UINewPlayerGuide>();
            PureSingleton<DataManager>.instance.CurRole.step = 16;
            MonoSingletion<UIButten>.Instance.OpenRace();

        }
        else if (PureSingleton<DataManager>.instance.CurRole.step == 16)//16
        {
            PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", false);
            WindowManager.GetInstance().Close<UINewPlayerGuide>();
            PureSingleton<DataManager>.instance.CurRole.step = 17;
            MonoSingletion<RaceGame.UIRace>.Instance.SelectObj();
        }
        else if (PureSingleton<DataManager>.instance.CurRole.step == 17)//17
        {
            // Step 17 only hides the effect, closes the window and advances to 18, without opening
            // another screen.
            PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", false);
            WindowManager.GetInstance().Close<UINewPlayerGuide>();
            PureSingleton<DataManager>.instance.CurRole.step = 18;
            
        }
        else if (PureSingleton<DataManager>.instance.CurRole.step == 18)//18
        {
            PureSingleton<DataManager>.instance.CurRole.step = 19;
            PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", false);
            WindowManager.GetInstance().Close<UINewPlayerGuide>();
            MonoSingletion<RaceGame.UIRace>.Instance.ReturnHomeland();
        }
        else if (PureSingleton<DataManager>.instance.CurRole.step == 19)//19
        {
            // Step 19 opens the market through HomeManger and opens the step 19 mask after 300.
            WindowManager.GetInstance().Close<UINewPlayerGuide>();
            MonoSingletion<HomeManger>.Instance.OpenShiChang();
            PureSingleton<TimerManager>.instance.doOnce<int>(300, Delay, 19);//开启图标
            PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", false);
        }
        else if (PureSingleton<DataManager>.instance.CurRole.step == 20)//20
        {
            // Step 20 goes to the dog-fight scene and leaves the step unchanged.
            WindowManager.GetInstance().Close<UINewPlayerGuide>();
            MonoSingletion<HomeManger>.Instance.GoDouGouScene();
            PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", false);
        }
        else if (PureSingleton<DataManager>.instance.CurRole.step == 21)//21  安装灯笼
        {
            WindowManager.GetInstance().Close<UINewPlayerGuide>();
            MonoSingletion<UIButten>.Instance.OpenHomeland();
            PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", false);
            PureSingleton<DataManager>.instance.CurRole.step = 22;
        }
        else if (PureSingleton<DataManager>.instance.CurRole.step == 22)//22  购买灯笼  
        {
            WindowManager.GetInstance().Close<UINewPlayerGuide>();
            MonoSingletion<UIHome>.Instance.OpenJianZhu();
            PureSingleton<TimerManager>.instance.doOnce<int>(1, Delay, 22);//开启图标
            PureSingleton<EffectAction>.instance.ShowEffect("yindaodianji", false);
        }
    }
    /// <summary>
    /// Called back by TimerManager.doOnce with the step given when it was scheduled, and passes
    /// that step to OpenUINewPlayerMask.
    /// </summary>
    private void Delay(int step)
    {
        MonoSingletion<UIButten>.Instance.OpenUINewPlayerMask(step);
    }
}
