/*
 * Tracks which onboarding guides the user has already seen. The record is a map of guide key to
 * state string, persisted through AllTempData.SaveData. CheckGuid asks CanShowGuide whether the
 * current window's guide is due and opens the tip window. GetGuide chooses the guide content for
 * the same WindowManager.CurrentState, and SetGuidState marks it seen, so all three must agree on
 * the window-to-key mapping. LoadGuideInfo must fill GuidDic and the two random pools before
 * GetGuide runs. stateList must already hold every key that is read, or the indexer throws.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public static class GuideManager
{
    /// <summary>
    /// A value of "0" means not yet shown and "1" means shown. The "I" key steps through "0", "1"
    /// and "2".
    /// </summary>
    public static Dictionary<string, string> stateList = new Dictionary<string, string>();
    
    /// <summary>
    /// The getter joins entries as key:value pairs separated by commas, for example
    /// "welcome:0,game:1". The setter parses that form back. Keys and values therefore cannot
    /// contain ':' or ','. A duplicate key, or a piece without a colon, makes the setter throw.
    /// </summary>
    public static string NowShowState
    {
        get
        {
            string t = string.Empty;
            foreach (var item in stateList)
            {
                t += item.Key + ":" + item.Value + ",";
            }
            // Drops the trailing comma left by the loop; this index is only valid when the map has
            // at least one entry.
            t = t.Remove(t.Length - 1, 1);
            return t;
        }
        set
        {
            stateList.Clear();
            string[] t = value.Split(',');
            for (int i = 0, max = t.Length; i < max; i++)
            {
                string[] tt = t[i].Split(':');
                stateList.Add(tt[0], tt[1]);
            }
        }
    }

    public static Dictionary<string, Guidinfo> GuidDic = new Dictionary<string, Guidinfo>();
    /// <summary>
    /// Pools filled from the "radom" and "back" sections; GetGuide draws from them once a window's
    /// keyed guide has been seen.
    /// </summary>
    private static List<Guidinfo> RadomGuid = new List<Guidinfo>();
    private static List<Guidinfo> BackGuid = new List<Guidinfo>();

    public static void CheckGuid()
    {
        if (CanShowGuide())
        {
            WindowManager.sInstance.ShowTip(TipManagerState.WMS_Guide);
        }
    }

    /// <summary>
    /// Runs the readEnd check and, when it passes, shows the word-read tip with a single empty
    /// string as its argument.
    /// </summary>
    public static void CheckGuid(bool readEnd)
    {
        if (CanShowGuide(readEnd))
        {
            WindowManager.sInstance.ShowTip(TipManagerState.WMS_GuideWordRead, new List<string>() { "" });
        }
    }

    /// <summary>
    /// Shows the guide tip with the given background and no state check.
    /// </summary>
    public static void CheckGuid(UITexture background)
    {
        WindowManager.sInstance.ShowTip(TipManagerState.WMS_Guide, null, background);
    }

    /// <summary>
    /// With readEnd, only the "readend" flag counts. Otherwise a window's key at "0" means show.
    /// For the recommend window, the result ends up as the inverse of SayHello. For the game
    /// window, a seen guide still shows while ShowGameInfo is false.
    /// </summary>
    static bool CanShowGuide(bool readEnd = false)
    {
        if (readEnd)
        {
            return stateList["readend"] == "0" ? true : false;
        }
        bool canShow = false;
        switch (WindowManager.sInstance.CurrentState)
        {
            case WindowManagerState.WMS_Recommend:
                canShow = stateList["welcome"] == "0" ? true : false;
                canShow = false;
                if (!canShow)
                {
                    canShow = !AllTempData.sInstance.SayHello;
                }
                break;
            case WindowManagerState.WMS_World1:
                canShow = stateList["world"] == "0" ? true : false;
                break;
            case WindowManagerState.WMS_UserInfo:
                // For "I", the guide shows only at "1". Seeing "0" advances the key to "1", so the
                // guide appears on the next visit, and "2" stops it. That advance is not saved
                // here.
                canShow = stateList["I"] == "1" ? true : false;
                if (!canShow && stateList["I"] == "0")
                {
                    stateList["I"] = "1";
                }
                break;
            case WindowManagerState.WMS_Game:
                canShow = stateList["game"] == "0" ? true : false;
                if (!canShow)
                {
                    canShow = !AllTempData.sInstance.ShowGameInfo;
                }
                break;
            case WindowManagerState.WMS_Candidates:
                canShow = stateList["zj"] == "0" ? true : false;
                break;
            case WindowManagerState.WMS_Crowdfunding:
                canShow = stateList["zc"] == "0" ? true : false;
                break;
            case WindowManagerState.WMS_CardShow:
                canShow = stateList["readcard"] == "0" ? true : false;
                break;
            case WindowManagerState.WMS_StoryRead:
                canShow = stateList["read"] == "0" ? true : false;
                break;
            default:
                break;
        }
        return canShow;
    }


    /// <summary>
    /// Unlisted windows return null.
    /// </summary>
    public static Guidinfo GetGuide(bool readEnd = false)
    {
        if (readEnd)
        {
            return GuidDic["readend"];
        }
        switch (WindowManager.sInstance.CurrentState)
        {
            case WindowManagerState.WMS_Recommend:
                // These flags are set to true so that the SayHello and ShowGameInfo fallbacks in
                // CanShowGuide stop firing. The keyed guide is returned while its state is "0";
                // after that, a random pooled one is returned.
                AllTempData.sInstance.SayHello = true;
                if (stateList["welcome"] == "0")
                {
                    return GuidDic["welcome"];
                }
                else
                {
                    return GetBackInfo();
                }
            case WindowManagerState.WMS_World1:
                return GuidDic["world"];
            case WindowManagerState.WMS_UserInfo:
                return GuidDic["I"];
            case WindowManagerState.WMS_Game:
                AllTempData.sInstance.ShowGameInfo = true;
                if (stateList["game"] == "0")
                {
                    return GuidDic["game"];
                }
                else
                {
                    return GetRadmoInfo();
                }
            case WindowManagerState.WMS_Candidates:
                return GuidDic["zj"];
            case WindowManagerState.WMS_Crowdfunding:
                return GuidDic["zc"];
            case WindowManagerState.WMS_CardShow:
                return GuidDic["readcard"];
            case WindowManagerState.WMS_StoryRead:
                return GuidDic["read"];
            case WindowManagerState.WMS_Setting:
                return GuidDic["invcode"];
            case WindowManagerState.WMS_FansList:
                return GuidDic["nofans"];
            case WindowManagerState.WMS_MyCardList:
                return GuidDic["nocard"];
            case WindowManagerState.WMS_NoticeList:
                return GuidDic["noinfo"];
            case WindowManagerState.WMS_MyCollectList:
                return GuidDic["nocollection"];
        }
        return null;
    }

    /// <summary>
    /// readEnd marks only "readend". Every path saves, including windows the switch does not list.
    /// UserInfo goes to "2", which ends its "0"→"1"→"2" cycle.
    /// </summary>
    public static void SetGuidState(bool readEnd = false)
    {
        if (readEnd)
        {
            stateList["readend"] = "1";
            AllTempData.sInstance.SaveData();
            return;
        }
        switch (WindowManager.sInstance.CurrentState)
        {
            case WindowManagerState.WMS_Recommend:
                stateList["welcome"] = "1";
                AllTempData.sInstance.SayHello = true;
                break;
            case WindowManagerState.WMS_World1:
                stateList["world"] = "1";
                break;
            case WindowManagerState.WMS_UserInfo:
                stateList["I"] = "2";
                break;
            case WindowManagerState.WMS_Game:
                stateList["game"] = "1";
                AllTempData.sInstance.ShowGameInfo = true;
                break;
            case WindowManagerState.WMS_Candidates:
                stateList["zj"] = "1";
                break;
            case WindowManagerState.WMS_Crowdfunding:
                stateList["zc"] = "1";
                break;
            case WindowManagerState.WMS_CardShow:
                stateList["readcard"] = "1";
                break;
            case WindowManagerState.WMS_StoryRead:
                stateList["read"] = "1";
                break;
        }
        AllTempData.sInstance.SaveData();
    }


    /// <summary>
    /// Returns false when the resource is missing or its text is empty. Children of "back" and
    /// "radom" are appended to their pools. Any other key is stored in GuidDic, replacing an
    /// existing entry with the same key.
    /// </summary>
    public static bool LoadGuideInfo()
    {
        var t = Resources.Load(AllTempData.sInstance.GuideInfoPath);
        if (t == null)
        {
            return false;
        }
        string data = (t as TextAsset).text;
        if (data == string.Empty)
        {
            return false;
        }
        Hashtable jsonObj = MiniJSON.jsonDecode(data) as Hashtable;
        foreach (string key in jsonObj.Keys)
        {
            Hashtable hash = jsonObj[key] as Hashtable;
            if (key == "back")
            {
                foreach (string subKey in hash.Keys)
                {
                    Hashtable _ht = hash[subKey] as Hashtable;
                    Guidinfo _g = ToolScript.GetGuidinfoData(_ht);
                    BackGuid.Add(_g);
                }
            }
            else if (key == "radom")
            {
                foreach (string subKey in hash.Keys)
                {
                    Hashtable _ht = hash[subKey] as Hashtable;
                    Guidinfo _g = ToolScript.GetGuidinfoData(_ht);
                    RadomGuid.Add(_g);
                }
            }
            else if (GuidDic.ContainsKey(key))
            {
                GuidDic[key] = ToolScript.GetGuidinfoData(hash);
            }
            else
            {
                GuidDic.Add(key, ToolScript.GetGuidinfoData(hash));
            }
        }
        return true;
    }

    /// <summary>
    /// The maximum is excluded, so the index is always valid provided the pool is non-empty.
    /// </summary>
    static Guidinfo GetRadmoInfo()
    {
        int index = Random.Range(0, RadomGuid.Count);
        return RadomGuid[index];
    }

    static Guidinfo GetBackInfo()
    {
        int index = Random.Range(0, BackGuid.Count);
        return BackGuid[index];
    }


}
