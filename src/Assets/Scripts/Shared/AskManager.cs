/*
 * Holds the quiz NPC messages loaded from the bundled config/ask resource. There are five fixed
 * entries keyed by name, a list of tips handed out at random, and a list of result tips, each tied
 * to a score range. The score lookups parse each tip's "min, separator, max" text on every call
 * and scan the whole list. When ranges overlap, the last matching entry wins. The sprite name and
 * title text come from that entry's position in the list, not from its contents.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public static class AskManager
{
    public static List<AskInfoClass> askPool = new List<AskInfoClass>();

    public static Dictionary<string, AskNPCInfo> askNPCPool = new Dictionary<string, AskNPCInfo>();
    public static List<AskNPCInfo> noWriteInfoPool = new List<AskNPCInfo>();
    public static List<AskNPCInfo> upUserResultTipPool = new List<AskNPCInfo>();

    public static string shareUrl = string.Empty;

    /// <summary>
    /// Always returns true; a missing resource or a bad document is not reported through the
    /// result.
    /// </summary>
    public static bool LoadConfigInfo()
    {
        LoadAskInfo((Resources.Load("config/ask", typeof(TextAsset)) as TextAsset).text);
        return true;
    }

    static void LoadAskInfo(string info)
    {
        askNPCPool.Clear();
        Hashtable json = MiniJSON.jsonDecode(info) as Hashtable;

        // Dictionary.Add throws on an existing key, so the Clear above is what allows this to run
        // more than once.
        askNPCPool.Add("rule", new AskNPCInfo(json["rule"] as Hashtable));
        askNPCPool.Add("right", new AskNPCInfo(json["right"] as Hashtable));
        askNPCPool.Add("error", new AskNPCInfo(json["error"] as Hashtable));
        askNPCPool.Add("normalWin", new AskNPCInfo(json["normalWin"] as Hashtable));
        askNPCPool.Add("normalLost", new AskNPCInfo(json["normalLost"] as Hashtable));
        ArrayList tempArray = json["NoWriteInfo"] as ArrayList;
        for (int i = 0, max = tempArray.Count; i < max; i++)
        {
            noWriteInfoPool.Add(new AskNPCInfo(tempArray[i] as Hashtable));
        }
        tempArray = json["UpUserResultTip"] as ArrayList;
        for (int i = 0, max = tempArray.Count; i < max; i++)
        {
            upUserResultTipPool.Add(new AskNPCInfo(tempArray[i] as Hashtable));
        }
    }

    static Dictionary<string, int> fb;


    /// <summary>
    /// Picks uniformly from the tip list, or returns null when that list is empty.
    /// </summary>
    public static AskNPCInfo GetShowInfo()
    {
        if (noWriteInfoPool.Count > 0)
        {
            int length = noWriteInfoPool.Count;
            return noWriteInfoPool[Random.Range(0, length)];
        }
        return null;
    }

    /// <summary>
    /// Only the five named keys can return an entry; any other key gives null, even if it were
    /// present in the pool.
    /// </summary>
    public static AskNPCInfo GetShowInfo(string key)
    {
        if (askNPCPool.ContainsKey(key))
        {
            switch (key)
            {
                case "rule":
                    return askNPCPool["rule"];
                case "right":
                    return askNPCPool["right"];
                case "error":
                    return askNPCPool["error"];
                case "normalWin":
                    return askNPCPool["normalWin"];
                case "normalLost":
                    return askNPCPool["normalLost"];
            }
        }
        return null;
    }

    /// <summary>
    /// Each score text is split on the shared separator: the first part is the minimum and the
    /// second the maximum, both inclusive. For example, parts 21 and 50 accept scores 21 through
    /// 50. The loop never breaks, so the last matching entry is returned, and null when none
    /// matches. A non-numeric part makes int.Parse throw.
    /// </summary>
    public static AskNPCInfo GetShowInfo(int score)
    {
        AskNPCInfo npcInfo = null;
        for (int i = 0, max = upUserResultTipPool.Count; i < max; i++)
        {
            string[] scoreArray = upUserResultTipPool[i].score.Split(AllTempData.sInstance.Separator);
            int sMax = int.Parse(scoreArray[1]);
            int sMin = int.Parse(scoreArray[0]);
            if (score >= sMin && score <= sMax)
            {
                npcInfo = upUserResultTipPool[i];
            }
        }
        return npcInfo;
    }

    /// <summary>
    /// Uses the 1-based position of the last matching entry: a match at index 2 gives
    /// "test_level_z_03". Null when no range matches.
    /// </summary>
    public static string GetShowInfoSpriteName(int score)
    {
        string spriteName = null;
        for (int i = 0, max = upUserResultTipPool.Count; i < max; i++)
        {
            string[] scoreArray = upUserResultTipPool[i].score.Split(AllTempData.sInstance.Separator);
            int sMax = int.Parse(scoreArray[1]);
            int sMin = int.Parse(scoreArray[0]);
            if (score >= sMin && score <= sMax)
            {
                spriteName = "test_level_z_0" + (i + 1);
            }
        }
        return spriteName;
    }

    /// <summary>
    /// Titles exist for positions 1 to 6. A later match at any other position leaves the title set
    /// by an earlier match, or empty.
    /// </summary>
    public static string GetShowInfoText(int score)
    {
        string t = string.Empty;
        for (int i = 0, max = upUserResultTipPool.Count; i < max; i++)
        {
            string[] scoreArray = upUserResultTipPool[i].score.Split(AllTempData.sInstance.Separator);
            int sMax = int.Parse(scoreArray[1]);
            int sMin = int.Parse(scoreArray[0]);
            if (score >= sMin && score <= sMax)
            {
                switch (i + 1)
                {
                    case 0:
                        t = "见习污师";
                        break;
                    case 1:
                        t = "不学污术";
                        break;
                    case 2:
                        t = "污识见长";
                        break;
                    case 3:
                        t = "污气满满";
                        break;
                    case 4:
                        t = "污艺超群";
                        break;
                    case 5:
                        t = "污力滔滔";
                        break;
                    case 6:
                        t = "污功盖世";
                        break;
                }
            }
        }
        return t;
    }

}
