// Stand-in for ShareSDK for Unity (cn.sharesdk.unity3d, sign-in and share): the signed-in user comes from the environment variable SHARESDK_USER; a share is only printed.
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    public enum PlatformType
    {
        Unknown = 0,
        WeChat = 22,
        WeChatMoments = 23,
        QQ = 24
    }

    public enum ResponseState
    {
        Success = 1,
        Fail = 2,
        Cancel = 3
    }

    public enum ContentType
    {
        Webpage = 4
    }

    /// <summary>
    /// What to share; kept as the SDK keeps it, in a table of named values.
    /// </summary>
    public class ShareContent
    {
        private readonly Hashtable content = new Hashtable();

        public void SetText(string text)
        {
            content["text"] = text;
        }

        public void SetTitle(string title)
        {
            content["title"] = title;
        }

        public void SetImagePath(string imagePath)
        {
            content["imagePath"] = imagePath;
        }

        public void SetImageUrl(string imageUrl)
        {
            content["imageUrl"] = imageUrl;
        }

        public void SetUrl(string url)
        {
            content["url"] = url;
        }

        public void SetShareType(int shareType)
        {
            content["type"] = shareType;
        }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(content);
        }
    }

    public class ShareSDK : MonoBehaviour
    {
        public delegate void EventHandler(int reqID, ResponseState state, PlatformType type, Hashtable result);

        public EventHandler authHandler;

        public EventHandler showUserHandler;

        /// <summary>
        /// Platforms signed in during this run.
        /// </summary>
        private static readonly List<PlatformType> authorized = new List<PlatformType>();

        private static int reqID;

        public int Authorize(PlatformType platform)
        {
            return Answer(authHandler, platform);
        }

        public int GetUserInfo(PlatformType platform)
        {
            return Answer(showUserHandler, platform);
        }

        public bool IsAuthorized(PlatformType platform)
        {
            return authorized.Contains(platform);
        }

        public void CancelAuthorize(PlatformType platform)
        {
            authorized.Remove(platform);
        }

        public bool IsClientValid(PlatformType platform)
        {
            return true;
        }

        public int ShareContent(PlatformType platform, ShareContent content)
        {
            Debug.Log("[ShareSDK] share " + platform + " " + content);
            return ++reqID;
        }

        public int ShowPlatformList(PlatformType[] platforms, ShareContent content, int x, int y)
        {
            return ++reqID;
        }

        /// <summary>
        /// Answers at once: Success with the user of SHARESDK_USER (JSON with openid, nickname,
        /// sex), or Fail when it is unset.
        /// </summary>
        private int Answer(EventHandler handler, PlatformType platform)
        {
            int id = ++reqID;
            string user = Environment.GetEnvironmentVariable("SHARESDK_USER");
            Hashtable result = new Hashtable();
            ResponseState state;
            if (string.IsNullOrEmpty(user))
            {
                state = ResponseState.Fail;
                result["msg"] = "SHARESDK_USER is not set";
                result["stack"] = string.Empty;
            }
            else
            {
                state = ResponseState.Success;
                foreach (KeyValuePair<string, object> pair in JsonConvert.DeserializeObject<Dictionary<string, object>>(user))
                {
                    result[pair.Key] = pair.Value;
                }
                if (!authorized.Contains(platform))
                {
                    authorized.Add(platform);
                }
            }
            if (handler != null)
            {
                handler(id, state, platform, result);
            }
            return id;
        }
    }

    /// <summary>
    /// The SDK's JSON helper.
    /// </summary>
    public class MiniJSON
    {
        public static string jsonEncode(object json)
        {
            return JsonConvert.SerializeObject(json);
        }
    }
}
