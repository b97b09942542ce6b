using System;
using System.Collections.Generic;
/// <summary>
/// 卡牌信息
/// </summary>
public class CardSampleInfoClass
{
    /// <summary>
    /// Defaults to 0 until a value is assigned.
    /// </summary>
    public int WidgetSize = 0;
    /// <summary>
    /// 是否置顶卡
    /// </summary>
    public bool isTopCard = false;
    /// <summary>
    /// 是否为广告
    /// </summary>
    public bool isAD = false;
    public UserType userType = UserType.normal;
    /// <summary>
    /// No initializer, so this starts as CardType's zero value.
    /// </summary>
    public CardType type;
    /// <summary>
    /// 玩家看到的卡牌id
    /// </summary>
    public string id = string.Empty;
    /// <summary>
    /// 卡牌共享的id  服务器使用
    /// </summary>
    public string sId = string.Empty;
    // 用户类别
    public string userKind = "0";
    /// <summary>
    /// 卡牌的正标题
    /// </summary>
    public string title = string.Empty;
    /// <summary>
    /// 正文
    /// </summary>
    public string text = string.Empty;
    /// <summary>
    /// 发布时间
    /// </summary>
    public DateTime releasedTime = new DateTime();
    /// <summary>
    /// 截止时间
    /// </summary>
    public DateTime endTime = new DateTime();
    /// <summary>
    /// 关联的文字数目
    /// </summary>
    public string wordNumber;
    /// <summary>
    /// 阅读数
    /// </summary>
    public int readNumber;
    /// <summary>
    /// 喜欢数
    /// </summary>
    public int likeNumber;
    /// <summary>
    /// 卡牌上评论数
    /// </summary>
    public int speakNumber;
    /// <summary>
    /// 分享数
    /// </summary>
    public int shareNumber;
    /// <summary>
    /// 候选数
    /// </summary>
    public int candidatesNumber;
    /// <summary>
    /// 众筹数
    /// </summary>
    public int crowdfundingNumber;
    /// <summary>
    /// 众筹进度
    /// </summary>
    public float crowdfundingPct;
    /// <summary>
    /// 是否主推荐
    /// </summary>
    public bool isMainRecommend;
    /// <summary>
    /// 作者自己是否已经悬赏
    /// </summary>
    public bool ownMoney;
    /// <summary>
    /// 购买数
    /// </summary>
    public int buyNumber;
    public int noIncludeHeight;
    //最后刷新的数据记录
    public string refreshId = string.Empty;
    /// <summary>
    /// Both start empty until a refresh stores values.
    /// </summary>
    public string refreshTime = string.Empty;
    // 用户信息--------
    /// <summary>
    /// 用户id  user.userId 不是 user.id
    /// </summary>
    public string userId = string.Empty;
    /// <summary>
    /// 用户头像url
    /// </summary>
    private string head = string.Empty;
    /// <summary>
    /// 头像
    /// </summary>
    public string userHead
    {
        // Same rule as UserBaseInfo.headUrl: any path ending in ".gif" (case-sensitive, longer
        // than 4 characters) becomes "head/loading_gif.jpg".
        get
        {
            if (head.Length > 4 && head.Substring(head.Length - 4, 4) == ".gif")
            {
                head = "head/loading_gif.jpg";
            }
            return head;
        }
        set
        {
            // The value must not be null, because head.Length is read right after the assignment.
            head = value;
            if (head.Length > 4 && head.Substring(head.Length - 4, 4) == ".gif")
            {
                head = "head/loading_gif.jpg";
            }
        }
    }
    /// <summary>
    /// 用户头像版本号
    /// </summary>
    public string userHeadVersion = string.Empty;
    /// <summary>                               
    /// 动画头像id
    /// </summary>
    public string animationHeadId = string.Empty;
    /// <summary>
    /// 外框
    /// </summary>
    public string outFrameId = string.Empty;
    /// <summary>
    /// 用户姓名
    /// </summary>
    public string userName = string.Empty;
    /// <summary>
    /// 用户等级
    /// </summary>
    public string userLv = string.Empty;
    //----------------
    /// <summary>
    /// 优缺点状态
    /// </summary>
    public string nowStatus = "0";
    /// <summary>
    /// 状态
    /// PK卡  0表示构思中   否则发送到了故事线中  (既是Pk卡状态也是故事线使用状态)
    /// 刷新卡  0表示没有被采纳   1表示被采纳
    /// 角色卡 0表示不允许养成 1表示允许养成
    /// 
    /// 
    /// 1表示本PK的优点
    /// 2表示本PK的缺点
    /// 3表示本PK的中立
    /// 
    /// 11表示该方案被采用
    /// 12表示该方案初选
    /// 13表示该方案未征集
    /// </summary>
    public string nowState = "0";
    /// <summary>
    /// 收藏 
    /// 正文内表示 属于备用方案 --  1表示备用方案  0表示没有被收藏
    /// 卡牌上表示 项目方是否被收藏 --  1表示已经被收藏 0表示还未收藏
    /// </summary>
    public string collectState = "0";
    /// <summary>
    /// 胜场数  （角色卡使用）
    /// </summary>
    public string winNumber = string.Empty;
    /// <summary>
    /// 角色卡图片
    /// </summary>
    public List<string> imageList = new List<string>();
    /// <summary>
    /// 广告打开地址
    /// </summary>
    public string adOpenUrl = string.Empty;
}
