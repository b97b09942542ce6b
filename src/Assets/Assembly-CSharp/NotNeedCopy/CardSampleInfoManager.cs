/*
 * Keeps three shared lists of card summaries (recommended, followed and send-card candidates) on
 * one static instance. Each public lookup passes its own list to FindCard, so all three searches
 * behave the same way.
 */
using System.Collections.Generic;

public class CardSampleInfoManager
{
    public static CardSampleInfoManager sInstance = new CardSampleInfoManager();

    /// <summary>
    /// 推荐的卡牌列表
    /// </summary>
    public List<CardSampleInfoClass> RecommendCardSampleList = new List<CardSampleInfoClass>();

    /// <summary>
    /// 关注的卡牌列表
    /// </summary>
    public List<CardSampleInfoClass> CareCardSampleList = new List<CardSampleInfoClass>();

    /// <summary>
    /// 发卡候选的卡牌列表
    /// </summary>
    public List<CardSampleInfoClass> SendCardCandidatesList = new List<CardSampleInfoClass>();

    /// <summary>
    /// 访问推荐列表  找到拥有该cardid的卡牌   没有返回null
    /// </summary>
    public CardSampleInfoClass RecommendCardSampleListOwnedCardId(string id)
    {
        return FindCard(RecommendCardSampleList, id);
    }

    /// <summary>
    /// 访问关注列表  找到拥有该cardid的卡牌   没有返回null
    /// </summary>
    public CardSampleInfoClass CareCardSampleListOwnedCardId(string id)
    {
        return FindCard(CareCardSampleList, id);
    }

    /// <summary>
    /// 访问发卡候选列表  找到拥有该cardid的卡牌   没有返回null
    /// </summary>
    public CardSampleInfoClass SendCardCandidatesListOwnedCardId(string id)
    {
        return FindCard(SendCardCandidatesList, id);
    }

    /// <summary>
    /// Walks the list from the front and returns the first non-null entry whose id equals the
    /// argument. When ids repeat, the earlier entry wins. Null entries are skipped rather than
    /// dereferenced, and an empty list returns null.
    /// </summary>
    private static CardSampleInfoClass FindCard(List<CardSampleInfoClass> list, string id)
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
