/*
 * Shows one forum's cards in a pooled, pull-to-refresh scroll view and sends taps on cards to
 * other window states. Start reads the forum id from AllTempData.sInstance.tempShowForumId. The
 * ForumInfoClass cached in ForumManager for that id holds the ordered id list (cardIdList) and the
 * loaded cards (cardTable). Loading has two steps: GetForumCardIdList fetches ids, then
 * GetForumCardIdListSuccess asks GetForumCardList for the next batch of at most 10 cards, and
 * GetForumCardListSuccess builds or extends the items. The canRefresh flag makes pulls do nothing
 * while it is false.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;


public class BBSWindow : LoopAndRefreshBase
{
    /// <summary>
    /// Tabs are indexed by position, not by forum id: index 0 is forum "2", 1 is "3", 2 is "4" and
    /// 3 is "1", as SetTopBar and the OnClickTopBar methods use them. topBarTitle needs at least as
    /// many entries as topBarBackground, and topBarPoint needs at least 4.
    /// </summary>
    public List<UISprite> topBarBackground = new List<UISprite>();
    public List<UILabel> topBarTitle = new List<UILabel>();
    public List<GameObject> topBarPoint = new List<GameObject>();

    public GameObject sendCard0;
    public GameObject sendCard1;
    public GameObject sendCardButton;

    /// <summary>
    /// Unity runs OnEnable before Start, so the first SetTopBar call sees this value; Start then
    /// replaces it with AllTempData.sInstance.tempShowForumId.
    /// </summary>
    private string nowForumId = "3";
	/// <summary>
	/// Stays true until Start ends, so the empty-list reload in OnEnable cannot fire on the first
	/// enable, which comes before Start.
	/// </summary>
	private bool getDataFirst = true;

    /// <summary>
    /// This is the same object that is stored in ForumManager.sInstance.forumList, so clearing or
    /// filling it here changes the cached entry.
    /// </summary>
    private ForumInfoClass tempForumInfo;

	private static Dictionary<string, int> gz;
    
    void Awake()
    {
        // Makes the first CreateItemList call from LoadMoreOldsFinished reset the scroll position;
        // LoadMoreOldsFinished clears it after that call.
        mFirst = true;
    }

    void Start()
    {
        // At most 8 item objects are created; past that the wrap content recycles them, and it
        // stays disabled until CreateItemList enables it.
        itemMaxNumber = 8;
        singlePageMaxNumber = 4;
        myUIWrapContent.enabled = false;
        myUIWrapContent.onInitializeItem = OnInitializeItem;
        GetRefreshTool();
        // Pulling down runs NewsCallback and pulling up runs MoreOldsCallback.
        refreshTool.NewsCallback = NewsCallback;
        refreshTool.MoreOldsCallback = MoreOldsCallback;
        refreshTool.SetBaseInfo(myUIScrollView);
        // NewsCallback and MoreOldsCallback do nothing while this is false, so pulls are ignored
        // until the flag is set again.
        canRefresh = false;
        nowForumId = AllTempData.sInstance.tempShowForumId;
        // Reuses the cached forum entry if one exists; otherwise it stores a new empty entry, so
        // this load and later ones share it.
        if (ForumManager.sInstance.forumList.ContainsKey(nowForumId))
        {
            tempForumInfo = ForumManager.sInstance.forumList[nowForumId];
        }
        else
        {
            tempForumInfo = new ForumInfoClass();
            ForumManager.sInstance.forumList.Add(nowForumId, tempForumInfo);
        }

        SetTopBar();

        GetMainMenu();
        FirstLogin();

		getDataFirst = false;
    }  
    
    void Update()
    {

    }

	void OnEnable()
	{
		AllTempData.sInstance.SaveData();

		WindowManager.sInstance.HideFish();
		
		CoroutineProvider.sInstance.RunBackground();

        SetTopBar();

        if (refreshTool != null)
        {
            // OnClickItem returns early while nowMove is set, so the flag is cleared for taps to
            // work after the window is shown again.
            refreshTool.nowMove = false;
        }

        // Reloads when WindowManager flags it after the first load, or when Start has run but no
        // items exist. NewsCallback only acts if canRefresh is true, and OnDisable sets it to
        // true.
        if (!mFirst && WindowManager.sInstance.deleteCardBBSNeedRefresh)
        {
            NewsCallback();
        }
		else if (!getDataFirst && itemObjList.Count == 0)
		{
			NewsCallback();
		}
	}

    void OnDisable()
    {
        if (refreshTool != null)
        {
            refreshTool.StopRefresh();
        }
        // Set so that the NewsCallback from the next OnEnable is not blocked by a request that was
        // still pending when the window was hidden.
        canRefresh = true;        
        ToolScript.CleanMemery();
    }

    public override void FirstLogin()
    {
        // ShowFish is paired with HideFish, which every id-list result handler below calls.
        WindowManager.sInstance.ShowFish();
        GetServerDataControler.GDC.GetForumCardIdList(gameObject, nowForumId, null, null);               
    }

    protected override void SetRefreshLineValue()
    {
        if (refreshTool != null)
        {
            // The line value is minus (the GetAllSize result for cardTable minus 5 minus the panel
            // clip height); for example, a size of 1000 and a clip height of 600 give -(1000 - 5 -
            // 600) = -395.
            refreshTool.SetLineValue(-Mathf.RoundToInt(ToolScript.GetAllSize(tempForumInfo.cardTable) - 5 - myUIScrollView.panel.baseClipRegion.w), 0);
        }
    }

    protected override void SetWrapContentMinAndMaxValue()
    {
        // Wrap indices span every loaded card, not just the pooled items; an empty table gives
        // maxIndex -1.
        myUIWrapContent.maxIndex = tempForumInfo.cardTable.Count - 1;
        myUIWrapContent.minIndex = 0;
    }

    public void ShowSendCardButton()
    {
        List<GameObject> tempList = new List<GameObject>();
        tempList.Add(sendCard0);
        tempList.Add(sendCard1);
        ToolScript.ActiveObj(tempList);
    }

    public void HideSendCardButton()
    {
        List<GameObject> tempList = new List<GameObject>();
        tempList.Add(sendCard0);
        tempList.Add(sendCard1);
        ToolScript.DisActiveObj(tempList);
    }

    protected override void CreateItemList(bool needResetPosition)
    {
        int num = 0;
        // With more than 8 cards, only 8 items are pooled and the wrap content recycles them;
        // otherwise there is one item per card and wrapping follows CheckDownPushState.
        if (tempForumInfo.cardTable.Count > itemMaxNumber)
        {
            num = itemMaxNumber;
            myUIWrapContent.enabled = true;
        }
        else
        {
            num = tempForumInfo.cardTable.Count;
            myUIWrapContent.enabled = CheckDownPushState();
        }


        // Only the shortfall is created and existing items are kept, so a fresh load has to
        // destroy them first, as GetForumCardListSuccess does with state "0".
        num = num - itemObjList.Count;
        for (int i = 0; i < num; i++)
        {
            CreateItem();
        }
        num = itemObjList.Count;
        for (int i = 0; i < num; i++)
        {
            // Items are renamed 0 to n-1 so that SortAlphabetically orders them by index; with at
            // most 8 items each name is one digit, so alphabetical and numeric order match.
            itemObjList[i].name = i.ToString();
        }
        SetWrapContentMinAndMaxValue();

        myUIWrapContent.SortAlphabetically();
        myUIWrapContent.WrapContent();
        SetRefreshLineValue();
        CheckDownPushState();

        if (needResetPosition)
        {
            myUIScrollView.ResetPositionZero();
        }
    }

    protected override void CreateItem()
    {
        GameObject tempObj = GameObject.Instantiate(itemPrefab);
        tempObj.transform.parent = myUIWrapContent.transform;
        tempObj.transform.localPosition = Vector3.zero;
        tempObj.transform.localEulerAngles = Vector3.zero;
        tempObj.transform.localScale = Vector3.one;
        // Both the name and realIndex take the item's position in itemObjList, starting at 0.
        tempObj.name = itemObjList.Count.ToString();

        UIEventListener.Get(tempObj).onClick = OnClickItem;

        tempObj.GetComponent<LoopWidget>().realIndex = itemObjList.Count;
        tempObj.GetComponent<LoopWidget>().parentScrollView = myUIScrollView;

        itemObjList.Add(tempObj);
    }

    public void SetTopBar()
    {
        if (ForumManager.sInstance.forumList.ContainsKey(nowForumId)
            && ForumManager.sInstance.forumList[nowForumId] != null)
        {
            // Opening a forum clears its new-card flag, so its own tab gets no dot in this pass.
            ForumManager.sInstance.forumList[nowForumId].ownNewCard = false;
        }

        // First every tab is reset to a hidden background and a dark title, and the dots and the
        // send button are hidden; the current state is applied after that.
        for (int i = 0, n = topBarBackground.Count; i < n; i++)
        {
            ToolScript.DisActiveObj(topBarBackground[i].gameObject);
            topBarTitle[i].color = new Color32(30, 30, 30, 255);
        }
        ToolScript.DisActiveObj(topBarPoint);
        
        ToolScript.DisActiveObj(sendCardButton);

        if (ForumManager.sInstance.forumList.ContainsKey("1") && ForumManager.sInstance.forumList["1"].ownNewCard)
        {
            ToolScript.ActiveObj(topBarPoint[3]);
        }

        if (ForumManager.sInstance.forumList.ContainsKey("2") && ForumManager.sInstance.forumList["2"].ownNewCard)
        {
            ToolScript.ActiveObj(topBarPoint[0]);
        }

        if (ForumManager.sInstance.forumList.ContainsKey("3") && ForumManager.sInstance.forumList["3"].ownNewCard)
        {
            ToolScript.ActiveObj(topBarPoint[1]);
        }

        if (ForumManager.sInstance.forumList.ContainsKey("4") && ForumManager.sInstance.forumList["4"].ownNewCard)
        {
            ToolScript.ActiveObj(topBarPoint[2]);
        }

        // Only forums "1" and "2" show the send-card button.
        switch (nowForumId)
        {
            case "1":
                ToolScript.ActiveObj(topBarBackground[3].gameObject);
                topBarTitle[3].color = new Color32(255, 255, 255, 255);
                ToolScript.ActiveObj(sendCardButton);
                break;
            case "2":
                ToolScript.ActiveObj(topBarBackground[0].gameObject);
                topBarTitle[0].color = new Color32(255, 255, 255, 255);
                ToolScript.ActiveObj(sendCardButton);
                break;
            case "3":
                ToolScript.ActiveObj(topBarBackground[1].gameObject);
                topBarTitle[1].color = new Color32(255, 255, 255, 255);
                break;
            case "4":
                ToolScript.ActiveObj(topBarBackground[2].gameObject);
                topBarTitle[2].color = new Color32(255, 255, 255, 255);
                break;
            default:
                break;
        }
    }
    
    public void OnClickItem(GameObject go)
    {
        if (refreshTool.nowMove)
        {
            return;
        }
        // The card is found by the id that OnInitializeItem stored on the LoopWidget; an id that
        // is not in cardTable, for example after NewsCallback cleared it, is ignored.
        if (!tempForumInfo.cardTable.ContainsKey(go.GetComponent<LoopWidget>().id))
        {
            return;
        }
        // The chosen card is left in CardDetailInfoManager.sInstance.tempSampleCard when the state
        // changes below.
        CardDetailInfoManager.sInstance.tempSampleCard = tempForumInfo.cardTable[go.GetComponent<LoopWidget>().id];

        if (CardDetailInfoManager.sInstance.tempSampleCard != null && CardDetailInfoManager.sInstance.tempSampleCard.isAD)
        {
            // Ad cards log an event, report the read with ReadADCount and open the item's
            // openAdUrl instead of changing state; an ad item without CardSampleInfoItemController
            // does nothing.
            if (go.GetComponent<CardSampleInfoItemController>() != null)
            {
				AndroidAndIos.sInstance.UmengEventAnyly ("4", "点击广告次数");
				string tempAD = go.GetComponent<CardSampleInfoItemController>().openAdUrl;
				GetServerDataControler.GDC.ReadADCount (gameObject, tempAD, null, null);
				ToolScript.OpenURL (tempAD);
            }
			return;
        }

        if (CardDetailInfoManager.sInstance.tempSampleCard != null)
        {
            // Card types map to window states; a type not listed here leaves the window as it is.
            switch (CardDetailInfoManager.sInstance.tempSampleCard.type)
            {
                case CardType.theme:
                case CardType.candidates:
                case CardType.relation:
                case CardType.top:
                case CardType.kolTalk:
                case CardType.vote:
                case CardType.video:
                case CardType.storyIntroduce:
                case CardType.oneByOneCard:
                    WindowManager.sInstance.ChangeState(WindowManagerState.WMS_CardShow, true);
                    break;
                case CardType.crowdfunding:
                    WindowManager.sInstance.ChangeState(WindowManagerState.WMS_Crowdfunding, true);
                    break;
                case CardType.collect:
                    WindowManager.sInstance.ChangeState(WindowManagerState.WMS_Candidates, true);
                    break;
                case CardType.chains:
                case CardType.serials:
                    WindowManager.sInstance.ChangeState(WindowManagerState.WMS_StoryRead, true);
                    break;
                case CardType.buy:
                    WindowManager.sInstance.ChangeState(WindowManagerState.WMS_BuyCardShow, true);
                    break;
				case CardType.storeCard:
					WindowManager.sInstance.ChangeState(WindowManagerState.WMS_ShowStoreGoodsInfo, true);
					break;
                default:
                    break;
            }
        }
    }

    public void OnClickBackButton()
    {
        WindowManager.sInstance.HideFish();
        WindowManager.sInstance.GoToLastState();
    }

    public void OnClickSendCard()
    {
		// Visitors get a login tip instead of the composer.
		if (AllTempData.sInstance.isVisitor)
		{
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_VistorLogin, (WindowManager.CallBack)null, null);
			return;
		}

        // Opens the new-topic screen for the current forum; its result arrives in SendCallback.
        AndroidAndIos.sInstance.OpenNewTopic(MyUserInfoManager.sInstance.uuId, "1", string.Empty, string.Empty, nowForumId, SendCallback, null);
    }

    public void OnClickSendThemeCard()
    {

    }

    public void OnClickCandidatesThemCard()
    {

    }

    public void OnClickTopBar0()
    {
        // Each tab stores its forum id for Start to read and switches to its own state: tab 0 is
        // forum "2" in WMS_BBS1, tab 1 is "3" in WMS_BBS2, tab 2 is "4" in WMS_BBS3, and tab 3 is
        // "1" in WMS_BBS.
        AllTempData.sInstance.tempShowForumId = "2";
        WindowManager.sInstance.HideFish();
        WindowManager.sInstance.ChangeState(WindowManagerState.WMS_BBS1, true);
    }

    public void OnClickTopBar1()
    {
        AllTempData.sInstance.tempShowForumId = "3";
        WindowManager.sInstance.HideFish();
        WindowManager.sInstance.ChangeState(WindowManagerState.WMS_BBS2, true);
    }

    public void OnClickTopBar2()
    {
        AllTempData.sInstance.tempShowForumId = "4";
        WindowManager.sInstance.HideFish();
        WindowManager.sInstance.ChangeState(WindowManagerState.WMS_BBS3, true);
    }

    public void OnClickTopBar3()
    {
        AllTempData.sInstance.tempShowForumId = "1";
        WindowManager.sInstance.HideFish();
        WindowManager.sInstance.ChangeState(WindowManagerState.WMS_BBS, true);
    }

    public override void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // realIndex from the wrap content can be negative, so its absolute value is used; an index
        // at or past the loaded card count leaves the item unchanged.
        int tempIndex = Mathf.Abs(realIndex);

        if (tempIndex < 0 || tempIndex >= tempForumInfo.cardTable.Count)
        {
            Debug.Log(realIndex.ToString());
            return;
        }
        go.name = tempIndex.ToString();
        LoopWidget tempLoopWidget = go.GetComponent<LoopWidget>();
        // The position maps through cardIdList to the card in cardTable; this works because
        // batches are requested in cardIdList order starting at index cardTable.Count.
        CardSampleInfoClass tempCardSampleInfoClass = tempForumInfo.cardTable[tempForumInfo.cardIdList[tempIndex]];
        tempLoopWidget.id = tempCardSampleInfoClass.id;
        // The last argument is false only in forum "2".
        go.GetComponent<CardSampleInfoItemController>().SetInfo(tempCardSampleInfoClass, tempLoopWidget.id, nowForumId == "2" ? false : true); 
    }      

    public override void NewsCallback()
    {
        if (canRefresh)
        {
            canRefresh = false;
            // Clearing both collections makes the next GetForumCardIdListSuccess request the first
            // batch, starting at index 0.
            tempForumInfo.cardTable.Clear();
            tempForumInfo.cardIdList.Clear();
            GetServerDataControler.GDC.GetForumCardIdList(gameObject, nowForumId, null, null);
        }
    }

    public override void MoreOldsCallback()
    {
        if (canRefresh)
        {
            canRefresh = false;
            List<string> tempList = new List<string>();
            // Counts ids not yet loaded, capped at 10: with 25 ids and 8 loaded cards it asks for
            // the ids at indices 8 to 17. When none are left, the id list is fetched again
            // instead.
            int tempCount = tempForumInfo.cardIdList.Count - tempForumInfo.cardTable.Count;
            tempCount = tempCount > 10 ? 10 : tempCount;
            if (tempCount == 0)
            {
                GetServerDataControler.GDC.GetForumCardIdList(gameObject, nowForumId, null, null); 
            }
            else
            {
                int tempCount2 = tempForumInfo.cardTable.Count;
                for (int i = 0; i < tempCount; i++)
                {
                    tempList.Add(tempForumInfo.cardIdList[tempCount2 + i]);
                }
                GetServerDataControler.GDC.GetForumCardList(gameObject, tempList, nowForumId, null, null); 
            }
        }
    }

    public override void LoadNewsFinished()
    {
        // A fresh load rebuilds the items with the scroll position reset.
        CreateItemList(true);
        refreshTool.MoveBack(false);
    }

    public override void LoadMoreOldsFinished()
    {
        // Once the pool is full, only the wrap range and the refresh line grow; below that, more
        // items are created, and the position is reset only on the first call.
        if (itemObjList.Count >= itemMaxNumber)//如果大于最大值
        {
            SetWrapContentMinAndMaxValue();
            SetRefreshLineValue();
        }
        else
        {
            CreateItemList(mFirst);
            mFirst = false;
        }
        refreshTool.MoveBack(false);
    }

    private void LoadNew()
    {
        ToolScript.DestoryGameobjectList(itemObjList);

        LoadNewsFinished();
    }

    private void LoadOld()
    {
        LoadMoreOldsFinished();
    }

    public void GetForumCardListSuccess(string state)
    {
        // State "0" is a fresh load that replaces all items; any other value appends.
        if (state == "0")
        {
            ToolScript.DestoryGameobjectList(itemObjList);
            LoadNewsFinished();
        }
        else
        {
            LoadMoreOldsFinished();
        }
        SetRefreshValue();

        WindowManager.sInstance.HideFish();
    }

    public void GetForumCardListFail()
    {
        SetRefreshValue();

        WindowManager.sInstance.HideFish();
    }

    public void GetForumCardIdListSuccess()
    {
        List<string> tempList = new List<string>();
        // Picks the next batch the same way MoreOldsCallback does; when no ids are left unloaded,
        // GetForumCardList still runs with an empty list.
        int tempCount = tempForumInfo.cardIdList.Count - tempForumInfo.cardTable.Count;
        tempCount = tempCount > 10 ? 10 : tempCount;
        int tempCount2 = tempForumInfo.cardTable.Count;
        for (int i = 0; i < tempCount; i++)
        {
            tempList.Add(tempForumInfo.cardIdList[tempCount2 + i]);
        }
        GetServerDataControler.GDC.GetForumCardList(gameObject, tempList, nowForumId, null, null);

        WindowManager.sInstance.HideFish();
    }

    public void NoMoreCardId()
    { 
        refreshTool.ShowNoMore();
        SetRefreshValue();

        WindowManager.sInstance.HideFish();
    }

    public void GetForumCardIdListFail()
    {
        if (refreshTool != null)
        {
            // Handled as a finished append, so items are built from what is already cached, and
            // then no-more is shown.
            LoadMoreOldsFinished();
            SetRefreshValue();
            refreshTool.ShowNoMore();
        }
        WindowManager.sInstance.HideFish();
    }

	public void SendCallback(string info)
	{
        // Only the result "0" reloads the forum.
        if (info == "0")
        {
            NewsCallback();
        }
	}
}
