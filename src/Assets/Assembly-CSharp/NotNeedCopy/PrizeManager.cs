/*
 * Holds a shared list of prize entries whose sprite name is derived from their type code rather
 * than stored.
 */
using UnityEngine;
using System.Collections.Generic;

public static class PrizeManager
{
    public struct prizeInfo
    {
        public string type;
        public string id;
        public string name;
        public string number;
        public string spriteName
        {
            get
            {
                return GetSpriteName(type);
            }
        }
    }

    /// <summary>
    /// Maps type codes "1" to "5" to fixed sprite names; any other code, null included, gives an
    /// empty string.
    /// </summary>
    private static string GetSpriteName(string type)
    {
        switch (type)
        {
            case "1":
                return "icon_gold_50";
            case "2":
                return "icon_wd_50";
            case "3":
                return "icon_bxjm_stlw";
            case "4":
                return "icon_bxjm_dttx";
            case "5":
                return "icon_bxjm_txk";
        }
        return string.Empty;
    }

    public static List<prizeInfo> infoList = new List<prizeInfo>();

    static Dictionary<string, int> fc = null;
}
