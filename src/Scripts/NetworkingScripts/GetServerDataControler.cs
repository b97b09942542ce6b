/*
 * Builds string-keyed request dictionaries for numbered server interfaces. Each one goes to one of
 * three dispatch methods of this partial class: Send for most calls, SendBuy for the three payment
 * calls, and SendNotReceive for the notice check. Every public method starts a fresh dictionary
 * and stores its interface code under "ty". It then copies arguments and values read from the
 * CardSampleInfoManager, ForumManager, MyUserInfoManager and AllTempData singletons, and hands the
 * result off in a single call. Paged requests take their cursor from the last element of a
 * client-side list and send an empty string when that list is empty. List arguments are flattened
 * into one string with a separator, and some calls pass a second dictionary of local values beside
 * the request. Two methods also write shared state before sending: GetForumCardIdList resets a
 * forum's ADNumber, and IOSPayForResult stores a payment record.
 */
using UnityEngine;
using static WindowManager;
using System.Collections.Generic;

public partial class GetServerDataControler
{

    /// <summary>
    /// 获取推荐页的卡片列表
    /// </summary>
    /// <param name="windows"></param>
    /// <param name="callBackList"></param>
    /// <param name="callBackStringList"></param>
    public void GetRecommendCardList(GameObject windows,  List<CallBack> callBackList = null, List<CallBackIn> callBackStringList = null)
    {

        // Recommended-feed request (interface 29). Both the cursor and the count ignore ad entries
        // mixed into RecommendCardSampleList, so paging depends only on the real cards the client
        // already holds.
        Dictionary<string, string> hash = new Dictionary<string, string>(); //hash内部存放信息的只能是String类型的数据，类型自己向信息方name

        hash.Add("ty", "29");//ty 代表了 接口号

        if(CardSampleInfoManager.sInstance.RecommendCardSampleList.Count == 0)  //如果现在没有一张推荐卡片，那就默认为刚刷出第一页
        {
            hash.Add("id", string.Empty);//如果没哟推荐卡，则从空开始加载
        }
        else
        {
            // Walks backwards from the last card and stops at the first entry that is not an ad.
            // The cursor is therefore the refreshId of the newest real card. For example, with
            // [card A, card B, ad] the ad at index 2 is skipped and B's refreshId is used.
            int AdNum = CardSampleInfoManager.sInstance.RecommendCardSampleList.Count - 1;
            // If every entry in the list is an ad, no refreshId is found and id is sent as an
            // empty string, the same value a first-page request sends.
            string tempRefreshId = string.Empty;
            for (; AdNum >= 0; AdNum--)
            {
                if (!CardSampleInfoManager.sInstance.RecommendCardSampleList[AdNum].isAD)
                {
                    tempRefreshId = CardSampleInfoManager.sInstance.RecommendCardSampleList[AdNum].refreshId;
                    break;
                }
            }
            hash.Add("id", tempRefreshId);  //如果已经有推荐卡片，那就默认从现有推薦卡片category中适用最后一个ID
        }

        // num counts only non-ad entries, so [card A, card B, ad] gives 2. An all-ad list gives 0,
        // which fits the empty cursor above.
        int num = 0;
        for (int i=0,j=CardSampleInfoManager.sInstance.RecommendCardSampleList.Count;i<j ;i++)
            {
            if (CardSampleInfoManager.sInstance.RecommendCardSampleList[i].isAD == false)
                {
                    num++;
                }
        }

        //上面的函数我要去除掉里面插入的广告
        hash.Add("num", num.ToString());    //需要推荐卡的数量     每次+1
        // rewardCardVersion, deviceId and reBackString are read from AllTempData when this method
        // runs, so the request carries whatever values they hold at that moment.
        hash.Add("nr", AllTempData.sInstance.rewardCardVersion); //当前是第几次推荐      每次+1
        hash.Add("uid", MyUserInfoManager.sInstance.uuId);
        hash.Add("sjid", AllTempData.sInstance.deviceId);
        hash.Add("cid", AllTempData.sInstance.reBackString);

        // No second dictionary is passed here, unlike the forum-card, post, reply-delete and floor
        // requests.
        Send(windows, hash, null, callBackList, callBackStringList);
    }

    public void GetCareCardList(GameObject windows, List<CallBack> callBackList = null, List<CallBackIn> callBackStringList = null)
    {
        // Followed-card feed (interface 30). Unlike the recommended feed, the cursor is the
        // refreshId of the last entry with no ad filtering. The user key is spelled "uId", not
        // "uid", and the spelling has to be kept as the server reads it.
        Dictionary<string, string> hash = new Dictionary<string, string>(); //hash内部存放信息的只能是String类型的数据，类型自己向信息方name

        hash.Add("ty", "30");//ty 代表了 接口号
        hash.Add("uId", MyUserInfoManager.sInstance.uuId);
        if (CardSampleInfoManager.sInstance.CareCardSampleList.Count == 0)  //如果现在没有一张卡片，那就默认为刚刷出第一页
        {
            hash.Add("id", string.Empty);//如果没有卡片，则从空开始加载
        }
        else
        {
            hash.Add("id", CardSampleInfoManager.sInstance.CareCardSampleList[CardSampleInfoManager.sInstance.CareCardSampleList.Count - 1].refreshId);  //如果已经有卡片，那就默认使用最后一个ID
        }

        Send(windows, hash, null, callBackList, callBackStringList);
    }

    public void GetForumCardIdList(GameObject windows, string forumId, List<CallBack> callBackList = null, List<CallBackIn> callBackStringList = null)
    {
        // Forum card-ID page request (interface 31). forumId is used to index
        // ForumManager.forumList three times below, so it has to be a key that already exists
        // there when this is called.
        Dictionary<string, string> hash = new Dictionary<string, string>(); //hash内部存放信息的只能是String类型的数据，类型自己向信息方name

        hash.Add("ty", "31");//ty 代表了 接口号
        hash.Add("fid", forumId);
        hash.Add("uid", MyUserInfoManager.sInstance.uuId);
        hash.Add("nr", AllTempData.sInstance.rewardCardVersion);
        int num = 0;
        // When the forum holds no card IDs, its ADNumber is reset to 0. Without this, an ad count
        // left over from earlier paging would make the no value below negative for an empty list.
        if (ForumManager.sInstance.forumList[forumId].cardIdList.Count == 0)  //如果现在没有一张卡片，那就默认为刚刷出第一页
        {
            ForumManager.sInstance.forumList[forumId].ADNumber = 0;
        }
            // no is the count of real cards held: cardIdList.Count minus ADNumber. For example, 12
            // entries of which 2 are ads gives 10. This runs whether or not the reset above
            // happened.
            num = ForumManager.sInstance.forumList[forumId].cardIdList.Count - ForumManager.sInstance.forumList[forumId].ADNumber;

        hash.Add("no", num.ToString());

        Send(windows, hash, null, callBackList, callBackStringList);
    }

    public void GetForumCardList(GameObject windows, List<string> forumIdArray, string forumId = "1", List<CallBack> callBackList = null, List<CallBackIn> callBackStringList = null)
    {
        // Forum card-detail request (interface 32). Each entry of forumIdArray is passed to
        // ToolScript.GetImageWOrH(entry, 0), and only entries giving 0 or more are kept and joined
        // with commas into the id field.
        Dictionary<string, string> hash = new Dictionary<string, string>(); //hash内部存放信息的只能是String类型的数据，类型自己向信息方name


        hash.Add("ty", "32");//ty 代表了 接口号
        hash.Add("fid", forumId);

        string stringFormCardIdArray = string.Empty;
        for(int i=0,j=forumIdArray.Count;i<j;i++)
        {
            if (ToolScript.GetImageWOrH(forumIdArray[i], 0) >= 0)
            {
                stringFormCardIdArray += forumIdArray[i];
                // A comma follows every kept entry except the one at the last index of the whole
                // list. If the last entry is rejected, a trailing comma is left. For example, [a,
                // b, c] with c rejected builds "a,b,".
                if (i != j - 1)
                {
                    stringFormCardIdArray += ",";
                }
            }
        }

        // Removes that one trailing comma, so "a,b," becomes "a,b". At most one comma can trail
        // because commas are only added after kept entries. The Length check keeps Substring off
        // an empty string when the list is empty or every entry was rejected; id is then sent
        // empty.
        if (stringFormCardIdArray.Length > 0)
        {
            if (stringFormCardIdArray.Substring(stringFormCardIdArray.Length - 1, 1) == ",")
            {
                stringFormCardIdArray = stringFormCardIdArray.Remove(stringFormCardIdArray.Length - 1, 1);
            }
        }

        hash.Add("id", stringFormCardIdArray);

        // forumId is also placed in a separate dictionary and passed to Send as the third
        // argument, apart from the request fields.
        Dictionary<string, string> tempDic = new Dictionary<string, string>();
        tempDic.Add("fid", forumId);
        Send(windows, hash, tempDic, callBackList, callBackStringList);
    }

    public void SendCard(GameObject windows, string cardType, string subId, string title, string text, string sText, List<string> img, List<string> sImg, List<CallBack> callBackList = null, List<CallBackIn> callBackStringList = null)
    {
        // New-card request (interface 33). The card fields are copied unchanged, and img and sImg
        // are each flattened into one string. Both lists have their Count read unconditionally, so
        // neither may be null; an empty list gives an empty string.
        Dictionary<string, string> hash = new Dictionary<string, string>(); //hash内部存放信息的只能是String类型的数据，类型自己向信息方name

        hash.Add("ty", "33");//ty 代表了 接口号
        hash.Add("uId", MyUserInfoManager.sInstance.uuId);
        hash.Add("kind", cardType);
        hash.Add("subId", subId);
        hash.Add("title", title);
        hash.Add("text", text);
        hash.Add("sText", sText);

        string imgString = string.Empty;
        // Entries are joined with ";" and no separator follows the last index. For example,
        // ["p1","p2"] becomes "p1;p2" and ["p1"] stays "p1".
        for (int i = 0, j = img.Count; i < j; i++)
        {
            imgString += img[i];
            if (i != j - 1)
            {
                imgString += ";";
            }
        }

        hash.Add("img", imgString);

        string sImgString = string.Empty;
        for (int i = 0, j = sImg.Count; i < j; i++)
        {
            sImgString += sImg[i];
            if (i != j - 1)
            {
                sImgString += ";";
            }
        }
        hash.Add("sImg", sImgString);

        Send(windows, hash, null, callBackList, callBackStringList);
    }

    public void ReplyCard(GameObject windows, string pId, string puId, string fId, string fuId, string text, string rmy, List<string> img = null, List<string> pos = null, List<string> wth = null, List<CallBack> callBackList = null, List<CallBackIn> callBackStringList = null)
    {
        // Card-reply request (interface 34). The text and id fields are always added. img, pos and
        // wth are optional: a null list leaves its key out of the request entirely, while an empty
        // list sends the key with an empty string.
        Dictionary<string, string> hash = new Dictionary<string, string>(); //hash内部存放信息的只能是String类型的数据，类型自己向信息方name

        hash.Add("ty", "34");//ty 代表了 接口号
        hash.Add("uId", MyUserInfoManager.sInstance.uuId);
        hash.Add("pId", pId);
        hash.Add("puId", puId);
        hash.Add("fId", fId);
        hash.Add("fuId", fuId);
        hash.Add("text", text);
        hash.Add("sjid", AllTempData.sInstance.deviceId);
        hash.Add("cid", AllTempData.sInstance.reBackString);
        // off is "0" when netState equals "2" and "1" for any other value, including null.
        // RewardGold and RewardCard use the same mapping.
        hash.Add("off", AllTempData.sInstance.netState == "2" ? "0" : "1");
        hash.Add("fry", "1");
        hash.Add("my", rmy);
        if(img != null)
        {
            string imgString = string.Empty;
            for (int i = 0, j = img.Count; i < j; i++)
            {
                imgString += img[i];
                if (i != j - 1)
                {
                    imgString += ";";
                }
            }
            hash.Add("img", imgString);
        }

        // pos and wth are joined with ";" exactly like img. Each list is checked and flattened on
        // its own, so any combination of the three may be present.
        if (pos != null)
        {
            string posString = string.Empty;
            for (int i = 0, j = pos.Count; i < j; i++)
            {
                posString += pos[i];
                if (i != j - 1)
                {
                    posString += ";";
                }
            }
            hash.Add("pos", posString);
        }

        if (wth != null)
        {
            string wthString = string.Empty;
            for (int i = 0, j = wth.Count; i < j; i++) 
            {
                wthString += wth[i];
                if (i != j - 1)
                {
                    wthString += ";";
                }
            }
            hash.Add("wth", wthString);

        }

        Send(windows, hash, null, callBackList, callBackStringList);
    }


    public void GetCrowdfundingInfo(GameObject windows, string id, List<CallBack> callBackList = null, List<CallBackIn> callBackStringList = null)
    {
        // Crowdfunding-detail request (interface 35). It sends the given id under "id" together
        // with the user id, the device id and reBackString.
        Dictionary<string, string> hash = new Dictionary<string, string>(); //hash内部存放信息的只能是String类型的数据，类型自己向信息方name

        hash.Add("ty", "35");//ty 代表了 接口号
        hash.Add("uid", MyUserInfoManager.sInstance.uuId);
        hash.Add("id", id);
        hash.Add("sjid", AllTempData.sInstance.deviceId);
        hash.Add("cid", AllTempData.sInstance.reBackString);


        Send(windows, hash, null, callBackList, callBackStringList);
    }

    public void JoinCrowdfunding(GameObject windows, string id, string gold, string sta, string ct, List<CallBack> callBackList = null, List<CallBackIn> callBackStringList = null)
    {
        // Join request (interface 36). The id argument travels under the key "zId", not "id".
        // gold, sta and ct are already strings and are passed through unchanged.
        Dictionary<string, string> hash = new Dictionary<string, string>(); //hash内部存放信息的只能是String类型的数据，类型自己向信息方name

        hash.Add("ty", "36");//ty 代表了 接口号

        hash.Add("sta", sta);
        hash.Add("uId", MyUserInfoManager.sInstance.uuId);
        hash.Add("zId", id);
        hash.Add("gold", gold);
        hash.Add("ct", ct);


        Send(windows, hash, null, callBackList, callBackStringList);
        
    }

    /// <summary>
    /// 询问抽取结果状态
    /// </summary>
    /// <param name="windows"></param>
    /// <param name="id"></param>
    /// <param name="callBackList"></param>
    /// <param name="callBackStringList"></param>
    public void CheckLotteryState(GameObject windows, string id, List<CallBack> callBackList = null, List<CallBackIn> callBackStringList = null)
    {
        // Interface 37 sends only the user id and zId; no device fields are added.
        Dictionary<string, string> hash = new Dictionary<string, string>(); //hash内部存放信息的只能是String类型的数据，类型自己向信息方name

        hash.Add("ty", "37");//ty 代表了 接口号
        hash.Add("uid", MyUserInfoManager.sInstance.uuId);
        hash.Add("zId", id);//在史诗之战一填入众筹ID，兑换复活金币时填入复活话费ID
        Send(windows, hash, null, callBackList, callBackStringList);
    }

    /// <summary>
    /// 用金币兑换话费
    /// </summary>
    /// <param name="windows"></param>
    /// <param name="id"></param>
    /// <param name="callBackList"></param>
    /// <param name="callBackStringList"></param>
    public void UseLottery(GameObject windows, string id, List<CallBack> callBackList = null, List<CallBackIn> callBackStringList = null)
    {
        // Interface 38 builds the same two fields as CheckLotteryState, so the two requests differ
        // only in their ty value.
        Dictionary<string, string> hash = new Dictionary<string, string>(); //hash内部存放信息的只能是String类型的数据，类型自己向信息方name

        hash.Add("ty", "38");//ty 代表了 接口号
        hash.Add("uid", MyUserInfoManager.sInstance.uuId);
        hash.Add("zId", id);

        Send(windows, hash, null, callBackList, callBackStringList);
    }

    public void GetCrowdfundingWinerList(GameObject windows, string id, List<CallBack> callBackList = null, List<CallBackIn> callBackStringList = null)
    {
        // Interface 39 sends no user fields at all, only the given id under "zId".
        Dictionary<string, string> hash = new Dictionary<string, string>(); //hash内部存放信息的只能是String类型的数据，类型自己向信息方name

        hash.Add("ty", "39");//ty 代表了 接口号
        hash.Add("zId", id);

        Send(windows, hash, null, callBackList, callBackStringList);
    }

    public void GetCandidatesList(GameObject windows, string id, List<CallBack> callBackList = null, List<CallBackIn> callBackStringList = null)
    {
        // Interface 40 sends the id under "id" with no user fields. GetCandidatesInfo (41) adds
        // uid, sjid and cid to the same id.
        Dictionary<string, string> hash = new Dictionary<string, string>(); //hash内部存放信息的只能是String类型的数据，类型自己向信息方name

        hash.Add("ty", "40");//ty 代表了 接口号
        hash.Add("id", id);

        Send(windows, hash, null, callBackList, callBackStringList);
    }

    public void GetCandidatesInfo(GameObject windows, string id, List<CallBack> callBackList = null, List<CallBackIn> callBackStringList = null)
    {
        // Interface 41 adds the user, device and reBackString values, the same trio used by the
        // recommended feed and the chapter request.
        Dictionary<string, string> hash = new Dictionary<string, string>(); //hash内部存放信息的只能是String类型的数据，类型自己向信息方name

        hash.Add("ty", "41");//ty 代表了 接口号
        hash.Add("id", id);
        hash.Add("uid", MyUserInfoManager.sInstance.uuId);
        hash.Add("sjid", AllTempData.sInstance.deviceId);
        hash.Add("cid", AllTempData.sInstance.reBackString);
        Send(windows, hash, null, callBackList, callBackStringList);
    }


    public void GetPostsInfo(GameObject windows, string id, string zId, List<CallBack> callBackList = null, List<CallBackIn> callBackStringList = null)
    {
        // Interface 42 sends only id. zId is not part of the request; it is placed in the side
        // dictionary handed to Send.
        Dictionary<string, string> hash = new Dictionary<string, string>(); //hash内部存放信息的只能是String类型的数据，类型自己向信息方name

        hash.Add("ty", "42");//ty 代表了 接口号
        hash.Add("id", id);

        Dictionary<string, string> tempDic = new Dictionary<string, string>();
        tempDic.Add("zId", zId);
        Send(windows, hash, tempDic, callBackList, callBackStringList);
    }

    public void GetStoryInfo(GameObject windows, string id, List<CallBack> callBackList = null, List<CallBackIn> callBackStringList = null)
    {
        // Interface 43 sends the current user id together with the given id.
        Dictionary<string, string> hash = new Dictionary<string, string>(); //hash内部存放信息的只能是String类型的数据，类型自己向信息方name

        hash.Add("ty", "43");//ty 代表了 接口号
        hash.Add("uid", MyUserInfoManager.sInstance.uuId);
        hash.Add("id", id);


        Send(windows, hash, null, callBackList, callBackStringList);
    }

    /// <summary>
    /// 获取同一个道具的奖励金币列表
    /// </summary>
    /// <param name="windows"></param>
    /// <param name="id"></param>
    /// <param name="state"></param>
    /// <param name="callBackList"></param>
    /// <param name="callBackStringList"></param>
    public void GetRewardList(GameObject windows, string id,string state ,List<CallBack> callBackList = null, List<CallBackIn> callBackStringList = null)
    {
        // Interface 44 passes state under the key "sta", the same key JoinCrowdfunding uses for
        // its sta argument.
        Dictionary<string, string> hash = new Dictionary<string, string>(); //hash内部存放信息的只能是String类型的数据，类型自己向信息方name

        hash.Add("ty", "44");//ty 代表了 接口号
        hash.Add("id", id);
        hash.Add("sta", state);

        Send(windows, hash, null, callBackList, callBackStringList);

    }


    public void GetStoryChapterInfo(GameObject windows, string id, List<CallBack> callBackList = null, List<CallBackIn> callBackStringList = null)
    {
        // Interface 45 pairs the given id with the user, device and reBackString values.
        Dictionary<string, string> hash = new Dictionary<string, string>(); //hash内部存放信息的只能是String类型的数据，类型自己向信息方name

        hash.Add("ty", "45");//ty 代表了 接口号
        hash.Add("uid", MyUserInfoManager.sInstance.uuId);
        hash.Add("id", id);
        hash.Add("sjid", AllTempData.sInstance.deviceId);
        hash.Add("cid", AllTempData.sInstance.reBackString);


        Send(windows, hash, null, callBackList, callBackStringList);
    }

    public void GetAboutCardIdList(GameObject windows, string id, string count, List<CallBack> callBackList = null, List<CallBackIn> callBackStringList = null)
    {
        // Interface 46 forwards count under "no" exactly as given, so the caller computes the
        // offset. GetForumCardIdList, by contrast, derives its no value itself.
        Dictionary<string, string> hash = new Dictionary<string, string>(); //hash内部存放信息的只能是String类型的数据，类型自己向信息方name

        hash.Add("ty", "46");//ty 代表了 接口号
        hash.Add("id", id);//故事的ID
        hash.Add("no", count);

        Send(windows, hash, null, callBackList, callBackStringList);

    }

    public void GetAboutCardInfo(GameObject windows, string idList, string ChapterId, List<CallBack> callBackList = null, List<CallBackIn> callBackStringList = null)
    {
        // Interface 47 sends idList unchanged under "id", so the caller must supply it already
        // joined. ChapterId goes only into the side dictionary.
        Dictionary<string, string> hash = new Dictionary<string, string>(); //hash内部存放信息的只能是String类型的数据，类型自己向信息方name

        hash.Add("ty", "47");//ty 代表了 接口号
        hash.Add("id", idList);

        Dictionary<string, string> tempDic = new Dictionary<string, string>();
        tempDic.Add("ChapterId", ChapterId);
        Send(windows, hash, tempDic, callBackList, callBackStringList);
    }

    public void Share(GameObject windows, string type, string platform, string id, string sId, List<CallBack> callBackList = null, List<CallBackIn> callBackStringList = null)
    {
        // Share request (interface 48). platform, id and sId are passed under pf, id and sid.
        Dictionary<string, string> hash = new Dictionary<string, string>(); //hash内部存放信息的只能是String类型的数据，类型自己向信息方name

        hash.Add("ty", "48");//ty 代表了 接口号
        hash.Add("uid", MyUserInfoManager.sInstance.uuId);
        // Share types "6" and "7" are both sent as "6", and any other type passes through
        // unchanged. Only the local parameter is reassigned, so the caller's string is not
        // affected.
        if(type =="6" || type == "7")
        {
            type = "6";
        }
        hash.Add("sty", type);
        hash.Add("pf", platform);
        hash.Add("id", id);
        hash.Add("sid", sId);

        Send(windows, hash, null, callBackList, callBackStringList);
    }

    /// <summary>
    /// 动态获取故事线下的帖子  (故事线)
    /// </summary>
    /// <param name="windows"></param>
    /// <param name="zId"></param>
    /// <param name="number"></param>
    /// <param name="callBackList"></param>
    /// <param name="callBackStringList"></param>
    public void GetPostsIdList(GameObject windows, string zId, string number, List<CallBack> callBackList = null, List<CallBackIn> callBackStringList = null)
    {
        // Interface 49 sends the given zId under the key "id" and number under "no", with no user
        // fields.
        Dictionary<string, string> hash = new Dictionary<string, string>(); //hash内部存放信息的只能是String类型的数据，类型自己向信息方name

        hash.Add("ty", "49");//ty 代表了 接口号
        hash.Add("id", zId);//故事的ID
        hash.Add("no", number);

        Send(windows, hash, null, callBackList, callBackStringList);
    }

    public void GetSeasonInfo(GameObject windows, List<CallBack> callBackList = null, List<CallBackIn> callBackStringList = null)
    {
        // Interface 50 sends just the current user id.
        Dictionary<string, string> hash = new Dictionary<string, string>(); //hash内部存放信息的只能是String类型的数据，类型自己向信息方name

        hash.Add("ty", "50");//ty 代表了 接口号
        hash.Add("uid", MyUserInfoManager.sInstance.uuId);

        Send(windows, hash, null, callBackList, callBackStringList);
    }

    public void GetStoryLineBySeason(GameObject windows, string pid, List<CallBack> callBackList = null, List<CallBackIn> callBackStringList = null)
    {
        // Interface 51 adds the given pid to the user id.
        Dictionary<string, string> hash = new Dictionary<string, string>(); //hash内部存放信息的只能是String类型的数据，类型自己向信息方name

        hash.Add("ty", "51");//ty 代表了 接口号
        hash.Add("uid", MyUserInfoManager.sInstance.uuId);
        hash.Add("pid", pid);

        Send(windows, hash, null, callBackList, callBackStringList);
    }

    public void GetSoliInWord(GameObject windows, string type, List<CallBack> callBackList = null, List<CallBackIn> callBackStringList = null)
    {
        // Interface 52 with a type chosen by the caller. The parameterless GetRaiseInWord below
        // uses the same interface with type fixed to "0", so GetSoliInWord(w, "0") builds the same
        // request.
        Dictionary<string, string> hash = new Dictionary<string, string>(); //hash内部存放信息的只能是String类型的数据，类型自己向信息方name

        hash.Add("ty", "52");//ty 代表了 接口号
        hash.Add("type", type);

        Send(windows, hash, null, callBackList, callBackStringList);
    }

    /// <summary>
    /// 发起匹配要求
    /// </summary>
    /// <param name="windows"></param>
    /// <param name="callBackList"></param>
    /// <param name="callBackStringList"></param>
    public void GetRaiseInWord(GameObject windows, List<CallBack> callBackList = null,  List<CallBackIn> callBackStringList = null)
    {
        // There are two GetRaiseInWord overloads. This one, without an id, uses interface 52; the
        // overload taking an id uses 54. Adding or dropping the id argument changes which endpoint
        // is called, not just the fields sent.
        Dictionary<string, string> hash = new Dictionary<string, string>(); //hash内部存放信息的只能是String类型的数据，类型自己向信息方name

        hash.Add("ty", "52");//ty 代表了 接口号
        hash.Add("type", "0");

        Send(windows, hash, null, callBackList, callBackStringList);
    }

    /// <summary>
    /// 获取游戏界面
    /// </summary>
    /// <param name="windows"></param>
    /// <param name="callBackList"></param>
    /// <param name="callBackStringList"></param>
    public void GetGameWindow(GameObject windows, List<CallBack> callBackList = null, List<CallBackIn> callBackStringList = null)
    {
        // Interface 53 sends the ty field alone, with no user or device value.
        Dictionary<string, string> hash = new Dictionary<string, string>(); //hash内部存放信息的只能是String类型的数据，类型自己向信息方name

        hash.Add("ty", "53");//ty 代表了 接口号

        Send(windows, hash, null, callBackList, callBackStringList);
    }

    /// <summary>
    /// 发起游戏
    /// </summary>
    /// <param name="windows"></param>
    /// <param name="id"></param>
    /// <param name="callBackList"></param>
    /// <param name="callBackStringList"></param>
    public void GetRaiseInWord(GameObject windows, string id, List<CallBack> callBackList = null, List<CallBackIn> callBackStringList = null)
    {
        // The id-taking overload of GetRaiseInWord targets interface 54 and sends only the given
        // id.
        Dictionary<string, string> hash = new Dictionary<string, string>(); //hash内部存放信息的只能是String类型的数据，类型自己向信息方name

        hash.Add("ty", "54");//ty 代表了 接口号
        hash.Add("id", id);//需要传入一个游戏ID

        Send(windows, hash, null, callBackList, callBackStringList);
    }

    public void DeleteCard(GameObject windows, string id, List<CallBack> callBackList = null, List<CallBackIn> callBackStringList = null)
    {
        // Interface 55 is one of two requests here, with DeleteReplay, that add AllTempData's
        // token next to the user id.
        Dictionary<string, string> hash = new Dictionary<string, string>(); //hash内部存放信息的只能是String类型的数据，类型自己向信息方name

        hash.Add("ty", "55");//ty 代表了 接口号
        hash.Add("token", AllTempData.sInstance.token);
        hash.Add("uid", MyUserInfoManager.sInstance.uuId);
        hash.Add("id", id);

        Send(windows, hash, null, callBackList, callBackStringList);
    }

    public void IOSPayForResult(string orderid, string base64String, List<CallBack> callBackList = null, List<CallBackIn> callBackStringList = null)
    {
        // iOS payment result (interface 56). No window is involved; SendBuy receives null for it,
        // as in the other two payment calls.
        Dictionary<string, string> hash = new Dictionary<string, string>(); //hash内部存放信息的只能是String类型的数据，类型自己向信息方name

        hash.Add("ty", "56");
        hash.Add("uid", MyUserInfoManager.sInstance.uuId);
        hash.Add("payId", orderid);
        hash.Add("data", base64String);
        hash.Add("sjid", AllTempData.sInstance.deviceId);
        // The tno value is generated once and then read back through hash["tno"] when the saved
        // record is built. This makes the stored record and the outgoing request carry the same
        // value.
        hash.Add("tno", ToolScript.GetPayId());
        hash.Add("cid", AllTempData.sInstance.reBackString);

        // The payment record is added through AllTempData.AddPaySaveInfo before SendBuy is called,
        // so it is already stored if sending throws. It holds the user id, tno, the base64 data
        // and reBackString.
        AllTempData.sInstance.AddPaySaveInfo(new PaySaveInfo(MyUserInfoManager.sInstance.uuId, "0", hash["tno"], base64String, AllTempData.sInstance.reBackString));

        SendBuy(null, hash, null, callBackList, callBackStringList);
    }

    public void PayForResult(string Orderid, List<CallBack> callBackList = null, List<CallBackIn> callBackStringList = null)
    {
        // Interface 57 sends the order id as payId. PayForWXResult (75) sends the same five keys
        // with sjid and cid in the opposite order, under its own ty.
        Dictionary<string, string> hash = new Dictionary<string, string>(); //hash内部存放信息的只能是String类型的数据，类型自己向信息方name

        hash.Add("ty", "57");//ty 代表了 接口号
        hash.Add("uid", MyUserInfoManager.sInstance.uuId);
        hash.Add("payId", Orderid);
        hash.Add("cid", AllTempData.sInstance.reBackString);
        hash.Add("sjid", AllTempData.sInstance.deviceId);
        SendBuy(null, hash, null, callBackList, callBackStringList);
    }

    public void PayForWXResult(string Orderid, List<CallBack> callBackList = null, List<CallBackIn> callBackStringList = null)
    {
        // Interface 75 mirrors PayForResult's fields and also skips any window when calling
        // SendBuy.
        Dictionary<string, string> hash = new Dictionary<string, string>(); //hash内部存放信息的只能是String类型的数据，类型自己向信息方name

        hash.Add("ty", "75");//ty 代表了 接口号
        hash.Add("uid", MyUserInfoManager.sInstance.uuId);
        hash.Add("payId", Orderid);
        hash.Add("sjid", AllTempData.sInstance.deviceId);
        hash.Add("cid", AllTempData.sInstance.reBackString);
        SendBuy(null, hash, null, callBackList, callBackStringList);

    }

    public void ReportCard(GameObject windows, List<string> type, string info, List<string> array, List<CallBack> callBackList = null, List<CallBackIn> callBackStringList = null)
    {
        // Report request (interface 58). The selected types are flattened into one field, and the
        // reported item's ids are copied out of array.
        Dictionary<string, string> hash = new Dictionary<string, string>(); //hash内部存放信息的只能是String类型的数据，类型自己向信息方name

        hash.Add("ty", "58");//ty 代表了 接口号
        hash.Add("uid", MyUserInfoManager.sInstance.uuId);
        string typeString = string.Empty;
        // Types are joined with "_" rather than ";". For example, ["1","3"] gives "1_3", and an
        // empty list sends an empty report_type.
        for(int i =0,j=type.Count;i<j;i++)
        {
            typeString += type[i];
            if(i!=j-1)
            {
                typeString += "_";
            }
        }
        hash.Add("report_type", typeString);
        hash.Add("description", info);

        // array is read by position: index 0 is pty, 1 is pid, 2 is fid and 3 is auid. It needs at
        // least four entries, or the List indexer throws ArgumentOutOfRangeException before
        // anything is sent.
        hash.Add("pty", array[0]);
        hash.Add("pid", array[1]);
        hash.Add("fid", array[2]);
        hash.Add("auid", array[3]);

        Send(windows, hash, null, callBackList, callBackStringList);
    }

    public void DeleteReplay(GameObject windows, string id,string cardId, List<CallBack> callBackList = null, List<CallBackIn> callBackStringList = null)
    {
        // Interface 59 sends the token, user id and reply id. cardId is not part of the request;
        // it goes only into the side dictionary.
        Dictionary<string, string> hash = new Dictionary<string, string>(); //hash内部存放信息的只能是String类型的数据，类型自己向信息方name

        hash.Add("ty", "59");//ty 代表了 接口号
        hash.Add("token", AllTempData.sInstance.token);
        hash.Add("uid", MyUserInfoManager.sInstance.uuId);
        hash.Add("id", id);

        Dictionary<string, string> tempDic = new Dictionary<string, string>();
        tempDic.Add("cardId", cardId);
        Send(windows, hash, tempDic, callBackList, callBackStringList);
    }

    public void RewardGold(GameObject windows, string number, StoryChapterInfoClass temp, List<CallBack> callBackList = null, List<CallBackIn> callBackStringList = null)
    {
        // Reward request (interface 60). The author, story and chapter ids all come from temp, so
        // it must not be null. number is sent under "gold".
        Dictionary<string, string> hash = new Dictionary<string, string>(); //hash内部存放信息的只能是String类型的数据，类型自己向信息方name

        hash.Add("ty", "60");//ty 代表了 接口号
        hash.Add("uid", MyUserInfoManager.sInstance.uuId);
        hash.Add("auid", temp.authorId);
        hash.Add("sid", temp.storyId);
        hash.Add("wid", temp.id);
        hash.Add("gold", number);
        hash.Add("off", AllTempData.sInstance.netState == "2" ? "0" : "1");

        Send(windows, hash, null, callBackList, callBackStringList);
    }

    public void GetCardListInfo(GameObject windows, UserBaseInfo temp, Dictionary<string, string> userInfo, List<CallBack> callBackList = null, List<CallBackIn> callBackStringList = null)
    {
        // Interface 61 pages another user's cards. uId comes from temp, not the logged-in user,
        // and the cursor is the id of the last entry in temp.cardList. The caller's userInfo
        // dictionary is passed to Send unchanged as the side dictionary.
        Dictionary<string, string> hash = new Dictionary<string, string>(); //hash内部存放信息的只能是String类型的数据，类型自己向信息方name

        hash.Add("ty", "61");//ty 代表了 接口号
        hash.Add("uId", temp.uuId);
        if(temp.cardList.Count == 0)  //如果现在没有一张卡片，那就默认为刚刷出第一页
        {
            hash.Add("id", string.Empty);//如果没哟卡，则从空开始加载
        }
        else
        {
            hash.Add("id", temp.cardList[temp.cardList.Count - 1].id);  //如果已经有卡片，那就默认从现有卡片的ID
        }

        
        Send(windows, hash, userInfo, callBackList, callBackStringList);
    }

    public void GetCardListInfo(GameObject windows, string cardId, string floorId,string no, string isNoticeCard = "0", List<CallBack> callBackList = null, List<CallBackIn> callBackStringList = null)
    {
        // Interface 62 floor page. floorId is sent as "id" and no as given. cardId and
        // isNoticeCard (default "0") go only into the side dictionary.
        Dictionary<string, string> hash = new Dictionary<string, string>(); //hash内部存放信息的只能是String类型的数据，类型自己向信息方name

        hash.Add("ty", "62");//ty 代表了 接口号
        hash.Add("id", floorId);
        hash.Add("no", no);

        Dictionary<string, string> tempDic = new Dictionary<string, string>();
        tempDic.Add("cardId", cardId);
        tempDic.Add("isNoticeCard", isNoticeCard);
        Send(windows, hash, tempDic, callBackList, callBackStringList);
    }

    public void GetCardListInfo(GameObject windows, string cardId, string floorId, string no, string isNoticeCard, string isHotOrNew, List<CallBack> callBackList = null, List<CallBackIn> callBackStringList = null)
    {
        // Builds the same request as the overload above and also adds isHotOrNew to the side
        // dictionary. isNoticeCard has no default here, so a call with five strings after windows
        // resolves to this overload and one with four picks the previous one.
        Dictionary<string, string> hash = new Dictionary<string, string>(); //hash内部存放信息的只能是String类型的数据，类型自己向信息方name

        hash.Add("ty", "62");//ty 代表了 接口号
        hash.Add("id", floorId);
        hash.Add("no", no);

        Dictionary<string, string> tempDic = new Dictionary<string, string>();
        tempDic.Add("cardId", cardId);
        tempDic.Add("isNoticeCard", isNoticeCard);
        tempDic.Add("isHotOrNew", isHotOrNew);
        Send(windows, hash, tempDic, callBackList, callBackStringList);
    }
    
    public void GetNoticeInfoInfo(GameObject windows, List<CallBack> callBackList = null, List<CallBackIn> callBackStringList = null)
    {
        // The request is built only when the user manager exists and has a non-empty uuId.
        // Otherwise the method returns without dispatching anything, and the callback lists are
        // never passed on.
        if(MyUserInfoManager.sInstance != null && !string.IsNullOrEmpty(MyUserInfoManager.sInstance.uuId))
        {
            Dictionary<string, string> hash = new Dictionary<string, string>(); //hash内部存放信息的只能是String类型的数据，类型自己向信息方name

            hash.Add("ty", "63");//ty 代表了 接口号
            hash.Add("uid", MyUserInfoManager.sInstance.uuId);

            // This is the only method in this file that dispatches through SendNotReceive instead
            // of Send or SendBuy.
            SendNotReceive(windows, hash, null, callBackList, callBackStringList);
        }
    }

    public void GetSystemNoticeList(GameObject windows, List<CallBack> callBackList = null, List<CallBackIn> callBackStringList = null)
    {
        // Interface 64 pages system notices, using the id of the last entry in
        // MyUserInfoManager.noticeList as the cursor. An empty list sends an empty id.
        Dictionary<string, string> hash = new Dictionary<string, string>(); //hash内部存放信息的只能是String类型的数据，类型自己向信息方name

        hash.Add("ty", "64");//ty 代表了 接口号
        hash.Add("uId", MyUserInfoManager.sInstance.uuId);
        if(MyUserInfoManager.sInstance.noticeList.Count == 0)  //如果现在没有一张卡片，那就默认为刚刷出第一页
        {
            hash.Add("id", string.Empty);//如果没哟卡，则从空开始加载
        }
        else
        {
            hash.Add("id", MyUserInfoManager.sInstance.noticeList[MyUserInfoManager.sInstance.noticeList.Count - 1].id);  //如果已经有卡片，那就默认从现有卡片的ID
        }

        Send(windows, hash, null, callBackList, callBackStringList);
    }


    public void GetCardReplyNoticeList(GameObject windows, List<CallBack> callBackList = null, List<CallBackIn> callBackStringList = null)
    {
        // Interface 65 pages the same way as system notices but reads cardNoticeList, so each
        // notice list keeps its own cursor.
        Dictionary<string, string> hash = new Dictionary<string, string>(); //hash内部存放信息的只能是String类型的数据，类型自己向信息方name

        hash.Add("ty", "65");//ty 代表了 接口号
        hash.Add("uId", MyUserInfoManager.sInstance.uuId);
        if(MyUserInfoManager.sInstance.cardNoticeList.Count == 0)  //如果现在没有一张卡片，那就默认为刚刷出第一页
        {
            hash.Add("id", string.Empty);//如果没哟卡，则从空开始加载
        }
        else
        {
            hash.Add("id", MyUserInfoManager.sInstance.cardNoticeList[MyUserInfoManager.sInstance.cardNoticeList.Count - 1].id);  //如果已经有卡片，那就默认从现有卡片的ID
        }

        Send(windows, hash, null, callBackList, callBackStringList);
    }

    /// <summary>
    /// 返回有真情天数的接口
    /// </summary>
    /// <param name="windows"></param>
    /// <param name="callBackList"></param>
    /// <param name="callBackStringList"></param>
    public void GetMyTrueInfo(GameObject windows, List<CallBack> callBackList = null, List<CallBackIn> callBackStringList = null)
    {
        // Interface 66 sends only the user id, keyed "uId".
        Dictionary<string, string> hash = new Dictionary<string, string>(); //hash内部存放信息的只能是String类型的数据，类型自己向信息方name

        hash.Add("ty", "66");//ty 代表了 接口号
        hash.Add("uId", MyUserInfoManager.sInstance.uuId);

        Send(windows, hash, null, callBackList, callBackStringList);
    }

    /// <summary>
    /// 用户发一次卡片，奖励一次金币 弹框确定之后调用
    /// </summary>
    /// <param name="windows"></param>
    /// <param name="auid"></param>
    /// <param name="auty"></param>
    /// <param name="pid"></param>
    /// <param name="pty"></param>
    /// <param name="gold"></param>
    /// <param name="sid"></param>
    /// <param name="callBackList"></param>
    /// <param name="callBackStringList"></param>
    public void RewardCard(GameObject windows, string auid, string auty, string pid, string pty, string gold, string sid = "", List<CallBack> callBackList = null, List<CallBackIn> callBackStringList = null)
    {
        // Card reward request (interface 67). auty is sent under the key "uty", not "auty". sid
        // defaults to an empty string, so its key is always present.
        Dictionary<string, string> hash = new Dictionary<string, string>(); //hash内部存放信息的只能是String类型的数据，类型自己向信息方name

        hash.Add("ty", "67");//ty 代表了 接口号
        hash.Add("uid", MyUserInfoManager.sInstance.uuId);
        hash.Add("auid", auid);
        hash.Add("uty", auty);
        hash.Add("pid", pid);
        hash.Add("pty", pty);
        hash.Add("gold", gold);
        hash.Add("sid", sid);
        hash.Add("off", AllTempData.sInstance.netState == "2" ? "0" : "1");
        Send(windows, hash, null, callBackList, callBackStringList);

    }

    /// <summary>
    ///    返回签到等级相面的索引数组，（小于20级的 会返回一个以 0 开始的十一位个数组，大于20级的，0-20级返回不包涵显示的 10 个 数组元素，21 级开始返回一个完整数组
    /// </summary>
    /// <param name="windows"></param>
    /// <param name="callBackList"></param>
    /// <param name="callBackStringList"></param>
    public void GetStoreCheckInfo(GameObject windows, List<CallBack> callBackList = null, List<CallBackIn> callBackStringList = null)
    {
        // Interface 68 sends only the client version from AllTempData and no user id.
        Dictionary<string, string> hash = new Dictionary<string, string>(); //hash内部存放信息的只能是String类型的数据，类型自己向信息方name

        hash.Add("ty", "68");//ty 代表了 接口号
        hash.Add("ver", AllTempData.sInstance.version);

        
        Send(windows, hash, null, callBackList, callBackStringList);
    }

    /// <summary>
    /// 通过消息中的卡片ID和楼层ID 获取楼层信息
    /// </summary>
    /// <param name="windows"></param>
    /// <param name="cardId"></param>
    /// <param name="floorId"></param>
    /// <param name="callBackList"></param>
    /// <param name="callBackStringList"></param>
    public void GetFloorInfoFormNotice(GameObject windows, string cardId, string floorId, List<CallBack> callBackList = null, List<CallBackIn> callBackStringList = null)
    {
        // Interface 69 sends floorId under "fid". cardId goes only into the side dictionary, the
        // same split DeleteReplay uses.
        Dictionary<string, string> hash = new Dictionary<string, string>(); //hash内部存放信息的只能是String类型的数据，类型自己向信息方name

        hash.Add("ty", "69");//ty 代表了 接口号
        hash.Add("fid", floorId);
        Dictionary<string, string> tempDic = new Dictionary<string, string>();
        tempDic.Add("cardId", cardId);
        Send(windows, hash, tempDic, callBackList, callBackStringList);
    }



}
