/*
 * Shows a scrolling list of followed cards on top of LoopAndRefreshBase. On start it sets up a
 * recycling wrap container and a pull-to-refresh tool, then either requests the list from the
 * server or builds rows straight from cached data. GetMyCareCardInfoSuccess and
 * GetMyCareCardInfoFail take a load result: they rebuild or extend the rows and then hide the
 * loading indicator. At most itemMaxNumber row objects exist, and OnInitializeItem rebinds each
 * one to a list entry as it scrolls into view. Clicking a row opens a window chosen by the card's
 * type, and the other buttons switch to other top-level windows.
 */
using UnityEngine;

public class CareWindowController : LoopAndRefreshBase
{
	// Use this for initialization
	private void Start()
	{
		// Eight pooled rows at most, with four per page; mFirst makes the first partial append
		// reset the scroll position.
		itemMaxNumber = 8;
		singlePageMaxNumber = 4;
		mFirst = true;

		// Wrapping stays off until CreateItemList knows whether the list holds more entries than
		// there are pooled rows.
		myUIWrapContent.enabled = false;
		SetWrapContentMinAndMaxValue();
		myUIWrapContent.onInitializeItem = OnInitializeItem;	
		
		GetRefreshTool();
		refreshTool.NewsCallback = NewsCallback;
		refreshTool.MoreOldsCallback = MoreOldsCallback;
		refreshTool.SetBaseInfo (myUIScrollView);

		GetMainMenu ();
		// While false, NewsCallback and MoreOldsCallback do nothing, so pulling during the first
		// load sends no duplicate request.
		canRefresh = false;
		FirstLogin ();	
		GuideManager.CheckGuid ();
	}

	void OnEnable()
	{
		CoroutineProvider.sInstance.RunBackground();
	}

	void OnDisable()
	{
		ToolScript.CleanMemery();
	}

	public override void FirstLogin()
	{
		// With no cached entries, it shows the loading indicator and requests the list; otherwise
		// it rebuilds rows at once, as a fresh "0" load would.
		if (CardSampleInfoManager.sInstance.CareCardSampleList.Count == 0) {
			WindowManager.sInstance.ShowFish();
			GetServerDataControler.GDC.GetCareCardList(gameObject, null, null);
		} else {
			GetMyCareCardInfoSuccess ("0");
		}
	}

	protected override void SetRefreshLineValue ()
	{
		if (refreshTool != null) {
			// Passes the negative of (content size minus 5 minus clip height), rounded; for
			// example, size 1200 and clip height 800 give -395.
			refreshTool.SetLineValue(-Mathf.RoundToInt(ToolScript.GetAllSize(CardSampleInfoManager.sInstance.CareCardSampleList)- 5 - myUIScrollView.panel.baseClipRegion.w), 0);
		}
	}

	protected override void SetWrapContentMinAndMaxValue ()
	{
		// An empty list gives maxIndex -1, which is below minIndex.
		myUIWrapContent.maxIndex = CardSampleInfoManager.sInstance.CareCardSampleList.Count - 1;
		myUIWrapContent.minIndex = 0;
	}

	protected override void CreateItemList(bool needResetPosition)
	{
		int count = 0;
		// For example, 20 entries use 8 rows with wrapping on, while 3 entries use 3 rows and
		// wrapping follows CheckDownPushState.
		if (CardSampleInfoManager.sInstance.CareCardSampleList.Count > itemMaxNumber) {
			count = itemMaxNumber;
			myUIWrapContent.enabled = true;
		} else {
			count = CardSampleInfoManager.sInstance.CareCardSampleList.Count;
			myUIWrapContent.enabled = CheckDownPushState ();
		}
		
		// Only the shortfall is created; if the pool is already large enough, count is zero or
		// negative, the loop is skipped and no rows are removed.
		count -= itemObjList.Count;
		
		for (int i = 0; i < count; i++) {
			CreateItem();
		}
		
		count = itemObjList.Count;
		
		// Rows are renamed 0 to n-1 for SortAlphabetically; with at most 8 rows every name is one
		// digit, so alphabetical order matches numeric order.
		for (int i = 0; i < count; i++) {
			itemObjList[i].name = i.ToString();
		}
		
		SetWrapContentMinAndMaxValue();
		myUIWrapContent.SortAlphabetically();
		myUIWrapContent.WrapContent();
		SetRefreshLineValue();
		CheckDownPushState ();
		if (needResetPosition) {
			myUIScrollView.ResetPositionZero();
		}
	}

	protected override void CreateItem()
	{
		GameObject replyItemObj = GameObject.Instantiate(itemPrefab) as GameObject;
		replyItemObj.transform.parent = myUIWrapContent.transform;
		replyItemObj.transform.localPosition = Vector3.zero;
		replyItemObj.transform.localEulerAngles = Vector3.zero;
		replyItemObj.transform.localScale = Vector3.one;
		// The name and realIndex use the count before Add, which is the row's own index in
		// itemObjList.
		replyItemObj.name = itemObjList.Count.ToString();
		UIEventListener.Get(replyItemObj).onClick = OnClickItem;
		replyItemObj.GetComponent<LoopWidget> ().realIndex = itemObjList.Count;
		replyItemObj.GetComponent<LoopWidget> ().parentScrollView = myUIScrollView;
		itemObjList.Add(replyItemObj);
	}

	public void OnClickItem(GameObject go)
	{
		// Looks up the card by the id that OnInitializeItem stored on the row; if there is no
		// match, the click does nothing.
		CardDetailInfoManager.sInstance.tempSampleCard = CardSampleInfoManager.sInstance.CareCardSampleListOwnedCardId(go.GetComponent<LoopWidget>().id);
		if (CardDetailInfoManager.sInstance.tempSampleCard != null) {
			switch (CardDetailInfoManager.sInstance.tempSampleCard.type) {
			case CardType .theme:
				WindowManager.sInstance.ChangeState(WindowManagerState.WMS_CardShow, true);
				break;
			case CardType.candidates:
				WindowManager.sInstance.ChangeState(WindowManagerState.WMS_CardShow, true);
				break;
			case CardType.crowdfunding:
				WindowManager.sInstance.ChangeState(WindowManagerState.WMS_Crowdfunding, true);
				break;
			case CardType.collect:
				WindowManager.sInstance.ChangeState(WindowManagerState.WMS_Candidates, true);
				break;
			// Chains and serials both open the story reader, storing sId first so the reader has
			// the chapter to show.
			case CardType.chains:
			case CardType.serials:
				CardDetailInfoManager.sInstance.NowShowStoryChapterInfoId = CardDetailInfoManager.sInstance.tempSampleCard.sId;
				WindowManager.sInstance .ChangeState(WindowManagerState .WMS_StoryRead , true);
				break;
			case CardType.relation:
				WindowManager.sInstance .ChangeState(WindowManagerState.WMS_CardShow , true);
				break;
			case CardType .buy:
				WindowManager.sInstance.ChangeState(WindowManagerState.WMS_BuyCardShow, true);
				break;
			case CardType.storeCard:
				WindowManager.sInstance.ChangeState(WindowManagerState.WMS_ShowStoreGoodsInfo , true);
				
				break;
			case CardType.top:
			case CardType.kolTalk:
				WindowManager.sInstance.ChangeState(WindowManagerState.WMS_CardShow, true);
				break;
			case CardType.vote:
				WindowManager.sInstance.ChangeState(WindowManagerState.WMS_CardShow, true);
				break;
			case CardType.video:
				WindowManager.sInstance.ChangeState(WindowManagerState.WMS_CardShow, true);
				break;
			case CardType.storyIntroduce:		
				WindowManager.sInstance.ChangeState(WindowManagerState.WMS_CardShow, true);
				break;
			case CardType.oneByOneCard:		
				WindowManager.sInstance.ChangeState(WindowManagerState.WMS_CardShow, true);
				break;
			default:
				break;
			}
		}
	}

	public void OnClickRecommendButton()
	{
		WindowManager.sInstance.ChangeState (WindowManagerState.WMS_Recommend, true);	
	}

	public void OnClickCareButton()
	{
	}

	public void OnClickHistory()
	{
		WindowManager.sInstance.ChangeState (WindowManagerState.WMS_Recommend, true);	
	}

	public void OnClickWorld()
	{
				WindowManager.sInstance.ChangeState (WindowManagerState.WMS_World1 , true);
	}

	public void OnClickMe()
	{
		WindowManager.sInstance.ChangeState (WindowManagerState.WMS_UserInfo, true);
	}

	public void OnClickGame()
	{
	}

	public void OnClickForum()
	{
		WindowManager.sInstance.ChangeState (WindowManagerState.WMS_BBS, true);
	}
	public override void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
	{	
		// Abs folds negative indexes onto the list (for example, -3 reads entry 3); indexes past
		// the end leave the row unchanged.
		int tempIndex = Mathf.Abs (realIndex);
		if(tempIndex < 0 || tempIndex >= CardSampleInfoManager.sInstance.CareCardSampleList.Count)
		{	
			return ; 
		}
		
		go.name = realIndex.ToString();
		LoopWidget widget = go.GetComponent<LoopWidget>();
		widget.id = CardSampleInfoManager.sInstance.CareCardSampleList[tempIndex].id;
		go.GetComponent<CardSampleInfoItemController>().SetInfo(CardSampleInfoManager.sInstance.CareCardSampleList[tempIndex], widget.id, true);
	}

	public override void NewsCallback()
	{
		if (canRefresh) {
			canRefresh =false;
			// A refresh from the top clears the cached list before the request, while
			// MoreOldsCallback keeps the existing entries.
			CardSampleInfoManager.sInstance.CareCardSampleList.Clear();
			GetServerDataControler.GDC.GetCareCardList (gameObject, null, null);
		}
	}

	public override void MoreOldsCallback()
	{
		if (canRefresh) {
			canRefresh =false;
			GetServerDataControler.GDC.GetCareCardList (gameObject, null, null);
		}
	}

	public override void LoadNewsFinished()
	{
		CreateItemList (true);
	}

	public override void LoadMoreOldsFinished()
	{
		// Once the pool is full, wrapping rebinds rows, so only the range and the line need
		// updating; otherwise rows are added, and only the first such load resets the scroll.
		if (itemObjList.Count >= itemMaxNumber) {
			SetWrapContentMinAndMaxValue();
			SetRefreshLineValue();
		} else {
			CreateItemList (mFirst);
			mFirst = false;
		}
	}

	private void LoadNew()
	{
		ToolScript.DestoryGameobjectList (itemObjList);
		LoadNewsFinished ();
	}

	private void LoadOld()
	{
		LoadMoreOldsFinished ();
	}

	public void GetMyCareCardInfoSuccess(string state)
	{
			// "0" means a fresh load that destroys every row and rebuilds it with the scroll
			// reset; any other state is treated as an append.
			if (state == "0") {
				ToolScript.DestoryGameobjectList (itemObjList);
				LoadNewsFinished ();
			} else {
				LoadMoreOldsFinished ();
			}
		SetRefreshValue ();
		WindowManager.sInstance.HideFish();
	}

	public void GetMyCareCardInfoFail()
	{
		// Failure also calls SetRefreshValue and hides the indicator, so the loading screen does
		// not stay up.
		SetRefreshValue ();
		WindowManager.sInstance.HideFish();
	}
}
