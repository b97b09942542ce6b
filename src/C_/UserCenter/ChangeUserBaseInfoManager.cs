/*
 * Loads title lists for each user type, plus the configurable head, animated-head and frame lists,
 * and serves them to the user-centre code. Titles come from a bundled userBase resource. Heads,
 * animations and frames come from a file path held by AllTempData, falling back to the bundled
 * headBase resource when that read is empty. The lists start empty, so LoadConfigInfo must run
 * before they are read. headList builds a fresh list on each read with the account's own head in
 * front, and the two lookups search the loaded animation and frame lists by id.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// 修改用户信息的数据管理
/// </summary>
public static class ChangeUserBaseInfoManager
{
    /// <summary>
    /// 称号列表
    /// </summary>
    public static Dictionary<UserType, List<ChangeUserBaseInfoKindInfo>> lvNameList = new Dictionary<UserType, List<ChangeUserBaseInfoKindInfo>>();
    /// <summary>
    /// 头像列表
    /// </summary>
    private static List<ChangeUserBaseInfoHeadInfo> configHeadList = new List<ChangeUserBaseInfoHeadInfo>();
    /// <summary>
    /// 动画头像列表
    /// </summary>
    public static List<ChangeUserBaseInfoHeadInfo> configAnimationHeadList = new List<ChangeUserBaseInfoHeadInfo>();
    /// <summary>
    /// 外框列表
    /// </summary>
    public static List<ChangeUserBaseInfoHeadInfo> configFrameList = new List<ChangeUserBaseInfoHeadInfo>();
    //===============================================================================================================================
    // 获取列表
    public static List<ChangeUserBaseInfoHeadInfo> headList
    {
        get
        {
            // A new list is built on every read, so adding to or removing from the result leaves
            // configHeadList untouched. The entries after the first are the same objects stored in
            // configHeadList.
            List<ChangeUserBaseInfoHeadInfo> resultList = new List<ChangeUserBaseInfoHeadInfo>();
            // ------------------ 账号头像 --------------
            // 账号头像
            ChangeUserBaseInfoHeadInfo temp0 = new ChangeUserBaseInfoHeadInfo();
            // The first entry is always the account's own head, taken from
            // AllTempData.userWebUrlHistory at the moment of the read. Index 0 is therefore never
            // one of the configured defaults.
            temp0.name = "账号头像";
            temp0.url = AllTempData.sInstance.userWebUrlHistory;
            resultList.Add(temp0);
            // ------------------ 默认头像 --------------
            for (int i = 0, max = configHeadList.Count; i < max; i++)
            {
                resultList.Add(configHeadList[i]);
            }
            return resultList;
        }
    }
    //===============================================================================================================================
    // 读取称号、头像与外框配置
    public static bool LoadConfigInfo()
    {
        // The title config is a bundled TextAsset loaded through Resources.Load, so it comes from
        // the build rather than from the file path used further down.
        TextAsset nameConfig = Resources.Load("config/userBase", typeof(TextAsset)) as TextAsset;
        Hashtable headHashtable = MiniJSON.jsonDecode(nameConfig.text) as Hashtable;
        // If the title JSON does not decode to an object, lvNameList keeps its earlier contents
        // and loading moves on to the head config.
        if (headHashtable != null)
        {
            // -----------称号列表------------
            lvNameList.Clear();
            // 普通用户
            lvNameList.Add(UserType.normal, new List<ChangeUserBaseInfoKindInfo>());
            // ty0 fills UserType.normal and ty1 fills UserType.kol. Each item's kind value goes
            // into id, and missing keys leave the defaults. The Clear above lets repeated loads
            // call Dictionary.Add without a duplicate-key exception.
            ArrayList nameList0 = headHashtable["ty0"] as ArrayList;
            for (int i = 0, max = nameList0.Count; i < max; i++)
            {
                Hashtable nHashtable = nameList0[i] as Hashtable;
                ChangeUserBaseInfoKindInfo temp = new ChangeUserBaseInfoKindInfo();
                if (Factory.OwnValue(nHashtable, "name"))
                {
                    temp.name = Factory.GetInfo(nHashtable, "name");
                }
                if (Factory.OwnValue(nHashtable, "kind"))
                {
                    temp.id = Factory.GetInfo(nHashtable, "kind");
                }
                if (Factory.OwnValue(nHashtable, "info"))
                {
                    temp.info = Factory.GetInfo(nHashtable, "info");
                }
                lvNameList[UserType.normal].Add(temp);
            }
            // 官方认证
            lvNameList.Add(UserType.kol, new List<ChangeUserBaseInfoKindInfo>());
            ArrayList nameList1 = headHashtable["ty1"] as ArrayList;
            for (int i = 0, max = nameList1.Count; i < max; i++)
            {
                Hashtable nHashtable = nameList1[i] as Hashtable;
                ChangeUserBaseInfoKindInfo temp = new ChangeUserBaseInfoKindInfo();
                if (Factory.OwnValue(nHashtable, "name"))
                {
                    temp.name = Factory.GetInfo(nHashtable, "name");
                }
                if (Factory.OwnValue(nHashtable, "kind"))
                {
                    temp.id = Factory.GetInfo(nHashtable, "kind");
                }
                if (Factory.OwnValue(nHashtable, "info"))
                {
                    temp.info = Factory.GetInfo(nHashtable, "info");
                }
                lvNameList[UserType.kol].Add(temp);
            }
        }
        //---------------------------------
        // ---------------------------------
        string jsonStr = ToolScript.ReadText(AllTempData.sInstance.HeadAndOutLineConfigPath);
        // An empty or null read falls back to the bundled headBase text, so the lists are filled
        // from the built-in defaults instead.
        if (string.IsNullOrEmpty(jsonStr))
        {
            jsonStr = (Resources.Load("config/headBase") as TextAsset).text;
        }
        Hashtable jsonHt = MiniJSON.jsonDecode(jsonStr) as Hashtable;
        // The three lists are cleared only after the JSON decodes to an object, so text that fails
        // to decode leaves the previous lists in place.
        if (jsonHt != null)
        {
            // -----------默认列表------------
            configHeadList.Clear();
            configAnimationHeadList.Clear();
            configFrameList.Clear();
            // 默认
            ArrayList infoList0 = jsonHt["head"] as ArrayList;
            for (int i = 0, max = infoList0.Count; i < max; i++)
            {
                Hashtable nHashtable = infoList0[i] as Hashtable;
                ChangeUserBaseInfoHeadInfo temp = new ChangeUserBaseInfoHeadInfo();
                if (Factory.OwnValue(nHashtable, "name"))
                {
                    // Default head names drop ".jpg" and frame names drop ".png". string.Replace
                    // removes every occurrence, not just a trailing one, so "a.jpg.jpg" becomes
                    // "a". Animated-head names are kept as given.
                    temp.name = Factory.GetInfo(nHashtable, "name").Replace(".jpg", string.Empty);
                }
                if (Factory.OwnValue(nHashtable, "head"))
                {
                    temp.url = Factory.GetInfo(nHashtable, "head");
                }
                if (Factory.OwnValue(nHashtable, "normalShow"))
                {
                    // normalShow becomes true only when the value is exactly "0". Any other value,
                    // "1" included, gives false, and a missing key keeps the default.
                    temp.normalShow = Factory.GetInfo(nHashtable, "normalShow") == "0";
                }
                if (Factory.OwnValue(nHashtable, "type"))
                {
                    temp.type = Factory.GetInfo(nHashtable, "type");
                }
                if (Factory.OwnValue(nHashtable, "money"))
                {
                    // Money and ticket costs are parsed by ToolScript.GetImageWOrH with 1000 as
                    // its second argument, the same for heads, animated heads and frames.
                    temp.needMoney = ToolScript.GetImageWOrH(Factory.GetInfo(nHashtable, "money"), 1000);
                }
                if (Factory.OwnValue(nHashtable, "ticket"))
                {
                    temp.needTicket = ToolScript.GetImageWOrH(Factory.GetInfo(nHashtable, "ticket"), 1000);
                }
                configHeadList.Add(temp);
            }
            // 动画
            string jsonType = string.Empty;
            // Animated heads are read from the headAnimA key.
            jsonType = "headAnimA";
            ArrayList infoList1 = jsonHt[jsonType] as ArrayList;
            for (int i = 0, max = infoList1.Count; i < max; i++)
            {
                Hashtable nHashtable = infoList1[i] as Hashtable;
                ChangeUserBaseInfoHeadInfo temp = new ChangeUserBaseInfoHeadInfo();
                if (Factory.OwnValue(nHashtable, "id"))
                {
                    // Animated heads and frames read an id, which the lookups below match against.
                    // Default heads carry no id.
                    temp.id = Factory.GetInfo(nHashtable, "id");
                }
                if (Factory.OwnValue(nHashtable, "name"))
                {
                    temp.name = Factory.GetInfo(nHashtable, "name");
                }
                if (Factory.OwnValue(nHashtable, "head"))
                {
                    temp.url = Factory.GetInfo(nHashtable, "head");
                }
                if (Factory.OwnValue(nHashtable, "normalShow"))
                {
                    temp.normalShow = Factory.GetInfo(nHashtable, "normalShow") == "0";
                }
                if (Factory.OwnValue(nHashtable, "type"))
                {
                    temp.type = Factory.GetInfo(nHashtable, "type");
                }
                if (Factory.OwnValue(nHashtable, "money"))
                {
                    temp.needMoney = ToolScript.GetImageWOrH(Factory.GetInfo(nHashtable, "money"), 1000);
                }
                if (Factory.OwnValue(nHashtable, "ticket"))
                {
                    temp.needTicket = ToolScript.GetImageWOrH(Factory.GetInfo(nHashtable, "ticket"), 1000);
                }
                if (Factory.OwnValue(nHashtable, "md5"))
                {
                    temp.md5 = Factory.GetInfo(nHashtable, "md5");
                }
                // The md5Cpmpress key, matched as spelled, fills md5Download. Of the three lists,
                // only animated heads carry md5, md5Download and singleHeadUrl.
                if (Factory.OwnValue(nHashtable, "md5Cpmpress"))
                {
                    temp.md5Download = Factory.GetInfo(nHashtable, "md5Cpmpress");
                }
                if (Factory.OwnValue(nHashtable, "singleHeadUrl"))
                {
                    temp.singleHeadUrl = Factory.GetInfo(nHashtable, "singleHeadUrl");
                }
                configAnimationHeadList.Add(temp);
            }
            // 外框
            ArrayList infoList2 = jsonHt["frame"] as ArrayList;
            for (int i = 0, max = infoList2.Count; i < max; i++)
            {
                Hashtable nHashtable = infoList2[i] as Hashtable;
                ChangeUserBaseInfoHeadInfo temp = new ChangeUserBaseInfoHeadInfo();
                if (Factory.OwnValue(nHashtable, "id"))
                {
                    temp.id = Factory.GetInfo(nHashtable, "id");
                }
                if (Factory.OwnValue(nHashtable, "name"))
                {
                    temp.name = Factory.GetInfo(nHashtable, "name").Replace(".png", string.Empty);
                }
                if (Factory.OwnValue(nHashtable, "head"))
                {
                    temp.url = Factory.GetInfo(nHashtable, "head");
                }
                if (Factory.OwnValue(nHashtable, "normalShow"))
                {
                    temp.normalShow = Factory.GetInfo(nHashtable, "normalShow") == "0";
                }
                if (Factory.OwnValue(nHashtable, "type"))
                {
                    temp.type = Factory.GetInfo(nHashtable, "type");
                }
                if (Factory.OwnValue(nHashtable, "money"))
                {
                    temp.needMoney = ToolScript.GetImageWOrH(Factory.GetInfo(nHashtable, "money"), 1000);
                }
                if (Factory.OwnValue(nHashtable, "ticket"))
                {
                    temp.needTicket = ToolScript.GetImageWOrH(Factory.GetInfo(nHashtable, "ticket"), 1000);
                }
                configFrameList.Add(temp);
            }
        }
        // Returns true on every path, including when either JSON fails to decode, so the caller
        // cannot tell whether the lists were refreshed.
        return true;
    }
    /// <summary>
    /// 根据id获取动画头像
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static ChangeUserBaseInfoHeadInfo GetConfigAnimationHead(string id)
    {
        // Linear search that returns the first entry whose id matches. It returns null when none
        // does or before any config is loaded, and duplicate ids resolve to the earliest one in
        // file order.
        for (int i = 0, max = configAnimationHeadList.Count; i < max; i++)
        {
            if (configAnimationHeadList[i].id == id)
            {
                return configAnimationHeadList[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 根据id获取外框
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static ChangeUserBaseInfoHeadInfo GetConfigFrame(string id)
    {
        // The same first-match search over frames. Null covers both an unknown id and an empty
        // list.
        for (int i = 0, max = configFrameList.Count; i < max; i++)
        {
            if (configFrameList[i].id == id)
            {
                return configFrameList[i];
            }
        }
        return null;
    }
}
