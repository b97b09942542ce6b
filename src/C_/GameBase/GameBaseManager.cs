/*
 * Loads the game's chapter configuration from a text file at a path supplied by AllTempData,
 * decoded as JSON into Hashtables. Nothing is stored unless the file's openlock value equals
 * AllTempData's lock version, which sets the shared unlocked flag. Each element of the data array,
 * keyed by its id, updates two static dictionaries: GameCrowBaseInfoList with media, text and list
 * settings, and GameBaseInfoList with its chapters. Records already stored under the same id are
 * reused and rewritten in place, so a later call merges into earlier results instead of starting
 * over.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// 游戏基础信息管理类
/// </summary>
public static class GameBaseManager
{
    /// <summary>
    /// 解锁
    /// </summary>
    public static bool unlocked = false;
    /// <summary>
    /// 各种状态属性
    /// </summary>
    public static Dictionary<string, string> stateList = new Dictionary<string, string>() {
        {"0","0"},
        {"1","0"},
        {"2","0"},
        {"3","0"},
        {"4","0"},
        {"5","0"},
        {"6","0"},
        {"7","0"}
    };
    /// <summary>
    /// 各种状态属性
    /// </summary>
    public static Dictionary<string, bool> gameStateList = new Dictionary<string, bool>() {
        {"0",false},
        {"1",false},
        {"2",false},
        {"3",false},
        {"4",false},
        {"5",false},
        {"6",false},
        {"7",false}
    };
    /// <summary>
    /// 对应ID所受的后台信息
    /// </summary>
    public static Dictionary<string, GameCrowBaseInfoClass> GameCrowBaseInfoList = new Dictionary<string, GameCrowBaseInfoClass>();
    /// <summary>
    /// 对应ID对应的章节信息
    /// </summary>
    public static Dictionary<string, List<GameBaseInfoClass>> GameBaseInfoList = new Dictionary<string, List<GameBaseInfoClass>>();
    /// <summary>
    /// 当前显示的Crow配置信息
    /// </summary>
    public static GameCrowBaseInfoClass nowShowCrow = new GameCrowBaseInfoClass();
    //===================================================
    /// <summary>
    /// 读取配置信息
    /// </summary>
    /// <returns></returns>
    public static bool LoadConfigInfo()
    {
        // An empty or null string skips all parsing, and both dictionaries keep whatever they
        // held.
        string str = ToolScript.ReadText(AllTempData.sInstance.GameBaseConfigPath);
        if (!string.IsNullOrEmpty(str))
        {
            // If the text does not decode to a JSON object, this is null and every static field is
            // left as it was.
            Hashtable jsonHt = MiniJSON.jsonDecode(str) as Hashtable;
            if (jsonHt != null)
            {
                // ---------------------------------------
                // 解锁
                if (Factory.OwnValue(jsonHt, "openlock") && Factory.GetInfo(jsonHt, "openlock") == AllTempData.sInstance.GameBaseConfigLockVersion)
                {
                    // This method only ever sets unlocked to true. Once one load matches the lock
                    // version, later loads stay unlocked even if their openlock differs.
                    unlocked = true;
                }
                // ---------------------------------------
                if (unlocked)
                {
                    // ---------------------------------------
                    // 各个章节数据
                    ArrayList arrayList = jsonHt["data"] as ArrayList;
                    // Each array element becomes one record. Elements that are not objects, or
                    // that have no id, are skipped without error.
                    for (int i = 0, max = arrayList.Count; i < max; i++)
                    {
                        Hashtable nHashtable = arrayList[i] as Hashtable;
                        if (nHashtable != null && Factory.OwnValue(nHashtable, "id"))
                        {
                            string id = Factory.GetInfo(nHashtable, "id");
                            //---------------以下给GameCrowBaseInfoList赋值--------------
                            GameCrowBaseInfoClass temp = null;
                            // Because the stored object is reused, any key this element omits
                            // keeps its value from the previous load. For example, if an earlier
                            // load set title and this element has no title key, the old title
                            // remains.
                            if (GameCrowBaseInfoList.ContainsKey(id))
                            {
                                temp = GameCrowBaseInfoList[id];
                            }
                            else
                            {
                                temp = new GameCrowBaseInfoClass();
                            }
                            // The id is copied from the element, so a newly created record is
                            // labelled with the same id it is stored under.
                            temp.id = id;
                            if (Factory.OwnValue(nHashtable, "title")) temp.title = Factory.GetInfo(nHashtable, "title");
                            // ----------------------------------------
                            if (Factory.OwnValue(nHashtable, "aniA"))
                            {
                                // The keys aniA, aniDm5A and aniComDm5A fill ani, aniMd5 and
                                // aniComMd5, and are matched exactly as spelled.
                                temp.ani = Factory.GetInfo(nHashtable, "aniA");
                            }
                            if (Factory.OwnValue(nHashtable, "aniDm5A"))
                            {
                                temp.aniMd5 = Factory.GetInfo(nHashtable, "aniDm5A");
                            }
                            if (Factory.OwnValue(nHashtable, "aniComDm5A"))
                            {
                                temp.aniComMd5 = Factory.GetInfo(nHashtable, "aniComDm5A");
                            }
                            if (Factory.OwnValue(nHashtable, "programInfo"))
                            {
                                temp.programInfo = Factory.GetInfo(nHashtable, "programInfo");
                            }
                            if (Factory.OwnValue(nHashtable, "programInfoH"))
                            {
                                // Heights are parsed by ToolScript.GetImageWOrHFloat with 0 as its
                                // second argument.
                                temp.programInfoH = ToolScript.GetImageWOrHFloat(Factory.GetInfo(nHashtable, "programInfoH"), 0);
                            }
                            if (Factory.OwnValue(nHashtable, "PreInfo"))
                            {
                                temp.PreInfo = Factory.GetInfo(nHashtable, "PreInfo");
                            }
                            if (Factory.OwnValue(nHashtable, "PreInfoH"))
                            {
                                temp.PreInfoH = ToolScript.GetImageWOrHFloat(Factory.GetInfo(nHashtable, "PreInfoH"), 0);
                            }
                            if (Factory.OwnValue(nHashtable, "preCloth"))
                            {
                                // The JSON key is preCloth with a lower-case p, while the field is
                                // PreCloth.
                                temp.PreCloth = Factory.GetInfo(nHashtable, "preCloth");
                            }
                            // ----------------------------------------
                            if (Factory.OwnValue(nHashtable, "randomCloth"))
                            {
                                // The clothing list is cleared only when the randomCloth key
                                // exists, so an element without it keeps the earlier list. Each
                                // item is stored through ToString, whatever its JSON type.
                                temp.normalCloth.Clear();
                                ArrayList list = nHashtable["randomCloth"] as ArrayList;
                                for (int j = 0; j < list.Count; j++)
                                {
                                    temp.normalCloth.Add(list[j].ToString());
                                }
                            }
                            // ----------------------------------------
                            if (Factory.OwnValue(nHashtable, "video"))
                            {
                                // The video list follows the same rule: it is replaced only when
                                // the key is present. Items that are not objects are dropped, so
                                // the list can be shorter than the JSON array.
                                temp.videoList.Clear();
                                ArrayList list = nHashtable["video"] as ArrayList;
                                for (int j = 0, max2 = list.Count; j < max2; j++)
                                {
                                    Hashtable hashtable = list[j] as Hashtable;
                                    if (hashtable != null)
                                    {
                                        // A video item that lacks imageUrl or video keeps the
                                        // videoInfo default for that field.
                                        GameCrowBaseInfoClass.videoInfo _temp = new GameCrowBaseInfoClass.videoInfo();
                                        if (Factory.OwnValue(hashtable, "imageUrl"))
                                        {
                                            _temp.imageUrl = Factory.GetInfo(hashtable, "imageUrl");
                                        }
                                        if (Factory.OwnValue(hashtable, "video"))
                                        {
                                            _temp.videoUrl = Factory.GetInfo(hashtable, "video");
                                        }
                                        temp.videoList.Add(_temp);
                                    }
                                }
                            }
                            // ----------------------------------------
                            if (Factory.OwnValue(nHashtable, "preLv"))
                            {
                                // preLv entries are rebuilt in JSON order, skipping items that are
                                // not objects. num is kept as the raw string.
                                temp.preLvList.Clear();
                                ArrayList list = nHashtable["preLv"] as ArrayList;
                                for (int j = 0, max2 = list.Count; j < max2; j++)
                                {
                                    Hashtable hashtable = list[j] as Hashtable;
                                    if (hashtable != null)
                                    {
                                        GameCrowBaseInfoClass.preLvInfo _temp = new GameCrowBaseInfoClass.preLvInfo();
                                        if (Factory.OwnValue(hashtable, "id"))
                                        {
                                            _temp.id = Factory.GetInfo(hashtable, "id");
                                        }
                                        if (Factory.OwnValue(hashtable, "num"))
                                        {
                                            _temp.num = Factory.GetInfo(hashtable, "num");
                                        }
                                        if (Factory.OwnValue(hashtable, "PreInfo"))
                                        {
                                            _temp.PreInfo = Factory.GetInfo(hashtable, "PreInfo");
                                        }
                                        if (Factory.OwnValue(hashtable, "text"))
                                        {
                                            _temp.text = Factory.GetInfo(hashtable, "text");
                                        }
                                        if (Factory.OwnValue(hashtable, "url"))
                                        {
                                            _temp.url = Factory.GetInfo(hashtable, "url");
                                        }
                                        if (Factory.OwnValue(hashtable, "h"))
                                        {
                                            // Level heights pass 5 as the second argument to
                                            // GetImageWOrHFloat, unlike the 0 used for
                                            // programInfoH and PreInfoH.
                                            _temp.h = ToolScript.GetImageWOrHFloat(Factory.GetInfo(hashtable, "h"), 5);
                                        }
                                        temp.preLvList.Add(_temp);
                                    }
                                }
                            }
                            // ----------------------------------------
                            if (GameCrowBaseInfoList.ContainsKey(id))
                            {
                                // For an id already stored, this writes back the same object. The
                                // check exists because Dictionary.Add would throw on an existing
                                // key, so only new ids go through Add.
                                GameCrowBaseInfoList[id] = temp;
                            }
                            else
                            {
                                GameCrowBaseInfoList.Add(id, temp);
                            }

                            //--------------以下给GameBaseInfoList赋值-----------------
                            List<GameBaseInfoClass> _tempList = null;
                            // Unlike the clothing, video and preLv lists, the chapter list is
                            // cleared on every load. An element without a chapter key therefore
                            // ends with no chapters.
                            if (GameBaseInfoList.ContainsKey(id))
                            {
                                _tempList = GameBaseInfoList[id];
                                // The existing list is cleared in place, so any code holding a
                                // reference to it sees the new chapters once the load finishes.
                                _tempList.Clear();
                            }
                            else
                            {
                                _tempList = new List<GameBaseInfoClass>();
                            }
                            if (Factory.OwnValue(nHashtable, "chapter"))
                            {
                                ArrayList list = nHashtable["chapter"] as ArrayList;
                                // Each chapter object maps id to id, title to chapterTitle and
                                // name to chapterName. Items that are not objects are skipped.
                                for (int j = 0, max2 = list.Count; j < max2; j++)
                                {
                                    Hashtable hashtable = list[j] as Hashtable;
                                    if (hashtable != null)
                                    {
                                        GameBaseInfoClass ttemp = new GameBaseInfoClass();
                                        if (Factory.OwnValue(hashtable, "id"))
                                        {
                                            ttemp.id = Factory.GetInfo(hashtable, "id");
                                        }
                                        if (Factory.OwnValue(hashtable, "title"))
                                        {
                                            ttemp.chapterTitle = Factory.GetInfo(hashtable, "title");
                                        }
                                        if (Factory.OwnValue(hashtable, "name"))
                                        {
                                            ttemp.chapterName = Factory.GetInfo(hashtable, "name");
                                        }
                                        _tempList.Add(ttemp);
                                    }
                                }
                            }
                            // ---------------
                            if (GameBaseInfoList.ContainsKey(id))
                            {
                                // If the data array repeats an id, the later element clears and
                                // refills the same chapter list, so the last one wins.
                                GameBaseInfoList[id] = _tempList;
                            }
                            else
                            {
                                GameBaseInfoList.Add(id, _tempList);
                            }
                        }
                    }
                    // ---------------------------------------
                    
                }
            }
        }
        // Returns true on every path, including an empty file and a lock mismatch, so the result
        // does not show whether anything was loaded.
        return true;
    }
}
