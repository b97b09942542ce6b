/*
 * Reads a JSON config and fills resList with one AssetbundleInfoClass per entry of its "info"
 * array, keyed by name, with id, name and per-platform md5 and url strings. The config comes from
 * the text at AllTempData's shareImageConfigPath, or from the bundled config/shareImage asset when
 * that text is empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class AssetbundleManager
{
    public static Dictionary<string, AssetbundleInfoClass> resList = new Dictionary<string, AssetbundleInfoClass>();

    public static bool LoadConfigInfo()
    {
        string configStr = ToolScript.ReadText(AllTempData.sInstance.shareImageConfigPath);

        if (string.IsNullOrEmpty(configStr))
        {
            configStr = (Resources.Load("config/shareImage") as TextAsset).text;
        }

        LoadInfoToData(configStr);
        return true;

    }

    private static void LoadInfoToData(string info)
    {
        // resList is emptied before parsing, so a config without an "info" key leaves it empty.
        resList.Clear();

        Hashtable all = MiniJSON.jsonDecode(info) as Hashtable;

        if (all.ContainsKey("info"))
        {
            ArrayList arr = all["info"] as ArrayList;

            for (int i = 0, count = arr.Count; i < count; i++)
            {
                Hashtable ht = arr[i] as Hashtable;

                AssetbundleInfoClass temp = new AssetbundleInfoClass();

                temp.id = Factory.GetInfo(ht, "id");
                temp.name = Factory.GetInfo(ht, "name");
                temp.iosMd5 = Factory.GetInfo(ht, "iosMd5");
                temp.iosUrl = Factory.GetInfo(ht, "iosUrl");
                temp.androidMd5 = Factory.GetInfo(ht, "androidMd5");
                temp.androidUrl = Factory.GetInfo(ht, "androidUrl");

                // Entries that share a name overwrite each other, so the last one in the array
                // wins.
                if (resList.ContainsKey(temp.name))
                {
                    resList[temp.name] = temp;
                }
                else
                {
                    resList.Add(temp.name, temp);
                }
            }
        }        
    }


}
