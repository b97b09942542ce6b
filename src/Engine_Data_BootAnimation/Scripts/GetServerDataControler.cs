/*
 * Builds request dictionaries for the app's server and starts an HTTP POST coroutine for each one.
 * Each public method creates a new string dictionary, adds a "ty" entry first, fills the rest from
 * its arguments and from the singleton state holders (MyUserInfoManager, OtherUserInfoManager,
 * AllTempData), then passes it to Send. Send starts HttpWorkScript.Post on CoroutineProvider
 * against AllTempData.workUrl, so every call returns before any reply arrives and hands its
 * callback lists and optional analysis dictionary to that coroutine. Many list requests take their
 * cursor from the last entry already cached in those managers, so what they send depends on what
 * is stored there. One shared instance is reached through GDC.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class GetServerDataControler
{

    #region 数据变量

    /// <summary>
    /// Backing field for GDC; stays null until GDC is first read.
    /// </summary>
    static GetServerDataControler gdc;
    /// <summary>
    /// Lazily created shared instance; the first read constructs it and later reads return the same
    /// object, since nothing here resets the field.
    /// </summary>
    public static GetServerDataControler GDC
    {
        get
        {
            if (gdc == null)
            {
                gdc = new GetServerDataControler();
            }
            return gdc;
        }
    }
    #endregion

    #region 请求抽象

    /// <summary>
    /// Fire-and-forget dispatch used by every request builder below: a fresh HttpWorkScript is made
    /// per request and its Post coroutine runs on CoroutineProvider.sInstance, so the caller gets
    /// no return value and must rely on the callback lists or the analysis dictionary handed to the
    /// coroutine.
    /// </summary>
    void Send(GameObject windows, Dictionary<string, string> dc, Dictionary<string, string> analysisData = null,
        List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
    {
        // A new HttpWorkScript per call means concurrent requests do not share an HttpWorkScript
        // instance.
        HttpWorkScript hws = new HttpWorkScript();
        // The target URL is read from AllTempData.sInstance.workUrl at send time, so a change to
        // workUrl affects every request started afterwards.
        CoroutineProvider.sInstance.StartCoroutine(hws.Post(windows, AllTempData.sInstance.workUrl, dc, analysisData, callBackList, callBackStringList));
    }

    /// <summary>
    /// Same dispatch as Send except that the coroutine comes from HttpWorkScript.PostNotReceive;
    /// none of the builders below call it.
    /// </summary>
    void SendNotReceive(GameObject windows, Dictionary<string, string> dc, Dictionary<string, string> analysisData = null,
        List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
    {
        HttpWorkScript hws = new HttpWorkScript();
        CoroutineProvider.sInstance.StartCoroutine(hws.PostNotReceive(windows, AllTempData.sInstance.workUrl, dc, analysisData, callBackList, callBackStringList));
    }

    /// <summary>
    /// Same dispatch as Send except that the coroutine comes from HttpWorkScript.PostBuy; none of
    /// the builders below call it.
    /// </summary>
    void SendBuy(GameObject windows, Dictionary<string, string> dc, Dictionary<string, string> analysisData = null,
        List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
    {
        HttpWorkScript hws = new HttpWorkScript();
        CoroutineProvider.sInstance.StartCoroutine(hws.PostBuy(windows, AllTempData.sInstance.workUrl, dc, analysisData, callBackList, callBackStringList));
    }


    /// <summary>
    /// Runs the given action only while the window is non-null and active in NGUI terms.
    /// </summary>
    void CallBackFunction(GameObject windows, Action action, string functionName, params object[] ParameterInfo)
    {
        if (windows != null)
        {
            // An inactive window returns without invoking the action, so work queued for a hidden
            // window is dropped rather than deferred.
            if (NGUITools.GetActive(windows))
            {
                action();
                return;
            }
            else
            {
                return;
            }
        }
        Component[] comArr = windows.GetComponents(typeof(Component));
        for (int i = 0; i < comArr.Length; i++)
        {
            Type type = comArr[i].GetType();
            System.Reflection.MethodInfo mInfo = type.GetMethod(functionName);
            if (mInfo != null)
            {
                mInfo.Invoke(comArr[i], ParameterInfo);
            }
        }
    }

    /// <summary>
    /// Invokes one parameterless callback by position; a null list or an out-of-range index is a
    /// silent no-op, e.g. a list of 2 with index 2 calls nothing.
    /// </summary>
    void SetCallBack(List<WindowManager.CallBack> callBackList, int index)
    {
        if (callBackList != null && index >= 0 && index < callBackList.Count)
        {
            callBackList[index]();
        }
    }

    /// <summary>
    /// String-argument overload with the same bounds rule: a null list or an index outside
    /// 0..Count-1 does nothing, otherwise callBackList[index] receives info.
    /// </summary>
    void SetCallBack(List<WindowManager.CallBackIn> callBackList, int index, string info)
    {
        if (callBackList != null && index >= 0 && index < callBackList.Count)
        {
            callBackList[index](info);
        }
    }

    /// <summary>
    /// True only when the key exists and its value is non-null, e.g. {"a": null} gives false for
    /// "a"; postData itself must not be null.
    /// </summary>
    bool CheckTableData(Dictionary<string, string> postData, string key)
    {
        if (postData.ContainsKey(key) && postData[key] != null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Hashtable variant of the same presence-and-non-null check.
    /// </summary>
    bool CheckTableData(Hashtable postData, string key)
    {
        if (postData.ContainsKey(key) && postData[key] != null)
        {
            return true;
        }
        return false;
    }
    #endregion

    #region 功能函数

    /// <summary>
    /// 保存日志
    /// </summary>
    /// <param name="windows"></param>
    /// <param name="logString"></param>
    /// <param name="stackTrace"></param>
    /// <param name="type"></param>
    /// <param name="callBackList"></param>
    /// <param name="callBackStringList"></param>
    public void SaveErrorLog(GameObject windows, string logString, string stackTrace, LogType type,
        List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
    {
        // Every key below is added once; Dictionary.Add throws ArgumentException on a repeated
        // key, so a new field needs a new key name.
        Dictionary<string, string> tempDic = new Dictionary<string, string>();
        // Note the lowercase "uid" key here, while most builders use "uId"; dictionary keys are
        // case-sensitive, so each method's spelling must be kept as is.
        tempDic.Add("ty", "103");
        // When MyUserInfoManager has no instance an empty uid is sent, so a log can still be
        // reported before the user manager exists.
        if (MyUserInfoManager.sInstance != null)
            tempDic.Add("uid", MyUserInfoManager.sInstance.uuId);
        else
            tempDic.Add("uid", string.Empty);
        // Unlike the user manager, AllTempData.sInstance and WindowManager.sInstance are read
        // without a null check and must already exist when a log is saved.
        tempDic.Add("softVersion", AllTempData.sInstance.version);
        tempDic.Add("deviceModel", SystemInfo.deviceModel);
        tempDic.Add("deviceType", SystemInfo.operatingSystem);
        tempDic.Add("memorySize", SystemInfo.systemMemorySize.ToString());
        tempDic.Add("deviceId", AllTempData.sInstance.deviceId);
        tempDic.Add("reBackString", AllTempData.sInstance.reBackString);
        tempDic.Add("nowThePart", AllTempData.sInstance.nowThePart.ToString());
        // Records WindowManager's CurrentState as text, via ToString, at the moment of logging.
        tempDic.Add("nowWindow", WindowManager.sInstance.CurrentState.ToString());
        tempDic.Add("logString", logString);
        tempDic.Add("stackTrace", stackTrace);
        tempDic.Add("logType", type.ToString());
        // Sends with no analysis dictionary; any outcome reaches the caller only through the
        // supplied callback lists.
        Send(windows, tempDic, null, callBackList, callBackStringList);
    }

    /// <summary>
    /// 检测更新
    /// </summary>
    /// <param name="windows"></param>
    /// <param name="callBackList"></param>
    /// <param name="callBackStringList"></param>
    public void CheckVersion(GameObject windows,
            List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
    {
        // Only "ver" varies between calls; it is taken from AllTempData.sInstance.version, and
        // "pla" and "tip" are fixed strings.
        Dictionary<string, string> tempDic = new Dictionary<string, string>();
        tempDic.Add("ty", "0");
        tempDic.Add("pla", "0");
        tempDic.Add("ver", AllTempData.sInstance.version);
        tempDic.Add("tip", "0");
        Send(windows, tempDic, null, callBackList, callBackStringList);
    }

    /// <summary>
    /// 检测token
    /// </summary>
    /// <param name="windows"></param>
    /// <param name="callBackList"></param>
    /// <param name="callBackStringList"></param>
    public void CheckToken(GameObject windows,
            List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
    {
        // Builds the token-check request from the cached login history rather than from
        // MyUserInfoManager.
        Dictionary<string, string> tempDic = new Dictionary<string, string>();
        tempDic.Add("ty", "102");
        // Without a cached login history both uid and token are sent as empty strings; with one,
        // the uid comes from the history while the token comes from AllTempData.
        if (OtherUserInfoManager.sInstance.tempLoginHistory != null)
        {
            tempDic.Add("uid", OtherUserInfoManager.sInstance.tempLoginHistory.uuId);
            tempDic.Add("token", AllTempData.sInstance.token);
        }
        else
        {
            tempDic.Add("uid", string.Empty);
            tempDic.Add("token", string.Empty);
        }
        Send(windows, tempDic, null, callBackList, callBackStringList);
    }

    /// <summary>
    /// 游客登录
    /// </summary>
    /// <param name="windows"></param>
    /// <param name="callBackList"></param>
    /// <param name="callBackStringList"></param>
    public void VistorLogin(GameObject windows,
            List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
    {
        // Shares the "ty" value "1" with Login but sends only the device and part fields, a fixed
        // "pty" of "0" and an empty "umid".
        Dictionary<string, string> tempDic = new Dictionary<string, string>();
        tempDic.Add("ty", "1");
        tempDic.Add("uId", MyUserInfoManager.sInstance.uuId);
        tempDic.Add("sjid", AllTempData.sInstance.deviceId);
        // "cid" is nowThePart converted to text here and in Login, whereas GetCardDetailInfo fills
        // "cid" from reBackString.
        tempDic.Add("cid", AllTempData.sInstance.nowThePart.ToString());
        tempDic.Add("pty", "0");
        tempDic.Add("umid", string.Empty);
        Send(windows, tempDic, null, callBackList, callBackStringList);
    }

    /// <summary>
    /// 登录
    /// </summary>
    /// <param name="windows"></param>
    /// <param name="callBackList"></param>
    /// <param name="callBackStringList"></param>
    public void Login(GameObject windows,
            List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
    {
        // Full login request: profile fields from MyUserInfoManager plus the device id and the id
        // returned by AndroidAndIos.getUmId().
        Dictionary<string, string> tempDic = new Dictionary<string, string>();
        tempDic.Add("ty", "1");
        tempDic.Add("uId", MyUserInfoManager.sInstance.uuId);
        tempDic.Add("nNa", MyUserInfoManager.sInstance.otherName);
        tempDic.Add("imgUrl", MyUserInfoManager.sInstance.headUrl);
        tempDic.Add("sex", MyUserInfoManager.sInstance.sex);
        tempDic.Add("sjid", AllTempData.sInstance.deviceId);
        tempDic.Add("cid", AllTempData.sInstance.nowThePart.ToString());
        tempDic.Add("umid", AndroidAndIos.sInstance.getUmId());
        // A visitor always sends "pty" "0", the same value VistorLogin uses; other users send
        // MyUserInfoManager.loginType unchanged.
        if (AllTempData.sInstance.isVisitor)
        {
            tempDic.Add("pty", "0");
        }
        else
        {
            tempDic.Add("pty",MyUserInfoManager.sInstance.loginType);
        }
        Send(windows, tempDic, null, callBackList, callBackStringList);
    }

    /// <summary>
    /// 关注/取消作者
    /// </summary>
    /// <param name="windows"></param>
    /// <param name="stateInfo"></param>
    /// <param name="callBackList"></param>
    /// <param name="callBackStringList"></param>
    public void SetCareStateForAuthor(GameObject windows, string stateInfo,
        List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
    {

    }

    /// <summary>
    /// 获取个人信息
    /// </summary>
    /// <param name="windows"></param>
    /// <param name="callBackList"></param>
    /// <param name="callBackStringList"></param>
    public void GetMyUserInfo(GameObject windows,
            List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
    {
        // Requests the profile of the current user only, keyed by MyUserInfoManager's uuId.
        Dictionary<string, string> tempDic = new Dictionary<string, string>();
        tempDic.Add("ty", "3");
        tempDic.Add("uId", MyUserInfoManager.sInstance.uuId);
        Send(windows, tempDic, null, callBackList, callBackStringList);
    }
    /// <summary>
    /// 关注/取消他人
    /// </summary>
    /// <param name="windows"></param>
    /// <param name="followOrCancel"></param>
    /// <param name="targetUID"></param>
    /// <param name="callBackList"></param>
    /// <param name="callBackStringList"></param>
    public void FollowOrNot(GameObject windows, string followOrCancel, string targetUID,
        List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
    {
        // followOrCancel is passed through as "add" with no validation, so the caller decides its
        // string value.
        Dictionary<string, string> tempDic = new Dictionary<string, string>();
        tempDic.Add("ty", "4");
        tempDic.Add("add", followOrCancel);
        tempDic.Add("uId", MyUserInfoManager.sInstance.uuId);
        tempDic.Add("friId", targetUID);
        Send(windows, tempDic, null, callBackList, callBackStringList);
    }

    /// <summary>
    /// 获取关注列表
    /// </summary>
    /// <param name="windows"></param>
    /// <param name="callBackList"></param>
    /// <param name="callBackStringList"></param>
    public void GetMyFollowList(GameObject windows,
            List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
    {
        // "mId" is the current user and "uId" is the user whose page is shown, so the same request
        // serves one's own and another user's follow list.
        Dictionary<string, string> tempDic = new Dictionary<string, string>();
        tempDic.Add("ty", "5");
        tempDic.Add("mId", MyUserInfoManager.sInstance.uuId);
        tempDic.Add("uId", OtherUserInfoManager.sInstance.tempNowShowUserInfo.uuId);
        // Paging cursor from the shown user's cached careList: with 3 cached entries,
        // careList[2].refreshTime and careList[2].refreshId are sent; with none, both are empty
        // strings.
        int tempCount = OtherUserInfoManager.sInstance.tempNowShowUserInfo.careList.Count;
        if (tempCount == 0)
        {
            tempDic.Add("time", string.Empty);
            tempDic.Add("id", string.Empty);
        }
        else
        {
            tempDic.Add("time", OtherUserInfoManager.sInstance.tempNowShowUserInfo.careList[tempCount - 1].refreshTime);
            tempDic.Add("id", OtherUserInfoManager.sInstance.tempNowShowUserInfo.careList[tempCount - 1].refreshId);
        }
        Send(windows, tempDic, null, callBackList, callBackStringList);
    }

    /// <summary>
    /// 获取粉丝列表
    /// </summary>
    /// <param name="windows"></param>
    /// <param name="callBackList"></param>
    /// <param name="callBackStringList"></param>
    public void GetMyFansList(GameObject windows,
            List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
    {
        // Same shape as GetMyFollowList but reads fansList; tempNowShowUserInfo must be set before
        // calling.
        Dictionary<string, string> tempDic = new Dictionary<string, string>();
        tempDic.Add("ty", "6");
        tempDic.Add("mId", MyUserInfoManager.sInstance.uuId);
        tempDic.Add("uId", OtherUserInfoManager.sInstance.tempNowShowUserInfo.uuId);
        // With fansList holding 4 entries the cursor is fansList[3]; an empty list sends empty
        // "time" and "id".
        int tempCount = OtherUserInfoManager.sInstance.tempNowShowUserInfo.fansList.Count;
        if (tempCount == 0)
        {
            tempDic.Add("time", string.Empty);
            tempDic.Add("id", string.Empty);
        }
        else
        {
            tempDic.Add("time", OtherUserInfoManager.sInstance.tempNowShowUserInfo.fansList[tempCount - 1].refreshTime);
            tempDic.Add("id", OtherUserInfoManager.sInstance.tempNowShowUserInfo.fansList[tempCount - 1].refreshId);
        }
        Send(windows, tempDic, null, callBackList, callBackStringList);
    }

    /// <summary>
    /// 获取普通人的作品和头像信息
    /// </summary>
    /// <param name="windows"></param>
    /// <param name="targetId"></param>
    /// <param name="callBackList"></param>
    /// <param name="callBackStringList"></param>
    public void GetNormalUserInfo(GameObject windows, string targetId, Dictionary<string, string> userInfo,
        List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
    {
        // Besides building the request, this may fill userInfo from cache, and userInfo is handed
        // to Send as the analysis dictionary.
        Dictionary<string, string> tempDic = new Dictionary<string, string>();
        tempDic.Add("ty", "7");
        tempDic.Add("uId", MyUserInfoManager.sInstance.uuId);
        tempDic.Add("objId", targetId);
        tempDic.Add("nr", AllTempData.sInstance.rewardCardVersion);
        // Only a target already in tempUserInfo gets a card cursor; an unknown target sends an
        // empty "id" and leaves userInfo untouched.
        if (OtherUserInfoManager.sInstance.tempUserInfo.ContainsKey(targetId))
        {
            // With 5 cached cards the cursor is cardList[4].id; with none it is empty.
            int tempCount = OtherUserInfoManager.sInstance.tempUserInfo[targetId].cardList.Count;
            if (tempCount == 0)
            {
                tempDic.Add("id", string.Empty);
            }
            else
            {
                tempDic.Add("id", OtherUserInfoManager.sInstance.tempUserInfo[targetId].cardList[tempCount - 1].id);
            }
            // userInfo must already contain "name" and "url" keys here, or the indexer throws
            // KeyNotFoundException; cached profile values are copied in only when both are empty,
            // so caller-supplied values are never overwritten.
            if (string.IsNullOrEmpty(userInfo["name"]) && string.IsNullOrEmpty(userInfo["url"]))
            {
                userInfo["name"] = OtherUserInfoManager.sInstance.tempUserInfo[targetId].otherName;
                userInfo["url"] = OtherUserInfoManager.sInstance.tempUserInfo[targetId].headUrl;
                userInfo["version"] = OtherUserInfoManager.sInstance.tempUserInfo[targetId].headVersion;
                userInfo["kd"] = OtherUserInfoManager.sInstance.tempUserInfo[targetId].userKind;
                userInfo["lv"] = OtherUserInfoManager.sInstance.tempUserInfo[targetId].lv;
                userInfo["aHead"] = OtherUserInfoManager.sInstance.tempUserInfo[targetId].animationHeadId;
                userInfo["frame"] = OtherUserInfoManager.sInstance.tempUserInfo[targetId].outFrameId;
            }
        }
        else
        {
            tempDic.Add("id", string.Empty);
        }
        Send(windows, tempDic, userInfo, callBackList, callBackStringList);
    }

    /// <summary>
    /// 获取作者的作品和头像信息
    /// </summary>
    /// <param name="windows"></param>
    /// <param name="targetId"></param>
    /// <param name="isFirst"></param>
    /// <param name="callBackList"></param>
    /// <param name="callBackStringList"></param>
    public void GetAuthorUserInfo(GameObject windows, string targetId, Dictionary<string, string> userInfo,
        bool isFirst = false, List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
    {
        // Author counterpart of GetNormalUserInfo, using authorList and storySamplelist, with one
        // path that sends nothing.
        Dictionary<string, string> tempDic = new Dictionary<string, string>();
        tempDic.Add("ty", "8");
        tempDic.Add("uId", MyUserInfoManager.sInstance.uuId);
        tempDic.Add("objId", targetId);
        tempDic.Add("nr", AllTempData.sInstance.rewardCardVersion);
        // A target absent from authorList skips all cache logic and sends an empty "id".
        if (OtherUserInfoManager.sInstance.authorList.ContainsKey(targetId))
        {
            // Three cases on the cached sample count: 0 sends an empty cursor; equal to WorkNumber
            // either restarts or skips the request; anything else sends the last sample's id, e.g.
            // 3 cached of 5 sends storySamplelist[2].id.
            int tempCount = OtherUserInfoManager.sInstance.authorList[targetId].storySamplelist.Count;
            if (tempCount == 0)
            {
                tempDic.Add("id", string.Empty);
            }
            else if (tempCount == OtherUserInfoManager.sInstance.authorList[targetId].WorkNumber)
            {
                // With every work cached, isFirst true sends an empty cursor instead of the last
                // id.
                if (isFirst)
                {
                    tempDic.Add("id", string.Empty);
                }
                else
                {
                    // Otherwise no request is sent; GetCardListInfo receives the cached author
                    // entry and userInfo with null callback lists, so the callbacks given to this
                    // method are not invoked on this path.
                    GetCardListInfo(windows,
                        OtherUserInfoManager.sInstance.authorList[targetId],
                        userInfo,
                        null,
                        null);
                    return;
                }
            }
            else
            {
                tempDic.Add("id", OtherUserInfoManager.sInstance.authorList[targetId].storySamplelist[tempCount - 1].id);
            }

            // Same rule as GetNormalUserInfo: "name" and "url" keys must exist, and cached author
            // values fill userInfo only when both are empty.
            if (string.IsNullOrEmpty(userInfo["name"]) && string.IsNullOrEmpty(userInfo["url"]))
            {
                userInfo["name"] = OtherUserInfoManager.sInstance.authorList[targetId].otherName;
                userInfo["url"] = OtherUserInfoManager.sInstance.authorList[targetId].headUrl;
                userInfo["version"] = OtherUserInfoManager.sInstance.authorList[targetId].headVersion;
                userInfo["kd"] = OtherUserInfoManager.sInstance.authorList[targetId].userKind;
                userInfo["lv"] = OtherUserInfoManager.sInstance.authorList[targetId].lv;
                userInfo["aHead"] = OtherUserInfoManager.sInstance.authorList[targetId].animationHeadId;
                userInfo["frame"] = OtherUserInfoManager.sInstance.authorList[targetId].outFrameId;
            }
        }
        else
        {
            tempDic.Add("id", string.Empty);
        }
        Send(windows, tempDic, userInfo, callBackList, callBackStringList);
    }

    /// <summary>
    /// 获取我发出的卡片列表
    /// </summary>
    /// <param name="windows"></param>
    /// <param name="callBackList"></param>
    /// <param name="callBackStringList"></param>
    public void GetMySendCardList(GameObject windows,
            List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
    {
        // The cursor comes from the current user's own cardList, so it depends on what has already
        // been stored there.
        Dictionary<string, string> tempDic = new Dictionary<string, string>();
        tempDic.Add("ty", "9");
        tempDic.Add("uId", MyUserInfoManager.sInstance.uuId);
        tempDic.Add("nr", AllTempData.sInstance.rewardCardVersion);
        // With 2 cached cards the cursor is cardList[1].refreshId; an empty list sends an empty
        // "id".
        int tempCount = MyUserInfoManager.sInstance.cardList.Count;
        if (tempCount == 0)
        {
            tempDic.Add("id", string.Empty);
        }
        else
        {
            tempDic.Add("id", MyUserInfoManager.sInstance.cardList[tempCount - 1].refreshId);
        }
        Send(windows, tempDic, null, callBackList, callBackStringList);
    }

    /// <summary>
    /// 获取我回复的卡片列表
    /// </summary>
    /// <param name="windows"></param>
    /// <param name="callBackList"></param>
    /// <param name="callBackStringList"></param>
    public void GetMyReplyList(GameObject windows, string time, string id,
            List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
    {
        // Unlike the other list requests, the time and id cursor is supplied by the caller rather
        // than read from a cache.
        Dictionary<string, string> tempDic = new Dictionary<string, string>();
        tempDic.Add("ty", "10");
        tempDic.Add("uId", MyUserInfoManager.sInstance.uuId);
        tempDic.Add("time", time);
        tempDic.Add("id", id);
        Send(windows, tempDic, null, callBackList, callBackStringList);
    }

    /// <summary>
    /// 获取回复详情列表
    /// </summary>
    /// <param name="windows"></param>
    /// <param name="cardId"></param>
    /// <param name="time"></param>
    /// <param name="id"></param>
    /// <param name="callBackList"></param>
    /// <param name="callBackStringList"></param>
    public void GetReplyCardInfo(GameObject windows, string cardId, string time, string id,
        List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
    {
        // The caller's time and id go out under "fTime" and "fId"; GetMoreReplyInfo uses "lTime"
        // and "lId" for the same pair of arguments.
        Dictionary<string, string> tempDic = new Dictionary<string, string>();
        tempDic.Add("ty", "11");
        tempDic.Add("pId", cardId);
        tempDic.Add("fTime", time);
        tempDic.Add("fId", id);
        Send(windows, tempDic, null, callBackList, callBackStringList);
    }

    /// <summary>
    /// 获取更多回复
    /// </summary>
    /// <param name="windows"></param>
    /// <param name="pId"></param>
    /// <param name="fId"></param>
    /// <param name="time"></param>
    /// <param name="id"></param>
    /// <param name="callBackList"></param>
    /// <param name="callBackStringList"></param>
    public void GetMoreReplyInfo(GameObject windows, string pId, string fId, string time, string id,
        List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
    {
        // Sends both the parent "pId" and the "fId" together with its own "lTime"/"lId" cursor
        // pair.
        Dictionary<string, string> tempDic = new Dictionary<string, string>();
        tempDic.Add("ty", "12");
        tempDic.Add("pId", pId);
        tempDic.Add("fId", fId);
        tempDic.Add("lTime", time);
        tempDic.Add("lId", id);
        Send(windows, tempDic, null, callBackList, callBackStringList);
    }

    /// <summary>
    /// 获取详情
    /// </summary>
    /// <param name="windows"></param>
    /// <param name="pId"></param>
    /// <param name="getType"></param>
    /// <param name="callBackList"></param>
    /// <param name="callBackStringList"></param>
    public void GetCardDetailInfo(GameObject windows, string pId, string getType,
        List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
    {
        // Sends device id as "sjid" and AllTempData.reBackString as "cid", together with the
        // caller's pId and getType.
        Dictionary<string, string> tempDic = new Dictionary<string, string>();
        tempDic.Add("ty", "13");
        tempDic.Add("uId", MyUserInfoManager.sInstance.uuId);
        tempDic.Add("pId", pId);
        tempDic.Add("getType", getType);
        tempDic.Add("sjid", AllTempData.sInstance.deviceId);
        tempDic.Add("cid", AllTempData.sInstance.reBackString);
        Send(windows, tempDic, null, callBackList, callBackStringList);
    }

    /// <summary>
    /// 获取更多回复
    /// </summary>
    /// <param name="windows"></param>
    /// <param name="pId"></param>
    /// <param name="fTime"></param>
    /// <param name="fId"></param>
    /// <param name="refInfo"></param>
    /// <param name="callBackList"></param>
    /// <param name="callBackStringList"></param>
    public void GetMoreFloorInfo(GameObject windows, string pId, string fTime, string fId, string refInfo,
        List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
    {
        // All four values are passed through unchanged; "ref" carries refInfo as given.
        Dictionary<string, string> tempDic = new Dictionary<string, string>();
        tempDic.Add("ty", "14");
        tempDic.Add("pId", pId);
        tempDic.Add("fTime", fTime);
        tempDic.Add("fId", fId);
        tempDic.Add("ref", refInfo);
        Send(windows, tempDic, null, callBackList, callBackStringList);
    }

    /// <summary>
    /// 点赞
    /// </summary>
    /// <param name="windows"></param>
    /// <param name="id"></param>
    /// <param name="pId"></param>
    /// <param name="type"></param>
    /// <param name="nowState"></param>
    /// <param name="callBackList"></param>
    /// <param name="callBackStringList"></param>
    public void SetLike(GameObject windows, string id, string pId, CardType type, string nowState,
        List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
    {
        // Note that the type parameter is reassigned, so the value sent may differ from the one
        // passed in.
        Dictionary<string, string> tempDic = new Dictionary<string, string>();
        tempDic.Add("ty", "15");
        tempDic.Add("uId", MyUserInfoManager.sInstance.uuId);
        // Serials are folded into chains before sending: a serials card sends "sty" equal to
        // (int)CardType.chains.
        if (type == CardType.chains || type == CardType.serials)
        {
            type = CardType.chains;
        }
        // "sty" is the enum's underlying integer as text, so reordering CardType members would
        // change what is sent.
        tempDic.Add("sty", ((int)type).ToString());
        // After the fold only chains can match here; chains cards send pId as "sid", and all other
        // types send an empty "sid".
        if (type == CardType.chains || type == CardType.serials)
        {
            tempDic.Add("id", id);
            tempDic.Add("sid", pId);
        }
        else
        {
            tempDic.Add("id", id);
            tempDic.Add("sid", string.Empty);
        }
        // nowState is sent as "fg" without interpretation; the caller decides its string value.
        tempDic.Add("fg", nowState);
        Send(windows, tempDic, null, callBackList, callBackStringList);
    }

    /// <summary>
    /// 获取喜欢列表
    /// </summary>
    /// <param name="windows"></param>
    /// <param name="callBackList"></param>
    /// <param name="callBackStringList"></param>
    public void GetCollectList(GameObject windows,
            List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
    {
        // The cursor is the last cached collectList entry's refreshId, e.g. collectList[6] when 7
        // are cached, or empty when none are.
        Dictionary<string, string> tempDic = new Dictionary<string, string>();
        tempDic.Add("ty", "16");
        tempDic.Add("uId", MyUserInfoManager.sInstance.uuId);
        tempDic.Add("nr", AllTempData.sInstance.rewardCardVersion);
        if (MyUserInfoManager.sInstance.collectList.Count == 0)
        {
            tempDic.Add("id", string.Empty);
        }
        else
        {
            tempDic.Add("id", MyUserInfoManager.sInstance.collectList[MyUserInfoManager.sInstance.collectList.Count - 1].refreshId);
        }
        Send(windows, tempDic, null, callBackList, callBackStringList);
    }

    /// <summary>
    /// 删除喜欢
    /// </summary>
    /// <param name="windows"></param>
    /// <param name="authorId"></param>
    /// <param name="id"></param>
    /// <param name="type"></param>
    /// <param name="collectId"></param>
    /// <param name="callBackList"></param>
    /// <param name="callBackStringList"></param>
    public void DeleteCollectCard(GameObject windows, string authorId, string id, string type, string collectId = "",
            List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
    {
        // Lowercase "uid" like CollectCard; the type string decides which of "id", "sid" and
        // "auid" carry values.
        Dictionary<string, string> tempDic = new Dictionary<string, string>();
        tempDic.Add("ty", "17");
        tempDic.Add("uid", MyUserInfoManager.sInstance.uuId);
        tempDic.Add("type", type);
        // For type "2" or "12" the id goes into "sid" with "id" and "auid" empty; any other type
        // string sends id as "id" and authorId as "auid".
        if (type == "2"
            || type == "12")
        {
            tempDic.Add("id", string.Empty);
            tempDic.Add("sid", id);
            tempDic.Add("auid", string.Empty);
        }
        else
        {
            tempDic.Add("id", id);
            tempDic.Add("sid", string.Empty);
            tempDic.Add("auid", authorId);
        }
        // collectId, empty by default, rides along in the analysis dictionary under "collect"
        // instead of going into the request body.
        Dictionary<string, string> analysisInfo = new Dictionary<string, string>();
        analysisInfo.Add("collect", collectId);
        Send(windows, tempDic, analysisInfo, callBackList, callBackStringList);
    }

    /// <summary>
    /// 获取信件列表
    /// </summary>
    /// <param name="windows"></param>
    /// <param name="id"></param>
    /// <param name="callBackList"></param>
    /// <param name="callBackStringList"></param>
    public void GetLetterList(GameObject windows, string id,
            List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
    {
        // The caller supplies the paging id directly; no cache is consulted.
        Dictionary<string, string> tempDic = new Dictionary<string, string>();
        tempDic.Add("ty", "18");
        tempDic.Add("uId", MyUserInfoManager.sInstance.uuId);
        tempDic.Add("id", id);
        Send(windows, tempDic, null, callBackList, callBackStringList);
    }

    /// <summary>
    /// 删除信件
    /// </summary>
    /// <param name="windows"></param>
    /// <param name="id"></param>
    /// <param name="callBackList"></param>
    /// <param name="callBackStringList"></param>
    public void DeleteLetterCard(GameObject windows, string id,
            List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
    {
        // Deletes by the single caller-supplied id for the current user.
        Dictionary<string, string> tempDic = new Dictionary<string, string>();
        tempDic.Add("ty", "19");
        tempDic.Add("uId", MyUserInfoManager.sInstance.uuId);
        tempDic.Add("id", id);
        Send(windows, tempDic, null, callBackList, callBackStringList);
    }

    /// <summary>
    /// 获取通知列表
    /// </summary>
    /// <param name="windows"></param>
    /// <param name="callBackList"></param>
    /// <param name="callBackStringList"></param>
    public void GetNoticeList(GameObject windows,
        List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
    {
        // The cursor uses the last noticeList entry's id field, not a refreshId, e.g.
        // noticeList[2].id when 3 are cached.
        Dictionary<string, string> tempDic = new Dictionary<string, string>();
        tempDic.Add("ty", "20");
        tempDic.Add("uId", MyUserInfoManager.sInstance.uuId);
        if (MyUserInfoManager.sInstance.noticeList.Count == 0)
        {
            tempDic.Add("id", string.Empty);
        }
        else
        {
            tempDic.Add("id", MyUserInfoManager.sInstance.noticeList[MyUserInfoManager.sInstance.noticeList.Count - 1].id);
        }
        Send(windows, tempDic, null, callBackList, callBackStringList);
    }

    /// <summary>
    /// 删除通知
    /// </summary>
    /// <param name="windows"></param>
    /// <param name="id"></param>
    /// <param name="callBackList"></param>
    /// <param name="callBackStringList"></param>
    public void DeleteNoticeCard(GameObject windows, string id,
            List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
    {
        // Same shape as DeleteLetterCard apart from the "ty" value.
        Dictionary<string, string> tempDic = new Dictionary<string, string>();
        tempDic.Add("ty", "21");
        tempDic.Add("uId", MyUserInfoManager.sInstance.uuId);
        tempDic.Add("id", id);
        Send(windows, tempDic, null, callBackList, callBackStringList);
    }

    /// <summary>
    /// 输入邀请码
    /// </summary>
    /// <param name="windows"></param>
    /// <param name="invite"></param>
    /// <param name="callBackList"></param>
    /// <param name="callBackStringList"></param>
    public void SetInvite(GameObject windows, string invite,
        List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
    {
        // Includes the device id alongside the invite code and the user id.
        Dictionary<string, string> tempDic = new Dictionary<string, string>();
        tempDic.Add("ty", "22");
        tempDic.Add("uId", MyUserInfoManager.sInstance.uuId);
        tempDic.Add("sjid", AllTempData.sInstance.deviceId);
        tempDic.Add("invCode", invite);
        Send(windows, tempDic, null, callBackList, callBackStringList);
    }

    /// <summary>
    /// 修改签名
    /// </summary>
    /// <param name="windows"></param>
    /// <param name="text"></param>
    /// <param name="callBackList"></param>
    /// <param name="callBackStringList"></param>
    public void SetMoreText(GameObject windows, string text,
            List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
    {
        // The text is sent verbatim under "sign"; no length or content check happens here.
        Dictionary<string, string> tempDic = new Dictionary<string, string>();
        tempDic.Add("ty", "23");
        tempDic.Add("uId", MyUserInfoManager.sInstance.uuId);
        tempDic.Add("sign", text);
        Send(windows, tempDic, null, callBackList, callBackStringList);
    }

    /// <summary>
    /// 公开或者关闭积分信息
    /// </summary>
    /// <param name="windows"></param>
    /// <param name="state"></param>
    /// <param name="callBackList"></param>
    /// <param name="callBackStringList"></param>
    public void OpenOrCloseMoreText(GameObject windows, string state,
            List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
    {
        // state is passed through as "status" unchanged.
        Dictionary<string, string> tempDic = new Dictionary<string, string>();
        tempDic.Add("ty", "24");
        tempDic.Add("uId", MyUserInfoManager.sInstance.uuId);
        tempDic.Add("status", state);
        Send(windows, tempDic, null, callBackList, callBackStringList);
    }

    /// <summary>
    /// 获取通知我回复的列表
    /// </summary>
    /// <param name="windows"></param>
    /// <param name="callBackList"></param>
    /// <param name="callBackStringList"></param>
    public void GetOtherReplayList(GameObject windows, string time, string id,
            List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
    {
        // The caller's id and time are sent as "rId" and "rTime"; note that the argument order
        // (time, id) differs from the key order.
        Dictionary<string, string> tempDic = new Dictionary<string, string>();
        tempDic.Add("ty", "25");
        tempDic.Add("uId", MyUserInfoManager.sInstance.uuId);
        tempDic.Add("rId", id);
        tempDic.Add("rTime", time);
        Send(windows, tempDic, null, callBackList, callBackStringList);
    }

    /// <summary>
    /// 设置个人信息页面
    /// </summary>
    /// <param name="windows"></param>
    /// <param name="name"></param>
    /// <param name="address"></param>
    /// <param name="phone"></param>
    /// <param name="callBackList"></param>
    /// <param name="callBackStringList"></param>
    public void SetUserInfo(GameObject windows, string name, string address, string phone,
        List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
    {
        // The three profile fields are sent as given; an empty string is sent as an empty value
        // rather than omitted.
        Dictionary<string, string> tempDic = new Dictionary<string, string>();
        tempDic.Add("ty", "26");
        tempDic.Add("uId", MyUserInfoManager.sInstance.uuId);
        tempDic.Add("na", name);
        tempDic.Add("addr", address);
        tempDic.Add("phone", phone);
        Send(windows, tempDic, null, callBackList, callBackStringList);
    }

    /// <summary>
    /// 获得搜索列表
    /// </summary>
    /// <param name="windows"></param>
    /// <param name="callBackList"></param>
    /// <param name="callBackStringList"></param>
    public void GetSearchList(GameObject windows,
            List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
    {
        // The cursor is the last tempSearchRecommendList entry's refreshId, or an empty "id" when
        // the list is empty.
        Dictionary<string, string> tempDic = new Dictionary<string, string>();
        tempDic.Add("ty", "27");
        tempDic.Add("uId", MyUserInfoManager.sInstance.uuId);
        if (OtherUserInfoManager.sInstance.tempSearchRecommendList.Count == 0)
        {
            tempDic.Add("id", string.Empty);
        }
        else
        {
            tempDic.Add("id", OtherUserInfoManager.sInstance.tempSearchRecommendList[OtherUserInfoManager.sInstance.tempSearchRecommendList.Count - 1].refreshId);
        }
        Send(windows, tempDic, null, callBackList, callBackStringList);
    }
    /// <summary>
    /// 设置喜欢
    /// </summary>
    /// <param name="windows"></param>
    /// <param name="authorId"></param>
    /// <param name="id"></param>
    /// <param name="type"></param>
    /// <param name="callBackList"></param>
    /// <param name="callBackStringList"></param>
    public void CollectCard(GameObject windows, string authorId, string id, string type,
        List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
    {
        // Mirror of DeleteCollectCard with its own "ty" value and no analysis dictionary.
        Dictionary<string, string> tempDic = new Dictionary<string, string>();
        tempDic.Add("ty", "28");
        tempDic.Add("uid", MyUserInfoManager.sInstance.uuId);
        tempDic.Add("type", type);
        // Same split as DeleteCollectCard: type "2" or "12" puts id in "sid" and leaves "auid"
        // empty; other types send id with authorId.
        if (type == "2"
            || type == "12")
        {
            tempDic.Add("id", string.Empty);
            tempDic.Add("sid", id);
            tempDic.Add("auid", string.Empty);
        }
        else
        {
            tempDic.Add("id", id);
            tempDic.Add("sid", string.Empty);
            tempDic.Add("auid", authorId);
        }
        Send(windows, tempDic, null, callBackList, callBackStringList);
    }
    #endregion
}
