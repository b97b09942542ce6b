/*
 * Lists the users followed by the user now on display, read from
 * OtherUserInfoManager.sInstance.tempNowShowUserInfo.careList, in a recycled scroll list of at
 * most itemMaxNumber rows. Start sets up the wrap content and the refresh tool, keeps the
 * displayed user in tempAuthor and calls FirstLogin, which empties careList and asks
 * GetServerDataControler for the list. GetCareListDataSuccess builds or updates rows, checks the
 * loaded count against CareNumber and copies the card, care and fans lists into tempAuthor, as
 * CareOrCancelSuccess also does after a follow change. OnEnable uses tempAuthor to reset the
 * displayed user when the window becomes active again.
 */
using UnityEngine;
using System.Collections;

public class MyFollowWindowController : LoopAndRefreshBase
{
	
	public UILabel CountNumberLabel;
	public UILabel TitleLabel;
    /// <summary>
    /// Set in Start from the displayed user and kept in step with its lists, so OnEnable can reset
    /// tempNowShowUserInfo after OnClickItem has replaced it with another user.
    /// </summary>
    private AuthorUserInfo tempAuthor = null;	

	// Use this for initialization
		void Start ()
	{   		
			// The pool holds at most 15 rows; once careList grows past that, the wrap content
			// recycles them.
			itemMaxNumber=15;
			singlePageMaxNumber=9;
			mFirst=true;
			myUIWrapContent.enabled=false;
			// Wrap content stays off until CreateItemList knows how many rows are needed;
			// OnInitializeItem fills each recycled row.
			myUIWrapContent.onInitializeItem = OnInitializeItem;

        GetRefreshTool ();
				refreshTool.NewsCallback = NewsCallback;
				refreshTool.MoreOldsCallback = MoreOldsCallback;
				refreshTool.SetBaseInfo (myUIScrollView, true, false);
				tempAuthor = Factory.CreateAuthorInfo(OtherUserInfoManager.sInstance.tempNowShowUserInfo);
		SetTitle ();

		FirstLogin();
	}

	// Update is called once per frame
	void Update ()
	{
		
	}
	
	void OnEnable ()
	{
        // Unity calls OnEnable before Start, so on first activation tempAuthor is still null and
        // nothing is reset.
        if (tempAuthor != null)
        {
            // When the kept author is the signed-in user, the display is rebuilt from
            // MyUserInfoManager instead of from tempAuthor.
            if (tempAuthor.uuId == MyUserInfoManager.sInstance.uuId)
            {
                OtherUserInfoManager.sInstance.tempNowShowUserInfo = Factory.CreateAuthorInfo(MyUserInfoManager.sInstance);
            }
            else
            {
                OtherUserInfoManager.sInstance.tempNowShowUserInfo = Factory.CreateAuthorInfo(tempAuthor);
            }
        }
		WindowManager.sInstance.HideFish ();
		// Registers this window's back handler while it is active.
		CoroutineProvider.sInstance.theBack = OnClickBackButton;		
	}
	void OnDisable ()
		{
		ToolScript.CleanMemery();
				// Re-arms MoreOldsCallback; nothing else in this class sets canRefresh back to
				// true after a request.
				canRefresh = true;
				if (refreshTool != null) {
						refreshTool.StopRefresh ();
				}
		}

	public override void FirstLogin ()
	{WindowManager.sInstance.ShowFish ();
		// The list is emptied before the request, so the reply starts a fresh careList.
		OtherUserInfoManager.sInstance.tempNowShowUserInfo.careList.Clear();
		GetServerDataControler.GDC.GetMyFollowList (gameObject);		
	}

	protected override void SetRefreshLineValue ()
	{
		if (refreshTool != null && OtherUserInfoManager.sInstance.tempNowShowUserInfo != null) {
			// baseClipRegion.w is the panel's visible height, so the line sits where content
			// overflows it; e.g. total size 1200 and height 800 give 400, passed on as -400.
			float one = ToolScript.GetAllSize (OtherUserInfoManager.sInstance.tempNowShowUserInfo.careList) - myUIScrollView.panel.baseClipRegion.w;
			refreshTool.SetLineValue (-Mathf.RoundToInt (one), 0);
		}
	}

	protected override void SetWrapContentMinAndMaxValue ()
	{
		// An empty careList gives maxIndex -1.
		myUIWrapContent.maxIndex = OtherUserInfoManager.sInstance.tempNowShowUserInfo.careList.Count - 1;
		myUIWrapContent.minIndex = 0;
	}

	void SetTitle(){
        CountNumberLabel.text = ToolScript.GetFollowUserNumber(OtherUserInfoManager.sInstance.tempNowShowUserInfo);
        TitleLabel.text = ToolScript.GetFollowTitleNumber(OtherUserInfoManager.sInstance.tempNowShowUserInfo);
	}

	protected override void CreateItemList (bool needResetPosition)
	{
		int itemNumber = 0;

		// E.g. 20 followed users with itemMaxNumber 15 create 15 rows and turn recycling on; 5
		// users create 5 rows and leave recycling to CheckDownPushState.
		if (OtherUserInfoManager.sInstance.tempNowShowUserInfo.careList.Count > itemMaxNumber) {
			itemNumber = itemMaxNumber;
			myUIWrapContent.enabled = true;
		} else {		
			itemNumber = OtherUserInfoManager.sInstance.tempNowShowUserInfo.careList.Count;
			myUIWrapContent.enabled = CheckDownPushState ();
		}


		// Only the shortfall is created: with 9 rows pooled and 15 wanted, 6 are added; a surplus
		// gives a negative count and creates none.
		itemNumber -= itemObjList.Count;
		for (int i = 0; i < itemNumber; i++) {
			CreateItem ();
		}
		
		itemNumber = itemObjList.Count;
		for (int i = 0; i < itemNumber; i++) {
			// Rows are renamed by their pool index before the wrap content sorts them by name.
			itemObjList [i].name = i.ToString ();
		}
		
		SetWrapContentMinAndMaxValue ();
		myUIWrapContent.SortAlphabetically ();
		myUIWrapContent.WrapContent ();
		
		SetRefreshLineValue ();
		
		CheckDownPushState ();
		if (needResetPosition) {
			myUIScrollView.ResetPositionZero ();
		}
	}
	
	protected override void CreateItem ()
	{
		GameObject cardInfoObj = (GameObject)Instantiate (itemPrefab);
		cardInfoObj.transform.parent = myUIWrapContent.transform;
		cardInfoObj.transform.localPosition = Vector3.zero;
		cardInfoObj.transform.localEulerAngles = Vector3.zero;
		cardInfoObj.transform.localScale = Vector3.one;
		cardInfoObj.name = itemObjList.Count.ToString ();
		UIEventListener.Get (cardInfoObj).onClick = OnClickItem;
		// The follow button is a child named followButton; its click reads the row's id through
		// its parent's LoopWidget.
		UIEventListener.Get (cardInfoObj.transform.FindChild ("followButton").gameObject).onClick = OnClickFollow;
		// realIndex starts as the row's position in the pool.
		cardInfoObj.GetComponent<LoopWidget> ().realIndex = itemObjList.Count;
		cardInfoObj.GetComponent<LoopWidget> ().parentScrollView = myUIScrollView;
		itemObjList.Add (cardInfoObj);
	}

	public virtual void OnClickItem (GameObject go)
	{
		// Clicking the signed-in user's own row does nothing.
		if (go.GetComponent<UserSampleInfoItemController> ().tempUserBaseInfo.uuId == MyUserInfoManager.sInstance.uuId) {
			return;
		}		
		// The displayed user is replaced before the type check, so a user that is neither normal
		// nor kol changes the display data without switching windows.
		OtherUserInfoManager.sInstance.tempNowShowUserInfo = go.GetComponent<UserSampleInfoItemController> ().tempUserBaseInfo;
		if (go.GetComponent<UserSampleInfoItemController> ().tempUserBaseInfo.userType == UserType.normal) {
			WindowManager.sInstance.ChangeState (WindowManagerState.WMS_NormalUserInfo, true );
		} else if (go.GetComponent<UserSampleInfoItemController> ().tempUserBaseInfo.userType == UserType.kol) {
			WindowManager.sInstance.ChangeState (WindowManagerState.WMS_AuthorUserInfo, true );
		}
	}

	public void OnClickFollow (GameObject go)
	{	
		// Visitors get a login tip instead of a follow request.
		if(AllTempData.sInstance.isVisitor){
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_VistorLogin);
		}else{
			GetServerDataControler.GDC.FollowOrNot(gameObject,"0",go.transform.parent.GetComponent<LoopWidget>().id);
		}
	}	
	
	public void OnClickNotFollow (GameObject go)
	{
		GetServerDataControler.GDC.FollowOrNot(gameObject,"1",go.GetComponent<LoopWidget> ().id);
	}
	
	
	public void OnClickBackButton ()
	{
		WindowManager.sInstance.HideFish ();
		if (OtherUserInfoManager.sInstance.tempNowShowUserInfo != null) {
            // Emptying careList on exit makes the next open load the list from scratch.
            OtherUserInfoManager.sInstance.tempNowShowUserInfo.careList.Clear();
		}
		WindowManager.sInstance.GoToLastState ();
	}

	public override void OnInitializeItem (GameObject go, int wrapIndex, int realIndex)
	{
		// Wrap content can pass negative real indices; e.g. -3 maps to entry 3. Indices past
		// careList are logged and the row is left as it was.
		int index = Mathf.Abs (realIndex);
		if (index < 0 || index >= OtherUserInfoManager.sInstance.tempNowShowUserInfo.careList.Count) {
			Debug.Log (realIndex.ToString ());
			return;
		}
		
		go.name = index.ToString ();
		LoopWidget loopWidget = go.GetComponent<LoopWidget> ();
		loopWidget.id = OtherUserInfoManager.sInstance.tempNowShowUserInfo.careList [index].uuId;
		go.GetComponent<UserSampleInfoItemController> ().SetInfo (OtherUserInfoManager.sInstance.tempNowShowUserInfo.careList [index], UserSampleInfoShowType.follow, loopWidget.id);

	}

	/// <summary>
	/// Reloads everything: closes the refresh, scrolls to the top, waits for the end of the frame,
	/// then destroys all rows, empties careList and requests it again.
	/// </summary>
	IEnumerator ResetAllMyList(){
		if (refreshTool != null) {
			refreshTool.CloseRefresh ();
		}
		myUIScrollView.ResetPositionZero ();
		yield return new WaitForEndOfFrame();
		ToolScript.DestoryGameobjectList (itemObjList);
		OtherUserInfoManager.sInstance.tempNowShowUserInfo.careList.Clear ();
		GetServerDataControler.GDC.GetMyFollowList (gameObject);
	}

	public override void NewsCallback ()
	{
		SetRefreshValue ();
		WindowManager.sInstance.HideFish ();
		myUIScrollView.ResetPositionZero ();
	}

	public override void MoreOldsCallback ()
	{		
		// Blocks a second load while one is pending.
		if (canRefresh) {
			canRefresh = false;
			GetServerDataControler.GDC.GetMyFollowList (gameObject);
		}
	}

	public override void LoadNewsFinished ()
	{
		SetRefreshValue ();
	}

	public override void LoadMoreOldsFinished ()
	{
		
		// Once the pool is full, new data only widens the index range and moves the refresh line;
		// before that rows are added, and the scroll is reset only on the first build (mFirst).
		if (itemObjList.Count >= itemMaxNumber) {
			
			SetWrapContentMinAndMaxValue ();
			SetRefreshLineValue ();

		} else {
			CreateItemList (mFirst);
			mFirst = false;
		}
	}

	public void GetCareListDataSuccess ()
	{
		// Rows are updated first, then tempAuthor takes the loaded lists so OnEnable can reset to
		// them.
		LoadMoreOldsFinished ();
        tempAuthor.SetCardList(OtherUserInfoManager.sInstance.tempNowShowUserInfo.cardList);
        tempAuthor.SetCareList(OtherUserInfoManager.sInstance.tempNowShowUserInfo.careList);
        tempAuthor.SetFansList(OtherUserInfoManager.sInstance.tempNowShowUserInfo.fansList);
		// E.g. with CareNumber 12: 13 loaded entries start a full reload and skip the rest;
		// exactly 12 show no more unless the count is 0; fewer than 12 leave paging open.
		if (OtherUserInfoManager.sInstance.tempNowShowUserInfo.careList.Count >= OtherUserInfoManager.sInstance.tempNowShowUserInfo.CareNumber) {
			if (OtherUserInfoManager.sInstance.tempNowShowUserInfo.careList.Count > OtherUserInfoManager.sInstance.tempNowShowUserInfo.CareNumber) {
				StartCoroutine (ResetAllMyList ());
				return;
			} else {
                if (OtherUserInfoManager.sInstance.tempNowShowUserInfo.CareNumber != 0)
                {
                    refreshTool.ShowNoMore();
                }
						}
		}
		
		SetTitle ();
		SetRefreshValue ();		
		WindowManager.sInstance.HideFish ();
	}

	public void GetCareListDataFail ()
	{
		SetRefreshValue ();
        WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, TipImageType.error);
                WindowManager.sInstance.HideFish ();
	}

	public void CareOrCancelSuccess ()
	{
		for (int i = 0, max = itemObjList.Count; i < max; i++) {
			if (itemObjList [i] != null) {
				// Each non-null row redraws its follow state from CareListOwnedUserId for that
				// row's id.
				itemObjList [i].GetComponent<UserSampleInfoItemController> ().RefreshCareState (OtherUserInfoManager.sInstance.tempNowShowUserInfo.CareListOwnedUserId (itemObjList [i].GetComponent<LoopWidget> ().id));
			}
		}
		
		WindowManager.sInstance.HideFish ();
        tempAuthor.SetCardList(OtherUserInfoManager.sInstance.tempNowShowUserInfo.cardList);
        tempAuthor.SetCareList(OtherUserInfoManager.sInstance.tempNowShowUserInfo.careList);
        tempAuthor.SetFansList(OtherUserInfoManager.sInstance.tempNowShowUserInfo.fansList);
	}

	public void CareOrCancelFail ()
	{
		WindowManager.sInstance.HideFish ();	
        WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, TipImageType.error);
	}
}
