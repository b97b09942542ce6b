/*
 * Loads share image URLs from the downloaded share-image config or from the bundled
 * config/shareImage asset. The plain list comes from "urlList" and a story-id-to-URL map from
 * "storyUrlList". Each of the two has a getter that falls back to a fixed default URL.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class ShareImageManager {

    public static List<string> shareImageList = new List<string>();
    public static Dictionary<string, string> shareStoryImageList = new Dictionary<string, string>();

    public static bool LoadConfigInfo()
    {
        string configStr = ToolScript.ReadText(AllTempData.sInstance.shareImageConfigPath);

        if (string.IsNullOrEmpty(configStr))
        {
            configStr = (Resources.Load("config/shareImage") as TextAsset).text;
        }

        LoadInfoToData(configStr);
        return true;

    }

    private static void LoadInfoToData(string info)
    {
        // Only the plain list is cleared; the story map keeps earlier ids, and for a repeated id
        // the first URL stays.
        shareImageList.Clear();

        Hashtable all = MiniJSON.jsonDecode(info) as Hashtable;

        ArrayList arr = all["urlList"] as ArrayList;

        for (int i = 0, count = arr.Count; i < count; i++)
        {
            shareImageList.Add(arr[i] as string);
        }

        arr = all["storyUrlList"] as ArrayList;

        for (int i = 0, count = arr.Count; i < count; i++)
        {
            Hashtable temp = arr[i] as Hashtable;

            if (!shareStoryImageList.ContainsKey(Factory.GetInfo(temp,"id")))
            {
                shareStoryImageList.Add(Factory.GetInfo(temp, "id"), Factory.GetInfo(temp, "url"));
            }
        }      
    }

    /// <summary>
    /// Random.Range with int bounds excludes the maximum, so an empty list gives index 0, which
    /// fails the bounds check and yields the default.
    /// </summary>
    public static string GetRandomShareInfo()
    {
        int randomIndex = Random.Range(0, shareImageList.Count);

        if (randomIndex < shareImageList.Count)
        {
            return shareImageList[randomIndex];
        }

        return "http://cdn.example/share/icon.png";
    }

    public static string GetStoryShareInfo(string storyId)
    {
        if (shareStoryImageList.ContainsKey(storyId))
        {
            return shareStoryImageList[storyId];
        }

        return "http://cdn.example/share/icon.png";
    }

}
