/*
 * Settings window with two toggles, background music and sound effects. Each toggle is a button
 * whose child 1 stands for on and child 0 for off. Init closes the notice and ranking windows and
 * clears the main-menu flag. InitSound keeps only the child that matches the saved flag and
 * records its index in bgNum or SouNum; then the buttons are wired. Each click plays that child's
 * animator forward or backward based on the index and current flag, then flips the flag on the
 * current role. The music toggle also pauses or restarts the "bg" track.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISet : BaseWnd
{
    private Button Btn_Music;
    private Button Btn_soundEffect;
    private Transform UICanvas;
    private Transform bgMusic;
    private int bgNum;
    private Transform SoundMusic;
    private int SouNum;
    private Animator AnibgMu;
    private Animator AniSou;
    private GameObject Musicimage;
    public UISet Init() 
    {
        WindowManager.GetInstance().Close<UINotice>();
        WindowManager.GetInstance().Close<UIRankings>();
        MonoSingletion<UIButten>.GetInstance().isShowMuen = false;
        UICanvas = GameObject.Find("UICanvas").transform;
        Btn_Music = transform.Find("Btn_bgMusic").GetComponent<Button>();
        Btn_soundEffect = transform.Find("Btn_SoundMusic").GetComponent<Button>();
        // Must run before the Animator lookups, because it assigns bgMusic and SoundMusic.
        InitSound();
        AnibgMu = bgMusic.GetComponent<Animator>();
        AniSou = SoundMusic.GetComponent<Animator>();
        Btn_Music.onClick.AddListener(PlayMusic);
        Btn_soundEffect.onClick.AddListener(PlaysoundEffect);
        transform.Find("Btn_close").GetComponent<Button>().onClick.AddListener(CloseWin);
        return this;
    }
    /// <summary>
    /// The child that does not match the saved flag is hidden and never re-shown by this window.
    /// The remaining child becomes the animated one.
    /// </summary>
    private void InitSound()
    {
        if (PureSingleton<DataManager>.instance.CurRole.isplaymusic == true)
        {
            transform.Find("Btn_bgMusic").GetChild(0).gameObject.SetActive(false);
            bgMusic = transform.Find("Btn_bgMusic").GetChild(1);
            bgNum = 1;
        }
        else
        {
            transform.Find("Btn_bgMusic").GetChild(1).gameObject.SetActive(false);
            bgMusic = transform.Find("Btn_bgMusic").GetChild(0);
            bgNum = 0;
        }
        if (PureSingleton<DataManager>.instance.CurRole.issoundeffect == true)
        {
            transform.Find("Btn_SoundMusic").GetChild(0).gameObject.SetActive(false);
            SoundMusic = transform.Find("Btn_SoundMusic").GetChild(1);
            SouNum = 1;
        }
        else
        {
            transform.Find("Btn_SoundMusic").GetChild(1).gameObject.SetActive(false);
            SoundMusic = transform.Find("Btn_SoundMusic").GetChild(0);
            SouNum = 0;
        }
    }
    public void PlaysoundEffect() 
    {
        // With the on-child (SouNum 1), the flag being on plays forward; with the off-child the
        // direction is reversed. For example, sound on at open gives SouNum 1: the first click
        // plays forward and clears the flag, and the second click plays backward.
        if (SouNum == 0)
        {
            if (PureSingleton<DataManager>.instance.CurRole.issoundeffect)
            {
                PlayAni(-1, AniSou);
            }
            else
            {
                PlayAni(1, AniSou);
            }
        }
        else
        {
            if (PureSingleton<DataManager>.instance.CurRole.issoundeffect)
            {
                PlayAni(1, AniSou);
            }
            else
            {
                PlayAni(-1, AniSou);
            }
        }
        // Both SouNum branches assign the same value, so the net effect is that issoundeffect is
        // flipped.
        if (PureSingleton<DataManager>.instance.CurRole.issoundeffect)
        {
            AniSou.enabled = true;
            if (SouNum == 0)
            {
                PureSingleton<DataManager>.instance.CurRole.issoundeffect = false;
            }
            else
            {
                PureSingleton<DataManager>.instance.CurRole.issoundeffect = false;
            }
        }
        else
        {
            if (SouNum == 0)
            {
                PureSingleton<DataManager>.instance.CurRole.issoundeffect = true;
            }
            else
            {
                PureSingleton<DataManager>.instance.CurRole.issoundeffect = true;
            }
        }
    }
    public void PlayMusic() 
    {
        // Same direction rule as PlaysoundEffect, based on bgNum and isplaymusic.
        if (bgNum == 0)
        {
            if (PureSingleton<DataManager>.instance.CurRole.isplaymusic)
            {
                PlayAni(-1, AnibgMu);
            }
            else
            {
                PlayAni(1, AnibgMu);
            }
        }
        else
        {
            if (PureSingleton<DataManager>.instance.CurRole.isplaymusic)
            {
                PlayAni(1, AnibgMu);
            }
            else
            {
                PlayAni(-1, AnibgMu);
            }
        }
        // Unlike the sound-effect toggle, this applies the change to AudioController as well as to
        // the flag.
        if (PureSingleton<DataManager>.instance.CurRole.isplaymusic)
        {
            AnibgMu.enabled = true;
            AudioController.Instance.BGMPause();
            PureSingleton<DataManager>.instance.CurRole.isplaymusic = false;
        }
        else
        {
            AudioController.Instance.BGMPlay("bg", 1);
            PureSingleton<DataManager>.instance.CurRole.isplaymusic = true;
        }
    }
    public override void CloseWin()
    {
        AudioController.Instance.SoundPlay("CloseWin");
        MonoSingletion<UIButten>.GetInstance().isShowMuen = true;
        WindowManager.GetInstance().Close<UISet>();
    }
    /// <summary>
    /// Opens a dimmed background, then the id card window under UICanvas, and scales the card in
    /// through WinPopout.
    /// </summary>
    private void Identity() 
    {
        WindowManager.GetInstance().Open<UIFewBlackBG>(UICanvas);
        UIIdCard idCard = WindowManager.GetInstance().Open<UIIdCard>(UICanvas).Init();
        WinPopout.GetInstance().WinDoScale<Transform>(idCard.transform);
    }
    //控制动画播放方向
    private void PlayAni(float speed, Animator ani)
    {
        // A null animator is skipped silently.
        if (ani != null)
        {
            ani.enabled = true;
            AnimatorClipInfo[] myAniInfo = ani.GetCurrentAnimatorClipInfo(0);
            // With no clip info the default struct is used; its clip is null, so nothing is played.
            AnimatorClipInfo myAni = new AnimatorClipInfo();
            if (myAniInfo.Length > 0)
            {
                myAni = myAniInfo[0];
            }
            // A negative speed starts at normalized time 1, so speed -1 runs the clip from its end
            // back to its start; a positive speed starts at 0.
            ani.StartPlayback();
            ani.speed = speed;
            if (myAni.clip != null)
            {
                ani.Play(myAni.clip.name, 0, speed < 0 ? 1 : 0);
            }
        }
    }
}
