/*
 * Extends the author profile with the signed-in user's own state: currency, counters, notice,
 * letter and reply lists, and owned head, frame and title ids, all on one static instance. Reset
 * sets both the inherited profile fields and these fields back to their starting values.
 * CheckUpLvInfo records cumulative payment and may raise the user type. The list lookups scan by
 * id and return the first non-null match. GetUserKindNameList filters the per-user-type title list
 * in ChangeUserBaseInfoManager.lvNameList down to the ids this user owns.
 */
using System.Collections.Generic;

/// <summary>
/// 当前登录用户的信息
/// </summary>
public class MyUserInfoManager : AuthorUserInfo
{
    public static MyUserInfoManager sInstance = new MyUserInfoManager();

    /// <summary>
    /// 现有货币
    /// </summary>
    public int moneyNumber = 0;
    /// <summary>
    /// 现有点券数
    /// </summary>
    public int ticketNumber = 0;
    /// <summary>
    /// 邀请码
    /// </summary>
    public string inviteCode = string.Empty;
    /// <summary>
    /// 邀请码状态 0已填写
    /// </summary>
    public string inviteState = string.Empty;
    /// <summary>
    /// 首页按钮文字、类型、id
    /// </summary>
    public string GoToText = string.Empty;
    /// <summary>
    /// GoToType and GoToId belong with GoToText above; Reset clears all three to empty.
    /// </summary>
    public string GoToType = string.Empty;
    public string GoToId = string.Empty;
    /// <summary>
    /// 真实信息 (领奖用)
    /// </summary>
    public string realName = string.Empty;
    /// <summary>
    /// realAddress and realPhone belong with realName above and are cleared together on Reset.
    /// </summary>
    public string realAddress = string.Empty;
    public string realPhone = string.Empty;
    /// <summary>
    /// 通知数量
    /// </summary>
    public int noticeNumber = 0;
    /// <summary>
    /// 系统通知数量
    /// </summary>
    public int noticeSysNumber = 0;
    /// <summary>
    /// 通知状态 (0 1 3 提醒列表, 3 有新评论; 2 卡片提醒列表): 没有别的状态时是 0
    /// </summary>
    public string noticeState = "0";
    /// <summary>
    /// 私信数量
    /// </summary>
    public int letterNumber = 0;
    /// <summary>
    /// 评论数量
    /// </summary>
    public int replyNumber = 0;
    /// <summary>
    /// 通知列表
    /// </summary>
    public List<NoticeInfoClass> noticeList = new List<NoticeInfoClass>();
    /// <summary>
    /// 卡牌通知列表
    /// </summary>
    public List<NoticeInfoClass> cardNoticeList = new List<NoticeInfoClass>();
    /// <summary>
    /// 私信列表
    /// </summary>
    public List<LetterInfoClass> letterList = new List<LetterInfoClass>();
    /// <summary>
    /// 收到的评论
    /// </summary>
    public List<ReplyInfoClass> replyCardList = new List<ReplyInfoClass>();
    /// <summary>
    /// 收藏列表
    /// </summary>
    public List<CardSampleInfoClass> collectList = new List<CardSampleInfoClass>();
    /// <summary>
    /// 采集库 (卡牌id)
    /// </summary>
    public List<string> collectionList = new List<string>();
    /// <summary>
    /// 拥有的动画头像id
    /// </summary>
    public List<string> myOwnAnimationHeadIdList = new List<string>();
    /// <summary>
    /// 拥有的外框id
    /// </summary>
    public List<string> myOwnFrameIdList = new List<string>();
    /// <summary>
    /// 拥有的称号(用户类别)
    /// </summary>
    public List<string> myOwnUserKind = new List<string>();

    /// <summary>
    /// 退出登录时重置
    /// </summary>
    public void Reset()
    {
        // 基础
        WidgetSize = 0;
        // Reset starts with the fields inherited from AuthorUserInfo and then resets this class's
        // own fields. A new field added to either class has to be added here too, or it carries
        // over from one login to the next.
        uuId = string.Empty;
        userType = UserType.normal;
        loginType = "0";
        sex = string.Empty;
        mainImage = string.Empty;
        otherName = string.Empty;
        headVersion = string.Empty;
        headUrl = string.Empty;
        animationHeadId = string.Empty;
        outFrameId = string.Empty;
        userKind = "0";
        // upLvNeedMoney goes back to 30, not 0. CheckUpLvInfo after the next login compares
        // payment against 30 unless something sets the threshold again.
        upLvNeedMoney = 30;
        nowPayMoney = 0;
        lv = string.Empty;
        CareNumber = 0;
        FansNumber = 0;
        CardNumber = 0;
        CollectNumber = 0;
        careState = "0";
        // Lists are cleared in place rather than replaced, so any other object still holding the
        // same list instance sees it empty afterwards.
        careList.Clear();
        fansList.Clear();
        cardList.Clear();
        showMoreText = false;
        moreText = string.Empty;
        sampleIntroduct = string.Empty;
        hotValue = "0";
        refreshId = string.Empty;
        refreshTime = string.Empty;
        WorkNumber = 0;
        otherBlogInfo = string.Empty;
        storyList.Clear();
        storySamplelist.Clear();
        // 自己
        moneyNumber = 0;
        ticketNumber = 0;
        inviteCode = string.Empty;
        inviteState = string.Empty;
        GoToText = string.Empty;
        GoToType = string.Empty;
        GoToId = string.Empty;
        realName = string.Empty;
        realAddress = string.Empty;
        realPhone = string.Empty;
        noticeNumber = 0;
        noticeSysNumber = 0;
        // noticeState returns to "0", its initial value, rather than to an empty string.
        noticeState = "0";
        letterNumber = 0;
        replyNumber = 0;
        noticeList.Clear();
        cardNoticeList.Clear();
        letterList.Clear();
        replyCardList.Clear();
        collectList.Clear();
        collectionList.Clear();
        myOwnAnimationHeadIdList.Clear();
        myOwnFrameIdList.Clear();
        // After Reset, userType is normal and loginType and userKind are "0". Every count is 0 and
        // every list is empty.
        myOwnUserKind.Clear();
    }

    /// <summary>
    /// 更新累计充值  充满升级所需则晋升见习污师
    /// </summary>
    /// <param name="pay">累计充值数</param>
    public void CheckUpLvInfo(string pay)
    {
        int value;
        // Null, empty or non-integer input, such as "12.5" or "abc", returns early and leaves both
        // nowPayMoney and userType unchanged.
        if (string.IsNullOrEmpty(pay) || !int.TryParse(pay, out value))
        {
            return;
        }
        // Example with upLvNeedMoney at 30: pay "30" stores 30 and turns a normal user into kol,
        // while pay "29" only stores 29. Only a normal user is promoted, and nothing here lowers
        // the type again.
        nowPayMoney = value;
        if (userType == UserType.normal && nowPayMoney >= upLvNeedMoney)
        {
            userType = UserType.kol;
        }
    }

    /// <summary>
    /// 访问收藏列表  找到拥有该cardid的卡牌   没有返回null
    /// </summary>
    public CardSampleInfoClass CollectListCollectCardId(string id)
    {
        // This is the same first-match linear scan as FindNotice: null entries are skipped, and
        // with duplicate ids the earliest entry is returned.
        for (int i = 0, max = collectList.Count; i < max; i++)
        {
            if (collectList[i] != null && collectList[i].id == id)
            {
                return collectList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 访问通知列表  找到该id的通知   没有返回null
    /// </summary>
    public NoticeInfoClass GetNoticeInfoFromList(string id)
    {
        return FindNotice(noticeList, id);
    }

    /// <summary>
    /// 访问卡牌通知列表  找到该id的通知   没有返回null
    /// </summary>
    public NoticeInfoClass GetCardNoticeInfoFromList(string id)
    {
        return FindNotice(cardNoticeList, id);
    }

    /// <summary>
    /// 自己拥有的称号 (当前用户类型下)
    /// </summary>
    public List<ChangeUserBaseInfoKindInfo> GetUserKindNameList()
    {
        // An empty list is returned when lvNameList has no entry for the current userType or that
        // entry is null.
        List<ChangeUserBaseInfoKindInfo> temp = new List<ChangeUserBaseInfoKindInfo>();
        List<ChangeUserBaseInfoKindInfo> all;
        if (!ChangeUserBaseInfoManager.lvNameList.TryGetValue(userType, out all) || all == null)
        {
            return temp;
        }
        for (int i = 0, max = all.Count; i < max; i++)
        {
            // The result keeps the catalogue's order, not the order of myOwnUserKind. Each check
            // is a linear Contains, so the cost grows with both list sizes.
            if (myOwnUserKind.Contains(all[i].id))
            {
                temp.Add(all[i]);
            }
        }
        return temp;
    }

    /// <summary>
    /// Shared by both notice lookups: returns the first non-null notice whose id matches, or null
    /// when the list is empty or has no match.
    /// </summary>
    private static NoticeInfoClass FindNotice(List<NoticeInfoClass> list, string id)
    {
        for (int i = 0, max = list.Count; i < max; i++)
        {
            if (list[i] != null && list[i].id == id)
            {
                return list[i];
            }
        }
        return null;
    }
}
