using System.Collections.Generic;

public class CardDetailInfoManager
{
    public static CardDetailInfoManager sInstance = new CardDetailInfoManager();

    /// <summary>
    /// 临时帖子
    /// </summary>
    public TopicInfoClass TempTopic = new TopicInfoClass();

    /// <summary>
    /// 当前选中的卡牌简述
    /// </summary>
    public CardSampleInfoClass tempSampleCard = null;

    /// <summary>
    /// 当前查看的回复
    /// </summary>
    public ReplyInfoClass tempReplyInfo = null;

    /// <summary>
    /// 帖子详情 (帖子id - 详情)
    /// </summary>
    public Dictionary<string, TopicInfoClass> TopicInfoList = new Dictionary<string, TopicInfoClass>();

    /// <summary>
    /// 章节详情 (章节id - 详情)
    /// </summary>
    public Dictionary<string, StoryChapterInfoClass> StoryChapterList = new Dictionary<string, StoryChapterInfoClass>();

    /// <summary>
    /// 作品详情 (作品id - 详情)
    /// </summary>
    public Dictionary<string, StoryInfo> WorkList = new Dictionary<string, StoryInfo>();

    /// <summary>
    /// 求购卡详情 (id - 详情)
    /// </summary>
    public Dictionary<string, BuyCardInfoClass> BuyCardInfoList = new Dictionary<string, BuyCardInfoClass>();

    /// <summary>
    /// 众筹详情 (id - 详情)
    /// </summary>
    public Dictionary<string, CrowdfundingInfoClass> CrowdfundingInfoList = new Dictionary<string, CrowdfundingInfoClass>();

    /// <summary>
    /// 征集详情 (id - 详情)
    /// </summary>
    public Dictionary<string, CandidatesInfoClass> CandidatesInfoList = new Dictionary<string, CandidatesInfoClass>();

    /// <summary>
    /// 已显示的图片
    /// </summary>
    public List<string> showImageList = new List<string>();

    /// <summary>
    /// 当前显示的作品id
    /// </summary>
    public string NowShowStoryInfoId = string.Empty;

    /// <summary>
    /// 当前显示的章节id
    /// </summary>
    public string NowShowStoryChapterInfoId = string.Empty;

    /// <summary>
    /// 通知所用的楼层详情
    /// </summary>
    public NoticeUsedCardDetailInfo tempNoticeUsedCardDetailInfo = null;

    /// <summary>
    /// 要删除的卡牌id
    /// </summary>
    public string deleteCardId = string.Empty;

    /// <summary>
    /// 要删除的回复id
    /// </summary>
    public string deleteReplayId = string.Empty;

    /// <summary>
    /// 查看更多的求购卡id
    /// </summary>
    public string ShowBuyCardMoreId = string.Empty;
}
