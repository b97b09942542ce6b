/*
 * A Unity window that lists card reply notices held in MyUserInfoManager.sInstance.cardNoticeList,
 * using a small pool of item objects that a UIWrapContent recycles while scrolling. FirstLogin and
 * the refresh tool's pull callbacks request data from GetServerDataControler, passing this
 * gameObject; GetNoticeListSuccess, NoMoreInfo and GetNoticeListFail handle the outcomes. A
 * success with state "0" rebuilds the pool from scratch, and any other state is handled as an
 * appended page. The shared notice list is the single source for item contents, and each pooled
 * item's name and LoopWidget index point into it.
 */
using UnityEngine;

public class CardNoticeWindowController : MyCardListWindowController
{
	#region 成员变量
	public UILabel systemNoticeLabel		= null;	//直接进入提示列表
	public UILabel cardNoticeLabel			= null;	//当前卡片简介
	
	public GameObject NoMoreInfoLabel 		= null; //无数据时显示的label
	
	bool isFirst							= true; //判断是否是开始登陆(不等于就是属于返回进来的)
	#endregion
	
	#region Unity回调
	private void Start()
	{
		itemMaxNumber = 8;
		singlePageMaxNumber = 4;
		
		mFirst = true;	//因为前方有值，但是这里用不上，所以重新置值
		
		//重新组装WrapContent的事件处理方法
		myUIWrapContent.enabled = false;
		myUIWrapContent.onInitializeItem = OnInitializeItem;
		
		
		GetRefreshTool();
		refreshTool.NewsCallback = NewsCallback;
		refreshTool.MoreOldsCallback = MoreOldsCallback;
		refreshTool.SetBaseInfo(myUIScrollView);
		
		//开始登陆
		FirstLogin();
		
		// OnEnable runs before Start, so the first activation skips its reload while this is still
		// true; later activations reload only if the list has been emptied, as OnClickBackButton
		// does.
		isFirst = false;
		
		//还原信息条数为系统消息条数
		MyUserInfoManager.sInstance.noticeNumber = MyUserInfoManager.sInstance.noticeSysNumber;
	}
	
	private void Update()
	{
	}
	
	private void OnEnable()
	{
		WindowManager.sInstance.HideFish();
		
		CoroutineProvider.sInstance.theBack = OnClickBackButton;
		
		if(!isFirst && MyUserInfoManager.sInstance.cardNoticeList.Count == 0)
		{
			FirstLogin();
		}
	}
	
	private void OnDisable()
	{
		ToolScript.CleanMemery();
		
		uint count = (uint)MyUserInfoManager.sInstance.cardNoticeList.Count;
		for(int i = 0; i < count; i++)
		{
			// Every notice held when the window closes gets nowState "1".
			MyUserInfoManager.sInstance.cardNoticeList[i].nowState = "1";
		}
	}
	#endregion
	
	#region 主要方法
	//检索卡片评论资讯
	public override void FirstLogin()
	{
		itemMaxNumber = 8;
		singlePageMaxNumber = 3;
		
		MyUserInfoManager.sInstance.cardNoticeList.Clear();
		WindowManager.sInstance.ShowFish();
		
		GetServerDataControler.GDC.GetCardReplyNoticeList(gameObject, null, null);
	}
	
	//设置刷新栏位置
	protected void SetRefreshLineValue()
	{
		if(refreshTool != null)
		{
			// The line sits at minus the content height beyond the panel's clip height, e.g. a
			// reported size of 1000 with a clip height of 600 gives -400.
			refreshTool.SetLineValue(-Mathf.RoundToInt(ToolScript.GetAllSize(MyUserInfoManager.sInstance.cardNoticeList) - myUIScrollView.panel.baseClipRegion.w), 0);
		}
	}
	
	//设置适配列表的最大值与最小值
	protected override void SetWrapContentMinAndMaxValue()	//这里是用来初始化WrapContent的，现在通过代码改变栏条数自动改变最大值
	{
		// With an empty list this gives maxIndex -1.
		myUIWrapContent.maxIndex = MyUserInfoManager.sInstance.cardNoticeList.Count - 1;
		myUIWrapContent.minIndex = 0;
	}
	
	//按照给定条数创建栏目
	protected override void CreateItemList(bool needResetPosition)
	{
		int itemCount = 0;
		
		// The pool is capped at itemMaxNumber, and the wrap content only needs to recycle items
		// when there are more notices than pooled objects.
		if(MyUserInfoManager.sInstance.cardNoticeList.Count > itemMaxNumber)
		{
			itemCount = itemMaxNumber;
			
			myUIWrapContent.enabled = true;
		}
		else
		{
			itemCount = MyUserInfoManager.sInstance.cardNoticeList.Count;
			
			myUIWrapContent.enabled = CheckDownPushState();
		}
		
		if(itemCount == 0)
		{
			ToolScript.ActiveObj(NoMoreInfoLabel);
		}
		else
		{
			ToolScript.DisActiveObj(NoMoreInfoLabel);
		}
		
		// Only the shortfall is created: with 5 pooled items and 12 notices, 3 more are made to
		// reach 8. A pool already larger than needed gives a negative count, so nothing is created
		// or removed.
		itemCount = itemCount - itemObjList.Count;
		for(int i = 0; i < itemCount; i++)
		{
			CreateItem();
		}
		
		//按照现有条数显示栏目
		itemCount = itemObjList.Count;
		for(int i = 0; i < itemCount; i++)
		{
			// Items are named by index so SortAlphabetically orders them; with at most 8 items the
			// names stay single digits and alphabetical order matches numeric order.
			itemObjList[i].name = i.ToString();
		}
		
		SetWrapContentMinAndMaxValue();
		
		//排序
		myUIWrapContent.SortAlphabetically();
		myUIWrapContent.WrapContent();
		
		//设置刷新栏位置
		SetRefreshLineValue();
		
		//判断是否添加下推
		CheckDownPushState();
		
		if(needResetPosition)
		{
			myUIScrollView.ResetPositionZero();
		}
	}
	
	//创建新栏目
	protected override void CreateItem()
	{
		GameObject itemObject = Instantiate(itemPrefab) as GameObject;
		
		itemObject.transform.parent = myUIWrapContent.transform;
		itemObject.transform.localPosition = Vector3.zero;
		itemObject.transform.localEulerAngles = Vector3.zero;
		itemObject.transform.localScale = Vector3.one;
		
		itemObject.name = itemObjList.Count.ToString();
		
		UIEventListener.Get(itemObject).onClick = OnClickItem;
		
		// realIndex is read before Add, so the first item gets 0 and each later one its position
		// in itemObjList.
		itemObject.GetComponent<LoopWidget>().realIndex = itemObjList.Count;
		itemObject.GetComponent<LoopWidget>().parentScrollView = myUIScrollView;
		
		itemObjList.Add(itemObject);
	}
	
	//设置全部栏目信息
	private void ResetAllItemInfo()
	{
		int itemCount = itemObjList.Count;
		for(int i = 0; i < itemCount; i++)
		{
			// Each item's stored realIndex must be below the notice count or the lookup throws.
			int realIndex = itemObjList[i].GetComponent<LoopWidget>().realIndex;
			LoopWidget loopScript = itemObjList[i].GetComponent<LoopWidget>();
			
			loopScript.id = MyUserInfoManager.sInstance.cardNoticeList[realIndex].id;
			itemObjList[i].GetComponent<NoticeInfoItemController>().SetInfo(MyUserInfoManager.sInstance.cardNoticeList[realIndex], loopScript.id);
		}
	}
	
	//=================================下面是按钮响应方法===============================
	//进入系统消息界面
	public void OnClickSystemNoticeButton()
	{
		WindowManager.sInstance.ChangeState(WindowManagerState.WMS_NoticeList , true);
	}
	
	//进入卡片评论资讯界面
	public void OnClickCardNoticeButton()
	{
		
	}
	
	//响应点击每条
	public void OnClickItem(GameObject go)
	{
		Debug.Log(go.name);
	}
	
	//返回主界面按钮响应方法
	public void OnClickBackButton()
	{
		WindowManager.sInstance.HideFish();
		
		// Emptying the list here is what makes OnEnable reload when the window is shown again.
		MyUserInfoManager.sInstance.cardNoticeList.Clear();
		MyUserInfoManager.sInstance.noticeList.Clear();
		
		WindowManager.sInstance.GoToLastState();
	}
	
	
	
	//=================================下面列表为WrapContent的响应方法=================
	//整个列表的设置内容方法  动态变化 go为目前列表内的物体 realIndex为目前物体的index号
	//目前是定位真正的index (abs定位*-1的index)
	public override void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
	{
		// The wrap content can pass negative indices, so e.g. -3 is mapped to notice 3; indices
		// past the end are logged and the item is left unchanged.
		int nowIndex = Mathf.Abs(realIndex);
		
		if(nowIndex < 0 || nowIndex >= MyUserInfoManager.sInstance.cardNoticeList.Count)
		{
			Debug.Log(realIndex.ToString());
			return;
		}
		
		go.name = nowIndex.ToString();
		LoopWidget loopScript = go.GetComponent<LoopWidget>();
		loopScript.id = MyUserInfoManager.sInstance.cardNoticeList[nowIndex].id;
		go.GetComponent<NoticeInfoItemController>().SetInfo(MyUserInfoManager.sInstance.cardNoticeList[nowIndex], loopScript.id);
	}
	
	//响应刷新器方法
	//刷新动作
	public override void NewsCallback()
	{
		// Clearing canRefresh blocks further pull requests while it stays false.
		if(canRefresh)
		{
			canRefresh = false;
			
			// A pull for new items discards the held notices before asking again, while
			// MoreOldsCallback keeps them so the reply appends.
			MyUserInfoManager.sInstance.cardNoticeList.Clear();
			GetServerDataControler.GDC.GetCardReplyNoticeList(gameObject, null, null);
		}
	}
	
	public override void MoreOldsCallback()
	{
		if(canRefresh)
		{
			canRefresh = false;
			
			GetServerDataControler.GDC.GetCardReplyNoticeList(gameObject, null, null);
		}
	}
	
	//刷新完毕
	public override void LoadNewsFinished()
	{
		CreateItemList(true);
		refreshTool.MoveBack(false);
	}
	
	public override void LoadMoreOldsFinished()
	{
		//如果目前条数大于设定默认条数
		//说明本身已经有列表了，加入条数应当等于叠加条数，最大最小值改变
		//设置更新条数位置
		if(itemObjList.Count >= itemMaxNumber)
		{
			SetWrapContentMinAndMaxValue();
			SetRefreshLineValue();
		}
		else//目前没有列表，重新生成列表
		{
			CreateItemList(mFirst);
			mFirst = false;
		}
		
		refreshTool.MoveBack(false);
	}
	
	//重新加载
	private void LoadNew()
	{
		ToolScript.DestoryGameobjectList(itemObjList);
		LoadNewsFinished();
	}
	
	//读取更多
	private void LoadOld()
	{
		LoadMoreOldsFinished();
	}
	#endregion
	
	//回调部分
	public void GetNoticeListSuccess(string state)
	{
		// State "0" destroys every pooled item before rebuilding, so old objects are not reused
		// for a fresh list.
		if(state == "0")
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
	
	public void NoMoreInfo()
	{
		refreshTool.ShowNoMore();
		SetRefreshValue();
		WindowManager.sInstance.HideFish();
	}
	
	public void GetNoticeListFail()
	{
		SetRefreshValue();
		WindowManager.sInstance.HideFish();
		// On failure the list is left as it was; only the indicator is hidden and an error tip
		// shown.
		WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center , TipImageType.error);
	}
}
