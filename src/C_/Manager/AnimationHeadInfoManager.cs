/*
 * Caches up to five animated-head records by name, and drops the oldest insertion when a sixth
 * arrives.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 动画头像管理
/// </summary>
public static class AnimationHeadInfoManager
{
    /// <summary>
    /// 当前加载的素材请求
    /// </summary>
    private static List<string> idList = new List<string>();
    /// <summary>
    /// 存储动画头像信息
    /// </summary>
    private static Dictionary<string, AnimationHeadInfoClass> infoDic = new Dictionary<string, AnimationHeadInfoClass>();
    //===============================================================================================================================
    /// <summary>
    /// 判断包含当前素材
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public static bool ContainsName(string name)
    {
        return infoDic.ContainsKey(name);
    }
    /// <summary>
    /// 赋值
    /// </summary>
    public static void SetInfo(AnimationHeadInfoClass temp, string name)
    {
        // A name that is already cached, or a null record, is ignored. Re-adding a name therefore
        // does not move it to the back of the eviction order.
        if (!infoDic.ContainsKey(name) && temp != null)
        {
            infoDic.Add(name, temp);
            idList.Add(name);
            // idList keeps insertion order. After adding a, b, c, d, e and f the count is 6, so a
            // is removed from both collections and Unity is asked to unload assets that are no
            // longer referenced.
            if (idList.Count > 5)
            {
                infoDic.Remove(idList[0]);
                idList.RemoveAt(0);
                Resources.UnloadUnusedAssets();
            }
        }
    }
    /// <summary>
    /// 获取动画头像
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static AnimationHeadInfoClass GetInfo(string key)
    {
        // A missing key gives null.
        if (infoDic.ContainsKey(key) && infoDic[key] != null)
        {
            return infoDic[key];
        }
        return null;
    }
}
