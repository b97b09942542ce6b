/*
 * Shows the signed-in user's system notices from MyUserInfoManager.sInstance.noticeList in a
 * recycled scroll list of up to itemMaxNumber rows. Start sets up the list, calls FirstLogin to
 * clear noticeList and request it, and moves noticeSysNumber out of noticeNumber.
 * GetNoticeListSuccess rebuilds all rows when its state is "0" and appends otherwise; NoMoreInfo
 * and GetNoticeListFail close the busy indicator. OnDisable sets every loaded notice's nowState to
 * "1", and OnEnable reloads when the list was emptied.
 */
using UnityEngine;

public class NoticeWindowController : MyCardListWindowController
{
	public UILabel systemNoticeLabel;
	public UILabel cardNoticeLabel;
	public GameObject NoMoreInfoLabel;
	public GameObject newReplayIcon;
	/// <summary>
	/// Stays true until Start ends, so the OnEnable that Unity runs before Start does not request
	/// the list a second time.
	/// </summary>
	private bool isFirst = true;
	// Use this for initialization
	void Start ()
	{   		
			itemMaxNumber=8;
			singlePageMaxNumber=4;
			mFirst=true;
			myUIWrapContent.enabled=false;
			myUIWrapContent.onInitializeItem = OnInitializeItem;

        GetRefreshTool ();

		refreshTool.NewsCallback = NewsCallback;
		refreshTool.MoreOldsCallback = MoreOldsCallback;
		refreshTool.SetBaseInfo (myUIScrollView);
		
		FirstLogin();
		isFirst = false;
		// A noticeState of "3" shows newReplayIcon; OnDisable hides it again.
		if(MyUserInfoManager.sInstance.noticeState == "3"){
			ToolScript.ActiveObj(newReplayIcon);
		}
		// E.g. noticeNumber 7 and noticeSysNumber 4 leave 3, and the system count is zeroed so a
		// later Start does not subtract it again.
		MyUserInfoManager.sInstance.noticeNumber -= MyUserInfoManager.sInstance.noticeSysNumber;
		MyUserInfoManager.sInstance.noticeSysNumber = 0;
	}

	// Update is called once per frame
	void Update ()
	{

	}
	
	void OnEnable ()
	{
			WindowManager.sInstance.HideFish ();
			CoroutineProvider.sInstance.theBack = OnClickBackButton;	
		// Reloads when the window comes back with noticeList emptied, e.g. by OnClickBackButton.
		if (!isFirst && MyUserInfoManager.sInstance.noticeList.Count == 0) {
			FirstLogin();
		}
		}

	void OnDisable ()
	{
		ToolScript.CleanMemery();
		ToolScript.DisActiveObj(newReplayIcon);
		for(int i = 0, max = MyUserInfoManager.sInstance.noticeList.Count;i < max ; i++){
			MyUserInfoManager.sInstance.noticeList[i].nowState ="1";
		}
			}

	public override void FirstLogin ()
	{
		itemMaxNumber=8;
		// The page size becomes 3 here, after Start has set it to 4 just before this call.
		singlePageMaxNumber=3;
		MyUserInfoManager.sInstance.noticeList.Clear();
		WindowManager.sInstance.ShowFish ();
		GetServerDataControler.GDC.GetSystemNoticeList (gameObject);
	}
	
	protected void SetRefreshLineValue ()
	{
		if (refreshTool != null) {
			// E.g. total size 900 with a visible height of 600 gives a line of -300.
			float one = ToolScript.GetAllSize(MyUserInfoManager.sInstance.noticeList) - myUIScrollView.panel.baseClipRegion.w;
			refreshTool.SetLineValue (-Mathf.RoundToInt (one), 0);
		}
	}

	protected override void SetWrapContentMinAndMaxValue ()
	{
		myUIWrapContent.maxIndex = MyUserInfoManager.sInstance.noticeList.Count - 1;
		myUIWrapContent.minIndex = 0;
	}

	protected override void CreateItemList (bool needResetPosition)
	{
		int itemNumber = 0;

		if (MyUserInfoManager.sInstance.noticeList.Count > itemMaxNumber) {
			itemNumber = itemMaxNumber;
			myUIWrapContent.enabled = true;
		} else {		
			itemNumber = MyUserInfoManager.sInstance.noticeList.Count;
			myUIWrapContent.enabled = CheckDownPushState ();
		}

		// An empty list shows NoMoreInfoLabel in place of rows.
		if(itemNumber == 0){
			ToolScript.ActiveObj(NoMoreInfoLabel);
		}else{
			ToolScript.DisActiveObj(NoMoreInfoLabel);
		}
		
		
		
		// Only missing rows are created; e.g. 3 pooled rows and 8 wanted add 5.
		itemNumber -= itemObjList.Count;
		for (int i = 0; i < itemNumber; i++) {
			CreateItem ();
		}
		
		itemNumber = itemObjList.Count;
		for (int i = 0; i < itemNumber; i++) {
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
		cardInfoObj.GetComponent<LoopWidget> ().realIndex = itemObjList.Count;
		cardInfoObj.GetComponent<LoopWidget> ().parentScrollView = myUIScrollView;
		itemObjList.Add (cardInfoObj);
	}

	private void ResetAllItemInfo ()
	{
		for (int i = 0, max = itemObjList.Count; i < max; i++) {
			LoopWidget loopWidget = itemObjList [i].GetComponent<LoopWidget> ();
			int index = loopWidget.realIndex;
			loopWidget.id = MyUserInfoManager.sInstance.noticeList [index].id;
			itemObjList [i].GetComponent<NoticeInfoItemController> ().SetInfo (MyUserInfoManager.sInstance.noticeList [index], loopWidget.id);
		}
	}

	public void OnClickItem (GameObject go)
	{
		Debug.Log(go.name);
	}

	public void OnClickSystemNoticeButton ()
	{
	}
	
	public void OnClickCardNoticeButton ()
	{
		WindowManager.sInstance.ChangeState (WindowManagerState.WMS_CardNoticeList, true);
	}
	
	public void OnClickBackButton ()
	{
		WindowManager.sInstance.HideFish ();
		MyUserInfoManager.sInstance.cardNoticeList.Clear();
		MyUserInfoManager.sInstance.noticeList.Clear();
		WindowManager.sInstance.GoToLastState ();	
	}

	public override void OnInitializeItem (GameObject go, int wrapIndex, int realIndex)
	{
		// Negative real indices from the wrap content map to their absolute value; out-of-range
		// ones are logged and the row keeps its old content.
		int index = Mathf.Abs (realIndex);
		if (index < 0 || index >= MyUserInfoManager.sInstance.noticeList.Count) {
			Debug.Log (realIndex.ToString ());
			return;
		}
		
		go.name = index.ToString ();
		LoopWidget loopWidget = go.GetComponent<LoopWidget> ();
		loopWidget.id = MyUserInfoManager.sInstance.noticeList [index].id;
		go.GetComponent<NoticeInfoItemController> ().SetInfo (MyUserInfoManager.sInstance.noticeList [index], loopWidget.id);

	}

		public override void NewsCallback ()
		{

				// Refresh from the top empties noticeList before the request; loading older
				// notices keeps it, so new entries are added after the loaded ones.
				if (canRefresh) {
						canRefresh = false;
            MyUserInfoManager.sInstance.noticeList.Clear();
            GetServerDataControler.GDC.GetSystemNoticeList(gameObject);
				}
		}

		public override void MoreOldsCallback ()
		{
		
				if (canRefresh) {
						canRefresh = false;
						GetServerDataControler.GDC.GetSystemNoticeList (gameObject);	
				}
		}

		public override void LoadNewsFinished ()
		{
				CreateItemList (true);
				refreshTool.MoveBack (false);
		}

		public override void LoadMoreOldsFinished ()
		{
				// Until itemMaxNumber rows exist rows are added, resetting the scroll only on the
				// first build; afterwards only the index range and refresh line change.
				if (itemObjList.Count >= itemMaxNumber) {
			
						SetWrapContentMinAndMaxValue ();
						SetRefreshLineValue ();

				} else {
						CreateItemList (mFirst);
						mFirst = false;
				}
		refreshTool.MoveBack (false);
		}

		private void LoadNew ()
		{
				ToolScript.DestoryGameobjectList (itemObjList);
				LoadNewsFinished ();
		}

		private void LoadOld ()
		{
				LoadMoreOldsFinished ();
		}

		public void GetNoticeListSuccess (string state)
		{
		// State "0" rebuilds fully: every row is destroyed first, so CreateItemList creates them
		// anew and resets the scroll.
		if (state == "0") {
						ToolScript.DestoryGameobjectList (itemObjList);
			LoadNewsFinished ();
				} else {
						LoadMoreOldsFinished ();
				}

				SetRefreshValue ();
				WindowManager.sInstance.HideFish ();

		}

	public void NoMoreInfo(){
		refreshTool.ShowNoMore ();
		SetRefreshValue ();
		WindowManager.sInstance.HideFish ();
	}

		public void GetNoticeListFail ()
		{
				SetRefreshValue ();
				WindowManager.sInstance.HideFish ();
                WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, TipImageType.error);
		}
}
