using System.Collections.Generic;
/// <summary>
/// Plain data holder. Strings start empty and lists start as empty instances, so readers can use
/// them without null checks unless something assigns null.
/// </summary>
public class TopicInfoClass
{
    public int readNumber;                                  // 阅读数
    public int likeNumber;                                  // 喜欢数
    /// <summary>
    /// 卡片类别
    /// </summary>
    public CardType cardType;
    public string id = string.Empty;                        // 卡牌id
    /// <summary>
    /// Stored as a string, so compare with "1" or "0" rather than testing a bool.
    /// </summary>
    public string likeState = string.Empty;                 // 点赞状态        1表示点赞    0表示没有点赞
    /// <summary>
    /// 是否收藏
    /// </summary>
    public string collectState = string.Empty;
    /// <summary>
    /// 图片链接
    /// </summary>
    public string mainImage = string.Empty;
    /// <summary>
    /// 集中顶帖处的   mainId
    /// </summary>
    public string mainId = string.Empty;
    /// <summary>
    /// 板块id
    /// </summary>
    public string forumId = string.Empty;
    public string rmy = string.Empty;
    /// <summary>
    /// 楼层列表
    /// </summary>
    public List<ReplyInfoClass> replayList = new List<ReplyInfoClass>();
    /// <summary>
    /// 角色头像列表
    /// </summary>
    public List<string> rewardHeadArray = new List<string>();
    /// <summary>
    /// awardNumber = 1000 当前悬赏的数量
    /// </summary>
    public int rewardNumber;
    /// <summary>
    /// -1代表没有打赏
    /// 0代表打赏的第1个
    /// 1代表打赏的第2个
    /// 2代表打赏的第3个
    /// </summary>
    public int iWasRewardIndex;
    /// <summary>
    /// 作者自己是否已经悬赏
    /// </summary>
    public bool ownMoney = false;
    /// <summary>
    /// Both amounts default to 0 until the parsed data sets them.
    /// </summary>
    public int beginMoneyNumber = 0;            //广告初始费用
    public int remainMoneyNumber = 0;           //广告到期金额
    /// <summary>
    /// 广告状态  为0表示不接回而且不计时     为1表示可接并且开始计时
    /// </summary>
    public string adState = "0";
    /// <summary>
    /// 本楼层视为其他楼层帖子提供的广告  (只有当前帖子没有目标帖子时才考虑该数据)
    /// </summary>
    public string targetADId = string.Empty;
}
