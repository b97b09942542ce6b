/*
 * Builds the project's info objects from MiniJSON tables and estimates list-row heights. Raw
 * values go through GetInfo as invariant-culture strings and are re-read by ParseInt, GetFloat,
 * GetBool and GetTime, each falling back to a caller-supplied default. The builders nest: card
 * detail builds floors, floors build layers, join users and vote options, story details write
 * chapters into CardDetailInfoManager's shared chapter map, and author pages build card summaries.
 * Heights are not measured from rendered labels; they are estimated from TextLines character
 * counts and fixed pixel constants.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// 工厂: 把服务器返回的数据 (MiniJSON 解出的 Hashtable / ArrayList / string / double / bool / null)
/// 转成项目里的各种信息类, 并计算列表条目的高度
/// 服务器的数字可能是字符串也可能是数字, 全部经过 GetInfo 的字符串再解析
/// 所有 Create* 在传入旧对象时就地更新旧对象 (只改服务器给出的字段), 传入 null 时新建
/// </summary>
public static class Factory
{
    //==================================== 基础读取 ====================================
    /// <summary>
    /// 取 key 对应的值的字符串, 不存在或为 null 时返回 string.Empty
    /// </summary>
    public static string GetInfo(Hashtable ht, string key)
    {
        // A key that is present but holds null also gives an empty string, so callers cannot tell
        // missing from null. Bools come back as "True" or "False" from ToString.
        if (ht == null || key == null || !ht.ContainsKey(key))
        {
            return string.Empty;
        }
        object value = ht[key];
        if (value == null)
        {
            return string.Empty;
        }
        if (value is double)
        {
            // Invariant formatting keeps a decimal point regardless of device locale. A whole
            // number decoded as a double, such as 42.0, prints as "42", which is what lets
            // ParseInt's integer path accept it.
            return ((double)value).ToString(CultureInfo.InvariantCulture);
        }
        if (value is float)
        {
            return ((float)value).ToString(CultureInfo.InvariantCulture);
        }
        return value.ToString();
    }

    /// <summary>
    /// 取 key 对应的值, 不存在时返回 string.Empty
    /// </summary>
    public static string GetInfo(Dictionary<string, string> dic, string key)
    {
        // The dictionary overload mirrors the Hashtable one: a null dictionary, null key, missing
        // key or stored null all give an empty string.
        if (dic == null || key == null)
        {
            return string.Empty;
        }
        string value;
        if (dic.TryGetValue(key, out value) && value != null)
        {
            return value;
        }
        return string.Empty;
    }

    /// <summary>
    /// key 是否存在并且值不为 null 也不为空字符串
    /// </summary>
    public static bool OwnValue(Hashtable ht, string key)
    {
        // Only null and the empty string count as absent. Numbers such as 0, a bool false, a
        // nested table or a single space all count as present.
        if (ht == null || key == null || !ht.ContainsKey(key))
        {
            return false;
        }
        object value = ht[key];
        if (value == null)
        {
            return false;
        }
        if (value is string)
        {
            return ((string)value).Length > 0;
        }
        return true;
    }

    /// <summary>
    /// key 是否存在并且值不为 null 也不为空字符串
    /// </summary>
    public static bool OwnValue(Dictionary<string, string> dic, string key)
    {
        // The dictionary overload gives the same answer as the Hashtable one for string values.
        if (dic == null || key == null)
        {
            return false;
        }
        string value;
        return dic.TryGetValue(key, out value) && !string.IsNullOrEmpty(value);
    }

    /// <summary>
    /// A missing key, an empty value and an unparsable value all give defaultValue.
    /// </summary>
    static int GetInt(Hashtable ht, string key, int defaultValue)
    {
        return ParseInt(GetInfo(ht, key), defaultValue);
    }

    /// <summary>
    /// Tries a whole integer first and then a float, truncating toward zero: "7" gives 7, "7.9"
    /// gives 7 and "-2.5" gives -2. Anything else, including "", gives defaultValue.
    /// </summary>
    static int ParseInt(string str, int defaultValue)
    {
        if (string.IsNullOrEmpty(str))
        {
            return defaultValue;
        }
        int result;
        if (int.TryParse(str.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
        {
            return result;
        }
        float f;
        if (float.TryParse(str.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out f))
        {
            return (int)f;
        }
        return defaultValue;
    }

    /// <summary>
    /// GetInfo does not return null, so Trim is safe here. An empty or unparsable value gives
    /// defaultValue, which builders pass as the field's current value to keep it.
    /// </summary>
    static float GetFloat(Hashtable ht, string key, float defaultValue)
    {
        string str = GetInfo(ht, key);
        float result;
        if (float.TryParse(str.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out result))
        {
            return result;
        }
        return defaultValue;
    }

    /// <summary>
    /// "1" / "true" 为真
    /// </summary>
    static bool GetBool(Hashtable ht, string key, bool defaultValue)
    {
        // Only "1" and "true" are true, after trimming and ignoring case. Any other present value,
        // such as "0", "2" or "yes", gives false, not the default. A MiniJSON true arrives as a
        // bool, prints "True" and lowercases to "true".
        if (!OwnValue(ht, key))
        {
            return defaultValue;
        }
        string str = GetInfo(ht, key).Trim().ToLowerInvariant();
        return str == "1" || str == "true";
    }

    /// <summary>
    /// 时间: 日期字符串 (如 2016-05-01 12:00:00) 或 unix 时间戳 (秒或毫秒)
    /// </summary>
    static DateTime GetTime(Hashtable ht, string key, DateTime defaultValue)
    {
        // An absent or blank value returns defaultValue straight away. Builders pass the current
        // field so an omitted time is kept.
        string str = GetInfo(ht, key).Trim();
        if (str.Length == 0)
        {
            return defaultValue;
        }
        long stamp;
        // A value that parses as a whole number is read as a unix timestamp, not as a date string.
        if (long.TryParse(str, NumberStyles.Integer, CultureInfo.InvariantCulture, out stamp))
        {
            DateTime begin = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // The cut-off is 100000000000: a ten-digit stamp falls below it and is read as
            // seconds, and a thirteen-digit stamp is above it and read as milliseconds. Either way
            // the UTC result is converted to local time.
            DateTime time = stamp > 100000000000L ? begin.AddMilliseconds(stamp) : begin.AddSeconds(stamp);
            return time.ToLocalTime();
        }
        DateTime result;
        // Non-numeric strings are parsed first with invariant culture and then with the device
        // culture as a fallback. Parsed strings are returned without any local-time conversion.
        if (DateTime.TryParse(str, CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
        {
            return result;
        }
        if (DateTime.TryParse(str, out result))
        {
            return result;
        }
        return defaultValue;
    }

    /// <summary>
    /// 字符串列表: ArrayList 的每一项, 或者逗号分隔的字符串
    /// </summary>
    static List<string> GetStringList(Hashtable ht, string key)
    {
        List<string> list = new List<string>();
        if (!OwnValue(ht, key))
        {
            return list;
        }
        // A JSON array keeps each non-null item, formatting doubles with invariant culture. A
        // single value falls through to the comma split below.
        ArrayList array = ht[key] as ArrayList;
        if (array != null)
        {
            for (int i = 0, count = array.Count; i < count; i++)
            {
                if (array[i] != null)
                {
                    list.Add(array[i] is double ? ((double)array[i]).ToString(CultureInfo.InvariantCulture) : array[i].ToString());
                }
            }
            return list;
        }
        // Pieces are not trimmed and empty pieces are dropped: "a,,b" gives two items, and "a, b"
        // keeps the leading space on the second. A number such as 5 becomes a one-item list.
        string[] parts = GetInfo(ht, key).Split(',');
        for (int i = 0; i < parts.Length; i++)
        {
            if (parts[i].Length > 0)
            {
                list.Add(parts[i]);
            }
        }
        return list;
    }

    /// <summary>
    /// Each item goes through ParseInt with 0 as the default, so an unreadable entry becomes 0
    /// instead of being dropped. This keeps height and width lists aligned by index with their
    /// image lists.
    /// </summary>
    static List<int> GetIntList(Hashtable ht, string key)
    {
        List<int> list = new List<int>();
        List<string> strList = GetStringList(ht, key);
        for (int i = 0, count = strList.Count; i < count; i++)
        {
            list.Add(ParseInt(strList[i], 0));
        }
        return list;
    }

    /// <summary>
    /// ArrayList 里的 Hashtable 项
    /// </summary>
    static List<Hashtable> GetTableList(Hashtable ht, string key)
    {
        // Missing values, non-array values and array items that are not tables are dropped
        // silently, so positions in the result can differ from the server array.
        List<Hashtable> list = new List<Hashtable>();
        if (!OwnValue(ht, key))
        {
            return list;
        }
        ArrayList array = ht[key] as ArrayList;
        if (array == null)
        {
            return list;
        }
        for (int i = 0, count = array.Count; i < count; i++)
        {
            Hashtable item = array[i] as Hashtable;
            if (item != null)
            {
                list.Add(item);
            }
        }
        return list;
    }

    /// <summary>
    /// The field changes only when the key holds a non-empty value. An empty or null value leaves
    /// it as it was, so the server cannot clear a string field through these builders.
    /// </summary>
    static void SetString(ref string field, Hashtable ht, string key)
    {
        if (OwnValue(ht, key))
        {
            field = GetInfo(ht, key);
        }
    }

    /// <summary>
    /// The current field is the fallback, so a present but unparsable number such as "abc" also
    /// leaves the field unchanged.
    /// </summary>
    static void SetInt(ref int field, Hashtable ht, string key)
    {
        if (OwnValue(ht, key))
        {
            field = GetInt(ht, key, field);
        }
    }

    /// <summary>
    /// 服务器的 uTy: 0普通 1KOL 2官方  客户端 UserType 为 uTy + 1
    /// </summary>
    static UserType GetUserType(Hashtable ht, string key, UserType defaultValue)
    {
        // An absent or empty uTy keeps defaultValue. Example: uTy 1 maps to UserType value 2, and
        // an unreadable present value maps to value 1. Builders that fill a missing uTy into child
        // tables subtract 1 so this mapping gives back the same type.
        if (!OwnValue(ht, key))
        {
            return defaultValue;
        }
        return (UserType)(GetInt(ht, key, 0) + 1);
    }

    //==================================== 卡牌 ====================================
    /// <summary>
    /// 卡牌简要信息 (列表条目)
    /// 服务器字段 (用户信息由参数给出):
    /// id 卡牌id, sid 共享id, ty 卡牌类型(CardType), uTy 用户类型, kd 用户类别,
    /// title 标题, tx 正文, time 发布时间, endTm 截止时间, img 图片列表,
    /// wNum 关联文字数(话数), rNum 阅读数, lNum 喜欢数, cNum 评论数, sNum 分享数,
    /// num 候选数, fdNum 众筹数, pct 众筹进度, main 是否主推荐(1), rmy 作者已悬赏(1),
    /// bNum 购买数, top 置顶(1), stu 连载状态(0连载中 1完结), status 状态, col 收藏状态, win 胜场数
    /// </summary>
    public static CardSampleInfoClass CreateCardSampleInfoClass(CardSampleInfoClass temp, Hashtable ht,
        string userId, string userHead, string userHeadVersion, string userName, string userLv,
        string animationHeadId, string outFrameId)
    {
        // A null temp creates a new object. A null table returns it with no field touched, and
        // WidgetSize is left uncomputed.
        if (temp == null)
        {
            temp = new CardSampleInfoClass();
        }
        if (ht == null)
        {
            return temp;
        }
        SetString(ref temp.id, ht, "id");
        // A present sid always wins. Otherwise sId is filled from id only while it is still empty,
        // so an update without sid keeps the share id set earlier.
        if (OwnValue(ht, "sid"))
        {
            temp.sId = GetInfo(ht, "sid");
        }
        else if (string.IsNullOrEmpty(temp.sId))
        {
            temp.sId = temp.id;
        }
        // The ty number is cast straight to CardType, so a value outside the enum is stored as is.
        if (OwnValue(ht, "ty"))
        {
            temp.type = (CardType)GetInt(ht, "ty", 0);
        }
        temp.userType = GetUserType(ht, "uTy", temp.userType);
        SetString(ref temp.userKind, ht, "kd");
        // 用户信息
        temp.userId = userId ?? string.Empty;
        // Unlike the table-driven fields, the user fields are overwritten on every call from the
        // arguments. A null argument becomes empty and wipes whatever was stored before.
        temp.userHead = userHead ?? string.Empty;
        temp.userHeadVersion = userHeadVersion ?? string.Empty;
        temp.userName = userName ?? string.Empty;
        temp.userLv = userLv ?? string.Empty;
        temp.animationHeadId = animationHeadId ?? string.Empty;
        temp.outFrameId = outFrameId ?? string.Empty;
        // 内容
        SetString(ref temp.title, ht, "title");
        SetString(ref temp.text, ht, "tx");
        // When time is present, both the parsed DateTime and the raw server string are stored; the
        // raw string is used as refreshTime.
        if (OwnValue(ht, "time"))
        {
            temp.releasedTime = GetTime(ht, "time", temp.releasedTime);
            temp.refreshTime = GetInfo(ht, "time");
        }
        // endTm needs no OwnValue guard here, because GetTime already returns the current endTime
        // when the key is missing or blank.
        temp.endTime = GetTime(ht, "endTm", temp.endTime);
        // The image list is replaced as a whole only when img is present; an update without img
        // keeps the earlier images.
        if (OwnValue(ht, "img"))
        {
            temp.imageList = GetStringList(ht, "img");
        }
        // wordNumber stays a string while the other counters below are parsed to ints.
        SetString(ref temp.wordNumber, ht, "wNum");
        SetInt(ref temp.readNumber, ht, "rNum");
        SetInt(ref temp.likeNumber, ht, "lNum");
        SetInt(ref temp.speakNumber, ht, "cNum");
        SetInt(ref temp.shareNumber, ht, "sNum");
        SetInt(ref temp.candidatesNumber, ht, "num");
        SetInt(ref temp.crowdfundingNumber, ht, "fdNum");
        temp.crowdfundingPct = GetFloat(ht, "pct", temp.crowdfundingPct);
        // These flags use GetBool, so a present value other than "1" or "true" resets them to
        // false, while an absent key keeps the old flag.
        temp.isMainRecommend = GetBool(ht, "main", temp.isMainRecommend);
        temp.ownMoney = GetBool(ht, "rmy", temp.ownMoney);
        SetInt(ref temp.buyNumber, ht, "bNum");
        temp.isTopCard = GetBool(ht, "top", temp.isTopCard);
        SetString(ref temp.nowStatus, ht, "stu");
        SetString(ref temp.nowState, ht, "status");
        SetString(ref temp.collectState, ht, "col");
        SetString(ref temp.winNumber, ht, "win");
        // refreshId follows id on every call, so it can only differ from id if something changes
        // it later.
        temp.refreshId = temp.id;
        // The height is computed last because GetCellHeigth reads type, title, text, imageList and
        // isMainRecommend, all set above. It also writes noIncludeHeight. Passing false keeps the
        // bottom bar in the row height.
        temp.WidgetSize = GetCellHeigth(temp, false);
        return temp;
    }

    /// <summary>
    /// 只知道卡牌id时 (从提醒跳转到卡牌详情)
    /// </summary>
    public static CardSampleInfoClass CreateCardSampleInfoClass(CardSampleInfoClass temp, string id)
    {
        // Builds a stub that carries only the card id. id, sId and refreshId all take the argument
        // (null gives empty), other fields are untouched, and WidgetSize is not computed.
        if (temp == null)
        {
            temp = new CardSampleInfoClass();
        }
        temp.id = id ?? string.Empty;
        temp.sId = temp.id;
        temp.refreshId = temp.id;
        return temp;
    }

    /// <summary>
    /// 卡牌详情 (详情页: 主楼 + 热门楼层 + 最新楼层)
    /// 服务器字段: pTy 卡牌类型, rNum 阅读数, lNum 喜欢数, like 点赞状态, col 收藏状态, mImg 图片,
    /// mid 顶帖mainId, fid 板块id, rmy 作者已悬赏(1), rh 打赏头像列表, rwd 悬赏数, rwi 我的打赏名次(-1没有打赏),
    /// rpb 红包初始数, rpr 红包剩余数, ads 广告状态, adId 目标广告id,
    /// 主楼的字段同楼层 (见 CreateReplyFloorInfo, 另有 title 标题), hot 热门楼层列表, floor 楼层列表
    /// newReplyType: 第一个普通楼层的标题类型 (0全部回复 3点击查看全部回复)
    /// </summary>
    public static TopicInfoClass CreateUserSendCardDetailInfo(TopicInfoClass temp, Hashtable ht, string id, int newReplyType = 0)
    {
        if (temp == null)
        {
            temp = new TopicInfoClass();
        }
        // The detail id comes from the argument, not the table, and is set even when the table is
        // null.
        temp.id = id ?? string.Empty;
        if (ht == null)
        {
            return temp;
        }
        if (OwnValue(ht, "pTy"))
        {
            // pTy, not ty, is this response's card type key, and it is cast unchecked to CardType.
            temp.cardType = (CardType)GetInt(ht, "pTy", 0);
        }
        SetInt(ref temp.readNumber, ht, "rNum");
        SetInt(ref temp.likeNumber, ht, "lNum");
        SetString(ref temp.likeState, ht, "like");
        SetString(ref temp.collectState, ht, "col");
        SetString(ref temp.mainImage, ht, "mImg");
        SetString(ref temp.mainId, ht, "mid");
        SetString(ref temp.forumId, ht, "fid");
        SetString(ref temp.rmy, ht, "rmy");
        // ownMoney is true only when rmy is exactly "1". It is recomputed from the stored rmy, so
        // an update without rmy keeps the previous flag.
        temp.ownMoney = temp.rmy == "1";
        if (OwnValue(ht, "rh"))
        {
            temp.rewardHeadArray = GetStringList(ht, "rh");
        }
        SetInt(ref temp.rewardNumber, ht, "rwd");
        // rwi is read with GetInt, not SetInt. When the key is absent, the index drops back to -1
        // on every refresh instead of keeping the old value.
        temp.iWasRewardIndex = GetInt(ht, "rwi", -1);
        SetInt(ref temp.beginMoneyNumber, ht, "rpb");
        SetInt(ref temp.remainMoneyNumber, ht, "rpr");
        SetString(ref temp.adState, ht, "ads");
        SetString(ref temp.targetADId, ht, "adId");

        // 主楼
        ReplyInfoClass main = temp.replayList.Count > 0 && temp.replayList[0].floornumber == "1" ? temp.replayList[0] : null;
        // A first list entry already numbered "1" is reused as the main floor, so a refresh
        // updates it in place. Without a title key, the title falls back to that floor's pTitle,
        // or to empty when there is no reusable floor.
        string title = OwnValue(ht, "title") ? GetInfo(ht, "title") : (main != null ? main.pTitle : string.Empty);
        // The author id marks isSender on every floor and on each floor's layers, by comparing it
        // with their auId.
        string authorId = GetInfo(ht, "auId");
        // The main floor is parsed from the top-level table itself, so top-level keys such as
        // text, img, time and auId fill it. A pTitle key there still overrides the title passed
        // in.
        main = CreateReplyFloorInfo(main, ht, temp.id, title, authorId);
        // The floor number is forced to "1" whatever fNum said. The height worked out inside
        // CreateReplyFloorInfo was taken before this, so it is redone below.
        main.floornumber = "1";
        // Without rId the main floor takes the card id as its own id, replacing any id key the
        // table had.
        if (!OwnValue(ht, "rId"))
        {
            main.id = temp.id;
        }
        main.isSender = true;
        // replyType -1 means no heading bar, so SetFloorSize adds no 30 pixels. The main floor's
        // height includes its title and leaves out layer rows.
        main.replyType = -1;
        SetFloorSize(main, false);

        // The list is rebuilt on every call. Only the main floor object survives; hot and new
        // floors are always fresh objects, in the order main, hot floors, then normal floors.
        temp.replayList.Clear();
        temp.replayList.Add(main);
        List<Hashtable> hotList = GetTableList(ht, "hot");
        for (int i = 0, count = hotList.Count; i < count; i++)
        {
            ReplyInfoClass floor = CreateReplyFloorInfo(null, hotList[i], temp.id, title, authorId);
            // The flags are set after parsing, so they override any hot key in the floor's own
            // table.
            floor.isHotOrNew = true;
            // Only the first hot floor gets replyType 2 and the 30-pixel heading. Its height is
            // recomputed here because the one from CreateReplyFloorInfo was taken before replyType
            // was set.
            floor.replyType = i == 0 ? 2 : -1;
            SetFloorSize(floor, false);
            temp.replayList.Add(floor);
        }
        List<Hashtable> floorList = GetTableList(ht, "floor");
        for (int i = 0, count = floorList.Count; i < count; i++)
        {
            ReplyInfoClass floor = CreateReplyFloorInfo(null, floorList[i], temp.id, title, authorId);
            floor.isHotOrNew = false;
            // The first normal floor gets newReplyType, and any value other than -1, including the
            // default 0, adds the 30-pixel heading. Example: 2 hot and 3 normal floors give 6
            // entries, and the second and fourth carry the extra 30.
            floor.replyType = i == 0 ? newReplyType : -1;
            SetFloorSize(floor, false);
            temp.replayList.Add(floor);
        }
        return temp;
    }

    //==================================== 楼层 ====================================
    /// <summary>
    /// 楼层里的一条回复
    /// 服务器字段: id 回复id, auId 回复人id, nNa 回复人昵称, text 内容, time 时间
    /// </summary>
    public static ReplyInfoClass.ReplyText CreateReplyLayerInfo(Hashtable ht, string senderId)
    {
        // Always returns a new layer. Missing fields become empty strings, and a null table is
        // tolerated because GetInfo returns empty for it.
        ReplyInfoClass.ReplyText layer = new ReplyInfoClass.ReplyText();
        layer.id = GetInfo(ht, "id");
        layer.uuid = GetInfo(ht, "auId");
        layer.otherName = GetInfo(ht, "nNa");
        layer.text = GetInfo(ht, "text");
        // A missing or unreadable time defaults to the moment of parsing, not to
        // DateTime.MinValue.
        layer.releaseTime = GetTime(ht, "time", DateTime.Now);
        // isSender is true only when senderId is non-empty and equals the layer's auId. The caller
        // passes the card author's id.
        layer.isSender = !string.IsNullOrEmpty(senderId) && layer.uuid == senderId;
        return layer;
    }

    /// <summary>
    /// 楼层
    /// 服务器字段: rId 楼层id, fNum 楼层号, pTitle 帖子标题, text 内容, time 时间,
    /// auId 作者id, imgUrl 头像, imgVer 头像版本, nNa 昵称, lv 等级, uTy 用户类型, kd 用户类别, ahd 动态头像, fhd 外框,
    /// img 图片列表, h 图片高度列表, w 图片宽度列表, video 视频列表(img w h url), goto 跳转列表(id url),
    /// layer 楼中回复列表 (见 CreateReplyLayerInfo), gm 抢到红包(1), blk 禁止回复(1), hot 热门楼层(1),
    /// join 参与讨论的用户列表 (见 CreateUserBaseInfo),
    /// vTx 投票说明, vTy 投票类型, vEnd 投票截止, vFin 投票结束(1), iv 我已投票(1), vote 投票项列表(id img text num sel)
    /// isCardFloor: 卡牌详情的楼层 true, 章节的楼层 false (章节楼层不显示楼中回复)
    /// </summary>
    public static ReplyInfoClass CreateReplyFloorInfo(ReplyInfoClass temp, Hashtable ht, string cardId, string pTitle, string mainUserId, bool isCardFloor = true)
    {
        if (temp == null)
        {
            temp = new ReplyInfoClass();
        }
        temp.cardId = cardId ?? string.Empty;
        // pTitle is set before the null-table check, so even without data the floor carries the
        // caller's title. A pTitle in the table overrides it.
        temp.pTitle = OwnValue(ht, "pTitle") ? GetInfo(ht, "pTitle") : (pTitle ?? string.Empty);
        if (ht == null)
        {
            return temp;
        }
        // rId takes priority over id as the floor id. id is only used when rId is absent, and then
        // only if non-empty.
        if (OwnValue(ht, "rId"))
        {
            temp.id = GetInfo(ht, "rId");
        }
        else
        {
            SetString(ref temp.id, ht, "id");
        }
        SetString(ref temp.floornumber, ht, "fNum");
        SetString(ref temp.text, ht, "text");
        if (OwnValue(ht, "time"))
        {
            temp.refreshTime = GetInfo(ht, "time");
            temp.releaseTime = GetTime(ht, "time", temp.releaseTime);
        }
        // refreshId follows the final id on every call.
        temp.refreshId = temp.id;
        SetString(ref temp.userId, ht, "auId");
        if (OwnValue(ht, "imgUrl"))
        {
            temp.userHead = GetInfo(ht, "imgUrl");
        }
        SetString(ref temp.userHeadVersion, ht, "imgVer");
        SetString(ref temp.userName, ht, "nNa");
        SetString(ref temp.userLv, ht, "lv");
        // userType here is the raw uTy string. It does not get the +1 shift that GetUserType
        // applies to user objects.
        SetString(ref temp.userType, ht, "uTy");
        SetString(ref temp.userKind, ht, "kd");
        SetString(ref temp.animationHeadId, ht, "ahd");
        SetString(ref temp.outFrameId, ht, "fhd");
        // isSender is recomputed on each call and is false whenever mainUserId is null or empty.
        temp.isSender = !string.IsNullOrEmpty(mainUserId) && temp.userId == mainUserId;
        temp.GetMoney = GetBool(ht, "gm", temp.GetMoney);
        temp.isBlock = GetBool(ht, "blk", temp.isBlock);
        temp.isHotOrNew = GetBool(ht, "hot", temp.isHotOrNew);
        // h and w are read only when img is present. All three lists are replaced together, and
        // ImagesHeight pairs them by index.
        if (OwnValue(ht, "img"))
        {
            temp.imageList = GetStringList(ht, "img");
            temp.hList = GetIntList(ht, "h");
            temp.wList = GetIntList(ht, "w");
        }
        if (OwnValue(ht, "video"))
        {
            // Videos are cleared and rebuilt only when the key is present. A missing w or h
            // becomes 0, which makes ImagesHeight fall back to 315 pixels for that video.
            temp.videoInfo.Clear();
            List<Hashtable> videos = GetTableList(ht, "video");
            for (int i = 0, count = videos.Count; i < count; i++)
            {
                VideoInfoClass video = new VideoInfoClass();
                video.imageUrl = GetInfo(videos[i], "img");
                video.imageSize = new Vector2(GetFloat(videos[i], "w", 0f), GetFloat(videos[i], "h", 0f));
                video.gotoUrl = GetInfo(videos[i], "url");
                temp.videoInfo.Add(video);
            }
        }
        // Goto entries are rebuilt the same way: only when the key is present, with missing id or
        // url left empty.
        if (OwnValue(ht, "goto"))
        {
            temp.gotoTargetUrlList.Clear();
            List<Hashtable> gotoList = GetTableList(ht, "goto");
            for (int i = 0, count = gotoList.Count; i < count; i++)
            {
                ReplyInfoClass.StoryGotoInfo info = new ReplyInfoClass.StoryGotoInfo();
                info.id = GetInfo(gotoList[i], "id");
                info.url = GetInfo(gotoList[i], "url");
                temp.gotoTargetUrlList.Add(info);
            }
        }
        // Chapter floors (isCardFloor false) ignore any layer data. Card floors rebuild their
        // layers only when the key is present and otherwise keep the earlier ones.
        if (isCardFloor && OwnValue(ht, "layer"))
        {
            temp.info.Clear();
            List<Hashtable> layers = GetTableList(ht, "layer");
            for (int i = 0, count = layers.Count; i < count; i++)
            {
                // Layers get mainUserId as senderId, so a reply by the card author is marked as
                // the sender's.
                temp.info.Add(CreateReplyLayerInfo(layers[i], mainUserId));
            }
        }
        // Join users without auId are dropped, because CreateUserBaseInfo returns null for a new
        // object without it.
        if (OwnValue(ht, "join"))
        {
            temp.joinTalkUserList.Clear();
            List<Hashtable> users = GetTableList(ht, "join");
            for (int i = 0, count = users.Count; i < count; i++)
            {
                UserBaseInfo user = CreateUserBaseInfo(null, users[i]);
                if (user != null)
                {
                    temp.joinTalkUserList.Add(user);
                }
            }
        }
        // 投票
        SetString(ref temp.voteText, ht, "vTx");
        SetString(ref temp.voteType, ht, "vTy");
        temp.voteEndTime = GetTime(ht, "vEnd", temp.voteEndTime);
        temp.voteFinish = GetBool(ht, "vFin", temp.voteFinish);
        temp.iWasVote = GetBool(ht, "iv", temp.iWasVote);
        // The vote list and counts are rebuilt only when vote is present. InitVoteNumber runs
        // before any SetVoteNumber, and SetSliderValue runs once after the last option has been
        // fed in.
        if (OwnValue(ht, "vote"))
        {
            temp.voteInfoList.Clear();
            temp.InitVoteNumber();
            List<Hashtable> votes = GetTableList(ht, "vote");
            for (int i = 0, count = votes.Count; i < count; i++)
            {
                VoteCellInfoClass cell = new VoteCellInfoClass();
                cell.id = GetInfo(votes[i], "id");
                cell.image = GetInfo(votes[i], "img");
                cell.text = GetInfo(votes[i], "text");
                cell.number = GetInt(votes[i], "num", 0);
                cell.selectState = GetBool(votes[i], "sel", false);
                temp.SetVoteNumber(cell.number);
                temp.voteInfoList.Add(cell);
            }
            temp.SetSliderValue();
            // Each option is 90 pixels. Example: 3 options give 270, and FloorHeight adds 60 for a
            // vote block of 330.
            temp.voteCellHeight = temp.voteInfoList.Count * 90;
        }
        // Chapter floors are sized without layer rows. Card floors allow up to five layers.
        SetFloorSize(temp, !isCardFloor);
        return temp;
    }

    /// <summary>
    /// 楼层的展开/收起高度  (标题栏 +30  红包 +55 同 JsonWork)
    /// </summary>
    static void SetFloorSize(ReplyInfoClass temp, bool noLayer)
    {
        // full counts every text line, while packup caps the text at five lines. Both include up
        // to five layers unless noLayer is set.
        int full = FloorHeight(temp, false, noLayer ? 0 : 5);
        int packup = FloorHeight(temp, true, noLayer ? 0 : 5);
        // Example: a non-main floor with 8 text lines and nothing else is 385 full and 295 packed.
        // A heading bar raises these to 415 and 325, and a red packet adds another 55 to each.
        if (temp.replyType != -1)
        {
            full += 30;
            packup += 30;
        }
        if (temp.GetMoney)
        {
            full += 55;
            packup += 55;
        }
        temp.SetWidgetSize(full, packup);
    }

    /// <summary>
    /// 从提醒进入的楼层详情
    /// </summary>
    public static NoticeUsedCardDetailInfo CreateNoticeFloorDeatilInfo(string cardId, string floorId, string authorId)
    {
        // Builds only the ids needed to open a floor from a notice. The floor stub points back at
        // the card through cardId.
        NoticeUsedCardDetailInfo temp = new NoticeUsedCardDetailInfo();
        temp.id = cardId ?? string.Empty;
        temp.authorId = authorId ?? string.Empty;
        temp.tempNoticeInfo = new ReplyInfoClass();
        temp.tempNoticeInfo.id = floorId ?? string.Empty;
        temp.tempNoticeInfo.cardId = temp.id;
        return temp;
    }

    //==================================== 用户 ====================================
    /// <summary>
    /// 复制一个用户的信息为作者信息
    /// </summary>
    public static AuthorUserInfo CreateAuthorInfo(UserBaseInfo info)
    {
        // A null source returns null. Otherwise the profile fields are copied into a new
        // AuthorUserInfo.
        if (info == null)
        {
            return null;
        }
        AuthorUserInfo temp = new AuthorUserInfo();
        temp.WidgetSize = info.WidgetSize;
        temp.uuId = info.uuId;
        temp.userType = info.userType;
        temp.loginType = info.loginType;
        temp.sex = info.sex;
        temp.mainImage = info.mainImage;
        temp.otherName = info.otherName;
        temp.headVersion = info.headVersion;
        temp.headUrl = info.headUrl;
        temp.animationHeadId = info.animationHeadId;
        temp.outFrameId = info.outFrameId;
        temp.userKind = info.userKind;
        temp.upLvNeedMoney = info.upLvNeedMoney;
        temp.nowPayMoney = info.nowPayMoney;
        temp.lv = info.lv;
        temp.CareNumber = info.CareNumber;
        temp.FansNumber = info.FansNumber;
        temp.CardNumber = info.CardNumber;
        temp.CollectNumber = info.CollectNumber;
        temp.careState = info.careState;
        // The care, fans and card lists are handed over through the setters rather than assigned
        // directly.
        temp.SetCareList(info.careList);
        temp.SetFansList(info.fansList);
        temp.SetCardList(info.cardList);
        // Both objects have showMoreText set to true while moreText is read and assigned. The
        // source's flag is then restored and copied to the result, so the flag ends unchanged on
        // the source and equal on both.
        temp.showMoreText = true;
        bool showMore = info.showMoreText;
        info.showMoreText = true;
        temp.moreText = info.moreText;
        info.showMoreText = showMore;
        temp.showMoreText = showMore;
        temp.sampleIntroduct = info.sampleIntroduct;
        temp.hotValue = info.hotValue;
        temp.refreshId = info.refreshId;
        temp.refreshTime = info.refreshTime;
        // Author-only fields are copied only when the source is itself an AuthorUserInfo. The two
        // story lists become new lists that hold the same summary objects.
        AuthorUserInfo author = info as AuthorUserInfo;
        if (author != null)
        {
            temp.WorkNumber = author.WorkNumber;
            temp.otherBlogInfo = author.otherBlogInfo;
            temp.storyList = new List<string>(author.storyList);
            temp.storySamplelist = new List<CardSampleInfoClass>(author.storySamplelist);
        }
        return temp;
    }

    /// <summary>
    /// 只有基础信息的用户 (跳转到用户主页前使用)
    /// </summary>
    public static AuthorUserInfo CreateAuthorInfo(string id, string headUrl, string headVersion, string name, string lv,
        UserType type, string kind, string animationHeadId, string outFrameId)
    {
        // Builds a minimal profile from header data. An empty kind becomes "0", and the row height
        // is the fixed user-row value.
        AuthorUserInfo temp = new AuthorUserInfo();
        temp.uuId = id ?? string.Empty;
        temp.headUrl = headUrl ?? string.Empty;
        temp.headVersion = headVersion ?? string.Empty;
        temp.otherName = name ?? string.Empty;
        temp.lv = lv ?? string.Empty;
        temp.userType = type;
        temp.userKind = string.IsNullOrEmpty(kind) ? "0" : kind;
        temp.animationHeadId = animationHeadId ?? string.Empty;
        temp.outFrameId = outFrameId ?? string.Empty;
        temp.WidgetSize = GetCellHeigth(temp);
        return temp;
    }

    /// <summary>
    /// 作者主页详情 (ty 8)
    /// 服务器字段: 同 CreateNormalUserInfo (sign 也是主页简介), 另有 wNum 作品数, blog 额外blog, works 作品列表 (卡牌简要信息, 默认类型为连载)
    /// isAuthor: 没有 uTy 时按 KOL 处理
    /// </summary>
    public static AuthorUserInfo CreateAuthorInfo(AuthorUserInfo temp, Hashtable ht, string id, string name, string headUrl,
        string headVersion, string lv, string animationHeadId, string outFrameId, bool isAuthor)
    {
        // isAuthor only decides the starting type of a newly created object. An existing object's
        // type is kept, and a uTy in the table overrides either one.
        if (temp == null)
        {
            temp = new AuthorUserInfo();
            if (isAuthor)
            {
                temp.userType = UserType.kol;
            }
        }
        // SetUserDetail runs before the null-table check, so the argument values fill the profile
        // even when no table is given.
        SetUserDetail(temp, ht, id, name, headUrl, headVersion, lv, animationHeadId, outFrameId);
        if (ht == null)
        {
            return temp;
        }
        SetInt(ref temp.WorkNumber, ht, "wNum");
        // sign was already written to moreText by SetUserDetail; here it also fills
        // sampleIntroduct.
        SetString(ref temp.sampleIntroduct, ht, "sign");
        SetString(ref temp.otherBlogInfo, ht, "blog");
        List<Hashtable> works = GetTableList(ht, "works");
        for (int i = 0, count = works.Count; i < count; i++)
        {
            Hashtable work = works[i];
            // Missing keys are written into the server's work table itself: ty defaults to
            // serials, uTy is filled back from the author's type, and kd from the author's kind.
            if (!work.ContainsKey("ty"))
            {
                work["ty"] = ((int)CardType.serials).ToString();
            }
            if (!work.ContainsKey("uTy"))
            {
                // The stored type has 1 subtracted so that GetUserType's +1 gives back the same
                // value. Example: value 2 is written as "1" and read back as 2.
                work["uTy"] = ((int)temp.userType - 1).ToString();
            }
            if (!work.ContainsKey("kd"))
            {
                work["kd"] = temp.userKind;
            }
            // Existing summaries are matched by id and updated in place, and new ones are
            // appended. Works missing from this response are not removed, and storyList gains each
            // id at most once.
            CardSampleInfoClass story = temp.StoryListOwnedStoryId(GetInfo(work, "id"));
            if (story == null)
            {
                story = CreateCardSampleInfoClass(null, work, temp.uuId, temp.headUrl, temp.headVersion, temp.otherName, temp.lv, temp.animationHeadId, temp.outFrameId);
                temp.storySamplelist.Add(story);
            }
            else
            {
                CreateCardSampleInfoClass(story, work, temp.uuId, temp.headUrl, temp.headVersion, temp.otherName, temp.lv, temp.animationHeadId, temp.outFrameId);
            }
            if (!temp.storyList.Contains(story.id))
            {
                temp.storyList.Add(story.id);
            }
        }
        return temp;
    }

    /// <summary>
    /// 普通用户主页详情 (ty 7)
    /// 服务器字段: nNa 昵称, imgUrl 头像, imgVer 头像版本, lv 等级, ahd 动态头像, fhd 外框 (没有时用参数),
    /// uTy 用户类型, kd 用户类别, sex 性别, img 主页底图, sign 签名, care 关注状态, fri 关注数, fans 粉丝数,
    /// postNum 发卡数, colNum 收藏数, hot 热值, post 卡牌列表 (卡牌简要信息)
    /// </summary>
    public static UserBaseInfo CreateNormalUserInfo(UserBaseInfo temp, Hashtable ht, string id, string name, string headUrl,
        string headVersion, string lv, string animationHeadId, string outFrameId)
    {
        // Normal user pages share SetUserDetail with author pages but skip the author-only fields.
        if (temp == null)
        {
            temp = new UserBaseInfo();
        }
        SetUserDetail(temp, ht, id, name, headUrl, headVersion, lv, animationHeadId, outFrameId);
        return temp;
    }

    static void SetUserDetail(UserBaseInfo temp, Hashtable ht, string id, string name, string headUrl,
        string headVersion, string lv, string animationHeadId, string outFrameId)
    {
        // uuId always comes from the argument, even when the table has its own id.
        temp.uuId = id ?? string.Empty;
        // Each header field prefers a non-empty table value, then a non-null argument, then the
        // current value. An empty-string argument therefore clears the field.
        temp.otherName = OwnValue(ht, "nNa") ? GetInfo(ht, "nNa") : (name ?? temp.otherName);
        temp.headUrl = OwnValue(ht, "imgUrl") ? GetInfo(ht, "imgUrl") : (headUrl ?? temp.headUrl);
        temp.headVersion = OwnValue(ht, "imgVer") ? GetInfo(ht, "imgVer") : (headVersion ?? temp.headVersion);
        temp.lv = OwnValue(ht, "lv") ? GetInfo(ht, "lv") : (lv ?? temp.lv);
        temp.animationHeadId = OwnValue(ht, "ahd") ? GetInfo(ht, "ahd") : (animationHeadId ?? temp.animationHeadId);
        temp.outFrameId = OwnValue(ht, "fhd") ? GetInfo(ht, "fhd") : (outFrameId ?? temp.outFrameId);
        // The row height is set before the null-table check and does not depend on content.
        temp.WidgetSize = GetCellHeigth(temp);
        if (ht == null)
        {
            return;
        }
        temp.userType = GetUserType(ht, "uTy", temp.userType);
        SetString(ref temp.userKind, ht, "kd");
        SetString(ref temp.sex, ht, "sex");
        SetString(ref temp.mainImage, ht, "img");
        // A sign sets moreText and turns showMoreText on. An absent sign leaves both as they were.
        if (OwnValue(ht, "sign"))
        {
            temp.moreText = GetInfo(ht, "sign");
            temp.showMoreText = true;
        }
        SetString(ref temp.careState, ht, "care");
        // The fri and fans reads behave like SetInt: present but unreadable values keep the
        // current counts.
        if (OwnValue(ht, "fri"))
        {
            temp.CareNumber = GetInt(ht, "fri", temp.CareNumber);
        }
        if (OwnValue(ht, "fans"))
        {
            temp.FansNumber = GetInt(ht, "fans", temp.FansNumber);
        }
        SetInt(ref temp.CardNumber, ht, "postNum");
        SetInt(ref temp.CollectNumber, ht, "colNum");
        SetString(ref temp.hotValue, ht, "hot");
        // Posts get the same uTy and kd back-fill as author works but no ty default. They are
        // matched by id in cardList, updated in place or appended, and never removed.
        List<Hashtable> posts = GetTableList(ht, "post");
        for (int i = 0, count = posts.Count; i < count; i++)
        {
            Hashtable post = posts[i];
            if (!post.ContainsKey("uTy"))
            {
                post["uTy"] = ((int)temp.userType - 1).ToString();
            }
            if (!post.ContainsKey("kd"))
            {
                post["kd"] = temp.userKind;
            }
            CardSampleInfoClass card = temp.CardListOwnedCardId(GetInfo(post, "id"));
            if (card == null)
            {
                temp.cardList.Add(CreateCardSampleInfoClass(null, post, temp.uuId, temp.headUrl, temp.headVersion, temp.otherName, temp.lv, temp.animationHeadId, temp.outFrameId));
            }
            else
            {
                CreateCardSampleInfoClass(card, post, temp.uuId, temp.headUrl, temp.headVersion, temp.otherName, temp.lv, temp.animationHeadId, temp.outFrameId);
            }
        }
    }

    /// <summary>
    /// 关注/粉丝/推荐列表里的用户
    /// 服务器字段: friId 用户id, nNa 昵称, imgUrl 头像, imgVer 头像版本, lv 等级, uTy 用户类型, kd 用户类别,
    /// ahd 动态头像, fhd 外框, care 关注状态(0未关注 1已关注 2互相关注), fri 关注数, fans 粉丝数, sign 签名, time 刷新时间
    /// </summary>
    public static UserBaseInfo CreateCareUserBaseInfoClass(UserBaseInfo temp, Hashtable ht)
    {
        // Without a table the object is returned with no fields touched, and WidgetSize is not
        // set.
        if (temp == null)
        {
            temp = new UserBaseInfo();
        }
        if (ht == null)
        {
            return temp;
        }
        // Users in follow lists are identified by friId rather than auId.
        SetString(ref temp.uuId, ht, "friId");
        SetBaseUser(temp, ht);
        SetString(ref temp.careState, ht, "care");
        if (OwnValue(ht, "fri"))
        {
            temp.CareNumber = GetInt(ht, "fri", temp.CareNumber);
        }
        if (OwnValue(ht, "fans"))
        {
            temp.FansNumber = GetInt(ht, "fans", temp.FansNumber);
        }
        SetString(ref temp.sampleIntroduct, ht, "sign");
        SetString(ref temp.refreshTime, ht, "time");
        // refreshId follows the user id.
        temp.refreshId = temp.uuId;
        temp.WidgetSize = GetCellHeigth(temp);
        return temp;
    }

    /// <summary>
    /// 用户基础信息 (热门作者 打赏榜 出价人 参与讨论的人)
    /// 服务器字段: auId 用户id, nNa 昵称, imgUrl 头像, imgVer 头像版本, lv 等级, uTy 用户类型, kd 用户类别,
    /// ahd 动态头像, fhd 外框, sign 简介, hot 热值
    /// 没有 auId 时返回 null (只更新旧对象时除外)
    /// </summary>
    public static UserBaseInfo CreateUserBaseInfo(UserBaseInfo temp, Hashtable ht)
    {
        // A new object is only made when auId is present. A null table with no object to update
        // returns null, and callers drop those users. An existing object is updated from any
        // table, with or without auId.
        if (temp == null)
        {
            if (!OwnValue(ht, "auId"))
            {
                return null;
            }
            temp = new UserBaseInfo();
        }
        if (ht == null)
        {
            return temp;
        }
        SetString(ref temp.uuId, ht, "auId");
        SetBaseUser(temp, ht);
        SetString(ref temp.sampleIntroduct, ht, "sign");
        SetString(ref temp.hotValue, ht, "hot");
        temp.refreshId = temp.uuId;
        temp.WidgetSize = GetCellHeigth(temp);
        return temp;
    }

    /// <summary>
    /// Shared by the follow-list and basic user builders. Each field changes only when its key
    /// holds a non-empty value.
    /// </summary>
    static void SetBaseUser(UserBaseInfo temp, Hashtable ht)
    {
        SetString(ref temp.otherName, ht, "nNa");
        if (OwnValue(ht, "imgUrl"))
        {
            temp.headUrl = GetInfo(ht, "imgUrl");
        }
        SetString(ref temp.headVersion, ht, "imgVer");
        SetString(ref temp.lv, ht, "lv");
        temp.userType = GetUserType(ht, "uTy", temp.userType);
        SetString(ref temp.userKind, ht, "kd");
        SetString(ref temp.animationHeadId, ht, "ahd");
        SetString(ref temp.outFrameId, ht, "fhd");
    }

    /// <summary>
    /// 打赏榜的一项
    /// 服务器字段: 用户同 CreateUserBaseInfo, gold 打赏金额
    /// </summary>
    public static RewardUserInfo CreateRewardUserInfo(RewardUserInfo temp, Hashtable ht)
    {
        if (temp == null)
        {
            temp = new RewardUserInfo();
        }
        // userInfo is made non-null first, so CreateUserBaseInfo updates it in place and its auId
        // requirement cannot drop the user here. Its return value is not needed.
        if (temp.userInfo == null)
        {
            temp.userInfo = new UserBaseInfo();
        }
        CreateUserBaseInfo(temp.userInfo, ht);
        SetString(ref temp.gold, ht, "gold");
        return temp;
    }

    //==================================== 提醒 ====================================
    /// <summary>
    /// 提醒
    /// 服务器字段: id, ty 提醒类型(NoticeType), title 标题(相关用户名), time 时间, info 内容(相关标题),
    /// sta 状态, num 数量(楼层号), gold 金币, tid 目标卡牌id, flId 目标楼层id, tTy 跳转类型, tVal 跳转值
    /// 没有 id 时返回 null
    /// </summary>
    public static NoticeInfoClass CreateNoticeInfo(NoticeInfoClass temp, Hashtable ht)
    {
        // A new notice needs a non-empty id, otherwise the result is null. An existing notice can
        // be updated from any table.
        if (temp == null)
        {
            if (!OwnValue(ht, "id"))
            {
                return null;
            }
            temp = new NoticeInfoClass();
        }
        if (ht == null)
        {
            return temp;
        }
        SetString(ref temp.id, ht, "id");
        if (OwnValue(ht, "ty"))
        {
            // The ty number is cast unchecked to NoticeType.
            temp.type = (NoticeType)GetInt(ht, "ty", 0);
        }
        SetString(ref temp.title, ht, "title");
        temp.sendTime = GetTime(ht, "time", temp.sendTime);
        SetString(ref temp.info, ht, "info");
        SetString(ref temp.nowState, ht, "sta");
        SetString(ref temp.number, ht, "num");
        SetString(ref temp.gold, ht, "gold");
        SetString(ref temp.targetId, ht, "tid");
        SetString(ref temp.floorId, ht, "flId");
        SetString(ref temp.targetType, ht, "tTy");
        SetString(ref temp.targetValue, ht, "tVal");
        // showGoTo is true for any target type other than empty or "0". It has to be set before
        // the row height, which adds 40 pixels for it.
        temp.showGoTo = !string.IsNullOrEmpty(temp.targetType) && temp.targetType != "0";
        temp.WidgetSize = GetCellHeigth(temp);
        return temp;
    }

    //==================================== 故事 ====================================
    /// <summary>
    /// 新版故事线
    /// 服务器字段: id, title 名字, mImg 主图, click 点击数, lNum 被赞数, sNum 分享数, time 更新时间, top 置顶状态, tags 标签列表
    /// </summary>
    public static StoryLineInfoClassNew CreateStoryLineInfoNew(StoryLineInfoClassNew temp, Hashtable ht)
    {
        // Each field changes only when present. tags replaces the whole list, and nothing here
        // sets WidgetSize.
        if (temp == null)
        {
            temp = new StoryLineInfoClassNew();
        }
        if (ht == null)
        {
            return temp;
        }
        SetString(ref temp.id, ht, "id");
        SetString(ref temp.title, ht, "title");
        SetString(ref temp.mainImage, ht, "mImg");
        SetInt(ref temp.clickNumber, ht, "click");
        SetInt(ref temp.likeNumber, ht, "lNum");
        SetInt(ref temp.shareNumber, ht, "sNum");
        temp.updateTime = GetTime(ht, "time", temp.updateTime);
        SetString(ref temp.topState, ht, "top");
        if (OwnValue(ht, "tags"))
        {
            temp.tags = GetStringList(ht, "tags");
        }
        return temp;
    }

    /// <summary>
    /// 连载详情
    /// 服务器字段: ty 类型, na 作品名, mImg 主图, icon 图标, click 点击数, pop 人气数, lNum 被赞数, sNum 分享数,
    /// intro 介绍, bg 背景图, auId 发布者id, authors 作者列表 (见 CreateUserBaseInfo), tags 标签列表,
    /// chapter 章节列表 (章节id 或 章节信息, 见 CreateStoryChapterInfo), rh 打赏头像列表, rwd 悬赏数, rwi 我的打赏名次,
    /// week / month / all 打赏榜 (见 CreateRewardUserInfo)
    /// </summary>
    public static StoryInfo CreateStoryDetailInfo(StoryInfo temp, Hashtable ht, string id)
    {
        // Both story detail entry points share SetStoryDetail, so they accept the same fields.
        return SetStoryDetail(temp, ht, id);
    }

    /// <summary>
    /// 连载详情 (新接口, 字段同 CreateStoryDetailInfo)
    /// </summary>
    public static StoryInfo CreateStoryDetailInfoNew(StoryInfo temp, Hashtable ht, string id)
    {
        return SetStoryDetail(temp, ht, id);
    }

    static StoryInfo SetStoryDetail(StoryInfo temp, Hashtable ht, string id)
    {
        // A new story starts as a serial with a reward index of -1, meaning no reward.
        if (temp == null)
        {
            temp = new StoryInfo();
            temp.type = CardType.serials;
            temp.iWasRewardIndex = -1;
        }
        // The story id comes from the argument and is set even when the table is null.
        temp.id = id ?? string.Empty;
        if (ht == null)
        {
            return temp;
        }
        if (OwnValue(ht, "ty"))
        {
            temp.type = (CardType)GetInt(ht, "ty", 0);
        }
        SetString(ref temp.workName, ht, "na");
        SetString(ref temp.mainImage, ht, "mImg");
        SetString(ref temp.icon, ht, "icon");
        // These counters are kept as the server's strings rather than parsed.
        SetString(ref temp.clickNumber, ht, "click");
        SetString(ref temp.popularNumber, ht, "pop");
        SetString(ref temp.likeNumber, ht, "lNum");
        SetString(ref temp.shareNumber, ht, "sNum");
        SetString(ref temp.introduction, ht, "intro");
        SetString(ref temp.backgroundInfo, ht, "bg");
        SetString(ref temp.singleAuthor, ht, "auId");
        // Authors are rebuilt only when the key is present, and entries without auId are dropped.
        if (OwnValue(ht, "authors"))
        {
            temp.authorList.Clear();
            List<Hashtable> authors = GetTableList(ht, "authors");
            for (int i = 0, count = authors.Count; i < count; i++)
            {
                UserBaseInfo user = CreateUserBaseInfo(null, authors[i]);
                if (user != null)
                {
                    temp.authorList.Add(user);
                }
            }
        }
        if (OwnValue(ht, "tags"))
        {
            temp.tagsList = GetStringList(ht, "tags");
        }
        // When chapter is present the id list is rebuilt in server order. Plain values are kept as
        // ids via ToString. Tables are merged into CardDetailInfoManager's shared chapter map, and
        // only their id is kept here. A non-array chapter value just empties the list.
        if (OwnValue(ht, "chapter"))
        {
            temp.storySampleInfo.Clear();
            ArrayList chapters = ht["chapter"] as ArrayList;
            if (chapters != null)
            {
                for (int i = 0, count = chapters.Count; i < count; i++)
                {
                    Hashtable chapter = chapters[i] as Hashtable;
                    if (chapter == null)
                    {
                        if (chapters[i] != null)
                        {
                            temp.storySampleInfo.Add(chapters[i].ToString());
                        }
                        continue;
                    }
                    string chapterId = GetInfo(chapter, "id");
                    // The parent story id is written into a chapter table that lacks sid, so the
                    // cached chapter's storyId points back at this story.
                    if (!chapter.ContainsKey("sid"))
                    {
                        chapter["sid"] = temp.id;
                    }
                    Dictionary<string, StoryChapterInfoClass> chapterList = CardDetailInfoManager.sInstance.StoryChapterList;
                    // A cached chapter is updated with a null id so its own id is kept. A new
                    // chapter is created under chapterId and added to the shared map.
                    if (chapterList.ContainsKey(chapterId))
                    {
                        chapterList[chapterId] = CreateStoryChapterInfo(chapterList[chapterId], chapter, null);
                    }
                    else
                    {
                        chapterList.Add(chapterId, CreateStoryChapterInfo(null, chapter, chapterId));
                    }
                    temp.storySampleInfo.Add(chapterId);
                }
            }
        }
        if (OwnValue(ht, "rh"))
        {
            temp.rewardHeadArray = GetStringList(ht, "rh");
        }
        SetInt(ref temp.rewardNumber, ht, "rwd");
        // Unlike the card detail page, rwi here uses SetInt, so an absent key keeps the old index.
        SetInt(ref temp.iWasRewardIndex, ht, "rwi");
        // The week, month and all-time reward lists are each replaced only when their key is
        // present.
        SetRewardList(temp.weekUserInfo, ht, "week");
        SetRewardList(temp.monthUserInfo, ht, "month");
        SetRewardList(temp.allUserInfo, ht, "all");
        return temp;
    }

    /// <summary>
    /// Each entry becomes a new RewardUserInfo. Tables without auId are still kept, because the
    /// nested user object is created before parsing.
    /// </summary>
    static void SetRewardList(List<RewardUserInfo> list, Hashtable ht, string key)
    {
        if (!OwnValue(ht, key))
        {
            return;
        }
        list.Clear();
        List<Hashtable> items = GetTableList(ht, key);
        for (int i = 0, count = items.Count; i < count; i++)
        {
            list.Add(CreateRewardUserInfo(null, items[i]));
        }
    }

    /// <summary>
    /// 章节
    /// 服务器字段: id, auId 作者id, nNa 作者名, like 点赞状态, title 标题, sTitle 故事线标题, cNa 章节名(第几话),
    /// rNum 已读数, lNum 喜欢数, sNum 分享数, tn 评论楼层数, cNum 关联卡牌数, rh 打赏头像列表, rwd 悬赏数, rwi 我的打赏名次,
    /// toPost / toShop 相关链接列表 (ty id url), time 发布时间, bid 前一章id, aid 后一章id, mImg 图片, sid 故事线id,
    /// pId 所属帖子id, pTitle 帖子标题, img 图片列表, h 图片高度列表, exp 表情列表, cards 卡牌id列表, crt 卡牌刷新时间,
    /// ads 广告状态, adId 目标广告id
    /// id 为 null 时保留原有的 id
    /// </summary>
    public static StoryChapterInfoClass CreateStoryChapterInfo(StoryChapterInfoClass temp, Hashtable ht, string id)
    {
        // A new chapter starts with reward index -1.
        if (temp == null)
        {
            temp = new StoryChapterInfoClass();
            temp.iWasRewardIndex = -1;
        }
        // A null id argument keeps the stored id, which the book-level merge relies on.
        if (id != null)
        {
            temp.id = id;
        }
        if (ht == null)
        {
            return temp;
        }
        // The table's id is used only while the chapter has no id yet, so a known id is never
        // replaced by the table's.
        if (string.IsNullOrEmpty(temp.id))
        {
            SetString(ref temp.id, ht, "id");
        }
        SetString(ref temp.authorId, ht, "auId");
        SetString(ref temp.authorName, ht, "nNa");
        SetString(ref temp.likeState, ht, "like");
        SetString(ref temp.title, ht, "title");
        SetString(ref temp.storyTitle, ht, "sTitle");
        SetString(ref temp.ChapterName, ht, "cNa");
        SetString(ref temp.readNumber, ht, "rNum");
        SetString(ref temp.likeNumber, ht, "lNum");
        SetString(ref temp.shareNumber, ht, "sNum");
        SetString(ref temp.talkNumber, ht, "tn");
        // cNum is parsed to an int while the neighbouring counters stay strings.
        SetInt(ref temp.cardCountNumber, ht, "cNum");
        if (OwnValue(ht, "rh"))
        {
            temp.rewardHeadArray = GetStringList(ht, "rh");
        }
        SetInt(ref temp.rewardNumber, ht, "rwd");
        SetInt(ref temp.iWasRewardIndex, ht, "rwi");
        SetPostList(temp.toPostList, ht, "toPost");
        SetPostList(temp.toShopList, ht, "toShop");
        // An absent time keeps the previous releaseTime.
        temp.releaseTime = GetTime(ht, "time", temp.releaseTime);
        SetString(ref temp.beforeId, ht, "bid");
        SetString(ref temp.afterId, ht, "aid");
        SetString(ref temp.mainImage, ht, "mImg");
        SetString(ref temp.storyId, ht, "sid");
        SetString(ref temp.pId, ht, "pId");
        SetString(ref temp.pTitle, ht, "pTitle");
        // Image heights are read only together with img. Chapters store no widths.
        if (OwnValue(ht, "img"))
        {
            temp.imageInfo = GetStringList(ht, "img");
            temp.heightList = GetIntList(ht, "h");
        }
        if (OwnValue(ht, "exp"))
        {
            temp.expressionList = GetStringList(ht, "exp");
        }
        if (OwnValue(ht, "cards"))
        {
            temp.cardIdList = GetStringList(ht, "cards");
        }
        SetString(ref temp.cardRefreshTime, ht, "crt");
        SetString(ref temp.adState, ht, "ads");
        SetString(ref temp.targetADId, ht, "adId");
        return temp;
    }

    /// <summary>
    /// The list is cleared and rebuilt only when the key is present. Each item's ty, id and url
    /// default to empty strings.
    /// </summary>
    static void SetPostList(List<StoryChapterInfoClass.toPostInfo> list, Hashtable ht, string key)
    {
        if (!OwnValue(ht, key))
        {
            return;
        }
        list.Clear();
        List<Hashtable> items = GetTableList(ht, key);
        for (int i = 0, count = items.Count; i < count; i++)
        {
            StoryChapterInfoClass.toPostInfo info = new StoryChapterInfoClass.toPostInfo();
            info.type = GetInfo(items[i], "ty");
            info.id = GetInfo(items[i], "id");
            info.url = GetInfo(items[i], "url");
            list.Add(info);
        }
    }

    /// <summary>
    /// 热门连载
    /// 服务器字段: sid 连载id, fcid 第一章id, img 图片, title 标题, nNa 作者名, new 更新状态, info 简介,
    /// see 阅读数, lNum 喜欢数, sNum 分享数
    /// 没有 sid 时返回 null
    /// </summary>
    public static HotStoryInfoClass GetHotStoryInfo(Hashtable ht)
    {
        // Returns null without sid. Otherwise it always returns a new object, with missing text
        // fields set to empty.
        if (!OwnValue(ht, "sid"))
        {
            return null;
        }
        HotStoryInfoClass temp = new HotStoryInfoClass();
        temp.storyId = GetInfo(ht, "sid");
        temp.firstChapterId = GetInfo(ht, "fcid");
        temp.imageUrl = GetInfo(ht, "img");
        temp.title = GetInfo(ht, "title");
        temp.authorName = GetInfo(ht, "nNa");
        temp.newChapterState = GetInfo(ht, "new");
        temp.info = GetInfo(ht, "info");
        SetString(ref temp.seeNumber, ht, "see");
        SetString(ref temp.likeNumber, ht, "lNum");
        SetString(ref temp.shareNumber, ht, "sNum");
        return temp;
    }

    //==================================== 企划 候选 拍卖 ====================================
    /// <summary>
    /// 企划(众筹)详情
    /// 服务器字段: title 主标题, sTitle 副标题, tx 正文, mImg 主图, bg 背景, img 图片列表, sta 状态,
    /// gold 已筹金币, step 每份金币, payTm 筹集截止, prizeTm 开奖时间, pNum 中奖人数,
    /// authors 作者列表 (见 CreateUserBaseInfo), progress 阶段列表 (info num res),
    /// top 出资榜 / win 中奖名单 (auid uTy kd imgUrl imgVer nNa lv gold prize)
    /// </summary>
    public static CrowdfundingInfoClass CreateCrowdfundingDetailInfo(CrowdfundingInfoClass temp, Hashtable ht, string id)
    {
        // The id comes from the argument. A null table returns the object untouched apart from the
        // id.
        if (temp == null)
        {
            temp = new CrowdfundingInfoClass();
        }
        temp.id = id ?? string.Empty;
        if (ht == null)
        {
            return temp;
        }
        SetString(ref temp.mainTitle, ht, "title");
        SetString(ref temp.sTitle, ht, "sTitle");
        SetString(ref temp.text, ht, "tx");
        SetString(ref temp.mainImage, ht, "mImg");
        SetString(ref temp.backgroundInfo, ht, "bg");
        if (OwnValue(ht, "img"))
        {
            temp.imageList = GetStringList(ht, "img");
        }
        SetString(ref temp.nowState, ht, "sta");
        SetInt(ref temp.nowGold, ht, "gold");
        SetInt(ref temp.stepGold, ht, "step");
        temp.endTimePay = GetTime(ht, "payTm", temp.endTimePay);
        temp.endTimePrize = GetTime(ht, "prizeTm", temp.endTimePrize);
        SetInt(ref temp.GetPrizeNumber, ht, "pNum");
        // Authors without auId are dropped. The rest are copied into AuthorUserInfo objects
        // through the copying overload.
        if (OwnValue(ht, "authors"))
        {
            temp.AuthorList.Clear();
            List<Hashtable> authors = GetTableList(ht, "authors");
            for (int i = 0, count = authors.Count; i < count; i++)
            {
                UserBaseInfo user = CreateUserBaseInfo(null, authors[i]);
                if (user != null)
                {
                    temp.AuthorList.Add(CreateAuthorInfo(user));
                }
            }
        }
        if (OwnValue(ht, "progress"))
        {
            temp.progressList.Clear();
            List<Hashtable> steps = GetTableList(ht, "progress");
            for (int i = 0, count = steps.Count; i < count; i++)
            {
                CrowdfundingInfoClass.ProgressInfo step = new CrowdfundingInfoClass.ProgressInfo();
                step.info = GetInfo(steps[i], "info");
                // A stage count that is missing or unreadable becomes 0.
                step.number = GetInt(steps[i], "num", 0);
                step.result = GetInfo(steps[i], "res");
                temp.progressList.Add(step);
            }
        }
        // The top-funder and winner lists are replaced only when their key is present.
        SetSampleUserList(temp.topUserList, ht, "top");
        SetSampleUserList(temp.winerList, ht, "win");
        return temp;
    }

    /// <summary>
    /// Each user entry is a new object read with the lowercase auid key. uTy defaults to normal,
    /// and userKind keeps the object's default unless kd is present.
    /// </summary>
    static void SetSampleUserList(List<CrowdfundingInfoClass.sampleUser> list, Hashtable ht, string key)
    {
        if (!OwnValue(ht, key))
        {
            return;
        }
        list.Clear();
        List<Hashtable> users = GetTableList(ht, key);
        for (int i = 0, count = users.Count; i < count; i++)
        {
            CrowdfundingInfoClass.sampleUser user = new CrowdfundingInfoClass.sampleUser();
            user.uuid = GetInfo(users[i], "auid");
            user.uTy = GetUserType(users[i], "uTy", UserType.normal);
            if (OwnValue(users[i], "kd"))
            {
                user.userKind = GetInfo(users[i], "kd");
            }
            user.headUrl = GetInfo(users[i], "imgUrl");
            user.headVersion = GetInfo(users[i], "imgVer");
            user.name = GetInfo(users[i], "nNa");
            user.lv = GetInfo(users[i], "lv");
            user.countGold = GetInfo(users[i], "gold");
            user.prizeInfo = GetInfo(users[i], "prize");
            list.Add(user);
        }
    }

    /// <summary>
    /// 收纳(候选)详情
    /// 服务器字段: title 标题, tx 正文, mImg 主图, img 图片列表, num 候选数, endTm 截止时间, col 收藏状态(1),
    /// intro 简介, sta 状态, cards 候选卡牌id列表, prize 奖项列表 (na 奖项名, card 卡牌简要信息)
    /// </summary>
    public static CandidatesInfoClass CreateCandidatesDetailInfo(CandidatesInfoClass temp, Hashtable ht, string id)
    {
        // The id comes from the argument. Candidate ids and images are replaced only when their
        // keys are present.
        if (temp == null)
        {
            temp = new CandidatesInfoClass();
        }
        temp.id = id ?? string.Empty;
        if (ht == null)
        {
            return temp;
        }
        SetString(ref temp.title, ht, "title");
        SetString(ref temp.text, ht, "tx");
        SetString(ref temp.mainImage, ht, "mImg");
        if (OwnValue(ht, "img"))
        {
            temp.imageList = GetStringList(ht, "img");
        }
        SetString(ref temp.candidatesCount, ht, "num");
        temp.endTime = GetTime(ht, "endTm", temp.endTime);
        // collectionState is a bool: only "1" or "true" set it, any other present value clears it,
        // and absence keeps it.
        temp.collectionState = GetBool(ht, "col", temp.collectionState);
        SetString(ref temp.introduct, ht, "intro");
        SetString(ref temp.nowState, ht, "sta");
        if (OwnValue(ht, "cards"))
        {
            temp.candidatesIdList = GetStringList(ht, "cards");
        }
        if (OwnValue(ht, "prize"))
        {
            temp.prizeList.Clear();
            List<Hashtable> prizes = GetTableList(ht, "prize");
            for (int i = 0, count = prizes.Count; i < count; i++)
            {
                PrizeInfo prize = new PrizeInfo();
                prize.prizeName = GetInfo(prizes[i], "na");
                // A prize without a card table is still added with its card left unset. The card's
                // author fields are read from the card table itself.
                Hashtable card = prizes[i]["card"] as Hashtable;
                if (card != null)
                {
                    prize.card = CreateCardSampleInfoClass(null, card,
                        GetInfo(card, "auId"), GetInfo(card, "imgUrl"), GetInfo(card, "imgVer"), GetInfo(card, "nNa"),
                        GetInfo(card, "lv"), GetInfo(card, "ahd"), GetInfo(card, "fhd"));
                }
                temp.prizeList.Add(prize);
            }
        }
        return temp;
    }

    /// <summary>
    /// 拍卖详情
    /// 服务器字段: col 收藏状态, mImg 主图, title 标题, tx 正文, img 图片列表, h 图片高度列表, w 图片宽度列表,
    /// jNum 参与人数, gold 当前价, bGold 起拍价, step 加价幅度, pNum 出价次数, maxT 最多出价次数, maxV 最大加价比例,
    /// sta 拍卖状态, endTm 结束时间, myT 我已出价次数, items 出价列表 (见 CreateBuyCardItemInfo)
    /// </summary>
    public static BuyCardInfoClass CreateBuyCardInfo(BuyCardInfoClass temp, Hashtable ht, string id)
    {
        // The id comes from the argument. Image height and width lists are read only together with
        // img.
        if (temp == null)
        {
            temp = new BuyCardInfoClass();
        }
        temp.id = id ?? string.Empty;
        if (ht == null)
        {
            return temp;
        }
        SetString(ref temp.collectState, ht, "col");
        SetString(ref temp.mainImage, ht, "mImg");
        SetString(ref temp.title, ht, "title");
        SetString(ref temp.text, ht, "tx");
        if (OwnValue(ht, "img"))
        {
            temp.imageList = GetStringList(ht, "img");
            temp.imageHeightList = GetIntList(ht, "h");
            temp.imageWidthList = GetIntList(ht, "w");
        }
        SetString(ref temp.joinUserNumber, ht, "jNum");
        SetInt(ref temp.nowGold, ht, "gold");
        SetInt(ref temp.beginGold, ht, "bGold");
        SetInt(ref temp.stepGold, ht, "step");
        SetString(ref temp.payNumber, ht, "pNum");
        SetInt(ref temp.maxPayTimes, ht, "maxT");
        // maxAddPayValue is kept as a float and keeps its old value when absent or unreadable.
        temp.maxAddPayValue = GetFloat(ht, "maxV", temp.maxAddPayValue);
        SetString(ref temp.buyState, ht, "sta");
        temp.endTime = GetTime(ht, "endTm", temp.endTime);
        temp.subTime = TimeSpan.Zero; // 服务器与本机的时间差 (ToolScript.GetNowSubTimeFormatSubAndMilliseconds): 服务器未给出时间，视为无差
        SetInt(ref temp.iHadPayTimes, ht, "myT");
        if (OwnValue(ht, "items"))
        {
            temp.payItemList.Clear();
            List<Hashtable> items = GetTableList(ht, "items");
            for (int i = 0, count = items.Count; i < count; i++)
            {
                BuyCardItemInfo item = CreateBuyCardItemInfo(items[i]);
                // Only the first bid in server order is flagged isFirst.
                item.isFirst = i == 0;
                temp.payItemList.Add(item);
            }
        }
        return temp;
    }

    /// <summary>
    /// 拍卖的一次出价
    /// 服务器字段: id, pNum 出价, time 出价时间, 出价人同 CreateUserBaseInfo
    /// </summary>
    public static BuyCardItemInfo CreateBuyCardItemInfo(Hashtable ht)
    {
        // Always returns a new item with a fixed 110-pixel row. The bidder is read from the same
        // table into a fresh user object, so a bid without auId still has a non-null userInfo.
        BuyCardItemInfo temp = new BuyCardItemInfo();
        temp.id = GetInfo(ht, "id");
        SetString(ref temp.payNumber, ht, "pNum");
        temp.endTime = GetTime(ht, "time", temp.endTime);
        temp.userInfo = CreateUserBaseInfo(new UserBaseInfo(), ht);
        temp.WidgetSize = 110;
        return temp;
    }

    //==================================== 商城 订单 活动 ====================================
    /// <summary>
    /// 商品
    /// 服务器字段: sta 状态, mImg 主图, title 标题, endTm 截止时间, num 剩余数量, bNum 购买人数,
    /// users 购买人列表 (见 CreateUserBaseInfo), img 图片列表, h 图片高度列表, w 图片宽度列表,
    /// sale 折扣, gold 金币价格, tt 点券价格, cond 购买选项 (列表的列表), own 我已拥有数, max 最多购买数
    /// </summary>
    public static StoreItemInfoClass CreateStoreItemInfo(StoreItemInfoClass temp, Hashtable ht, string id)
    {
        // The id comes from the argument. Buyers without auId are dropped, and image size lists
        // are read only together with img.
        if (temp == null)
        {
            temp = new StoreItemInfoClass();
        }
        temp.id = id ?? string.Empty;
        if (ht == null)
        {
            return temp;
        }
        SetString(ref temp.nowState, ht, "sta");
        SetString(ref temp.mainTextureUrl, ht, "mImg");
        SetString(ref temp.title, ht, "title");
        temp.endTime = GetTime(ht, "endTm", temp.endTime);
        SetString(ref temp.surplusNumber, ht, "num");
        SetString(ref temp.buyUserNumber, ht, "bNum");
        if (OwnValue(ht, "users"))
        {
            temp.buyUserList.Clear();
            List<Hashtable> users = GetTableList(ht, "users");
            for (int i = 0, count = users.Count; i < count; i++)
            {
                UserBaseInfo user = CreateUserBaseInfo(null, users[i]);
                if (user != null)
                {
                    temp.buyUserList.Add(user);
                }
            }
        }
        if (OwnValue(ht, "img"))
        {
            temp.imageList = GetStringList(ht, "img");
            temp.imageHList = GetIntList(ht, "h");
            temp.imageWList = GetIntList(ht, "w");
        }
        temp.saleValue = GetFloat(ht, "sale", temp.saleValue);
        SetInt(ref temp.needMoney, ht, "gold");
        SetInt(ref temp.needTicket, ht, "tt");
        if (OwnValue(ht, "cond"))
        {
            temp.buyConditionList.Clear();
            // Each condition becomes a list of strings. An inner array maps null items to "", a
            // scalar becomes a one-item list, and a null entry still adds an empty list so
            // positions stay aligned. Example: [["S","M"],"red",null] gives three lists of sizes
            // 2, 1 and 0.
            ArrayList conditions = ht["cond"] as ArrayList;
            if (conditions != null)
            {
                for (int i = 0, count = conditions.Count; i < count; i++)
                {
                    List<string> condition = new List<string>();
                    ArrayList values = conditions[i] as ArrayList;
                    if (values != null)
                    {
                        for (int j = 0; j < values.Count; j++)
                        {
                            condition.Add(values[j] == null ? string.Empty : values[j].ToString());
                        }
                    }
                    else if (conditions[i] != null)
                    {
                        condition.Add(conditions[i].ToString());
                    }
                    temp.buyConditionList.Add(condition);
                }
            }
        }
        SetInt(ref temp.MyOwnNumber, ht, "own");
        SetInt(ref temp.MaxBuyNumber, ht, "max");
        // The title is wrapped at 18 full-width characters (36 half-width) with 36 pixels per
        // line. Example: a 20-character Chinese title counts 40 units, wraps to 2 lines and gives
        // 72; an empty title gives 0.
        temp.titleRectHeigth = TextLines(temp.title, 18) * 36;
        return temp;
    }

    /// <summary>
    /// 订单  type: 0拍卖订单 1商城订单
    /// 服务器字段: id 订单号, orid 支付单号, tid 商品id, img 图片, title 标题, pTy 支付方式, price 价格, tPri 实付,
    /// num 购买数量, bType 购买选项列表, gSta 发货状态, no 快递单号, na 快递名, time 完成时间,
    /// rna 收货人, addr 收货地址, phone 收货电话
    /// </summary>
    public static OrderInfoClass CreateOrderInfo(OrderInfoClass temp, Hashtable ht, string type)
    {
        if (temp == null)
        {
            temp = new OrderInfoClass();
        }
        // A null or empty type defaults to "0". The row height is fixed at 220 and set even when
        // the table is null.
        temp.type = string.IsNullOrEmpty(type) ? "0" : type;
        temp.WidgetSize = 220;
        if (ht == null)
        {
            return temp;
        }
        SetString(ref temp.orderId, ht, "id");
        SetString(ref temp.orid, ht, "orid");
        SetString(ref temp.targetId, ht, "tid");
        SetString(ref temp.image, ht, "img");
        SetString(ref temp.title, ht, "title");
        SetString(ref temp.payType, ht, "pTy");
        SetString(ref temp.price, ht, "price");
        SetString(ref temp.turePrice, ht, "tPri");
        SetString(ref temp.buyNumber, ht, "num");
        if (OwnValue(ht, "bType"))
        {
            temp.buyTypeInfo = GetStringList(ht, "bType");
        }
        SetString(ref temp.goodsState, ht, "gSta");
        SetString(ref temp.number, ht, "no");
        SetString(ref temp.name, ht, "na");
        // An absent time keeps the previous finishTime.
        temp.finishTime = GetTime(ht, "time", temp.finishTime);
        SetString(ref temp.realName, ht, "rna");
        SetString(ref temp.realAddress, ht, "addr");
        SetString(ref temp.realNumber, ht, "phone");
        return temp;
    }

    /// <summary>
    /// 活动
    /// 服务器字段: id, mImg 主图, tUrl 兑换券图片, tt 兑换券数量, na 名字, info 说明, pri 兑换价格,
    /// own 我已兑换的奖品id列表, prize 奖品列表 (id na img pri num), box 宝箱奖励列表 (ty num)
    /// </summary>
    public static ActiveBaseInfo CreateActiveBaseInfo(ActiveBaseInfo temp, Hashtable ht)
    {
        if (temp == null)
        {
            temp = new ActiveBaseInfo();
        }
        if (ht == null)
        {
            return temp;
        }
        SetString(ref temp.id, ht, "id");
        SetString(ref temp.mImageUrl, ht, "mImg");
        SetString(ref temp.theTicketUrl, ht, "tUrl");
        SetInt(ref temp.ticketNumber, ht, "tt");
        SetString(ref temp.name, ht, "na");
        SetString(ref temp.info, ht, "info");
        SetInt(ref temp.changePrice, ht, "pri");
        if (OwnValue(ht, "own"))
        {
            // The owned-prize id list is replaced only when own is present.
            temp.myOwnIdList = GetStringList(ht, "own");
        }
        if (OwnValue(ht, "prize"))
        {
            temp.prizeList.Clear();
            List<Hashtable> prizes = GetTableList(ht, "prize");
            for (int i = 0, count = prizes.Count; i < count; i++)
            {
                ActiveBaseInfo.prizeInfo prize = new ActiveBaseInfo.prizeInfo();
                prize.id = GetInfo(prizes[i], "id");
                prize.name = GetInfo(prizes[i], "na");
                prize.image = GetInfo(prizes[i], "img");
                prize.price = GetInt(prizes[i], "pri", 0);
                prize.number = GetInt(prizes[i], "num", 0);
                temp.prizeList.Add(prize);
            }
        }
        if (OwnValue(ht, "box"))
        {
            temp.boxPrizeList.Clear();
            List<Hashtable> boxes = GetTableList(ht, "box");
            for (int i = 0, count = boxes.Count; i < count; i++)
            {
                ActiveBaseInfo.boxPrizeInfo box = new ActiveBaseInfo.boxPrizeInfo();
                // A box without ty gets type "0", and a missing count becomes 0.
                box.type = OwnValue(boxes[i], "ty") ? GetInfo(boxes[i], "ty") : "0";
                box.number = GetInt(boxes[i], "num", 0);
                temp.boxPrizeList.Add(box);
            }
        }
        return temp;
    }

    /// <summary>
    /// 问答题
    /// 服务器字段: id, sta 题面类型(0文本 1图文 2图片选项), ty 题型(0四选一 1二选一), tx 题目, img 题目图片,
    /// val 选项文字列表, imgs 选项图片列表, res 正确答案 (从1开始)
    /// </summary>
    public static AskInfoClass GetAskInfo(Hashtable ht)
    {
        // Always returns a new object. sta, tx, img and res become empty when absent, while ty
        // keeps the class default. The option text and image lists are empty when their keys are
        // missing.
        AskInfoClass temp = new AskInfoClass();
        if (ht == null)
        {
            return temp;
        }
        temp.id = GetInfo(ht, "id");
        temp.state = GetInfo(ht, "sta");
        SetString(ref temp.type, ht, "ty");
        temp.mainText = GetInfo(ht, "tx");
        temp.mainImage = GetInfo(ht, "img");
        temp.value = GetStringList(ht, "val");
        temp.image = GetStringList(ht, "imgs");
        temp.result = GetInfo(ht, "res");
        return temp;
    }

    //==================================== 条目高度 ====================================
    // 列表宽 560 像素, 正文字号约 28 像素: 一行约 20 个汉字 (40 个半角字符)
    const int LineWidth = 40;

    /// <summary>
    /// 文字占的行数 (汉字算 2, 半角字符算 1, 换行另起一行, NGUI 颜色标记不计)
    /// </summary>
    static int TextLines(string text, int charsPerLine)
    {
        // Empty text is 0 lines, and any other text starts at 1.
        if (string.IsNullOrEmpty(text))
        {
            return 0;
        }
        // The width is in half-width units: charsPerLine 20 gives 40. ASCII counts 1 and
        // everything else 2, so 21 Chinese characters reach 42 and wrap onto a second line.
        int width = charsPerLine * 2;
        int lines = 1;
        int now = 0;
        bool inTag = false;
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            if (c == '[')
            {
                // A '[' counts as the start of a markup tag only when its ']' is at most 9
                // characters ahead, like "[-]". The whole span is then skipped. A longer bracket
                // run is counted as visible text.
                int end = text.IndexOf(']', i);
                if (end > i && end - i <= 9)
                {
                    inTag = true;
                }
            }
            if (inTag)
            {
                if (c == ']')
                {
                    inTag = false;
                }
                continue;
            }
            // A newline starts a new line and resets the count. Two newlines in a row add two
            // lines.
            if (c == '\n')
            {
                lines++;
                now = 0;
                continue;
            }
            now += c < 128 ? 1 : 2;
            if (now > width)
            {
                lines++;
                // The character that overflows is counted again at the start of the next line.
                now = c < 128 ? 1 : 2;
            }
        }
        return lines;
    }

    /// <summary>
    /// Returns true for the card types whose list rows show a large image and hide the body text.
    /// </summary>
    static bool IsBigImageType(CardType type)
    {
        switch (type)
        {
            case CardType.chains:
            case CardType.serials:
            case CardType.collect:
            case CardType.crowdfunding:
            case CardType.vote:
            case CardType.buy:
            case CardType.storeCard:
                return true;
        }
        return false;
    }

    /// <summary>
    /// 卡牌列表条目高度 (布局同 CardSampleInfoItemController)
    /// 头像区 100, 标题 30/72 + 15, 正文 (主题类 最多 3 行 每行 30) + 15, 小图 145 / 大图 315 + 15, 底栏 61
    /// noBottom: 没有底栏 (个人主页) 少 35
    /// </summary>
    public static int GetCellHeigth(CardSampleInfoClass info, bool noBottom)
    {
        if (info == null)
        {
            return 0;
        }
        // Ad cards use their own fixed layout.
        if (info.isAD || info.type == CardType.ad)
        {
            return GetADCellHeigth(info);
        }
        int height = 100;
        // A title of more than one 40-unit line takes 72 pixels, and anything else, including an
        // empty title, takes 30. A 15-pixel gap follows either way.
        height += (TextLines(info.title, LineWidth / 2) > 1 ? 72 : 30) + 15;
        bool big = IsBigImageType(info.type);
        // Body text is counted only for small-image types and is capped at 3 lines of 30 pixels.
        if (!big && !string.IsNullOrEmpty(info.text))
        {
            height += Math.Min(TextLines(info.text, LineWidth / 2), 3) * 30 + 15;
        }
        int imageHeight = 0;
        if (info.imageList.Count > 0)
        {
            // The image block is 315 pixels for big types or main recommendations and 145
            // otherwise, plus 15. It is only added when the card has at least one image.
            imageHeight = (big || info.isMainRecommend ? 315 : 145) + 15;
        }
        // The 61-pixel bottom bar is added here, and noBottom takes 35 of it back.
        height += 22 + 24 + 15;
        if (noBottom)
        {
            height -= 35;
        }
        // noIncludeHeight keeps the height without the image block. Example: a small-image card
        // with a one-line title, 70 Chinese characters of text and one image gives 311 here and
        // returns 471.
        info.noIncludeHeight = height;
        return height + imageHeight;
    }

    /// <summary>
    /// 广告卡牌条目高度: 头像区 100, 正文 + 15, 大图 274, 底边 20
    /// </summary>
    public static int GetADCellHeigth(CardSampleInfoClass info)
    {
        // Ad card rows: text is capped at 3 lines, and the image block is a fixed 274 plus a
        // 20-pixel margin. Example: with no text the row is 394.
        if (info == null)
        {
            return 0;
        }
        int height = 100;
        if (!string.IsNullOrEmpty(info.text))
        {
            height += Math.Min(TextLines(info.text, LineWidth / 2), 3) * 30 + 15;
        }
        return height + 274 + 20;
    }

    /// <summary>
    /// 广告楼层高度: 头像区 100, 正文 + 15, 图片 (宽 560 等比) , 底边 20
    /// </summary>
    public static int GetADCellHeigth(ReplyInfoClass info)
    {
        // Ad floors count every text line without a cap, and their images are scaled by
        // ImagesHeight.
        if (info == null)
        {
            return 0;
        }
        int height = 100;
        if (!string.IsNullOrEmpty(info.text))
        {
            height += TextLines(info.text, LineWidth / 2) * 30 + 15;
        }
        height += ImagesHeight(info);
        return height + 20;
    }

    /// <summary>
    /// 卡牌详情的楼层高度 (楼中回复最多显示 5 条, 标题栏和红包的高度由调用处另加)
    /// </summary>
    public static int GetCellHeigth(ReplyInfoClass info, string mainUserId)
    {
        // Returns the expanded height with at most five layers, which is SetFloorSize's full value
        // before its heading and red-packet additions.
        return FloorHeight(info, false, 5);
    }

    /// <summary>
    /// 楼层详情页里的楼层高度  showAllReply: 显示全部楼中回复
    /// </summary>
    public static int GetCellHeigth(ReplyInfoClass info, bool showAllReply)
    {
        // int.MaxValue lets Math.Min pick the real layer count, so every layer is counted and no
        // more-row is added.
        return FloorHeight(info, false, showAllReply ? int.MaxValue : 5);
    }

    static int ImagesHeight(ReplyInfoClass info)
    {
        int height = 0;
        // Empty image URLs are skipped, but the loop index still selects the size, so sizes stay
        // paired with their positions.
        for (int i = 0, count = info.imageList.Count; i < count; i++)
        {
            if (string.IsNullOrEmpty(info.imageList[i]))
            {
                continue;
            }
            int h = i < info.hList.Count ? info.hList[i] : 0;
            int w = i < info.wList.Count ? info.wList[i] : 0;
            // Known sizes scale to the 560-pixel width with integer division, and unknown sizes
            // take 315. Each image adds a 10-pixel gap. Example: w 800 and h 600 give 420 + 10 =
            // 430.
            height += (h > 0 && w > 0 ? h * 560 / w : 315) + 10;
        }
        for (int i = 0, count = info.videoInfo.Count; i < count; i++)
        {
            Vector2 size = info.videoInfo[i].imageSize;
            // Videos use the same scaling from their float sizes, truncated to an int.
            height += (size.x > 0 && size.y > 0 ? (int)(size.y * 560 / size.x) : 315) + 10;
        }
        return height;
    }

    /// <summary>
    /// 头像区 100, 主楼标题 + 15, 正文 (收起时最多 5 行) + 15, 图片和视频, 投票, 楼中回复 (每条 40, 更多 40), 底边 30
    /// </summary>
    static int FloorHeight(ReplyInfoClass info, bool packup, int maxLayer)
    {
        if (info == null)
        {
            return 0;
        }
        if (info.isAD)
        {
            return GetADCellHeigth(info);
        }
        int height = 100;
        // Only the main floor, numbered "1", shows the post title, at 36 pixels a line plus 15.
        if (info.floornumber == "1" && !string.IsNullOrEmpty(info.pTitle))
        {
            height += TextLines(info.pTitle, LineWidth / 2) * 36 + 15;
        }
        if (!string.IsNullOrEmpty(info.text))
        {
            int lines = TextLines(info.text, LineWidth / 2);
            if (packup)
            {
                // The collapsed height shows at most five text lines. Example: 8 lines give 150
                // collapsed and 240 expanded, plus 15 either way.
                lines = Math.Min(lines, 5);
            }
            height += lines * 30 + 15;
        }
        height += ImagesHeight(info);
        if (info.voteInfoList.Count > 0)
        {
            // An unset voteCellHeight falls back to 90 pixels per option. The vote block adds
            // another 60.
            height += (info.voteCellHeight > 0 ? info.voteCellHeight : info.voteInfoList.Count * 90) + 60;
        }
        // Layers are counted only on non-main floors when maxLayer is positive: 40 pixels each,
        // plus a 40-pixel more-row when some are hidden, plus 15. Example: 7 layers with maxLayer
        // 5 give 200 + 40 + 15 = 255.
        if (maxLayer > 0 && info.floornumber != "1" && info.info.Count > 0)
        {
            int show = Math.Min(info.info.Count, maxLayer);
            height += show * 40 + (info.info.Count > show ? 40 : 0) + 15;
        }
        return height + 30;
    }

    /// <summary>
    /// 用户列表条目高度 (关注 粉丝 推荐)
    /// </summary>
    public static int GetCellHeigth(UserBaseInfo info)
    {
        // Every user row is a fixed 160 pixels, whatever its content and even for null.
        return 160;
    }

    /// <summary>
    /// 提醒条目高度: 标题和时间 100, 内容每行 30, 底边 30
    /// </summary>
    public static int GetCellHeigth(NoticeInfoClass info)
    {
        if (info == null)
        {
            return 0;
        }
        // A notice always counts at least one content line, even with empty info. Example: 2 lines
        // without a goto button give 100 + 60 + 30 = 190, and showGoTo adds 40.
        int lines = Math.Max(TextLines(info.info, LineWidth / 2), 1);
        return 100 + lines * 30 + 30 + (info.showGoTo ? 40 : 0);
    }
}
