/*
 * Loads quick-reply entries from a downloaded JSON config, or from the bundled config/replyInfo
 * asset when that config is empty, and groups them by their "target" value. Each target keeps a
 * list of image entries, from which GetCellInfo returns a random one. Each target also keeps a
 * single text, which GetTypeThoughName maps back to the target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class QuicklyReplayManager
{
    public static Dictionary<string, List<QuicklyReplyImageInfo>> imageArray = new Dictionary<string, List<QuicklyReplyImageInfo>>();
    private static Dictionary<string, string> textArray = new Dictionary<string, string> ();

    public static bool LoadConfigInfo()
    {
        string configStr = ToolScript.ReadText(AllTempData.sInstance.quicklyConfigPath);

        if (string.IsNullOrEmpty(configStr))
        {
            configStr = (Resources.Load("config/replyInfo") as TextAsset).text;
        }

        LoadInfoToData(configStr);
        return true;
    }

    private static void LoadInfoToData(string info)
    {
        // Only imageArray is cleared; textArray keeps targets from earlier loads until they are
        // overwritten.
        imageArray.Clear();

        Hashtable all = MiniJSON.jsonDecode(info) as Hashtable;

        ArrayList arr = all["info"] as ArrayList;

        Hashtable ht;

        for (int i = 0, count = arr.Count; i < count; i++)
        {
            ht = arr[i] as Hashtable;

            string type = Factory.GetInfo(ht, "target");

            if (imageArray.ContainsKey(type))
            {
                imageArray[type].Add(new QuicklyReplyImageInfo(ht));     
            }
            else
            {
                imageArray.Add(type, new List<QuicklyReplyImageInfo>() { new QuicklyReplyImageInfo(ht) });
            }

            // With several entries for one target, the text of the last entry is the one kept.
            if (textArray.ContainsKey(type))
            {
                textArray[type] = Factory.GetInfo(ht, "text");
            }
            else
            {
                textArray.Add(type, Factory.GetInfo(ht, "text"));
            }
        }
    }
 
    /// <summary>
    /// Returns null for an unknown target or one whose list is empty.
    /// </summary>
    public static QuicklyReplyImageInfo GetCellInfo(string type)
    {
        if (imageArray.ContainsKey(type))
        {
            return GetRandomInfo(imageArray[type]);
        }
        return null;
    }

    private static QuicklyReplyImageInfo GetRandomInfo(List<QuicklyReplyImageInfo> arr)
    {
        int count = arr.Count;

        if (count <= 0)
        {
            return null;
        }

        int randomIndex = Random.Range(0, count);

        return arr[randomIndex];
    }

    /// <summary>
    /// Returns the first target whose text matches exactly, in dictionary enumeration order, or an
    /// empty string when none does.
    /// </summary>
    public static string GetTypeThoughName(string text)
    {
        string type = string.Empty;

        foreach (KeyValuePair<string, string> pair in textArray)
        {
            if (pair.Value == text)
            {
                type = pair.Key;
                break;
            }
        }

        return type;
    }

    /// <summary>
    /// Returns a copy, so callers cannot change textArray through it.
    /// </summary>
    public static Dictionary<string, string> GetTextArrayDic()
    {
        Dictionary<string, string> tempArr = new Dictionary<string,string>();

        foreach (KeyValuePair<string, string> pair in textArray)
        {
            tempArr.Add(pair.Key, pair.Value);
        }

        return tempArr;
    }
}
