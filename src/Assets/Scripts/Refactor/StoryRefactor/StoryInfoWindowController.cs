/*
 * Shows one story's detail window: the header, the main author, the stats, tags, the chapter grid,
 * the reward strip and the reward-user ranking, all built from a StoryInfo in tempStoryInfo.
 * FirstLogin takes that StoryInfo from CardDetailInfoManager.WorkList when a usable entry exists,
 * and otherwise requests it; GetStoryInfoSuccess later reads the same WorkList entry and runs the
 * same SetUI. SetUI stacks the sections held in AllWidgets by index, placing each one below the
 * previous one using heights it computes itself. The week, month and all tabs send a code to
 * GetRewardList, and GetRewardListSuccess rebuilds the ranking rows for that code. tempUserList
 * keeps user info keyed by uuId, so a head click, whose GameObject name is that uuId, can open the
 * matching profile window.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class StoryInfoWindowController : MonoBehaviour
{

    public UITable allUITable;
    public UILabel StoryTitle;
    public UITexture StoryMainImage;
    public UILabel clickNumber;
    public UILabel populationNumber;
    public UILabel likeNumber;
    public UILabel shareNumber;
    public UILabel includeText;

    public UITexture newHead;
    public UITexture newFrame;
    public UILabel newTitle;
    public UILabel newName;
    public UILabel newLv;
    public UIGrid authorListGrid;
    public GameObject authorPrefab;

    public UITexture newChapterBackground;
    public UILabel newChapterTimeLabel;
    public UILabel newChapterNumber;
    public UILabel newChapterTitle;
    public UILabel newChapterLikeNumber;
    public UILabel newChapterShareNumber;
    public UIGrid chapterInfoGrid;
    public GameObject chapterInfoPrefab;
	public UISprite chapterBackground;
    
	public UILabel goonLabel;

    public UIGrid tagsParent;
    public GameObject tagsPrefab;

    public UIGrid goldUserGrid;
    public UISprite weekButton;
    public UISprite monthButton;
    public UISprite allButton;
    public UILabel weekLabel;
    public UILabel monthLabel;
    public UILabel allLabel;
    
	public UITexture listBackground;

	public GameObject ShowMoreChapterButton;
	
	public UILabel rewardNumberLabel;
	public GameObject rewardMoreObj;
	/// <summary>
	/// Fixed head slots for the reward strip; SetRewardInfo fills a contiguous run of them and
	/// clears the rest.
	/// </summary>
	public List<imageLoad> rewardHeadList = new List<imageLoad>();

    /// <summary>
    /// Section roots that SetUI and OnClickShowAllChapter position vertically; only indices 1, 3, 6
    /// and 7 are used, and 6 is the chapter section, whose UIWidget height is set here.
    /// </summary>
    public List<GameObject> AllWidgets = new List<GameObject>();
	
	/// <summary>
	/// Chapter id that the continue-reading button opens; SetGoToInfo sets it, and
	/// gotoOldReadHistory ignores it while it is empty.
	/// </summary>
	private string gotoIdInfo = string.Empty;
    private List<GameObject> goldUserObjArray = new List<GameObject>();
    /// <summary>
    /// Maps uuId to the user info used by OnClickUserHead; entries are only added, so the first
    /// info stored for a uuId stays.
    /// </summary>
    private Dictionary<string, AuthorUserInfo> tempUserList = new Dictionary<string, AuthorUserInfo>();
    /// <summary>
    /// Tag objects from the last SetUI call, destroyed before new tags are created so repeated
    /// calls do not pile up.
    /// </summary>
    private List<GameObject> tagObjs = new List<GameObject>();

    public UILabel rewardTitle;
    public UILabel GoToHistoryLabel;
	public StoryInfo tempStoryInfo;

    // Use this for initialization
    void Start()
    {
        // Unity runs OnEnable before Start, so on the first enable SetGoToInfo finds tempStoryInfo
        // still null and changes nothing; the label is filled once SetUI runs.
        FirstLogin();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
        WindowManager.sInstance.HideFish();
        // Re-registers this window's back handler each time it is enabled, replacing whatever
        // handler was set before.
        CoroutineProvider.sInstance.theBack = new WindowManager.CallBack(OnClickBack);
        // Refreshes the continue label on re-enable, since reading in another window may have
        // changed the read history.
        SetGoToInfo();
    }

	void OnDisable()
	{
		ToolScript.CleanMemery();
	}

    //首次进入
    public void FirstLogin()
    {
        // With no story id set, nothing is loaded and the window keeps its previous content.
        if(!string.IsNullOrEmpty(CardDetailInfoManager.sInstance.NowShowStoryInfoId))
        {
            // The cached entry is used only if it exists and has a non-empty mainImage; any other
            // entry is fetched from the server again.
            if(CardDetailInfoManager.sInstance.WorkList.ContainsKey(CardDetailInfoManager.sInstance.NowShowStoryInfoId) && !string.IsNullOrEmpty(CardDetailInfoManager.sInstance.WorkList[CardDetailInfoManager.sInstance.NowShowStoryInfoId].mainImage))
            {
                tempStoryInfo = CardDetailInfoManager.sInstance.WorkList[CardDetailInfoManager.sInstance.NowShowStoryInfoId];
                SetUI();
                // On this cached path the week tab is selected and requested, but SetUI has
                // already scheduled OnClickAll for 0.5 s later, which then selects the all tab and
                // requests that list.
                OnClickWeekButton();
            }
            else
            {
                GetServerDataControler.GDC.GetStoryInfoNew(gameObject, CardDetailInfoManager.sInstance.NowShowStoryInfoId, null, null);
            }
        }
    }

	private void SetRewardInfo()
	{
		if(tempStoryInfo != null)
		{
			// The count is shortened by GetSampleNumber before the suffix is added; more than 10
			// rewards also shows the more indicator.
			rewardNumberLabel.text = ToolScript.GetSampleNumber(tempStoryInfo.rewardNumber, false) + "人已赏";
			if(tempStoryInfo.rewardNumber > 10)
			{
				ToolScript.ActiveObj(rewardMoreObj);
			}
			else
			{
				ToolScript.DisActiveObj(rewardMoreObj);
			}
			
			int tempLen = tempStoryInfo.rewardHeadArray.Count;
			//2的倍数
			int widthCount = 4 - (((tempLen + 1) / 2) - 1);
			Extend.SetPositionX(rewardNumberLabel.transform, widthCount * 40);
			
			for(int i = 0, j = rewardHeadList.Count; i < j; i++)
			{
				// Slots in the range [widthCount, widthCount + tempLen) show heads in order. For
				// example, 3 heads with widthCount 3 puts heads 0, 1, 2 in slots 3, 4, 5; heads
				// beyond the last slot are not shown.
				if(i >= widthCount && i < widthCount + tempLen)
				{
					rewardHeadList[i].SetInfo(true, tempStoryInfo.rewardHeadArray[i - widthCount]);
				}
				else
				{
					rewardHeadList[i].SetInfo(false, string.Empty);
				}
			}
		}
	}

    //设置界面显示内容
    private void SetUI()
    {
        if(tempStoryInfo != null)
        {
			StoryTitle.text = tempStoryInfo.workName;
			rewardTitle.text = ToolScript.GetStoryRewardTitle();
			
			SetRewardInfo();
			
            // Queues the main image as a thumbnail download; the texture arrives later, and
            // FinishCallback runs when it does.
            ToolScript.AddTextureToDownloadList(StoryMainImage, tempStoryInfo.mainImage, DownloadImageType.Thumbnail, false, FinishCallback);

            // Section 3 is pinned at y = -275 and serves as the anchor for the sections placed
            // below it.
            Extend.SetPositionY(AllWidgets[3].transform, 0 - 175 - 100);

            //作者列表
            int tempLen = tempStoryInfo.authorList.Count;
            for (int i = 0; i < tempLen; i++)
            {
                // Only the author whose uuId equals singleAuthor fills the header, and the loop
                // stops at the first match; if none matches, the header keeps whatever it showed
                // before.
                if (tempStoryInfo.authorList[i].uuId == tempStoryInfo.singleAuthor)
                {
					
                    // An animated head configured for the author takes precedence over the plain
                    // head image.
                    ChangeUserBaseInfoHeadInfo tempAnimationHeadInfo = ChangeUserBaseInfoManager.GetConfigAnimationHead(tempStoryInfo.authorList[i].animationHeadId);
                    if (tempAnimationHeadInfo != null)
                    {
                        ToolScript.AddTextureToDownloadList(newHead.gameObject.GetComponent<AnimationHeadController>(), tempAnimationHeadInfo);
                    }
                    else
                    {
                        ToolScript.AddTextureToDownloadList(newHead, tempStoryInfo.authorList[i], DownloadImageType.HeadImage, null);
                    }
                    // The frame is set only when a frame config is found; otherwise the frame
                    // texture is left unchanged.
                    ChangeUserBaseInfoHeadInfo tempOFrameInfo = ChangeUserBaseInfoManager.GetConfigFrame(tempStoryInfo.authorList[i].outFrameId);
                    if (tempOFrameInfo != null)
                    {
                        ToolScript.AddTextureToDownloadList(newFrame, tempOFrameInfo.url, DownloadImageType.frame);
                    }
                    newName.text = tempStoryInfo.authorList[i].otherName;

                    //等级设置
                    UISprite tempLvBG = newLv.transform.parent.GetComponent<UISprite>();
                    tempLvBG.spriteName = ToolScript.GetUserTypeSpriteName(tempStoryInfo.authorList[i].userType, tempStoryInfo.authorList[i].userKind);
                    tempLvBG.MakePixelPerfect();

                    // none hides the whole badge; normal and official keep only the badge sprite
                    // and hide its background and level text; kol shows the level text as well.
                    switch (tempStoryInfo.authorList[i].userType)
                    {
                        case UserType.none:
                            ToolScript.DisActiveObj(newLv.transform.parent.gameObject);
                            break;
                        case UserType.normal:
                            List<GameObject> tDisActiveList = new List<GameObject>();
                            tDisActiveList.Add(newLv.transform.parent.FindChild("background").gameObject);
                            tDisActiveList.Add(newLv.gameObject);
                            ToolScript.DisActiveObj(tDisActiveList);
                            ToolScript.ActiveObj(newLv.transform.parent.gameObject);
                            break;
                        case UserType.kol:
                            newLv.text = tempStoryInfo.authorList[i].lv;
                            List<GameObject> tActiveList = new List<GameObject>();
                            tActiveList.Add(newLv.transform.parent.FindChild("background").gameObject);
                            tActiveList.Add(newLv.gameObject);
                            ToolScript.ActiveObj(tActiveList);
                            ToolScript.ActiveObj(newLv.transform.parent.gameObject);
                            break;
                        case UserType.official:
                            List<GameObject> tDActiveList = new List<GameObject>();
                            tDActiveList.Add(newLv.transform.parent.FindChild("background").gameObject);
                            tDActiveList.Add(newLv.gameObject);
                            ToolScript.DisActiveObj(tDActiveList);
                            ToolScript.ActiveObj(newLv.transform.parent.gameObject);
                            break;
                        default:
                            break;
                    }


                    //点击跳到作者信息界面
                    newName.transform.parent.gameObject.name = tempStoryInfo.authorList[i].uuId;
                    if (!tempUserList.ContainsKey(tempStoryInfo.authorList[i].uuId))
                    {
                        tempUserList.Add(tempStoryInfo.authorList[i].uuId, Factory.CreateAuthorInfo(tempStoryInfo.authorList[i].uuId, tempStoryInfo.authorList[i].headUrl, tempStoryInfo.authorList[i].headVersion, tempStoryInfo.authorList[i].otherName, tempStoryInfo.authorList[i].lv, tempStoryInfo.authorList[i].userType, tempStoryInfo.authorList[i].userKind, tempStoryInfo.authorList[i].animationHeadId, tempStoryInfo.authorList[i].outFrameId));
                    }

                    break;
                }
            }
            
            // Section 1 sits 100 below section 3, so at y = -375.
            Extend.SetPositionY(AllWidgets[1].transform, AllWidgets[3].transform.localPosition.y - 80 - 20);
            // Each stat goes through GetImageWOrHFloat, is truncated to an int, and is then
            // shortened for display.
            clickNumber.text = ToolScript.GetSampleNumber((int)ToolScript.GetImageWOrHFloat(tempStoryInfo.clickNumber, 0));
            populationNumber.text = ToolScript.GetSampleNumber((int)ToolScript.GetImageWOrHFloat(tempStoryInfo.popularNumber, 0));
            likeNumber.text = ToolScript.GetSampleNumber((int)ToolScript.GetImageWOrHFloat(tempStoryInfo.likeNumber, 0)); ;
            shareNumber.text = ToolScript.GetSampleNumber((int)ToolScript.GetImageWOrHFloat(tempStoryInfo.shareNumber, 0)); ;
            
            SetGoToInfo();

			ToolScript.DestoryGameobjectList(tagObjs);
            //tag
            for (int i = 0, j = tempStoryInfo.tagsList.Count; i < j; i++)
            {
				// Each tag is created under the tag grid and named by its index; repositionNow
				// below lets the grid lay them out.
				GameObject tempTag = CoroutineProvider.sInstance.CreateObj(tagsPrefab, tagsParent.transform, i.ToString());
                tempTag.transform.FindChild("Label").GetComponent<UILabel>().text = tempStoryInfo.tagsList[i];
				tagObjs.Add(tempTag);
            }
            //立刻重排
            tagsParent.repositionNow = true;
            
            //最新章节
            Extend.SetPositionY(AllWidgets[6].transform, AllWidgets[1].transform.localPosition.y - AllWidgets[1].GetComponent<UIWidget>().height);
           
            //章节列表
			int tempTotalLen = tempStoryInfo.storySampleInfo.Count;
			// At most the 20 newest chapters are shown at first.
			int fixLen = tempStoryInfo.storySampleInfo.Count > 20 ? 20 : tempStoryInfo.storySampleInfo.Count;
            // Walks storySampleInfo from the end, newest first; with 25 chapters, i runs from 24
            // down to 5. Chapters missing from StoryChapterList get no item, and each item's name
            // is its storySampleInfo index.
            for (int i = tempTotalLen - 1, j = tempTotalLen - 1 - fixLen; i > j; i--)
            {
                if (CardDetailInfoManager.sInstance.StoryChapterList.ContainsKey(tempStoryInfo.storySampleInfo[i]))
                {
                    CreateChapterListItem(i, CardDetailInfoManager.sInstance.StoryChapterList[tempStoryInfo.storySampleInfo[i]]);
                }
            }
            //立刻重排
            chapterInfoGrid.repositionNow = true;
            // The grid has 4 columns, each row 50 high with an 11 gap, plus 30 padding. For fixLen
            // 20 that is 5 rows and 30 + 250 + 44 = 324; for fixLen 0, integer division gives one
            // row and 80.
            tempLen = (fixLen - 1) / 4 + 1;
            tempLen = 30 + 50 * tempLen + 11 * (tempLen - 1);
            AllWidgets[6].GetComponent<UIWidget>().height = tempLen;
            chapterBackground.height = tempLen;
            
			if(tempStoryInfo.storySampleInfo.Count > 20)
			{
				ToolScript.ActiveObj(ShowMoreChapterButton);
				// The extra 55 for the show-more button is added to the section height only;
				// chapterBackground keeps the grid height.
				AllWidgets[6].GetComponent<UIWidget>().height += 55;
			}
			else
			{
				ToolScript.DisActiveObj(ShowMoreChapterButton);
			}

            //介绍
            Extend.SetPositionY(AllWidgets[7].transform, AllWidgets[6].transform.localPosition.y - AllWidgets[6].GetComponent<UIWidget>().height - 30);
            
            //金手指
            ToolScript.DestoryGameobjectList(goldUserObjArray);
            goldUserObjArray.Clear();
            // The week ranking is drawn at once from the data already held, before any tab request
            // returns.
            tempLen = tempStoryInfo.weekUserInfo.Count;
            for (int i = 0; i < tempLen; i++)
            {
                CreateGoldUserListItem(i, tempStoryInfo.weekUserInfo[i]);
                if (!tempUserList.ContainsKey(tempStoryInfo.weekUserInfo[i].userInfo.uuId))
                {
                    tempUserList.Add(tempStoryInfo.weekUserInfo[i].userInfo.uuId, Factory.CreateAuthorInfo(tempStoryInfo.weekUserInfo[i].userInfo.uuId, tempStoryInfo.weekUserInfo[i].userInfo.headUrl, tempStoryInfo.weekUserInfo[i].userInfo.headVersion, tempStoryInfo.weekUserInfo[i].userInfo.otherName, tempStoryInfo.weekUserInfo[i].userInfo.lv, tempStoryInfo.weekUserInfo[i].userInfo.userType, tempStoryInfo.weekUserInfo[i].userInfo.userKind, tempStoryInfo.weekUserInfo[i].userInfo.animationHeadId, tempStoryInfo.weekUserInfo[i].userInfo.outFrameId));
                }
            }
			ToolScript.AddTextureToDownloadList(listBackground, tempStoryInfo.backgroundInfo, DownloadImageType.Thumbnail, false);
			// After half a second, switches to the all tab and requests that ranking.
			Invoke("OnClickAll", 0.5f);
        }
    }

	private void SetGoToInfo()
	{
		if(tempStoryInfo != null)
		{
			// Factory.GetInfo returns the stored chapter id for this story from the read history.
			if(AllTempData.sInstance.storyReadHistory.Contains(tempStoryInfo.id))
	        {
	            gotoIdInfo = Factory.GetInfo(AllTempData.sInstance.storyReadHistory, tempStoryInfo.id);
	            // If that chapter is still listed, the label shows its 1-based position; if it was
	            // removed, a generic continue text is shown.
	            if(tempStoryInfo.storySampleInfo.Contains(gotoIdInfo))
	            {	
					goonLabel.text = "续看(第" + (tempStoryInfo.storySampleInfo.IndexOf(gotoIdInfo) + 1).ToString() + "话)";	
	            }
	            else
	            {
	                goonLabel.text = "继续阅读";
	            }
	        }
	        else
	        {
	            goonLabel.text = "开始阅读";
	            // With no history, reading starts at the first chapter, so this path needs
	            // storySampleInfo to hold at least one entry; an empty list throws here.
	            gotoIdInfo = tempStoryInfo.storySampleInfo[0];
	        }
		}
	}

    /// <summary>
    /// 创建一個作者列表對象
    /// </summary>
    /// <returns></returns>
    private Transform CreateAuthorListItem(int i, UserBaseInfo info)
    {
        // Each author item is named by uuId, so the shared OnClickUserHead handler can look it up
        // in tempUserList.
        GameObject tempObj = Instantiate(authorPrefab) as GameObject;
        tempObj.transform.parent = authorListGrid.transform;
        tempObj.transform.localPosition = Vector3.zero;
        tempObj.transform.localEulerAngles = Vector3.zero;
        tempObj.transform.localScale = Vector3.one;
        tempObj.name = info.uuId.ToString();
        tempObj.GetComponent<UserHeadItemController>().SetInfo(Factory.CreateAuthorInfo(info));

        UIEventListener.Get(tempObj).onClick = OnClickUserHead;
        
        //立刻重排
        authorListGrid.repositionNow = true;
        return tempObj.transform;
    }

    /// <summary>
    /// 创建一個章節列表對象
    /// </summary>
    /// <returns></returns>
    private Transform CreateChapterListItem(int i, StoryChapterInfoClass info)
    {
        
        // The item is named by its storySampleInfo index, which OnClickChapter parses back into a
        // chapter id.
        GameObject tempObj = Instantiate(chapterInfoPrefab) as GameObject;
        tempObj.transform.parent = chapterInfoGrid.transform;
        tempObj.transform.localPosition = Vector3.zero;
        tempObj.transform.localEulerAngles = Vector3.zero;
        tempObj.transform.localScale = Vector3.one;
        tempObj.name = i.ToString();
        ToolScript.ActiveObj(tempObj.transform.FindChild("line").gameObject);
        tempObj.transform.FindChild("title").GetComponent<UILabel>().text = "第" + info.ChapterName + "话";
        UIEventListener.Get(tempObj).onClick = OnClickChapter;
        
        //立刻重排
        chapterInfoGrid.repositionNow = true;

        return tempObj.transform;
    }

    /// <summary>
    /// 创建一個章節列表對象，指定生成位置
    /// </summary>
    /// <returns></returns>
    private Transform CreateChapterListItem(int i, StoryChapterInfoClass info, Vector3 beginPosition)
    {

        GameObject tempObj = Instantiate(chapterInfoPrefab) as GameObject;
        tempObj.transform.parent = chapterInfoGrid.transform;
        tempObj.transform.localPosition = beginPosition;
        tempObj.transform.localEulerAngles = Vector3.zero;
        tempObj.transform.localScale = Vector3.one;
        tempObj.name = i.ToString();
        ToolScript.ActiveObj(tempObj.transform.FindChild("line").gameObject);
        tempObj.transform.FindChild("title").GetComponent<UILabel>().text = "第" + info.ChapterName + "话";
        UIEventListener.Get(tempObj).onClick = OnClickChapter;
        

        return tempObj.transform;
    }

    private void CreateGoldUserListItem(int i, RewardUserInfo info)
    {
        GameObject tempObj = Instantiate(authorPrefab) as GameObject;
        tempObj.transform.parent = goldUserGrid.transform;
        // Rows are placed 80 apart by index directly, not through grid repositioning, so index 3
        // sits at y = -240.
        tempObj.transform.localPosition = new Vector3(0, -80 * i, 0);
        tempObj.transform.localEulerAngles = Vector3.zero;
        tempObj.transform.localScale = Vector3.one;
        tempObj.name = info.userInfo.uuId.ToString();
        tempObj.GetComponent<UserHeadItemController>().SetInfoNew(info.userInfo, info.gold);
        UIEventListener.Get(tempObj).onClick = OnClickUserHead;
        // Tracked so the next ranking rebuild or failure can destroy it.
        goldUserObjArray.Add(tempObj);
    }

    /// <summary>
    /// Resets all three tabs to the unselected sprite and brown text, then highlights only the
    /// given tab in white.
    /// </summary>
    private void SetButton(UISprite temp, UILabel tempLabel)
    {
        weekButton.spriteName = "comic_bar_bg";
        monthButton.spriteName = "comic_bar_bg";
        allButton.spriteName = "comic_bar_bg";
        weekLabel.color = new Color32(146, 86, 16, 255);
        monthLabel.color = new Color32(146, 86, 16, 255);
        allLabel.color = new Color32(146, 86, 16, 255);

        temp.spriteName = "comic_bar_selected";
        tempLabel.color = new Color32(255, 255, 255, 255);
    }
    #region 按鈕回調
    public void gotoOldReadHistory()
    {
        // Nothing happens until SetGoToInfo has picked a chapter.
        if (!string.IsNullOrEmpty(gotoIdInfo))
        {
            CardDetailInfoManager.sInstance.NowShowStoryChapterInfoId = gotoIdInfo;
            WindowManager.sInstance.ChangeState(WindowManagerState.WMS_StoryRead, true);
        }
    }

    #region 控制器按鈕回調
    /// <summary>
    /// 點擊作者小頭像
    /// </summary>
    /// <param name="go"></param>
    public void OnClickUserHead(GameObject go)
    {
        // Names not in tempUserList are ignored, and so is the current user's own head.
        if (tempUserList.ContainsKey(go.name))
        {
            if (tempUserList[go.name].uuId == MyUserInfoManager.sInstance.uuId)
            {
                return;
            }
            OtherUserInfoManager.sInstance.tempNowShowUserInfo = tempUserList[go.name];
            // tempNowShowUserInfo is set before the type check, but only normal and kol users open
            // a profile window; other types stay on this screen.
            if (OtherUserInfoManager.sInstance.tempNowShowUserInfo.userType == UserType.normal)
            {
                WindowManager.sInstance.ChangeState(WindowManagerState.WMS_NormalUserInfo, true);
            }
            else if (OtherUserInfoManager.sInstance.tempNowShowUserInfo.userType == UserType.kol)
            {
                WindowManager.sInstance.ChangeState(WindowManagerState.WMS_AuthorUserInfo, true);
            }
        }
    }

    /// <summary>
    /// 點擊章節列表
    /// </summary>
    /// <param name="go"></param>
    public void OnClickChapter(GameObject go)
    {
        // go.name must be a numeric storySampleInfo index as set by CreateChapterListItem;
        // int.Parse throws on anything else.
        int id = int.Parse(go.name);
        CardDetailInfoManager.sInstance.NowShowStoryChapterInfoId = tempStoryInfo.storySampleInfo[id];
        WindowManager.sInstance.ChangeState(WindowManagerState.WMS_StoryRead, true);
    }
	
	/// <summary>
	/// 查看所有话数
	/// </summary>
	public void OnClickShowAllChapter()
	{
		
		int tempLen = 0;
		int tempTotalLen = tempStoryInfo.storySampleInfo.Count;
		// Only stories with more than 20 chapters have hidden older chapters to add.
		if(tempTotalLen > 20)
		{
			// Adds the older chapters, newest of them first, continuing the 4-column layout 138
			// wide and 61 tall from y = -305. The sixth item added, tempLen 5, lands at (138,
			// -366).
			for (int i = tempTotalLen - 1 - 20; i >= 0; i--)
			{
				if (CardDetailInfoManager.sInstance.StoryChapterList.ContainsKey(tempStoryInfo.storySampleInfo[i]))
				{
					Transform tempObj = CreateChapterListItem(i, CardDetailInfoManager.sInstance.StoryChapterList[tempStoryInfo.storySampleInfo[i]], new Vector3(0, -305, 0));
					Extend.SetPositionXY(tempObj, 138 * (tempLen % 4), -305 - 61 * (tempLen / 4));
					tempLen++;
				}
			}
			
		    // The height is recomputed for every chapter; 25 chapters make 7 rows and 30 + 350 +
		    // 66 = 446. No 55 is added because the button is hidden below.
		    tempLen = (tempStoryInfo.storySampleInfo.Count - 1) / 4 + 1;
            tempLen = 30 + 50 * tempLen + 11 * (tempLen - 1);
            AllWidgets[6].GetComponent<UIWidget>().height = tempLen;
            chapterBackground.height = tempLen;
            
			Extend.SetPositionY(AllWidgets[7].transform, AllWidgets[6].transform.localPosition.y - AllWidgets[6].GetComponent<UIWidget>().height - 30);
			
			ToolScript.DisActiveObj(ShowMoreChapterButton);
		}
	}

    /// <summary>
    /// 赏金
    /// </summary>
    public void OnClickSendGold()
    {
        // Visitors get a login prompt instead of the reward window.
        if (AllTempData.sInstance.isVisitor)
        {
            WindowManager.sInstance.ShowTip(TipManagerState.WMS_VistorLogin);
            return;
        }
        if(tempStoryInfo != null)
        {
            // Rewarding one's own story is blocked with a tip.
            if (tempStoryInfo.singleAuthor == MyUserInfoManager.sInstance.uuId)
            {
                WindowManager.sInstance.ShowTip(TipManagerState.WMS_Univeraltip, new List<string> {
                    "不乖哦~居然想自攻自受~这样的交易是不被允许的~"});
                return;
            }
            //弹出赏金窗口
            WindowManager.sInstance.ShowTip(TipManagerState.WMS_Reward, RewardSuccessCallback);
        }
    }

    /// <summary>
    /// 本周按鈕
    /// </summary>
    public void OnClickWeekButton()
    {
        SetButton(weekButton, weekLabel);
        // The codes "0", "1" and "2" match the cases in GetRewardListSuccess.
        GetServerDataControler.GDC.GetRewardList(gameObject, tempStoryInfo.id, "0");
    }

    /// <summary>
    /// 本月按鈕
    /// </summary>
    public void OnClickMonth()
    {
        SetButton(monthButton, monthLabel);
        GetServerDataControler.GDC.GetRewardList(gameObject, tempStoryInfo.id, "1");
    }

    /// <summary>
    /// 所有按鈕
    /// </summary>
    public void OnClickAll()
    {
        SetButton(allButton, allLabel);
        GetServerDataControler.GDC.GetRewardList(gameObject, tempStoryInfo.id, "2");
    }

    /// <summary>
    /// 返回按鈕
    /// </summary>
    public void OnClickBack()
    {
        WindowManager.sInstance.HideFish();
        WindowManager.sInstance.StoryInfoLoadBack();
    }

    #endregion
    #endregion
    #region 回調
    public void FinishCallback()
    {

    }
    /// <summary>
    /// 獲取作品信息掉用回調
    /// </summary>
    public void GetStoryInfoSuccess()
    {
        // If the entry is still missing, nothing is drawn, but the loading indicator is hidden
        // either way.
        if (CardDetailInfoManager.sInstance.WorkList.ContainsKey(CardDetailInfoManager.sInstance.NowShowStoryInfoId))
        {
            tempStoryInfo = CardDetailInfoManager.sInstance.WorkList[CardDetailInfoManager.sInstance.NowShowStoryInfoId];
            SetUI();
        }
        WindowManager.sInstance.HideFish();
    }

    public void GetStoryInfoFail()
    {
        WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, TipImageType.error);
        WindowManager.sInstance.HideFish();
    }

    /// <summary>
    /// 獲取賞金段位列表掉用回調
    /// </summary>
    public void GetRewardListSuccess(string sta)
    {
        // Rows from the previous tab are destroyed first; an unknown code leaves the ranking
        // empty.
        ToolScript.DestoryGameobjectList(goldUserObjArray);
        goldUserObjArray.Clear();
        switch (sta)
        {
            case "0":
                int tempLen = tempStoryInfo.weekUserInfo.Count;
                for (int i = 0; i < tempLen; i++)
                {
                    CreateGoldUserListItem(i, tempStoryInfo.weekUserInfo[i]);
                    if (!tempUserList.ContainsKey(tempStoryInfo.weekUserInfo[i].userInfo.uuId))
                    {
                        tempUserList.Add(tempStoryInfo.weekUserInfo[i].userInfo.uuId, Factory.CreateAuthorInfo(tempStoryInfo.weekUserInfo[i].userInfo.uuId, tempStoryInfo.weekUserInfo[i].userInfo.headUrl, tempStoryInfo.weekUserInfo[i].userInfo.headVersion, tempStoryInfo.weekUserInfo[i].userInfo.otherName, tempStoryInfo.weekUserInfo[i].userInfo.lv, tempStoryInfo.weekUserInfo[i].userInfo.userType, tempStoryInfo.weekUserInfo[i].userInfo.userKind, tempStoryInfo.weekUserInfo[i].userInfo.animationHeadId, tempStoryInfo.weekUserInfo[i].userInfo.outFrameId));
                    }
                }
                break;
            case "1":
                tempLen = tempStoryInfo.monthUserInfo.Count;
                for (int i = 0; i < tempLen; i++)
                {
                    CreateGoldUserListItem(i, tempStoryInfo.monthUserInfo[i]);
                    if (!tempUserList.ContainsKey(tempStoryInfo.monthUserInfo[i].userInfo.uuId))
                    {
                        tempUserList.Add(tempStoryInfo.monthUserInfo[i].userInfo.uuId, Factory.CreateAuthorInfo(tempStoryInfo.monthUserInfo[i].userInfo.uuId, tempStoryInfo.monthUserInfo[i].userInfo.headUrl, tempStoryInfo.monthUserInfo[i].userInfo.headVersion, tempStoryInfo.monthUserInfo[i].userInfo.otherName, tempStoryInfo.monthUserInfo[i].userInfo.lv, tempStoryInfo.monthUserInfo[i].userInfo.userType, tempStoryInfo.monthUserInfo[i].userInfo.userKind, tempStoryInfo.monthUserInfo[i].userInfo.animationHeadId, tempStoryInfo.monthUserInfo[i].userInfo.outFrameId));
                    }
                }
                break;
            case "2":
                tempLen = tempStoryInfo.allUserInfo.Count;
                for (int i = 0; i < tempLen; i++)
                {
                    CreateGoldUserListItem(i, tempStoryInfo.allUserInfo[i]);
                    if (!tempUserList.ContainsKey(tempStoryInfo.allUserInfo[i].userInfo.uuId))
                    {
                        tempUserList.Add(tempStoryInfo.allUserInfo[i].userInfo.uuId, Factory.CreateAuthorInfo(tempStoryInfo.allUserInfo[i].userInfo.uuId, tempStoryInfo.allUserInfo[i].userInfo.headUrl, tempStoryInfo.allUserInfo[i].userInfo.headVersion, tempStoryInfo.allUserInfo[i].userInfo.otherName, tempStoryInfo.allUserInfo[i].userInfo.lv, tempStoryInfo.allUserInfo[i].userInfo.userType, tempStoryInfo.allUserInfo[i].userInfo.userKind, tempStoryInfo.allUserInfo[i].userInfo.animationHeadId, tempStoryInfo.allUserInfo[i].userInfo.outFrameId));
                    }
                }
                break;
            default:
                break;
        }
        WindowManager.sInstance.HideFish();
    }

    public void GetRewardListFail()
    {
        // On failure the ranking is emptied rather than left showing the previous tab's rows.
        ToolScript.DestoryGameobjectList(goldUserObjArray);
        goldUserObjArray.Clear();
        WindowManager.sInstance.HideFish();
    }

    ///赏金成功后的回调
    public void RewardSuccessCallback()
    {
        if (tempStoryInfo != null)
        {
            // iWasRewardIndex 0 means this user has not rewarded yet; a repeat reward leaves the
            // count and heads unchanged.
            if (tempStoryInfo.iWasRewardIndex == 0)
            {
                tempStoryInfo.rewardNumber++;
                tempStoryInfo.iWasRewardIndex = tempStoryInfo.rewardNumber;
                tempStoryInfo.rewardHeadArray.Insert(0, MyUserInfoManager.sInstance.headUrl);
                // This caps the list at 9 once it reaches 10. From 9 heads, the insert makes 10
                // and index 9 is removed, leaving 9; from 8 heads, the list becomes 9 and nothing
                // is removed.
                if(tempStoryInfo.rewardHeadArray.Count >= 10)
                {
                    tempStoryInfo.rewardHeadArray.RemoveAt(9);
                }
            }
            BoxOpenManager.SetActiveItemState("1", tempStoryInfo.singleAuthor);
        }

		// Redraws the reward strip from the updated counts.
		SetRewardInfo();
    }
    #endregion

}
