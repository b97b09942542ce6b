using System.Collections.Generic;
/// <summary>
/// 作者信息
/// </summary>
public class AuthorUserInfo : UserBaseInfo
{
    //===========================基础===================================
    /// <summary>
    /// 作品数
    /// </summary>
    public int WorkNumber = 0;
    /// <summary>
    ///额外的blog
    /// </summary>
    public string otherBlogInfo = string.Empty;
    /// <summary>
    /// 相关故事线
    /// </summary>
    public List<string> storyList = new List<string>();
    /// <summary>
    /// 相关故事线的简述
    /// </summary>
    public List<CardSampleInfoClass> storySamplelist = new List<CardSampleInfoClass>();


    /// <summary>
    /// 访问卡牌列表  找到拥有该storyID的story   没有返回null
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public CardSampleInfoClass StoryListOwnedStoryId(string id)
    {
        // Linear scan of storySamplelist, not storyList. The first card with a matching id wins,
        // and later duplicates are never reached. Returns null for an empty list or no match.
        int max = storySamplelist.Count;
        for (int i = 0; i < max; i++)
        {
            if (storySamplelist[i].id == id)
            {
                return storySamplelist[i];
            }
        }
        return null;
    }
}
