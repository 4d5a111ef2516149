// Stand-in for the ShareSDK plug-in (cn.sharesdk.unity3d): sign-in and share answer at once, with the user id from a setting.
using System;
using System.Collections;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    public enum PlatformType { WeChat = 22, QQ = 24 }

    public enum ResponseState { Begin, Success, Fail, Cancel }

    public class ContentType
    {
        public const int Image = 2;
        public const int Webpage = 4;
    }

    // What a share carries; the share's answer hands these fields back.
    public class ShareContent
    {
        internal Hashtable fields = new Hashtable();
        public void SetTitle(string title) { fields["title"] = title; }
        public void SetText(string text) { fields["text"] = text; }
        public void SetImagePath(string imagePath) { fields["imagePath"] = imagePath; }
        public void SetImageUrl(string imageUrl) { fields["imageUrl"] = imageUrl; }
        public void SetTitleUrl(string titleUrl) { fields["titleUrl"] = titleUrl; }
        public void SetSite(string site) { fields["site"] = site; }
        public void SetSiteUrl(string siteUrl) { fields["siteUrl"] = siteUrl; }
        public void SetUrl(string url) { fields["url"] = url; }
        public void SetComment(string comment) { fields["comment"] = comment; }
        public void SetMusicUrl(string musicUrl) { fields["musicUrl"] = musicUrl; }
        public void SetShareType(int shareType) { fields["type"] = shareType; }
    }

    // Every handler is called synchronously from the call that starts the request.
    public class ShareSDK : MonoBehaviour
    {
        public delegate void EventHandler(int reqID, ResponseState state, PlatformType type, Hashtable data);

        public EventHandler authHandler;
        public EventHandler shareHandler;
        public EventHandler showUserHandler;

        // The signed-in user's id (setting SHARESDK_USER_ID); empty or null makes authorisation fail.
        public static string UserId { get; set; } = Environment.GetEnvironmentVariable("SHARESDK_USER_ID");

        int reqID;

        // Success with the user id, or Fail with an error when there is none.
        int Answer(EventHandler handler, PlatformType platform)
        {
            bool ok = !string.IsNullOrEmpty(UserId);
            Hashtable data = ok ? GetAuthInfo(platform) : new Hashtable { ["error_code"] = 1, ["error_msg"] = "no user id" };
            handler?.Invoke(++reqID, ok ? ResponseState.Success : ResponseState.Fail, platform, data);
            return reqID;
        }

        public int Authorize(PlatformType platform) { return Answer(authHandler, platform); }

        public int GetUserInfo(PlatformType platform) { return Answer(showUserHandler, platform); }

        public Hashtable GetAuthInfo(PlatformType platform) { return new Hashtable { ["userID"] = UserId ?? "" }; }

        public int ShareContent(PlatformType platform, ShareContent content)
        {
            shareHandler?.Invoke(++reqID, ResponseState.Success, platform, new Hashtable(content.fields));
            return reqID;
        }

        // The player "picks" the first platform listed (QQ when none is).
        public int ShowPlatformList(PlatformType[] platforms, ShareContent content, int x, int y)
        {
            return ShareContent(platforms != null && platforms.Length > 0 ? platforms[0] : PlatformType.QQ, content);
        }
    }
}

// ShareSDK's JSON helper (global namespace, as the plug-in ships it).
public class MiniJSON
{
    static readonly System.Text.Json.JsonSerializerOptions options = new System.Text.Json.JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    public static string jsonEncode(object json) { return System.Text.Json.JsonSerializer.Serialize(json, options); }
}
