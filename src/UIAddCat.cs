/*
 * A popup that shows a newly obtained dog. Init starts the zhuanpan effect, spawns the dog's model
 * at the note node and grows it in, fills in the name, and wires the OK and share buttons. The
 * share button opens the ShareSDK platform list. A successful share result, like the OK button,
 * runs CloseWin, which undoes what Init set up.
 */
using System.Collections;
using cn.sharesdk.unity3d;
using DG.Tweening;
using PSDK;
using UnityEngine;
using UnityEngine.UI;

public class UIAddCat : BaseWnd
{
    public Text message;

    ShareSDK shareSdk;

    /// <summary>
    /// World position where Init places the zhuanpan effect.
    /// </summary>
    Vector3 position = new Vector3(-20.53f, 1.24f, -0.48f);

    bool isGuide = false;
    private int closeNum = 0;

    Button Btn_OK;
    Button Btn_Share;
    Button Btn_Get;
    private GameObject model;

    private DBItem _dBItem;

    MyAtlasManager sprites = MyAtlasManager.Instance();

    Sprite sprite;

    /// <summary>
    /// Must run before the buttons are used, because it finds the ShareSDK component on the
    /// Launcher object that OnShareClick and CloseWin both use. Returns this so calls can be
    /// chained.
    /// </summary>
    public UIAddCat Init(DBItem dBItem, int closeNum = 0, bool isGuide = false)
    {
        shareSdk = GameObject.Find("Launcher").GetComponent<ShareSDK>();
        _dBItem = dBItem;
        this.closeNum = closeNum;
        this.isGuide = isGuide;

        //播放特效
        PureSingleton<EffectAction>.instance.ShowEffect("zhuanpan", true).transform.position = position;

        Btn_OK = transform.Find("Btn_OK").GetComponent<Button>();
        Transform treeNode = transform.Find("note");
        // The model prefab is loaded from Resources at DogModel/ followed by the item's CfgId.
        model = GameObject.Instantiate(Resources.Load<GameObject>("DogModel/" + dBItem.CfgId));
        model.transform.position = treeNode.position;
        model.transform.localScale = Vector3.one;
        model.transform.Rotate(new Vector3(0, 220, 0));
        // Grows the model from scale 1 to 15 over one second; OutBack overshoots slightly before
        // settling.
        model.transform.DOScale(Vector3.one * 15, 1).SetEase(Ease.OutBack);

        transform.Find("txt_itemName").GetComponent<Text>().text = dBItem.ItemName;
        Btn_Share = transform.Find("Btn_Share").GetComponent<Button>();
        // Btn_Get is taken as the fourth child by index, so the sibling order under this window
        // matters.
        Btn_Get = transform.GetChild(3).GetComponent<Button>();

        Btn_OK.onClick.AddListener(CloseWin);
        Btn_Share.onClick.AddListener(OnShareClick);
        // Adds a handler on every Init and CloseWin removes it; only a successful share closes the
        // window.
        shareSdk.shareHandler += ShareResultHandler;
        return this;
    }

    //抽卡分享
    public void OnShareClick()
    {
        ShareContent content = new ShareContent();

        content.SetTitle("游戏测试");
        content.SetText("快来和我一起玩这个游戏吧！");
        content.SetImageUrl("http://pic37.nipic.com/20140113/8800276_184927469000_2.png");
        content.SetTitleUrl("http://www.game-share.example/");
        content.SetShareType((int)ContentType.Image);

        shareSdk.ShowPlatformList(null, content, 100, 100);
    }
    /// <summary>
    /// Receives each share result while subscribed, from Init until CloseWin.
    /// </summary>
    void ShareResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        MonoSingletion<VungleAd>.GetInstance().DebugLog("分享结果回调" + result + "    " + result.ToString());
        switch (state)
        {
            case ResponseState.Success:
                {
                    CloseWin();
                    break;
                }
            case ResponseState.Fail:
                {
                    break;
                }
            default:
                break;
        }
    }

    /// <summary>
    /// 关闭窗口
    /// </summary>
    public override void CloseWin()
    {
        // Also closes the Black overlay and stops the zhuanpan effect and share handler started in
        // Init.
        AudioController.Instance.SoundPlay("CloseWin", 1f);
        // Unsubscribing keeps a later share result from calling CloseWin again on this window.
        shareSdk.shareHandler -= ShareResultHandler;
        // The model was instantiated without a parent in Init, so it has to be destroyed here
        // explicitly.
        GameObject.Destroy(model);
        WindowManager.GetInstance().Close<Black>();
        WindowManager.GetInstance().Close<UIAddCat>();

        //关闭特效
        PureSingleton<EffectAction>.instance.ShowEffect("zhuanpan", false);
    }

    /// <summary>
    /// Loads the sprite named by the cfgid from DogSpriteAtlas, keeps it in the sprite field and
    /// also returns it.
    /// </summary>
    private Sprite LoadSprite(int cfgid)
    {
        sprite = sprites.LoadSprite("DogSpriteAtlas", cfgid.ToString());
        return sprite;
    }
}
