/*
 * Keeps the loaded activities keyed by id, plus the id of the one on show, and returns that
 * activity only when its id is set and present in the dictionary.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 活动的数据管理
/// </summary>
public static class NowActiveManager
{
    /// <summary>
    /// 当前开启的活动
    /// </summary>
    public static string nowShowId = string.Empty;
    /// <summary>
    /// 活动数据
    /// </summary>
    public static Dictionary<string, ActiveBaseInfo> nowActiveList = new Dictionary<string, ActiveBaseInfo>();
    /// <summary>
    /// 获取当前显示的活动
    /// </summary>
    /// <returns></returns>
    public static ActiveBaseInfo GetNowShowActive()
    {
        // An empty id, or an id that is not in nowActiveList, both give null.
        if (!string.IsNullOrEmpty(nowShowId) &&
            nowActiveList.ContainsKey(nowShowId))
        {
            return nowActiveList[nowShowId];
        }
        return null;
    }
}
