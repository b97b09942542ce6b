/*
 * Holds the state of a box-opening activity for the signed-in user: the activity id, whether the
 * box was claimed, its end time, the tasks drawn from allActiveItemList, and per-task progress
 * kept as lists of distinct values. SetHistory loads a JSON map of per-user records, and
 * GetMyHistory restores the current user's record from it. SetBoxState resets progress and draws
 * new tasks when the activity id changes. SetActiveItemState records progress, and CheckItemFinish
 * and the getters read it. GetHistory writes the state back under the user's uuId and returns the
 * map as JSON.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public static class BoxOpenManager
{

	public static string nowActiveId = string.Empty;
	/// <summary>
	/// GetHistory stores this as "True" or "False", which GetMyHistory reads back with bool.Parse.
	/// </summary>
	public static bool GetBoxOver = false;
	//活动结束时间
	static DateTime endTime = DateTime.Now;

	//键值对，记录活动项目完成情况（项目 - 任务目标列表）
	static Dictionary<string, List<string>> activeCountDic = new Dictionary<string, List<string>>();

	//存储正在使用的活动项目
	static List<BoxActiveItemInfoClass> nowUsedItem = new List<BoxActiveItemInfoClass>();

	//历史数据
	static Hashtable historyData = new Hashtable();

	//所有的活动类型
	static List<BoxActiveItemInfoClass> allActiveItemList = new List<BoxActiveItemInfoClass>() { 
        new BoxActiveItemInfoClass("2","分享2个不同的帖子",2),
        new BoxActiveItemInfoClass("4","点赞3个帖子/漫画",3),
        new BoxActiveItemInfoClass("5","回复3个不同的帖子",3),
        new BoxActiveItemInfoClass("6","看1话漫画",1),
        new BoxActiveItemInfoClass("7","点击3个广告",3),
        new BoxActiveItemInfoClass("8","关注1位见习污师",1),
    };

    /// <summary>
    /// Only a different id resets anything, so a repeat call with the current id keeps progress and
    /// tasks. Progress lists are rebuilt with one empty list per task id when the key count differs
    /// from allActiveItemList; otherwise each list is emptied in place.
    /// </summary>
    public static void SetBoxState(string id)
    {
        if (nowActiveId != id)
        {
            nowActiveId = id;
            GetBoxOver = false;

            //重置活动项目完成情况列表
            if (activeCountDic.Count != allActiveItemList.Count)
            {
                activeCountDic.Clear();

                for (int i = 0, count = allActiveItemList.Count; i < count; i++)
                {
                    activeCountDic.Add(allActiveItemList[i].id, new List<string>());
                }
            }
            else
            {
                foreach(KeyValuePair<string, List<string>> item in activeCountDic)
                {
                    activeCountDic[item.Key].Clear();
                }
            }

            ResetAllUsedItem();

        }
        
    }

    /// <summary>
    /// Progress counts distinct values: for a task needing 3, recording "a", "b", "a" leaves a
    /// count of 2. Unknown task ids are ignored.
    /// </summary>
    public static void SetActiveItemState(string id, string value)
    {
        //服务器容错机制
        if (activeCountDic.ContainsKey(id) && !activeCountDic[id].Contains(value))
        {
            activeCountDic[id].Add(value);
        }
    }

    /// <summary>
    /// True when every current task has at least needNumber recorded values. A task id absent from
    /// activeCountDic does not block, and an empty task list yields true.
    /// </summary>
    public static bool CheckItemFinish()
    {
        bool isFinish = true;

        for (int i= 0,count = nowUsedItem.Count;i< count;i++)
        {
            //加入防止越界判定
            if (activeCountDic.ContainsKey(nowUsedItem[i].id) && nowUsedItem[i].needNumber > activeCountDic[nowUsedItem[i].id].Count)
            {
                isFinish = false;
                break;
            }
        }

        return isFinish;
    }

    /// <summary>
    /// Shows the hours and minutes left until one minute past endTime as "HH:mm". With endTime 90
    /// minutes away the span is 91 minutes, which gives "01:31". When both parts are zero or
    /// negative it shows "00:01".
    /// </summary>
    public static string GetOverTimeInfo()
    {
        string overTime = string.Empty;
        TimeSpan overTimeSpan = endTime.AddMinutes(1) - DateTime.Now;

        if (overTimeSpan.Hours <= 0 && overTimeSpan.Minutes <= 0)
        {
            overTime = "00:01";
        }
        else
        {
            overTime = overTimeSpan.Hours.ToString("00") + ":" + overTimeSpan.Minutes.ToString("00");
        }

        return overTime;
    }

    public static void SetOverTime(string info)
    {
        endTime = DateTime.Parse(info);
    }

    //如果越界返回空引用
    public static BoxActiveItemInfoClass GetIndedxOfActiveItemInfo(int index)
    {
        // An index at or past the number of current tasks yields null.
        if (index < nowUsedItem.Count)
        {
            return nowUsedItem[index];
        }
        return null;
    }

    public static int GetActiveCountInfo(string id)
    {
        if (activeCountDic.ContainsKey(id))
        {
            return activeCountDic[id].Count;
        }
        return 0;
    }

    //置入新导入数据源
    public static void SetHistory(string info)
    {
        // An empty string keeps the current map. Otherwise the decoded value replaces it, and it
        // becomes null when that value is not a Hashtable, a case GetMyHistory and GetHistory
        // check for.
        if (!string.IsNullOrEmpty(info))
        {
            string jsonInfoStr = info;
            //转换成键值对
            historyData = MiniJSON.jsonDecode(jsonInfoStr) as Hashtable;
        }
    }

    public static void GetMyHistory()
    {
        //容错
        if (historyData != null && historyData.ContainsKey("id"))//进行兼容
        {
            // A top-level "id" key marks a single record of the shape GetHistory builds rather
            // than a map keyed by uuId, so the whole table is dropped.
            historyData = null;
        }
        if (historyData != null && historyData.ContainsKey(string.Empty))//进行兼容
        {
            historyData.Remove(string.Empty);
        }
        //如果有用过转轮 则获取自己的历史活动数据
        if (MyUserInfoManager.sInstance !=null && !string.IsNullOrEmpty(MyUserInfoManager.sInstance.uuId) && historyData != null && historyData.ContainsKey(MyUserInfoManager.sInstance.uuId))
        {
            //获取 uuid 对应的 个人进度表
            Hashtable nowData = historyData[MyUserInfoManager.sInstance.uuId] as Hashtable;

            if (nowData != null)
            {
                //查找对应的三个活动 items 并且更新数值
                nowActiveId = Factory.GetInfo(nowData, "id");
                // These parses expect the "True"/"False" and date text that GetHistory writes.
                GetBoxOver = bool.Parse(Factory.GetInfo(nowData, "state"));
                endTime = DateTime.Parse(Factory.GetInfo(nowData, "endTime"));

                //重置活动项目完成情况列表
                if (activeCountDic.Count != allActiveItemList.Count)
                {
                    activeCountDic.Clear();

                    for (int i = 0, count = allActiveItemList.Count; i < count; i++)
                    {
                        activeCountDic.Add(allActiveItemList[i].id, new List<string>());
                    }
                }
                else
                {
                    foreach (KeyValuePair<string, List<string>> item in activeCountDic)
                    {
                        activeCountDic[item.Key].Clear();
                    }
                }

                // Saved progress refills the freshly emptied lists; keys outside allActiveItemList
                // are skipped, and each value is stored in its string form.
                ArrayList arr = nowData["arrActiveCount"] as ArrayList;

                for (int i = 0; i< arr.Count;i++)
                {
                    Hashtable valueHt = arr[i] as Hashtable;

                    string key = Factory.GetInfo(valueHt,"key");
                    if (activeCountDic.ContainsKey(key))
                    {
                        ArrayList valueArr = valueHt["value"] as ArrayList;

                        activeCountDic[key].Clear();

                        for (int j = 0; j < valueArr.Count; j++)
                        {
                            activeCountDic[key].Add(valueArr[j].ToString());
                        }
                    }
                }

                //读取当前进度表中的正在进行中的任务
                ArrayList nowUsedHt = nowData["arrUsed"] as ArrayList;
                nowUsedItem.Clear();

                // Saved task ids are matched against allActiveItemList, so unknown ids drop out;
                // if none match, a fresh set is drawn.
                for (int i = 0; i < nowUsedHt.Count; i++)
                {
                    string itemName = nowUsedHt[i].ToString();
                    for (int j = 0; j < allActiveItemList.Count; j++)
                    {
                        if (allActiveItemList[j].id == itemName)
                        {
                            nowUsedItem.Add(allActiveItemList[j]);
                            break;
                        }
                    }
                }

                //容错
                if (nowUsedItem.Count == 0)
                {
                    ResetAllUsedItem();
                }

            }
        }
    }

    /// <summary>
    /// Serializes the state in the layout GetMyHistory reads: id, state, endTime, arrActiveCount as
    /// key/value pairs, and arrUsed as task ids. It is stored under the user's uuId, which keeps
    /// other users' records in the map. Without a uuId nothing is stored and the result is an empty
    /// string.
    /// </summary>
    public static string GetHistory()
    {
        //组合个人盒子历史
        Hashtable saveData = new Hashtable();

        //id
        saveData.Add("id", nowActiveId);
        //state
        saveData.Add("state", GetBoxOver.ToString());
        //endTime
        saveData.Add("endTime", endTime.ToString());

        //activeCountDic
        ArrayList arr = new ArrayList();

        foreach (KeyValuePair<string, List<string>> pair in activeCountDic)
        {
            Hashtable valueHt = new Hashtable();

            valueHt.Add("key", pair.Key);

            ArrayList valueArr = new ArrayList();

            for (int k = 0; k < pair.Value.Count; k++)
            {
                valueArr.Add(pair.Value[k]);
            }

            valueHt.Add("value", valueArr);

            arr.Add(valueHt);
        }

        saveData.Add("arrActiveCount", arr);

        //arrUsed
        ArrayList usedArr = new ArrayList();

        for (int i = 0, count = nowUsedItem.Count; i < count; i++)
        {
            usedArr.Add(nowUsedItem[i].id);
        }

        saveData.Add("arrUsed", usedArr);

        //获取目前的盒子开启数据

        if (MyUserInfoManager.sInstance != null && !string.IsNullOrEmpty(MyUserInfoManager.sInstance.uuId))
        {
            if (historyData == null)
            {
                historyData = new Hashtable();
            }

            if (historyData.ContainsKey(MyUserInfoManager.sInstance.uuId))
            {
                historyData[MyUserInfoManager.sInstance.uuId] = saveData;
            }
            else
            {
                historyData.Add(MyUserInfoManager.sInstance.uuId, saveData);
            }

            string jsonInfo = MiniJSON.jsonEncode(historyData);

            return jsonInfo;
        }

        return string.Empty;

    }

	//私有 随机抽取三个项目
	static void ResetAllUsedItem()
	{
		// Replaces the current tasks with the entries at the first three indices returned by
		// ToolScript.GetRandomChoose for the full task count.
		nowUsedItem.Clear();
        List<int> arr = ToolScript.GetRandomChoose(allActiveItemList.Count);

		for (int i=0;i<3;i++)
		{
            if (arr[i] < allActiveItemList.Count)
            {
                nowUsedItem.Add(allActiveItemList[arr[i]]);
            }
            else
            {
                i--;
            }
		}
	}
}
