/*
 * Share panel built on the ShareSDK component found on the "Launcher" object. Init subscribes to
 * its share results and wires close, QQ and WeChat buttons by child index. Each share sends the
 * same title, text and persistent-data image path to one platform. A successful share result
 * closes the window, while failure or cancel leaves it open. The auth and user-info handlers write
 * their outcome to the message label.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class UIShare : BaseWnd
{
    public Text message;
    cn.sharesdk.unity3d.ShareSDK shareSdk;

    string ShareImage;
    DBItem _DBItem;
    /// <summary>
    /// 通过指令获取的
    /// </summary>
    /// <param name="dBItem"></param>
    public void Init(DBItem dBItem = null)
    {
        _DBItem = dBItem;
        shareSdk = GameObject.Find("Launcher").GetComponent<cn.sharesdk.unity3d.ShareSDK>();
        // Each Init call adds another subscription to shareHandler.
        shareSdk.shareHandler += ShareResultHandler;


        // Buttons are located by child index 0, 2 and 3, so reordering the prefab's children
        // changes which action each button triggers.
        transform.GetChild(0).GetComponent<Button>().onClick.AddListener(CloseWin);
        transform.GetChild(2).GetComponent<Button>().onClick.AddListener(ShareQQ);
        transform.GetChild(3).GetComponent<Button>().onClick.AddListener(ShareWechat);
    }

    public override void CloseWin()
    {
        WindowManager.GetInstance().Close<UIShare>();
    }

    private void Copy2SDpath()//复制分享图片到手机路径
    {
        // The image is written only once: if share.png already exists, or the "share" resource
        // does not load as a Texture2D, nothing is written.
        string path = Application.persistentDataPath + "/share.png";
        if (!File.Exists(path))
        {
            Texture2D slicedimg = Resources.Load("share") as Texture2D;
            if (slicedimg != null)
            {
                File.WriteAllBytes(path, slicedimg.EncodeToPNG());
            }
        }
    }

    void ShareWechat()
    {
        string path = Application.persistentDataPath + "/1111.png";
        cn.sharesdk.unity3d.ShareContent content = new cn.sharesdk.unity3d.ShareContent();
        content.SetTitle("二狗部落");
        content.SetText("快来和我一起玩这个游戏吧！");
        if (File.Exists(path))
        {
            content.SetImagePath(path);
        }
        else
        {
            content.SetImagePath(path);
        }
        content.SetTitleUrl("http://www.game-studio.example/");
        content.SetSiteUrl("http://www.mob.com");
        // Both share methods use share type 2 and differ only in the target platform.
        content.SetShareType(2);
        shareSdk.ShareContent(cn.sharesdk.unity3d.PlatformType.WeChat, content);//微信
    }
    void ShareQQ()
    {
        string path = Application.persistentDataPath + "/1111.png";
        cn.sharesdk.unity3d.ShareContent content = new cn.sharesdk.unity3d.ShareContent();
        content.SetTitle("二狗部落");
        content.SetText("快来和我一起玩这个游戏吧！");
        if (File.Exists(path))
        {
            content.SetImagePath(path);
        }
        else
        {
            content.SetImagePath(path);
        }
        content.SetTitleUrl("http://www.game-studio.example/");
        content.SetSiteUrl("http://www.mob.com");
        content.SetShareType(2);
        shareSdk.ShareContent(cn.sharesdk.unity3d.PlatformType.QQ, content);//QQ
    }

    void ShareResultHandler(int reqID, cn.sharesdk.unity3d.ResponseState state, cn.sharesdk.unity3d.PlatformType type, Hashtable result)
    {
        // Every result is logged, whatever its state.
        VungleAd.GetInstance().DebugLog("分享结果回调" + result + "    " + result.ToString());
        // Only a successful share closes the window.
        if (state == cn.sharesdk.unity3d.ResponseState.Success)
        {
            WindowManager.GetInstance().Close<UIShare>();
        }
    }
    void AuthResultHandler(int reqID, cn.sharesdk.unity3d.ResponseState state, cn.sharesdk.unity3d.PlatformType type, Hashtable result)
    {
        if (state == cn.sharesdk.unity3d.ResponseState.Success)
        {
            this.message.text = "authorize success !";
            // After a successful authorization, user info is requested for the same platform; its
            // result is handled by GetUserInfoResultHandler.
            this.shareSdk.GetUserInfo(type);
            return;
        }
        if (state == cn.sharesdk.unity3d.ResponseState.Fail)
        {
            // Failure text is built from the error_code and error_msg entries of the result table.
            this.message.text = "fail! error code = " + result["error_code"] + "; error msg = " + result["error_msg"];
            return;
        }
        if (state == cn.sharesdk.unity3d.ResponseState.Cancel)
        {
            this.message.text = "cancel !";
        }
    }

    void GetUserInfoResultHandler(int reqID, cn.sharesdk.unity3d.ResponseState state, cn.sharesdk.unity3d.PlatformType type, Hashtable result)
    {
        if (state == cn.sharesdk.unity3d.ResponseState.Success)
        {
            // Only a successful QQ result is shown, as JSON; success on any other platform changes
            // nothing.
            if (type == cn.sharesdk.unity3d.PlatformType.QQ)
            {
                this.message.text = MiniJSON.jsonEncode(result);
                return;
            }
            return;
        }
        else if (state == cn.sharesdk.unity3d.ResponseState.Fail)
        {
            this.message.text = "fail! error code = " + result["error_code"] + "; error msg = " + result["error_msg"];
            return;
        }
        if (state == cn.sharesdk.unity3d.ResponseState.Cancel)
        {
            this.message.text = "cancel !";
        }
    }
}
