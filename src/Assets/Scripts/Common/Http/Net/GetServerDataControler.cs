/*
 * Builds request parameter dictionaries for activity, exchange, game info and room calls, and
 * passes each to Send with the calling window and the optional callback lists. Every request
 * method sets a "ty" code, from 122 to 127, that picks the request kind. Most add the user's uuId.
 * The purchase, ticket exchange and join requests also add the device ID and reBackString from
 * AllTempData. These values come from the MyUserInfoManager and AllTempData singletons, read at
 * the moment each request is built.
 */
using System.Collections.Generic;
using static WindowManager;

/// <summary>
/// 获取服务器数据的类
/// </summary>
public partial class GetServerDataControler
{
    /// <summary>
    /// 获取活动的详细数据
    /// </summary>
    public void GetActiveRuleDetail(UnityEngine.GameObject windows, string activeid, List<CallBack> callBackList = null, List<CallBackIn> callBackStringList = null)
    {
        // Each call makes a new dictionary, so no parameters carry over from an earlier request.
        // Add throws on a duplicate key, so each key is set only once.
        Dictionary<string, string> sendDic = new Dictionary<string, string>();

        // Code 122 needs only the activity ID and sends no user identity fields.
        sendDic.Add("ty", "122");
        sendDic.Add("aid", activeid);
        // Both callback lists are null unless the caller supplies them. The third argument to Send
        // is always null here.
        Send(windows, sendDic, null, callBackList, callBackStringList);
    }

    /// <summary>
    /// 购买道具
    /// </summary>
    /// <param name="activeid">活动ID</param>
    /// <param name="gId">道具ID</param>
    public void ActiveChange(UnityEngine.GameObject windows, string activeid, string gId, List<CallBack> callBackList = null, List<CallBackIn> callBackStringList = null)
    {
        Dictionary<string, string> sendDic = new Dictionary<string, string>();

        sendDic.Add("ty", "123");
        // uid, sjid and cid are the current values of the singletons at call time.
        sendDic.Add("uid", MyUserInfoManager.sInstance.uuId);
        sendDic.Add("sjid", AllTempData.sInstance.deviceId);
        sendDic.Add("cid", AllTempData.sInstance.reBackString);

        sendDic.Add("aid", activeid);
        // gId is added exactly as given; nothing here checks it.
        sendDic.Add("gid", gId);
        Send(windows, sendDic, null, callBackList, callBackStringList);
    }

    /// <summary>
    /// 兑换券 
    /// </summary>
    public void ActiveTicketExchange(UnityEngine.GameObject windows, string activeid, string num, List<CallBack> callBackList = null, List<CallBackIn> callBackStringList = null)
    {
        Dictionary<string, string> sendDic = new Dictionary<string, string>();

        sendDic.Add("ty", "124");
        sendDic.Add("uid", MyUserInfoManager.sInstance.uuId);
        sendDic.Add("sjid", AllTempData.sInstance.deviceId);
        sendDic.Add("cid", AllTempData.sInstance.reBackString);

        sendDic.Add("aid", activeid);
        // num is sent as a string and is not parsed as a number first.
        sendDic.Add("num", num);
        Send(windows, sendDic, null, callBackList, callBackStringList);
    }

    /// <summary>
    /// 获取游戏基础信息
    /// </summary>
    public void GetGameBaseInfo(UnityEngine.GameObject windows, List<CallBack> callBackList = null, List<CallBackIn> callBackStringList = null)
    {
        Dictionary<string, string> sendDic = new Dictionary<string, string>();

        // Code 125 sends only uid, with no device or cid fields.
        sendDic.Add("ty", "125");
        sendDic.Add("uid", MyUserInfoManager.sInstance.uuId);
        Send(windows, sendDic, null, callBackList, callBackStringList);
    }

    /// <summary>
    ///  获取房间列表信息
    /// </summary>
    public void GetGameCrowInfo(UnityEngine.GameObject windows, string pmid, List<CallBack> callBackList = null, List<CallBackIn> callBackStringList = null)
    {
        Dictionary<string, string> sendDic = new Dictionary<string, string>();

        sendDic.Add("ty", "126");
        sendDic.Add("uid", MyUserInfoManager.sInstance.uuId);

        sendDic.Add("pmid", pmid);
        Send(windows, sendDic, null, callBackList, callBackStringList);
    }

    /// <summary>
    /// 加入房间
    /// </summary>
    public void JoinGameCrow(UnityEngine.GameObject windows, string pmid, string pid, string gd, List<CallBack> callBackList = null, List<CallBackIn> callBackStringList = null)
    {
        Dictionary<string, string> sendDic = new Dictionary<string, string>();

        sendDic.Add("ty", "127");
        sendDic.Add("uid", MyUserInfoManager.sInstance.uuId);
        sendDic.Add("sjid", AllTempData.sInstance.deviceId);
        sendDic.Add("cid", AllTempData.sInstance.reBackString);

        // JoinGameCrow sends the same pmid key as GetGameCrowInfo, together with pid and gd.
        sendDic.Add("pmid", pmid);
        sendDic.Add("pid", pid);
        sendDic.Add("gd", gd);
        Send(windows, sendDic, null, callBackList, callBackStringList);
    }

    /// <summary>
    /// The body is empty, so a call with any error and type does nothing.
    /// </summary>
    public void ErrorWork(string error, string type)
    {

    }
}
