using System.Collections.Generic;

public class OtherUserInfoManager
{
    public static OtherUserInfoManager sInstance = new OtherUserInfoManager();

    /// <summary>
    /// 作者信息 (用户id - 作者信息)
    /// </summary>
    public Dictionary<string, AuthorUserInfo> authorList = new Dictionary<string, AuthorUserInfo>();

    /// <summary>
    /// 用户信息 (用户id - 用户信息)
    /// </summary>
    public Dictionary<string, UserBaseInfo> tempUserInfo = new Dictionary<string, UserBaseInfo>();

    /// <summary>
    /// 当前显示的用户
    /// </summary>
    public AuthorUserInfo tempNowShowUserInfo = null;

    /// <summary>
    /// 搜索推荐的用户列表
    /// </summary>
    public List<UserBaseInfo> tempSearchRecommendList = new List<UserBaseInfo>();

    /// <summary>
    /// 上次登录的用户  没有为null
    /// </summary>
    public UserBaseInfo tempLoginHistory = null;

    /// <summary>
    /// 访问搜索推荐列表  找到拥有该userid的用户   没有返回null
    /// </summary>
    public UserBaseInfo GetSearchRecommendUserInfo(string id)
    {
        for (int i = 0, max = tempSearchRecommendList.Count; i < max; i++)
        {
            if (tempSearchRecommendList[i] != null && tempSearchRecommendList[i].uuId == id)
            {
                return tempSearchRecommendList[i];
            }
        }
        return null;
    }
}
