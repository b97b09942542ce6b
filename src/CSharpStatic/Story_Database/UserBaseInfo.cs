using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 用户信息
/// </summary>
public class UserBaseInfo
{
    public int WidgetSize = 0;
    //===========================基础===================================
    /// <summary>
    /// 该用户的uuid
    /// </summary>
    public string uuId = string.Empty;
    /// <summary>
    /// 用户类型
    /// </summary>
    public UserType userType = UserType.normal;
    /// <summary>
    /// 登录类型
    /// </summary>
    public string loginType = "0";
    /// <summary>
    /// 性别
    /// </summary>
    public string sex = string.Empty;
    /// <summary>
    /// 用户唯有的配图  个人主页的底图
    /// </summary>
    public string mainImage = string.Empty;
    /// <summary>
    /// 名字
    /// </summary>
    public string otherName = string.Empty;
    // 头像版本号
    public string headVersion = string.Empty;
    /// <summary>
    /// 用户头像
    /// </summary>
    private string head = string.Empty;
    /// <summary>
    /// 动画头像id
    /// </summary>
    public string animationHeadId = string.Empty;
    /// <summary>
    /// 外框
    /// </summary>
    public string outFrameId = string.Empty;
    /// <summary>
    /// 用户类别
    /// </summary>
    public string userKind = "0";
    /// <summary>
    /// 充钱等级需要的钱
    /// </summary>
    public int upLvNeedMoney = 30;
    /// <summary>
    /// 当前充值的钱
    /// </summary>
    public int nowPayMoney;
    //===================================================================
    /// <summary>
    /// 用户等级
    /// </summary>
    public string lv = string.Empty;
    /// <summary>
    /// 关注数
    /// </summary>
    private int careNumber = 0;
    /// <summary>
    /// 粉丝数
    /// </summary>
    private int fansNumber = 0;
    /// <summary>
    /// 收藏的卡牌数
    /// </summary>
    public int CardNumber = 0;
    /// <summary>
    /// 收藏数
    /// </summary>
    public int CollectNumber = 0;
    /// <summary>
    /// 关注状态
    /// 0未关注状态
    /// 1关注状态
    /// </summary>
    public string careState = "0";
    /// <summary>
    /// 关注列表
    /// </summary>
    public List<UserBaseInfo> careList = new List<UserBaseInfo>();
    /// <summary>
    /// 粉丝列表
    /// </summary>
    public List<UserBaseInfo> fansList = new List<UserBaseInfo>();
    /// <summary>
    /// 收藏的卡牌
    /// </summary>
    public List<CardSampleInfoClass> cardList = new List<CardSampleInfoClass>();
    /// <summary>
    /// Any head path ending in ".gif" is swapped for the static placeholder "head/loading_gif.jpg".
    /// For example, "u/a.gif" is read back as "head/loading_gif.jpg".
    /// </summary>
    public string headUrl
    {
        get
        {
            // Length must exceed 4, so a bare ".gif" is kept as it is. The suffix test is
            // case-sensitive, so ".GIF" passes through unchanged.
            if (head.Length > 4 && head.Substring(head.Length - 4, 4) == ".gif")
            {
                head = "head/loading_gif.jpg";
            }
            return head;
        }
        set
        {
            // The value must not be null, because head.Length is read straight after the
            // assignment.
            head = value;
            if (head.Length > 4 && head.Substring(head.Length - 4, 4) == ".gif")
            {
                head = "head/loading_gif.jpg";
            }
        }
    }
    /// <summary>
    /// 更多信息显示
    /// </summary>
    public bool showMoreText = false;
    /// <summary>
    /// 信息
    /// </summary>
    private string moreTextStr = string.Empty;
    /// <summary>
    /// 简要信息
    /// </summary>
    public string sampleIntroduct = string.Empty;
    //最后刷新的数据记录
    public string hotValue = "0";//   热值
    public string refreshId = string.Empty;
    public string refreshTime = string.Empty;

    /// <summary>
    /// 信息
    /// </summary>
    public string moreText
    {
        get
        {
            // The setter always stores the text, so it can be set while hidden and appears as soon
            // as showMoreText turns true.
            if (showMoreText)
            {
                return moreTextStr;
            }
            return string.Empty;
        }
        set
        {
            moreTextStr = value;
        }
    }
    /// <summary>
    /// 关注数
    /// </summary>
    public int CareNumber
    {
        get
        {
            return careNumber;
        }
        set
        {
            careNumber = value;
        }
    }
    /// <summary>
    /// 粉丝数
    /// </summary>
    public int FansNumber
    {
        get
        {
            return fansNumber;
        }
        set
        {
            fansNumber = value;
        }
    }
    //=================================================
    /// <summary>
    /// 设置关注列表
    /// </summary>
    /// <param name="temp"></param>
    public void SetCareList(List<UserBaseInfo> temp)
    {
        // Copies items into the existing list instance, so other references to careList keep
        // seeing the new contents. Passing careList itself empties it, because Clear runs before
        // the copy. A null argument throws.
        careList.Clear();
        for (int i = 0, max = temp.Count; i < max; i++)
        {
            careList.Add(temp[i]);
        }
    }
    /// <summary>
    /// 设置粉丝列表
    /// </summary>
    /// <param name="temp"></param>
    public void SetFansList(List<UserBaseInfo> temp)
    {
        fansList.Clear();
        for (int i = 0, max = temp.Count; i < max; i++)
        {
            fansList.Add(temp[i]);
        }
    }
    /// <summary>
    /// 设置卡牌列表
    /// </summary>
    /// <param name="temp"></param>
    public void SetCardList(List<CardSampleInfoClass> temp)
    {
        cardList.Clear();
        for (int i = 0, max = temp.Count; i < max; i++)
        {
            cardList.Add(temp[i]);
        }
    }
    //=================================================
    /// <summary>
    /// 访问关注列表  找到拥有该userid的用户   没有返回null
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public UserBaseInfo CareListOwnedUserId(string id)
    {
        // Returns the first user whose uuId matches, or null when there is none.
        int max = careList.Count;
        for (int i = 0; i < max; i++)
        {
            if (careList[i].uuId == id)
            {
                return careList[i];
            }
        }
        return null;
    }
    //=================================================
    /// <summary>
    /// 访问粉丝列表  找到拥有该userid的用户   没有返回null
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public UserBaseInfo FansListOwnedUserId(string id)
    {
        // Same rule as the care list: the first uuId match, or null.
        int max = fansList.Count;
        for (int i = 0; i < max; i++)
        {
            if (fansList[i].uuId == id)
            {
                return fansList[i];
            }
        }
        return null;
    }
    //=================================================
    /// <summary>
    /// 访问卡牌列表  找到拥有该cardid的卡牌   没有返回null
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public CardSampleInfoClass CardListOwnedCardId(string id)
    {
        // Matches on id, the player-visible card id, not sId. Returns the first match or null.
        int max = cardList.Count;
        for (int i = 0; i < max; i++)
        {
            if (cardList[i].id == id)
            {
                return cardList[i];
            }
        }
        return null;
    }
}
