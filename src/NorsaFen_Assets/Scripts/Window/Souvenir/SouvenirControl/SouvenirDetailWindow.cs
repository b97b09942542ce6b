/*
 * Shows a recycled, pull-to-refresh list of orders. Its mode follows `WindowManager.CurrentState`:
 * in `GoodsBuyInfo` it requests buy-card orders and reads `payCardOrderInfoList`, and in
 * `StoreOrderList` it requests store orders and reads `storeOrderInfoList`. The public
 * `Get*Success`, `Get*Fail` and `NoMore` callbacks end a request and set `canRefresh` again. On
 * success, `minfo` is pointed at the matching shared list and the item objects are created or
 * re-indexed. At most eight item objects exist, and `UIWrapContent` recycles them over longer
 * lists.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SouvenirDetailWindow :LoopAndRefreshBase
{
	public GameObject ChooBtnBg;
	/// <summary>
	/// Refers to one of `OrderManager`'s lists rather than a copy; null until a success callback
	/// runs, and the list-building methods read it without a null check.
	/// </summary>
	private List<OrderInfoClass> minfo;

	public UILabel BtnsaleOrder;
	
	public UILabel BtnBuyOrder;

	void Start()
	{
		FirstLogin();
	}

	void OnEnable()
	{
		WindowManager.sInstance.HideFish();
		// Re-registered on every enable so the back action returns to the user-info window.
		CoroutineProvider.sInstance.theBack = OnClickGoBack;
	}

	public override void FirstLogin ()
	{
		// Both shared lists are emptied so the first load starts without stale orders.
		OrderManager.payCardOrderInfoList.Clear ();
		OrderManager.storeOrderInfoList.Clear ();
		itemMaxNumber = 8;
		singlePageMaxNumber = 3;
		myUIWrapContent.enabled = false ;
		myUIWrapContent.onInitializeItem = OnInitializeItem;
		GetRefreshTool ();
		refreshTool.NewsCallback = NewsCallback;
		refreshTool.MoreOldsCallback = MoreOldsCallback;
		refreshTool.SetBaseInfo (myUIScrollView);
		NewsCallback ();
		WindowManager.sInstance.ShowFish ();
		// In any other state no request is sent, and no list is shown until a callback arrives.
		if (WindowManager.sInstance.CurrentState == WindowManagerState.WMS_GoodsBuyInfo) {
			GetServerDataControler.GDC.GetBuyCardOrder (gameObject);
		}
		else if (WindowManager.sInstance.CurrentState == WindowManagerState.WMS_StoreOrderList) {
			GetServerDataControler.GDC.GetStorePayOrder(gameObject);
		}
		
		UIEventListener.Get (BtnsaleOrder.gameObject).onClick = OnClickSaleList;
		UIEventListener.Get (BtnBuyOrder.gameObject).onClick = OnClickSBuyList;
	}

	protected void SetRefreshLineValue ()
	{
		if (refreshTool != null) {
			// The line is minus the content overflow: total size 900 with a 600 clip height gives
			// -300.
			refreshTool.SetLineValue (-Mathf.RoundToInt (ToolScript.GetAllSize (minfo) - myUIScrollView.panel.baseClipRegion.w));
		}
	}

	protected override void SetWrapContentMinAndMaxValue ()
	{
		// An empty list gives `maxIndex` -1.
		myUIWrapContent.maxIndex = minfo.Count - 1;
		myUIWrapContent.minIndex = 0;
	}


	public void OnClickGoBack ()
	{
		WindowManager.sInstance.ChangeState (WindowManagerState.WMS_UserInfo, true);
	}

	public void OnClickSaleList (GameObject go)
	{
		if (WindowManager.sInstance.CurrentState!=WindowManagerState.WMS_GoodsBuyInfo) {
			WindowManager.sInstance.ChangeState(WindowManagerState.WMS_GoodsBuyInfo,true);
		}
	}

	public void OnClickSBuyList(GameObject go)
	{
		if (WindowManager.sInstance.CurrentState!=WindowManagerState.WMS_StoreOrderList) {
			WindowManager.sInstance.ChangeState(WindowManagerState.WMS_StoreOrderList,true);
		}
	}
	
	/// <summary>
	/// Tops item objects up to min(order count, 8) and never destroys extras. With 12 orders and 3
	/// items it creates 5 and enables wrapping; with 5 orders wrapping depends on
	/// `CheckDownPushState`.
	/// </summary>
	protected override void CreateItemList(bool needResetPosition)
	{
		int number = 0;
		if (minfo.Count > itemMaxNumber) {
			number = itemMaxNumber;
			myUIWrapContent.enabled = true;
		} else {
			number = minfo.Count;
			myUIWrapContent.enabled = CheckDownPushState();
		}
		number -= itemObjList.Count;
		for (int i=0;i<number;i++) {
			CreateItem();
		}
		
		number = itemObjList.Count;
		for (int i=0;i<number;i++) {
			itemObjList[i].name = i.ToString();
		}
		
		SetWrapContentMinAndMaxValue();
		myUIWrapContent.SortAlphabetically ();
		myUIWrapContent.WrapContent();
		
		SetRefreshLineValue ();
		CheckDownPushState();
		if (needResetPosition) {
			myUIScrollView.ResetPositionZero();
		}
	}
	
	protected override void CreateItem()
	{
		GameObject newInstance = Instantiate (itemPrefab) as GameObject;
		newInstance.transform.parent = myUIWrapContent.transform;
		newInstance.transform.localPosition = Vector3.zero;
		newInstance.transform.localEulerAngles = Vector3.zero;
		newInstance.transform.localScale = Vector3.one;
		newInstance.name = itemObjList.Count.ToString();
		newInstance.GetComponent< LoopWidget >().realIndex = itemObjList.Count;
		newInstance.GetComponent< LoopWidget >().parentScrollView = myUIScrollView;
		itemObjList.Add(newInstance);
	}

	public override void OnInitializeItem (GameObject go, int wrapIndex, int realIndex)
	{
		// Wrap indices can be negative, so the absolute value is used; indices beyond the list are
		// logged and the item is left as it was.
		int tempIndex = Mathf.Abs (realIndex);
		if (tempIndex < 0 || tempIndex >= minfo.Count) {
			Debug.Log (realIndex);
			return;
		}
		go.name = tempIndex.ToString ();
		LoopWidget tempLoopWidget = go.GetComponent<LoopWidget>();
		tempLoopWidget.id = minfo [tempIndex].orderId;
		if (WindowManager.sInstance.CurrentState == WindowManagerState.WMS_GoodsBuyInfo) {
			go.GetComponent<SouvenirNoticItem>().SetSaleGoods(minfo[tempIndex]);
		}
		else if (WindowManager.sInstance.CurrentState == WindowManagerState.WMS_StoreOrderList) {
			go.GetComponent<SouvenirNoticItem>().SetPurchaseGoods(minfo[tempIndex]);
		}

	}

	public override void NewsCallback ()
	{
		refreshTool.MoveBack(false);
	}

	public override void MoreOldsCallback ()
	{
		// Blocks a second request until a success, failure or `NoMore` callback sets this again.
		if (canRefresh) {
			canRefresh = false;
			if (WindowManager.sInstance.CurrentState == WindowManagerState.WMS_GoodsBuyInfo) {
				GetServerDataControler.GDC.GetBuyCardOrder (gameObject);
			}
			else if (WindowManager.sInstance.CurrentState == WindowManagerState.WMS_StoreOrderList) {
				GetServerDataControler.GDC.GetStorePayOrder(gameObject);
			}
		}
	}

	public override void LoadNewsFinished()
	{
		CreateItemList (true);
		refreshTool.MoveBack(false);
	}

	public override void LoadMoreOldsFinished()
	{
		// Once all eight objects exist, only the wrap bounds and refresh line are updated.
		// Otherwise the list is rebuilt, resetting the scroll position on the first build only.
		if (itemObjList.Count >= itemMaxNumber) {
			SetWrapContentMinAndMaxValue();
			SetRefreshLineValue();
		} else {
			CreateItemList(mFirst);	
			mFirst = false ;
		}
	}
	
	public void GetOrderListSuccess()
	{
		WindowManager.sInstance.HideFish ();
		// Aliases the shared list, so later changes in `OrderManager` show through on the next
		// item initialisation.
		minfo = OrderManager.payCardOrderInfoList;
		LoadMoreOldsFinished ();
		refreshTool.MoveBack (false);
		refreshTool.ShowOwnMore ();
		canRefresh = true;
	}
	
	public void GetStoreOrderListSuccess()
	{
		WindowManager.sInstance.HideFish ();
		minfo = OrderManager.storeOrderInfoList;
		LoadMoreOldsFinished ();
		refreshTool.MoveBack (false);
		refreshTool.ShowOwnMore ();
		canRefresh = true;
	}

	public void GetStoreOrderListFail()
	{
		WindowManager.sInstance.ShowTip (TipManagerState.TMS_Int_Two,new List<string>(){"加载失败，请重试"});
		WindowManager.sInstance.HideFish ();
		refreshTool.MoveBack (false);
		refreshTool.ShowOwnMore ();
		canRefresh = true;
	}
	
	public void GetOrderListFail()
	{
		WindowManager.sInstance.ShowTip (TipManagerState.TMS_Int_Two,new List<string>(){"加载失败，请重试"});
		WindowManager.sInstance.HideFish ();
		refreshTool.MoveBack (false);
		refreshTool.ShowOwnMore ();
		canRefresh = true;
	}
	
	public void NoMore()
	{
		// The empty-history tip appears only while `mFirst` is still true, that is before any list
		// build has cleared it.
		if (mFirst) {
			WindowManager.sInstance.ShowTip (TipManagerState.TMS_Int_Two,new List<string>(){"您没还没有订单记录"});	
		}
		WindowManager.sInstance.HideFish ();
		refreshTool.MoveBack (false);
		refreshTool.ShowNoMore ();
		canRefresh = true;
	}
}
