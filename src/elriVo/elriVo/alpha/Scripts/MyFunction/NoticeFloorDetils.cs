/*
 * Shows one floor of a notice's card with its replies, taking ids from
 * CardDetailInfoManager.sInstance. Start sets up the refresh tool, requests the floor with
 * GetFloorInfoFormNotice and sets info to tempReplyInfo; ResetWindow later switches info to
 * tempNoticeInfo and fills the Card header from it. Pulling for older data, or ReplyOver, asks
 * GetCardListInfo for more with info.info.Count as the offset, and ReplayFloorSuccess, NoMore or
 * ReplayFloorFail set canRefresh back to true.
 */
using UnityEngine;

public class NoticeFloorDetils : LoopAndRefreshBase
{
	private UnityEngine.UI.Image img;
	public GameObject BtnReportOrDel;
	public GameObject btnMore;
	public GameObject Card;
	private ReplyInfoClass info;
	public UIScrollView view;
	public GameObject Mwindow;
	private string mfloorID;
	public UILabel title;
	public int infoNum;
	private bool CanOnclick;
	private bool IsFirst;
	private int CardWidth;

	// Use this for initialization
		public void Start ()
		{
		// Lets the first ResetWindow scroll to the start once.
		IsFirst =true;

						btnMore.SetActive (false);
						GetRefreshTool ();
						refreshTool.NewsCallback = NewsCallback;
						refreshTool.MoreOldsCallback = MoreOldsCallback;
						refreshTool.SetBaseInfo (myUIScrollView, true, false);
						refreshTool.cloudMakeDownPush = true;
						refreshTool.IsMoreOldData = true;
						canRefresh = true;
		GetServerDataControler.GDC.GetFloorInfoFormNotice (gameObject, CardDetailInfoManager.sInstance.tempNoticeUsedCardDetailInfo.id,CardDetailInfoManager.sInstance.tempNoticeUsedCardDetailInfo.tempNoticeInfo.id );
				info = CardDetailInfoManager.sInstance.tempReplyInfo;
				Card.GetComponent<CardShowItem> ().Line.SetActive (false);
		}

	protected override bool CheckDownPushState ()
	{
		// Down-pull is allowed whenever the refresh tool exists.
		if (refreshTool != null) {
			return true;
		}
		return false;
	}

	protected override void SetRefreshLineValue ()
	{
		if (refreshTool != null) {
			float allSize = ToolScript.GetAllSize (info);
			Debug.Log (allSize);
			// Subtracts 5 extra units; e.g. size 1000 with a visible height of 800 gives -195.
			int lineValue = -Mathf.RoundToInt (allSize - 5 - myUIScrollView.panel.baseClipRegion.w);
			Debug.Log (lineValue);
			refreshTool.SetLineValue (lineValue, 0);
		}
	}

	public void OnBtnReport(GameObject go){
	}	
	public void OnBtnDel(GameObject go){
	}

		private void OnDisable ()
		{
		ToolScript.CleanMemery();
		}

		private void OnEnable ()
		{
		WindowManager.sInstance.HideFish ();
		CoroutineProvider.sInstance.theBack = OnClickBackButton;
		}

	public void OnClickBackButton ()
		{
		WindowManager.sInstance.HideFish ();
		WindowManager.sInstance.GoToLastState ();
	}
		
		public override void MoreOldsCallback ()
		{

				if (canRefresh) {
						canRefresh = false;
						// Sends the loaded reply count as the offset so the next batch follows
						// what is shown; canRefresh stays false until one of the result methods
						// sets it.
						GetServerDataControler.GDC.GetCardListInfo (gameObject, info.cardId, info.id, info.info.Count.ToString (), "1");
				}
		}

	public void CardByDelete(){
		CanOnclick = false;
		WindowManager.sInstance.ShowTip (TipManagerState.WMS_Center, TipImageType.floorByDelete);
	}

		public void OnBtnBack ()
		{

				WindowManager.sInstance.GoToLastState ();
	}

	public void ReplyOver(string floorID, string lNum)
	{
		mfloorID = floorID;
				WindowManager.sInstance.ShowTip (TipManagerState.WMS_Center, TipImageType.replaySuccess);
		//刷新
		GetServerDataControler.GDC.GetCardListInfo (gameObject, info.cardId, floorID, info.info.Count.ToString (), "1");
	}

		public void ResetWindow ()
		{	//初始化准备窗口
		info = CardDetailInfoManager.sInstance.tempNoticeUsedCardDetailInfo.tempNoticeInfo;
			title.text = info.floornumber + "楼";
			// The computed cell height is applied to the card's UIWidget below.
			CardWidth = Factory.GetCellHeigth (info, true);
			Card.GetComponent<CardShowItem> ().ResetCardInfo (info,info.id, gameObject , info.info.Count);
			Card.GetComponent<CardShowItem> ().Line.SetActive (false);
			Card.GetComponent<CardShowItem>().floorNum.gameObject.SetActive(false);
			Card.GetComponent<CardShowItem>().newOrHotlogo.SetActive(false);
			Card.GetComponent<UIWidget>().height = CardWidth;
			UIEventListener.Get(BtnReportOrDel.gameObject).onClick = new UIEventListener.VoidDelegate (GotoCardDetils);
		if(CanOnclick ){
		UIEventListener.Get(BtnReportOrDel.gameObject).onClick = new UIEventListener.VoidDelegate (GotoCardDetils);
		}
				// infoNum only grows, holding the largest reply count seen.
				if (infoNum < info.info.Count) {
						infoNum = info.info.Count; //计算到底跳过了几个数据
				}
		if(IsFirst){
			myUIScrollView.ResetPosition ();
			IsFirst = false;
		}
		}

	public void GotoCardDetils(GameObject go){
		CardDetailInfoManager.sInstance.tempSampleCard = Factory.CreateCardSampleInfoClass (null,CardDetailInfoManager.sInstance.tempNoticeUsedCardDetailInfo.id); 
		WindowManager.sInstance.ChangeState (WindowManagerState.WMS_CardShow, true);
	}
	
	public void ReplayFloorSuccess ()
	{
            // Closes the pull indicator, allows paging again, redraws the card and recomputes the
            // refresh line for the new content size.
            refreshTool.MoveBack(false);
		canRefresh = true;
		ResetWindow ();

		SetRefreshLineValue ();		
	}
	
	public void NoMore ()
	{
                        canRefresh = true;
						SetRefreshLineValue ();
						refreshTool.ShowNoMore ();

	}
	
	public void ReplayFloorFail ()
	{
		canRefresh = true;
		refreshTool.ShowNoMore ();
	}

	public void BtnrePly (){
	}

	public void ReplyCall(string state){
		Mwindow.GetComponent<CardShowWindow> ().ResetWindow ();
	}

		public override void LoadMoreOldsFinished ()
		{
				// Once itemMaxNumber rows exist only the index range changes; otherwise rows are
				// built, resetting the scroll on the first build. MoveBack runs in both cases.
				if (itemObjList.Count >= itemMaxNumber) {
						SetWrapContentMinAndMaxValue ();
				} else {
						CreateItemList (mFirst);
						mFirst = false;
				}
        refreshTool.MoveBack(false);	
		}

		private void LoadOld ()
		{
				LoadMoreOldsFinished ();
		}

		public override void NewsCallback ()
		{
        refreshTool.MoveBack(false);
        myUIScrollView.ResetPosition();
		}
}
