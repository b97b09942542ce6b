/*
 * Shared static storage for recommendation data: three lists of RecommendHotInfoClass and three
 * single entries that are created up front, so they start out non-null.
 */
using System.Collections.Generic;
using UnityEngine;

public static class RecommendHotManager {

    public static List<RecommendHotInfoClass> adList = new List<RecommendHotInfoClass>();

    public static List<RecommendHotInfoClass> officeList = new List<RecommendHotInfoClass>();

    public static List<RecommendHotInfoClass> storyList = new List<RecommendHotInfoClass>();

    public static RecommendHotInfoClass author = new RecommendHotInfoClass();
    public static RecommendHotInfoClass set = new RecommendHotInfoClass();
    public static RecommendHotInfoClass news = new RecommendHotInfoClass();
    
}
