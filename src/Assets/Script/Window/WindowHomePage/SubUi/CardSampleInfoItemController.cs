/*
 * Renders one card in a scrolling list from a CardSampleInfoClass record and handles its head,
 * delete and collect clicks. SetInfo or SetHomePageInfo stores the record, sizes the background
 * and starts WaitSetTheInfo. WaitSetTheInfo picks a NewSetItemType method by card type. Each of
 * those calls the shared Set* helpers in a fixed order: user header, title, body text, images,
 * then either the counters row or the time row. Every helper positions its widgets from the
 * record's WidgetSize, measured from the card's vertical centre. The stored record is also what
 * the click handlers and callbacks read later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CardSampleInfoItemController : MonoBehaviour {

	/// <summary>
	/// Both callbacks receive the record currently shown. OnClickDelete and OnClickCollect invoke
	/// them only when a handler is assigned and a record has been applied.
	/// </summary>
	public delegate void CallBack (CardSampleInfoClass temp);
	public CardSampleInfoItemController.CallBack deleteCallBack;
	public CardSampleInfoItemController.CallBack collectCallBack;

    /// <summary>
    /// Copied from the record's id each time a new record is applied.
    /// </summary>
    [HideInInspector]
    public string id = string.Empty;

    public UITexture backgroundTexture;
    public CardType tempType;
    public UITexture headTexture;
    public UITexture frameTexture;
    public UILabel userName;
    public UILabel sendTime;
    public UISprite flag;
    public UISprite adFlag;
    public UILabel lv;
    public UISprite icon;
    public UILabel mainTitle;
    public UILabel textInfo;

    public GameObject littleParent;
    public GameObject bigParent;
    public UILabel littleNumber;
    /// <summary>
    /// SetImage always walks indices 0 to 2 of this list, so it must hold at least three textures
    /// even when fewer images are shown.
    /// </summary>
    public List<UITexture> littleArray = new List<UITexture>();
    public UITexture big;

    public UIWidget bottomWidget;
    public GameObject numberParent;
    public GameObject timeParent;
    public UILabel readNumber;
    public UILabel likeNumber;
    public UILabel speakNumber;
    public UILabel shareNumber;

    public UILabel candNumber;
    public UILabel crowNumber;
    public UILabel buyNumber;
    public UILabel overTime;
    public UILabel overTimeTitle;
    public Transform readImage;
    public GameObject deleteButton;
    public GameObject collectButton;

    public UILabel buyNumberTitle;
    public UISprite winIcon;
    public UILabel cardIdShowLabel;
    public GameObject Line;
    public GameObject bbslabel;

    /// <summary>
    /// Set to the inverse of showBottom by the first SetInfo overload. SetImage reads it to place
    /// the thumbnail row or the big image 35 units lower.
    /// </summary>
    public bool isHomePage;
    public bool isNormal = true;

    /// <summary>
    /// Refreshed from any ad record before the duplicate check in SetInfo, so it can change even
    /// when the rest of the refresh is skipped.
    /// </summary>
    public string openAdUrl = string.Empty;

    /// <summary>
    /// The record last applied. Every layout helper reads WidgetSize from this field rather than
    /// from its argument, so it must be assigned before any NewSetItemType or Set* method runs. It
    /// is also the duplicate-check key and the data behind the click handlers.
    /// </summary>
    private CardSampleInfoClass tempCardSampleInfoClass;

    // Use this for initialization
    void Start()
    {
        // The id/sId label is shown only when the provider reports the manager version. SetInfo
        // fills its text under the same condition.
        if (CoroutineProvider.sInstance.managerVersion)
        {
            ToolScript.ActiveObj(cardIdShowLabel.gameObject);
        }
        else
        {
            ToolScript.DisActiveObj(cardIdShowLabel.gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void RemoveHeadClick()
	{
        // Only detaches OnClickHead. Other paths assign the head handler with "=", so when NotJump
        // is the current handler this leaves it in place.
        UIEventListener.Get(headTexture.transform.parent.gameObject).onClick -= OnClickHead;
    }

    //初始化条目
	public void SetInfo ( CardSampleInfoClass temp , string signId , bool showBottom = true)
	{
        if (temp != null)
        {
            if (temp.isAD == true)
            {
                openAdUrl = temp.adOpenUrl;
            }
        }

        // A record with the same type and id as the one already shown returns early, so repeated
        // SetInfo calls for a reused list item do not re-download images or rebuild the layout.
        if (tempCardSampleInfoClass != null)
        {
            if (tempCardSampleInfoClass.type == temp.type && tempCardSampleInfoClass.id == temp.id)
            {
                return;
            }
        }

        if (CoroutineProvider.sInstance.managerVersion)
        {
            // Three spaces separate id and sId, giving text like "123   45".
            cardIdShowLabel.text = temp.id + "   " + temp.sId;
        }

        // Stored before the coroutine starts, because WaitSetTheInfo and every helper read the
        // field rather than a parameter.
        tempCardSampleInfoClass = temp;
        ResetItem();
        id = temp.id;

		tempType = temp.type;
		// The background takes the card height from the record. All later Y positions are offsets
		// from half of this value.
		backgroundTexture.height = temp.WidgetSize;

        // showBottom false marks the item as a home-page item. Image blocks then sit 35 units
        // lower and the counters row stays hidden.
        isHomePage = !showBottom;

        if (showBottom == true)
        {
            // With the bottom row on, the user header and bottom widget are shown and the story
            // panel that SetHomePageInfo uses is hidden. This lets a pooled item switch back from
            // that layout.
            List<GameObject> list = new List<GameObject>();
            list.Add(UserInfo);
            list.Add(bottomWidget.gameObject);
            ToolScript.ActiveObj(list);
            ToolScript.DisActiveObj(StoryPresent);
        }
        else
        {
            // In this branch UserInfo is left in whatever state it had, while the story panel and
            // bottom row are hidden.
            List<GameObject> list = new List<GameObject>();
            list.Add(StoryPresent);
            list.Add(bottomWidget.gameObject);
            ToolScript.DisActiveObj(list);
        }
        // Unity runs a started coroutine synchronously up to its first yield. All layout in
        // WaitSetTheInfo therefore completes within this call, and only the end-of-frame wait is
        // deferred.
        StartCoroutine(WaitSetTheInfo(signId));

    }
    //初始化条目
    public void SetInfo(CardSampleInfoClass temp, string signId, string nowState)
    {
        // Variant without a bottom-row flag. It leaves UserInfo, the bottom widget and isHomePage
        // untouched, and forwards nowState to WaitSetTheInfo, where only candidate cards read it.
        if (temp != null)
        {
            if (temp.isAD == true)
            {
                openAdUrl = temp.adOpenUrl;
            }
        }

        if (tempCardSampleInfoClass != null)
        {
            if (tempCardSampleInfoClass.type == temp.type && tempCardSampleInfoClass.id == temp.id)
            {
                return;
            }
        }

        if (CoroutineProvider.sInstance.managerVersion)
        {
            cardIdShowLabel.text = temp.id + "   " + temp.sId;
        }

        tempCardSampleInfoClass = temp;
        ResetItem();
        id = temp.id;

        tempType = temp.type;
        backgroundTexture.height = temp.WidgetSize;
        // The story panel from SetHomePageInfo is hidden here as well, so a reused item does not
        // keep it.
        ToolScript.DisActiveObj(StoryPresent);
        StartCoroutine(WaitSetTheInfo(signId, nowState));

    }
    //首页专用初始化条目
    public void SetHomePageInfo(CardSampleInfoClass temp, string signId)
    {
        // Home-page layout has no user header, title, body text or counters: only the big image
        // with a story panel below it. It does not store the record or check for duplicates, so
        // each call re-queues the download.
        List<GameObject> list = new List<GameObject>();

        list.Add(bottomWidget.gameObject);
        list.Add(mainTitle.gameObject);
        list.Add(textInfo.gameObject);
        list.Add(UserInfo);

        ToolScript.DisActiveObj(list);
        ToolScript.ActiveObj(bigParent.gameObject);

        backgroundTexture.height = temp.WidgetSize;

        // Uses big's height before it is reset to 315 below, so the first call uses the prefab
        // height. Example: WidgetSize 600 and height 315 give (600 - 315) / 2 = 142.5, so posY =
        // 132.5.
        float panelHeight = (temp.WidgetSize - big.GetComponent<UITexture>().height) / 2f;

        float posY =  panelHeight - 10;
        bigParent.transform.SetPositionY(posY);
        // Reads imageList[0], so the record must carry at least one image.
        ToolScript.AddTextureToDownloadList(big, temp.imageList[0], DownloadImageType.Thumbnail, signId, false);
        big.height = 315;

        ToolScript.ActiveObj(StoryPresent);

        // height / 2 is integer division on the int widget height. With 315 the panel sits at
        // 132.5 - 157 - 20 = -44.5.
        StoryPresent.transform.localPosition = new Vector3(0, posY - big.GetComponent<UITexture>().height / 2 - 20, 0);

        // The bracketed hex codes are NGUI colour markup, closed by [-].
        StoryPresent.transform.FindChild("StoryTitle").GetComponent<UILabel>().text = "[474747]"+temp.title+"[-]";
        StoryPresent.transform.FindChild("PresentLabel").GetComponent<UILabel>().text = "[393939]" + temp.text + "[-]";
        // A nowStatus other than "0" or "1" leaves the topic-count label with its previous text.
        if (temp.nowStatus == "0")
        {
            StoryPresent.transform.FindChild("NumOfTopic").GetComponent<UILabel>().text = "[696969]最近更新到第" + temp.wordNumber + "话[-]";
        }
        else if (temp.nowStatus == "1")
        {
            StoryPresent.transform.FindChild("NumOfTopic").GetComponent<UILabel>().text = "[696969]此漫画已完结[-]";
        }

    }

	/// <summary>
	/// nowState defaults to "0", which the first SetInfo overload relies on. CardType.none sets
	/// nothing, so every widget keeps its previous state.
	/// </summary>
	IEnumerator WaitSetTheInfo (string signId,string nowState="0")
	{
        switch (tempCardSampleInfoClass.type)
		{
			case CardType.none:
				break;
			case CardType.theme:
			case CardType.oneByOneCard:
				NewSetItemType0 (tempCardSampleInfoClass, signId);
				break;
			case CardType.candidates:
                    // Unless the state is "2", a candidate card's winNumber is overwritten with
                    // "9" on the shared record. SetUserInfo then requests sprite
                    // "zj_icon_awards09".
                    if (nowState != "2")
                    {
                        tempCardSampleInfoClass.winNumber = "9";
                    }
                    NewSetItemType1 (tempCardSampleInfoClass, signId);
				break;
			case CardType.relation:
            case CardType.top:
            case CardType.kolTalk:
            case CardType.video:
            case CardType.storyIntroduce:
                NewSetItemType1 (tempCardSampleInfoClass, signId);
				break;
			case CardType.chains:
			case CardType.serials:
				NewSetItemType2 (tempCardSampleInfoClass, signId);
				break;
			case CardType.collect:
				NewSetItemType3 (tempCardSampleInfoClass, signId);
				break;
			case CardType.crowdfunding:
				NewSetItemType4 (tempCardSampleInfoClass, signId);
				break;
			case CardType.ad:
				NewSetItemType5 (tempCardSampleInfoClass, signId);
				break;
			case CardType.vote:
				NewSetItemType6 (tempCardSampleInfoClass, signId);
				break;
			case CardType.buy:
				NewSetItemType7 (tempCardSampleInfoClass, signId);
				break;
			case CardType.storeCard:
				NewSetItemType8 (tempCardSampleInfoClass, signId);
				break;
		}
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// These four toggles only change visibility. They can be called in any order relative to
    /// SetInfo.
    /// </summary>
    public void ShowDelete()
    {
        ToolScript.ActiveObj(deleteButton);
    }

    public void HideDelete()
    {
        ToolScript.DisActiveObj(deleteButton);
    }

    public void ShowCollect()
    {
        ToolScript.ActiveObj(collectButton);
    }

    public void HideCollect()
    {
        ToolScript.DisActiveObj(collectButton);
    }

    #region 分类条目设置

    [ContextMenu("Reset")]
    void ResetItem()
    {

    }

    /// <summary>
    /// 主题、每日一贴条目
    /// </summary>
    void NewSetItemType0(CardSampleInfoClass temp, string signId)
    {
        // A red-packet card takes its icon ahead of a top card. A plain card gets a title without
        // an icon.
        SetUserInfo(temp, signId);

        if (temp.ownMoney == true)
        {
            SetTitleInfo("1", "posts_icon_redpacket2", temp.title);
        }
        else if (temp.isTopCard == true)
        {
            SetTitleInfo("1", "posts_icon_top", temp.title);
        }
        else
        {
            SetTitleInfo("0", null, temp.title);
        }

        SetTextInfo (temp.text);

        // The single big image is used only for main-recommend cards that have images while the
        // window manager is in one of the listed states. Every other case uses the thumbnail row,
        // which hides itself when the list is empty.
        if (temp.isMainRecommend == true)
        {
            if ((WindowManager.sInstance.CurrentState == WindowManagerState.WMS_Recommend ||
                WindowManager.sInstance.CurrentState == WindowManagerState.WMS_BBS||
                WindowManager.sInstance.CurrentState == WindowManagerState.WMS_BBS1 ||
                WindowManager.sInstance.CurrentState == WindowManagerState.WMS_BBS2 ||
                WindowManager.sInstance.CurrentState == WindowManagerState.WMS_BBS3 ||
                WindowManager.sInstance.CurrentState == WindowManagerState.WMS_MyCollectList)
                && temp.imageList.Count > 0)
            {
                SetImage("1", temp.imageList, temp.imageList.Count.ToString(), signId); 
            }
            else
            {
                SetImage("0", temp.imageList, temp.imageList.Count.ToString(), signId);
            }
        } else {
            SetImage("0", temp.imageList, temp.imageList.Count.ToString(), signId);
        }

        SetNumberInfo(temp.readNumber, temp.likeNumber, temp.speakNumber, temp.shareNumber);
    }

    /// <summary>
    /// 首页推荐、关联作品、top话题、KOL投稿、视频、资讯条目
    /// </summary>
    void NewSetItemType1(CardSampleInfoClass temp, string signId)
    {
        SetUserInfo(temp, signId);

        // isTopCard overrides the type-specific icon, but a red-packet card still shows the
        // red-packet icon.
        if (temp.isTopCard == true)
        {
            if (temp.ownMoney == true)
            {
                SetTitleInfo("1", "posts_icon_redpacket2", temp.title);
            }
            else
            {
                SetTitleInfo("1", "posts_icon_top", temp.title);
            }
        }
        else
        {
            // The type checks below match at most one type, so SetTitleInfo runs once. Every type
            // routed here has a branch, so the title is always set.
            if (temp.type == CardType.top)
            {
                if (temp.ownMoney == true)
                {
                    SetTitleInfo("1", "posts_icon_redpacket2", temp.title);
                }
                else
                {
                    SetTitleInfo("1", "posts_icon_top", temp.title);
                }
            }

            if (temp.type == CardType.storyIntroduce)
            {
                if (temp.ownMoney == true)
                {
                    SetTitleInfo("1", "posts_icon_redpacket2", temp.title);
                }
                else
                {
                    SetTitleInfo("1", "posts_icon_jian", temp.title);
                }
            }
            else if (temp.type == CardType.candidates)
            {
                if (temp.ownMoney == true)
                {
                    SetTitleInfo("1", "posts_icon_redpacket2", temp.title);
                }
                else
                {
                    SetTitleInfo("1", "posts_icon_candidate", temp.title);
                }
            }
            else if (temp.type == CardType.relation)
            {
                SetTitleInfo("1", "posts_icon_comic", temp.title);
            }
            else if (temp.type == CardType.kolTalk)
            {
                SetTitleInfo("1", "posts_icon_woooh", temp.title);
            }
            else if (temp.type == CardType.video)
            {
                SetTitleInfo("1", "posts_icon_video", temp.title);
            }
        }

        SetTextInfo (temp.text);


        // Same big-image rule as in NewSetItemType0.
        if (temp.isMainRecommend == true)
        {
            if ((WindowManager.sInstance.CurrentState == WindowManagerState.WMS_Recommend ||
                WindowManager.sInstance.CurrentState == WindowManagerState.WMS_BBS || 
                WindowManager.sInstance.CurrentState == WindowManagerState.WMS_BBS1 ||
                WindowManager.sInstance.CurrentState == WindowManagerState.WMS_BBS2 ||
                WindowManager.sInstance.CurrentState == WindowManagerState.WMS_BBS3 ||
                WindowManager.sInstance.CurrentState == WindowManagerState.WMS_MyCollectList)
                && temp.imageList.Count > 0)
            {
                SetImage("1", temp.imageList, temp.imageList.Count.ToString(), signId); 
            }
            else
            {
                SetImage("0", temp.imageList, temp.imageList.Count.ToString(), signId);
            }
        } else {
            SetImage("0", temp.imageList, temp.imageList.Count.ToString(), signId);
        }

        SetNumberInfo(temp.readNumber, temp.likeNumber, temp.speakNumber, temp.shareNumber);
    }

    /// <summary>
    /// 故事线、系列条目
    /// </summary>
    void NewSetItemType2(CardSampleInfoClass temp, string signId)
    {
        // Chain and series cards have empty body text and always use the big image, which requires
        // at least one image.
        SetUserInfo(temp, signId);

        SetTitleInfo("0", null, temp.title);

        SetTextInfo(string.Empty);
        
        SetImage("1", temp.imageList, temp.imageList.Count.ToString(), signId);

        SetNumberInfo(temp.readNumber, temp.likeNumber, temp.speakNumber, temp.shareNumber);
    }

    /// <summary>
    /// 收纳条目
    /// </summary>
    void NewSetItemType3(CardSampleInfoClass temp, string signId)
    {
        SetUserInfo(temp, signId);

        SetTitleInfo("0", null, temp.title);

        SetTextInfo(string.Empty);

        SetImage("1", temp.imageList, temp.imageList.Count.ToString(), signId);

        // Collection cards use time-row mode "0": the candidate count plus a time string from
        // GetNowSubTimeFormat on endTime.
        SetTimeInfo("0", temp.candidatesNumber, ToolScript.GetNowSubTimeFormat(temp.endTime,true,1));
    }

    /// <summary>
    /// 企划条目
    /// </summary>
    void NewSetItemType4(CardSampleInfoClass temp, string signId)
    {
        SetUserInfo(temp, signId);

        SetTitleInfo("0", null, temp.title);

        SetTextInfo(string.Empty);

        SetImage("1", temp.imageList, temp.imageList.Count.ToString(), signId);

        // The fraction becomes a whole percentage. Example: 0.456 * 100 = 45.6, which rounds to 46
        // and shows " 46%".
        SetTimeInfo("1", Mathf.RoundToInt(temp.crowdfundingPct * 100), ToolScript.GetNowSubTimeFormat(temp.endTime,true,1));
    }

    /// <summary>
    /// 广告条目
    /// </summary>
    void NewSetItemType5(CardSampleInfoClass temp, string signId)
    {
        // Ad cards build the header directly instead of calling SetUserInfo. The Line and head
        // offsets match that helper: with WidgetSize 600, the line sits at -298 and the head at
        // 247.5.
        Line.transform.SetPositionY(-(tempCardSampleInfoClass.WidgetSize / 2f) + 2);
        headTexture.transform.parent.SetPositionY((tempCardSampleInfoClass.WidgetSize / 2f) - 20 - 32.5f);
        ToolScript.AddTextureToDownloadList(headTexture, temp.userId, temp.userHead,"0", DownloadImageType.HeadImage, signId);

        userName.text = temp.userName;
        sendTime.text = string.Empty;

        ToolScript.DisActiveObj(flag.gameObject);
        ToolScript.ActiveObj(adFlag.gameObject);
        if (temp.userKind == "0")
        {
            adFlag.spriteName = "icon_cm";
        }
        else
        {
            adFlag.spriteName = "icon_cm";
        }
        adFlag.MakePixelPerfect();
        // Any click on an ad head goes through OnClickHead's ad branch, which opens the ad URL.
        UIEventListener.Get(headTexture.transform.parent.gameObject).onClick = OnClickHead;

        // Clears the award sprite left from any previous card and hides the title icon. The title
        // itself is empty for ads.
        winIcon.spriteName = string.Empty;
        ToolScript.ActiveObj(winIcon.gameObject);
        ToolScript.DisActiveObj(icon.gameObject);
        mainTitle.text = string.Empty;

        textInfo.transform.SetPositionY((tempCardSampleInfoClass.WidgetSize / 2f) - 100);
        textInfo.text = temp.text;

        ToolScript.DisActiveObj(littleParent);
        ToolScript.ActiveObj(bigParent);
        // The big image sits 157 units above the bottom edge. With WidgetSize 600 that is -300 +
        // 20 + 137 = -143. Its height is 274 here rather than 315.
        bigParent.transform.SetPositionY(-(tempCardSampleInfoClass.WidgetSize / 2f) + 20 + 137);
        ToolScript.AddTextureToDownloadList(big, temp.imageList[0], DownloadImageType.Thumbnail, signId, false);
        big.height = 274;


        // Ad cards show neither the counters row nor the time row.
        ToolScript.DisActiveObj(numberParent);
        ToolScript.DisActiveObj(timeParent);
    }

    /// <summary>
    /// 投票结果条目
    /// </summary>
    void NewSetItemType6(CardSampleInfoClass temp, string signId)
    {
        SetUserInfo(temp, signId);

        SetTitleInfo("1", "posts_icon_vote", temp.title);

        SetTextInfo(string.Empty);
        
        SetImage("1", temp.imageList, temp.imageList.Count.ToString(), signId);

        SetTimeInfo("2", temp.candidatesNumber, ToolScript.GetNowSubTimeFormat(temp.endTime,false,1));
    }

    /// <summary>
    /// 拍卖条目
    /// </summary>
    void NewSetItemType7(CardSampleInfoClass temp, string signId)
    {
        SetUserInfo(temp, signId);

        SetTitleInfo("1", "posts_icon_auction", temp.title);

        SetTextInfo(string.Empty);

        SetImage("1", temp.imageList, temp.imageList.Count.ToString(), signId);

        SetTimeInfo("3", temp.buyNumber, ToolScript.GetNowSubTimeFormat(temp.endTime,true,1));
    }

    /// <summary>
    /// 商品条目
    /// </summary>
    void NewSetItemType8(CardSampleInfoClass temp, string signId)
    {
        SetUserInfo(temp, signId);

        SetTitleInfo("1", "posts_icon_shang", temp.title);

        SetTextInfo(string.Empty);
        
        SetImage("1", temp.imageList, temp.imageList.Count.ToString(), signId);

        // Only states "1" to "3" update the time row. For any other state, the time and counters
        // rows keep their previous visibility and text.
        switch (tempCardSampleInfoClass.nowState)
        {
            case "1":
                SetTimeInfo("4", temp.buyNumber, ToolScript.GetNowSubTimeFormat(temp.endTime, false, 1));
                break;
            case "2":
                SetTimeInfo("4", temp.buyNumber, ToolScript.GetNowSubTimeFormat(temp.endTime, false, 1));
                break;
            case "3":
                // Ended sales show endTime as unpadded year.month.day instead of a remaining-time
                // string.
                SetTimeInfo("4", temp.buyNumber, temp.endTime.Year + "." + temp.endTime.Month + "." + temp.endTime.Day);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 设置头像区域
    /// </summary>
    /// <param name="temp">Temp.</param>
    void SetUserInfo (CardSampleInfoClass temp, string signId)
    {
        // Places the divider 2 units above the bottom edge and the head block 52.5 units below the
        // top. With WidgetSize 600 these are -298 and 247.5.
        Line.transform.SetPositionY(-(tempCardSampleInfoClass.WidgetSize / 2f) + 2);
        headTexture.transform.parent.SetPositionY((tempCardSampleInfoClass.WidgetSize / 2f) - 20 - 32.5f);

        // A configured animated head takes priority over the static head picture.
        ChangeUserBaseInfoHeadInfo animationInfo = ChangeUserBaseInfoManager.GetConfigAnimationHead(temp.animationHeadId);

        if (animationInfo != null)
        {
            ToolScript.AddTextureToDownloadList(headTexture.gameObject.GetComponent<AnimationHeadController>(), animationInfo, signId, false);
        }
        else
        {
            ToolScript.AddTextureToDownloadList(headTexture, temp.userId, temp.userHead, temp.userHeadVersion, DownloadImageType.HeadImage, signId);		            
        }

        ChangeUserBaseInfoHeadInfo frameInfo = ChangeUserBaseInfoManager.GetConfigFrame(temp.outFrameId);

        // Without a frame config, the frame texture is not requested and keeps whatever it showed
        // before.
        if (frameInfo != null)
        {
            ToolScript.AddTextureToDownloadList(frameTexture, frameInfo.url, DownloadImageType.frame, signId, false);
        }

        userName.text = temp.userName;
        sendTime.text = ToolScript.GetSubNowTimeFormat (temp.releasedTime, false, 1);

        ToolScript.DisActiveObj(adFlag.gameObject);
        // The flag sprite is chosen before the switch. Only the default case hides it.
        flag.spriteName = ToolScript.GetUserTypeSpriteName (temp.userType, temp.userKind);
        flag.MakePixelPerfect();
        // Normal and KOL users get a clickable head that opens their profile; only KOL users show
        // a level label. Official and unknown user types get the no-op NotJump handler.
        switch (temp.userType)
        {
            case UserType.normal:
                ToolScript.ActiveObj (flag.gameObject);
                ToolScript.DisActiveObj (lv.gameObject);
                UIEventListener.Get (headTexture.transform.parent.gameObject).onClick = OnClickHead;
                break;
            case UserType.kol:
                ToolScript.ActiveObj (flag.gameObject);
                lv.text = temp.userLv;
                ToolScript.ActiveObj (lv.gameObject);
                UIEventListener.Get (headTexture.transform.parent.gameObject).onClick = OnClickHead;
                break;
            case UserType.official:
                ToolScript.ActiveObj (flag.gameObject);
                ToolScript.DisActiveObj (lv.gameObject);
                UIEventListener.Get (headTexture.transform.parent.gameObject).onClick = NotJump;
                break;
            default:
                ToolScript.DisActiveObj (flag.gameObject);
                UIEventListener.Get (headTexture.transform.parent.gameObject).onClick = NotJump;
                break;
        }

        // winNumber is appended after "zj_icon_awards0". A value of "9" gives "zj_icon_awards09".
        winIcon.spriteName = "zj_icon_awards0" + temp.winNumber;
        ToolScript.ActiveObj (winIcon.gameObject);
    }

    void SetTitleInfo (string type, string spriteName, string info)
    {
        // The title sits 100 units below the top edge. With WidgetSize 600 that is y = 200.
        mainTitle.transform.SetPositionY((tempCardSampleInfoClass.WidgetSize / 2f) - 100);

        // Mode "0" shows a plain black title. Any other mode shows the icon sprite and prefixes
        // the text from AllTempData.sInstance.titleInstanceInfo in its own colour.
        if (type == "0")
        {
            ToolScript.DisActiveObj(icon.gameObject);

            info = "[000000]" + info + "[-]";
        }
        else
        {
            ToolScript.ActiveObj(icon.gameObject);
            icon.spriteName = spriteName;
            info = "[fffbf303]" + AllTempData.sInstance.titleInstanceInfo+"[-]" +  "[000000]" + info + "[-]";
        }

        mainTitle.text = info;
        ToolScript.ActiveObj(mainTitle.gameObject);
    }

    void SetTextInfo(string info)
    {
        // Reads mainTitle's current height, so it must run after SetTitleInfo has set the title
        // text. A title taller than 45 pushes the body down 42 units more. With WidgetSize 600 the
        // body sits at 113 instead of 155.
        if (mainTitle.height > 45)
        {
            textInfo.transform.SetPositionY((tempCardSampleInfoClass.WidgetSize / 2f) - 100 - 72 - 15);
        }
        else
        {
            textInfo.transform.SetPositionY((tempCardSampleInfoClass.WidgetSize / 2f) - 100 - 30 - 15);
        }
        
        textInfo.text = info;
        ToolScript.ActiveObj(textInfo.gameObject);
    }

    void SetImage (string type, List<string> url, string number,string signId)
    {
        if (type == "0")
        {
            // number is the image count passed as a string and parsed here. Zero hides both image
            // blocks.
            if (int.Parse(number) == 0)
            {
                ToolScript.DisActiveObj(littleParent);
                ToolScript.DisActiveObj(bigParent);
            }
            else
            {
                ToolScript.ActiveObj(littleParent);
                ToolScript.DisActiveObj(bigParent);
                // Thumbnail row Y: with WidgetSize 600 this is -300 + 22 + 24 + 15 + 72.5 =
                // -166.5, or -201.5 on the home page.
                if (isHomePage)
                {
                    littleParent.transform.SetPositionY(-(tempCardSampleInfoClass.WidgetSize / 2f) + 22  + 24 + 15 -35 + 72.5f);
                }
                else
                {
                    littleParent.transform.SetPositionY(-(tempCardSampleInfoClass.WidgetSize / 2f) + 22 + 24 + 15 + 72.5f);
                }
                // At most three thumbnails are loaded. Slots beyond the image count are hidden, so
                // a reused item drops stale pictures.
                int showNumber = url.Count > 3 ? 3:url.Count;
                for (int i = 0; i < 3; i++) {
                    if (i < showNumber) {
                        ToolScript.ActiveObj(littleArray[i].gameObject);
                        ToolScript.AddTextureToDownloadList(littleArray[i], url[i], DownloadImageType.Thumbnail, signId, false);		
                    } else {
                        ToolScript.DisActiveObj(littleArray[i].gameObject);
                    }
                }

                // The total-count badge appears only above three images. Example: five images show
                // three thumbnails and "共5张".
                if (int.Parse(number) > 3)
                {
                    littleNumber.text = "共" + number + "张";
                    ToolScript.ActiveObj(littleNumber.transform.parent.gameObject);
                }
                else
                {
                    ToolScript.DisActiveObj(littleNumber.transform.parent.gameObject);
                }
            }
        } else {
            // Big-image mode always reads url[0], so callers must pass a non-empty list. With
            // WidgetSize 600 the image sits at -81.5, or -116.5 on the home page.
            ToolScript.ActiveObj(bigParent);
            ToolScript.DisActiveObj(littleParent);
            if (isHomePage)
            {
                bigParent.transform.SetPositionY(-(tempCardSampleInfoClass.WidgetSize / 2f) + 22 + 24 + 15 - 35 + 157.5f);
            }
            else
            {
                bigParent.transform.SetPositionY(-(tempCardSampleInfoClass.WidgetSize / 2f) + 22 + 24 + 15 + 157.5f);
            }
            ToolScript.AddTextureToDownloadList(big, url[0], DownloadImageType.Thumbnail, signId, false);		
            big.height = 315;
        }
    }

    void SetNumberInfo (int read, int like, int speak, int share)
    {
        // The counters row sits 32 units above the bottom edge. Each value is formatted by
        // GetSampleNumber.
        bottomWidget.transform.SetPositionY(-(tempCardSampleInfoClass.WidgetSize / 2f) + 22 + 10);

        readNumber.text = ToolScript.GetSampleNumber(read);
        likeNumber.text = ToolScript.GetSampleNumber(like);
        speakNumber.text = ToolScript.GetSampleNumber(speak);
        shareNumber.text = ToolScript.GetSampleNumber(share);

        ToolScript.DisActiveObj(timeParent);
        ToolScript.ActiveObj(numberParent);
    }

    void SetTimeInfo (string type, int number, string timeValue)
    {
        // The time row sits 34 units above the bottom, 2 units higher than the counters row. Modes
        // "0" to "4" serve collection, crowdfunding, vote, auction and store cards.
        bottomWidget.transform.SetPositionY(-(tempCardSampleInfoClass.WidgetSize / 2f) + 22 + 12);

        switch (type)
        {
            case "0":
                candNumber.text = " " + ToolScript.GetSampleNumber(number);
                ToolScript.DisActiveObj(crowNumber.transform.parent.gameObject);
                ToolScript.DisActiveObj(buyNumber.transform.parent.gameObject);
                ToolScript.ActiveObj(candNumber.transform.parent.gameObject);
                // The colour and caption follow the record's nowState. An unlisted state leaves
                // overTime and overTimeTitle with their previous text.
                switch (tempCardSampleInfoClass.nowState)
                {
                    case "0":
                        overTime.text = "[770101]" + timeValue + "[-]";
                        overTimeTitle.text = "[770101]征集剩余 [-]";
                        break;
                    case "1":
                        overTime.text = "[3c7701]" + timeValue + "[-]";
                        overTimeTitle.text = "[3c7701]评审剩余 [-]";
                        break;
                    case "2":
                        overTime.text = "[626262]已结束 [-]";
                        overTimeTitle.text = string.Empty;
                        break;
                    default:
                        break;
                }

                break;
            case "1":
                // The crowdfunding number is already a whole percentage from NewSetItemType4.
                crowNumber.text = " " + number + "%";
                ToolScript.DisActiveObj(candNumber.transform.parent.gameObject);
                ToolScript.DisActiveObj(buyNumber.transform.parent.gameObject);
                ToolScript.ActiveObj(crowNumber.transform.parent.gameObject);
                overTime.text = timeValue;
                overTimeTitle.text = "剩余 ";
                break;
            case "2":
                ToolScript.DisActiveObj(crowNumber.transform.parent.gameObject);
                ToolScript.DisActiveObj(candNumber.transform.parent.gameObject);
                ToolScript.DisActiveObj(buyNumber.transform.parent.gameObject);
                // Vote mode hides every count and shows only the time text. State "1" replaces it
                // with a fixed caption.
                switch (tempCardSampleInfoClass.nowState)
                {
                    case "0":
                        overTime.text = "[770101]" + timeValue + "[-]";
                        overTimeTitle.text = "[770101]距离投票结束 剩余 [-]";
                        break;
                    case "1":
                        overTime.text = "[626262]结果已出 [-]";
                        overTimeTitle.text = string.Empty;
                        break;
                    default:
                        break;
                }
                break;
            case "3":
                ToolScript.DisActiveObj(crowNumber.transform.parent.gameObject);
                ToolScript.DisActiveObj(candNumber.transform.parent.gameObject);
                ToolScript.ActiveObj(buyNumber.transform.parent.gameObject);
                buyNumberTitle.text = "出价次数";
                // Modes "3" and "4" read buyNumber from the stored record, not the number
                // argument. Callers pass that same field.
                buyNumber.text = " " + ToolScript.GetSampleNumber(tempCardSampleInfoClass.buyNumber);

                switch (tempCardSampleInfoClass.nowState)
                {
                    case "0":
                        overTime.text = "[770101]" + timeValue + "[-]";
                        overTimeTitle.text = "[770101]拍卖剩余 [-]";
                        break;
                    case "1":
                        overTime.text = "[626262]已结束 [-]";
                        overTimeTitle.text = string.Empty;
                        break;
                    default:
                        break;
                }
                break;
            case "4":
                ToolScript.DisActiveObj(crowNumber.transform.parent.gameObject);
                ToolScript.DisActiveObj(candNumber.transform.parent.gameObject);
                ToolScript.ActiveObj(buyNumber.transform.parent.gameObject);
                buyNumberTitle.text = "参与人数";
                buyNumber.text = " " + ToolScript.GetSampleNumber(tempCardSampleInfoClass.buyNumber);
                // Store states start at "1". State "0" or any other value falls through and leaves
                // the time labels unchanged.
                switch (tempCardSampleInfoClass.nowState)
                {
                    case "1":
                        overTime.text = "[770101]" + timeValue + "[-]";
                        overTimeTitle.text = "[770101]预售剩余 [-]";
                        break;
                    case "2":
                        overTime.text = "[770101]" + timeValue + "[-]";
                        overTimeTitle.text = "[626262]发售剩余 [-]";
                        break;
                    case "3":
                        overTime.text = "[626262]" + timeValue + "[-]";
                        overTimeTitle.text = "[626262]结束于 [-]";
                        break;
                    default:
                        break;
                }
                break;
            default:
                break;
        }

        // Every mode ends with the time row shown and the counters row hidden.
        ToolScript.DisActiveObj(numberParent);
        ToolScript.ActiveObj(timeParent);
    }

    #endregion 分类条目设置

    /// <summary>
    /// UserInfo is shown or hidden by SetInfo and SetHomePageInfo. StoryPresent is the home-page
    /// panel whose StoryTitle, PresentLabel and NumOfTopic children are filled by SetHomePageInfo.
    /// </summary>
    public GameObject UserInfo;
    public GameObject StoryPresent; 

    /// <summary>
    /// 响应头像的点击
    /// </summary>
    /// <param name="go">Go.</param>
    public void OnClickHead (GameObject go)
	{
        // Ad clicks log an analytics event, report the view to the server, then open the ad URL.
        if (tempCardSampleInfoClass != null && tempCardSampleInfoClass.isAD == true)
        {
            AndroidAndIos.sInstance.UmengEventAnyly("4", "点击广告次数");
            GetServerDataControler.GDC.ReadADCount(gameObject, tempCardSampleInfoClass.adOpenUrl);
            ToolScript.OpenURL(tempCardSampleInfoClass.adOpenUrl);
        }
        else
        {
            // Clicking one's own head does nothing.
            if (tempCardSampleInfoClass.userId == MyUserInfoManager.sInstance.uuId)
            {
                return;
            }
            // The author info is stored before the window switch so that it is in place when the
            // profile window opens. Official and other user types get the stored info but no
            // window change.
            OtherUserInfoManager.sInstance.tempNowShowUserInfo = Factory.CreateAuthorInfo(tempCardSampleInfoClass.userId, tempCardSampleInfoClass.userHead, tempCardSampleInfoClass.userHeadVersion, tempCardSampleInfoClass.userName, tempCardSampleInfoClass.userLv, tempCardSampleInfoClass.userType, tempCardSampleInfoClass.userKind, tempCardSampleInfoClass.animationHeadId, tempCardSampleInfoClass.outFrameId);
            if (tempCardSampleInfoClass.userType == UserType.normal)
            {
                WindowManager.sInstance.ChangeState(WindowManagerState.WMS_NormalUserInfo);
            }
            else if (tempCardSampleInfoClass.userType == UserType.kol)
            {
                WindowManager.sInstance.ChangeState(WindowManagerState.WMS_AuthorUserInfo);
            }
        }
	}

	/// <summary>
	/// Empty handler assigned to heads that should not respond to clicks.
	/// </summary>
	public void NotJump (GameObject go)
	{

	}

    public void OnClickDelete()
    {
        // Nothing happens if no callback is assigned or no record has been applied yet.
        if (deleteCallBack != null && tempCardSampleInfoClass != null)
        {
            deleteCallBack.Invoke(tempCardSampleInfoClass);
        }
    }

    public void OnClickCollect()
    {
        if (collectCallBack != null && tempCardSampleInfoClass != null)
        {
            collectCallBack.Invoke(tempCardSampleInfoClass);
        }
    }

    public void RefreshCollect()
    {
        if (tempCardSampleInfoClass != null)
        {
            // collectState "0" shows the uncollected sprite. Any other value shows the collected
            // one. Without a record, the sprite is left unchanged.
            if (tempCardSampleInfoClass.collectState == "0")
            {
                collectButton.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "posts_icon_collect";
            }
            else
            {
                collectButton.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "posts_icon_collected";
            }
        }
    }
}
