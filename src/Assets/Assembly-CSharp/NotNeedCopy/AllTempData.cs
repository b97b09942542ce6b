/*
 * Holds one process-wide set of settings and run state, reached through sInstance. Server
 * addresses are rebuilt from an environment variable on every read, and each local path property
 * creates its folder under Application.persistentDataPath when it is read. LoadSaveData reads a
 * single JSON string from PlayerPrefs and fills both this object and GuideManager,
 * OtherUserInfoManager and BoxOpenManager. SaveData gathers the same state back into one fresh
 * table and overwrites that string, and the setters for read history, drafts and pending payments
 * call it straight away. A save made before LoadSaveData therefore writes the in-memory defaults
 * over the stored data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// 设置、路径和本次运行的临时数据
/// </summary>
public class AllTempData
{
    /// <summary>
    /// Created when the type is first used; callers share this one instance.
    /// </summary>
    public static AllTempData sInstance = new AllTempData();

    //===========================服务器地址===================================
    /// <summary>
    /// 服务器地址的环境变量
    /// </summary>
    private const string ServerSetting = "BRIROFEN_SERVER";
    private const string DefaultServer = "http://127.0.0.1:8090/";

    /// <summary>
    /// 服务器地址 (以/结尾)
    /// </summary>
    private static string ServerUrl()
    {
        // Read on every call, so a change to the environment variable shows up on the next URL
        // property read. An unset or empty variable falls back to DefaultServer.
        string server = Environment.GetEnvironmentVariable(ServerSetting);
        if (string.IsNullOrEmpty(server))
        {
            server = DefaultServer;
        }
        // Every address property appends its suffix directly, so a value "X" becomes "X/" and
        // downloadImageUrl becomes "X/img/".
        if (!server.EndsWith("/"))
        {
            server += "/";
        }
        return server;
    }

    /// <summary>
    /// 接口地址
    /// </summary>
    public string workUrl { get { return ServerUrl(); } }
    /// <summary>
    /// 图片下载地址
    /// </summary>
    public string downloadImageUrl { get { return ServerUrl() + "img/"; } }
    /// <summary>
    /// 图片上传地址
    /// </summary>
    public string imgUrl { get { return ServerUrl() + "upload/"; } }
    /// <summary>
    /// 支付宝回调地址
    /// </summary>
    public string aliUrl { get { return ServerUrl() + "alipay/"; } }
    /// <summary>
    /// 分享页地址
    /// </summary>
    public string shareUrl { get { return ServerUrl() + "share/"; } }

    //===========================配置下载的临时文件===================================
    public string adConfigDownloadPath { get { return LocalFolder("configDownload") + "adInfo.txt"; } }
    public string quicklyConfigDownloadPath { get { return LocalFolder("configDownload") + "replyInfo.txt"; } }
    public string shareImageConfigDownloadPath { get { return LocalFolder("configDownload") + "shareImage.txt"; } }
    public string BeginLittelStoryConfigDownloadPath { get { return LocalFolder("configDownload") + "begin.txt"; } }
    public string HeadAndOutLineConfigDownloadPath { get { return LocalFolder("configDownload") + "headBase.txt"; } }
    public string GameBaseConfigDownloadPath { get { return LocalFolder("configDownload") + "gameBase.txt"; } }

    //===========================本地路径===================================
    /// <summary>
    /// persistentDataPath下的文件夹 (没有则创建)
    /// </summary>
    private static string LocalFolder(string name)
    {
        // Every read of a path property checks the disk, and creates the folder if it is missing.
        string folder = Path.Combine(Application.persistentDataPath, name);
        if (!Directory.Exists(folder))
        {
            Directory.CreateDirectory(folder);
        }
        // Ends with "/" so callers can append a file name directly.
        return folder + "/";
    }

    public string adConfigPath { get { return LocalFolder("config") + "adInfo.txt"; } }
    public string quicklyConfigPath { get { return LocalFolder("config") + "replyInfo.txt"; } }
    public string shareImageConfigPath { get { return LocalFolder("config") + "shareImage.txt"; } }
    public string BeginLittelStoryConfigPath { get { return LocalFolder("config") + "begin.txt"; } }
    public string HeadAndOutLineConfigPath { get { return LocalFolder("config") + "headBase.txt"; } }
    public string GameBaseConfigPath { get { return LocalFolder("config") + "gameBase.txt"; } }
    /// <summary>
    /// 开场小故事图片的下载目录
    /// </summary>
    public string BeginLittelStoryImagePath { get { return LocalFolder("beginStory"); } }

    //===========================Resources路径===================================
    /// <summary>
    /// 开场小故事自带图片
    /// </summary>
    public string BeginLittelStoryImageLocalPath = "Texture/BeginLittelStory/";
    /// <summary>
    /// 引导配置
    /// </summary>
    public string GuideInfoPath = "config/guide";

    /// <summary>
    /// 窗口预设的路径
    /// </summary>
    public string WindowPath()
    {
        return "Window/";
    }

    /// <summary>
    /// 提示窗口预设的路径
    /// </summary>
    public string TipWindowPath()
    {
        return "TipWindow/";
    }

    //===========================版本===================================
    /// <summary>
    /// 软件版本
    /// </summary>
    public string version = "1.0.0";
    /// <summary>
    /// 当前分包
    /// </summary>
    public PartVersion nowThePart = default(PartVersion);
    /// <summary>
    /// 游戏模块的解锁版本
    /// </summary>
    public int GameBaseLockVersion = 1;
    /// <summary>
    /// Kept as text beside the int GameBaseLockVersion; nothing in this class keeps the two in
    /// step.
    /// </summary>
    public string GameBaseConfigLockVersion = "1";
    /// <summary>
    /// 推荐卡版本
    /// </summary>
    public string rewardCardVersion = "1";
    /// <summary>
    /// 游戏众筹的id
    /// </summary>
    public string gameId = "1";
    /// <summary>
    /// 新版本信息
    /// </summary>
    public string newVersionInfo = string.Empty;
    public string newVersionUrl = string.Empty;

    //===========================运行状态===================================
    /// <summary>
    /// 设备id
    /// </summary>
    public string deviceId = string.Empty;
    /// <summary>
    /// 登录凭证
    /// </summary>
    public string token = string.Empty;
    /// <summary>
    /// 渠道回传信息
    /// </summary>
    public string reBackString = string.Empty;
    /// <summary>
    /// 是否游客
    /// </summary>
    public bool isVisitor = false;
    /// <summary>
    /// 是否直接显示登录
    /// </summary>
    public bool isdirectLogin = false;
    /// <summary>
    /// 商店审核中
    /// </summary>
    public bool nowCheck = false;
    /// <summary>
    /// 发帖锁定
    /// </summary>
    public bool deceivedLock = false;
    /// <summary>
    /// 活动id
    /// </summary>
    public string huod = string.Empty;
    /// <summary>
    /// 论坛广告间隔  0不显示
    /// </summary>
    public int forumADRate = 0;
    /// <summary>
    /// 当前论坛id
    /// </summary>
    public string tempShowForumId = "1";
    /// <summary>
    /// 开场小故事id
    /// </summary>
    public string littleFishShowId = string.Empty;
    /// <summary>
    /// 标题图标的占位文字
    /// </summary>
    public string titleInstanceInfo = "口口";
    /// <summary>
    /// 默认图片
    /// </summary>
    public Texture defaultTexture = null;
    /// <summary>
    /// 大图显示
    /// </summary>
    public List<string> ShowImageArray = new List<string>();
    /// <summary>
    /// An index into ShowImageArray.
    /// </summary>
    public int ShowImageIndex = 0;
    /// <summary>
    /// 网络状态 0无网络 1移动网络 2wifi
    /// </summary>
    public string netState
    {
        get
        {
            // A LAN connection gives "2" and a carrier data connection gives "1". Every other
            // value, including NotReachable, falls through to "0".
            switch (Application.internetReachability)
            {
                case NetworkReachability.ReachableViaLocalAreaNetwork:
                    return "2";
                case NetworkReachability.ReachableViaCarrierDataNetwork:
                    return "1";
            }
            return "0";
        }
    }
    /// <summary>
    /// 分隔符
    /// </summary>
    public char Separator = '_';
    /// <summary>
    /// 引导状态
    /// </summary>
    public bool SayHello = false;
    public bool ShowGameInfo = false;
    /// <summary>
    /// 用户修改头像前的地址
    /// </summary>
    public string userWebUrlHistory = string.Empty;
    /// <summary>
    /// 真实信息 (领奖用)
    /// </summary>
    public UserTureInfo tempTrueInfo = new UserTureInfo();

    //===========================支付===================================
    public string AliPayInfo = string.Empty;
    public string outTradeNo = string.Empty;
    public string Price = string.Empty;
    /// <summary>
    /// 支付结果查询次数
    /// </summary>
    public int payCount = 0;
    /// <summary>
    /// 未确认的支付
    /// </summary>
    public List<PaySaveInfo> paySaveInfoList = new List<PaySaveInfo>();

    //===========================发帖、评论间隔===================================
    /// <summary>
    /// 发帖间隔 (秒)
    /// </summary>
    public int sendCardMaxTime = 30;
    /// <summary>
    /// 发帖还需等待 (秒)
    /// </summary>
    public float sendCardNeedWaitTime = 0f;
    /// <summary>
    /// 服务器给的评论间隔 (秒)
    /// </summary>
    public int sendReplyMaxTimeValueCopy = 5;
    /// <summary>
    /// Holds the interval in force. The setter changes both it and the base copy, while
    /// SendReplyAddTime changes only this field, so the base value survives the scaling.
    /// </summary>
    private int replyMaxTime = 5;
    /// <summary>
    /// 当前的评论间隔 (秒)  连续评论时增加
    /// </summary>
    public int sendReplyMaxTime
    {
        get
        {
            return replyMaxTime;
        }
        set
        {
            replyMaxTime = value;
            // Keeps the new value as the base that SendReplyAddTime multiplies.
            sendReplyMaxTimeValueCopy = value;
        }
    }
    /// <summary>
    /// 距上次评论的时间 (秒)
    /// </summary>
    public float sendReplyNeedWaitTime = 5f;
    /// <summary>
    /// 上次回复楼层的时间
    /// </summary>
    public DateTime sendFloorLastTime = DateTime.MinValue;
    /// <summary>
    /// 最近一分钟内的评论时间
    /// </summary>
    public List<DateTime> SameSendReplyTimeList = new List<DateTime>();
    /// <summary>
    /// 连续评论的统计时长 (秒)
    /// </summary>
    private const double SameSendReplySeconds = 60;

    /// <summary>
    /// 记录一次评论
    /// </summary>
    public void SetSendReplyTimeList()
    {
        // Only appends; entries older than a minute are removed later, in SendReplyAddTime.
        SameSendReplyTimeList.Add(DateTime.Now);
    }

    /// <summary>
    /// 按最近的评论次数重算评论间隔  一分钟内每多一次评论 间隔多一倍
    /// </summary>
    public void SendReplyAddTime()
    {
        DateTime now = DateTime.Now;
        // Entries more than 60 seconds old are dropped before counting.
        SameSendReplyTimeList.RemoveAll(t => (now - t).TotalSeconds > SameSendReplySeconds);
        // Zero or one recent reply gives a factor of 1. With a base of 5, two replies within the
        // minute give 10 and three give 15.
        int times = SameSendReplyTimeList.Count > 1 ? SameSendReplyTimeList.Count : 1;
        replyMaxTime = sendReplyMaxTimeValueCopy * times;
    }

    //===========================历史记录===================================
    /// <summary>
    /// 故事阅读记录 (故事id - 章节id)
    /// </summary>
    public Hashtable storyReadHistory = new Hashtable();
    /// <summary>
    /// 帖子阅读记录 (帖子id - [楼层id, 楼层号])
    /// </summary>
    private Hashtable readCardHistory = new Hashtable();
    /// <summary>
    /// 未发出的帖子 (用户id - 内容)
    /// </summary>
    private Hashtable sendCardHistory = new Hashtable();

    /// <summary>
    /// 帖子阅读记录  没有返回null
    /// </summary>
    public ArrayList GetReadCardHistory(string cardId)
    {
        // An empty id, or an id never recorded, returns null.
        if (string.IsNullOrEmpty(cardId) || !readCardHistory.ContainsKey(cardId))
        {
            return null;
        }
        ArrayList temp = readCardHistory[cardId] as ArrayList;
        // A value that is not an ArrayList or has fewer than two items also returns null, so
        // callers receiving a list can read items 0 and 1.
        if (temp == null || temp.Count < 2)
        {
            return null;
        }
        return temp;
    }

    /// <summary>
    /// 记录帖子读到的楼层
    /// </summary>
    public void SetReadCardHistory(string cardId, string floorId, string floorNumber)
    {
        if (string.IsNullOrEmpty(cardId))
        {
            return;
        }
        // An empty floor id clears the card's record instead of storing it.
        if (string.IsNullOrEmpty(floorId))
        {
            readCardHistory.Remove(cardId);
        }
        else
        {
            // The floor number is stored as given, even when empty. Every change is written out at
            // once through SaveData.
            readCardHistory[cardId] = new ArrayList() { floorId, floorNumber };
        }
        SaveData();
    }

    /// <summary>
    /// 当前用户未发出的帖子
    /// </summary>
    public string GetSendCardHistory()
    {
        string uid = MyUserInfoManager.sInstance.uuId;
        // With no logged-in user id, the result is an empty string.
        if (uid != null && sendCardHistory.ContainsKey(uid))
        {
            return sendCardHistory[uid] as string ?? string.Empty;
        }
        return string.Empty;
    }

    /// <summary>
    /// 保存当前用户未发出的帖子  空则删除
    /// </summary>
    public void SetSendCardHistory(string info)
    {
        // A null user id becomes the "" key, so drafts written without a user all share one slot.
        string uid = MyUserInfoManager.sInstance.uuId ?? string.Empty;
        if (string.IsNullOrEmpty(info))
        {
            sendCardHistory.Remove(uid);
        }
        else
        {
            sendCardHistory[uid] = info;
        }
        SaveData();
    }

    /// <summary>
    /// 记下未确认的支付
    /// </summary>
    public void AddPaySaveInfo(PaySaveInfo info)
    {
        if (info == null)
        {
            return;
        }
        // An existing record with the same payId is replaced instead of duplicated.
        RemovePay(info.payId);
        paySaveInfoList.Add(info);
        SaveData();
    }

    /// <summary>
    /// 支付已确认 删除记录
    /// </summary>
    public void RemovePaySaveInfo(string payId)
    {
        // Writes the save only when a record was actually removed.
        if (RemovePay(payId))
        {
            SaveData();
        }
    }

    private bool RemovePay(string payId)
    {
        return paySaveInfoList.RemoveAll(p => p.payId == payId) > 0;
    }

    //===========================存档===================================
    private const string SaveKey = "AllTempData";
    /// <summary>
    /// 宝箱活动记录
    /// </summary>
    private string boxHistory = string.Empty;
    /// <summary>
    /// 引导的默认状态
    /// </summary>
    private const string DefaultGuideState = "welcome:0,world:0,I:0,game:0,zj:0,zc:0,readcard:0,read:0,readend:0";

    /// <summary>
    /// 读取存档
    /// </summary>
    public void LoadSaveData()
    {
        // Reset first, so the guide starts from the default state even when there is no save or it
        // cannot be read.
        GuideManager.NowShowState = DefaultGuideState;

        Hashtable save = null;
        string str = PlayerPrefs.GetString(SaveKey, string.Empty);
        if (!string.IsNullOrEmpty(str))
        {
            // A string that does not decode to a Hashtable counts as no save. The early return
            // then leaves every other field as it is in memory.
            save = MiniJSON.jsonDecode(str) as Hashtable;
        }
        if (save == null)
        {
            return;
        }

        token = GetString(save, "token");
        // Flags are stored as "1" and "0"; any other stored value reads as false.
        isdirectLogin = GetString(save, "direct") == "1";
        SayHello = GetString(save, "hello") == "1";
        ShowGameInfo = GetString(save, "gameInfo") == "1";
        littleFishShowId = GetString(save, "fish");
        userWebUrlHistory = GetString(save, "webUrl");

        // 引导  (旧存档缺的项保持默认)
        string guide = GetString(save, "guide");
        if (!string.IsNullOrEmpty(guide))
        {
            // The guide string is a list of name:value pairs separated by commas. An item such as
            // "world:1" sets stateList["world"] to "1", and an item without exactly one colon is
            // skipped.
            string[] items = guide.Split(',');
            for (int i = 0; i < items.Length; i++)
            {
                string[] kv = items[i].Split(':');
                if (kv.Length == 2)
                {
                    GuideManager.stateList[kv[0]] = kv[1];
                }
            }
        }

        // 上次登录的用户
        Hashtable login = save["login"] as Hashtable;
        if (login != null && !string.IsNullOrEmpty(GetString(login, "uid")))
        {
            UserBaseInfo history = new UserBaseInfo();
            history.uuId = GetString(login, "uid");
            history.otherName = GetString(login, "name");
            history.headUrl = GetString(login, "head");
            history.sex = GetString(login, "sex");
            history.loginType = GetString(login, "lt");
            OtherUserInfoManager.sInstance.tempLoginHistory = history;
        }
        else
        {
            OtherUserInfoManager.sInstance.tempLoginHistory = null;
        }

        // 真实信息
        Hashtable trueInfo = save["trueInfo"] as Hashtable;
        // A new object is made so no field from the previous one survives when trueInfo is
        // missing.
        tempTrueInfo = new UserTureInfo();
        if (trueInfo != null)
        {
            tempTrueInfo.uuid = GetString(trueInfo, "uid");
            tempTrueInfo.name = GetString(trueInfo, "name");
            tempTrueInfo.address = GetString(trueInfo, "addr");
            tempTrueInfo.number = GetString(trueInfo, "phone");
        }

        // A missing entry, or one that is not a table, becomes an empty table.
        storyReadHistory = save["story"] as Hashtable ?? new Hashtable();
        readCardHistory = save["readCard"] as Hashtable ?? new Hashtable();
        sendCardHistory = save["sendCard"] as Hashtable ?? new Hashtable();

        // 未确认的支付
        paySaveInfoList.Clear();
        ArrayList pays = save["pay"] as ArrayList;
        if (pays != null)
        {
            for (int i = 0; i < pays.Count; i++)
            {
                Hashtable p = pays[i] as Hashtable;
                if (p != null)
                {
                    // The arguments follow the order of the stored keys: uid, pt, payId, data,
                    // cid.
                    paySaveInfoList.Add(new PaySaveInfo(GetString(p, "uid"), GetString(p, "pt"), GetString(p, "payId"), GetString(p, "data"), GetString(p, "cid")));
                }
            }
        }

        // 宝箱活动
        boxHistory = GetString(save, "box");
        BoxOpenManager.SetHistory(boxHistory);
    }

    /// <summary>
    /// 写存档
    /// </summary>
    public void SaveData()
    {
        // Built from scratch on every call, so the stored string always holds the whole current
        // state.
        Hashtable save = new Hashtable();
        save["token"] = token;
        save["direct"] = isdirectLogin ? "1" : "0";
        save["hello"] = SayHello ? "1" : "0";
        save["gameInfo"] = ShowGameInfo ? "1" : "0";
        save["fish"] = littleFishShowId;
        save["webUrl"] = userWebUrlHistory;
        // With no guide states the key is left out, and LoadSaveData then keeps the default guide
        // string.
        if (GuideManager.stateList.Count > 0)
        {
            save["guide"] = GuideManager.NowShowState;
        }

        UserBaseInfo history = OtherUserInfoManager.sInstance.tempLoginHistory;
        // Written only when there is a user id, which matches the uid check on load.
        if (history != null && !string.IsNullOrEmpty(history.uuId))
        {
            Hashtable login = new Hashtable();
            login["uid"] = history.uuId;
            login["name"] = history.otherName;
            login["head"] = history.headUrl;
            login["sex"] = history.sex;
            login["lt"] = history.loginType;
            save["login"] = login;
        }

        if (tempTrueInfo != null)
        {
            Hashtable trueInfo = new Hashtable();
            trueInfo["uid"] = tempTrueInfo.uuid;
            trueInfo["name"] = tempTrueInfo.name;
            trueInfo["addr"] = tempTrueInfo.address;
            trueInfo["phone"] = tempTrueInfo.number;
            save["trueInfo"] = trueInfo;
        }

        // The tables are stored as they are, and jsonEncode writes out whatever they contain.
        save["story"] = storyReadHistory;
        save["readCard"] = readCardHistory;
        save["sendCard"] = sendCardHistory;

        ArrayList pays = new ArrayList();
        for (int i = 0; i < paySaveInfoList.Count; i++)
        {
            PaySaveInfo info = paySaveInfoList[i];
            Hashtable p = new Hashtable();
            p["uid"] = info.uid;
            p["pt"] = info.pt;
            p["payId"] = info.payId;
            p["data"] = info.data;
            p["cid"] = info.cid;
            pays.Add(p);
        }
        save["pay"] = pays;

        // 没有登录用户时保留原来的宝箱记录
        string box = BoxOpenManager.GetHistory();
        // An empty result keeps the value that was loaded, so an empty box history never erases
        // the stored one.
        if (!string.IsNullOrEmpty(box))
        {
            boxHistory = box;
        }
        save["box"] = boxHistory;

        // The whole state is one JSON string under one key; PlayerPrefs.Save writes it to disk
        // now.
        PlayerPrefs.SetString(SaveKey, MiniJSON.jsonEncode(save));
        PlayerPrefs.Save();
    }

    private static string GetString(Hashtable ht, string key)
    {
        // A missing or null value gives an empty string. Anything else goes through ToString, so
        // numbers decoded from JSON come back as text.
        if (ht == null || !ht.ContainsKey(key) || ht[key] == null)
        {
            return string.Empty;
        }
        return ht[key].ToString();
    }
}
