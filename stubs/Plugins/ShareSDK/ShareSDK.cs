// Stand-in for ShareSDK (the sign-in and share service): every call is logged and answered with success through the set handler on the next frame.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    public class ShareSDK : MonoBehaviour
    {
        public delegate void EventHandler(int reqID, ResponseState state, PlatformType type, Hashtable data);

        public EventHandler authHandler;
        public EventHandler shareHandler;
        public EventHandler showUserHandler;

        int reqID;
        bool ssoDisabled;
        readonly HashSet<PlatformType> authorized = new HashSet<PlatformType>();

        public void DisableSSO(bool disable)
        {
            ssoDisabled = disable;
            Debug.Log("[ShareSDK] DisableSSO(" + disable + ")");
        }

        public int Authorize(PlatformType platform)
        {
            int id = ++reqID;
            Debug.Log("[ShareSDK] Authorize(" + platform + ") reqID=" + id);
            authorized.Add(platform);
            // Nothing is sent to a platform. The stub marks the platform authorized at once and
            // answers Success one frame later with made-up auth info. The real SDK reports
            // Success, Fail or Cancel as the user and the platform respond.
            StartCoroutine(Answer(authHandler, id, platform, GetAuthInfo(platform)));
            return id;
        }

        public void CancelAuthorize(PlatformType platform)
        {
            Debug.Log("[ShareSDK] CancelAuthorize(" + platform + ")");
            authorized.Remove(platform);
        }

        public Hashtable GetAuthInfo(PlatformType platform)
        {
            Debug.Log("[ShareSDK] GetAuthInfo(" + platform + ")");
            Hashtable info = new Hashtable();
            if (authorized.Contains(platform))
            {
                info["userID"] = UserId(platform);
                info["token"] = platform.ToString().ToLower() + "_token_1";
            }
            return info;
        }

        public int GetUserInfo(PlatformType platform)
        {
            int id = ++reqID;
            Debug.Log("[ShareSDK] GetUserInfo(" + platform + ") reqID=" + id);
            authorized.Add(platform);
            StartCoroutine(Answer(showUserHandler, id, platform, UserInfo(platform)));
            return id;
        }

        public int ShareContent(PlatformType platform, ShareContent content)
        {
            int id = ++reqID;
            Debug.Log("[ShareSDK] ShareContent(" + platform + ", " + content + ") reqID=" + id);
            // The content is only logged. The real SDK posts it or opens the platform's share
            // screen and may answer Fail or Cancel, but here the handler always gets Success with
            // null data.
            StartCoroutine(Answer(shareHandler, id, platform, null));
            return id;
        }

        public int ShowShareContentEditor(PlatformType platform, ShareContent content)
        {
            int id = ++reqID;
            Debug.Log("[ShareSDK] ShowShareContentEditor(" + platform + ", " + content + ") reqID=" + id);
            StartCoroutine(Answer(shareHandler, id, platform, null));
            return id;
        }

        IEnumerator Answer(EventHandler handler, int id, PlatformType platform, Hashtable data)
        {
            yield return null;
            Debug.Log("[ShareSDK] answer reqID=" + id + " " + platform + ": " + ResponseState.Success);
            if (handler != null)
                handler(id, ResponseState.Success, platform, data);
        }

        static string UserId(PlatformType platform)
        {
            return platform.ToString().ToLower() + "_user_1";
        }

        // The fields the caller reads for each platform.
        static Hashtable UserInfo(PlatformType platform)
        {
            string user = UserId(platform);
            string head = "https://sharesdk.example/" + user + ".jpg";
            Hashtable info = new Hashtable();
            switch (platform)
            {
                case PlatformType.SinaWeibo:
                    info["id"] = user;
                    info["screen_name"] = user;
                    info["gender"] = "m";
                    info["avatar_large"] = head;
                    break;
                case PlatformType.WeChat:
                    info["openid"] = user;
                    info["nickname"] = user;
                    info["sex"] = 1;
                    info["headimgurl"] = head;
                    break;
                case PlatformType.QQ:
                    info["nickname"] = user;
                    info["gender"] = "男";
                    info["figureurl_qq_2"] = head;
                    break;
                default:
                    info["nickname"] = user;
                    break;
            }
            return info;
        }
    }

    public enum PlatformType
    {
        SinaWeibo = 1,
        QZone = 6,
        WeChat = 22,
        WeChatMoments = 23,
        QQ = 24,
    }

    public enum ResponseState
    {
        Success = 1,
        Fail = 2,
        Cancel = 3,
    }

    public class ShareContent
    {
        Hashtable shareParams = new Hashtable();

        public void SetTitle(string title) { shareParams["title"] = title; }
        public void SetText(string text) { shareParams["text"] = text; }
        public void SetUrl(string url) { shareParams["url"] = url; }
        public void SetImageUrl(string imageUrl) { shareParams["imageUrl"] = imageUrl; }
        public void SetImagePath(string imagePath) { shareParams["imagePath"] = imagePath; }
        public void SetTitleUrl(string titleUrl) { shareParams["titleUrl"] = titleUrl; }
        public void SetSite(string site) { shareParams["site"] = site; }
        public void SetSiteUrl(string siteUrl) { shareParams["siteUrl"] = siteUrl; }
        public void SetComment(string comment) { shareParams["comment"] = comment; }
        public void SetShareType(int shareType) { shareParams["type"] = shareType; }

        public override string ToString()
        {
            List<string> parts = new List<string>();
            foreach (DictionaryEntry entry in shareParams)
                parts.Add(entry.Key + "=" + entry.Value);
            parts.Sort();
            return "{" + string.Join(", ", parts) + "}";
        }
    }
}
