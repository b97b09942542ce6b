/*
 * Decodes one server reply and routes it by its "ty" field, reading the "cd" result code to pick a
 * branch within each case. A case copies fields from the decoded Hashtable into shared singletons
 * and static managers such as MyUserInfoManager, OtherUserInfoManager, CardDetailInfoManager,
 * ForumManager, WordMapManager and AllTempData. When a window object is given, the case then hands
 * CallBackFunction a lambda that sends a named message to it, plus that same name and argument.
 * The request's postData and the caller's analysisData supply ids the reply lacks, so many cases
 * depend on particular keys being present in them. GetIntFromString splits coordinate text for the
 * map cases.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class GetServerDataControler 
{
    /// <summary>
    /// Entry point for one reply. windows may be null: shared state is still updated, but no
    /// message reaches any window. postData is the form that was sent with the request and is read
    /// to find which cached object the reply belongs to. analysisData carries extra values the
    /// caller gathered, such as chapter or card ids and author fields. Only one case of the switch
    /// runs per call.
    /// </summary>
    public void JsonWork(GameObject windows, string info, Dictionary<string, string> postData, Dictionary<string, string> analysisData, List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
    {
        // Null or empty text ends the call before any decoding. No state changes, and no success
        // or failure message is sent, so a window waiting on this reply hears nothing.
        if (string.IsNullOrEmpty(info))
        {
            return;
        }
        // The text must decode to a JSON object. The as-cast gives null for an array or a bare
        // value, and the ContainsKey calls on the next two lines would then throw before any case
        // runs.
        Hashtable data = MiniJSON.jsonDecode(info) as Hashtable;
        // Both fields fall back to "-1" when absent. A ty of "-1" matches no case and reaches
        // default, which does nothing. A code of "-1" sends each case into whatever branch it uses
        // for codes it does not name.
        string ty = data.ContainsKey("ty") ? data["ty"].ToString() : "-1";
        string code = data.ContainsKey("cd") ? data["cd"].ToString() : "-1";
        // These locals are scratch space shared by every case. Only one case runs per call, so
        // none of them carries a value from another case into the one that runs.
        Hashtable tempHashtable;
        string tempString;
        UserBaseInfo uhi;
        ArrayList temparray;
        CardSampleInfoClass tmpCi;
        NoticeInfoClass tmpNoticeInfoClass;
        LetterInfoClass tmpLetterInfoClass;
        ReplyInfoClass reply;
        PrizeManager.prizeInfo prize;
        string[] tmpReplyArray;
        AuthorUserInfo tmpAuthorInfo;
        UserBaseInfo author;
        AuthorUserInfo tmpAuthor;
        AuthorUserInfo tmpAuthorUser;
        CardSampleInfoClass tmpSampleCi;
        CrowdfundingInfoClass.sampleUser tmpUser;
        CandidatesInfoClass tmpCandidate;
        CardSampleInfoClass sampleCi;
        CardSampleInfoClass tmpCard;
        StoryInfo tmpStoryInfo;
        StoryInfo NowStoryInfo;
        StoryLineInfoClassNew NewStoryLine;
        StorySeason NowStoryArea;
        CardSampleInfoClass NowCardSampleInfoClass;
        ReplyInfoClass.ReplyText tmp;
        StoryChapterInfoClass tmpStoryToCard;
        StoryChapterInfoClass tmpclass;
        TopicInfoClass tmpTopic;
        ReplyInfoClass.ReplyText tmpReplyText;
        ReplyInfoClass.ReplyText replyText;
        AskInfoClass tmpAskInfo;
        RecommendHotInfoClass tmpBannerAdInfo;
        RecommendHotInfoClass tmpOfficeInfo;
        RecommendHotInfoClass tmpStoryInfoClass;
        Hashtable hTask;
        BuyCardInfoClass tmpBuyCardInfoClass;
        BuyCardItemInfo tmpItemInfo;
        ActiveBaseInfo.boxPrizeInfo tmpPrizeInfo;
        HotStoryInfoClass tmpInfo;
        // Dispatch compares text, so "01" and "1" are different cases. A ty with no case falls to
        // default, and the reply is ignored.
        switch(ty)
        {
            // Case "0" is the only one here where code "1" is the positive outcome. It stores the
            // text and url from data and sends NeedShow with the top-level "id". Every other code
            // sends DontShow, also with that id.
            case "0":
                if (code == "1")
                {
                    // With code "1" but no data object, neither NeedShow nor DontShow is sent, so
                    // the window receives nothing for this reply.
                    if (Factory.OwnValue(data, "data"))
                    {
                        // The inner object must hold both "tx" and "url". A key that is not there
                        // gives null from the Hashtable indexer, and ToString then throws before
                        // newVersionInfo and newVersionUrl are both set and before any message
                        // goes out.
                        Hashtable tempData = data["data"] as Hashtable; 
                        AllTempData.sInstance.newVersionInfo = tempData["tx"].ToString();
                        AllTempData.sInstance.newVersionUrl = tempData["url"].ToString();
                        if (windows != null)
                        {
                            // The message name appears twice, once inside the lambda and once as
                            // the third argument to CallBackFunction. The same pairing is used in
                            // every case below, so renaming a message means changing both places,
                            // along with any argument that follows the name.
                            CallBackFunction(windows, () =>
                            {
                                // The argument is the "id" at the top level of the reply, read
                                // through Factory.GetInfo, not a field of the inner data object
                                // stored just above.
                                windows.SendMessage("NeedShow", Factory.GetInfo(data, "id"), SendMessageOptions.DontRequireReceiver);
                            }, "NeedShow");
                        }
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("DontShow", Factory.GetInfo(data, "id"), SendMessageOptions.DontRequireReceiver);
                        }, "DontShow");
                    }
                }
                break;
            // Token check. Only code "0" sends CheckTokenSuccess, and any other code sends
            // CheckTokenFail. Nothing from the reply body is read or stored in either branch.
            case "102":
                if (code == "0")
                {
					if(windows != null)
					{
                        CallBackFunction(windows, () =>
                        {
						    windows.SendMessage("CheckTokenSuccess",SendMessageOptions.DontRequireReceiver);	
                        }, "CheckTokenSuccess");
                    }
				}
				else 
				{
					if(windows != null)
					{
                        CallBackFunction(windows, () =>
                        {
						    windows.SendMessage("CheckTokenFail",SendMessageOptions.DontRequireReceiver);	
                        }, "CheckTokenFail");
                    }
				}
                break;
            // Login reply. Code "0" with a data object fills MyUserInfoManager and AllTempData,
            // saves, calls two GDC methods and sends LoginSuccess. Code "0" without data sends
            // LoginFail, and so does every other code.
            case "1":
                if (code == "0")
                {
                    // Reports AllTempData.nowThePart as text through AndroidAndIos. This runs as
                    // soon as the code is "0", before the check for data, so it happens even when
                    // the login then fails for lack of data.
                    AndroidAndIos.sInstance.UmengAny(AllTempData.sInstance.nowThePart.ToString());
                    if (Factory.OwnValue(data, "data"))
                    {
                        tempHashtable = data["data"] as Hashtable;
                        // Fields read inside a Factory.OwnValue check are optional and keep their
                        // previous value when the reply leaves them out. The fields read directly
                        // with the indexer further down (uTy, lv, gold, imgVer, sign) must be
                        // present, or ToString on null throws partway through the update.
                        if (Factory.OwnValue(tempHashtable, "tip"))
                        {
                            MyUserInfoManager.sInstance.noticeNumber = tempHashtable["tip"].ToString().GetImageWOrH();//提醒消息
                        }
                        if (Factory.OwnValue(tempHashtable, "tt"))
                        {
                            MyUserInfoManager.sInstance.ticketNumber = tempHashtable["tt"].ToString().GetImageWOrH();//现有点券数
                        }
						if(Factory.OwnValue(tempHashtable,"huod"))
						{
							AllTempData.sInstance.huod = Factory.GetInfo(tempHashtable,"huod");//获取活动id
						}
                        if (Factory.OwnValue(tempHashtable, "nn"))
                        {
                            MyUserInfoManager.sInstance.otherName = Factory.GetInfo(tempHashtable, "nn");//用户昵称
                        }
                        if (Factory.OwnValue(tempHashtable, "hd"))
                        {
                            MyUserInfoManager.sInstance.headUrl = Factory.GetInfo(tempHashtable, "hd");//头像地址
                        }
                        if (Factory.OwnValue(tempHashtable, "ahd"))
                        {
                            MyUserInfoManager.sInstance.animationHeadId = Factory.GetInfo(tempHashtable, "ahd");//当前使用动态头像id
                        }
                        if (Factory.OwnValue(tempHashtable, "fhd"))
                        {
                            MyUserInfoManager.sInstance.outFrameId = Factory.GetInfo(tempHashtable, "fhd");
                        }
                        // BoxOpenManager.GetMyHistory is called on every successful login, before
                        // the optional "box" state is applied, so the box state set below comes
                        // after it.
                        BoxOpenManager.GetMyHistory();
                        if (Factory.OwnValue(tempHashtable, "box"))
                        {
                            BoxOpenManager.SetBoxState(Factory.GetInfo(tempHashtable,"box"));
                        }
                        // The "collect" array is merged, not replaced. Ids already in
                        // collectionList are skipped, and ids that the reply leaves out stay in
                        // the list. A "collect" value that is not an array fails the as-cast and
                        // is ignored by the null check.
                        tempString = string.Empty;
                        if (tempHashtable.ContainsKey("collect"))
                        {
                            temparray = tempHashtable["collect"] as ArrayList;
                            if (temparray != null)
                            {
                                for (int i = 0, count = temparray.Count; i < count; i++)
                                {
                                    tempString = temparray[i].ToString();
                                    if (!MyUserInfoManager.sInstance.collectionList.Contains(tempString))
                                    {
                                        MyUserInfoManager.sInstance.collectionList.Add(tempString);//采集库
                                    }
                                }
                            }
                        }
                        // The server's type number is shifted up by one before the cast, so "0"
                        // becomes (UserType)1 and "1" becomes (UserType)2. Case "9" applies the
                        // reverse shift when it fills in a card's absent "uTy" from the stored
                        // userType, and case "39" uses the same upward shift.
                        MyUserInfoManager.sInstance.userType = (UserType)(tempHashtable["uTy"].ToString().GetImageWOrH() + 1);//用户类型
                        if (Factory.OwnValue(tempHashtable, "kd"))
                        {
                            MyUserInfoManager.sInstance.userKind = Factory.GetInfo(tempHashtable, "kd");//用户类型
                        }
                        if (Factory.OwnValue(tempHashtable, "pay"))
                        {
                            MyUserInfoManager.sInstance.nowPayMoney = Factory.GetInfo(tempHashtable,"pay").GetImageWOrH();//当前用户累计充值数
                        }
                        if (Factory.OwnValue(tempHashtable, "ptl"))
                        {
                            MyUserInfoManager.sInstance.upLvNeedMoney = Factory.GetInfo(tempHashtable, "ptl").GetImageWOrH();//当前用户升级需充
                        }
                        if (Factory.OwnValue(tempHashtable, "ad"))
                        {
							AllTempData.sInstance.forumADRate = Factory.GetInfo(tempHashtable,"ad").GetImageWOrH();//默认不显示 =0
                        }
                        // ban "1" sets deceivedLock to true and any other present value sets it to
                        // false. A reply without "ban" leaves the flag as it was.
                        if (Factory.OwnValue(tempHashtable, "ban"))
                        {
                            if (Factory.GetInfo(tempHashtable, "ban") == "1")
                            {
                                AllTempData.sInstance.deceivedLock = true;
                            }
                            else
                            {
                                AllTempData.sInstance.deceivedLock = false;
                            }
                        }
                        // lv, gold, imgVer and sign are read with the Hashtable indexer, so each
                        // must be present in every login reply. GetImageWOrH turns the gold text
                        // into the number stored in moneyNumber.
                        MyUserInfoManager.sInstance.lv = tempHashtable["lv"].ToString();//用户等级
                        MyUserInfoManager.sInstance.moneyNumber = tempHashtable["gold"].ToString().GetImageWOrH();//现有货币
                        MyUserInfoManager.sInstance.headVersion = tempHashtable["imgVer"].ToString();//头像版本
                        MyUserInfoManager.sInstance.moreText = tempHashtable["sign"].ToString();//签名
                        // These seven values and the two below go through Factory.GetInfo without
                        // an OwnValue guard, so every login writes them, whatever the reply holds
                        // for them.
                        MyUserInfoManager.sInstance.inviteCode = Factory.GetInfo(tempHashtable,"inv");//邀请码
                        MyUserInfoManager.sInstance.inviteState = Factory.GetInfo(tempHashtable,"invSta");//邀请码状态
                        MyUserInfoManager.sInstance.GoToText = Factory.GetInfo(tempHashtable,"ptx");//首页按钮文字
                        MyUserInfoManager.sInstance.GoToType = Factory.GetInfo(tempHashtable,"pty");//首页按钮类型
                        MyUserInfoManager.sInstance.GoToId = Factory.GetInfo(tempHashtable,"pid");//首页按钮Id
                        AllTempData.sInstance.token = Factory.GetInfo(tempHashtable, "token");
                        AllTempData.sInstance.reBackString = Factory.GetInfo(tempHashtable, "cid");
                        if (Factory.OwnValue(tempHashtable, "ptm"))
                        {
                            AllTempData.sInstance.sendCardMaxTime = Factory.GetInfo(tempHashtable, "ptm").GetImageWOrH();
                        }
                        if (Factory.OwnValue(tempHashtable, "rtm"))
                        {
                            // sendReplyMaxTime is stored first and SendReplyAddTime runs after it.
                            // Then a limit above 5 forces sendReplyNeedWaitTime to 0. Example: rtm
                            // "6" ends with a wait of 0, while rtm "5" keeps whatever wait
                            // SendReplyAddTime left. Without "rtm" none of this runs.
                            AllTempData.sInstance.sendReplyMaxTime = Factory.GetInfo(tempHashtable, "rtm").GetImageWOrH();//评论上限
                            AllTempData.sInstance.SendReplyAddTime();
                            if (AllTempData.sInstance.sendReplyMaxTime > 5)
                            {
                                AllTempData.sInstance.sendReplyNeedWaitTime = 0;
                            }
                        }
                        // tempLoginHistory is set to the MyUserInfoManager instance only after
                        // every field above has been written. SaveData runs after that, so what it
                        // saves already includes the token and cid of this login.
                        OtherUserInfoManager.sInstance.tempLoginHistory = MyUserInfoManager.sInstance;
                        AllTempData.sInstance.SaveData();

                        // Both GDC calls receive the CoroutineProvider game object rather than
                        // windows, so any message they produce is not addressed to the login
                        // window.
                        GDC.GetForumState(CoroutineProvider.sInstance.gameObject);
                        GDC.CheckSavePayInfo(CoroutineProvider.sInstance.gameObject);
                        if (windows != null)
                        {
                            // makeTipsCheck is raised only when a window is present. A login
                            // handled without a window leaves the flag unchanged.
                            CoroutineProvider.sInstance.makeTipsCheck = true;
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("LoginSuccess", SendMessageOptions.DontRequireReceiver);
                            }, "LoginSuccess");
                        }
                    }
                    else
                    {
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("LoginFail", SendMessageOptions.DontRequireReceiver);
                            }, "LoginFail");
                        }
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("LoginFail", SendMessageOptions.DontRequireReceiver);
                        }, "LoginFail");
                    }
                }
                break;
            // Case "2" is accepted and ignored: no state change and no message for any code.
            case "2":
                break;
            // Refresh of the current user's profile. Unlike the login case, lv, gold, letter,
            // reply, tip, invSta and img are all read directly here, so each must be present in
            // the data object.
            case "3":
                if (code == "0")
                {
                    if (Factory.OwnValue(data, "data"))
                    {
                        tempHashtable = data["data"] as Hashtable;
                        MyUserInfoManager.sInstance.lv = tempHashtable["lv"].ToString();//用户等级
                        MyUserInfoManager.sInstance.moneyNumber = tempHashtable["gold"].ToString().GetImageWOrH();//现有货币
                        MyUserInfoManager.sInstance.letterNumber = tempHashtable["letter"].ToString().GetImageWOrH();//私信数量
                        MyUserInfoManager.sInstance.replyNumber = tempHashtable["reply"].ToString().GetImageWOrH();//收到的评论数量
                        MyUserInfoManager.sInstance.noticeNumber = tempHashtable["tip"].ToString().GetImageWOrH();//提醒消息
                        // sys, tt and imgVer are optional. Each keeps its previous value when the
                        // reply leaves it out.
                        if (Factory.OwnValue(tempHashtable, "sys"))
                        {
                            MyUserInfoManager.sInstance.noticeSysNumber = tempHashtable["sys"].ToString().GetImageWOrH();//举报
                        }
                        if (Factory.OwnValue(tempHashtable, "tt"))
                        {
                            MyUserInfoManager.sInstance.ticketNumber = tempHashtable["tt"].ToString().GetImageWOrH();//现有点券数
                        }
                        if (Factory.OwnValue(tempHashtable, "imgVer"))
                        {
                            MyUserInfoManager.sInstance.headVersion = tempHashtable["imgVer"].ToString();
                        }
                        //是否成为此圈用户
                        MyUserInfoManager.sInstance.inviteState = tempHashtable["invSta"].ToString();//邀请码状态
                        MyUserInfoManager.sInstance.mainImage = tempHashtable["img"].ToString();
						MyUserInfoManager.sInstance.inviteCode = Factory.GetInfo(tempHashtable,"inv");//邀请码
						// fri and fans go through Factory.GetInfo and GetImageWOrH, unlike the
						// directly indexed fields above.
						MyUserInfoManager.sInstance.CareNumber = Factory.GetInfo(tempHashtable, "fri").GetImageWOrH();//关注数
                        MyUserInfoManager.sInstance.FansNumber = Factory.GetInfo(tempHashtable, "fans").GetImageWOrH();//粉丝数
						
                        // GetMyUserInfoSuccess is sent only after all fields are written, so a
                        // receiver reading MyUserInfoManager in its handler sees the new values.
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("GetMyUserInfoSuccess", SendMessageOptions.DontRequireReceiver);
                            }, "GetMyUserInfoSuccess");
                        }
                    }
                    else
                    {
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("GetMyUserInfoFail", SendMessageOptions.DontRequireReceiver);
                            }, "GetMyUserInfoFail");
                        }
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetMyUserInfoFail", SendMessageOptions.DontRequireReceiver);
                        }, "GetMyUserInfoFail");
                    }
                }
                break;
            // Follow or unfollow result. A careState string of "0", "1" or "2" is worked out from
            // the reply's data and the request's add flag. It is written to the cached user in
            // tempUserInfo and to the matching entry of the shown user's care list, or to the fans
            // list when the user is not in the care list.
            case "4":
                if (code == "0")
                {
                    // tempString starts at "0" and is reassigned only in the branch with data. The
                    // branch without data therefore always sees "0" in its tempString checks, so
                    // those gates always pass there.
                    tempString = "0";
                    if (Factory.OwnValue(data, "data"))//0关注过去 1对方也关注我 2取消过去关注
                    {
                        string tString = Factory.GetInfo(data, "data");
                        if (tString == "0")
                        {
                            // postData must contain "add" and "friId", because Dictionary indexing
                            // throws KeyNotFoundException otherwise. Trace: data "0" with add "0"
                            // gives "0"; data "0" with any other add gives "2"; any other data
                            // value gives "1".
                            if (postData["add"] == "0")
                            {
                                tempString = "0";
                                AndroidAndIos.sInstance.UmengEventAnyly("6", "关注他人次数");
                            }
                            else
                            {
                                tempString = "2";
                            }
                        }
                        else
                        {
							tempString = "1";
							AndroidAndIos.sInstance.UmengEventAnyly("6", "关注他人次数");
                        }
                        // For state "0" or "1", BoxOpenManager.SetActiveItemState("8", friId) runs
                        // only when the target is UserType.normal with userKind "1". The check is
                        // repeated for each place the user is found, so the call can run more than
                        // once for the same id in one reply.
                        if (OtherUserInfoManager.sInstance.tempUserInfo.ContainsKey(postData["friId"]))
                        {
                            OtherUserInfoManager.sInstance.tempUserInfo[postData["friId"]].careState = tempString;
                            if (tempString == "0" || tempString == "1")
                            {
                                if (OtherUserInfoManager.sInstance.tempUserInfo[postData["friId"]].userType == UserType.normal && OtherUserInfoManager.sInstance.tempUserInfo[postData["friId"]].userKind == "1")
                                {
                                    BoxOpenManager.SetActiveItemState("8", postData["friId"]);
                                }
                            }
                        }
                        // The care list is searched first. The fans list is searched only when the
                        // user is not in the care list, so at most one of the two lists is
                        // updated.
                        uhi = OtherUserInfoManager.sInstance.tempNowShowUserInfo.CareListOwnedUserId(postData["friId"]);
                        if (uhi != null)
                        {
							uhi.careState = tempString;
                            if (tempString == "0" || tempString == "1")
                            {
                                if (uhi.userType == UserType.normal && uhi.userKind == "1")
                                {
                                    BoxOpenManager.SetActiveItemState("8", postData["friId"]);
                                }
                            }
                        }
                        else
                        {
                            uhi = OtherUserInfoManager.sInstance.tempNowShowUserInfo.FansListOwnedUserId(postData["friId"]);
                            if (uhi != null)
                            {
								uhi.careState = tempString;
                                if (tempString == "0" || tempString == "1")
                                {
                                    if (uhi.userType == UserType.normal && uhi.userKind == "1")
                                    {
                                        BoxOpenManager.SetActiveItemState("8", postData["friId"]);
                                    }
                                }
				            }
                        }
                    }
                    else
                    {
                        // Without data the state follows add alone. add "0" writes "0" to
                        // tempUserInfo and to a care list entry, or "1" to a fans list entry. Any
                        // other add writes "2" to tempUserInfo and to a care entry, or "1" to a
                        // fans entry.
                        if (postData["add"] == "0")
                        {
                            if (OtherUserInfoManager.sInstance.tempUserInfo.ContainsKey(postData["friId"]))
                            {
                                OtherUserInfoManager.sInstance.tempUserInfo[postData["friId"]].careState = "0";
                                if (OtherUserInfoManager.sInstance.tempUserInfo[postData["friId"]].userType == UserType.normal && OtherUserInfoManager.sInstance.tempUserInfo[postData["friId"]].userKind == "1")
                                {
                                    BoxOpenManager.SetActiveItemState("8", postData["friId"]);
                                }
                            }
                            uhi = OtherUserInfoManager.sInstance.tempNowShowUserInfo.CareListOwnedUserId(postData["friId"]);
                            if (uhi != null)
                            {
                                uhi.careState = "0";
                                if (tempString == "0" || tempString == "1")
                                {
                                    if (uhi.userType == UserType.normal && uhi.userKind == "1")
                                    {
                                        BoxOpenManager.SetActiveItemState("8", postData["friId"]);
                                    }
                                }
                            }
                            else
                            {
                                uhi = OtherUserInfoManager.sInstance.tempNowShowUserInfo.FansListOwnedUserId(postData["friId"]);
                                if (uhi != null)
                                {
                                    uhi.careState = "1";
                                    if (tempString == "0" || tempString == "1")
                                    {
                                        if (uhi.userType == UserType.normal && uhi.userKind == "1")
                                        {
                                            BoxOpenManager.SetActiveItemState("8", postData["friId"]);
                                        }
                                    }
                                }
                            }
							// In this branch the event report runs whenever add is "0", whether or
							// not the user was found in either list.
							AndroidAndIos.sInstance.UmengEventAnyly("6", "关注他人次数");
                        }
                        else
                        {
                            if (OtherUserInfoManager.sInstance.tempUserInfo.ContainsKey(postData["friId"]))
                            {
                                OtherUserInfoManager.sInstance.tempUserInfo[postData["friId"]].careState = "2";
                            }
                            uhi = OtherUserInfoManager.sInstance.tempNowShowUserInfo.CareListOwnedUserId(postData["friId"]);
                            if (uhi != null)
                            {
                                uhi.careState = "2";
                            }
                            else
                            {
                                uhi = OtherUserInfoManager.sInstance.tempNowShowUserInfo.FansListOwnedUserId(postData["friId"]);
                                if (uhi != null)
                                {
                                    uhi.careState = "1";
                                    if (tempString == "0" || tempString == "1")
                                    {
                                        if (uhi.userType == UserType.normal && uhi.userKind == "1")
                                        {
                                            BoxOpenManager.SetActiveItemState("8", postData["friId"]);
                                        }
                                    }
                                }
							    // Here the report sits inside the else, so for a non-"0" add it
							    // runs only when the user was not in the care list.
							    AndroidAndIos.sInstance.UmengEventAnyly("6", "关注他人次数");
                            }
                        }
                    }
                    // CareOrCancelSuccess is sent for every code "0" reply, with or without data,
                    // and after all cached copies have been updated.
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("CareOrCancelSuccess", SendMessageOptions.DontRequireReceiver);
                        }, "CareOrCancelSuccess");
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("CareOrCancelFail", SendMessageOptions.DontRequireReceiver);
                        }, "CareOrCancelFail");
                    }
                }
                break;
            // One page of the shown user's care list. Each entry is looked up by friId in
            // careList. New entries are appended, and known ones are passed to
            // Factory.CreateCareUserBaseInfoClass together with the existing object.
            case "5":
                if (code == "0")
                {
                    if (Factory.OwnValue(data, "data"))
                    {
                        temparray = data["data"] as ArrayList;
                        for (int i = 0, count = temparray.Count; i < count; i++)
                        {
                            tempHashtable = temparray[i] as Hashtable;
                            uhi = OtherUserInfoManager.sInstance.tempNowShowUserInfo.CareListOwnedUserId(tempHashtable["friId"].ToString());
                            if (uhi == null)
                            {
                                // uhi is null on this path, so the factory receives null as the
                                // object to fill and its return value is what gets appended.
                                OtherUserInfoManager.sInstance.tempNowShowUserInfo.careList.Add(Factory.CreateCareUserBaseInfoClass(uhi, tempHashtable));
                            }
                            else
                            {
                                // The result goes only to the local, so the list keeps the object
                                // it already held. Any change to a known entry has to come from
                                // CreateCareUserBaseInfoClass updating the instance passed to it.
                                uhi = Factory.CreateCareUserBaseInfoClass(uhi, tempHashtable);
                            }
                        }
                    }
                    // "tot" is read from the top level of the reply. When present it replaces
                    // CareNumber, however many entries arrived in this page.
                    if (Factory.OwnValue(data, "tot"))
                    {
                        OtherUserInfoManager.sInstance.tempNowShowUserInfo.CareNumber = Factory.GetInfo(data, "tot").GetImageWOrH();
                    }
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetCareListDataSuccess", SendMessageOptions.DontRequireReceiver);//关注数据成功
                        }, "GetCareListDataSuccess");
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetCareListDataFail", SendMessageOptions.DontRequireReceiver);//关注数据失败
                        }, "GetCareListDataFail");
                    }
                }
                break;
            // Same flow as case "5", but it merges into fansList and sets FansNumber.
            case "6":
                if (code == "0")
                {
                    if (Factory.OwnValue(data, "data"))
                    {
                        temparray = data["data"] as ArrayList;
                        for (int i = 0, count = temparray.Count; i < count; i++)
                        {
                            tempHashtable = temparray[i] as Hashtable;
                            uhi = OtherUserInfoManager.sInstance.tempNowShowUserInfo.FansListOwnedUserId(tempHashtable["friId"].ToString());
                            if (uhi == null)
                            {
                                OtherUserInfoManager.sInstance.tempNowShowUserInfo.fansList.Add(Factory.CreateCareUserBaseInfoClass(uhi, tempHashtable));
                            }
                            else
                            {
                                uhi = Factory.CreateCareUserBaseInfoClass(uhi, tempHashtable);
                            }
                        }
                    }
                    if (Factory.OwnValue(data, "tot"))
                    {
                        OtherUserInfoManager.sInstance.tempNowShowUserInfo.FansNumber = Factory.GetInfo(data, "tot").GetImageWOrH();
                    }
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            // postData must contain "id". An empty id sends "0" and any other
                            // value sends "1". The same test is repeated as the extra
                            // CallBackFunction argument, so the two must be kept alike.
                            if (postData["id"] == string.Empty)
                            {
                                windows.SendMessage("GetFansListDataSuccess", "0", SendMessageOptions.DontRequireReceiver);//粉丝数据成功
                            }
                            else
                            {
                                windows.SendMessage("GetFansListDataSuccess", "1", SendMessageOptions.DontRequireReceiver);//粉丝数据成功
                            }
                        }, "GetFansListDataSuccess", (postData["id"] == string.Empty ? "0" : "1"));
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetFansListDataFail", SendMessageOptions.DontRequireReceiver);//粉丝数据失败
                        }, "GetFansListDataFail");
                    }
                }
                break;
            // Detail of a normal user. The request's "kd" from analysisData is written into the
            // reply before the object is built, replacing any kd the server sent.
            case "7":
                if (code == "0")
                {
                    if (Factory.OwnValue(data, "data"))
                    {
                        tempHashtable = data["data"] as Hashtable;
                        // Hashtable.Contains and ContainsKey test the same thing. Add is used only
                        // when the key is absent, because Add throws on an existing key, while
                        // assigning through the indexer replaces an existing value.
                        if (!tempHashtable.Contains("kd"))
                        {
                            tempHashtable.Add("kd", analysisData["kd"]);
                        }
                        else
                        {
                            tempHashtable["kd"] = analysisData["kd"];
                        }
                        // postData["objId"] is the key looked up here. For a new user the key
                        // added below is uhi.uuId instead, so a later lookup by objId finds the
                        // entry only when CreateNormalUserInfo set uuId to that id.
                        if (OtherUserInfoManager.sInstance.tempUserInfo.ContainsKey(postData["objId"].ToString()))
                        {
                            // analysisData must supply kd, name, url, version, lv, aHead and
                            // frame, or its indexer throws. The value the factory returns replaces
                            // the cached entry.
                            OtherUserInfoManager.sInstance.tempUserInfo[postData["objId"].ToString()] =
                                Factory.CreateNormalUserInfo(OtherUserInfoManager.sInstance.tempUserInfo[postData["objId"].ToString()],
                                tempHashtable,
                                postData["objId"].ToString(),
                                analysisData["name"],
                                analysisData["url"],
                                analysisData["version"],
                                analysisData["lv"],
                                analysisData["aHead"],
                                analysisData["frame"]);
                        }
                        else
                        {
                            uhi = Factory.CreateNormalUserInfo(null,
                                tempHashtable,
                                postData["objId"].ToString(),
                                analysisData["name"],
                                analysisData["url"],
                                analysisData["version"],
                                analysisData["lv"],
                                analysisData["aHead"],
                                analysisData["frame"]);
                            // Dictionary.Add throws ArgumentException if uuId is already a key,
                            // which can happen when uuId and objId differ.
                            OtherUserInfoManager.sInstance.tempUserInfo.Add(uhi.uuId, uhi);
                        }
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("GetUserDetailInfoSuccess", SendMessageOptions.DontRequireReceiver);
                            }, "GetUserDetailInfoSuccess");
                        }
                    }
                    else
                    {
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("GetSeverDataFail", SendMessageOptions.DontRequireReceiver);
                            }, "GetSeverDataFail");
                        }
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetSeverDataFail", SendMessageOptions.DontRequireReceiver);
                        }, "GetSeverDataFail");
                    }
                }
                break;
            // Author detail. Same shape as case "7", but stored in authorList under objId
            // directly, with a trailing true passed to Factory.CreateAuthorInfo.
            case "8":
                if (code == "0")
                {
                    if (Factory.OwnValue(data, "data"))
                    {
                        tempHashtable = data["data"] as Hashtable;
                        if (!tempHashtable.Contains("kd"))
                        {
                            tempHashtable.Add("kd", analysisData["kd"]);
                        }
                        else
                        {
                            tempHashtable["kd"] = analysisData["kd"];
                        }
                        if (OtherUserInfoManager.sInstance.authorList.ContainsKey(postData["objId"].ToString()))
                        {
                            OtherUserInfoManager.sInstance.authorList[postData["objId"].ToString()] =
                                Factory.CreateAuthorInfo(OtherUserInfoManager.sInstance.authorList[postData["objId"].ToString()],
                                tempHashtable,
                                postData["objId"].ToString(),
                                analysisData["name"],
                                analysisData["url"],
                                analysisData["version"],
                                analysisData["lv"],
                                analysisData["aHead"],
                                analysisData["frame"],
                                true);
                        }
                        else
                        {
                            tmpAuthorInfo = Factory.CreateAuthorInfo(null,
                                tempHashtable,
                                postData["objId"].ToString(),
                                analysisData["name"],
                                analysisData["url"],
                                analysisData["version"],
                                analysisData["lv"],
                                analysisData["aHead"],
                                analysisData["frame"],
                                true);
                            OtherUserInfoManager.sInstance.authorList.Add(postData["objId"].ToString(), tmpAuthorInfo);
                        }
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("GetAuthorDetailInfoSuccess", SendMessageOptions.DontRequireReceiver);
                            }, "GetAuthorDetailInfoSuccess");
                        }
                    }
                    else
                    {
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("GetSeverDataFail", SendMessageOptions.DontRequireReceiver);
                            }, "GetSeverDataFail");
                        }
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetSeverDataFail", SendMessageOptions.DontRequireReceiver);
                        }, "GetSeverDataFail");
                    }
                }
                break;
            // Page of the current user's own cards. postNum and replyNum are optional counters,
            // and "post" must be an array, or its Count throws.
            case "9":
                if (code == "0")
                {
                    if (Factory.OwnValue(data, "data"))
                    {
                        tempHashtable = data["data"] as Hashtable;
                        if (tempHashtable.ContainsKey("postNum"))
                        {
                            MyUserInfoManager.sInstance.CardNumber = tempHashtable["postNum"].ToString().GetImageWOrH();//发卡数量
                        }
                        if (tempHashtable.ContainsKey("replyNum"))
                        {
                            MyUserInfoManager.sInstance.replyNumber = tempHashtable["replyNum"].ToString().GetImageWOrH();//评论数量
                        }
                        // tempHashtable is reused for each card from here on, so it no longer
                        // refers to the outer data object once the loop starts.
                        temparray = tempHashtable["post"] as ArrayList;
                        int count = temparray.Count;
                        for (int i = 0; i < count; i++)
                        {
                            tempHashtable = temparray[i] as Hashtable;
                            // A card without "uTy" or "kd" gets them from the current user.
                            // userType is shifted back down by one to match the server numbering
                            // that case "1" shifts up. Example: stored (UserType)2 is written as
                            // "1".
                            if (!tempHashtable.ContainsKey("uTy"))
                            {
                                tempHashtable.Add("uTy", ((int)MyUserInfoManager.sInstance.userType - 1).ToString());
                            }
                            if (!tempHashtable.ContainsKey("kd"))
                            {
                                tempHashtable.Add("kd", MyUserInfoManager.sInstance.userKind);
                            }
                            tmpCi = MyUserInfoManager.sInstance.CardListOwnedCardId(tempHashtable["id"].ToString());
                            if (tmpCi == null)
                            {
                                // The author fields all come from MyUserInfoManager rather than
                                // from the card, so each card here is built as one of the current
                                // user's own.
                                tmpCi = Factory.CreateCardSampleInfoClass(null,
                                    tempHashtable, 
                                    MyUserInfoManager.sInstance.uuId, 
                                    MyUserInfoManager.sInstance.headUrl,
                                    MyUserInfoManager.sInstance.headVersion,
                                    MyUserInfoManager.sInstance.otherName,
                                    MyUserInfoManager.sInstance.lv,
                                    MyUserInfoManager.sInstance.animationHeadId,
                                    MyUserInfoManager.sInstance.outFrameId);
                                MyUserInfoManager.sInstance.cardList.Add(tmpCi);
                            }
                            else
                            {
                                // The existing object is passed in, and the return value goes only
                                // to the local, so cardList itself is not reassigned.
                                tmpCi = Factory.CreateCardSampleInfoClass(tmpCi, 
                                    tempHashtable,
                                    MyUserInfoManager.sInstance.uuId, 
                                    MyUserInfoManager.sInstance.headUrl,
                                    MyUserInfoManager.sInstance.headVersion,
                                    MyUserInfoManager.sInstance.otherName,
                                    MyUserInfoManager.sInstance.lv,
                                    MyUserInfoManager.sInstance.animationHeadId,
                                    MyUserInfoManager.sInstance.outFrameId);
                            }
                        }
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                // count is the number of cards in this reply. Zero cards with a
                                // non-empty list sends NoMoreInfo; zero cards with an empty list
                                // still sends MyCardSampleInfoListSuccess. The condition is
                                // evaluated again for the argument outside the lambda, after the
                                // list was updated.
                                if (count == 0 && MyUserInfoManager.sInstance.cardList.Count != 0)//没更多了
                                {
                                    windows.SendMessage("NoMoreInfo", SendMessageOptions.DontRequireReceiver);
                                }
                                else
                                {
                                    windows.SendMessage("MyCardSampleInfoListSuccess", SendMessageOptions.DontRequireReceiver);
                                }
                            }, count == 0 && MyUserInfoManager.sInstance.cardList.Count != 0 ? "NoMoreInfo" : "MyCardSampleInfoListSuccess");
                        }
                    }
                    else
                    {
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("MyCardSampleInfoListFail", SendMessageOptions.DontRequireReceiver);
                            }, "MyCardSampleInfoListFail");
                        }
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("MyCardSampleInfoListFail", SendMessageOptions.DontRequireReceiver);
                        }, "MyCardSampleInfoListFail");
                    }
                }
                break;
            // Case "10" reads data when present but sends no message in any branch.
            case "10":
                if (code == "0")
                {
                    if (Factory.OwnValue(data, "data"))
                    {
                        tempHashtable = data["data"] as Hashtable;
                        if (windows != null)
                        {
                        }
                    }
                    else
                    {
                        if (windows != null)
                        {
                        }
                    }
                }
                else
                {
                    if (windows != null)
                    {
                    }
                }
                break;
            // Card detail passed straight through. The data object is re-encoded to JSON text with
            // MiniJSON.jsonEncode, and that text is the message argument, so the receiver decodes
            // it again.
            case "11":
                if (code == "0")
                {
                    if (Factory.OwnValue(data, "data"))
                    {
                        tempHashtable = data["data"] as Hashtable;
                        // "pTy" must be present, because this conversion runs before the message
                        // is built and ToString on null throws.
                        CardType tmpct = (CardType)tempHashtable["pTy"].ToString().GetImageWOrH(1);//详情
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                // jsonEncode runs once inside the lambda and once for the argument
                                // outside it, so both produce text from the same data object.
                                windows.SendMessage("GetCardInfoSuccess", MiniJSON.jsonEncode(data["data"]), SendMessageOptions.DontRequireReceiver);
                            }, "GetCardInfoSuccess", MiniJSON.jsonEncode(data["data"]));
                        }
                    }
                    else
                    {
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("GetCardInfoFail", SendMessageOptions.DontRequireReceiver);
                            }, "GetCardInfoFail");
                        }
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetCardInfoFail", SendMessageOptions.DontRequireReceiver);
                        }, "GetCardInfoFail");
                    }
                }
                break;
            // Case "12" sends no message in any branch and changes no state.
            case "12":
                if (code == "0")
                {
                    if (Factory.OwnValue(data, "data"))
                    {
                        if (windows != null)
                        {
                        }
                    }
                    else
                    {
                        if (windows != null)
                        {
                        }
                    }
                }
                else
                {
                    if (windows != null)
                    {
                    }
                }
                break;
            // Topic detail. Only the listed pTy values build or refresh an entry in TopicInfoList
            // under the request's pId. Any other type leaves the cache alone but still sends
            // GetDetailInfoSuccess.
            case "13":
                if (code == "0")
                {
                    if (Factory.OwnValue(data, "data"))
                    {
                        tempHashtable = data["data"] as Hashtable;//详情
                        if (Factory.OwnValue(postData, "pId"))
                        {
                            string pId = postData["pId"].ToString();
                            // data must hold "pTy", since the switch reads it with the indexer
                            // before any branch runs.
                            switch (tempHashtable["pTy"].ToString())
                            {
                                case "1":
                                case "4":
                                case "5":
                                case "8":
                                case "10":
                                case "11":
                                case "13":
                                case "14":
                                case "16":
								    if (CardDetailInfoManager.sInstance.TopicInfoList.ContainsKey(pId))
								    {
									    // For a known card the return value is discarded, so the
									    // refresh relies on Factory.CreateUserSendCardDetailInfo
									    // changing the object passed in.
									    Factory.CreateUserSendCardDetailInfo(CardDetailInfoManager.sInstance.TopicInfoList[pId],
										    tempHashtable, 
										    pId);
								    }
								    else
								    {
									    CardDetailInfoManager.sInstance.TopicInfoList.Add(pId, 
										    Factory.CreateUserSendCardDetailInfo(null, 
										    tempHashtable, 
										    pId));
                            	    }
                                    break;
                                default:
                                    break;
							}
                            if (windows != null)
                            {
                                CallBackFunction(windows, () =>
                                {
                                    windows.SendMessage("GetDetailInfoSuccess", SendMessageOptions.DontRequireReceiver);
                                }, "GetDetailInfoSuccess");
                            }
                        }
                        else
                        {
                            if (windows != null)
                            {
                                CallBackFunction(windows, () =>
                                {
                                    windows.SendMessage("GetDetailInfoFail", SendMessageOptions.DontRequireReceiver);
                                }, "GetDetailInfoFail");
                            }
                        }
                    }
                    else
                    {
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("GetDetailInfoFail", SendMessageOptions.DontRequireReceiver);
                            }, "GetDetailInfoFail");
                        }
                    }
                }
                else if(code == "5")
                {
                    // Code "5" is a distinct outcome here and is reported as CardByDelete rather
                    // than as a failure.
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("CardByDelete", SendMessageOptions.DontRequireReceiver);
                        }, "CardByDelete");
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetDetailInfoFail", SendMessageOptions.DontRequireReceiver);
                        }, "GetDetailInfoFail");
                    }
                }
                break;
            // Further floors of a topic. Each reply entry becomes a floor appended to the cached
            // topic's replayList.
            case "14":
                if (code == "0")
                {
                    if (Factory.OwnValue(data, "data"))
                    {
						if (Factory.OwnValue(postData, "pId"))
                        {
							// postData["pId"] names the topic. TopicInfoList must already hold it,
							// because the indexer below throws KeyNotFoundException otherwise.
							string cardId = postData["pId"].ToString();
							temparray = data["data"] as ArrayList;
                            for (int i = 0, count = temparray.Count; i < count; i++)
                            {
                                // Each new floor takes pTitle and userId from the first floor in
                                // replayList, or empty strings if the list is empty. Once one
                                // floor exists, the rest of the page uses its values. Floors are
                                // appended with no duplicate check.
                                CardDetailInfoManager.sInstance.TopicInfoList[cardId].replayList.Add(
                                    Factory.CreateReplyFloorInfo(null, 
                                    temparray[i] as Hashtable,
                                    cardId,
                                    CardDetailInfoManager.sInstance.TopicInfoList[cardId].replayList.Count > 0 ? CardDetailInfoManager.sInstance.TopicInfoList[cardId].replayList[0].pTitle : string.Empty,
									CardDetailInfoManager.sInstance.TopicInfoList[cardId].replayList.Count > 0 ? CardDetailInfoManager.sInstance.TopicInfoList[cardId].replayList[0].userId : string.Empty));
                            }
                            // An empty page sends NoMoreInfo in place of GetMoreFloorSuccess.
                            if (temparray.Count == 0)
                            {
                                if (windows != null)
                                {
                                    CallBackFunction(windows, () =>
                                    {
                                        windows.SendMessage("NoMoreInfo", SendMessageOptions.DontRequireReceiver);
                                    }, "NoMoreInfo");
                                }
                            }
                            else
                            {
                                if (windows != null)
                                {
                                    CallBackFunction(windows, () =>
                                    {
                                        windows.SendMessage("GetMoreFloorSuccess", SendMessageOptions.DontRequireReceiver);
                                    }, "GetMoreFloorSuccess");
                                }
                            }
                        }
                        else
                        {
                            if (windows != null)
                            {
                                CallBackFunction(windows, () =>
                                {
                                    windows.SendMessage("GetMoreFloorFail", SendMessageOptions.DontRequireReceiver);
                                }, "GetMoreFloorFail");
                            }
                        }
                    }
                    else
                    {
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("GetMoreFloorFail", SendMessageOptions.DontRequireReceiver);
                            }, "GetMoreFloorFail");
                        }
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetMoreFloorFail", SendMessageOptions.DontRequireReceiver);
                        }, "GetMoreFloorFail");
                    }
                }
                break;
            // Like result. No state changes; only the message depends on the code.
            case "15":
                if (code == "0")
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("LikeSuccess", SendMessageOptions.DontRequireReceiver);
                        }, "LikeSuccess");
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("LikeFail", SendMessageOptions.DontRequireReceiver);
                        }, "LikeFail");
                    }
                }
				break;
            // Page of the current user's collected cards, matched by id through
            // CollectListCollectCardId and stored in collectList.
            case "16":
                if (code == "0")
                {
                    if (Factory.OwnValue(data, "data"))
                    {
                        temparray = data["data"] as ArrayList;
                        int count = temparray.Count;
                        for (int i = 0; i < count; i++)
                        {
                            tempHashtable = temparray[i] as Hashtable;
                            tmpSampleCi = MyUserInfoManager.sInstance.CollectListCollectCardId(tempHashtable["id"].ToString());
                            if (tmpSampleCi == null)
                            {
                                tmpSampleCi = Factory.CreateCardSampleInfoClass(null,
                                    tempHashtable,
                                    tempHashtable["auId"].ToString(),
                                    tempHashtable["imgUrl"].ToString(),
                                    tempHashtable["imgVer"].ToString(),
                                    tempHashtable["nNa"].ToString(),
                                    tempHashtable["lv"].ToString(),
                                    Factory.GetInfo(tempHashtable, "ahd"),
                                    Factory.GetInfo(tempHashtable, "fhd"));
                                MyUserInfoManager.sInstance.collectList.Add(tmpSampleCi);
								// Every card that arrives in this reply is marked collectState
								// "1", new or refreshed.
								tmpSampleCi.collectState = "1";
                            }
                            else
                            {
                                tmpSampleCi = Factory.CreateCardSampleInfoClass(tmpSampleCi,
                                    tempHashtable,
                                    tempHashtable["auId"].ToString(),
                                    tempHashtable["imgUrl"].ToString(),
                                    tempHashtable["imgVer"].ToString(),
                                    tempHashtable["nNa"].ToString(),
                                    tempHashtable["lv"].ToString(),
                                    Factory.GetInfo(tempHashtable, "ahd"),
                                    Factory.GetInfo(tempHashtable, "fhd"));
								tmpSampleCi.collectState = "1";
                            }
                        }
                        // "tot" is read without an OwnValue check and becomes CollectNumber.
                        MyUserInfoManager.sInstance.CollectNumber = Factory.GetInfo(data, "tot").GetImageWOrH();
                        // Sweeps out entries marked "0"; case "17" marks a card that way after a
                        // delete. Walking from the end keeps RemoveAt from shifting entries that
                        // are still to be checked. A marked card that came back in this reply was
                        // reset to "1" above and stays.
                        for (int i = MyUserInfoManager.sInstance.collectList.Count - 1; i >= 0; i--)
                        {
                            if (MyUserInfoManager.sInstance.collectList[i].collectState == "0")
                            {
                                MyUserInfoManager.sInstance.collectList.RemoveAt(i);
                            }
                        }
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                // Same rule as case "9": zero new cards with a non-empty list
                                // gives NoMoreInfo, otherwise GetMyCollectListSuccess. The list
                                // size is taken after the sweep.
                                if (count == 0 && MyUserInfoManager.sInstance.collectList.Count != 0)//没更多了
                                {
                                    windows.SendMessage("NoMoreInfo", SendMessageOptions.DontRequireReceiver);
                                }
                                else
                                {
                                    windows.SendMessage("GetMyCollectListSuccess", SendMessageOptions.DontRequireReceiver);
                                }
                            }, count == 0 && MyUserInfoManager.sInstance.collectList.Count != 0 ? "NoMoreInfo" : "GetMyCollectListSuccess");
                        }
                    }
                    else
                    {
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("GetMyCollectListFail", SendMessageOptions.DontRequireReceiver);
                            }, "GetMyCollectListFail");
                        }
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetMyCollectListFail", SendMessageOptions.DontRequireReceiver);
                        }, "GetMyCollectListFail");
                    }
                }
                break;
            // Delete from the collection. The request's "type" must be present for anything to
            // happen on code "0".
            case "17":
                if (code == "0")
                {
                    if (Factory.OwnValue(postData, "type"))
                    {
                        tempString = string.Empty;
                        // The card id to unmark is sid when type is "2" and id otherwise. A
                        // non-empty analysisData "collect" overrides both. Example: type "2", sid
                        // "s9", collect empty gives "s9".
                        if (Factory.GetInfo(postData, "type") == "2") 
                        {
                            tempString = postData["sid"].ToString();
                        }else
                        {
                            tempString = postData["id"].ToString();
                        }
                        if (analysisData.ContainsKey("collect") && analysisData["collect"] != string.Empty)
                        {
                            tempString = analysisData["collect"];
                        }
                        tmpCi = MyUserInfoManager.sInstance.CollectListCollectCardId(tempString);
                        if (tmpCi != null)
                        {
                            // The card is only marked "0" here. It leaves collectList at the next
                            // case "16" reply, when the sweep runs.
                            tmpCi.collectState = "0";
                        }
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("DeleteCollectListSuccess", SendMessageOptions.DontRequireReceiver);
                            }, "DeleteCollectListSuccess");
                        }
                    }
                    else
                    {
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("DeleteCollectListFail", SendMessageOptions.DontRequireReceiver);
                            }, "DeleteCollectListFail");
                        }
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("DeleteCollectListFail", SendMessageOptions.DontRequireReceiver);
                        }, "DeleteCollectListFail");
                    }
                }
                break;
            // Page of letters. Each entry is appended as a new LetterInfoClass with WidgetSize
            // 100, and no id check is made before appending.
            case "18":
                if (code == "0")
                {
                    if (Factory.OwnValue(data, "data"))
                    {
                        temparray = data["data"] as ArrayList;
                        int count = temparray.Count;
                        for (int i = 0; i < count; i++)
                        {
                            tempHashtable = temparray[i] as Hashtable;
                            tmpLetterInfoClass = new LetterInfoClass();
                            tmpLetterInfoClass.WidgetSize = 100;
                            tmpLetterInfoClass.id = tempHashtable["id"].ToString();
                            tmpLetterInfoClass.info = tempHashtable["text"].ToString();
                            // time is parsed with DateTime.Parse under the current culture. Text
                            // it cannot parse throws FormatException and stops the rest of the
                            // page.
                            tmpLetterInfoClass.sendTime = System.DateTime.Parse(tempHashtable["time"].ToString());
                            MyUserInfoManager.sInstance.letterList.Add(tmpLetterInfoClass);
                        }
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("GetLetterListSuccess", SendMessageOptions.DontRequireReceiver);
                            }, "GetLetterListSuccess");
                        }
                    }
                    else
                    {
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("GetLetterListFail", SendMessageOptions.DontRequireReceiver);
                            }, "GetLetterListFail");
                        }
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetLetterListFail", SendMessageOptions.DontRequireReceiver);
                        }, "GetLetterListFail");
                    }
                }
                break;
            // Delete a letter. On code "0", the first letter whose id equals the request's id is
            // removed.
            case "19":
                if (code == "0")
                {
                    if (Factory.OwnValue(postData, "id"))
                    {
                        for (int i = 0, count = MyUserInfoManager.sInstance.letterList.Count; i < count; i++)
                        {
                            if (MyUserInfoManager.sInstance.letterList[i].id == postData["id"].ToString())
                            {
                                // The loop breaks right after Remove, so the cached count is never
                                // used once the list has shrunk.
                                MyUserInfoManager.sInstance.letterList.Remove(MyUserInfoManager.sInstance.letterList[i]);
                                break;
                            }
                        }
                    }
                    // DeleteLetterSuccess is sent even when the request had no id or no letter
                    // matched.
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("DeleteLetterSuccess", SendMessageOptions.DontRequireReceiver);
                        }, "DeleteLetterSuccess");
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("DeleteLetterFail", SendMessageOptions.DontRequireReceiver);
                        }, "DeleteLetterFail");
                    }
                }
                break;
            // Page of notices, matched by id through GetNoticeInfoFromList. A null result from
            // Factory.CreateNoticeInfo for a new entry means that entry is not added.
            case "20":
                if (code == "0")
                {
                    if (Factory.OwnValue(data, "data"))
                    {
                        temparray = data["data"] as ArrayList;
                        for (int i = 0, count = temparray.Count; i < count; i++)
                        {
                            tempHashtable = temparray[i] as Hashtable;
                            tmpNoticeInfoClass = MyUserInfoManager.sInstance.GetNoticeInfoFromList(tempHashtable["id"].ToString());
                            if (tmpNoticeInfoClass == null)
                            {
                                tmpNoticeInfoClass = Factory.CreateNoticeInfo(null, tempHashtable);
                                if (tmpNoticeInfoClass != null)
                                {
                                    MyUserInfoManager.sInstance.noticeList.Add(tmpNoticeInfoClass);
                                }
                            }
                            else
                            {
                                tmpNoticeInfoClass = Factory.CreateNoticeInfo(tmpNoticeInfoClass, tempHashtable);
                            }
                        }
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                // postData must hold "id" when a window is given, because the
                                // argument built outside the lambda indexes it without the
                                // ContainsKey check used inside.
                                if (postData.ContainsKey("id"))
                                {
                                    if (postData["id"] == string.Empty)
                                    {
                                        windows.SendMessage("GetNoticeListSuccess", "0", SendMessageOptions.DontRequireReceiver);
                                    }
                                    else
                                    {
                                        windows.SendMessage("GetNoticeListSuccess", "1", SendMessageOptions.DontRequireReceiver);
                                    }
                                }
                            }, "GetNoticeListSuccess", (postData["id"] == string.Empty ? "0" : "1"));
                        }
                    }
                    else
                    {
                        // With code "0" but no data, this case reports NoMoreInfo rather than a
                        // failure.
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("NoMoreInfo", SendMessageOptions.DontRequireReceiver);
                            }, "NoMoreInfo");
                        }
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetNoticeListFail", SendMessageOptions.DontRequireReceiver);
                        }, "GetNoticeListFail");
                    }
                }
                break;
            // Delete a notice. Same removal as case "19", applied to noticeList.
            case "21":
                if (code == "0")
                {
                    if (Factory.OwnValue(postData, "id"))
                    {
                        for (int i = 0, count = MyUserInfoManager.sInstance.noticeList.Count; i < count; i++)
                        {
                            if (MyUserInfoManager.sInstance.noticeList[i].id == postData["id"].ToString())
                            {
                                MyUserInfoManager.sInstance.noticeList.Remove(MyUserInfoManager.sInstance.noticeList[i]);
                                break;
                            }
                        }
                    }
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("DeleteNoticeSuccess", SendMessageOptions.DontRequireReceiver);
                        }, "DeleteNoticeSuccess");
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("DeleteNoticeFail", SendMessageOptions.DontRequireReceiver);
                        }, "DeleteNoticeFail");
                    }
                }
                break;
            // Invite code result. Money is set from data, and if a "prop" object came back,
            // PrizeManager.infoList is replaced by that one prize.
            case "22":
                if (code == "0")
                {
                    if (Factory.OwnValue(data, "data"))
                    {
                        MyUserInfoManager.sInstance.moneyNumber = data["data"].ToString().GetImageWOrH();//现有货币
                    }
                    if (Factory.OwnValue(data, "prop"))
                    {
                        tempHashtable = data["prop"] as Hashtable;
                        if (tempHashtable != null)
                        {
                            // infoList is cleared only when prop is an object, so a reply without
                            // it keeps the previous prizes.
                            PrizeManager.infoList.Clear();
                            prize = new PrizeManager.prizeInfo();
                            prize.type = Factory.GetInfo(tempHashtable,"kd");
                            prize.id = Factory.GetInfo(tempHashtable, "id");
                            prize.name = Factory.GetInfo(tempHashtable, "tx");
                            prize.number = Factory.GetInfo(tempHashtable, "num");
                            // Kind "4" sets animationHeadId and kind "5" sets outFrameId, each
                            // only when ChangeUserBaseInfoManager returns a config for the prize
                            // id. The prize is listed in either case.
                            switch (prize.type)
                            {
                                case "4":
                                    if (ChangeUserBaseInfoManager.GetConfigAnimationHead(prize.id) != null)
                                    {
                                        MyUserInfoManager.sInstance.animationHeadId = prize.id;
                                    }
                                    break;
                                case "5":
                                    if (ChangeUserBaseInfoManager.GetConfigFrame(prize.id) != null)
                                    {
                                        MyUserInfoManager.sInstance.outFrameId = prize.id;
                                    }
                                    break;
                            }
                            PrizeManager.infoList.Add(prize);
                        }
                    }
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("SetInvCodeSuccess", SendMessageOptions.DontRequireReceiver);
                        }, "SetInvCodeSuccess");
                    }
                }
                else if (code == "-2")
                {
                    // Codes "-2", "6" and "7" each have their own message. Every other non-zero
                    // code sends SetInvCodeFail.
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("NetFail", SendMessageOptions.DontRequireReceiver);
                        }, "NetFail");
                    }
                }
                else if (code == "6")
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("SetInvCodeUsedFail", SendMessageOptions.DontRequireReceiver);
                        }, "SetInvCodeUsedFail");
                    }
                }
                else if(code == "7")
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("OwnedPrizeFail", SendMessageOptions.DontRequireReceiver);
                        }, "OwnedPrizeFail");
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("SetInvCodeFail", SendMessageOptions.DontRequireReceiver);
                        }, "SetInvCodeFail");
                    }
                }
                break;
            // Cases "23" and "24" send no message in any branch and change no state.
            case "23":
                if (code == "0")
                {
                    if (windows != null)
                    {
                    }
                }
                else
                {
                    if (windows != null)
                    {
                    }
                }
				break;
			case "24":
				if(code == "0")
				{
					if(windows != null)
					{
					}
				}
				else
				{
					if(windows != null)
					{
					}
				}
				break;
			// Replies to the current user's cards. replyCardList is cleared first, on any code "0"
			// reply, even if data turns out to be absent.
			case "25":
				if(code == "0")
				{
					MyUserInfoManager.sInstance.replyCardList.Clear();
					if(Factory.OwnValue(data,"data"))
					{
						// data may be an array or text holding a JSON array, and the text form is
						// decoded here. Anything else leaves temparray null, and Count on the next
						// line throws.
						temparray = (data["data"] as ArrayList) ?? (MiniJSON.jsonDecode(data["data"].ToString()) as ArrayList);
						tmpReplyArray = new string[temparray.Count];
						for (int i = 0; i < tmpReplyArray.Length; i++)
						{
							// Elements that are already strings are kept as they are; other values
							// are encoded back to JSON. Every element is then text the loop below
							// can decode the same way.
							tmpReplyArray[i] = temparray[i] as string ?? MiniJSON.jsonEncode(temparray[i]);
						}
						foreach(string tmpString in tmpReplyArray)
						{
							// Each element must decode to an object holding rId, pId, pTitle,
							// imgUrl, imgVer, auId, nNa, lv, text and time, since all are read
							// with the indexer.
							tempHashtable = MiniJSON.jsonDecode(tmpString.ToString()) as Hashtable;
							reply = new ReplyInfoClass();
							reply.id = tempHashtable["rId"].ToString();
							reply.cardId = tempHashtable["pId"].ToString();
							reply.id = tempHashtable["pTitle"].ToString();
							reply.userHead = tempHashtable["imgUrl"].ToString();
							reply.userHeadVersion = tempHashtable["imgVer"].ToString();
							reply.userId = tempHashtable["auId"].ToString();
							reply.userName = tempHashtable["nNa"].ToString();
							reply.userLv = tempHashtable["lv"].ToString();
							reply.text = tempHashtable["text"].ToString();
							reply.floornumber = tempHashtable["pId"].ToString();
							reply.refreshTime = tempHashtable["time"].ToString();
							// releaseTime is parsed from the same time text stored in refreshTime,
							// under DateTime.Parse rules.
							reply.releaseTime = System.DateTime.Parse(reply.refreshTime);
							MyUserInfoManager.sInstance.replyCardList.Add(reply);
						}
						if(windows != null)
						{
						}
					}
					else
					{
						if(windows != null)
						{
						}
					}
				}
				else
				{
					if(windows != null)
					{
					}
				}
                break;
            // The reply body is not read. On code "0", the name, address and phone sent in the
            // request are copied into MyUserInfoManager, each only if the request carried it.
            case "26":
                if (code == "0")
                {
                    if (postData.ContainsKey("na"))
                    {
                        MyUserInfoManager.sInstance.realName = postData["na"];
                    }
                    if (postData.ContainsKey("addr"))
                    {
                        MyUserInfoManager.sInstance.realAddress = postData["addr"];
                    }
                    if (postData.ContainsKey("phone"))
                    {
                        MyUserInfoManager.sInstance.realPhone = postData["phone"];
                    }
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("SetUserInfoSuccess", SendMessageOptions.DontRequireReceiver);
                        }, "SetUserInfoSuccess");
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("SetUserInfoFail", SendMessageOptions.DontRequireReceiver);
                        }, "SetUserInfoFail");
                    }
                }
                break;
            // Page of search recommendations. Merged by friId into tempSearchRecommendList with
            // the same new-or-refresh rule as case "5".
            case "27":
                if (code == "0")
                {
                    if (Factory.OwnValue(data, "data"))
                    {
                        temparray = data["data"] as ArrayList;
                        for (int i = 0, count = temparray.Count; i < count; i++)
                        {
                            tempHashtable = temparray[i] as Hashtable;
                            author = OtherUserInfoManager.sInstance.GetSearchRecommendUserInfo(tempHashtable["friId"].ToString());
                            if (author == null)
                            {
                                OtherUserInfoManager.sInstance.tempSearchRecommendList.Add(Factory.CreateCareUserBaseInfoClass(author, tempHashtable));
                            }
                            else
                            {
                                author = Factory.CreateCareUserBaseInfoClass(author, tempHashtable);
                            }
                        }
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                if (postData["id"] == string.Empty)
                                {
                                    windows.SendMessage("GetSearchRecommendListSuccess", "0", SendMessageOptions.DontRequireReceiver);
                                }
                                else
                                {
                                    windows.SendMessage("GetSearchRecommendListSuccess", "1", SendMessageOptions.DontRequireReceiver);
                                }
                            }, "GetSearchRecommendListSuccess", (postData["id"] == string.Empty ? "0" : "1"));
                        }
                    }
                    else
                    {
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("GetSearchRecommendListFail", SendMessageOptions.DontRequireReceiver);
                            }, "GetSearchRecommendListFail");
                        }
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetSearchRecommendListFail", SendMessageOptions.DontRequireReceiver);
                        }, "GetSearchRecommendListFail");
                    }
                }
                break;
            //收藏卡片
            case "28":
                // Collect a card. No local state changes. The collected id is chosen as in case
                // "17", sid for type "2" and id otherwise, and is sent as the argument. A code "0"
                // reply whose request had no type sends nothing.
                if (code == "0")
                {
                    if (Factory.OwnValue(postData, "type"))
                    {
                        string tmpS = string.Empty;
                        if (Factory.GetInfo(postData, "type") == "2")
                        {
                            tmpS = postData["sid"].ToString();
                        }
                        else
                        {
                            tmpS = postData["id"].ToString();
                        }
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("CollectCardSuccess", tmpS, SendMessageOptions.DontRequireReceiver);
                            }, "CollectCardSuccess", tmpS);
                        }
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("CollectCardFail", SendMessageOptions.DontRequireReceiver);
                        }, "CollectCardFail");
                    }
                }
                break;
            // Page of recommended cards, merged by id into RecommendCardSampleList with author
            // fields read from each card.
            case "29":
                if (code == "0")
                {
                    if (Factory.OwnValue(data, "data"))
                    {
                        temparray = data["data"] as ArrayList;
                        int count = temparray.Count;
                        for (int i = 0; i < count; i++)
                        {
                            tempHashtable = temparray[i] as Hashtable;
                            sampleCi = CardSampleInfoManager.sInstance.RecommendCardSampleListOwnedCardId(tempHashtable["id"].ToString());
                            if (sampleCi == null)
                            {
                                sampleCi = Factory.CreateCardSampleInfoClass(null,
                                    tempHashtable,
                                    tempHashtable["auId"].ToString(),
                                    tempHashtable["imgUrl"].ToString(),
                                    tempHashtable["imgVer"].ToString(),
                                    tempHashtable["nNa"].ToString(),
                                    tempHashtable["lv"].ToString(),
                                    Factory.GetInfo(tempHashtable, "ahd"),
                                    Factory.GetInfo(tempHashtable, "fhd"));
                                CardSampleInfoManager.sInstance.RecommendCardSampleList.Add(sampleCi);
                            }
                            else
                            {
                                sampleCi = Factory.CreateCardSampleInfoClass(sampleCi,
                                    tempHashtable,
                                    tempHashtable["auId"].ToString(),
                                    tempHashtable["imgUrl"].ToString(),
                                    tempHashtable["imgVer"].ToString(),
                                    tempHashtable["nNa"].ToString(),
                                    tempHashtable["lv"].ToString(),
                                    Factory.GetInfo(tempHashtable, "ahd"),
                                    Factory.GetInfo(tempHashtable, "fhd"));
                            }
							// After each card, an ad card is appended when forumADRate is non-zero
							// and the list length is a multiple of it. Example: rate 5 and an
							// empty list: the fifth card makes 5 and the ad makes 6, then four
							// more cards reach 10 and another ad makes 11. A refreshed card leaves
							// the length unchanged, so a length already at a multiple also
							// triggers an ad.
							if(AllTempData.sInstance.forumADRate != 0 && CardSampleInfoManager.sInstance.RecommendCardSampleList.Count != 0 && CardSampleInfoManager.sInstance.RecommendCardSampleList.Count%AllTempData.sInstance.forumADRate == 0)
							{
								CardSampleInfoManager.sInstance.RecommendCardSampleList.Add(ADManager.sInstance.GetCard());
							}
                        }
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                if (postData["id"] == string.Empty)
                                {
                                    // The argument is "0" or "1", then AllTempData.Separator, then
                                    // this reply's entry count. Example: non-empty id and 20
                                    // entries give "1", the separator and "20". Ads are not in
                                    // that count.
                                    windows.SendMessage("GetRecommendCardInfoSuccess", "0" + AllTempData.sInstance.Separator + count, SendMessageOptions.DontRequireReceiver);
                                }
                                else
                                {
                                    windows.SendMessage("GetRecommendCardInfoSuccess", "1" + AllTempData.sInstance.Separator + count, SendMessageOptions.DontRequireReceiver);
                                }
                            }, "GetRecommendCardInfoSuccess", ((postData["id"] == string.Empty ? "0" : "1") + AllTempData.sInstance.Separator + count));
                        }
                    }
                    else
                    {
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("GetRecommendCardInfoFail", SendMessageOptions.DontRequireReceiver);
                            }, "GetRecommendCardInfoFail");
                        }
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetRecommendCardInfoFail", SendMessageOptions.DontRequireReceiver);
                        }, "GetRecommendCardInfoFail");
                    }
                }
                break;
            // Page of cards from followed users, merged by id into CareCardSampleList. No ads are
            // inserted here.
            case "30":
                if (code == "0")
                {
                    if (Factory.OwnValue(data, "data"))
                    {
                        temparray = data["data"] as ArrayList;
                        int count = temparray.Count;
                        for (int i = 0; i < count; i++)
                        {
                            tempHashtable = temparray[i] as Hashtable;
                            tmpSampleCi = CardSampleInfoManager.sInstance.CareCardSampleListOwnedCardId(tempHashtable["id"].ToString());
                            if (tmpSampleCi == null)
                            {
                                tmpSampleCi = Factory.CreateCardSampleInfoClass(null,
                                    tempHashtable,
                                    tempHashtable["auId"].ToString(),
                                    tempHashtable["imgUrl"].ToString(),
                                    tempHashtable["imgVer"].ToString(),
                                    tempHashtable["nNa"].ToString(),
                                    tempHashtable["lv"].ToString(),
                                    Factory.GetInfo(tempHashtable, "ahd"),
                                    Factory.GetInfo(tempHashtable, "fhd"));
                                CardSampleInfoManager.sInstance.CareCardSampleList.Add(tmpSampleCi);
                            }
                            else
                            {
                                tmpSampleCi = Factory.CreateCardSampleInfoClass(tmpSampleCi,
                                    tempHashtable,
                                    tempHashtable["auId"].ToString(),
                                    tempHashtable["imgUrl"].ToString(),
                                    tempHashtable["imgVer"].ToString(),
                                    tempHashtable["nNa"].ToString(),
                                    tempHashtable["lv"].ToString(),
                                    Factory.GetInfo(tempHashtable, "ahd"),
                                    Factory.GetInfo(tempHashtable, "fhd"));
                            }
                        }
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                if (postData["id"] == string.Empty)
                                {
                                    windows.SendMessage("GetMyCareCardInfoSuccess", "0", SendMessageOptions.DontRequireReceiver);
                                }
                                else
                                {
                                    windows.SendMessage("GetMyCareCardInfoSuccess", "1", SendMessageOptions.DontRequireReceiver);
                                }
                            }, "GetMyCareCardInfoSuccess", postData["id"] == string.Empty ? "0" : "1");
                        }
                    }
                    else
                    {
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("GetMyCareCardInfoFail", SendMessageOptions.DontRequireReceiver);
                            }, "GetMyCareCardInfoFail");
                        }
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetMyCareCardInfoFail", SendMessageOptions.DontRequireReceiver);
                        }, "GetMyCareCardInfoFail");
                    }
                }
                break;
            // Card ids of one forum. postData "fid" selects the forum, and ForumManager.forumList
            // must hold it or the indexer throws. Ids already in the list are skipped.
            case "31":
                if (code == "0")
                {
                    if (Factory.OwnValue(data, "data"))
                    {
                        temparray = data["data"] as ArrayList;
                        if (Factory.OwnValue(postData, "fid"))
                        {
                            tempString = postData["fid"].ToString();
                            for (int i = 0, count = temparray.Count; i < count; i++)
                            {
                                if (!ForumManager.sInstance.forumList[tempString].cardIdList.Contains(temparray[i].ToString()))
                                {
                                    ForumManager.sInstance.forumList[tempString].cardIdList.Add(temparray[i].ToString());
                                    // For forums other than "2", whenever the id list reaches a
                                    // multiple of forumADRate, ADNumber goes up by one and its
                                    // negative is appended as an ad slot. Example: rate 3, empty
                                    // forum: after the third id "-1" is added (length 4), and
                                    // after two more ids "-2" follows at length 6.
                                    if (tempString != "2" && 
                                        AllTempData.sInstance.forumADRate != 0 && 
                                        ForumManager.sInstance.forumList[tempString].cardIdList.Count != 0 && 
                                        ForumManager.sInstance.forumList[tempString].cardIdList.Count%AllTempData.sInstance.forumADRate == 0)
                                    {
                                        ForumManager.sInstance.forumList[tempString].ADNumber++;
                                        ForumManager.sInstance.forumList[tempString].cardIdList.Add((-ForumManager.sInstance.forumList[tempString].ADNumber).ToString());
                                    }
                                }
                            }
                            // GetForumCardIdListSuccess is sent only when the request had fid;
                            // code "0" with data but no fid sends nothing. Code "0" without data
                            // sends NoMoreCardId.
                            if (windows != null)
                            {
                                CallBackFunction(windows, () =>
                                {
                                    windows.SendMessage("GetForumCardIdListSuccess", SendMessageOptions.DontRequireReceiver);
                                }, "GetForumCardIdListSuccess");
                            }
                        }
                    }
                    else
                    {
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("NoMoreCardId", SendMessageOptions.DontRequireReceiver);
                            }, "NoMoreCardId");
                        }
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetForumCardIdListFail", SendMessageOptions.DontRequireReceiver);
                        }, "GetForumCardIdListFail");
                    }
                }
                break;
            case "32":
                if (code == "0")
                {
                    if (Factory.OwnValue(data, "data"))
                    {
                        // isFirst is decided before the loop from whether cardTable was empty. It
                        // becomes the message argument, "0" for a first fill and "1" otherwise.
                        bool isFirst = false;
                        temparray = data["data"] as ArrayList;
                        // The forum is named by analysisData "fid", not by postData, and forumList
                        // must hold it.
                        tempString = analysisData["fid"].ToString();
                        if (ForumManager.sInstance.forumList[tempString].cardTable.Count == 0)
                        {
                            isFirst = true;
                        }
						for (int i = 0, count = temparray.Count; i < count; i++)
                        {
                            tempHashtable = temparray[i] as Hashtable;
                            string tStr = tempHashtable["id"].ToString();
                            if (!ForumManager.sInstance.forumList[tempString].cardTable.ContainsKey(tStr))
                            {
                                ForumManager.sInstance.forumList[tempString].cardTable.Add(tStr,
                                    Factory.CreateCardSampleInfoClass(null,
                                    tempHashtable,
                                    tempHashtable["auId"].ToString(),
                                    tempHashtable["imgUrl"].ToString(),
                                    tempHashtable["imgVer"].ToString(),
                                    tempHashtable["nNa"].ToString(),
                                    tempHashtable["lv"].ToString(),
                                    Factory.GetInfo(tempHashtable, "ahd"),
                                    Factory.GetInfo(tempHashtable, "fhd")));
                            }
                            else
                            {
                                ForumManager.sInstance.forumList[tempString].cardTable[tStr] =
                                    Factory.CreateCardSampleInfoClass(ForumManager.sInstance.forumList[tempString].cardTable[tStr],
                                    tempHashtable,
                                     tempHashtable["auId"].ToString(),
                                    tempHashtable["imgUrl"].ToString(),
                                    tempHashtable["imgVer"].ToString(),
                                    tempHashtable["nNa"].ToString(),
                                    tempHashtable["lv"].ToString(),
                                    Factory.GetInfo(tempHashtable, "ahd"),
                                    Factory.GetInfo(tempHashtable, "fhd"));
                            }
                            // cardTable and cardIdList are walked in step. After each card, the id
                            // list entry at the position equal to the table size is examined; if
                            // its GetImageWOrH value is below zero it is an ad slot, and
                            // ADManager.GetCardWithId fills it into the table. Example: ids a, b,
                            // c, then a slot: after c the table has 3 entries, index 3 is examined
                            // and the slot's card is added.
                            if (ForumManager.sInstance.forumList[tempString].cardTable.Count+1 <= ForumManager.sInstance.forumList[tempString].cardIdList.Count)
                            {
                                if (ForumManager.sInstance.forumList[tempString].cardIdList[ForumManager.sInstance.forumList[tempString].cardTable.Count].GetImageWOrH() < 0)
                                {
                                    string tmpStr2 = ForumManager.sInstance.forumList[tempString].cardIdList[ForumManager.sInstance.forumList[tempString].cardTable.Count];
                                    if (!ForumManager.sInstance.forumList[tempString].cardTable.ContainsKey(tmpStr2))
                                    {
                                        ForumManager.sInstance.forumList[tempString].cardTable.Add(tmpStr2, ADManager.sInstance.GetCardWithId(tmpStr2));
                                    }
                                }
                            }
                        }
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("GetForumCardListSuccess", isFirst ? "0" : "1", SendMessageOptions.DontRequireReceiver);
                            }, "GetForumCardListSuccess", isFirst ? "0" : "1");
                        }
                    }
                    else
                    {
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("GetForumCardListFail", SendMessageOptions.DontRequireReceiver);
                            }, "GetForumCardListFail");
                        }
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetForumCardListFail", SendMessageOptions.DontRequireReceiver);
                        }, "GetForumCardListFail");
                    }
                }
                break;
            // Send a card. No state changes; only the message depends on the code.
            case "33":
                if (code == "0")
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("SendCardSuccess", SendMessageOptions.DontRequireReceiver);
                        }, "SendCardSuccess");
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("SendCardFail", SendMessageOptions.DontRequireReceiver);
                        }, "SendCardFail");
                    }
                }
                break;
            // Post a reply. Nothing is read from data when windows is null.
            case "34":
                if (code == "0")
                {
                    if (Factory.OwnValue(data, "data"))
                    {
                        tempHashtable = data["data"] as Hashtable;
                        if (windows != null)
                        {
                            // With "rd" the argument has four parts, otherwise three, joined by
                            // underscores. Example: fNum 12, lTotal 3, rp "x" gives "12_3_x".
                            // fNum, lTotal and rp must be present. The string is built once inside
                            // the lambda and once outside it.
                            if (Factory.OwnValue(tempHashtable, "rd"))
                            {
                                CallBackFunction(windows, () =>
                                {
                                    windows.SendMessage("ReplySuccess", tempHashtable["fNum"].ToString() + "_" + tempHashtable["lTotal"].ToString() + "_" + tempHashtable["rp"].ToString() + "_" + tempHashtable["rd"].ToString(), SendMessageOptions.DontRequireReceiver);//楼层号_层数_文本内容
                                }, "ReplySuccess", tempHashtable["fNum"].ToString() + "_" + tempHashtable["lTotal"].ToString() + "_" + tempHashtable["rp"].ToString() + "_" + tempHashtable["rd"].ToString());//楼层号_层数_文本内容
                            }
                            else
                            {
                                CallBackFunction(windows, () =>
                                {
                                    windows.SendMessage("ReplySuccess", tempHashtable["fNum"].ToString() + "_" + tempHashtable["lTotal"].ToString() + "_" + tempHashtable["rp"].ToString(), SendMessageOptions.DontRequireReceiver);//楼层号_层数_文本内容
                                }, "ReplySuccess", tempHashtable["fNum"].ToString() + "_" + tempHashtable["lTotal"].ToString() + "_" + tempHashtable["rp"].ToString());//楼层号_层数_文本内容
                            }
                        }
                    }
                    else
                    {
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("ReplyFail", SendMessageOptions.DontRequireReceiver);
                            }, "ReplyFail");
                        }
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("ReplyFail", SendMessageOptions.DontRequireReceiver);
                        }, "ReplyFail");
                    }
                }
                break;
            // Crowdfunding detail, stored in CrowdfundingInfoList under the request's id, created
            // or refreshed through Factory.CreateCrowdfundingDetailInfo.
            case "35":
                if (code == "0")
                {
                    if (Factory.OwnValue(data, "data"))
                    {
                        tempHashtable = data["data"] as Hashtable;
                        if (Factory.OwnValue(postData, "id"))
                        {
                            tempString = postData["id"].ToString();
                            if (CardDetailInfoManager.sInstance.CrowdfundingInfoList.ContainsKey(tempString))
                            {
                                CardDetailInfoManager.sInstance.CrowdfundingInfoList[tempString] = Factory.CreateCrowdfundingDetailInfo(CardDetailInfoManager.sInstance.CrowdfundingInfoList[tempString], tempHashtable, tempString);
                            }
                            else
                            {
                                CardDetailInfoManager.sInstance.CrowdfundingInfoList.Add(tempString, Factory.CreateCrowdfundingDetailInfo(null, tempHashtable, tempString));
                            }
                            if (windows != null)
                            {
                                CallBackFunction(windows, () =>
                                {
                                    windows.SendMessage("GetCrowdfundingInfoSuccess", SendMessageOptions.DontRequireReceiver);
                                }, "GetCrowdfundingInfoSuccess");
                            }
                        }
                        else
                        {
                            if (windows != null)
                            {
                                CallBackFunction(windows, () =>
                                {
                                    windows.SendMessage("GetCrowdfundingInfoFail", SendMessageOptions.DontRequireReceiver);
                                }, "GetCrowdfundingInfoFail");
                            }
                        }
                    }
                    else
                    {
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("GetCrowdfundingInfoFail", SendMessageOptions.DontRequireReceiver);
                            }, "GetCrowdfundingInfoFail");
                        }
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetCrowdfundingInfoFail", SendMessageOptions.DontRequireReceiver);
                        }, "GetCrowdfundingInfoFail");
                    }
                }
                break;
            // Join result. On code "0" money becomes the data value. Any other code sends JoinFail
            // with the code itself as its argument.
            case "36":
                if (code == "0")
                {
                    MyUserInfoManager.sInstance.moneyNumber = Factory.GetInfo(data, "data").GetImageWOrH();
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("JoinSuccess", SendMessageOptions.DontRequireReceiver);
                        }, "JoinSuccess");
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("JoinFail", code, SendMessageOptions.DontRequireReceiver);
                        }, "JoinFail", code);
                    }
                }
                break;
            // Prize count. GetPrizeNumber of the cached crowdfunding entry named by zId is set
            // from data.
            case "37":
                if (code == "0")
                {
                    if (Factory.OwnValue(postData, "zId"))
                    {
                        tempString = postData["zId"].ToString();
                        if (CardDetailInfoManager.sInstance.CrowdfundingInfoList.ContainsKey(tempString))
                        {
                            // data is read with the indexer, so it must be present whenever the
                            // entry exists.
                            CardDetailInfoManager.sInstance.CrowdfundingInfoList[tempString].GetPrizeNumber = data["data"].ToString().GetImageWOrH();
                        }
                    }
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetPrizeNumberSuccess", SendMessageOptions.DontRequireReceiver);
                        }, "GetPrizeNumberSuccess");
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetPrizeNumberFail", code, SendMessageOptions.DontRequireReceiver);
                        }, "GetPrizeNumberFail", code);
                    }
                }
                break;
            case "38":
                // Codes "0" and "1" both count as success, and the code is passed along as the
                // argument; data must be present in both.
                if (code == "0" || code == "1")
                {
                    tempHashtable = data["data"] as Hashtable;
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetPrizeSuccess", code, SendMessageOptions.DontRequireReceiver);
                        }, "GetPrizeSuccess", code);
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetPrizeFail", SendMessageOptions.DontRequireReceiver);
                        }, "GetPrizeFail");
                    }
                }
                break;
            // Winner list. Each winner is appended to the cached crowdfunding entry's winerList,
            // which is not cleared first.
            case "39":
                if (code == "0")
                {
                    if (Factory.OwnValue(data, "data"))
                    {
                        if (Factory.OwnValue(postData, "zId"))
                        {
                            tempString = postData["zId"];
                            if (CardDetailInfoManager.sInstance.CrowdfundingInfoList.ContainsKey(tempString))
                            {
                                temparray = data["data"] as ArrayList;
                                for (int i = 0, count = temparray.Count; i < count; i++)
                                {
                                    tempHashtable = temparray[i] as Hashtable;
                                    tmpUser = new CrowdfundingInfoClass.sampleUser();
                                    // Entries need "auid" in lower case, plus uTy, imgUrl, imgVer,
                                    // nNa, lv and prize. uTy is shifted up by one, as at login.
                                    tmpUser.uuid = tempHashtable["auid"].ToString();
                                    tmpUser.uTy = (UserType)(tempHashtable["uTy"].ToString().GetImageWOrH() + 1);
                                    if (Factory.OwnValue(tempHashtable, "kd"))
                                    {
                                        tmpUser.userKind = Factory.GetInfo(tempHashtable, "kd");
                                    }
                                    tmpUser.headUrl = tempHashtable["imgUrl"].ToString();
                                    tmpUser.headVersion = tempHashtable["imgVer"].ToString();
                                    tmpUser.name = tempHashtable["nNa"].ToString();
                                    tmpUser.lv = tempHashtable["lv"].ToString();
                                    tmpUser.prizeInfo = tempHashtable["prize"].ToString();
                                    CardDetailInfoManager.sInstance.CrowdfundingInfoList[tempString].winerList.Add(tmpUser);
                                }
                                if (windows != null)
                                {
                                    CallBackFunction(windows, () =>
                                    {
                                        windows.SendMessage("RefWinerListSuccess", SendMessageOptions.DontRequireReceiver);
                                    }, "RefWinerListSuccess");
                                }
                            }
                            else
                            {
                                if (windows != null)
                                {
                                    CallBackFunction(windows, () =>
                                    {
                                        windows.SendMessage("RefWinerListFail", SendMessageOptions.DontRequireReceiver);
                                    }, "RefWinerListFail");
                                }
                            }
                        }
                        else
                        {
                            if (windows != null)
                            {
                                CallBackFunction(windows, () =>
                                {
                                    windows.SendMessage("RefWinerListFail", SendMessageOptions.DontRequireReceiver);
                                }, "RefWinerListFail");
                            }
                        }
                    }
                    else
                    {
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("RefWinerListFail", SendMessageOptions.DontRequireReceiver);
                            }, "RefWinerListFail");
                        }
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("RefWinerListFail", SendMessageOptions.DontRequireReceiver);
                        }, "RefWinerListFail");
                    }
                }
                break;
            // Candidate cards for sending. data is read without a presence check, and cards are
            // matched by id in SendCardCandidatesList.
            case "40":
                if (code == "0")
                {
                    temparray = data["data"] as ArrayList;
                    int count = temparray.Count;
                    for (int i = 0; i < count; i++)
                    {
                        tempHashtable = temparray[i] as Hashtable;
                        tmpCard = CardSampleInfoManager.sInstance.SendCardCandidatesListOwnedCardId(tempHashtable["id"].ToString());
                        if (tmpCard == null)
                        {
                            tmpCard = new CardSampleInfoClass();
                            tmpCard.id = tempHashtable["id"].ToString();
                            tmpCard.title = tempHashtable["title"].ToString();
                            // Both branches set the same fields. imageList is cleared and then
                            // given the single img, so earlier images do not pile up.
                            tmpCard.imageList.Clear();
                            tmpCard.imageList.Add(tempHashtable["img"].ToString());
                            tmpCard.candidatesNumber = Factory.GetInfo(tempHashtable, "num").GetImageWOrH();
                            // endTm goes through DateTime.Parse; text it cannot parse throws and
                            // stops the page.
                            tmpCard.endTime = System.DateTime.Parse(tempHashtable["endTm"].ToString());
                            CardSampleInfoManager.sInstance.SendCardCandidatesList.Add(tmpCard);
                        }
                        else
                        {
                            tmpCard.id = tempHashtable["id"].ToString();
                            tmpCard.title = tempHashtable["title"].ToString();
                            tmpCard.imageList.Clear();
                            tmpCard.imageList.Add(tempHashtable["img"].ToString());
                            tmpCard.candidatesNumber = Factory.GetInfo(tempHashtable, "num").GetImageWOrH();
                            tmpCard.endTime = System.DateTime.Parse(tempHashtable["endTm"].ToString());
                        }
                    }
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetCandidatesListSuccess", SendMessageOptions.DontRequireReceiver);
                        }, "GetCandidatesListSuccess");
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetCandidatesListFail", SendMessageOptions.DontRequireReceiver);
                        }, "GetCandidatesListFail");
                    }
                }
                break;
            // Candidates detail under the request's id. Code "0" with data but no id in the
            // request sends no message.
            case "41":
                if (code == "0")
                {
                    if (Factory.OwnValue(data, "data"))
                    {
                        if (Factory.OwnValue(postData, "id"))
                        {
                            tempHashtable = data["data"] as Hashtable;
                            string tempId = postData["id"];
                            if (CardDetailInfoManager.sInstance.CandidatesInfoList.ContainsKey(tempId))
                            {
                                CardDetailInfoManager.sInstance.CandidatesInfoList[tempId] = Factory.CreateCandidatesDetailInfo(CardDetailInfoManager.sInstance.CandidatesInfoList[tempId], tempHashtable, tempId);
                            }
                            else
                            {
                                CardDetailInfoManager.sInstance.CandidatesInfoList.Add(tempId, Factory.CreateCandidatesDetailInfo(null, tempHashtable, tempId));
                            }
                            if (windows != null)
                            {
                                CallBackFunction(windows, () =>
                                {
                                    windows.SendMessage("GetCandidatesInfoSuccess", SendMessageOptions.DontRequireReceiver);
                                }, "GetCandidatesInfoSuccess");
                            }
                        }
                    }
                    else
                    {
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("GetCandidatesInfoFail", SendMessageOptions.DontRequireReceiver);
                            }, "GetCandidatesInfoFail");
                        }
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetCandidatesInfoFail", SendMessageOptions.DontRequireReceiver);
                        }, "GetCandidatesInfoFail");
                    }
                }
                break;
            // Candidate cards of one entry. analysisData "zId" must name an entry already in
            // CandidatesInfoList, or the indexer throws. No message is sent when zId is absent.
            case "42":
                if (code == "0")
                {
                    if (Factory.OwnValue(data, "data"))
                    {
                        if (Factory.OwnValue(analysisData, "zId"))
                        {
                            tempString = analysisData["zId"];
                            tmpCandidate = CardDetailInfoManager.sInstance.CandidatesInfoList[tempString];
                            temparray = data["data"] as ArrayList;
                            for (int i = 0, count = temparray.Count; i < count; i++)
                            {
                                tempHashtable = temparray[i] as Hashtable;
                                // Every card gets "ty" set to "4" before it is built.
                                // Hashtable.Add throws ArgumentException if the reply already
                                // holds "ty".
                                tempHashtable.Add("ty", "4");
                                if (tmpCandidate.candidatesTable.ContainsKey(tempHashtable["id"].ToString()))
                                {
                                    tmpCandidate.candidatesTable[tempHashtable["id"].ToString()] =
                                        Factory.CreateCardSampleInfoClass(tmpCandidate.candidatesTable[tempHashtable["id"].ToString()],
                                        tempHashtable,
                                        Factory.GetInfo(tempHashtable, "auId"),
                                        Factory.GetInfo(tempHashtable, "imgUrl"),
                                        Factory.GetInfo(tempHashtable, "imgVer"),
                                        Factory.GetInfo(tempHashtable, "nNa"),
                                        Factory.GetInfo(tempHashtable, "lv"),
                                        Factory.GetInfo(tempHashtable, "ahd"),
                                        Factory.GetInfo(tempHashtable, "fhd"));
                                }
                                else
                                {
                                    tmpCandidate.candidatesTable.Add(tempHashtable["id"].ToString(),
                                        Factory.CreateCardSampleInfoClass(null,
                                        tempHashtable, 
                                        Factory.GetInfo(tempHashtable, "auId"),
                                        Factory.GetInfo(tempHashtable, "imgUrl"),
                                        Factory.GetInfo(tempHashtable, "imgVer"),
                                        Factory.GetInfo(tempHashtable, "nNa"),
                                        Factory.GetInfo(tempHashtable, "lv"),
                                        Factory.GetInfo(tempHashtable, "ahd"),
                                        Factory.GetInfo(tempHashtable, "fhd")));
                                }
                            }
                            if (windows != null)
                            {
                                CallBackFunction(windows, () =>
                                {
                                    windows.SendMessage("GetCandidatesListSuccess", SendMessageOptions.DontRequireReceiver);
                                }, "GetCandidatesListSuccess");
                            }
                        }
                    }
                    else
                    {
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("GetCandidatesListFail", SendMessageOptions.DontRequireReceiver);
                            }, "GetCandidatesListFail");
                        }
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetCandidatesListFail", SendMessageOptions.DontRequireReceiver);
                        }, "GetCandidatesListFail");
                    }
                }
                break;
            // Story detail, stored in WorkList under the request's id through
            // Factory.CreateStoryDetailInfo.
            case "43":
                if (code == "0")
                {
                    if (Factory.OwnValue(data, "data"))
                    {
                        if (Factory.OwnValue(postData, "id"))
                        {
                            tempString = postData["id"];
                            tempHashtable = data["data"] as Hashtable;
                            if (CardDetailInfoManager.sInstance.WorkList.ContainsKey(tempString))
                            {
                                CardDetailInfoManager.sInstance.WorkList[tempString] = Factory.CreateStoryDetailInfo(CardDetailInfoManager.sInstance.WorkList[tempString], tempHashtable, tempString);
                            }
                            else
                            {
                                CardDetailInfoManager.sInstance.WorkList.Add(tempString, Factory.CreateStoryDetailInfo(null, tempHashtable, tempString));
                            }
                            if (windows != null)
                            {
                                CallBackFunction(windows, () =>
                                {
                                    windows.SendMessage("GetStoryInfoSuccess", SendMessageOptions.DontRequireReceiver);
                                }, "GetStoryInfoSuccess");
                            }
                        }
                        else
                        {
                            if (windows != null)
                            {
                                CallBackFunction(windows, () =>
                                {
                                    windows.SendMessage("GetStoryInfoFail", SendMessageOptions.DontRequireReceiver);
                                }, "GetStoryInfoFail");
                            }
                        }
                    }
                    else
                    {
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("GetStoryInfoFail", SendMessageOptions.DontRequireReceiver);
                            }, "GetStoryInfoFail");
                        }
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetStoryInfoFail", SendMessageOptions.DontRequireReceiver);
                        }, "GetStoryInfoFail");
                    }
                }
                break;
            // Reward ranking. The request's "sta" picks which list is cleared and refilled: "0"
            // weekUserInfo, "1" monthUserInfo, "2" allUserInfo.
            case "44":
                if (code == "0")
                {
                    if (Factory.OwnValue(data, "data"))
                    {
                        if (Factory.OwnValue(postData, "id"))
                        {
                            tempString = postData["id"];
                            string tempSta = postData["sta"];
                            if (CardDetailInfoManager.sInstance.WorkList.ContainsKey(tempString))
                            {
                                // Any other sta changes nothing but still sends
                                // GetRewardListSuccess with sta as the argument. sta must be in
                                // the request, since it is read with the indexer.
                                switch (tempSta)
                                {
                                    case "0":
                                        CardDetailInfoManager.sInstance.WorkList[tempString].weekUserInfo.Clear();
                                        temparray = data["data"] as ArrayList;
                                        for (int i = 0, count = temparray.Count; i < count; i++)
                                        {
                                            CardDetailInfoManager.sInstance.WorkList[tempString].weekUserInfo.Add(Factory.CreateRewardUserInfo(null, temparray[i] as Hashtable));
                                        }
                                        break;
                                    case "1":
                                        CardDetailInfoManager.sInstance.WorkList[tempString].monthUserInfo.Clear();
                                        temparray = data["data"] as ArrayList;
                                        for (int i = 0, count = temparray.Count; i < count; i++)
                                        {
                                            CardDetailInfoManager.sInstance.WorkList[tempString].monthUserInfo.Add(Factory.CreateRewardUserInfo(null, temparray[i] as Hashtable));
                                        }
                                        break;
                                    case "2":
                                        CardDetailInfoManager.sInstance.WorkList[tempString].allUserInfo.Clear();
                                        temparray = data["data"] as ArrayList;
                                        for (int i = 0, count = temparray.Count; i < count; i++)
                                        {
                                            CardDetailInfoManager.sInstance.WorkList[tempString].allUserInfo.Add(Factory.CreateRewardUserInfo(null, temparray[i] as Hashtable));
                                        }
                                        break;
                                    default:

                                        break;
                                }
                            }
                            if (windows != null)
                            {
                                CallBackFunction(windows, () =>
                                {
                                    windows.SendMessage("GetRewardListSuccess", tempSta, SendMessageOptions.DontRequireReceiver);
                                }, "GetRewardListSuccess", tempSta);
                            }
                        }
                    }
                    else
                    {
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("GetRewardListFail", SendMessageOptions.DontRequireReceiver);
                            }, "GetRewardListFail");
                        }
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetRewardListFail", SendMessageOptions.DontRequireReceiver);
                        }, "GetRewardListFail");
                    }
                }
                break;
            // Chapter detail. data and the request's id are read with no presence checks.
            case "45":
                if (code == "0")
                {
                    tempHashtable = data["data"] as Hashtable;
                    tempString = postData["id"];
                    if (CardDetailInfoManager.sInstance.StoryChapterList.ContainsKey(tempString))
                    {
                        // A known chapter is refreshed with null as the id argument, while a new
                        // one is created with the request id.
                        CardDetailInfoManager.sInstance.StoryChapterList[tempString] = Factory.CreateStoryChapterInfo(CardDetailInfoManager.sInstance.StoryChapterList[tempString], tempHashtable, null);
                    }
                    else
                    {
                        CardDetailInfoManager.sInstance.StoryChapterList.Add(tempString, Factory.CreateStoryChapterInfo(null, tempHashtable, tempString));
                    }
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetStoryChapterInfoSuccess", SendMessageOptions.DontRequireReceiver);

                        }, "GetStoryChapterInfoSuccess");
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetStoryChapterInfoFail", SendMessageOptions.DontRequireReceiver);
                        }, "GetStoryChapterInfoFail");
                    }
                }
                break;
            // Card ids of a chapter. Only chapters already cached are updated, and ids are
            // appended without a duplicate check.
            case "46":
                if (code == "0")
                {
                    tempString = postData["id"];
                    if (CardDetailInfoManager.sInstance.StoryChapterList.ContainsKey(tempString))
                    {
                        if (Factory.OwnValue(data, "data"))
                        {
                            // "tot", when present, sets cardCountNumber before the ids are added.
                            if (Factory.OwnValue(data, "tot"))
                            {
                                CardDetailInfoManager.sInstance.StoryChapterList[tempString].cardCountNumber = Factory.GetInfo(data, "tot").GetImageWOrH();
                            }
                            temparray = data["data"] as ArrayList;
                            for (int i = 0, count = temparray.Count; i < count; i++)
                            {
                                CardDetailInfoManager.sInstance.StoryChapterList[tempString].cardIdList.Add(temparray[i].ToString());
                            }
                            // An empty page sends NoMoreInfo, and so does code "0" with no data
                            // for a cached chapter.
                            if (temparray.Count == 0)
                            {
                                if (windows != null)
                                {
                                    CallBackFunction(windows, () =>
                                    {
                                        windows.SendMessage("NoMoreInfo", SendMessageOptions.DontRequireReceiver);
                                    }, "NoMoreInfo");
                                }
                            }
                            else
                            {
                                if (windows != null)
                                {
                                    CallBackFunction(windows, () =>
                                    {
                                        windows.SendMessage("GetStoryCardIdListSuccess", SendMessageOptions.DontRequireReceiver);
                                    }, "GetStoryCardIdListSuccess");
                                }
                            }
                        }
                        else
                        {
                            if (windows != null)
                            {
                                CallBackFunction(windows, () =>
                                {
                                    windows.SendMessage("NoMoreInfo", SendMessageOptions.DontRequireReceiver);
                                }, "NoMoreInfo");
                            }
                        }
                    }
                    else
                    {
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("GetStoryCardIdListFail", SendMessageOptions.DontRequireReceiver);
                            }, "GetStoryCardIdListFail");
                        }
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetStoryCardIdListFail", SendMessageOptions.DontRequireReceiver);
                        }, "GetStoryCardIdListFail");
                    }
                }
                break;
            // Related cards of a chapter. analysisData must hold "ChapterId", and data must be an
            // array when that chapter is cached.
            case "47":
                if (code == "0")
                {
                    tempString = analysisData["ChapterId"];
                    if (CardDetailInfoManager.sInstance.StoryChapterList.ContainsKey(tempString))
                    {
                        temparray = data["data"] as ArrayList;
                        for (int i = 0, count = temparray.Count; i < count; i++)
                        {
                            tempHashtable = temparray[i] as Hashtable;
                            string tmpId = Factory.GetInfo(tempHashtable, "id");
                            if (CardDetailInfoManager.sInstance.StoryChapterList[tempString].cardTable.ContainsKey(tmpId))
                            {
                                NowCardSampleInfoClass = Factory.CreateCardSampleInfoClass(CardDetailInfoManager.sInstance.StoryChapterList[tempString].cardTable[tmpId],
                                    tempHashtable,
                                    Factory.GetInfo(tempHashtable, "auId"),
                                    Factory.GetInfo(tempHashtable, "imgUrl"),
                                    Factory.GetInfo(tempHashtable, "imgVer"),
                                    Factory.GetInfo(tempHashtable, "nNa"),
                                    Factory.GetInfo(tempHashtable, "lv"),
                                    Factory.GetInfo(tempHashtable, "ahd"),
                                    Factory.GetInfo(tempHashtable, "fhd"));
                                // Each card is forced to CardType.relation, then given a
                                // WidgetSize from Factory.GetCellHeigth, then stored. Both
                                // branches follow that same order.
                                NowCardSampleInfoClass.type = CardType.relation;
                                NowCardSampleInfoClass.WidgetSize = Factory.GetCellHeigth(NowCardSampleInfoClass, false);
                                CardDetailInfoManager.sInstance.StoryChapterList[tempString].cardTable[tmpId] = NowCardSampleInfoClass;
                            }
                            else
                            {
                                NowCardSampleInfoClass = Factory.CreateCardSampleInfoClass(null,
                                    tempHashtable,
                                    Factory.GetInfo(tempHashtable, "auId"),
                                    Factory.GetInfo(tempHashtable, "imgUrl"),
                                    Factory.GetInfo(tempHashtable, "imgVer"),
                                    Factory.GetInfo(tempHashtable, "nNa"),
                                    Factory.GetInfo(tempHashtable, "lv"),
                                    Factory.GetInfo(tempHashtable, "ahd"),
                                    Factory.GetInfo(tempHashtable, "fhd"));
                                NowCardSampleInfoClass.type = CardType.relation;
                                NowCardSampleInfoClass.WidgetSize = Factory.GetCellHeigth(NowCardSampleInfoClass, false);
                                CardDetailInfoManager.sInstance.StoryChapterList[tempString].cardTable.Add(tmpId, NowCardSampleInfoClass);
                            }
                        }
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("GetAboutCardInfoSuccess", SendMessageOptions.DontRequireReceiver);
                            }, "GetAboutCardInfoSuccess");
                        }
                    }
                    else
                    {
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("GetAboutCardInfoFail", SendMessageOptions.DontRequireReceiver);
                            }, "GetAboutCardInfoFail");
                        }
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetAboutCardInfoFail", SendMessageOptions.DontRequireReceiver);
                        }, "GetAboutCardInfoFail");
                    }
                }
                break;
            // Share acknowledgement. Non-zero codes do nothing.
            case "48":
                if (code == "0")
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("ShareReceived", SendMessageOptions.DontRequireReceiver);
                        }, "ShareReceived");
                    }
                }
                else
                {
                }
                break;
            // Candidate ids. The request's id must be present.
            case "49":
                if (code == "0")
                {
                    tempString = postData["id"];
                    bool none = false;
                    if (CardDetailInfoManager.sInstance.CandidatesInfoList.ContainsKey(tempString))
                    {
                        temparray = data["data"] as ArrayList;
                        for (int i = 0, count = temparray.Count; i < count; i++)
                        {
                            CardDetailInfoManager.sInstance.CandidatesInfoList[tempString].candidatesIdList.Add(temparray[i].ToString());
                        }
                        // none is set only when the entry exists and the page is empty. If the
                        // entry is not cached, the reply is ignored and GetCandidatesIdListSuccess
                        // is still sent.
                        if (temparray.Count == 0)
                        {
                            none = true;
                        }
                    }
                    if (none)
                    {
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("NoMoreInfo", SendMessageOptions.DontRequireReceiver);
                            }, "NoMoreInfo");
                        }
                    }
                    else
                    {
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("GetCandidatesIdListSuccess", SendMessageOptions.DontRequireReceiver);
                            }, "GetCandidatesIdListSuccess");
                        }
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetCandidatesIdListFail", SendMessageOptions.DontRequireReceiver);
                        }, "GetCandidatesIdListFail");
                    }
                }
                break;
            // Season list. Each season is appended to WordMapManager.SeasonList without clearing
            // it first or checking ids.
            case "50":
                if (code == "0")
                {
                    temparray = data["data"] as ArrayList;
                    for (int i = 0; i < temparray.Count; i++)
                    {
                        tempHashtable = temparray[i] as Hashtable;
                        NowStoryArea = new StorySeason();
                        NowStoryArea.id = Factory.GetInfo(tempHashtable, "id");
                        NowStoryArea.name = Factory.GetInfo(tempHashtable, "na");
                        NowStoryArea.map = Factory.GetInfo(tempHashtable, "map");
                        // raise and soli hold coordinate text for GetIntFromString, and an empty
                        // value falls back to (0, 3000). Both keys must exist, since ToString on
                        // null throws. Example: raise "120,45" gives raiseX 120 and raiseY 45.
                        if (!string.IsNullOrEmpty(tempHashtable["raise"].ToString()))
                        {
                            GetIntFromString(out NowStoryArea.raiseX, out NowStoryArea.raiseY, tempHashtable["raise"].ToString());
                        }
                        else
                        {
                            NowStoryArea.raiseX = 0;
                            NowStoryArea.raiseY = 3000;
                        }
                        if (!string.IsNullOrEmpty(tempHashtable["soli"].ToString()))
                        {
                            GetIntFromString(out NowStoryArea.soliX, out NowStoryArea.soliY, tempHashtable["soli"].ToString());
                        }
                        else
                        {
                            NowStoryArea.soliX = 0;
                            NowStoryArea.soliY = 3000;
                        }
                        // "works" must be an array. Each work needs id, icon and pos, and pos is
                        // split into iconX and iconY.
                        ArrayList works = tempHashtable["works"] as ArrayList;
                        NowStoryArea.storyInfoList.Clear();
                        for (int j = 0; j < works.Count; j++)
                        {
                            Hashtable work = works[j] as Hashtable;
                            tmpStoryInfo = new StoryInfo();
                            tmpStoryInfo.id = work["id"].ToString();
                            tmpStoryInfo.icon = work["icon"].ToString();
                            GetIntFromString(out tmpStoryInfo.iconX, out tmpStoryInfo.iconY, work["pos"].ToString());
                            NowStoryArea.storyInfoList.Add(tmpStoryInfo);
                        }
                        WordMapManager.SeasonList.Add(NowStoryArea);
                    }
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetSeasonListSuccess", SendMessageOptions.DontRequireReceiver);
                        }, "GetSeasonListSuccess");
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetSeasonListFail", SendMessageOptions.DontRequireReceiver);
                        }, "GetSeasonListFail");
                    }
                }
                break;
            // One story line. "parts" is split on '_' into one StoryInfo per id, each pointing
            // back to the line through Sl.
            case "51":
                if (code == "0")
                {
                    tempHashtable = data["data"] as Hashtable;
                    StoryLine sl = new StoryLine();
                    sl.id = tempHashtable["sid"].ToString();
                    sl.name = tempHashtable["na"].ToString();
                    int ind = tempHashtable["pNum"].ToString().GetImageWOrH();
                    string[] s = tempHashtable["parts"].ToString().Split('_');
                    sl.storyInfoList.Clear();
                    for (int i = 0; i < s.Length; i++)
                    {
                        tmpStoryInfo = new StoryInfo();
                        tmpStoryInfo.id = s[i].ToString();
                        tmpStoryInfo.Sl = sl;
                        // pNum counts from 1: the part at index pNum-1 also gets mImg and pna.
                        // Example: parts "a_b_c" with pNum "2" gives them to b. A pNum of 0 or
                        // beyond the part count matches none.
                        if (i + 1 == ind)
                        {
                            tmpStoryInfo.mainImage = tempHashtable["mImg"].ToString();
                            tmpStoryInfo.workName = tempHashtable["pna"].ToString();
                        }
                        sl.storyInfoList.Add(tmpStoryInfo);
                    }

                    // "auId" here is an array of author objects. tempHashtable is reused for each
                    // author, so the line's data object is no longer reachable through it.
                    temparray = tempHashtable["auId"] as ArrayList;
                    sl.AuList.Clear();
                    for (int i = 0; i < temparray.Count; i++)
                    {
                        tempHashtable = temparray[i] as Hashtable;
                        tmpAuthorUser = new AuthorUserInfo();
                        tmpAuthorUser.uuId = tempHashtable["auId"].ToString();
                        tmpAuthorUser.lv = tempHashtable["lv"].ToString();
                        tmpAuthorUser.otherName = tempHashtable["nNa"].ToString();
                        tmpAuthorUser.headUrl = tempHashtable["imgUrl"].ToString();
                        tmpAuthorUser.headVersion = tempHashtable["imgVer"].ToString();
                        // uTy is converted with GetImageWOrH(1) and no +1 shift, unlike the login
                        // and winner cases.
                        tmpAuthorUser.userType = (UserType)Factory.GetInfo(tempHashtable, "uTy").GetImageWOrH(1);
                        if (Factory.OwnValue(tempHashtable, "kd"))
                        {
                            tmpAuthorUser.userKind = Factory.GetInfo(tempHashtable, "kd");
                        }
                        sl.AuList.Add(tmpAuthorUser);
                    }
                    // Lines are appended to LineList without a duplicate check, and the StoryLine
                    // object itself is the message argument.
                    WordMapManager.LineList.Add(sl);
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetStoryLineSuccess", sl, SendMessageOptions.DontRequireReceiver);
                        }, "GetStoryLineSuccess", sl);
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetStoryLineFail", SendMessageOptions.DontRequireReceiver);
                        }, "GetStoryLineFail");
                    }
                }
                break;
            case "52":
                if (code == "0")
                {
                    temparray = data["data"] as ArrayList;
                    string codtype = postData["type"].ToString();
                    // The request's "type" "0" refills raiseCardList and any other type refills
                    // soliCardList. The chosen list is cleared before the loop, and type is sent
                    // back as the argument.
                    if (codtype == "0")
                    {
                        WordMapManager.raiseCardList.Clear();
                    }
                    else
                    {
                        WordMapManager.soliCardList.Clear();
                    }
                    for (int i = 0; i < temparray.Count; i++)
                    {
                        tempHashtable = temparray[i] as Hashtable;
                        NowCardSampleInfoClass = new CardSampleInfoClass();
                        NowCardSampleInfoClass.id = tempHashtable["id"].ToString();
                        // The reply id is copied into both id and sId.
                        NowCardSampleInfoClass.sId = tempHashtable["id"].ToString();
                        NowCardSampleInfoClass.title = tempHashtable["na"].ToString();
                        NowCardSampleInfoClass.imageList.Add(tempHashtable["img"].ToString());
                        NowCardSampleInfoClass.nowState = tempHashtable["status"].ToString();
                        if (codtype == "0")
                        {
                            WordMapManager.raiseCardList.Add(NowCardSampleInfoClass);
                        }
                        else
                        {
                            WordMapManager.soliCardList.Add(NowCardSampleInfoClass);
                        }


                    }
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetCandOrCrowSuccess", codtype, SendMessageOptions.DontRequireReceiver);
                        }, "GetCandOrCrowSuccess", codtype);
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetCandOrCrowFail", SendMessageOptions.DontRequireReceiver);
                        }, "GetCandOrCrowFail");
                    }
                }
                break;
            // Game info. The argument joins money and totle with '/', e.g. "30/100".
            case "53":
                if (code == "0")
                {
                    tempHashtable = data["data"] as Hashtable;
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetGameInfoSuccess", Factory.GetInfo(tempHashtable, "money") + "/" + Factory.GetInfo(tempHashtable, "totle"), SendMessageOptions.DontRequireReceiver);
                        }, "GetGameInfoSuccess", Factory.GetInfo(tempHashtable, "money") + "/" + Factory.GetInfo(tempHashtable, "totle"));
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetGameInfoFail", SendMessageOptions.DontRequireReceiver);
                        }, "GetGameInfoFail");
                    }
                }
                break;
            // Chapter list of a story. A StoryInfo for the request's id is fetched from WorkList
            // or created and added, so one exists before the chapters are linked to it.
            case "54":
                if (code == "0")
                {
                    temparray = data["data"] as ArrayList;
                    tempString = postData["id"].ToString();
                    NowStoryInfo = null;
                    if (CardDetailInfoManager.sInstance.WorkList.ContainsKey(tempString))
                    {
                        NowStoryInfo = CardDetailInfoManager.sInstance.WorkList[tempString];
                    }
                    else
                    {
                        NowStoryInfo = new StoryInfo();
                        NowStoryInfo.id = tempString;
                        CardDetailInfoManager.sInstance.WorkList.Add(tempString, NowStoryInfo);
                    }
                    for (int i = 0; i < temparray.Count; i++)
                    {
                        tempHashtable = temparray[i] as Hashtable;
                        tmpclass = null;
                        // Each chapter is fetched from StoryChapterList or created and added. Then
                        // id, title, ChapterName and mainImage are overwritten from the reply in
                        // both cases.
                        if (CardDetailInfoManager.sInstance.StoryChapterList.ContainsKey(tempHashtable["id"].ToString()))
                        {
                            tmpclass = CardDetailInfoManager.sInstance.StoryChapterList[tempHashtable["id"].ToString()];
                        }
                        else
                        {
                            tmpclass = new StoryChapterInfoClass();
                            CardDetailInfoManager.sInstance.StoryChapterList.Add(tempHashtable["id"].ToString(), tmpclass);
                        }
                        tmpclass.id = tempHashtable["id"].ToString();
                        tmpclass.title = tempHashtable["na"].ToString();
                        tmpclass.ChapterName = tempHashtable["num"].ToString();
                        tmpclass.mainImage = tempHashtable["img"].ToString();
                        // storySampleInfo gets each chapter id only once, so a repeated reply does
                        // not duplicate it.
                        if (!NowStoryInfo.storySampleInfo.Contains(tmpclass.id))
                        {
                            NowStoryInfo.storySampleInfo.Add(tmpclass.id);
                        }
                    }
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetChapterListSuccess", SendMessageOptions.DontRequireReceiver);
                        }, "GetChapterListSuccess");
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetChapterListFail", SendMessageOptions.DontRequireReceiver);
                        }, "GetChapterListFail");
                    }
                }
                break;
            // Delete one of the current user's cards. No message is sent on code "0" when the
            // request has no id.
            case "55":
                if (code == "0")
                {
                    if (Factory.OwnValue(postData, "id"))
                    {
                        tmpCi = MyUserInfoManager.sInstance.CardListOwnedCardId(postData["id"].ToString());
                        if (tmpCi != null)
                        {
                            MyUserInfoManager.sInstance.cardList.Remove(tmpCi);
                        }
                        // CardNumber is recalculated from the local list size after removal rather
                        // than taken from the server.
                        MyUserInfoManager.sInstance.CardNumber = MyUserInfoManager.sInstance.cardList.Count;
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("DeleteCardSuccess", SendMessageOptions.DontRequireReceiver);
                            }, "DeleteCardSuccess");
                        }
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("DeleteCardFail", SendMessageOptions.DontRequireReceiver);
                        }, "DeleteCardFail");
                    }
                }
                break;
            // Purchase confirmation. No window message goes through CallBackFunction here; the buy
            // window is reached directly when it is the current tip window.
            case "56":
                if (code == "0")
                {
                    // On success payCount is reset, money is set from data, and CheckUpLvInfo gets
                    // the "pay" value.
                    AllTempData.sInstance.payCount = 0;
                    MyUserInfoManager.sInstance.moneyNumber = data["data"].ToString().GetImageWOrH();//现有货币
                    MyUserInfoManager.sInstance.CheckUpLvInfo(Factory.GetInfo(data, "pay"));
                    // The saved pay record named by the request's "tno" is removed on success and
                    // on failure alike.
                    AllTempData.sInstance.RemovePaySaveInfo(Factory.GetInfo(postData, "tno"));
                    if (WindowManager.sInstance.nowTipWindow != null && WindowManager.sInstance.nowTipWindow.GetComponent<BuyWindowController>() != null)
                    {
                        WindowManager.sInstance.nowTipWindow.GetComponent<BuyWindowController>().RechargeSuccess();
                    }
                }
                else
                {
                    AllTempData.sInstance.RemovePaySaveInfo(Factory.GetInfo(postData, "tno"));
                    if (WindowManager.sInstance.nowTipWindow != null && WindowManager.sInstance.nowTipWindow.GetComponent<BuyWindowController>() != null)
                    {
                        WindowManager.sInstance.nowTipWindow.GetComponent<BuyWindowController>().RechargeFail();
                    }
                }
                break;
            // Payment check with retries. On success payCount resets, money and pay level are
            // refreshed, and the buy window hears RechargeSuccess.
            case "57":
                if (code == "0")
                {
                    AllTempData.sInstance.payCount = 0;
                    MyUserInfoManager.sInstance.moneyNumber = data["data"].ToString().GetImageWOrH();//现有货币
                    MyUserInfoManager.sInstance.CheckUpLvInfo(Factory.GetInfo(data, "pay"));
                    if (WindowManager.sInstance.nowTipWindow != null && WindowManager.sInstance.nowTipWindow.GetComponent<BuyWindowController>() != null)
                    {
                        WindowManager.sInstance.nowTipWindow.GetComponent<BuyWindowController>().RechargeSuccess();
                    }
                }
                else
                {
                    // Failures are counted in payCount. Failures one to six raise it from 0 to 6
                    // and each asks CoroutineProvider.TryCheckPay with payId and "0"; the seventh
                    // in a row finds 6, resets the count and tells the buy window RechargeFail.
                    if (AllTempData.sInstance.payCount >= 6)
                    {
                        AllTempData.sInstance.payCount = 0;
                        if (WindowManager.sInstance.nowTipWindow != null && WindowManager.sInstance.nowTipWindow.GetComponent<BuyWindowController>() != null)
                        {
                            WindowManager.sInstance.nowTipWindow.GetComponent<BuyWindowController>().RechargeFail();
                        }
                    }
                    else
                    {
                        AllTempData.sInstance.payCount++;
                        //此时检查一下银联交易结果 已成功则不再弹出失败
                        if (Factory.OwnValue(postData, "payId"))
                        {
                            CoroutineProvider.sInstance.TryCheckPay(postData["payId"], "0");
                        }
                    }
                }
                break;
            // Report a card. Only the message depends on the code.
            case "58":
                if (code == "0")
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("ReportCardSuccess", SendMessageOptions.DontRequireReceiver);
                        }, "ReportCardSuccess");
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("ReportCardFail", SendMessageOptions.DontRequireReceiver);
                        }, "ReportCardFail");
                    }
                }
                break;
            // Delete a reply. analysisData "cardId" names the topic, and the request's id may
            // match a whole floor in replayList or a layer inside a floor's info list; both are
            // searched.
            case "59":
                if (code == "0")
                {
                    if (Factory.OwnValue(postData, "id") && Factory.OwnValue(analysisData, "cardId"))
                    {
                        if (CardDetailInfoManager.sInstance.TopicInfoList.ContainsKey(analysisData["cardId"]))
                        {
                            tmpTopic = CardDetailInfoManager.sInstance.TopicInfoList[analysisData["cardId"]];
                            tempString = postData["id"].ToString();
                            int count = tmpTopic.replayList.Count;
                            // Walks backward so RemoveAt does not shift entries that are still to
                            // be checked.
                            for (int i = count - 1; i >= 0; i--)
                            {
                                if (tmpTopic.replayList[i].id == tempString)
                                {
                                    // Before a floor is removed, its replyType is handed to the
                                    // floor after it when that floor is in the same group: type 2
                                    // among hot floors, types 0 and 3 among non-hot floors,
                                    // subject to the index bound in each condition.
                                    if (tmpTopic.replayList[i].isHotOrNew && tmpTopic.replayList[i].replyType == 2)
                                    {
                                        if (i + 1 < tmpTopic.replayList.Count - 1 &&
                                            tmpTopic.replayList[i + 1].isHotOrNew)
                                        {
                                            tmpTopic.replayList[i + 1].replyType = 2;
                                        }
                                    }
                                    if (!tmpTopic.replayList[i].isHotOrNew && tmpTopic.replayList[i].replyType == 0)
                                    {
                                        if (i + 1 < tmpTopic.replayList.Count - 1 &&
                                            !tmpTopic.replayList[i + 1].isHotOrNew)
                                        {
                                            tmpTopic.replayList[i + 1].replyType = 0;
                                        }
                                    }
                                    if (!tmpTopic.replayList[i].isHotOrNew && tmpTopic.replayList[i].replyType == 3)
                                    {
                                        if (i + 1 < tmpTopic.replayList.Count - 1 &&
                                            !tmpTopic.replayList[i + 1].isHotOrNew)
                                        {
                                            tmpTopic.replayList[i + 1].replyType = 3;
                                        }
                                    }
                                    tmpTopic.replayList.RemoveAt(i);
                                }
                                else
                                {
                                    // For every other floor, each layer with the id is removed,
                                    // also walking backward.
                                    int count1 = tmpTopic.replayList[i].info.Count;
                                    for (int j = count1 - 1; j >= 0; j--)
                                    {
                                        tmpReplyText = tmpTopic.replayList[i].info[j];
                                        if (tmpReplyText.id == tempString)
                                        {
                                            tmpTopic.replayList[i].info.RemoveAt(j);
                                        }
                                    }
                                }
                            }
                        }
                        // DeleteReplySuccess is sent even when the topic is not cached.
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("DeleteReplySuccess", SendMessageOptions.DontRequireReceiver);
                            }, "DeleteReplySuccess");
                        }
                    }
                    else
                    {
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("DeleteReplayFail", SendMessageOptions.DontRequireReceiver);
                            }, "DeleteReplayFail");
                        }
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("DeleteReplayFail", SendMessageOptions.DontRequireReceiver);
                        }, "DeleteReplayFail");
                    }
                }
                break;
            // Reward result. Code "1" still updates money from data before sending RewardNoMoney,
            // so data must be present for both codes.
            case "60":
                if (code == "0")
                {
                    tempString = data["data"].ToString();
                    MyUserInfoManager.sInstance.moneyNumber = tempString.GetImageWOrH();
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("RewardSuccess", SendMessageOptions.DontRequireReceiver);
                        }, "RewardSuccess");
                    }
                }
                else if (code == "1")
                {
                    tempString = data["data"].ToString();
                    MyUserInfoManager.sInstance.moneyNumber = tempString.GetImageWOrH();
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("RewardNoMoney", SendMessageOptions.DontRequireReceiver);
                        }, "RewardNoMoney");
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("RewardFail", SendMessageOptions.DontRequireReceiver);
                        }, "RewardFail");
                    }
                }
                break;
            // Cards of another user. analysisData "uTy" "0" takes a normal user from tempUserInfo
            // and any other value takes an author from authorList. Either lookup throws if the
            // request's "uId" is not cached.
            case "61":
                if (code == "0")
                {
                    if (Factory.OwnValue(data, "data"))
                    {
                        bool isNoPage = false;
                        if (analysisData["uTy"] == "0")
                        {
                            uhi = OtherUserInfoManager.sInstance.tempUserInfo[postData["uId"].ToString()];
                            temparray = data["data"] as ArrayList;
                            int count = temparray.Count;
                            if (count == 0)
                            {
                               isNoPage = true;
                            }
                            for (int i = 0; i < count; i++)
                            {
                                tempHashtable = temparray[i] as Hashtable;
                                // A card without "uTy" gets "0" here and "1" in the author branch.
                                // A card without "kd" gets the owner's userKind.
                                if (!tempHashtable.ContainsKey("uTy"))
                                {
                                    tempHashtable.Add("uTy", "0");
                                }
                                if (!tempHashtable.ContainsKey("kd"))
                                {
                                    tempHashtable.Add("kd", uhi.userKind);
                                }
                                tmpCi = uhi.CardListOwnedCardId(tempHashtable["id"].ToString());
                                if (tmpCi == null)
                                {
                                    tmpCi = Factory.CreateCardSampleInfoClass(null,
                                        tempHashtable,
                                        uhi.uuId,
                                        uhi.headUrl,
                                        uhi.headVersion,
                                        uhi.otherName,
                                        uhi.lv,
                                        uhi.animationHeadId,
                                        uhi.outFrameId);
                                    uhi.cardList.Add(tmpCi);
                                }
                                else
                                {
                                    tmpCi = Factory.CreateCardSampleInfoClass(tmpCi, 
                                        tempHashtable,
                                        uhi.uuId,
                                        uhi.headUrl,
                                        uhi.headVersion,
                                        uhi.otherName,
                                        uhi.lv,
                                        uhi.animationHeadId,
                                        uhi.outFrameId);
                                }
                            }
                        }
                        else
                        {
                            tmpAuthor = OtherUserInfoManager.sInstance.authorList[postData["uId"].ToString()];
                            temparray = data["data"] as ArrayList;
                            int count = temparray.Count;
                            if (count == 0)
                            {
                                isNoPage = true;
                            }
                            for (int i = 0; i < count; i++)
                            {
                                tempHashtable = temparray[i] as Hashtable;
                                if (!tempHashtable.ContainsKey("uTy"))
                                {
                                    tempHashtable.Add("uTy", "1");
                                }
                                if (!tempHashtable.ContainsKey("kd"))
                                {
                                    tempHashtable.Add("kd", tmpAuthor.userKind);
                                }
                                tmpCi = tmpAuthor.CardListOwnedCardId(tempHashtable["id"].ToString());
                                if (tmpCi == null)
                                {
                                    tmpCi = Factory.CreateCardSampleInfoClass(null,
                                        tempHashtable,
                                        tmpAuthor.uuId,
                                        tmpAuthor.headUrl,
                                        tmpAuthor.headVersion,
                                        tmpAuthor.otherName,
                                        tmpAuthor.lv,
                                        tmpAuthor.animationHeadId,
                                        tmpAuthor.outFrameId);
                                    // New author cards are inserted before the first card whose
                                    // releasedTime is earlier, keeping cardList newest first.
                                    // Example: times 10, 8, 5 and a new card at 7 go to index 2.
                                    // insertSucc stays true when no earlier card exists, and then
                                    // the card is appended. Normal users' cards are only appended.
                                    bool insertSucc = true;
                                    for (int j = 0; j < tmpAuthor.cardList.Count; j++)
                                    {
                                        if (tmpAuthor.cardList[j].releasedTime < tmpCi.releasedTime)
                                        {
                                            tmpAuthor.cardList.Insert(j, tmpCi);
                                            insertSucc = false;
                                            break;
                                        }
                                    }
                                    if (insertSucc)
                                    {
                                        tmpAuthor.cardList.Add(tmpCi);
                                    }
                                }
                                else
                                {
                                    tmpCi = Factory.CreateCardSampleInfoClass(tmpCi, 
                                        tempHashtable,
                                        tmpAuthor.uuId,
                                        tmpAuthor.headUrl,
                                        tmpAuthor.headVersion,
                                        tmpAuthor.otherName,
                                        tmpAuthor.lv,
                                        tmpAuthor.animationHeadId,
                                        tmpAuthor.outFrameId);
                                }
                            }
                        }
						// An empty page sends NoMoreInfo; otherwise GetCardDataSuccess.
						if(isNoPage)
						{
							if (windows != null)
	                        {
	                            CallBackFunction(windows, () =>
	                            {
	                                windows.SendMessage("NoMoreInfo", SendMessageOptions.DontRequireReceiver);
	                            }, "NoMoreInfo");
	                        }
						}
						else
						{
	                        if (windows != null)
	                        {
	                            CallBackFunction(windows, () =>
	                            {
	                                windows.SendMessage("GetCardDataSuccess", SendMessageOptions.DontRequireReceiver);
	                            }, "GetCardDataSuccess");
	                        }
						}
                    }
                    else
                    {
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("GetSeverDataFail", SendMessageOptions.DontRequireReceiver);
                            }, "GetSeverDataFail");
                        }
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetSeverDataFail", SendMessageOptions.DontRequireReceiver);
                        }, "GetSeverDataFail");
                    }
                }
                break;
            case "62":
                if (code == "0")
                {
                    // The check passes when data is present and either the topic is cached or
                    // cardId is not "0". The isNoticeCard "0" path then reads
                    // TopicInfoList[cardId], which throws when that id is not cached.
                    if (Factory.OwnValue(data, "data") && (CardDetailInfoManager.sInstance.TopicInfoList.ContainsKey(analysisData["cardId"])||analysisData["cardId"]!="0"))
                    {
                        // tok gathers every floor whose id equals the request's id, and each
                        // gathered floor is then extended with this page's layers.
                        List<ReplyInfoClass> tok = new List<ReplyInfoClass>();
                        temparray = data["data"] as ArrayList;
                        if (temparray.Count!=0)
                        {
                            if (analysisData["isNoticeCard"] == "0")
                            {
                                ReplyInfoClass info1;
                                tmpTopic = CardDetailInfoManager.sInstance.TopicInfoList[analysisData["cardId"]];
                                for (int j = 0, count1 = tmpTopic.replayList.Count; j < count1; j++)
                                {
                                    if (tmpTopic.replayList[j].id == postData["id"])
                                    {
                                        tok.Add(tmpTopic.replayList[j]);
                                    }
                                }
                                for (int j = 0, count1 = tok.Count; j < count1; j++)
                                {
                                    info1 = tok[j];
                                    if (info1 != null)
                                    {
                                        // With analysisData isHotOrNew "0" only non-hot floors are
                                        // extended, and with "1" each matching floor is. Without
                                        // the key, or with another value, nothing is added.
                                        if (analysisData.ContainsKey("isHotOrNew") && analysisData["isHotOrNew"] == "0")
                                        {
                                            if (!info1.isHotOrNew)
                                            {
                                                for (int i = 0, count = temparray.Count; i < count; i++)
                                                {
                                                    // tmp is built only for the id comparison. A layer
                                                    // is added when the floor has no layers yet or when
                                                    // its last layer's id differs, so a page starting
                                                    // with the layer already at the end skips it. Each
                                                    // layer uses the topic's first floor userId.
                                                    tmp = Factory.CreateReplyLayerInfo(temparray[i] as Hashtable, tmpTopic.replayList[0].userId);
                                                    if (info1.info.Count == 0)
                                                    {
                                                        info1.info.Add(Factory.CreateReplyLayerInfo(temparray[i] as Hashtable, tmpTopic.replayList[0].userId));
                                                        // WidgetSize is recomputed by Factory.GetCellHeigth
                                                        // after each added layer. After the loop, 30 is
                                                        // added when replyType is not -1 and 55 when
                                                        // GetMoney is set.
                                                        info1.WidgetSize = Factory.GetCellHeigth(info1, string.Empty);
                                                    }
                                                    else if (info1.info.Count > 0)
                                                    {
                                                        replyText = info1.info[info1.info.Count - 1];
                                                        if (replyText.id != tmp.id)
                                                        {
                                                            info1.info.Add(Factory.CreateReplyLayerInfo(temparray[i] as Hashtable, tmpTopic.replayList[0].userId));
                                                            info1.WidgetSize = Factory.GetCellHeigth(info1, string.Empty);
                                                        }
                                                    }
                                                }
                                                if (info1.replyType != -1)
                                                {
                                                    info1.WidgetSize += 30;
                                                }
                                                if (info1.GetMoney)
                                                {
                                                    info1.WidgetSize += 55;
                                                }
                                            }
                                        }
                                        else if (analysisData.ContainsKey("isHotOrNew") && analysisData["isHotOrNew"] == "1")
                                        {
                                            for (int i = 0, count = temparray.Count; i < count; i++)
                                            {
                                                tmp = Factory.CreateReplyLayerInfo(temparray[i] as Hashtable, tmpTopic.replayList[0].userId);
                                                if (info1.info.Count == 0)
                                                {
                                                    info1.info.Add(Factory.CreateReplyLayerInfo(temparray[i] as Hashtable, tmpTopic.replayList[0].userId));
                                                    info1.WidgetSize = Factory.GetCellHeigth(info1, string.Empty);
                                                }
												else if (info1.info.Count > 0)
												{
													replyText = info1.info[info1.info.Count - 1];
													if (replyText.id != tmp.id)
													{
														info1.info.Add(Factory.CreateReplyLayerInfo(temparray[i] as Hashtable, tmpTopic.replayList[0].userId));
        												info1.WidgetSize = Factory.GetCellHeigth(info1, string.Empty);
													}
												}
                                            }
                                            if (info1.replyType != -1)
                                            {
                                                info1.WidgetSize += 30;
                                            }
                                            if (info1.GetMoney)
                                            {
                                                info1.WidgetSize += 55;
                                            }
                                        }
                                    }
                                }

                                if (windows != null)
                                {
                                    CallBackFunction(windows, () =>
                                    {
                                        windows.SendMessage("ReplayFloorSuccess", SendMessageOptions.DontRequireReceiver);
                                    }, "ReplayFloorSuccess");
                                }
                            }
                            else
                            {
                                // Notice-card path. Layers go to the shared
                                // tempNoticeUsedCardDetailInfo.tempNoticeInfo that case "69" sets
                                // up, with an empty userId and no duplicate check. The height is
                                // then recomputed once and the same 30 and 55 additions apply.
                                reply = CardDetailInfoManager.sInstance.tempNoticeUsedCardDetailInfo.tempNoticeInfo;
                                for (int i = 0, count = temparray.Count; i < count; i++)
                                {
                                    reply.info.Add(Factory.CreateReplyLayerInfo(temparray[i] as Hashtable, string.Empty));
                                }
                                reply.WidgetSize = Factory.GetCellHeigth(reply, string.Empty);
                                if (reply.replyType != -1)
                                {
                                    reply.WidgetSize += 30;
                                }
                                if (reply.GetMoney)
                                {
                                    reply.WidgetSize += 55;
                                }
                                if (windows != null)
                                {
                                    CallBackFunction(windows, () =>
                                    {
                                        windows.SendMessage("ReplayFloorSuccess", SendMessageOptions.DontRequireReceiver);
                                    }, "ReplayFloorSuccess");
                                }
                            }
                        }
                        else
                        {
                            // An empty page sends NoMore, which differs from the NoMoreInfo used
                            // elsewhere.
                            if (windows != null)
                            {
                                CallBackFunction(windows, () =>
                                {
                                    windows.SendMessage("NoMore", SendMessageOptions.DontRequireReceiver);
                                }, "NoMore");
                            }
                        }
                    }
                    else
                    {
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("ReplayFloorFail", SendMessageOptions.DontRequireReceiver);
                            }, "ReplayFloorFail");
                        }
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("ReplayFloorFail", SendMessageOptions.DontRequireReceiver);
                        }, "ReplayFloorFail");
                    }
                }
                break;
            case "63":
                if (code == "0")
                {
                    // sys is read before data because the total below adds it. Example: sys 2 and
                    // data 5 give noticeNumber 7. Without sys, the previous noticeSysNumber is
                    // used. Non-zero codes send nothing.
                    if (Factory.OwnValue(data, "sys"))
                    {
                        MyUserInfoManager.sInstance.noticeSysNumber = Factory.GetInfo(data, "sys").GetImageWOrH();
                    }
                    if (Factory.OwnValue(data, "data"))
                    {
                        MyUserInfoManager.sInstance.noticeNumber = MyUserInfoManager.sInstance.noticeSysNumber+Factory.GetInfo(data, "data").GetImageWOrH();//提醒消息
                    }
                    if (Factory.OwnValue(data, "box"))
                    {
                        // "box", when present, updates the box state the same way the login case
                        // does.
                        BoxOpenManager.SetBoxState(Factory.GetInfo(data,"box"));
                    }
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetNoticeInfoSuccess", SendMessageOptions.DontRequireReceiver);
                        }, "GetNoticeInfoSuccess");
                    }
                }
                break;
            // Page of notices merged as in case "20". The message depends on the request's id and
            // the page size.
            case "64":
                if (code == "0")
                {
                    if (Factory.OwnValue(data, "data"))
                    {
                        temparray = data["data"] as ArrayList;
                        int count = temparray.Count;
                        for (int i = 0; i < count; i++)
                        {
                            tempHashtable = temparray[i] as Hashtable;
                            tmpNoticeInfoClass = MyUserInfoManager.sInstance.GetNoticeInfoFromList(tempHashtable["id"].ToString());
                            if (tmpNoticeInfoClass == null)
                            {
                                tmpNoticeInfoClass = Factory.CreateNoticeInfo(null, tempHashtable);
                                if (tmpNoticeInfoClass != null)
                                {
                                    MyUserInfoManager.sInstance.noticeList.Add(tmpNoticeInfoClass);
                                }
                            }
                            else
                            {
                                tmpNoticeInfoClass = Factory.CreateNoticeInfo(tmpNoticeInfoClass, tempHashtable);
                            }
                        }
                        if (windows != null)
                        {
                            // An empty request id sends "0" even for an empty page. Otherwise an
                            // empty page sends NoMoreInfo and a non-empty one "1". postData must
                            // hold "id" whenever windows is given.
                            if (postData["id"] == string.Empty)
                            {
                                CallBackFunction(windows, () =>
                                {
                                    windows.SendMessage("GetNoticeListSuccess", "0", SendMessageOptions.DontRequireReceiver);
                                }, "GetNoticeListSuccess", "0");
                            }
                            else if (count == 0)
                            {
                                CallBackFunction(windows, () =>
                                {
                                    windows.SendMessage("NoMoreInfo", SendMessageOptions.DontRequireReceiver);
                                }, "NoMoreInfo");
                            }
                            else
                            {
                                CallBackFunction(windows, () =>
                                {
                                    windows.SendMessage("GetNoticeListSuccess", "1", SendMessageOptions.DontRequireReceiver);
                                }, "GetNoticeListSuccess", "1");
                            }
                        }
                    }
                    else
                    {
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("GetNoticeListFail", SendMessageOptions.DontRequireReceiver);
                            }, "GetNoticeListFail");
                        }
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetNoticeListFail", SendMessageOptions.DontRequireReceiver);
                        }, "GetNoticeListFail");
                    }
                }
                break;
            // Like case "64", but merged into cardNoticeList through GetCardNoticeInfoFromList. No
            // message is sent when the request lacks "id".
            case "65":
                if (code == "0")
                {
                    if (Factory.OwnValue(data, "data"))
                    {
                        temparray = data["data"] as ArrayList;
                        int count = temparray.Count;
                        for (int i = 0; i < count; i++)
                        {
                            tempHashtable = temparray[i] as Hashtable;
                            tmpNoticeInfoClass = MyUserInfoManager.sInstance.GetCardNoticeInfoFromList(tempHashtable["id"].ToString());
                            if (tmpNoticeInfoClass == null)
                            {
                                tmpNoticeInfoClass = Factory.CreateNoticeInfo(null, tempHashtable);
                                if (tmpNoticeInfoClass != null)
                                {
                                    MyUserInfoManager.sInstance.cardNoticeList.Add(tmpNoticeInfoClass);
                                }
                            }
                            else
                            {
                                tmpNoticeInfoClass = Factory.CreateNoticeInfo(tmpNoticeInfoClass, tempHashtable);
                            }
                        }
                        if (windows != null && (postData.ContainsKey("id")))
                        {
                            if (postData["id"] == string.Empty)
                            {
                                CallBackFunction(windows, () =>
                                {
                                    windows.SendMessage("GetNoticeListSuccess", "0", SendMessageOptions.DontRequireReceiver);
                                }, "GetNoticeListSuccess", "0");
                            }
                            else if (count == 0)
                            {
                                CallBackFunction(windows, () =>
                                {
                                    windows.SendMessage("NoMoreInfo", SendMessageOptions.DontRequireReceiver);
                                }, "NoMoreInfo");
                            }
                            else
                            {
                                CallBackFunction(windows, () =>
                                {
                                    windows.SendMessage("GetNoticeListSuccess", "1", SendMessageOptions.DontRequireReceiver);
                                }, "GetNoticeListSuccess", "1");
                            }
                        }
                    }
                    else
                    {
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("GetNoticeListFail", SendMessageOptions.DontRequireReceiver);
                            }, "GetNoticeListFail");
                        }
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetNoticeListFail", SendMessageOptions.DontRequireReceiver);
                        }, "GetNoticeListFail");
                    }
                }
                break;
            // Stored contact details. name, address and number of AllTempData.tempTrueInfo are
            // filled from na, addr and phone.
            case "66":
                if (code == "0")
                {
                    tempHashtable = data["data"] as Hashtable;
                    AllTempData.sInstance.tempTrueInfo.name = Factory.GetInfo(tempHashtable, "na");
                    AllTempData.sInstance.tempTrueInfo.address = Factory.GetInfo(tempHashtable, "addr");
                    AllTempData.sInstance.tempTrueInfo.number = Factory.GetInfo(tempHashtable, "phone");
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetInfoSuccess", SendMessageOptions.DontRequireReceiver);
                        }, "GetInfoSuccess");
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetInfoFail", SendMessageOptions.DontRequireReceiver);
                        }, "GetInfoFail");
                    }
                }
                break;
            // Same handling as case "60": money from data on codes "0" and "1", RewardFail
            // otherwise.
            case "67":
                if (code == "0")
                {
                    tempString = data["data"].ToString();
                    MyUserInfoManager.sInstance.moneyNumber = tempString.GetImageWOrH();
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("RewardSuccess", SendMessageOptions.DontRequireReceiver);
                        }, "RewardSuccess");
                    }
                }
                else if (code == "1")
                {
                    tempString = data["data"].ToString();
                    MyUserInfoManager.sInstance.moneyNumber = tempString.GetImageWOrH();
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("RewardNoMoney", SendMessageOptions.DontRequireReceiver);
                        }, "RewardNoMoney");
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("RewardFail", SendMessageOptions.DontRequireReceiver);
                        }, "RewardFail");
                    }
                }
                break;
            // Store check. Codes "0" and "-2" clear nowCheck, with or without a window, and send
            // StoreCheckOver when there is one.
            case "68":
                if (code == "0")
                {
                    if (windows != null)
                    {
                        AllTempData.sInstance.nowCheck = false;
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("StoreCheckOver", SendMessageOptions.DontRequireReceiver);
                        }, "StoreCheckOver");
                    }
                    else
                    {
                        AllTempData.sInstance.nowCheck = false;
                    }
                }
                else if (code == "-2")
                {
                    if (windows != null)
                    {
                        AllTempData.sInstance.nowCheck = false;
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("StoreCheckOver", SendMessageOptions.DontRequireReceiver);
                        }, "StoreCheckOver");
                    }
                    else
                    {
                        AllTempData.sInstance.nowCheck = false;
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        // Any other code sets nowCheck only when a window is present and then
                        // sends NowStoreCheck. With no window, nowCheck stays as it was.
                        AllTempData.sInstance.nowCheck = true;
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("NowStoreCheck", SendMessageOptions.DontRequireReceiver);
                        }, "NowStoreCheck");
                    }
                }
                break;
            // Single floor for a notice. The shared tempNoticeUsedCardDetailInfo is created if
            // null, given analysisData "cardId" as id, and its tempNoticeInfo is created if null.
            case "69":
                if (code == "0")
                {
                    if (Factory.OwnValue(data, "data") && Factory.OwnValue(analysisData,"cardId"))
                    {
                        if (CardDetailInfoManager.sInstance.tempNoticeUsedCardDetailInfo == null)
                        {
                            CardDetailInfoManager.sInstance.tempNoticeUsedCardDetailInfo = new NoticeUsedCardDetailInfo();
                        }
                        CardDetailInfoManager.sInstance.tempNoticeUsedCardDetailInfo.id = analysisData["cardId"];
                        if (CardDetailInfoManager.sInstance.tempNoticeUsedCardDetailInfo.tempNoticeInfo == null)
                        {
                            CardDetailInfoManager.sInstance.tempNoticeUsedCardDetailInfo.tempNoticeInfo = new ReplyInfoClass();
                        }
                        tempHashtable = data["data"] as Hashtable;
                        // authorId comes from "puid". Factory.CreateReplyFloorInfo then fills
                        // tempNoticeInfo in place, with the card id and that author; its return
                        // value is not kept.
                        CardDetailInfoManager.sInstance.tempNoticeUsedCardDetailInfo.authorId = Factory.GetInfo(tempHashtable, "puid");
                        Factory.CreateReplyFloorInfo(CardDetailInfoManager.sInstance.tempNoticeUsedCardDetailInfo.tempNoticeInfo, 
                            tempHashtable, 
                            CardDetailInfoManager.sInstance.tempNoticeUsedCardDetailInfo.id,
                            string.Empty,
                            CardDetailInfoManager.sInstance.tempNoticeUsedCardDetailInfo.authorId);
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("ReplayFloorSuccess", SendMessageOptions.DontRequireReceiver);
                            }, "ReplayFloorSuccess");
                        }
                    }
                    else
                    {
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("ReplayFloorFail", SendMessageOptions.DontRequireReceiver);
                            }, "ReplayFloorFail");
                        }
                    }
                }
                else if(code == "5")
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("CardByDelete", SendMessageOptions.DontRequireReceiver);
                        }, "CardByDelete");
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("ReplayFloorFail", SendMessageOptions.DontRequireReceiver);
                        }, "ReplayFloorFail");
                    }
                }
                break;
            case "71":
                if (code == "0")
                {
                    // Floors of a chapter. analysisData "chapterId" must be cached in
                    // StoryChapterList and data must be present.
                    if (Factory.OwnValue(analysisData, "chapterId") && CardDetailInfoManager.sInstance.StoryChapterList.ContainsKey(analysisData["chapterId"]) && Factory.OwnValue(data, "data"))
                    {
                        tempString = analysisData["chapterId"];
                        // tl and tn update pTitle and talkNumber before the floors are built, so
                        // the floors below receive the new title.
                        if (Factory.OwnValue(data, "tl"))
                        {
                            CardDetailInfoManager.sInstance.StoryChapterList[tempString].pTitle = Factory.GetInfo(data, "tl");
                        }
                        if (Factory.OwnValue(data, "tn"))
                        {
                            CardDetailInfoManager.sInstance.StoryChapterList[tempString].talkNumber = Factory.GetInfo(data, "tn");
                        }
                        temparray = data["data"] as ArrayList;
                        int count = temparray.Count;
                        if (count == 0)
                        {
                            if (windows != null)
                            {
                                CallBackFunction(windows, () =>
                                {
                                    windows.SendMessage("GetFloorInfoNoMore", SendMessageOptions.DontRequireReceiver);
                                }, "GetFloorInfoNoMore");
                            }
                        }
                        else
                        {

                            for (int i = 0; i < count; i++)
                            {
                                // Floors are appended with the chapter's pId, pTitle and authorId
                                // and a trailing false, with no duplicate check.
                                CardDetailInfoManager.sInstance.StoryChapterList[tempString].floorList.Add(
                                    Factory.CreateReplyFloorInfo(null,
                                    temparray[i] as Hashtable, 
                                    CardDetailInfoManager.sInstance.StoryChapterList[tempString].pId,
                                    CardDetailInfoManager.sInstance.StoryChapterList[tempString].pTitle,
                                    CardDetailInfoManager.sInstance.StoryChapterList[tempString].authorId,
                                    false));
                            }

                            if (windows != null)
                            {
                                CallBackFunction(windows, () =>
                                {
                                    windows.SendMessage("GetFloorInfoSuccess", SendMessageOptions.DontRequireReceiver);
                                }, "GetFloorInfoSuccess");
                            }
                        }
                    }
                    else
                    {
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("GetFloorInfoFail", SendMessageOptions.DontRequireReceiver);
                            }, "GetFloorInfoFail");
                        }
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetFloorInfoFail", SendMessageOptions.DontRequireReceiver);
                        }, "GetFloorInfoFail");
                    }
                }
                break;
            // Delete a chapter floor. Only the first floor with the request's id is removed, and
            // the loop stops there.
            case "73":
                if (code == "0")
                {
                    if (Factory.OwnValue(postData, "id") && Factory.OwnValue(analysisData, "chapterId"))
                    {
                        if (CardDetailInfoManager.sInstance.StoryChapterList.ContainsKey(analysisData["chapterId"]))
                        {
                            tmpStoryToCard = CardDetailInfoManager.sInstance.StoryChapterList[analysisData["chapterId"]];
                            tempString = postData["id"].ToString();
                            int count = tmpStoryToCard.floorList.Count;
                            for (int i = 0; i < count; i++)
                            {
                                if (tmpStoryToCard.floorList[i].id == tempString)
                                {
                                    tmpStoryToCard.floorList.Remove(tmpStoryToCard.floorList[i]);
                                    break;
                                }
                            }
                        }
                        // DeleteReplySuccess is sent even when the chapter is not cached.
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("DeleteReplySuccess", SendMessageOptions.DontRequireReceiver);
                            }, "DeleteReplySuccess");
                        }
                    }
                    else
                    {
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("DeleteReplyFail", SendMessageOptions.DontRequireReceiver);
                            }, "DeleteReplyFail");
                        }
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("DeleteReplyFail", SendMessageOptions.DontRequireReceiver);
                        }, "DeleteReplyFail");
                    }
                }
                break;
            // Same retry scheme as case "57", except TryCheckPay receives "1" in place of "0".
            case "75":
                if (code == "0")
                {
                    AllTempData.sInstance.payCount = 0;
                    MyUserInfoManager.sInstance.moneyNumber = data["data"].ToString().GetImageWOrH();//现有货币
                    MyUserInfoManager.sInstance.CheckUpLvInfo(Factory.GetInfo(data, "pay"));
                    if (WindowManager.sInstance.nowTipWindow != null && WindowManager.sInstance.nowTipWindow.GetComponent<BuyWindowController>() != null)
                    {
                        WindowManager.sInstance.nowTipWindow.GetComponent<BuyWindowController>().RechargeSuccess();
                    }
                }
                else
                {
                    if (AllTempData.sInstance.payCount >= 6)
                    {
                        AllTempData.sInstance.payCount = 0;
                        if (WindowManager.sInstance.nowTipWindow != null && WindowManager.sInstance.nowTipWindow.GetComponent<BuyWindowController>() != null)
                        {
                            WindowManager.sInstance.nowTipWindow.GetComponent<BuyWindowController>().RechargeFail();
                        }
                    }
                    else
                    {
                        AllTempData.sInstance.payCount++;
                        //此时检查一下银联交易结果 已成功则不再弹出失败
                        if (Factory.OwnValue(postData, "payId"))
                        {
                            CoroutineProvider.sInstance.TryCheckPay(postData["payId"], "1");
                        }
                    }
                }
                break;
            // Pending payment sweep. data must be an array; each entry with cd "0" has its saved
            // pay record removed by id. No message is sent.
            case "76":
                if (code == "0")
                {
                    temparray = data["data"] as ArrayList;
                    MyUserInfoManager.sInstance.CheckUpLvInfo(Factory.GetInfo(data, "pay"));

                    int count = temparray.Count;
                    for (int i = 0; i < count; i++)
                    {
                        tempHashtable = temparray[i] as Hashtable;
                        if (Factory.GetInfo(tempHashtable, "cd") == "0")
                        {
                            AllTempData.sInstance.RemovePaySaveInfo(Factory.GetInfo(tempHashtable, "id"));
                        }
                    }
                }
                break;
            // Speech check. Code "0" sends NoTalk with the data text as its argument, and any
            // other code sends CanTalk.
            case "77":
                if (code == "0")
                {
                    tempString = Factory.GetInfo(data,"data");
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("NoTalk", tempString, SendMessageOptions.DontRequireReceiver);
                        }, "NoTalk", tempString);
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("CanTalk", SendMessageOptions.DontRequireReceiver);
                        }, "CanTalk");
                    }
                }
                break;
            // Shows a tip through WindowManager with data as its only text, whether or not windows
            // was given. Other codes do nothing.
            case "78":
                if (code == "0")
                {
                    tempString = Factory.GetInfo(data, "data");
					WindowManager.sInstance.ShowTip(TipManagerState.No_Chick_Message, new List<string>() { tempString });
                }
                break;
            // Question pool. Questions are built into a local list first, and AskManager.askPool
            // is cleared and refilled only after that.
            case "79":
                if (code == "0")
                {
                    temparray = data["data"] as ArrayList;
                    AskManager.askPool.Clear();
                    List<AskInfoClass> askPool = new List<AskInfoClass>();
                    for (int i = 0, count = temparray.Count; i < count; i++)
                    { 
                        tmpAskInfo = Factory.GetAskInfo(temparray[i] as Hashtable);
                        askPool.Add(tmpAskInfo);
                    }
                    // url is optional, and shareUrl keeps its previous value when the reply leaves
                    // it out.
                    if(Factory.OwnValue(data,"url"))
                    {
                        AskManager.shareUrl = Factory.GetInfo(data, "url");
                    }
                    // The pool is refilled in the order given by ToolScript.GetRandomChoose:
                    // ret[i] is the index of the question placed at position i, so ret must hold
                    // at least askPool.Count indexes, each within range.
                    List<int> ret = ToolScript.GetRandomChoose(askPool.Count);
                    for (int i = 0, count = askPool.Count; i < count; i++)
                    {
                        AskManager.askPool.Add(askPool[ret[i]]);
                    }
					if (windows != null)
					{
						CallBackFunction(windows, () =>
						{
							windows.SendMessage("GetAskInfoSuccess", SendMessageOptions.DontRequireReceiver);
						}, "GetAskInfoSuccess");
					}

				}
				else
				{
					if (windows != null)
					{
						CallBackFunction(windows, () =>
						{
							windows.SendMessage("GetAskInfoFail", SendMessageOptions.DontRequireReceiver);
						}, "GetAskInfoFail");
					}
				}
                break;
            case "81":
                if (code == "0")
                {
                    // NewLineList is cleared before the loop. Each line is then looked up by id
                    // with WordMapManager.OwnStoryLineNew and either created and appended or
                    // passed to the factory with the found object. Case "111" has the same body.
                    WordMapManager.NewLineList.Clear();
                    temparray = data["data"] as ArrayList;
                    for (int i = 0, count = temparray.Count; i < count; i++)
                    {
                        tempHashtable = temparray[i] as Hashtable;
                        tempString = Factory.GetInfo(tempHashtable, "id");
                        NewStoryLine = WordMapManager.OwnStoryLineNew(tempString);
                        if (NewStoryLine == null)
                        {
                            NewStoryLine = Factory.CreateStoryLineInfoNew(null, tempHashtable);
                            WordMapManager.NewLineList.Add(NewStoryLine);
                        }
                        else
                        {
                            NewStoryLine = Factory.CreateStoryLineInfoNew(NewStoryLine, tempHashtable);
                        }
                    }
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetSeasonListSuccess", SendMessageOptions.DontRequireReceiver);
                        }, "GetSeasonListSuccess");
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetSeasonListFail", SendMessageOptions.DontRequireReceiver);
                        }, "GetSeasonListFail");
                    }
                }
                break;
            // Forum flags. For each entry with an id, an empty ForumInfoClass is created when that
            // forum is not in forumList yet.
            case "82":
                if (code == "0")
                {
                    temparray = data["data"] as ArrayList;
                    for (int i = 0, count = temparray.Count; i < count; i++)
                    {
                        tempHashtable = temparray[i] as Hashtable;
                        if (Factory.OwnValue(tempHashtable, "id"))
                        {
                            tempString = Factory.GetInfo(tempHashtable, "id");
                            if (!ForumManager.sInstance.forumList.ContainsKey(tempString))
                            {
                                ForumInfoClass fic = new ForumInfoClass();
                                ForumManager.sInstance.forumList.Add(tempString, fic);
                            }
                            // cn "0" sets ownNewCard to false, and any other value sets it to
                            // true.
                            ForumManager.sInstance.forumList[tempString].ownNewCard = Factory.GetInfo(tempHashtable, "cn") == "0" ? false : true;
                        }
                    }
                }
                break;
            // Config downloads. Only entries whose sta is "1" are queued, with their url and md5.
            case "83":
                if (code == "0")
                {
                    if (Factory.OwnValue(data, "data"))
                    {
                        temparray = data["data"] as ArrayList;
                        for (int i = 0, count = temparray.Count; i < count; i++)
                        {
                            tempHashtable = temparray[i] as Hashtable;
                            if (Factory.GetInfo(tempHashtable, "sta") == "1")
                            {
                                DownloadConfigInfoClass cfci = new DownloadConfigInfoClass();
                                cfci.url = Factory.GetInfo(tempHashtable, "ul");
                                cfci.md5 = Factory.GetInfo(tempHashtable, "m5");
                                // id picks the download and target paths from AllTempData, "0" to
                                // "5". An unknown id leaves both paths unset, but the entry is
                                // still queued if it has a url; an empty url is never queued.
                                switch (Factory.GetInfo(tempHashtable, "id"))
                                {
                                    case "0":
                                        cfci.downloadPath = AllTempData.sInstance.adConfigDownloadPath;
                                        cfci.targetPath = AllTempData.sInstance.adConfigPath;
                                        break;
                                    case "1":
                                        cfci.downloadPath = AllTempData.sInstance.quicklyConfigDownloadPath;
                                        cfci.targetPath = AllTempData.sInstance.quicklyConfigPath;
                                        break;
                                    case "2":
                                        cfci.downloadPath = AllTempData.sInstance.shareImageConfigDownloadPath;
                                        cfci.targetPath = AllTempData.sInstance.shareImageConfigPath;
                                        break;
                                    case "3":
                                        cfci.downloadPath = AllTempData.sInstance.BeginLittelStoryConfigDownloadPath;
                                        cfci.targetPath = AllTempData.sInstance.BeginLittelStoryConfigPath;
                                        break;
                                    case "4":
                                        cfci.downloadPath = AllTempData.sInstance.HeadAndOutLineConfigDownloadPath;
                                        cfci.targetPath = AllTempData.sInstance.HeadAndOutLineConfigPath;
                                        break;
                                    case "5":
                                        cfci.downloadPath = AllTempData.sInstance.GameBaseConfigDownloadPath;
                                        cfci.targetPath = AllTempData.sInstance.GameBaseConfigPath;
                                        break;
                                }
                                if (!string.IsNullOrEmpty(cfci.url))
                                {
                                    ToolScript.AddConfigInfoToDownloadList(cfci);
                                }
                            }
                            else if (Factory.GetInfo(tempHashtable, "id") == "3")
                            {
                                // An entry whose sta is not "1" and whose id is "3" calls
                                // BeginLittelStoryManager.SetUpdateTexture.
                                BeginLittelStoryManager.SetUpdateTexture();
                            }
                        }
                    }
                }
                break;
            case "84":
                if (code == "0")
                {
                    tempHashtable = data["data"] as Hashtable;
                    if (Factory.OwnValue(tempHashtable, "ad"))
                    {

                        // Each section is cleared and refilled only when its key is present, so
                        // sections the reply leaves out keep their previous items.
                        RecommendHotManager.adList.Clear();
                        temparray = tempHashtable["ad"] as ArrayList;
                        for (int i = 0, count = temparray.Count; i < count; i++)
                        {
                            Hashtable thread = temparray[i] as Hashtable;
                            tmpBannerAdInfo = new RecommendHotInfoClass();
                            tmpBannerAdInfo.url = Factory.GetInfo(thread, "img");
                            tempString = Factory.GetInfo(thread, "sid");
                            // sid holds an open type and an optional value joined by '_'. Only the
                            // first '_' divides them, so the value may hold more underscores.
                            // Example: "3_ab_c" gives openType "3" and openValue "ab_c"; "3" alone
                            // sets openType and leaves openValue unset.
                            string[] tempStringarray = tempString.Split('_');
							if (tempStringarray.Length == 1)
							{
								tmpBannerAdInfo.openType = tempStringarray[0];
							}
							else
							{
								tmpBannerAdInfo.openType = tempStringarray[0];
                            	tmpBannerAdInfo.openValue = tempString.Substring((tempStringarray[0] + "_").Length, tempString.Length - (tempStringarray[0] + "_").Length);
						 	}
                            tmpBannerAdInfo.reBackinfo = Factory.GetInfo(thread, "id");
                            RecommendHotManager.adList.Add(tmpBannerAdInfo);
                        }
                    }
                    if (Factory.OwnValue(tempHashtable, "woh1"))
                    {

                        RecommendHotManager.officeList.Clear();
                        temparray = tempHashtable["woh1"] as ArrayList;
                        for (int i = 0, count = temparray.Count; i < count; i++)
                        {
                            Hashtable thread = temparray[i] as Hashtable;
                            tmpOfficeInfo = new RecommendHotInfoClass();
							// In this section ty gives openType, and sid serves as both openValue
							// and reBackinfo.
							tmpOfficeInfo.openType = Factory.GetInfo(thread,"ty");
							tmpOfficeInfo.url = Factory.GetInfo(thread,"img");
							tmpOfficeInfo.openValue = Factory.GetInfo(thread,"sid");
							tmpOfficeInfo.text = Factory.GetInfo(thread,"tx");
                            tmpOfficeInfo.reBackinfo = Factory.GetInfo(thread, "sid");
							RecommendHotManager.officeList.Add(tmpOfficeInfo);
                        }
                    }
                    if (Factory.OwnValue(tempHashtable, "com"))
                    {
						RecommendHotManager.storyList.Clear();
                        temparray = tempHashtable["com"] as ArrayList;
                        for (int i = 0, count = temparray.Count; i < count; i++)
                        {
                            Hashtable thread = temparray[i] as Hashtable;
                            tmpStoryInfoClass = new RecommendHotInfoClass();
                            tmpStoryInfoClass.url = Factory.GetInfo(thread, "img");
                            tmpStoryInfoClass.id = Factory.GetInfo(thread, "sid");
                            tmpStoryInfoClass.text = Factory.GetInfo(thread, "tx");
                            tmpStoryInfoClass.number = Factory.GetInfo(thread, "st");
                            RecommendHotManager.storyList.Add(tmpStoryInfoClass);
                        }
                    }
                    // p1, p2 and p3 update the fixed author, set and news entries field by field.
                    // A value that is not an object is skipped.
                    if (Factory.OwnValue(tempHashtable, "p1"))
                    {

                        hTask = tempHashtable["p1"] as Hashtable;
                        if (hTask != null)
                        {

                            RecommendHotManager.author.url = Factory.GetInfo(hTask, "img");
                            RecommendHotManager.author.id = Factory.GetInfo(hTask, "sid");
							RecommendHotManager.author.text = Factory.GetInfo(hTask,"tx");
                            RecommendHotManager.author.reBackinfo = Factory.GetInfo(hTask, "id");
                        }
                    }
                    if (Factory.OwnValue(tempHashtable, "p2"))
                    {

                        hTask = tempHashtable["p2"] as Hashtable;
                        if (hTask != null)
                        {

                            RecommendHotManager.set.url = Factory.GetInfo(hTask, "img");
                            RecommendHotManager.set.id = Factory.GetInfo(hTask, "sid");
							RecommendHotManager.set.text = Factory.GetInfo(hTask,"tx");
                            RecommendHotManager.set.reBackinfo = Factory.GetInfo(hTask, "id");
                        }
                    }
                    if (Factory.OwnValue(tempHashtable, "p3"))
                    {

                        hTask = tempHashtable["p3"] as Hashtable;
                        if (hTask != null)
                        {

                            RecommendHotManager.news.url = Factory.GetInfo(hTask, "img");
                            RecommendHotManager.news.id = Factory.GetInfo(hTask, "sid");
							RecommendHotManager.news.text = Factory.GetInfo(hTask,"tx");
                            RecommendHotManager.news.reBackinfo = Factory.GetInfo(hTask, "id");
                        }
                    }
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetHotInfoSuccess", SendMessageOptions.DontRequireReceiver);
                        }, "GetHotInfoSuccess");
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetHotInfoFail", SendMessageOptions.DontRequireReceiver);
                        }, "GetHotInfoFail");
                    }
                }
                break;
            case "86":
                if (code == "0")
                {
                    // Vote result. vid lists chosen option ids separated by ';'. When topic pid is
                    // cached with at least one floor, the first floor is marked voted, each option
                    // is refreshed, and the slider is set.
                    if (Factory.OwnValue(postData,"pid") && Factory.OwnValue(postData,"vid"))
                    {
                        string[] tmpValueId = Factory.GetInfo(postData, "vid").Split(';');
                        string tmpKeyId = Factory.GetInfo(postData, "pid");
                        if (CardDetailInfoManager.sInstance.TopicInfoList.ContainsKey(tmpKeyId) && CardDetailInfoManager.sInstance.TopicInfoList[tmpKeyId].replayList.Count > 0)
                        {
                            CardDetailInfoManager.sInstance.TopicInfoList[tmpKeyId].replayList[0].iWasVote = true;
                            for (int i = 0, count = tmpValueId.Length; i < count; i++)
                            {
                                CardDetailInfoManager.sInstance.TopicInfoList[tmpKeyId].replayList[0].RefreshVoteState(tmpValueId[i]);
                            }
                            CardDetailInfoManager.sInstance.TopicInfoList[tmpKeyId].replayList[0].SetSliderValue();
                            // With more than one option, WidgetSize and voteCellHeight are each
                            // reduced by 90. Example: vid "3;5" refreshes options 3 and 5 and
                            // takes 90 off both. VoteSuccess is sent either way.
                            if (tmpValueId.Length > 1)
                            {
                                CardDetailInfoManager.sInstance.TopicInfoList[tmpKeyId].replayList[0].WidgetSize -= 90;
                                CardDetailInfoManager.sInstance.TopicInfoList[tmpKeyId].replayList[0].voteCellHeight -= 90;
                            }
                        }
                    }
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("VoteSuccess", SendMessageOptions.DontRequireReceiver);
                        }, "VoteSuccess");
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("VoteFail", SendMessageOptions.DontRequireReceiver);
                        }, "VoteFail");
                    }
                }
                break;
            // Buy-card detail, stored in BuyCardInfoList under the request's id through
            // Factory.CreateBuyCardInfo.
            case "88":
                if (code == "0")
                {
                    if (Factory.OwnValue(data, "data"))
                    {
						if(Factory.OwnValue(postData,"id"))
						{
							tempHashtable = data["data"] as Hashtable;
							tempString = postData["id"];
							if (CardDetailInfoManager.sInstance.BuyCardInfoList.ContainsKey(tempString))
							{
								CardDetailInfoManager.sInstance.BuyCardInfoList[tempString] = Factory.CreateBuyCardInfo(CardDetailInfoManager.sInstance.BuyCardInfoList[tempString], tempHashtable, tempString);
							}
							else
							{
								CardDetailInfoManager.sInstance.BuyCardInfoList.Add(tempString, Factory.CreateBuyCardInfo(null, tempHashtable, tempString));
							}
							if (windows != null)
							{
								CallBackFunction(windows, () =>
								{
									windows.SendMessage("GetBuyCardInfoSuccess", SendMessageOptions.DontRequireReceiver);
								}, "GetBuyCardInfoSuccess");
							}
						}
						else
						{
							if (windows != null)
							{
								CallBackFunction(windows, () =>
								{
									windows.SendMessage("GetBuyCardInfoFail", SendMessageOptions.DontRequireReceiver);
								}, "GetBuyCardInfoFail");
							}
						}
                    }
                    else
                    {
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("GetBuyCardInfoFail", SendMessageOptions.DontRequireReceiver);
                            }, "GetBuyCardInfoFail");
                        }
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetBuyCardInfoFail", SendMessageOptions.DontRequireReceiver);
                        }, "GetBuyCardInfoFail");
                    }
                }
                break;
            // Join result with three outcomes: "0" JoinSuccess, "1" JoinFail, anything else
            // JoinNetFail. No state changes.
            case "89":
                if (code == "0")
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("JoinSuccess", SendMessageOptions.DontRequireReceiver);
                        }, "JoinSuccess");
                    }
                }
                else if (code == "1")
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("JoinFail", SendMessageOptions.DontRequireReceiver);
                        }, "JoinFail");
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("JoinNetFail", SendMessageOptions.DontRequireReceiver);
                        }, "JoinNetFail");
                    }
                }
                break;
            // Same store as case "88", keyed by the request's pid.
            case "90":
                if (code == "0")
                {
                    if (Factory.OwnValue(data, "data"))
                    {
                        if (Factory.OwnValue(postData,"pid"))
                        {
                            tempHashtable = data["data"] as Hashtable;
                            tempString = postData["pid"];
                            if (CardDetailInfoManager.sInstance.BuyCardInfoList.ContainsKey(tempString))
                            {
                                CardDetailInfoManager.sInstance.BuyCardInfoList[tempString] = Factory.CreateBuyCardInfo(CardDetailInfoManager.sInstance.BuyCardInfoList[tempString], tempHashtable, tempString);
                            }
                            else
                            {
                                CardDetailInfoManager.sInstance.BuyCardInfoList.Add(tempString, Factory.CreateBuyCardInfo(null, tempHashtable, tempString));
                            }
                            if (windows != null)
                            {
                                CallBackFunction(windows, () =>
                                {
                                    windows.SendMessage("RefreshBuyCardInfoSuccess", SendMessageOptions.DontRequireReceiver);
                                }, "RefreshBuyCardInfoSuccess");
                            }
                        }
                        else
                        {
                            if (windows != null)
                            {
                                CallBackFunction(windows, () =>
                                {
                                    windows.SendMessage("RefreshBuyCardInfoFail", SendMessageOptions.DontRequireReceiver);
                                }, "RefreshBuyCardInfoFail");
                            }
                        }
                    }
                    else
                    {
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("RefreshBuyCardInfoFail", SendMessageOptions.DontRequireReceiver);
                            }, "RefreshBuyCardInfoFail");
                        }
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("RefreshBuyCardInfoFail", SendMessageOptions.DontRequireReceiver);
                        }, "RefreshBuyCardInfoFail");
                    }
                }
                break;
            // Pay items. Items are appended to the cached BuyCardInfoClass named by pid, and that
            // entry must already exist for anything to be stored.
            case "91":
                if (code == "0")
                {
                    if (Factory.OwnValue(data,"data"))
                    {
						if(Factory.OwnValue(postData,"pid"))
						{
							if(CardDetailInfoManager.sInstance.BuyCardInfoList.ContainsKey(postData["pid"]))
							{
								tmpBuyCardInfoClass = CardDetailInfoManager.sInstance.BuyCardInfoList[postData["pid"]];
								ArrayList payItemArray = data["data"] as ArrayList;
								for (int i = 0, count = payItemArray.Count; i < count; i++)
								{
									tempHashtable = payItemArray[i] as Hashtable;
									tmpItemInfo = Factory.CreateBuyCardItemInfo(tempHashtable);
									// Only an item added while payItemList is still empty gets
									// isFirst. Across pages, that means only the very first item
									// ever added is marked.
									if (tmpBuyCardInfoClass.payItemList.Count == 0)
									{
										tmpItemInfo.isFirst = true;
									}
									tmpBuyCardInfoClass.payItemList.Add(tmpItemInfo);
								}
								if (windows != null)
								{
									CallBackFunction(windows, () =>
									{
										// postData must hold "rid". Empty gives "0", otherwise
										// "1", followed by the separator and this page's item
										// count.
										if (postData["rid"] == string.Empty)
										{
											windows.SendMessage("RefreshInfoSuccess", "0" + AllTempData.sInstance.Separator + payItemArray.Count, SendMessageOptions.DontRequireReceiver);
										}
										else
										{
											windows.SendMessage("RefreshInfoSuccess", "1" + AllTempData.sInstance.Separator + payItemArray.Count, SendMessageOptions.DontRequireReceiver);
										}
									}, "RefreshInfoSuccess", (postData["rid"] == string.Empty ? "0" : "1") + AllTempData.sInstance.Separator + payItemArray.Count);
								}
							}
							else
							{
								if (windows != null)
								{
									CallBackFunction(windows, () =>
									{
										windows.SendMessage("RefreshInfoFail", SendMessageOptions.DontRequireReceiver);
									}, "RefreshInfoFail");
								}
							}
						}
						else
						{
							if (windows != null)
							{
								CallBackFunction(windows, () =>
								{
									windows.SendMessage("RefreshInfoFail", SendMessageOptions.DontRequireReceiver);
								}, "RefreshInfoFail");
							}
						}
                    }
                    else
                    {
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("RefreshInfoFail", SendMessageOptions.DontRequireReceiver);
                            }, "RefreshInfoFail");
                        }
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("RefreshInfoFail", SendMessageOptions.DontRequireReceiver);
                        }, "RefreshInfoFail");
                    }
                }
                break;
            // Payment parameters. The data text, out_trade_no and price are taken from the top
            // level of the reply, and each must be present.
            case "92":
                if (code == "0")
                {
                    tempString = data["data"].ToString();
                    AllTempData.sInstance.AliPayInfo = tempString;
                    AllTempData.sInstance.outTradeNo = data["out_trade_no"].ToString();
                    AllTempData.sInstance.Price = data["price"].ToString();
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("AliPayInfoSuccess", SendMessageOptions.DontRequireReceiver);
                        }, "AliPayInfoSuccess");
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("AliPayInfoFailed", SendMessageOptions.DontRequireReceiver);
                        }, "AliPayInfoFailed");
                    }
                }
                break;
            case "93":
                if (code == "0")
                {
					if(Factory.OwnValue(data,"data"))
					{
						temparray = data["data"] as ArrayList;
						for(int i=0,count =temparray.Count;i<count;i++)
						{
							tempHashtable = temparray[i] as Hashtable;
							uhi = Factory.CreateUserBaseInfo(null,tempHashtable);
							// Each author built by Factory.CreateUserBaseInfo is appended unless
							// the factory returns null.
							if(uhi != null)
							{
								// If the page's first author matches the first in a non-empty
								// hotAuthorList, the method returns at once. Nothing from this
								// page is added and no message is sent.
								if(i==0 && WordMapManager.hotAuthorList.Count>0 && uhi.uuId == WordMapManager.hotAuthorList[0].uuId)
								{
									return;
								}
								WordMapManager.hotAuthorList.Add(uhi);
							}
						}
						// An empty page sends GetHotAuthorNoMore, while code "0" with no data at
						// all sends GetHotAuthorSuccess.
						if(temparray.Count!=0)
						{
							if (windows != null)
							{
								CallBackFunction(windows, () =>
								{
									windows.SendMessage("GetHotAuthorSuccess", SendMessageOptions.DontRequireReceiver);
								}, "GetHotAuthorSuccess");
							}
						}
						else
						{
							if (windows != null)
							{
								CallBackFunction(windows, () =>
								{
									windows.SendMessage("GetHotAuthorNoMore", SendMessageOptions.DontRequireReceiver);
								}, "GetHotAuthorNoMore");
							}
						}
					}
					else
					{
						if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("GetHotAuthorSuccess", SendMessageOptions.DontRequireReceiver);
                            }, "GetHotAuthorSuccess");
                        }
					}
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetHotAuthorFail", SendMessageOptions.DontRequireReceiver);
                        }, "GetHotAuthorFail");
                    }
                }
                break;
            case "94":
                if (code == "0")
                {
                    // hotStoryList is cleared and refilled only when data is present, and entries
                    // for which Factory.GetHotStoryInfo returns null are skipped.
                    // GetHotStorySuccess is sent either way.
                    if (Factory.OwnValue(data, "data"))
					{
	                    temparray = data["data"] as ArrayList;
						WordMapManager.hotStoryList.Clear();
	                    for (int i = 0, count = temparray.Count; i < count; i++)
	                    {
	                        tempHashtable = temparray[i] as Hashtable;
	                        tmpInfo = Factory.GetHotStoryInfo(tempHashtable);
	                        if (tmpInfo != null)
	                        {
	                            WordMapManager.hotStoryList.Add(tmpInfo);
	                        }
	                    }
					}
			        if (windows != null)
					{
						CallBackFunction(windows, () =>
						{
							windows.SendMessage("GetHotStorySuccess", SendMessageOptions.DontRequireReceiver);
						}, "GetHotStorySuccess");
					}
				}
				else
				{
					if (windows != null)
					{
						CallBackFunction(windows, () =>
						{
							windows.SendMessage("GetHotStoryFail", SendMessageOptions.DontRequireReceiver);
						}, "GetHotStoryFail");
					}
				}
                break;
            // Like case "13", but 3 is passed to Factory.CreateUserSendCardDetailInfo and success
            // is reported as GetHistoryDetailInfoSuccess.
            case "95":
                if (code == "0")
                {
                    if (Factory.OwnValue(data, "data"))
                    {
                        tempHashtable = data["data"] as Hashtable;
						if (Factory.OwnValue(postData, "pId"))
                        {
							string cardId = postData["pId"].ToString();
							switch (tempHashtable["pTy"].ToString())
							{
								case "1":
								case "4":
								case "5": 
								case "8":
								case "10":
								case "11":
								case "13":
								case "14":
								case "16":
								{
									if (CardDetailInfoManager.sInstance.TopicInfoList.ContainsKey(cardId))
									{
										Factory.CreateUserSendCardDetailInfo(CardDetailInfoManager.sInstance.TopicInfoList[cardId],
											tempHashtable,
											cardId,
											3);
									}
									else
									{
										CardDetailInfoManager.sInstance.TopicInfoList.Add(cardId,
											Factory.CreateUserSendCardDetailInfo(null,
											tempHashtable,
											cardId, 3));
									}
								}
									break;
								default:
                                
									break;
							}
							if (windows != null)
							{
								CallBackFunction(windows, () =>
								{
									windows.SendMessage("GetHistoryDetailInfoSuccess", SendMessageOptions.DontRequireReceiver);
								}, "GetHistoryDetailInfoSuccess");
							}
						}
                        else
                        {
                            if (windows != null)
                            {
                                CallBackFunction(windows, () =>
                                {
                                    windows.SendMessage("GetDetailInfoFail", SendMessageOptions.DontRequireReceiver);
                                }, "GetDetailInfoFail");
                            }
                        }
                    }
                    else
                    {
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("GetDetailInfoFail", SendMessageOptions.DontRequireReceiver);
                            }, "GetDetailInfoFail");
                        }
                    }
                }
                else if(code == "5")
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("CardByDelete", SendMessageOptions.DontRequireReceiver);
                        }, "CardByDelete");
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetDetailInfoFail", SendMessageOptions.DontRequireReceiver);
                        }, "GetDetailInfoFail");
                    }
                }
                break;
            // Purchase result. gd and tt are read through Factory.GetInfo without presence checks
            // and overwrite money and tickets. Case "97" does the same with different messages.
            case "96":
                if (code == "0")
                {
                    tempHashtable = data["data"] as Hashtable;
                    MyUserInfoManager.sInstance.moneyNumber = Factory.GetInfo(tempHashtable, "gd").GetImageWOrH();//现有货币
                    MyUserInfoManager.sInstance.ticketNumber = Factory.GetInfo(tempHashtable, "tt").GetImageWOrH();//现有点券数
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("BuySuccess", SendMessageOptions.DontRequireReceiver);
                        }, "BuySuccess");
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("BuyFailed", SendMessageOptions.DontRequireReceiver);
                        }, "BuyFailed");
                    }
                }
                break;
            case "97":
                if (code == "0")
                {
                    tempHashtable = data["data"] as Hashtable;
                    MyUserInfoManager.sInstance.moneyNumber = Factory.GetInfo(tempHashtable, "gd").GetImageWOrH();//现有货币
                    MyUserInfoManager.sInstance.ticketNumber = Factory.GetInfo(tempHashtable, "tt").GetImageWOrH();//现有点券数
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("ChangeSuccess", SendMessageOptions.DontRequireReceiver);
                        }, "ChangeSuccess");
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("ChangeFailed", SendMessageOptions.DontRequireReceiver);
                        }, "ChangeFailed");
                    }
                }
                break;
            // Item detail keyed by the request's "gdid", created or refreshed through
            // Factory.CreateStoreItemInfo. Success is sent even without gdid. Case "99" is
            // identical apart from its messages.
            case "98":
                if (code == "0")
                {
                    tempHashtable = data["data"] as Hashtable;
                    if (Factory.OwnValue(postData, "gdid"))
                    {
						if(StoreManager.storeInfoDic.ContainsKey(postData["gdid"]))
						{
							StoreManager.storeInfoDic[postData["gdid"]] = Factory.CreateStoreItemInfo(StoreManager.storeInfoDic[postData["gdid"]], tempHashtable, postData["gdid"]);
						}
						else
						{
							StoreManager.storeInfoDic.Add(postData["gdid"], Factory.CreateStoreItemInfo(null, tempHashtable, postData["gdid"]));
						}
                    }
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetItemDetailSuccess", SendMessageOptions.DontRequireReceiver);
                        }, "GetItemDetailSuccess");
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetItemDetailFail", SendMessageOptions.DontRequireReceiver);
                        }, "GetItemDetailFail");
                    }
                }
                break;
            case "99":
                if (code == "0")
                {
                    tempHashtable = data["data"] as Hashtable;
                    if (Factory.OwnValue(postData, "gdid"))
                    {
						if (StoreManager.storeInfoDic.ContainsKey(postData["gdid"]))
						{
							StoreManager.storeInfoDic[postData["gdid"]] = Factory.CreateStoreItemInfo(StoreManager.storeInfoDic[postData["gdid"]], tempHashtable, postData["gdid"]);
						}
						else
						{
							StoreManager.storeInfoDic.Add(postData["gdid"], Factory.CreateStoreItemInfo(null, tempHashtable, postData["gdid"]));
						}
                    }
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetSomeItemDetailSuccess", SendMessageOptions.DontRequireReceiver);
                        }, "GetSomeItemDetailSuccess");
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetSomeItemDetailFail", SendMessageOptions.DontRequireReceiver);
                        }, "GetSomeItemDetailFail");
                    }
                }
                break;
            // Like case "43", but built through Factory.CreateStoryDetailInfoNew.
            case "105":
                if (code == "0")
                {
                    if (Factory.OwnValue(data, "data"))
                    {
                        if (Factory.OwnValue(postData,"id"))
                        {
						    tempString = postData["id"];
						    tempHashtable = data["data"] as Hashtable;
						    if (CardDetailInfoManager.sInstance.WorkList.ContainsKey(tempString))
						    {
							    CardDetailInfoManager.sInstance.WorkList[tempString] = Factory.CreateStoryDetailInfoNew(CardDetailInfoManager.sInstance.WorkList[tempString], tempHashtable, tempString);
						    }
						    else
						    {
							    CardDetailInfoManager.sInstance.WorkList.Add(tempString, Factory.CreateStoryDetailInfoNew(null, tempHashtable, tempString));
						    }
						    if (windows != null)
						    {
							    CallBackFunction(windows, () =>
							    {
								    windows.SendMessage("GetStoryInfoSuccess", SendMessageOptions.DontRequireReceiver);
							    }, "GetStoryInfoSuccess");
						    }
						}
						else
						{
							if (windows != null)
						    {
							    CallBackFunction(windows, () =>
							    {
								    windows.SendMessage("GetStoryInfoFail", SendMessageOptions.DontRequireReceiver);
							    }, "GetStoryInfoFail");
						    }
						}
                    }
                    else
                    {
                        if (windows != null)
                        {
                            CallBackFunction(windows, () =>
                            {
                                windows.SendMessage("GetStoryInfoFail", SendMessageOptions.DontRequireReceiver);
                            }, "GetStoryInfoFail");
                        }
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetStoryInfoFail", SendMessageOptions.DontRequireReceiver);
                        }, "GetStoryInfoFail");
                    }
                }
                break;
            case "106":
                if (code == "0")
                {
                    ArrayList prizeList;
                    tempHashtable = data["data"] as Hashtable;
                    // Open a box. Code "0" raises GetBoxOver and applies the optional end time,
                    // money and ticket counts.
                    BoxOpenManager.GetBoxOver = true;
                    if (Factory.OwnValue(tempHashtable, "tm"))
                    {
                        BoxOpenManager.SetOverTime(Factory.GetInfo(tempHashtable, "tm"));
                    }
                    if (Factory.OwnValue(tempHashtable, "gd"))
                    {
                        MyUserInfoManager.sInstance.moneyNumber = Factory.GetInfo(tempHashtable, "gd").GetImageWOrH();//现有货币
                    }
                    if (Factory.OwnValue(tempHashtable, "tt"))
                    {
                        MyUserInfoManager.sInstance.ticketNumber = Factory.GetInfo(tempHashtable, "tt").GetImageWOrH();//现有点券数
                    }
                    // PrizeManager.infoList is replaced by every "prop" entry, and "prop" must be
                    // an array. Kinds "4" and "5" set head or frame as in case "22", and SaveData
                    // runs once all prizes are handled.
                    PrizeManager.infoList.Clear();
                    prizeList = tempHashtable["prop"] as ArrayList;
                    for (int i = 0, count = prizeList.Count; i < count; i++)
                    {
                        Hashtable prizes = prizeList[i] as Hashtable;
                        PrizeManager.prizeInfo pi = new PrizeManager.prizeInfo();
                        pi.type = Factory.GetInfo(prizes, "kd");
                        pi.id = Factory.GetInfo(prizes, "id");
                        pi.name = Factory.GetInfo(prizes, "tx");
                        pi.number = Factory.GetInfo(prizes, "num");
                        switch (pi.type)
                        {
                            case "4":
                                if(ChangeUserBaseInfoManager.GetConfigAnimationHead(pi.id)!=null)
                                {
                                    MyUserInfoManager.sInstance.animationHeadId =  pi.id;
                                }
                            break;
                            case "5":
                                if (ChangeUserBaseInfoManager.GetConfigFrame(pi.id) != null)
                                {
                                    MyUserInfoManager.sInstance.outFrameId = pi.id;
                                }
                            break;
                        }
                        PrizeManager.infoList.Add(pi);
                    }
                    AllTempData.sInstance.SaveData();
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
							windows.SendMessage("OpenBoxSuccess", SendMessageOptions.DontRequireReceiver);
                        }, "OpenBoxSuccess");
                    }
                }
                else if (code == "2")
                {
                    if (windows != null)
                    {

                        // Code "2" records the box as over, applies the optional end time and
                        // saves. All of this happens only when windows is given.
                        tempHashtable = data["data"] as Hashtable;
                        BoxOpenManager.GetBoxOver = true;
                        if (Factory.OwnValue(tempHashtable, "tm"))
                        {
                            BoxOpenManager.SetOverTime(Factory.GetInfo(tempHashtable, "tm"));
                        }
                        AllTempData.sInstance.SaveData();
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("OpenBoxOvered", SendMessageOptions.DontRequireReceiver);
                        }, "OpenBoxOvered");
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("OpenBoxFail", SendMessageOptions.DontRequireReceiver);
                        }, "OpenBoxFail");
                    }
                }
				break;
			case "108":
				if(code == "0")
				{
					// Order list page. Each entry is appended to payCardOrderInfoList with type
					// "0", and case "109" uses storeOrderInfoList with "1". An empty page sends
					// NoMore.
					temparray = data["data"] as ArrayList;
					int count = temparray.Count;
					for (int i = 0; i < count; i++)
					{
						OrderManager.payCardOrderInfoList.Add(Factory.CreateOrderInfo(null, 
							temparray[i] as Hashtable,
							"0"));
					}
					if(count == 0)
					{
						if (windows != null)
	                    {
	                        CallBackFunction(windows, () =>
	                        {
								windows.SendMessage("NoMore", SendMessageOptions.DontRequireReceiver);
	                        }, "NoMore");
	                    }
					}
					else
					{
						if (windows != null)
	                    {
	                        CallBackFunction(windows, () =>
	                        {
								windows.SendMessage("GetOrderListSuccess", SendMessageOptions.DontRequireReceiver);
	                        }, "GetOrderListSuccess");
	                    }
					}
				}
				else
				{
					if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
							windows.SendMessage("GetOrderListFail", SendMessageOptions.DontRequireReceiver);
                        }, "GetOrderListFail");
                    }
				}
				break;
			case "109":
				if(code == "0")
				{
					temparray = data["data"] as ArrayList;
					int count = temparray.Count;
					for (int i = 0; i < count; i++)
					{
						OrderManager.storeOrderInfoList.Add(Factory.CreateOrderInfo(null, 
							temparray[i] as Hashtable,
							"1"));
					}
					if(count == 0)
					{
						if (windows != null)
	                    {
	                        CallBackFunction(windows, () =>
	                        {
								windows.SendMessage("NoMore", SendMessageOptions.DontRequireReceiver);
	                        }, "NoMore");
	                    }
					}
					else
					{
						if (windows != null)
	                    {
	                        CallBackFunction(windows, () =>
	                        {
								windows.SendMessage("GetStoreOrderListSuccess", SendMessageOptions.DontRequireReceiver);
	                        }, "GetStoreOrderListSuccess");
	                    }
					}
				}
				else
				{
					if (windows != null)
					{
						CallBackFunction(windows, () =>
						{
							windows.SendMessage("GetStoreOrderListFail", SendMessageOptions.DontRequireReceiver);
						}, "GetStoreOrderListFail");
					}
				}
				break;
			// Change result. No state changes; only the message depends on the code.
			case "110":
				if(code == "0")
				{
					if (windows != null)
					{
						CallBackFunction(windows, () =>
						{
							windows.SendMessage("ChangeSuccess", SendMessageOptions.DontRequireReceiver);
						}, "ChangeSuccess");
					}
				}
				else
				{
					if(windows != null)
					{
						CallBackFunction(windows, () =>
						{
							windows.SendMessage("ChangeFail", SendMessageOptions.DontRequireReceiver);
						}, "ChangeFail");
					}
				}
				break;
			case "111":
                if (code == "0")
                {
                    WordMapManager.NewLineList.Clear();
                    temparray = data["data"] as ArrayList;
                    for (int i = 0, count = temparray.Count; i < count; i++)
                    {
                        tempHashtable = temparray[i] as Hashtable;
                        tempString = Factory.GetInfo(tempHashtable, "id");
                        NewStoryLine = WordMapManager.OwnStoryLineNew(tempString);
                        if (NewStoryLine == null)
                        {
                            NewStoryLine = Factory.CreateStoryLineInfoNew(null, tempHashtable);
                            WordMapManager.NewLineList.Add(NewStoryLine);
                        }
                        else
                        {
                            NewStoryLine = Factory.CreateStoryLineInfoNew(NewStoryLine, tempHashtable);
                        }
                    }
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetSeasonListSuccess", SendMessageOptions.DontRequireReceiver);
                        }, "GetSeasonListSuccess");
                    }
                }
                else
                {
                    if (windows != null)
                    {
                        CallBackFunction(windows, () =>
                        {
                            windows.SendMessage("GetSeasonListFail", SendMessageOptions.DontRequireReceiver);
                        }, "GetSeasonListFail");
                    }
                }
				break;
			case "112":
				if(code == "0")
				{
					tempHashtable = data["data"] as Hashtable;
					// OrderManager.nowShowOrderInfo must be set before this reply arrives, because
					// its own type is passed back in and a null value throws. Case "113" is the
					// same.
					OrderManager.nowShowOrderInfo = Factory.CreateOrderInfo(OrderManager.nowShowOrderInfo, 
						tempHashtable, 
						OrderManager.nowShowOrderInfo.type);
					if(windows != null)
					{
						CallBackFunction(windows, () =>
						{
							windows.SendMessage("GetInfoSuccess", SendMessageOptions.DontRequireReceiver);
						}, "GetInfoSuccess");
					}
				}
				else
				{
					if(windows != null)
					{
						CallBackFunction(windows, () =>
						{
							windows.SendMessage("GetInfoFail", SendMessageOptions.DontRequireReceiver);
						}, "GetInfoFail");
					}
				}
				break;
			case "113":
				if(code == "0")
				{
					tempHashtable = data["data"] as Hashtable;
					OrderManager.nowShowOrderInfo = Factory.CreateOrderInfo(OrderManager.nowShowOrderInfo, 
						tempHashtable, 
						OrderManager.nowShowOrderInfo.type);
					if(windows != null)
					{
						CallBackFunction(windows, () =>
						{
							windows.SendMessage("GetInfoSuccess", SendMessageOptions.DontRequireReceiver);
						}, "GetInfoSuccess");
					}
				}
				else
				{
					if(windows != null)
					{
						CallBackFunction(windows, () =>
						{
							windows.SendMessage("GetInfoFail", SendMessageOptions.DontRequireReceiver);
						}, "GetInfoFail");
					}
				}
				break;
			case "114":
				if(code == "0")
				{
					tempHashtable = data["data"] as Hashtable;
					// "kd" must be an array. myOwnUserKind is replaced with its values in order,
					// with duplicates kept, while case "118" drops them.
					temparray = tempHashtable["kd"] as ArrayList;
					MyUserInfoManager.sInstance.myOwnUserKind.Clear();
					for (int i = 0, count = temparray.Count; i < count; i++)
					{
						MyUserInfoManager.sInstance.myOwnUserKind.Add(temparray[i].ToString());
					}
					if(windows != null)
					{
						CallBackFunction(windows, () =>
						{
							windows.SendMessage("GetInfoSuccess", SendMessageOptions.DontRequireReceiver);
						}, "GetInfoSuccess");
					}
				}
				else
				{
					if(windows != null)
					{
						CallBackFunction(windows, () =>
						{
							windows.SendMessage("GetInfoFail", SendMessageOptions.DontRequireReceiver);
						}, "GetInfoFail");
					}
				}
				break;
			case "115":
				if(code == "0")
				{
					if(Factory.OwnValue(data,"data"))
					{
						tempHashtable = data["data"] as Hashtable;
                        // Profile refresh like case "3". lv, gold, invSta and img are read
                        // directly and must be present; tt, imgVer, kd, ahd and fhd are optional.
                        MyUserInfoManager.sInstance.lv = tempHashtable["lv"].ToString();//用户等级
                        MyUserInfoManager.sInstance.moneyNumber = tempHashtable["gold"].ToString().GetImageWOrH();//现有货币
						if(Factory.OwnValue(tempHashtable,"tt"))
						{
							MyUserInfoManager.sInstance.ticketNumber = tempHashtable["tt"].ToString().GetImageWOrH();//现有点券数
						}
						if(Factory.OwnValue(tempHashtable,"imgVer"))
						{
							MyUserInfoManager.sInstance.headVersion = tempHashtable["imgVer"].ToString();
						}
						if(Factory.OwnValue(tempHashtable,"kd"))
						{
							MyUserInfoManager.sInstance.userKind = tempHashtable["kd"].ToString();
						}
						if(Factory.OwnValue(tempHashtable,"ahd"))
						{
							MyUserInfoManager.sInstance.animationHeadId = tempHashtable["ahd"].ToString();
						}
						if(Factory.OwnValue(tempHashtable,"fhd"))
						{
							MyUserInfoManager.sInstance.outFrameId = tempHashtable["fhd"].ToString();
						}
						//是否成为此圈用户
						MyUserInfoManager.sInstance.inviteState = tempHashtable["invSta"].ToString();//邀请码状态
                        MyUserInfoManager.sInstance.mainImage = tempHashtable["img"].ToString();
						MyUserInfoManager.sInstance.inviteCode = Factory.GetInfo(tempHashtable,"inv");//邀请码
						// nowShowId is overwritten on each call: aid when present, otherwise
						// empty.
						if(Factory.OwnValue(tempHashtable,"aid"))
						{
							NowActiveManager.nowShowId = Factory.GetInfo(tempHashtable,"aid");
						}
						else
						{
							NowActiveManager.nowShowId = string.Empty;
						}
						if(windows != null)
						{
							CallBackFunction(windows, () =>
							{
								windows.SendMessage("GetMyUserInfoSuccess", SendMessageOptions.DontRequireReceiver);
							}, "GetMyUserInfoSuccess");
						}
					}
					else
					{
						if(windows != null)
						{
							CallBackFunction(windows, () =>
							{
								windows.SendMessage("GetMyUserInfoFail", SendMessageOptions.DontRequireReceiver);
							}, "GetMyUserInfoFail");
						}
					}
				}
				else
				{
					if(windows != null)
					{
						CallBackFunction(windows, () =>
						{
							windows.SendMessage("GetMyUserInfoFail", SendMessageOptions.DontRequireReceiver);
						}, "GetMyUserInfoFail");
					}
				}
				break;
			case "116":
				if(code == "0")
				{
					if(Factory.OwnValue(data,"data"))
					{
						tempHashtable = data["data"] as Hashtable;
                        // Counters only. tip is read directly, sys is optional, and fri and fans
                        // go through Factory.GetInfo.
                        MyUserInfoManager.sInstance.noticeNumber = tempHashtable["tip"].ToString().GetImageWOrH();//提醒消息
                        if (Factory.OwnValue(tempHashtable, "sys"))
                        {
                            MyUserInfoManager.sInstance.noticeSysNumber = tempHashtable["sys"].ToString().GetImageWOrH();//举报
                        }
                        MyUserInfoManager.sInstance.CareNumber = Factory.GetInfo(tempHashtable, "fri").GetImageWOrH();//关注数
                        MyUserInfoManager.sInstance.FansNumber = Factory.GetInfo(tempHashtable, "fans").GetImageWOrH();//粉丝数
						if(windows != null)
						{
							CallBackFunction(windows, () =>
							{
								windows.SendMessage("GetMyUserInfoSuccess", SendMessageOptions.DontRequireReceiver);
							}, "GetMyUserInfoSuccess");
						}
					}
					else
					{
						if(windows != null)
						{
							CallBackFunction(windows, () =>
							{
								windows.SendMessage("GetMyUserInfoFail", SendMessageOptions.DontRequireReceiver);
							}, "GetMyUserInfoFail");
						}
					}
				}
				else
				{
					if(windows != null)
					{
						CallBackFunction(windows, () =>
						{
							windows.SendMessage("GetMyUserInfoFail", SendMessageOptions.DontRequireReceiver);
						}, "GetMyUserInfoFail");
					}
				}
				break;
			// Case "117" is accepted and ignored.
			case "117":
				break;
			case "118":
				// A request without "kd" takes the failure branch even on code "0".
				if(code == "0" && postData.ContainsKey("kd"))
				{
					temparray = data["data"] as ArrayList;
					// kd picks the list to replace: "4" animated head ids, "5" frame ids, "6" user
					// kinds. Each is cleared and refilled with duplicates dropped. "7" and any
					// other value change nothing but still send GetInfoSuccess.
					switch(postData["kd"])
					{
						case "4":
							MyUserInfoManager.sInstance.myOwnAnimationHeadIdList.Clear();
							for (int i = 0, count = temparray.Count; i < count; i++)
							{
								if(!MyUserInfoManager.sInstance.myOwnAnimationHeadIdList.Contains(temparray[i].ToString()))
								{
									MyUserInfoManager.sInstance.myOwnAnimationHeadIdList.Add(temparray[i].ToString());
								}
							}
							break;
						case "7":
							break;
						case "5":
							MyUserInfoManager.sInstance.myOwnFrameIdList.Clear();
							for (int i = 0, count = temparray.Count; i < count; i++)
							{
								if(!MyUserInfoManager.sInstance.myOwnFrameIdList.Contains(temparray[i].ToString()))
								{
									MyUserInfoManager.sInstance.myOwnFrameIdList.Add(temparray[i].ToString());
								}
							}
							break;
						case "6":
							MyUserInfoManager.sInstance.myOwnUserKind.Clear();
							for (int i = 0, count = temparray.Count; i < count; i++)
							{
								if(!MyUserInfoManager.sInstance.myOwnUserKind.Contains(temparray[i].ToString()))
								{
									MyUserInfoManager.sInstance.myOwnUserKind.Add(temparray[i].ToString());
								}
							}
							break;
						default:
							break;
					}
					if(windows != null)
					{
						CallBackFunction(windows, () =>
						{
							windows.SendMessage("GetInfoSuccess", SendMessageOptions.DontRequireReceiver);
						}, "GetInfoSuccess");
					}
				}
				else
				{
					if(windows != null)
					{
						CallBackFunction(windows, () =>
						{
							windows.SendMessage("GetInfoFail", SendMessageOptions.DontRequireReceiver);
						}, "GetInfoFail");
					}
				}
				break;
			case "119":
				if(code == "0")
				{
					tempHashtable = data["data"] as Hashtable;
					// Both counters are optional here, unlike cases "96" and "97".
					if(Factory.OwnValue(tempHashtable,"gd"))
					{
						MyUserInfoManager.sInstance.moneyNumber = Factory.GetInfo(tempHashtable, "gd").GetImageWOrH();//现有货币
					}
					if(Factory.OwnValue(tempHashtable,"tt"))
					{
                        MyUserInfoManager.sInstance.ticketNumber = Factory.GetInfo(tempHashtable, "tt").GetImageWOrH();//现有点券数
					}
					if(windows != null)
					{
						CallBackFunction(windows, () =>
						{
							windows.SendMessage("BuySuccess", SendMessageOptions.DontRequireReceiver);
						}, "BuySuccess");
					}
				}
				else
				{
					if(windows != null)
					{
						CallBackFunction(windows, () =>
						{
							windows.SendMessage("BuyFailed", SendMessageOptions.DontRequireReceiver);
						}, "BuyFailed");
					}
				}
				break;
			// Speech permission. "0" ICanSpeak, "1" ICanNotSpeak, anything else ICanSpeakNetError.
			case "120":
				if(code == "0")
				{
					if(windows != null)
					{
						CallBackFunction(windows, () =>
						{
							windows.SendMessage("ICanSpeak", SendMessageOptions.DontRequireReceiver);
						}, "ICanSpeak");
					}
				}
				else if(code == "1")
				{
					if(windows != null)
					{
						CallBackFunction(windows, () =>
						{
							windows.SendMessage("ICanNotSpeak", SendMessageOptions.DontRequireReceiver);
						}, "ICanNotSpeak");
					}
				}
				else
				{
					if(windows != null)
					{
						CallBackFunction(windows, () =>
						{
							windows.SendMessage("ICanSpeakNetError", SendMessageOptions.DontRequireReceiver);
						}, "ICanSpeakNetError");
					}
				}
				break;
			case "121":
				if(code == "0")
				{
					tempHashtable = data["data"] as Hashtable;
					tempString = string.Empty;
					// The activity id from data, or empty when absent, becomes nowShowId and the
					// key into nowActiveList, so an activity without an id is stored under the
					// empty key.
					if(Factory.OwnValue(tempHashtable,"id"))
					{
						tempString = Factory.GetInfo(tempHashtable,"id");
					}
					NowActiveManager.nowShowId = tempString;
					if(NowActiveManager.nowActiveList.ContainsKey(tempString))
					{
						NowActiveManager.nowActiveList[tempString] = Factory.CreateActiveBaseInfo(NowActiveManager.nowActiveList[tempString],
							tempHashtable);
					}
					else
					{
						NowActiveManager.nowActiveList.Add(tempString,Factory.CreateActiveBaseInfo(null,
							tempHashtable));
					}
					if(windows != null)
					{
						CallBackFunction(windows, () =>
						{
							windows.SendMessage("GetDetailSuccess", SendMessageOptions.DontRequireReceiver);
						}, "GetDetailSuccess");
					}
				}
				else if(code == "2")
				{
					if(windows != null)
					{
						CallBackFunction(windows, () =>
						{
							windows.SendMessage("ActiveOver", SendMessageOptions.DontRequireReceiver);
						}, "ActiveOver");
					}
				}
				else
				{
					if(windows != null)
					{
						CallBackFunction(windows, () =>
						{
							windows.SendMessage("GetDetailFail", SendMessageOptions.DontRequireReceiver);
						}, "GetDetailFail");
					}
				}
				break;
			case "122":
				if(code == "0")
				{
					// Activity rule. postData must hold "aid". The data text becomes that
					// activity's info, or empty text when data is absent, and only if the activity
					// is cached.
					tempString = postData["aid"];
					string tempString1 = string.Empty;
					if(Factory.OwnValue(data,"data"))
					{
						tempString1 = Factory.GetInfo(data,"data");
					}
					if(NowActiveManager.nowActiveList.ContainsKey(tempString))
					{
						NowActiveManager.nowActiveList[tempString].info = tempString1;
					}
					if(windows != null)
					{
						CallBackFunction(windows, () =>
						{
							windows.SendMessage("GetRuleSuccess", SendMessageOptions.DontRequireReceiver);
						}, "GetRuleSuccess");
					}
				}
				else if(code == "2")
				{
					if(windows != null)
					{
						CallBackFunction(windows, () =>
						{
							windows.SendMessage("ActiveOver", SendMessageOptions.DontRequireReceiver);
						}, "ActiveOver");
					}
				}
				else
				{
					if(windows != null)
					{
						CallBackFunction(windows, () =>
						{
							windows.SendMessage("GetRuleFail", SendMessageOptions.DontRequireReceiver);
						}, "GetRuleFail");
					}
				}
				break;
			case "123":
				// Code is matched case by case: "0" success, "2" activity over, "5" prizes gone,
				// "6" tickets short, "7" already exchanged, and any other code ChangeFail.
				switch(code)
				{
					case "0":
						if(windows != null)
						{
							CallBackFunction(windows, () =>
							{
								windows.SendMessage("ChangeSuccess", SendMessageOptions.DontRequireReceiver);
							}, "ChangeSuccess");
						}
						break;
					case "2":
						if(windows != null)
						{
							CallBackFunction(windows, () =>
							{
								windows.SendMessage("ActiveOver", SendMessageOptions.DontRequireReceiver);
							}, "ActiveOver");
						}
						break;
					case "5":
						if(windows != null)
						{
							CallBackFunction(windows, () =>
							{
								windows.SendMessage("PrizeSendOver", SendMessageOptions.DontRequireReceiver);
							}, "PrizeSendOver");
						}
						break;
					case "6":
						if(windows != null)
						{
							CallBackFunction(windows, () =>
							{
								windows.SendMessage("ActiveTicketNoEnouth", SendMessageOptions.DontRequireReceiver);
							}, "ActiveTicketNoEnouth");
						}
						break;
					case "7":
						if(windows != null)
						{
							CallBackFunction(windows, () =>
							{
								windows.SendMessage("ExchangeAgain", SendMessageOptions.DontRequireReceiver);
							}, "ExchangeAgain");
						}
						break;
					default:
						if(windows != null)
						{
							CallBackFunction(windows, () =>
							{
								windows.SendMessage("ChangeFail", SendMessageOptions.DontRequireReceiver);
							}, "ChangeFail");
						}
						break;
				}
				break;
			case "124":
				if(code == "0")
				{
					// Exchange result. postData must hold "aid". tt, when present, updates the
					// user's tickets.
					tempString = postData["aid"];
					tempHashtable = data["data"] as Hashtable;
					if(Factory.OwnValue(tempHashtable,"tt"))
					{
						MyUserInfoManager.sInstance.ticketNumber = Factory.GetInfo(tempHashtable,"tt").GetImageWOrH();
					}
					if(NowActiveManager.nowActiveList.ContainsKey(tempString))
					{
						// tk becomes the activity's ticketNumber, and "rn", which must be an
						// array, replaces boxPrizeList. tempHashtable is reused for each prize, so
						// the outer object is no longer reachable through it.
						NowActiveManager.nowActiveList[tempString].ticketNumber = Factory.GetInfo(tempHashtable,"tk").GetImageWOrH();
						NowActiveManager.nowActiveList[tempString].boxPrizeList.Clear();
						temparray = tempHashtable["rn"] as ArrayList;
						for(int i = 0,count = temparray.Count;i<count;i++)
						{
							tempHashtable = temparray[i] as Hashtable;
							tmpPrizeInfo = new ActiveBaseInfo.boxPrizeInfo();
							// kd and num are optional per prize; an absent one leaves that field
							// as the new boxPrizeInfo set it.
							if(Factory.OwnValue(tempHashtable,"kd"))
							{
								tmpPrizeInfo.type = Factory.GetInfo(tempHashtable,"kd");
							}
							if(Factory.OwnValue(tempHashtable,"num"))
							{
								tmpPrizeInfo.number = Factory.GetInfo(tempHashtable,"num").GetImageWOrH();
							}
							NowActiveManager.nowActiveList[tempString].boxPrizeList.Add(tmpPrizeInfo);
						}
					}
					if(windows != null)
					{
						CallBackFunction(windows, () =>
						{
							windows.SendMessage("ExchangeSuccess", SendMessageOptions.DontRequireReceiver);
						}, "ExchangeSuccess");
					}
				}
				else if(code == "2")
				{
					if(windows != null)
					{
						CallBackFunction(windows, () =>
						{
							windows.SendMessage("ActiveOver", SendMessageOptions.DontRequireReceiver);
						}, "ActiveOver");
					}
				}
				else if(code == "5")
				{
					if(windows != null)
					{
						CallBackFunction(windows, () =>
						{
							windows.SendMessage("TicketNoEnough", SendMessageOptions.DontRequireReceiver);
						}, "TicketNoEnough");
					}
				}
				else
				{
					if(windows != null)
					{
						CallBackFunction(windows, () =>
						{
							windows.SendMessage("ExchangeFail", SendMessageOptions.DontRequireReceiver);
						}, "ExchangeFail");
					}
				}
				break;
			case "125":
				if(code == "0")
				{
					// Game states. Entries that are not objects are skipped, and ids not already
					// in a list are never added to it.
					temparray = data["data"] as ArrayList;
					for (int i = 0,count = temparray.Count; i < count; i++)
					{
						tempHashtable = temparray[i] as Hashtable;
						if(tempHashtable!=null)
						{
							tempString = Factory.GetInfo(tempHashtable,"id");
							if(GameBaseManager.stateList.ContainsKey(tempString))
							{
								GameBaseManager.stateList[tempString] = Factory.GetInfo(tempHashtable,"sta");
							}
							if(GameBaseManager.gameStateList.ContainsKey(tempString))
							{
								// gameStateList becomes true when AllTempData.GameBaseLockVersion
								// is at least gmvr, which is converted with GetImageWOrH(10000).
								// Example: lock version 3 with gmvr "2" gives true, and with gmvr
								// "4" false.
								int lockVersion = Factory.GetInfo(tempHashtable,"gmvr").GetImageWOrH(10000);
								GameBaseManager.gameStateList[tempString] = AllTempData.sInstance.GameBaseLockVersion >= lockVersion;
							}
						}
					}
					if(windows != null)
					{
						CallBackFunction(windows, () =>
						{
							windows.SendMessage("GetInfoSuccess", SendMessageOptions.DontRequireReceiver);
						}, "GetInfoSuccess");
					}
				}
				else
				{
					if(windows != null)
					{
						CallBackFunction(windows, () =>
						{
							windows.SendMessage("GetInfoFail", SendMessageOptions.DontRequireReceiver);
						}, "GetInfoFail");
					}
				}
				break;
			case "126":
				if(code=="0")
				{
					tempHashtable = data["data"] as Hashtable;
					// Crowd detail for the request's "pmid". Each optional field overwrites the
					// cached entry, and an uncached pmid stores nothing but still sends
					// GetInfoSuccess.
					tempString = postData["pmid"].ToString();
					if(GameBaseManager.GameCrowBaseInfoList.ContainsKey(tempString))
					{
						if(Factory.OwnValue(tempHashtable,"tol"))
						{
							GameBaseManager.GameCrowBaseInfoList[tempString].CrowMaxNumber = Factory.GetInfo(tempHashtable,"tol");
						}
						if(Factory.OwnValue(tempHashtable,"num"))
						{
							GameBaseManager.GameCrowBaseInfoList[tempString].CrowNowNumber = Factory.GetInfo(tempHashtable,"num");
						}
						if(Factory.OwnValue(tempHashtable,"endtm"))
						{
							GameBaseManager.GameCrowBaseInfoList[tempString].endTime = Factory.GetInfo(tempHashtable,"endtm");
						}
						if(Factory.OwnValue(tempHashtable,"pnum"))
						{
							GameBaseManager.GameCrowBaseInfoList[tempString].joinNumber = Factory.GetInfo(tempHashtable,"pnum");
						}
						if(Factory.OwnValue(tempHashtable,"mynum"))
						{
							GameBaseManager.GameCrowBaseInfoList[tempString].iJoinNumber = Factory.GetInfo(tempHashtable,"mynum");
						}
						if(Factory.OwnValue(tempHashtable,"maxNa"))
						{
							GameBaseManager.GameCrowBaseInfoList[tempString].maxPayUserName = Factory.GetInfo(tempHashtable,"maxNa");
						}
						if(Factory.OwnValue(tempHashtable,"maxTl"))
						{
							GameBaseManager.GameCrowBaseInfoList[tempString].maxPayNumber = Factory.GetInfo(tempHashtable,"maxTl");
						}
						if(Factory.OwnValue(tempHashtable,"mypid"))
						{
							ArrayList tempAr = tempHashtable["mypid"] as ArrayList;
							// iOwnPreId is cleared and refilled from mypid, so ids the reply
							// leaves out are removed.
							GameBaseManager.GameCrowBaseInfoList[tempString].iOwnPreId.Clear();
							for(int i=0,count = tempAr.Count;i<count;i++)
							{
								GameBaseManager.GameCrowBaseInfoList[tempString].iOwnPreId.Add(tempAr[i].ToString());
							}
						}
						if(Factory.OwnValue(tempHashtable,"pri"))
						{
							ArrayList tempAr = tempHashtable["pri"] as ArrayList;
							// Both dictionaries are cleared and refilled from "pri", keyed by each
							// item's id. Dictionary.Add throws ArgumentException if two items
							// share an id.
							GameBaseManager.GameCrowBaseInfoList[tempString].preJoinNumber.Clear();
							GameBaseManager.GameCrowBaseInfoList[tempString].preJoinMoneyNumber.Clear();
							for(int i=0,count = tempAr.Count;i<count;i++)
							{
								Hashtable tempHtB = tempAr[i] as Hashtable;
								string numT = Factory.GetInfo(tempHtB,"id");
								if(Factory.OwnValue(tempHtB,"pnum"))
								{
									GameBaseManager.GameCrowBaseInfoList[tempString].preJoinNumber.Add(numT,Factory.GetInfo(tempHtB,"pnum"));
								}
								if(Factory.OwnValue(tempHtB,"mnum"))
								{
									GameBaseManager.GameCrowBaseInfoList[tempString].preJoinMoneyNumber.Add(numT,Factory.GetInfo(tempHtB,"mnum"));
								}
							}
						}
					}
					if(windows != null)
					{
						CallBackFunction(windows, () =>
						{
							windows.SendMessage("GetInfoSuccess", SendMessageOptions.DontRequireReceiver);
						}, "GetInfoSuccess");
					}
				}
				else
				{
					if(windows != null)
					{
						CallBackFunction(windows, () =>
						{
							windows.SendMessage("GetInfoFail", SendMessageOptions.DontRequireReceiver);
						}, "GetInfoFail");
					}
				}
				break;
			case "127":
				// Crowd join. "0" updates money from data when present and sends JoinSuccess; "1"
				// JoinFail, "2" CrowOver, anything else JoinError.
				switch(code)
				{
					case "0":
						if(Factory.OwnValue(data,"data"))
						{
							MyUserInfoManager.sInstance.moneyNumber = Factory.GetInfo(data, "data").GetImageWOrH();//现有货币
						}
						if(windows != null)
						{
							CallBackFunction(windows, () =>
							{
								windows.SendMessage("JoinSuccess", SendMessageOptions.DontRequireReceiver);
							}, "JoinSuccess");
						}
						break;
					case "1":
						if(windows != null)
						{
							CallBackFunction(windows, () =>
							{
								windows.SendMessage("JoinFail", SendMessageOptions.DontRequireReceiver);
							}, "JoinFail");
						}
						break;
					case "2":
						if(windows != null)
						{
							CallBackFunction(windows, () =>
							{
								windows.SendMessage("CrowOver", SendMessageOptions.DontRequireReceiver);
							}, "CrowOver");
						}
						break;
					default:
						if(windows != null)
						{
							CallBackFunction(windows, () =>
							{
								windows.SendMessage("JoinError", SendMessageOptions.DontRequireReceiver);
							}, "JoinError");
						}
						break;
				}
				break;
			// Any ty without a case is ignored: no state change and no message.
			default:
				break;
		}
    }
	

    /// <summary>
    /// 解析 "x,y" 形式的坐标
    /// </summary>
    public static void GetIntFromString(out int x, out int y, string info)
    {
        // Splits on ',', '|' or ';' and parses the first two pieces; int.TryParse yields 0 for
        // text it cannot parse. Examples: "120,45" gives (120, 45), "7" gives (7, 0), "a;9" gives
        // (0, 9). Split always returns at least one piece, so parts[0] exists, but a null info
        // throws.
        string[] parts = info.Split(',', '|', ';');
        int.TryParse(parts[0], out x);
        // y is set before the conditional parse because an out parameter must be assigned on every
        // path; with a single piece it stays 0.
        y = 0;
        if (parts.Length > 1) int.TryParse(parts[1], out y);
    }
}
