/*
 * Shows one reply floor, CardDetailInfoManager.tempReplyInfo, with its sub-replies, on top of
 * LoopAndRefreshBase's pull-to-refresh list. Start configures the refresh tool, drops the last
 * sub-reply and asks the server for the list, sending the remaining count. Server results come
 * back through ReplayFloorSuccess, ReplayFloorFail and NoMore, and ResetWindow re-reads
 * tempReplyInfo to redraw the header Card. canRefresh works as a lock: MoreOldsCallback sends a
 * request only while it is true, and it stays false until one of the result callbacks sets it
 * back.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class FloorDetils : LoopAndRefreshBase {
	public GameObject BtnReportOrDel;
	public GameObject btnMore;
	public GameObject Card;
	private ReplyInfoClass info;
	public UIScrollView view;
	public GameObject Mwindow;
	/// <summary>
	/// Written by ReplyOver and not read elsewhere in this class.
	/// </summary>
	private string mfloorID;
	public UILabel title;
	/// <summary>
	/// Sub-reply count taken before Start removes the last entry.
	/// </summary>
	public int infoNum;
	/// <summary>
	/// Despite its name, this holds the card's computed height, which is applied to the card
	/// widget.
	/// </summary>
	int CardWidth;
	/// <summary>
	/// Ensures the scroll view is reset only on the first redraw, so later refreshes keep the
	/// user's scroll position.
	/// </summary>
	bool isFirst = true;
	public void Start() {
		isFirst = true;
		btnMore.SetActive(false);
		GetRefreshTool();
		// Pulling down only snaps the list back, while pulling up loads older entries through
		// MoreOldsCallback.
		refreshTool.NewsCallback = NewsCallback;
		refreshTool.MoreOldsCallback = MoreOldsCallback;
		refreshTool.SetBaseInfo(myUIScrollView,true,false);
		
		refreshTool.cloudMakeDownPush = true;
		
		refreshTool.IsMoreOldData = true;
		
		canRefresh = true;
		
		
		
		info = CardDetailInfoManager.sInstance.tempReplyInfo;
		// With 5 sub-replies, infoNum is 5, and after the RemoveAt below the request sends "4". An
		// empty list makes RemoveAt throw.
		infoNum = info.info.Count;
		title.text = info.floornumber + "楼";
		
		BtnReportOrDel.SetActive(false);
		
		Card.GetComponent<CardShowItem>().Line.SetActive(false);
		Card.GetComponent<CardShowItem>().floorNum.gameObject.SetActive(false);
		// The count sent to the server is the reduced count.
		info.info.RemoveAt(info.info.Count - 1);
		
		GetServerDataControler.GDC.GetCardListInfo(gameObject,info.cardId,info.id,info.info.Count.ToString(),
		"0",info.isHotOrNew ? "1":"0",null,null);
	}
	
	/// <summary>
	/// Down-pull is allowed whenever the refresh tool exists.
	/// </summary>
	protected override bool CheckDownPushState()
	{
		if(refreshTool != null)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	protected override void SetRefreshLineValue()
	{
		if(refreshTool != null && refreshTool != null)
		{
			float addHeight = ToolScript.GetAllSize(info);
			float setValue = 0;
			
			// Places the load line just below the content. For a content size of 800 and a clip
			// height of 600, the value is -(800 - 5 - 600) = -195.
			setValue = -Mathf.RoundToInt(ToolScript.GetAllSize(info) - 5 - myUIScrollView.panel.baseClipRegion.w);
Debug.Log(setValue);
			refreshTool.SetLineValue((int)setValue,0);
		}
	}
	
	public void OnBtnReport(GameObject go)
	{
		List<string> tempInfo = new List<string>();
		// The report payload is "1", then the card id, the reply id and the author's user id.
		tempInfo.Add("1");
		tempInfo.Add(info.cardId);
		tempInfo.Add(info.id);
		tempInfo.Add(info.userId);
		
		WindowManager.sInstance.ShowTip(TipManagerState.WMS_Report,tempInfo,null);
		WindowManager.sInstance.ShowTip(TipManagerState.WMS_Report,null);
		
	}
	
	public void OnBtnDel(GameObject go)
	{
		CardDetailInfoManager.sInstance.deleteCardId = CardDetailInfoManager.sInstance.tempSampleCard.id;
		CardDetailInfoManager.sInstance.deleteReplayId = CardDetailInfoManager.sInstance.tempSampleCard.id;
		WindowManager.sInstance.ShowTip(TipManagerState.WMS_DeleteReplay,null);
	}
	
	void OnDisable()
	{
		ToolScript.CleanMemery();
	}
	void OnEnable()
	{
		WindowManager.sInstance.HideFish();
		// Re-registers the back handler each time the window is shown.
		CoroutineProvider.sInstance.theBack = OnClickBackButton;
	}
	
	public void OnClickBackButton()
	{
		WindowManager.sInstance.HideFish();
		WindowManager.sInstance.GoToLastState();
	}
	
	public override void MoreOldsCallback()
	{
		// Skips the request while an earlier one is still pending.
		if(canRefresh)
		{
			canRefresh = false;
			GetServerDataControler.GDC.GetCardListInfo(gameObject,info.cardId,info.id,info.info.Count.ToString(),
			"0",info.isHotOrNew ? "1":"0",null,null);
		}
	}
	
	public void OnBtnBack()
	{
		WindowManager.sInstance.GoToLastState();
	}
	
	public void ReplyOver(string floorID,string lNum)
	{
		WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center,TipImageType.replaySuccess);
		mfloorID = floorID;
		
		// Requests the list again anchored at the new floorID instead of info.id.
		GetServerDataControler.GDC.GetCardListInfo(gameObject,info.cardId,
		floorID,
		info.info.Count.ToString(),
		"0",
		info.isHotOrNew ? "1":"0",null,null);
	}
	
	public void ResetWindow()
	{
		info = CardDetailInfoManager.sInstance.tempReplyInfo;
		
		
		CardWidth = Factory.GetCellHeigth(info,true);
		
		// Redraws the card from the refreshed data, then hides its line, floor number and new/hot
		// logo.
		Card.GetComponent<CardShowItem>().ResetCardInfo(info,info.id,gameObject,info.info.Count);
		Card.GetComponent<CardShowItem>().BtnReply.SetActive(true);
		Card.GetComponent<CardShowItem>().Line.SetActive(false);
		Card.GetComponent<CardShowItem>().floorNum.gameObject.SetActive(false);
		Card.GetComponent<CardShowItem>().newOrHotlogo.SetActive(false);
		Card.GetComponent<UIWidget>().height = CardWidth;
		
		if(isFirst)
		{
			myUIScrollView.ResetPosition();
			isFirst = false;
		}
	}
	
	public void ReplayFloorSuccess()
	{
		// Recomputes the line, unlocks loading, snaps back, shows the no-more state and finally
		// redraws the card.
		SetRefreshLineValue();
		canRefresh = true;
		refreshTool.MoveBack(false);
		refreshTool.ShowNoMore();
		ResetWindow();
	}
	
	public void ReplayFloorFail()
	{
		canRefresh = true;
		refreshTool.MoveBack(false);
		refreshTool.ShowNoMore();
	}
	
	public void BtnrePly()
	{
	}
	
	public void ReplyCall(string state)
	{
		Mwindow.GetComponent<CardShowWindow>().ResetWindow();
	}
	
	public override void LoadMoreOldsFinished()
	{
		// Once the pool holds itemMaxNumber items, only the wrap bounds and the line are updated;
		// until then, new items are created, with mFirst true only on the first call.
		if(itemObjList.Count >= itemMaxNumber)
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
	
	public void NoMore()
	{
		canRefresh = true;
		SetRefreshLineValue();
		refreshTool.ShowNoMore();
	}
	
	private void LoadOld()
	{
		LoadMoreOldsFinished();
		
	}
	
	
	/// <summary>
	/// Pulling down fetches nothing and only returns the list to rest.
	/// </summary>
	public override void NewsCallback()
	{
		refreshTool.MoveBack(false);
	}

}
