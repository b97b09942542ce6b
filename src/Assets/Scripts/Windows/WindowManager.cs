/*
 * Runs screen navigation as a lazily created singleton. ChangeState picks a target state,
 * RefreshState maps it through GetWindowName to a prefab, and LoadWindow or LoadWindowNoTween
 * create that prefab under the main camera while the window shown before it goes onto a back
 * stack. The back stack is two lists, stateHistory for hidden window objects and stateList for
 * states, both newest first, and GoToLastState pops them through LoadLastWindow. Root states, and
 * a few paired screens, switch by reusing cached windows without the slide, while ShowTip keeps
 * one overlay tip in nowTipWindow. Coroutines run on CoroutineProvider because this class is not a
 * MonoBehaviour.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WindowManager
{
	/// <summary>
	/// State recorded next to the outgoing window when it is pushed into history; ChangeState
	/// copies currentState here before switching.
	/// </summary>
	WindowManagerState LastState = WindowManagerState.WMS_NULL;
	WindowManagerState currentState = WindowManagerState.WMS_NULL;

	/// <summary>
	/// Hidden earlier windows, newest at index 0; LoadLastWindow restores index 0 and the lookups
	/// by name search from index 0 forward.
	/// </summary>
	public List<GameObject> stateHistory = new List<GameObject>();

	/// <summary>
	/// States pushed with the windows in stateHistory, newest at index 0; LoadLastWindow reads
	/// index 0 as the state to return to.
	/// </summary>
	public List<WindowManagerState> stateList = new List<WindowManagerState>();

	/// <summary>
	/// Read by LoadTipWindow to decide whether a new tip is raised to Y 60, so any ShowTip overload
	/// that does not set it leaves the previous value in force.
	/// </summary>
	public TipManagerState currentTipState = TipManagerState.WMS_NULL;

	/// <summary>
	/// The window currently on screen, not the previous one: every load path assigns the newly
	/// created or restored window here.
	/// </summary>
	public GameObject lastWindow;

	/// <summary>
	/// Used as both the slide tween duration and the delay before a window that slid away is hidden
	/// or destroyed, so the two stay in step.
	/// </summary>
	float TweenrecyleTime = 0.3f;		

	/// <summary>
	/// Gate for ChangeState calls that wait for animation: it is set false as a waited change
	/// begins, and further waited calls return early until it is true again.
	/// </summary>
	public bool CanGoToNextWindow = true;

	/// <summary>
	/// State GoToLastState falls back to when history is empty; it starts at Recommend and is
	/// updated whenever a root state is shown.
	/// </summary>
	WindowManagerState backRootState = WindowManagerState.WMS_Recommend;

	public bool deleteCardBBSNeedRefresh = false;

	/// <summary>
	/// Upper bound on stateHistory; once a push makes the count exceed this, the oldest window is
	/// destroyed.
	/// </summary>
	int maxStep = 6;				

	#region 全局使用的变量

	/// <summary>
	/// Single overlay tip window; LoadTipWindow replaces it whenever a new tip is shown.
	/// </summary>
	public GameObject nowTipWindow = null;
	public GameObject nowFishWindow = null;
	GameObject theNoticeTipsObj = null;
	/// <summary>
	/// Notice list window parked while the other notice list is shown, so the two can be swapped
	/// without reloading.
	/// </summary>
	GameObject tempNoticeChooseObj = null;        	

	#endregion

	#region Code
	/// <summary>
	/// Created on first access to sInstance.
	/// </summary>
	static WindowManager instance=null;
	public static WindowManager sInstance
	{
		get
		{
			if(instance == null)
			{
				instance = new WindowManager();
			}
			return instance;
		}
	}

	public WindowManagerState CurrentState{
		get
		{
			return currentState;
		}
	}

	#endregion

	#region 状态通用操作

	/// <summary>
	/// 回到最后一个主窗口
	/// </summary>
	public void GoToLastState()
	{
		// Either list being empty counts as no history, and that rebuilds from the last root state
		// instead of popping.
		if (stateHistory.Count == 0 || stateList.Count == 0)
		{
			// Clearing first drops any half-filled history so the root window starts a fresh
			// stack.
			CleanStateHistory();
			ChangeState(backRootState);
		}
		else
		{
			LoadLastWindow();
		}
	}

	/// <summary>
	/// 清空以前的界面
	/// </summary>
	public void CleanOldState()
	{		
		// Destroys the parked notice list and the current tip before the history windows.
		ToolScript.DestoryGameobjectList(tempNoticeChooseObj);
		ToolScript.DestoryGameobjectList(nowTipWindow);
		CleanStateHistory();
	}

	/// <summary>
	/// 清除纪录到历史历史状态
	/// </summary>
	public void CleanStateHistory()
	{
		// Resets the navigation record but leaves lastWindow and currentState as they are, so the
		// shown window stays on screen.
		LastState = WindowManagerState.WMS_NULL;
		ToolScript.DestoryGameobjectList(stateHistory);
		// Also destroys the parked notice list, because it is held outside stateHistory.
		NGUITools.Destroy(tempNoticeChooseObj);
		stateHistory.Clear();
		stateList.Clear();
		// Runs after the windows are destroyed and the lists cleared, so assets used only by those
		// windows can be unloaded.
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// 改变界面方法 bool needWaitTime 是否需要等待动画播放完成
	/// </summary>
	public void ChangeState(WindowManagerState state,bool needWaitTime = true)
	{		
		// Asking for the shown state again does nothing, except for StoryRead and CardShow, which
		// can be reopened over themselves with new content.
		if(currentState == state)
		{
			if( state != WindowManagerState.WMS_StoryRead && state != WindowManagerState.WMS_CardShow )			
				return;
			else
			{				
				// Only waited calls go through the gate; calls with needWaitTime false skip it and
				// are not blocked by a pending animation.
				if(needWaitTime)
				{
					if( !CanGoToNextWindow )
					{
						return;
					}
					// Cleared before the coroutine starts so that a second tap in the same frame
					// is refused.
					CanGoToNextWindow = false;
					CoroutineProvider.sInstance.CheckCanGoToNextWindow();
				}
			}
		}
		else
		{
			if(needWaitTime)
			{
				if( !CanGoToNextWindow )
				{
					return;
				}
				CanGoToNextWindow = false;
				// A plain state change uses the Normal variant of the check, while a reopen of
				// StoryRead or CardShow uses the other one above.
				CoroutineProvider.sInstance.CheckCanGoToNextWindowNormal();
			}
		}

		//小部分状态转换
		if ( ( state == WindowManagerState.WMS_NoticeList || state == WindowManagerState.WMS_CardNoticeList ) )
		{
			// Switching between the two notice lists swaps the parked window in place of a normal
			// load; true means the switch is done.
			if ( CheckNoticeListObj(state) )
			{
				return;
			}
		}
		
		// The card list and collection list switch like tabs: a cached copy is reused or the
		// window is loaded without a tween.
		if ( ( state == WindowManagerState.WMS_MyCardList || state == WindowManagerState.WMS_MyCollectList ) )
		{
			if( CheckMyCardAndMyCollectListObj(state) )
			{
				return;
			}
		}
		
		// The goods purchase screen and the store order list pair up the same way as the card and
		// collection lists.
		if( ( state == WindowManagerState.WMS_GoodsBuyInfo || state == WindowManagerState.WMS_StoreOrderList ) )
		{
			if( CheckPayCardAndStoreOrderListObj(state) )
			{
				return;
			}
		}

		//在Root列表中做切换
		if( CheckRootListObj(state) )
		{			
			return;
		}
		
		//如果从bbs等窗口点击bbs桌面回到历史还在的bbs窗口
		if (LoadToOldWindow(state))
		{			
			return;
		}			

		// Both fields are set before RefreshState because LoadWindow pushes LastState with the
		// outgoing window and tests currentState to decide whether to slide.
		LastState = currentState;		
		currentState = state;
		
		//刷新界面
		RefreshState (state);

		//如果是打开前一个相同界面则前一个界面关闭
		if (state == WindowManagerState.WMS_StoryRead || state == WindowManagerState.WMS_CardShow)
		{
			// Runs after the new window is loaded, so the StoryRead or CardShow window just pushed
			// into history is the one removed.
			CleanOldStoryReadWindow(state);
		}
	}

	/// <summary>
	/// 故事情节加载完成后做相应操作
	/// </summary>
	public void StoryInfoLoadBack()
	{
		// Does nothing unless the story info screen is still current when its load finishes.
		if (currentState == WindowManagerState.WMS_StoryInfo)
		{
			// If the most recent history entry is already World1, popping back avoids stacking a
			// second World1 window.
			if(stateList.Count > 0 && stateList[0] == WindowManagerState.WMS_World1)
			{
				GoToLastState();
			}
			else
			{
				ChangeState(WindowManagerState.WMS_World1);
			}
		}
	}

	/// <summary>
	/// 显示摸鱼团
	/// </summary>
	public void ShowFish()
	{
		// Only one fish window is created; later calls do nothing while one exists.
		if (nowFishWindow == null)
		{			
			LoadFishWindow();
		}
	}

	/// <summary>
	/// 隐藏摸鱼团
	/// </summary>
	public void HideFish()
	{
		if (nowFishWindow != null)
		{
			ToolScript.DestoryGameobjectList(nowFishWindow);
		}
	}

	/// <summary>
	/// 改变全局提示窗口状态 CallBack finish = null 闭包 UITexture background = null 遮罩底图
	/// </summary>
	public void ShowTip(TipManagerState state, CallBack finish = null, UITexture background = null)
	{
		// Stored before the refresh so LoadTipWindow sees the new state when it decides on the Y
		// offset.
		currentTipState = state;

		RefreshTipState(state,null,finish,background);
	}

	/// <summary>
	/// 改变全局提示窗口状态string info 图片名称 CallBack finish = null 闭包 UITexture background = null 遮罩底图
	/// </summary>
	/// <param name="info">Info.</param>
	public void ShowTip(TipManagerState state,List<string> info,CallBack finish = null, UITexture background = null)
	{
		currentTipState = state;
		
		RefreshTipState(state , info,finish,background);
	}

	/// <summary>
	/// 改变全局提示窗口状态用于大图tip 或者小图tip
	/// </summary>
	public void ShowTip(TipManagerState state,TipImageType type)
	{
		currentTipState = state;

		// The state is only recorded; the window is always the single tip window, configured by
		// the image type.
		TipRefreshCenterTip(type,null);
	}

	/// <summary>
	/// 改变全局提示窗口状态用于大图tip 或者小图tip
	/// </summary>
	public void ShowTip(TipManagerState state,List<string> info,CallBackIn finishIn)
	{
		currentTipState = state;
		
		// Always opens the share window whatever the state; passing WMS_Share makes LoadTipWindow
		// raise it.
		TipRefreshShare (info,finishIn);
	}

	/// <summary>
	/// 购买卡片时候的判断
	/// </summary>
	public void ShowTip(TipManagerState state,int number, string targetId, CallBackIn finish = null)
	{
		currentTipState = state;

		// The state is recorded, and the buy card tip receives the count, the target id and the
		// callback.
		TipRefreshBuyCardTip(number,targetId, finish);
	}

	/// <summary>
	/// 改变全局提示窗口状态 带一个参数的闭包
	/// </summary>
	public void ShowTip(TipManagerState state,CallBackIn finishIn)
	{
		currentTipState = state;
		
		RefreshTipState ( state, finishIn);
	}

	/// <summary>
	/// 改变购买对应的Tip  带一个参数的闭包
	/// </summary>
	public void ShowTip(StoreItemInfoClass temp, CallBackIn finish)
	{		
		// Does not touch currentTipState, so LoadTipWindow uses whatever tip state was set last.
		TipRefreshTicketBuyOrChange(temp,finish);
	}

	/// <summary>
	/// 改变购买对应的Tip  带一个参数的闭包
	/// </summary>
	public void ShowTip(CallBackIn finish)
	{
		TipRefreshTicketBuyOrChange(finish);
	}

	/// <summary>
	/// 改变购买对应的Tip  带一个参数的闭包
	/// </summary>
	public void ShowTip(ChangeUserBaseInfoHeadInfo temp,CallBackIn finish)
	{
		TipRefreshTicketBuyOrChange (temp,finish);
	}

	/// <summary>
	/// 专门为读图弹出读取气泡而做的和ShowTip一样的方法
	/// </summary>
	/// <param name="state">State.</param>
	/// <param name="finish">Finish.</param>
	/// <param name="background">Background.</param>
	public void ShowTipCheck(TipManagerState state, CallBack finish = null, UITexture background = null)
	{
		// Same dispatch as ShowTip but currentTipState is left unchanged, so the Y offset follows
		// the previous tip state.
		RefreshTipState(state,null,finish,background);
	}

	/// <summary>
	/// 显示一类消息的未读条数提示窗口
	/// </summary>
	public void ShowNoticeTips()
	{
		// The unread counter tip is kept separately from nowTipWindow, so it can stay up while
		// other tips come and go.
		Object tempPrefab = Resources.Load(AllTempData.sInstance.TipWindowPath() + "NewTipsWindow");

		if(tempPrefab != null)
		{
			GameObject temp = Object.Instantiate(tempPrefab) as GameObject;

			temp.name = "NewTipsWindow";

			temp.transform.parent = Camera.main.transform;

			temp.transform.localScale = Vector3.one;

			temp.transform.localEulerAngles = Vector3.zero;

			temp.transform.localPosition = new Vector3(0,0,0);

			// The new copy is created before the old one is removed; if the prefab fails to load,
			// the old counter stays.
			if(theNoticeTipsObj != null)
			{
				ToolScript.DestoryGameobjectList(theNoticeTipsObj);
			}

			theNoticeTipsObj = temp;
		}
	}

	#endregion

	#region 更改状态刷新界面(主要界面)
	/// <summary>
	/// 刷新当前界面
	/// </summary>
	void RefreshState(WindowManagerState state)
	{		
		// Each case loads the window named by GetWindowName through LoadWindow; states with no
		// case fall to default and load nothing.
		switch (state) {			
			case WindowManagerState.WMS_NULL:
				break;
			case WindowManagerState.WMS_First:
				RefreshFirstState ();
				break;			
			case WindowManagerState.WMS_Recommend:
                RefreshRecommendState();
                break;
			case WindowManagerState.WMS_Login:
				RefreshLoginState ();
				break;
			case WindowManagerState.WMS_Invite:
				RefreshInviteState ();
				break;
            
			case WindowManagerState.WMS_Care:
				RefreshCareState ();
				break;
			case WindowManagerState.WMS_World1:
				RefreshWorld1State ();
				break;
			case WindowManagerState.WMS_BBS:
				RefreshBBSState ();
				break;
            case WindowManagerState.WMS_BBS1:
                RefreshBBSState1();
                break;
			case WindowManagerState.WMS_BBS2:
				RefreshBBSState2 ();
				break;
			case WindowManagerState.WMS_BBS3:
				RefreshBBSState3 ();
				break;
			case WindowManagerState.WMS_Setting:
				RefreshSettingState ();
				break;
            
			case WindowManagerState.WMS_Search:
				RefreshSearchState ();
				break;
            
			case WindowManagerState.WMS_UserInfo:
				RefreshUserInfoState ();
				break;
			case WindowManagerState.WMS_FollowList:
				RefreshFollowListState ();
				break;
			case WindowManagerState.WMS_FansList:
				RefreshFansListState ();
				break;
			case WindowManagerState.WMS_NormalUserInfo:
				// Normal and author user info both load the author window, and GetWindowName gives
				// both the name HomePage.
				RefreshAuthorUserInfoState ();
				break;
			case WindowManagerState.WMS_AuthorUserInfo:
				RefreshAuthorUserInfoState ();
				break;
			case WindowManagerState.WMS_MyCardList:
				RefreshMyCardListState ();
				break;
			case WindowManagerState.WMS_MyCollectList:
				RefreshMyCollectListState ();
				break;
			case WindowManagerState.WMS_NoticeList:
				RefreshNoticeListState ();
				break;
			case WindowManagerState.WMS_CardNoticeList:
				RefreshCardNoticeListState ();
				break;
			case WindowManagerState.WMS_AllNotice:
				RefreshAllNoticeState ();
				break;
			case WindowManagerState.WMS_CardShow:
				RefreshCardShowState ();
				break;
			case WindowManagerState.WMS_Crowdfunding:
				RefreshCrowdfundingState ();
				break;
			case WindowManagerState.WMS_Candidates:
				RefreshCandidatesState ();
				break;
			case WindowManagerState.WMS_StoryInfo:
				RefreshStroyInfoState ();
				break;
			case WindowManagerState.WMS_StoryRead:
				RefreshStoryReadState ();
				break;
			case WindowManagerState.WMS_ChangeOwnInfo:
				RefreshChangeOwnInfoState ();
				break;
            case WindowManagerState.WMS_FloorInfo:
                RefreshFloorInfo();
                break;
            case WindowManagerState.WMS_NoticFloorInfo:
                RefreshNoticFloorInfo();
                break;
			case WindowManagerState.WMS_Game:
				RefreshGameState ();
				break;
			case WindowManagerState.WMS_AskGame:
				RefreshAskGameState ();
				break;
			case WindowManagerState.WMS_BuyCardShow:
				RefreshBuyCardInfo ();
				break;
			case WindowManagerState.WMS_BuyCardMoreCellInfo:
				RefreshBuyCardMoreCellInfo ();
				break;
			case WindowManagerState.WMS_ShowStoreGoodsInfo:
				RefreshShowStoreGoodsInfo ();
				break;
			case WindowManagerState.WMS_MyStoreOrderInfo:
				RefreshMyStoreOrderInfo ();
				break;
			case WindowManagerState.WMS_UserInfoChange:
				RefreshUserInfoChange ();
				break;
			case WindowManagerState.WMS_GoodsBuyInfo:
				RefreshGoodsBuyInfo ();
				break;
			case WindowManagerState.WMS_StoreOrderList:
				RefreshStoreOrderListInfo ();
				break;
			case WindowManagerState.WMS_OrderDetail:
				RefreshOrderDetailInfo ();
				break;
			case WindowManagerState.WMS_Active:
				RefreshActiveInfo ();
				break;
			case WindowManagerState.WMS_GameOCrow:
				RefreshGameOCrowInfo ();
				break;
			case WindowManagerState.WMS_GameCrowDetail:
				RefreshGameCrowDetailInfo ();
				break;
			default:
				break;
		}
	}
	#endregion


	#region 全局提示窗口(主要用于share和复制等功能弹出界面)
	/// <summary>
	/// 全局提示窗口的状态改变更改内容
	/// </summary>
	void RefreshTipState(TipManagerState state,List<string> info ,CallBack finish = null, UITexture background = null)
	{   		
		// Routes a tip state to its window; WMS_Game and states without a case load nothing, and
		// WMS_Share is handled only by the share overload of ShowTip.
		switch (state) {
		case TipManagerState.WMS_NULL:
			break;
		case TipManagerState.WMS_VersionTip:
			TipRefreshVersionTip(finish);
			break;
		case TipManagerState.WMS_Reward:
			TipRefreshReward(finish);
			break;
		case TipManagerState.WMS_Guide:
			TipRefreshGuide(info, finish, background);
			break;
		case TipManagerState.WMS_Game:
			break;
		case TipManagerState.WMS_Prize:
			TipRefreshPrize(finish);
			break;
		case TipManagerState.WMS_Report:
			TipRefreshReport(info, finish);
			break;
		case TipManagerState.WMS_TextTip:
			TipRefreshTextTip(info, finish);
			break;
		case TipManagerState.WMS_BigImage:
			TipRefreshBigImage(finish);
			break;
		case TipManagerState.WMS_JoinCrow:
			TipRefreshJoinCrow(finish);
			break;
		case TipManagerState.WMS_DeleteCard:
			TipRefreshDeleteCard(finish);
			break;
		case TipManagerState.WMS_DeleteReplay:
			TipRefreshDeleteReplay(finish);
			break;
		case TipManagerState.WMS_ShopFromNormal:
			TipRefreshShopNormal(finish);
			break;
		case TipManagerState.WMS_ShopFromCrow:
			TipRefreshShopCrow(finish);
			break;
		case TipManagerState.WMS_CandidatesSend:
			TipRefreshCandidatesSend();
			break;
		case TipManagerState.WMS_Protocol:
			TipRefreshProtocol();
			break;
		case TipManagerState.WMS_OutTip:
			TipRefreshOutTip();
			break;
		case TipManagerState.WMS_VistorLogin:
			TipRefreshVistorLogin();
			break;
		case TipManagerState.WMS_GoToAskTip:
			TipRefreshGoToAsk();
			break;
		case TipManagerState.WMS_GuideTipCheck:
			TipRefreshGuideCheck(info, finish, background);
			break;
		case TipManagerState.WMS_OpenBoxAnimationTip:
		    TipRefreshOpenBoxAnimation(finish);
			break;		
		case TipManagerState.WMS_NormalProtocolTip:
			TipNormalProtocol(info, finish);
			break;
		default:
			break;					
		}
	}

	/// <summary>
	/// 全局提示窗口的状态改变更改内容  用于无缓存界面
	/// </summary>
	void RefreshTipState(TipManagerState state,CallBackIn finish)
	{
		// Covers only the two tips whose callback takes a string; every other state does nothing
		// here.
		switch (state)
		{
		case TipManagerState.WMS_OutAskGameTip:
			TipRefreshOutAskGameTip(finish);
			break;
		case TipManagerState.WMS_BoxOpenTip:
			TipRefreshBoxOpenTip(finish);
			break;
		default:
			break;
		}
	}

	#endregion

	#region 加载窗口 (内部方法)
	/// <summary>
	/// Pushes navigation with a slide: the new window enters from x 650 to 0 while the previous one
	/// slides from 0 to -110, then is stored in history and hidden after TweenrecyleTime.
	/// </summary>
	void LoadWindow(string name)
	{		
		Object tempPrefab = Resources.Load(AllTempData.sInstance.WindowPath() + name);
		
		if(tempPrefab != null)
		{

			GameObject temp = Object.Instantiate(tempPrefab) as GameObject;

			temp.name = name;
		
			temp.transform.parent = Camera.main.transform;
			
			temp.transform.localScale = Vector3.one;
			
			temp.transform.localEulerAngles = Vector3.zero;
			
			temp.transform.localPosition = new Vector3(650,0,0);

			// ResetPlayTweenPos needs a TweenPosition, so one is added when the prefab has none.
			if (!temp.GetComponent<TweenPosition>())
			{
				temp.AddComponent<TweenPosition>();
			}
		
			ResetPlayTweenPos (temp, new Vector3(650, 0, 0), Vector3.zero);
		
			if( lastWindow != null )
			{
				if (!lastWindow.GetComponent<TweenPosition>())
				{
					lastWindow.AddComponent<TweenPosition>();
				}

				ResetPlayTweenPos(lastWindow, Vector3.zero, new Vector3(-110,0,0) );
			
				// Entering a root state has no slide: the previous window's tween is reset to
				// stand still and the window is hidden at once, not after the delay.
				if( InRoot(currentState) )
				{
					ResetPlayTweenPos (lastWindow, new Vector3(0, 0, 0), new Vector3(0, 0, 0));
					backRootState = currentState;
					lastWindow.SetActive(false);
				}
				
				// History windows are moved to layer 8 and the shown window is set to layer 5 when
				// it comes back.
				ChangeLayer(lastWindow,8);
			
				// The window and its state are inserted at index 0 of their lists, which makes
				// them the newest history entry.
				stateHistory.Insert(0,lastWindow);
				
				stateList.Insert(0,LastState);			

				// Hides the window and moves it under the BackList object once its slide-out has
				// had TweenrecyleTime to finish.
				CoroutineProvider.sInstance.StartCoroutine(recycleWindow(lastWindow));
			
				int count = stateHistory.Count;
				
				// With maxStep 6, the seventh insert makes the count 7, so stateHistory[6], the
				// oldest window, is destroyed and removed, leaving 6.
				if(count > maxStep)
				{
					NGUITools.Destroy(stateHistory[count-1]);
			
					Resources.UnloadUnusedAssets();
			
					stateHistory.RemoveAt(count-1);
				}
			}
		
			lastWindow = temp;
			
			// The first window appears in place without sliding in.
			if (currentState == WindowManagerState.WMS_First)
			{
				ResetPlayTweenPos (lastWindow, new Vector3(0, 0, 0), new Vector3(0, 0, 0));
			}
		}
		
		// Runs even when the prefab failed to load; in that case lastWindow is still the previous
		// window and its tween is the one reset.
		if( InRoot(currentState) )
		{
			ResetPlayTweenPos (lastWindow, new Vector3(0, 0, 0), new Vector3(0, 0, 0));
			backRootState = currentState;
		}
	}

	/// <summary>
	/// Loads the window no tween.
	/// </summary>
	/// <param name="name">Name.</param>
	void LoadWindowNoTween(string name)
	{
		// Same push as LoadWindow but with no animation: the new window appears at the origin and
		// the previous one is hidden and parked at once.
		Object tempPrefab = Resources.Load(AllTempData.sInstance.WindowPath() + name);
		
		if(tempPrefab != null)
		{
			
			GameObject temp = Object.Instantiate(tempPrefab) as GameObject;
			
			temp.name = name;
			
			temp.transform.parent = Camera.main.transform;
			
			temp.transform.localScale = Vector3.one;
			
			temp.transform.localEulerAngles = Vector3.zero;
			
			temp.transform.localPosition = Vector3.zero;		

			// No TweenPosition is added here, so windows loaded this way only have a tween if
			// their prefab has one.
			if( lastWindow != null )
			{				
				ChangeLayer(lastWindow,8);
				
				stateHistory.Insert(0,lastWindow);
				
				stateList.Insert(0,LastState);			
				
				lastWindow.SetActive(false);
				
				lastWindow.transform.parent = GameObject.FindGameObjectWithTag("BackList").transform;
				
				int count = stateHistory.Count;
				
				if(count > maxStep)
				{
					NGUITools.Destroy(stateHistory[count-1]);
					
					Resources.UnloadUnusedAssets();

					stateHistory.RemoveAt(count-1);
				}
			}
			
			lastWindow = temp;
		}
		
		// Records a root state as the fallback for GoToLastState even though nothing slides.
		if( InRoot(currentState) )
		{
			backRootState = currentState;
		}
	}

	/// <summary>
	/// 回收当前窗口
	/// </summary>
	IEnumerator recycleWindow(GameObject go)
	{
		// Waits out the slide tween before hiding, so the window is visible while it moves away.
		yield return new WaitForSeconds (TweenrecyleTime);

		// Unity's == null is also true for a window destroyed during the wait, for example by
		// history trimming, so that case is skipped.
		if ( go != null )
		{
			go.SetActive(false);

			go.transform.parent = GameObject.FindGameObjectWithTag("BackList").transform;
		}
	}

	/// <summary>
	/// 加载拆分出来的各类型消息过滤
	/// </summary>
	void LoadNoticeWindow(string name)
	{
		// Loads one notice list in place of the other; the previous window is parked in
		// tempNoticeChooseObj instead of being pushed into stateHistory.
		Object tempPrefab = Resources.Load(AllTempData.sInstance.WindowPath() + name);
		
		if(tempPrefab != null)
		{			
			GameObject temp = Object.Instantiate(tempPrefab) as GameObject;
			
			temp.name = name;
			
			temp.transform.parent = Camera.main.transform;
			
			temp.transform.localScale = Vector3.one;
			
			temp.transform.localEulerAngles = Vector3.zero;
			
			temp.transform.localPosition = new Vector3(0,0,0);
			
			if( lastWindow != null )
			{
				// The previous window is hidden at once with no tween, and LastState and the
				// history lists stay unchanged.
				lastWindow.SetActive(false);
				
				lastWindow.transform.parent = GameObject.FindGameObjectWithTag("BackList").transform;

				tempNoticeChooseObj = lastWindow;
			}
			
			lastWindow = temp;
		}
	}

	/// <summary>
	/// 显示提示窗口的方法
	/// </summary>
	void LoadTipWindow(string name)
	{
		// Tip windows sit under the main camera at the origin like screens, but are tracked only
		// in nowTipWindow and never enter history.
		Object tempPrefab = Resources.Load(AllTempData.sInstance.TipWindowPath() + name);
		
		if(tempPrefab != null)
		{
			GameObject temp = Object.Instantiate(tempPrefab) as GameObject;

			temp.name = name;
			
			temp.transform.parent = Camera.main.transform;
			
			temp.transform.localScale = Vector3.one;
			
			temp.transform.localEulerAngles = Vector3.zero;
			
			temp.transform.localPosition = new Vector3(0,0,0);

			// For these tip states the window is lifted to Y 60 via SetPositionY; every other tip
			// state stays at the origin.
			if (currentTipState == TipManagerState.WMS_VersionTip ||
			    currentTipState == TipManagerState.WMS_Reward ||
			    currentTipState == TipManagerState.WMS_Guide ||
			    currentTipState == TipManagerState.WMS_Share ||
			    currentTipState == TipManagerState.WMS_JoinCrow ||
			    currentTipState == TipManagerState.WMS_DeleteCard ||
			    currentTipState == TipManagerState.WMS_DeleteReplay ||
			    currentTipState == TipManagerState.WMS_Prize ||
			    currentTipState == TipManagerState.WMS_ShopFromNormal ||
			    currentTipState == TipManagerState.WMS_ShopFromCrow ||
			    currentTipState == TipManagerState.WMS_CandidatesSend)
			{
				temp.transform.SetPositionY(60);
			}
				
			// The previous tip is removed only after the new one is created, so a failed load
			// leaves the old tip in place.
			if(nowTipWindow != null)
			{
				ToolScript.DestoryGameobjectList(nowTipWindow);
			}
			
			nowTipWindow = temp;
		}
	}

	/// <summary>
	/// 显示提示窗口的方法
	/// </summary>
	void LoadFishWindow()
	{
		// Loads the fish window under the main camera at the origin and stores it in
		// nowFishWindow.
		Object tempPrefab = Resources.Load(AllTempData.sInstance.TipWindowPath() + "FishWindow");
		
		if(tempPrefab != null)
		{
			GameObject temp = Object.Instantiate(tempPrefab) as GameObject;
			
			temp.name = "FishWindow";
			
			temp.transform.parent = Camera.main.transform;
			
			temp.transform.localScale = Vector3.one;
			
			temp.transform.localEulerAngles = Vector3.zero;
			
			temp.transform.localPosition = new Vector3(0,0,0);

			if(nowTipWindow != null)
			{
				ToolScript.DestoryGameobjectList(nowFishWindow);				
			}
			
			nowFishWindow = temp;
		}
	}

	/// <summary>
	/// Returns true only for a switch between the two notice lists, in either direction; any other
	/// pair falls back to ChangeState.
	/// </summary>
	bool CheckNoticeListObj(WindowManagerState state)
	{
		if( ( currentState == WindowManagerState.WMS_NoticeList && state == WindowManagerState.WMS_CardNoticeList ) || 
		   ( currentState == WindowManagerState.WMS_CardNoticeList && state == WindowManagerState.WMS_NoticeList ) )
		{

			// When the other list is already parked, the two windows trade places: the parked one
			// is shown and the shown one is parked.
			if( tempNoticeChooseObj != null )
			{
				GameObject tempObj = null;

				tempObj = lastWindow;

				lastWindow = tempNoticeChooseObj;

				tempNoticeChooseObj = tempObj;

				// Sets currentState directly, so LastState and the history lists stay as they were
				// before the swap.
				if( currentState == WindowManagerState.WMS_NoticeList && state == WindowManagerState.WMS_CardNoticeList )
				{
					currentState = WindowManagerState.WMS_CardNoticeList;
				}
				else if( currentState == WindowManagerState.WMS_CardNoticeList && state == WindowManagerState.WMS_NoticeList )
				{
					currentState = WindowManagerState.WMS_NoticeList;
				}

				lastWindow.transform.parent = Camera.main.transform;

				ToolScript.ActiveObj(lastWindow);	

				tempNoticeChooseObj.transform.parent = GameObject.FindGameObjectWithTag("BackList").transform;

				ToolScript.DisActiveObj(tempNoticeChooseObj);
			}
			else
			{
				// The first switch loads the other list, and LoadNoticeWindow parks the list being
				// left.
				if( state == WindowManagerState.WMS_CardNoticeList )
				{
					LoadNoticeWindow("CardNoticeListWindow");					
					
					currentState = WindowManagerState.WMS_CardNoticeList;					
				}
				else if( state == WindowManagerState.WMS_NoticeList )
				{
					LoadNoticeWindow("NoticeListWindow");					
					
					currentState = WindowManagerState.WMS_NoticeList;
				}
			}
			
			// Turning off the tween keeps a swapped or new notice list from sliding, and a
			// component is added first if missing so later ResetPlayTweenPos calls work.
			if(lastWindow.GetComponent<TweenPosition>())
			{
				lastWindow.GetComponent<TweenPosition>().enabled = false;
			}
			else
			{
				lastWindow.AddComponent<TweenPosition>();
				lastWindow.GetComponent<TweenPosition>().enabled = false;
			}

			return true;
		}

		return false;
	}
	
	/// <summary>
	/// temp stays 0 when the pair does not match, becomes 1 when the target was never pushed (load
	/// fresh) and 2 when it sits in stateList (reuse the cached window).
	/// </summary>
	bool CheckMyCardAndMyCollectListObj(WindowManagerState state)
	{
		int temp = 0;				
		
		if( (currentState == WindowManagerState.WMS_MyCardList && state == WindowManagerState.WMS_MyCollectList) || 
		   ( currentState == WindowManagerState.WMS_MyCollectList && state == WindowManagerState.WMS_MyCardList ) )
		{
			if(stateList.Contains(state))
			{				
				temp = 2;
			}
			else
			{				
				temp = 1;
			}
		}

		if(temp == 2)
		{			
			// The state index comes from stateList while the window is found by name in
			// stateHistory, searching from the newest entry.
			int index = stateList.IndexOf(state);

			string tempName = GetWindowName(state);

			GameObject tempObj = null ;

			for (int i = 0,max = stateHistory.Count; i < max; i++) {

				if (  stateHistory[i].name == tempName)
				{
					tempObj = stateHistory[i];

					break;
				}
			}	
			
			// If no history window has the name, for example after trimming, it returns false and
			// ChangeState continues with a normal load.
			if (tempObj != null)
			{				
				// The cached window leaves history and the shown window takes its place at index
				// 0, recorded with the current state.
				stateHistory.Remove(tempObj);

				stateList.RemoveAt(index);

				stateList.Insert(0,currentState);

				stateHistory.Insert(0,lastWindow);

				ChangeLayer(lastWindow,8);
				
				lastWindow.SetActive(false);			
			
				lastWindow.transform.parent = GameObject.FindGameObjectWithTag("BackList").transform;
				
				// currentState changes before lastWindow is reassigned, and the restored window
				// returns to the camera at the origin with no tween.
				currentState = state;

                lastWindow = tempObj;

				lastWindow.transform.parent = Camera.main.transform;

				lastWindow.SetActive(true);
				
				ChangeLayer(lastWindow,5);
				
				lastWindow.transform.localPosition = Vector3.zero;

				Resources.UnloadUnusedAssets();
				
				return true;
			}
		}
		else if (temp == 1)
		{						
			// Fresh loads here are the no-tween variant, so switching between these paired screens
			// never slides.
			LastState = currentState;
			
			currentState = state;
			
			LoadWindowNoTween(GetWindowName(state));			
			
			return true;
		}

		return false;
	}

	/// <summary>
	/// Same three-way choice as CheckMyCardAndMyCollectListObj, applied to the goods purchase and
	/// store order list pair.
	/// </summary>
	bool CheckPayCardAndStoreOrderListObj(WindowManagerState state)
	{
		int temp = 0;				
		
		if( (currentState == WindowManagerState.WMS_GoodsBuyInfo && state == WindowManagerState.WMS_StoreOrderList) || 
		   ( currentState == WindowManagerState.WMS_StoreOrderList && state == WindowManagerState.WMS_GoodsBuyInfo ) )
		{
			if(stateList.Contains(state))
			{				
				temp = 2;
			}
			else
			{				
				temp = 1;
			}
		}
		
		if(temp == 2)
		{			
			int index = stateList.IndexOf(state);
			
			string tempName = GetWindowName(state);			
			
			GameObject tempObj = null ;
			
			for (int i = 0,max = stateHistory.Count; i < max; i++) {
				
				if (  stateHistory[i].name == tempName)
				{
					tempObj = stateHistory[i];
					
					break;
				}
			}	
			
			if (tempObj != null)
			{			
				stateHistory.Remove(tempObj);
				
				stateList.RemoveAt(index);
				
				stateList.Insert(0,currentState);
				
				stateHistory.Insert(0,lastWindow);
				
				ChangeLayer(lastWindow,8);
				
				lastWindow.SetActive(false);
				
				lastWindow.transform.parent = GameObject.FindGameObjectWithTag("BackList").transform;
				
				currentState = state;
				
				lastWindow = tempObj;
				
				lastWindow.transform.parent = Camera.main.transform;
				
				lastWindow.SetActive(true);
				
				ChangeLayer(lastWindow,5);
				
				lastWindow.transform.localPosition = Vector3.zero;
				
				Resources.UnloadUnusedAssets();
				
				return true;
			}
		}
		else if (temp == 1)
		{						
			LastState = currentState;
			
			currentState = state;
			
			LoadWindowNoTween(GetWindowName(state));			
			
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Needs lastWindow to be non-null and to carry a TweenPosition, because its tween is reset
	/// before the cache is checked.
	/// </summary>
	bool CheckRootListObj(WindowManagerState state)
	{
		if ( InRoot(currentState) && InRoot(state) )
		{
			// The shown root window is stilled first so that, if the cached window isn't found,
			// the normal load that follows does not slide it out.
			ResetPlayTweenPos (lastWindow, Vector3.zero, Vector3.zero);
			lastWindow.GetComponent<TweenPosition>().from = new Vector3(0,0,0);

			GameObject tempObj = GetWindow(GetWindowName(state));

			// Reuse needs both a matching state in stateList and a window with the matching name
			// in history; otherwise false leads to a normal LoadWindow.
			if( stateList.Contains(state) && tempObj != null )
			{
				// LastState is updated before the insert so the outgoing root window is stored
				// with its own state.
				LastState = currentState;

				stateHistory.Insert(0,lastWindow);

				stateList.Insert(0, LastState);

				ToolScript.DisActiveObj(lastWindow);

				lastWindow.transform.parent = GameObject.FindGameObjectWithTag("BackList").transform;

				ChangeLayer(lastWindow,8);
				
				// Remove drops only the first match in each list, which is the most recent one.
				stateList.Remove(state);

				stateHistory.Remove(tempObj);				
				
				currentState = state;
				
				lastWindow = tempObj;

				lastWindow.GetComponent<TweenPosition>().from = new Vector3(0,0,0);

				lastWindow.transform.parent = Camera.main.transform;
				
				lastWindow.transform.localScale = Vector3.one;
				
				lastWindow.transform.localEulerAngles = Vector3.zero;
				
				lastWindow.transform.localPosition = new Vector3(0,0,0);

				ChangeLayer(lastWindow,5);

				ToolScript.ActiveObj(lastWindow);

				// The root state just shown becomes the fallback for GoToLastState.
				backRootState = state;

				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// 清理CardPay/StoreOrderListObj缓存
	/// </summary>
	public void CleanPayCardAndStoreOrderListObj()
	{			
		// Drops the cached goods purchase and store order windows so the next visit loads them
		// fresh.
		CleanOldStoryReadWindow(WindowManagerState.WMS_StoreOrderList);
		CleanOldStoryReadWindow(WindowManagerState.WMS_GoodsBuyInfo);
	}

	/// <summary>
	///  清理MyCardList/MyCollectListObj缓存
	/// </summary>
	public void CleanMyCardListAndMyCollectListObj()
	{
		// Drops the cached card list and collection list windows so the next visit loads them
		// fresh.
		CleanOldStoryReadWindow(WindowManagerState.WMS_MyCardList);

		CleanOldStoryReadWindow(WindowManagerState.WMS_MyCollectList);
    }

    /// <summary>
    /// Loads the last window.
    /// </summary>
    void LoadLastWindow()
    {
        // Precondition: both lists hold at least one entry, which GoToLastState checks. The
        // outgoing window slides right to x 650 and is destroyed after the delay.
        CoroutineProvider.sInstance.StartCoroutine(RecylecurrentWindow(lastWindow));

        // The layer change runs before lastWindow is reassigned, so it applies to the window
        // leaving the screen.
        ChangeLayer(lastWindow, 8);

        currentState = stateList[0];

        lastWindow = stateHistory[0];

        lastWindow.transform.parent = Camera.main.transform;

        lastWindow.SetActive(true);

        ChangeLayer(lastWindow, 5);

        // The restored window slides in from -110, the spot LoadWindow moved it to, unless it is a
        // root window, which appears in place.
        ResetPlayTweenPos(lastWindow, new Vector3(-110, 0, 0), new Vector3(0, 0, 0));

        if (InRoot(currentState) )
        {
            ResetPlayTweenPos(lastWindow, new Vector3(0, 0, 0), new Vector3(0, 0, 0));
        }

        // The popped entries are removed only after use; LastState is not updated by a pop.
        stateHistory.RemoveAt(0);

        stateList.RemoveAt(0);

        Resources.UnloadUnusedAssets();
    }

    public bool LoadToOldWindow(WindowManagerState state)
    {        
        return false;
    }

	/// <summary>
	/// 回收当前窗口
	/// </summary>
	IEnumerator RecylecurrentWindow(GameObject go)
	{
		// Starts immediately when StartCoroutine is called, since the code before the first yield
		// runs synchronously.
		ResetPlayTweenPos (go, new Vector3(0, 0, 0), new Vector3(650, 0, 0));

		yield return new WaitForSeconds (TweenrecyleTime);

		//专门清理每类型消息拆分过程中遗留的chooseObj
		NGUITools.Destroy(tempNoticeChooseObj);

		ToolScript.DestoryGameobjectList(go);        
    }
    #endregion

    #region 更换界面(具体每一个界面的刷新情况)
    /// <summary>
    /// Each method below loads one window by the name GetWindowName gives its state, through the
    /// sliding LoadWindow.
    /// </summary>
    private void RefreshFirstState()
	{
		LoadWindow(GetWindowName(WindowManagerState.WMS_First));
	}

	private void RefreshLoginState()
	{
		LoadWindow(GetWindowName(WindowManagerState.WMS_Login));
	}
		
	private void RefreshInviteState()
	{
		LoadWindow(GetWindowName(WindowManagerState.WMS_Invite));
	}

	private void RefreshBBSState()
	{
		LoadWindow(GetWindowName(WindowManagerState.WMS_BBS));
	}

    private void RefreshBBSState1()
    {
        LoadWindow(GetWindowName(WindowManagerState.WMS_BBS1));
    }

    private void RefreshBBSState2()	
	{
		LoadWindow(GetWindowName(WindowManagerState.WMS_BBS2));
	}
	
	private void RefreshBBSState3()
	{
		LoadWindow(GetWindowName(WindowManagerState.WMS_BBS3));
	}

	private void RefreshRecommendState()
	{
		LoadWindow(GetWindowName(WindowManagerState.WMS_Recommend));
	}

	private void RefreshCareState()
	{		
		LoadWindow(GetWindowName(WindowManagerState.WMS_Care));
	}
	
	private void RefreshWorldState()
	{
		LoadWindow(GetWindowName(WindowManagerState.WMS_World));
	}
	
	private void RefreshWorld1State()
	{
		LoadWindow(GetWindowName(WindowManagerState.WMS_World1));
	}
	
	private void RefreshSettingState()
	{
		LoadWindow(GetWindowName(WindowManagerState.WMS_Setting));
	}

	private void RefreshGameState()
	{
		LoadWindow(GetWindowName(WindowManagerState.WMS_Game));
	}

	private void RefreshSearchState()
	{
		LoadWindow(GetWindowName(WindowManagerState.WMS_Search));
	}
	
	private void RefreshUserInfoState()
	{
		LoadWindow(GetWindowName(WindowManagerState.WMS_UserInfo));
	}
	
	private void RefreshFollowListState()
	{
		LoadWindow(GetWindowName(WindowManagerState.WMS_FollowList));
	}
	
	private void RefreshFansListState()
	{
		LoadWindow(GetWindowName(WindowManagerState.WMS_FansList));
	}
	
	private void RefreshAuthorUserInfoState()
	{
		LoadWindow(GetWindowName(WindowManagerState.WMS_AuthorUserInfo));
	}
	
	private void RefreshMyCardListState()
	{			
		LoadWindow(GetWindowName(WindowManagerState.WMS_MyCardList));
	}
	
	private void RefreshMyCollectListState()
	{
		LoadWindow(GetWindowName(WindowManagerState.WMS_MyCollectList));
	}
	
	private void RefreshNoticeListState()
	{
		LoadWindow(GetWindowName(WindowManagerState.WMS_NoticeList));
	}
	
	private void RefreshCardNoticeListState()
	{
		LoadWindow(GetWindowName(WindowManagerState.WMS_CardNoticeList));
	}

	private void RefreshAllNoticeState()
	{
		LoadWindow(GetWindowName(WindowManagerState.WMS_AllNotice));
	}	

	private void RefreshOwnInfoState()
	{
		LoadWindow(GetWindowName(WindowManagerState.WMS_ChangeOwnInfo));
	}
	
	private void RefreshCardShowState()
	{
		LoadWindow(GetWindowName(WindowManagerState.WMS_CardShow));
	}
	
	private void RefreshDownloadStoryState()
	{
		LoadWindow(GetWindowName(WindowManagerState.WMS_DownloadStory));
	}
	
	private void RefreshCrowdfundingState()
	{
		LoadWindow(GetWindowName(WindowManagerState.WMS_Crowdfunding));
	}
	
	private void RefreshCandidatesState()
	{
		LoadWindow(GetWindowName(WindowManagerState.WMS_Candidates));
	}
	
	private void RefreshStroyInfoState()
	{
		LoadWindow(GetWindowName(WindowManagerState.WMS_StoryInfo));
	}
	
	private void RefreshStoryReadState()
	{
		LoadWindow(GetWindowName(WindowManagerState.WMS_StoryRead));
	}
	
	private void RefreshChangeOwnInfoState()
	{
		LoadWindow(GetWindowName(WindowManagerState.WMS_ChangeOwnInfo));
	}

	private void RefreshAskGameState()
	{
		LoadWindow(GetWindowName(WindowManagerState.WMS_AskGame));
	}



    private void RefreshFloorInfo()
    {
        LoadWindow(GetWindowName(WindowManagerState.WMS_FloorInfo));
    }

    private void RefreshNoticFloorInfo()
    {
        LoadWindow(GetWindowName(WindowManagerState.WMS_NoticFloorInfo));
    }

    private void RefreshBuyCardInfo()
	{
		LoadWindow(GetWindowName(WindowManagerState.WMS_BuyCardShow));
	}

	private void RefreshBuyCardMoreCellInfo()
	{
		LoadWindow(GetWindowName(WindowManagerState.WMS_BuyCardMoreCellInfo));
	}


	private void RefreshShowStoreGoodsInfo()
	{
		LoadWindow(GetWindowName(WindowManagerState.WMS_ShowStoreGoodsInfo));
	}

	private void RefreshMyStoreOrderInfo()
	{
		LoadWindow(GetWindowName(WindowManagerState.WMS_MyStoreOrderInfo));
	}

	private void RefreshUserInfoChange()
	{
		LoadWindow (GetWindowName(WindowManagerState.WMS_UserInfoChange));
	}

	private void RefreshGoodsBuyInfo()
	{
		LoadWindow (GetWindowName(WindowManagerState.WMS_GoodsBuyInfo));
	}

	private void RefreshStoreOrderListInfo()
	{
		LoadWindow (GetWindowName(WindowManagerState.WMS_StoreOrderList));
	}

	private void RefreshOrderDetailInfo()
	{
		LoadWindow (GetWindowName(WindowManagerState.WMS_OrderDetail));
	}

	private void RefreshActiveInfo()
	{
		LoadWindow (GetWindowName(WindowManagerState.WMS_Active));
	}

	private void RefreshGameOCrowInfo()
	{
		LoadWindow (GetWindowName(WindowManagerState.WMS_GameOCrow));
	}

	private void RefreshGameCrowDetailInfo()
	{
		LoadWindow (GetWindowName(WindowManagerState.WMS_GameCrowDetail));
	}

	#endregion
	
	#region 更换全局提示窗口(提示窗口具体刷新情况)
	void TipRefreshShopNormal(CallBack finish = null)
	{
		LoadTipWindow("BuyWindow");
		
		if(nowTipWindow != null && nowTipWindow.GetComponent<BuyWindowController>() != null)
		{
			// The buy window is configured with mode "0" here and mode "1" in TipRefreshShopCrow;
			// both pass the callback.
			nowTipWindow.GetComponent<BuyWindowController>().SetInfo("0",finish);
		}
	}
	
	void TipRefreshShopCrow(CallBack finish = null)
	{
		LoadTipWindow("BuyWindow");
		
		if(nowTipWindow != null && nowTipWindow.GetComponent<BuyWindowController>() != null)
		{
			nowTipWindow.GetComponent<BuyWindowController>().SetInfo("1",finish);
		}
	}
	
	void TipRefreshDeleteCard(CallBack finish = null)
	{
		LoadTipWindow("DeleteWindow");
		
		if(nowTipWindow != null && nowTipWindow.GetComponent<DeleteWindowController>() != null)
		{
			// The delete window uses mode "0" for cards and "1" for replies.
			nowTipWindow.GetComponent<DeleteWindowController>().SetInfo("0",finish);
		}
	}
	
	void TipRefreshDeleteReplay(CallBack finish = null)
	{
		LoadTipWindow("DeleteWindow");
		
		if(nowTipWindow != null && nowTipWindow.GetComponent<DeleteWindowController>() != null)
		{
			nowTipWindow.GetComponent<DeleteWindowController>().SetInfo("1",finish);
		}
	}
	
	void TipRefreshBigImage(CallBack finish = null)
	{
		LoadTipWindow("BigImageWindow");
	}
	
	void TipRefreshShare(List<string> info , CallBackIn finish = null)
	{
		LoadTipWindow("ShareWindow");

		if(nowTipWindow != null && nowTipWindow.GetComponent<ShareWindowController>() != null)
		{			
			// Only lists of 5, 6 or 7 strings configure the share window; missing trailing values
			// become empty strings, and other counts leave the window unconfigured.
			if (info.Count == 5)
			{
				nowTipWindow.GetComponent<ShareWindowController>().SetInfo( finish ,info[0] , info[1] , info[2] , info[3] , info[4] , string.Empty , string.Empty );
			}
			else if (info.Count == 6)
			{
				nowTipWindow.GetComponent<ShareWindowController>().SetInfo( finish ,info[0] , info[1] , info[2] , info[3] , info[4] , info[5] , string.Empty );
			}
			else if (info.Count == 7)
			{
				nowTipWindow.GetComponent<ShareWindowController>().SetInfo( finish ,info[0] , info[1] , info[2] , info[3] , info[4] , info[5] , info[6] );
			}
		}
	}
	
	void TipRefreshVersionTip(CallBack finish = null)
	{
		LoadTipWindow("NewVersionWindow");

		if(nowTipWindow != null && nowTipWindow.GetComponent<NewVersionWindowController>() != null)
		{
			// The version tip keeps the callback on its controller rather than receiving it
			// through SetInfo.
			nowTipWindow.GetComponent<NewVersionWindowController>().callBack = finish;
		}
	}
	
	void TipRefreshPrize(CallBack finish = null)
	{
		LoadTipWindow("PrizeTipWindow");
	}
	
	void TipRefreshCenterTip(TipImageType type,CallBack finish = null)
	{
		LoadTipWindow("SingleTipWindow");

		if(nowTipWindow != null && nowTipWindow.GetComponent<SingleTipWindowController>() != null)
		{
			// The single tip window is configured only by the image type.
			nowTipWindow.GetComponent<SingleTipWindowController>().SetInfo(type);
		}
	}
	
	void TipRefreshOutTip(CallBack finish = null)
	{
		LoadTipWindow("OutTipWindow");
	}
	
	void TipRefreshJoinCrow(CallBack finish = null)
	{
		// Joining uses the same reward window as TipRefreshReward but sets no callback.
		LoadTipWindow("RewardTipWindow");
	}
	
	void TipRefreshReward(CallBack finish = null)
	{
		LoadTipWindow("RewardTipWindow");

		if(nowTipWindow != null && nowTipWindow.GetComponent<RewardTipWindowController>() != null)
		{
			nowTipWindow.GetComponent<RewardTipWindowController>().SetCallback(finish);
		}
	}
	
	void TipRefreshGuideCheck(List<string> info , CallBack finish = null, UITexture background = null)
	{
		LoadTipWindow("GuideWindowCheck");

		if(nowTipWindow != null && nowTipWindow.GetComponent<GuideWindowController>() != null)
		{
			// A non-empty info list only marks the guide as read to the end and shows the end
			// page, so its contents and the background are not used.
			if( info != null && info.Count > 0 )
			{
				nowTipWindow.GetComponent<GuideWindowController>().isReadEnd = true;
				nowTipWindow.GetComponent<GuideWindowController>().ShowEndInfo();
			}
			else
			{
				nowTipWindow.GetComponent<GuideWindowController>().background = background;	
				nowTipWindow.GetComponent<GuideWindowController>().ShowNormalInfo();
			}
		}
	}

	void TipNormalProtocol(List<string> info, CallBack finish = null)
	{
		LoadTipWindow("NormalProtocolWindow");

		// The protocol window is configured only when at least two strings are given, from the
		// first two.
		if ( nowTipWindow != null && nowTipWindow.GetComponent<NormalProtocolWindowController>() != null && info != null && info.Count >= 2)		
		{
			nowTipWindow.GetComponent<NormalProtocolWindowController>().SetInfo(info[0], info[1]);
		}
	}
	
	void TipRefreshOpenBoxAnimation(CallBack finish = null)
	{
		LoadTipWindow("OpenBoxAnimation");
	}
	
	void TipRefreshGuide(List<string> info , CallBack finish = null, UITexture background = null)
	{
		LoadTipWindow("GuideWindow");

		if(nowTipWindow != null && nowTipWindow.GetComponent<GuideWindowController>() != null)
		{
			if( info != null && info.Count > 0 )
			{
				nowTipWindow.GetComponent<GuideWindowController>().isReadEnd = true;
				nowTipWindow.GetComponent<GuideWindowController>().ShowEndInfo();
			}
			else
			{
				nowTipWindow.GetComponent<GuideWindowController>().background = background;	
				nowTipWindow.GetComponent<GuideWindowController>().ShowNormalInfo();
			}
		}
	}
	
	void TipRefreshReport(List<string> info , CallBack finish = null)
	{
		LoadTipWindow("ReportWindow");

		// Unlike the guarded tips, this and the following ones call their controller without a
		// null check.
		nowTipWindow.GetComponent<ReportWindowController>().SetInfo(info);
	}
	
	void TipRefreshOutAskGameTip(CallBackIn finish)
	{
		LoadTipWindow("OutAskTipWindow");

		nowTipWindow.GetComponent<OutAskWinController>().SetInfo(finish);

	}
	
	void TipRefreshCandidatesSend(CallBack finish = null)
	{
		LoadTipWindow("CandidatesSendWindow");
		
	}
	
	void TipRefreshTextTip(List<string> info , CallBack finish = null)
	{
		LoadTipWindow("TextTipWindow");

		// One string sets a single text and three strings set three parts; any other count shows
		// an empty text.
		if (info.Count == 1)
		{
			nowTipWindow.GetComponent<TextTipWindowController>().SetInfo(info[0]);
		}
		else if (info.Count == 3)
		{
			nowTipWindow.GetComponent<TextTipWindowController>().SetInfo(info[0],info[1],info[2]);
		}
		else{
			nowTipWindow.GetComponent<TextTipWindowController>().SetInfo(string.Empty);
		}
		
	}
	
	void TipRefreshBuyCardTip(int number, string targetId , CallBackIn finish = null)
	{
		LoadTipWindow("BuyCardTipWindow");
		// Passes the count, target id and callback to the confirm controller of the buy card tip.
		nowTipWindow.GetComponent<SureBuyCardTipController> ().SetInfo (number,targetId, finish);
	}
	
	void TipRefreshProtocol(CallBack finish = null)
	{
		LoadTipWindow("ProtocolWindow");
	}

	void TipRefreshVistorLogin()
	{
		LoadTipWindow("VistorLoginWindow");
	}

	void TipRefreshGoToAsk()
	{
		LoadTipWindow("GoToAskTipWindow");
	}

	void TipRefreshTicketBuyOrChange(StoreItemInfoClass temp,CallBackIn finish)
	{
		LoadTipWindow("TicketBuyOrChangeWindow");
		
		// The three ticket overloads share one window and differ only in what is passed to
		// SetValue.
		nowTipWindow.GetComponent<ChangeMoneyWindowController>().SetValue(temp,finish);
	}

	void TipRefreshTicketBuyOrChange(CallBackIn finish)
	{
		LoadTipWindow("TicketBuyOrChangeWindow");
		
		nowTipWindow.GetComponent<ChangeMoneyWindowController>().SetValue(finish);
	}

	void TipRefreshTicketBuyOrChange(ChangeUserBaseInfoHeadInfo temp, CallBackIn finish)
	{
		LoadTipWindow("TicketBuyOrChangeWindow");

		nowTipWindow.GetComponent<ChangeMoneyWindowController>().SetValue(temp,finish);
	}

	void TipRefreshBoxOpenTip(CallBackIn finish)
	{
		LoadTipWindow("BoxTipWindow");

		// The box tip controller takes the string callback through SetInfo.
		nowTipWindow.GetComponent<BoxTipWindowController>().SetInfo(finish);
	}
	#endregion

    /// <summary>
    /// 显示所有历史记录状态的信息
    /// </summary>
    public void ShowTestInfo()
    {        
        string tempA = string.Empty;
        string tempB = string.Empty;
        // Builds comma-terminated lists, for example "RecommendWindow,PanelBBSWindow," and then
        // the matching states, newest first.
        for (int i = 0, max = stateHistory.Count; i < max; i++)
        {
            tempA = tempA + stateHistory[i].name + ",";
        }

        Debug.Log(tempA);

        for (int i = 0, max = stateList.Count; i < max; i++)
        {
            tempB = tempB + stateList[i].ToString() + ",";
        }

        Debug.Log(tempB);

        Debug.Log(string.Empty);
    }

	public void ResetPlayTweenPos(GameObject go,Vector3 from , Vector3 to)
	{
		// Precondition: go must have a TweenPosition. ignoreTimeScale false makes the slide follow
		// Time.timeScale.
		go.GetComponent<TweenPosition>().ignoreTimeScale = false;
		go.GetComponent<TweenPosition>().from = new Vector3(from.x,from.y,from.z);
		go.GetComponent<TweenPosition>().to = new Vector3(to.x,to.y,to.z);
		go.GetComponent<TweenPosition>().duration = TweenrecyleTime ;
		// ResetToBeginning puts the window at from before PlayForward, so equal from and to places
		// it there at once with no visible motion.
		go.GetComponent<TweenPosition>().ResetToBeginning ();
		go.GetComponent<TweenPosition>().PlayForward ();
	}
    public bool LastWindowIsBBS()
	{
		bool temp = false;
		
		// Checks whether the newest history entry, the screen a pop would return to, carries a
		// BBSWindow component; false when history is empty.
		if (stateHistory.Count > 0)
		{
			if (stateHistory[0].GetComponent<BBSWindow>() != null)
            {
                temp = true;
            }
		}
		
		return temp;
	}

    void ChangeLayer(GameObject gameObject,int layerNumber)
    {
        // Every caller passes lastWindow, and the layer is set on that window and each of its
        // children found.
        Transform[] gos = lastWindow.GetComponentsInChildren<Transform>();
        
        for (int i = 0, max = gos.Length; i < max; i++)
        {
            gos[i].gameObject.layer = layerNumber;
        }
    }

    
	/// <summary>
	/// Ins the root.
	/// </summary>
	/// <returns><c>true</c>, if root was ined, <c>false</c> otherwise.</returns>
	private bool InRoot(WindowManagerState tempState)
	{
		// Nine root states: they are shown without sliding, switched among by reusing cached
		// windows, and remembered in backRootState.
		if(tempState == WindowManagerState.WMS_Recommend ||
		   tempState == WindowManagerState.WMS_BBS || 
		   tempState == WindowManagerState.WMS_Care || 
		   tempState == WindowManagerState.WMS_World1 ||
		   tempState == WindowManagerState.WMS_UserInfo || 
		   tempState == WindowManagerState.WMS_Game || 
		   tempState == WindowManagerState.WMS_BBS1 || 
		   tempState == WindowManagerState.WMS_BBS2 || 
		   tempState == WindowManagerState.WMS_BBS3 )
		{
			return true;
		}
		
		return false;
	}

	private string GetWindowName(WindowManagerState info)
	{
		// The name is both the prefab path under WindowPath and the GameObject name that history
		// lookups compare against.
		switch (info) {
		case WindowManagerState.WMS_NULL:
			return string.Empty;

		case WindowManagerState.WMS_First:
			return "FirstWindow";
				
		case WindowManagerState.WMS_Login:
			return "LoginWindow";

		case WindowManagerState.WMS_Invite:
			return "InviteWindow";

		case WindowManagerState.WMS_Recommend:
			return "RecommendWindow";			

		case WindowManagerState.WMS_Care:			
			return "CareWindow";			

		case WindowManagerState.WMS_World:			
			return "PanelWorld";			

		case WindowManagerState.WMS_World1:			
			return "PanelWorld1";			

		case WindowManagerState.WMS_Setting:			
			return "PanelSetting";			

		case WindowManagerState.WMS_Search:			
			return "SearchWindow";			

		case WindowManagerState.WMS_BBS:			
			return "PanelBBSWindow";			

        case WindowManagerState.WMS_BBS1:
            return "PanelBBSWindow1";

		case WindowManagerState.WMS_BBS2:			
			return "PanelBBSWindow2";			
			
		case WindowManagerState.WMS_BBS3:			
			return "PanelBBSWindow3";			

		case WindowManagerState.WMS_UserInfo:			
			return "UserInfoWindow";			

		case WindowManagerState.WMS_FollowList:			
			return "MyFollowWindow";			

		case WindowManagerState.WMS_FansList:			
			return "MyFansWindow";			

		// Normal and author user info share HomePage, so a lookup by name cannot tell their cached
		// windows apart.
		case WindowManagerState.WMS_NormalUserInfo:			
			return "HomePage";			

		case WindowManagerState.WMS_AuthorUserInfo:			
			return "HomePage";			

		case WindowManagerState.WMS_MyCardList:			
			return "MyCardListWindow";			

		case WindowManagerState.WMS_MyCollectList:			
			return "MyCollectListWindow";

		case WindowManagerState.WMS_NoticeList:			
			return "NoticeListWindow";

		case WindowManagerState.WMS_CardNoticeList:			
			return "CardNoticeListWindow";
			
		case WindowManagerState.WMS_CardShow:			
			return "CardShowWindow";			

		case WindowManagerState.WMS_ChangeOwnInfo:			
			return "MyUserInfoSetWindow";			

		// DownloadStory, Guide, MyStoreOrderInfo, NULL and unlisted states give an empty name.
		case WindowManagerState.WMS_DownloadStory:			
			return string.Empty;			

		case WindowManagerState.WMS_Crowdfunding:			
			return "CrowdfundingInfoWindow";			

		case WindowManagerState.WMS_Candidates:			
			return "CandidatesInfoWindow";			

		case WindowManagerState.WMS_StoryInfo:			
			return "StoryInfoWindow";			

		case WindowManagerState.WMS_StoryRead:			
			return "StoryReadWindow";			

		case WindowManagerState.WMS_Game:			
			return "GameWindowNew";			

		case WindowManagerState.WMS_Guide:			
			return string.Empty;			

		case WindowManagerState.WMS_AllNotice:						
			return "AllNoticeWindow";							

        case WindowManagerState.WMS_FloorInfo:
            return "FloorDetils";

        case WindowManagerState.WMS_NoticFloorInfo:
            return "NoticeFloorDetils";

		case WindowManagerState.WMS_AskGame:			
			return "AskGameWindow";			

		case WindowManagerState.WMS_BuyCardShow:			
			return "BuyCardInfoWindow";			

		case WindowManagerState.WMS_BuyCardMoreCellInfo:			
			return "BuyCardCellMoreWindow";			

		case WindowManagerState.WMS_ShowStoreGoodsInfo:			
			return "ShowStoreGoodsInfoWindow";			

		case WindowManagerState.WMS_MyStoreOrderInfo:			
			return string.Empty;					

		case WindowManagerState.WMS_UserInfoChange:			
			return "UserInfoChangeWindow";			

		case WindowManagerState.WMS_GoodsBuyInfo:			
			return "SouvenirDetailWindow";			

		case WindowManagerState.WMS_StoreOrderList:			
			return "SouvenirStoreDetailWindow";			

		case WindowManagerState.WMS_OrderDetail:			
			return "OrderDetailWindow";			

		case WindowManagerState.WMS_Active:			
			return "ActiveWindow";			

		case WindowManagerState.WMS_GameOCrow:			
			return "GameOCrowWindow";			

		case WindowManagerState.WMS_GameCrowDetail:			
			return "GameCrowDetailWindow";			
			
				default:
					break;
				}

				return string.Empty;
	}

	private GameObject GetWindow(string name)
	{
		GameObject temp = null;
		
		// Returns the first match from index 0, which is the most recently pushed window with that
		// name, or null when none matches.
		for (int i = 0,max = stateHistory.Count; i < max; i++) {
			
			if ( stateHistory[i].name == name)
			{
				temp = stateHistory[i];
				
				break;
			}
		}
		
		return temp;
	}

	private void CleanOldStoryReadWindow(WindowManagerState tempState)
	{
		// Every stateList entry for the state is removed, walking backwards so the removals don't
		// shift indexes still to be read.
		for (int i = stateList.Count-1; i >= 0; i-- )
		{
			if(stateList[i] == tempState)
			{
				stateList.RemoveAt(i);
			}
		}

		// Only one window is destroyed, the matching one nearest the end of stateHistory, which is
		// the oldest, and the loop stops there.
		for (int i = stateHistory.Count-1; i >=0; i-- )
		{			
			if(stateHistory[i].name == GetWindowName(tempState))
			{
				ToolScript.DestoryGameobjectList(stateHistory[i]);

				stateHistory.RemoveAt(i);

				break;
			}
		}
	}

	/// <summary>
	/// Callback with no arguments, used by most tips.
	/// </summary>
	public delegate void CallBack();

	/// <summary>
	/// Callback taking one string, used by the share, ticket, box and buy card tips.
	/// </summary>
	public delegate void CallBackIn(string info);

	public delegate void CallBackM(List<string> info);
}
