/*
 * Static store for world-map data: old and new story lines, seasons, hot authors, hot stories and
 * two card lists shown on the map. The two lookups scan LineList or NewLineList by id.
 */
using System.Collections.Generic;

public static class WordMapManager
{
    /// <summary>
    /// 故事线列表
    /// </summary>
    public static List<StoryLine> LineList = new List<StoryLine>();

    /// <summary>
    /// 新故事线列表
    /// </summary>
    public static List<StoryLineInfoClassNew> NewLineList = new List<StoryLineInfoClassNew>();

    /// <summary>
    /// 赛季(地图区域)列表
    /// </summary>
    public static List<StorySeason> SeasonList = new List<StorySeason>();

    /// <summary>
    /// 热门作者
    /// </summary>
    public static List<UserBaseInfo> hotAuthorList = new List<UserBaseInfo>();

    /// <summary>
    /// 热门故事
    /// </summary>
    public static List<HotStoryInfoClass> hotStoryList = new List<HotStoryInfoClass>();

    /// <summary>
    /// 地图上的卡牌列表
    /// </summary>
    public static List<CardSampleInfoClass> raiseCardList = new List<CardSampleInfoClass>();
    /// <summary>
    /// soliCardList is the second map card list and shares the summary above with raiseCardList.
    /// </summary>
    public static List<CardSampleInfoClass> soliCardList = new List<CardSampleInfoClass>();

    /// <summary>
    /// 找到该id的故事线   没有返回null
    /// </summary>
    public static StoryLine GetLineByInfoKey(string key)
    {
        // Linear scan from the front. Null entries are skipped, the earliest matching id wins, and
        // null is returned when nothing matches.
        for (int i = 0, max = LineList.Count; i < max; i++)
        {
            if (LineList[i] != null && LineList[i].id == key)
            {
                return LineList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 找到该id的新故事线   没有返回null
    /// </summary>
    public static StoryLineInfoClassNew OwnStoryLineNew(string id)
    {
        // Same search as GetLineByInfoKey but over NewLineList. The two lists are separate, so an
        // id found in one says nothing about the other.
        for (int i = 0, max = NewLineList.Count; i < max; i++)
        {
            if (NewLineList[i] != null && NewLineList[i].id == id)
            {
                return NewLineList[i];
            }
        }
        return null;
    }
}
