/*
 * Shared static slots for a current item id string, a StorePayInfo and StoreItemInfoClass entries
 * keyed by string.
 */
using System.Collections.Generic;

public static class StoreManager 
{
    public static string nowShowStoryItemInfoId = string.Empty;

    public static StorePayInfo tempStorePayInfo = null;

    public static Dictionary<string, StoreItemInfoClass> storeInfoDic = new Dictionary<string, StoreItemInfoClass>();
}
