/*
 * Plain data holders for story seasons, story lines, single stories, chapters and reward-ranking
 * rows. Apart from isTodayUpdate they hold no logic. List fields start as empty lists, and most
 * string fields start as empty strings or "0" rather than null.
 */
using System;
using System.Collections.Generic;
/// <summary>
/// A season groups its StoryInfo entries with an id, a name and a map string.
/// </summary>
public class StorySeason
{
    public int raiseX;
    public int raiseY;
    public int soliX;
    public int soliY;
    public string id = string.Empty;
    public string name = string.Empty;
    public string map = string.Empty;
    public List<StoryInfo> storyInfoList = new List<StoryInfo>();
}
/// <summary>
/// A story line owns its StoryInfo list and its author list. StoryInfo.Sl can point back to a line,
/// but nothing here keeps the two directions in step.
/// </summary>
public class StoryLine
{
    public string id = string.Empty;                            // 故事线唯一ID
    public string name = string.Empty;                          // 故事线名字
    public string mainImage = string.Empty;                     // 主图像
    public List<StoryInfo> storyInfoList = new List<StoryInfo>();
    public List<AuthorUserInfo> AuList = new List<AuthorUserInfo>();
}
/// <summary>
/// Summary form of a story line. Its counts are integers, unlike StoryInfo, which keeps its counts
/// as strings.
/// </summary>
public class StoryLineInfoClassNew
{
    public int clickNumber;               // 点击数
    public int likeNumber;                // 被赞数
    public int shareNumber;               // 分享数
    public string id = string.Empty;                        // 故事线唯一ID
    public string mainImage = string.Empty;                 // 主图像
    public string title = string.Empty;                     // 故事线名字
    /// <summary>
    /// 更新时间
    /// </summary>
    public DateTime updateTime = new DateTime();
    /// <summary>
    /// 置顶状态,顶级故事线
    /// </summary>
    public string topState = string.Empty;
    public List<string> tags = new List<string>();
    /// <summary>
    /// 是否刚刚更新过
    /// </summary>
    public bool isTodayUpdate
    {
        get
        {
            // True only when year, month and day all match the local clock, whatever the time of
            // day. The default updateTime is year 1, which never equals the current year, so an
            // unset time reads as not updated today.
            if (updateTime.Year == DateTime.Now.Year)
            {
                if (updateTime.Month == DateTime.Now.Month)
                {
                    if (updateTime.Day == DateTime.Now.Day)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
/// <summary>
/// One story within a line or season: its icon position, reward state, and three reward rankings
/// covering a week, a month and all time.
/// </summary>
public class StoryInfo
{
    public CardType type;
    public int iconX;                    // 图标X
    public int iconY;                    // 图标Y
    public StoryLine Sl;                 //故事线链接
    // 新版的故事线添加的属性
    public int rewardNumber;                                    // awardNumber = 1000 当前悬赏的数量
    public int iWasRewardIndex;                                 //-1代表没有打赏       0代表打赏的第1个     1代表打赏的第2个     2代表打赏的第3个
    public string id = string.Empty;                            // 故事ID
    public string workName = string.Empty;                         // 作品名字
    public string mainImage = string.Empty;                     // 主图像
    public string icon = string.Empty;                          // 图标
    /// <summary>
    /// These counts are strings, so callers must parse them before doing arithmetic.
    /// </summary>
    public string clickNumber = string.Empty;
    public string popularNumber = string.Empty;
    public string likeNumber = string.Empty;                    // 被赞数
    public string shareNumber = string.Empty;                   // 分享数
    public string introduction = string.Empty;                  // 介绍
    public string backgroundInfo = string.Empty;                // 背景
    /// <summary>
    /// singleAuthor is a single string, while authorList holds separate UserBaseInfo entries.
    /// </summary>
    public string singleAuthor = string.Empty;                   //这个故事线的发布者，里边只有userId，userName，userKind，userHeadUrl，userHeadVersion，  
    public List<UserBaseInfo> authorList = new List<UserBaseInfo>();
    public List<string> tagsList = new List<string>();
    public List<string> storySampleInfo = new List<string>();
    public List<string> rewardHeadArray = new List<string>();   // 角色头像列表
    /// <summary>
    /// 一周内的悬赏榜单
    /// </summary>
    public List<RewardUserInfo> weekUserInfo = new List<RewardUserInfo>();
    /// <summary>
    /// 一个月内的悬赏榜单
    /// </summary>
    public List<RewardUserInfo> monthUserInfo = new List<RewardUserInfo>();
    /// <summary>
    /// 全部悬赏榜单
    /// </summary>
    public List<RewardUserInfo> allUserInfo = new List<RewardUserInfo>();
}
/// <summary>
/// One chapter page: its counts, neighbouring chapters through beforeId and afterId, linked posts
/// and cards, reply floors, images and advert state.
/// </summary>
public class StoryChapterInfoClass
{
    public int rewardNumber;                                    // awardNumber = 1000 当前悬赏的数量
    public int iWasRewardIndex;                                 //-1代表没有打赏       0代表打赏的第1个     1代表打赏的第2个     2代表打赏的第3个
    public int cardCountNumber;                                 // 关联卡牌数
    public string id = string.Empty;                            // 章节id
    public string authorId = string.Empty;                       //章节作者id
    public string authorName = string.Empty;                     //章节作者名



    public string likeState = "0";                              // 是否已赞  1表示已经赞过  0表示还没有赞过
    public string title = string.Empty;                         // 名字
    public string storyTitle = string.Empty;                     // 故事线标题
    public string ChapterName = string.Empty;                   // 章节名
    /// <summary>
    /// These counts are strings defaulting to "0", unlike rewardNumber and cardCountNumber above,
    /// which are ints.
    /// </summary>
    public string readNumber = "0";                              // 已读数  为空表示该字段不存在 应当过滤掉
    public string likeNumber = "0";                              // 喜欢数
    public string shareNumber = "0";                             // 分享数
    public string talkNumber = "0";                              // 评论楼层数
    public List<string> rewardHeadArray = new List<string>();   // 角色头像列表
    /// <summary>
    /// toPostInfo is a struct, so reading toPostList[i] returns a copy. To change a field, edit the
    /// copy and assign it back to that list slot.
    /// </summary>
    public struct toPostInfo
    {
        public string type;
        public string id;
        public string url;
    }
    public List<toPostInfo> toPostList = new List<toPostInfo>();// 相关Topic  url
    public List<toPostInfo> toShopList = new List<toPostInfo>();// 相关Card   url
    public DateTime releaseTime = new DateTime();               // 发布时间
    public string beforeId = string.Empty;                      // 列表参数-前一章id
    public string afterId = string.Empty;                       // 列表参数-后一章id
    public string mainImage = string.Empty;                       //图片地址
    public string storyId = string.Empty;                           // 章节属于的故事线id  当前章节属于 storyInfoList[PresentStoryIndex]
    public string pId = string.Empty;                               // 章节属于的Topic id
    public string pTitle = string.Empty;                            // Topic 标题
    public List<ReplyInfoClass> floorList = new List<ReplyInfoClass>();     // 楼层列表
    public List<string> imageInfo = new List<string>();                     //简介
    public List<int> heightList = new List<int>();          // 图片的高度
    /// <summary>
    /// 余留属性，字符串数组，表情用
    /// </summary>
    public List<string> expressionList = new List<string>();
    /// <summary>
    /// 余留属性，字符串数组，item的卡片id
    /// </summary>
    public List<string> cardIdList = new List<string>();
    /// <summary>
    /// 最后一次刷新的时间  为0表示  没有刷新  需要退回到Map界面
    /// </summary>
    public string cardRefreshTime = string.Empty;
    /// <summary>
    /// 卡牌id   卡牌单卡
    /// </summary>
    public Dictionary<string, CardSampleInfoClass> cardTable = new Dictionary<string, CardSampleInfoClass>();
    /// <summary>
    /// 广告状态  为0表示不接回而且不计时     为1表示可接并且开始计时
    /// </summary>
    public string adState = "0";
    /// <summary>
    /// 本章节视为其他章节提供的广告  (只有当前章节没有目标章节时才考虑该数据)
    /// 本值是页面上所见的值
    /// </summary>
    public string targetADId = string.Empty;
}
/// <summary>
/// One row of a reward ranking: the user and a gold amount held as a string. userInfo starts as a
/// new object, so it is not null unless something replaces it.
/// </summary>
public class RewardUserInfo
{
    public UserBaseInfo userInfo = new UserBaseInfo();
    public string gold = string.Empty;
}
