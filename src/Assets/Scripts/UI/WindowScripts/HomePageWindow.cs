/*
 * Shows another user's home page as a pooled, recycled scroll list. Start snapshots the shared
 * user being shown, then FirstLogin asks the server for normal-user or author data. The success
 * methods read the result from OtherUserInfoManager into infoBase or infoAuthor, build the header
 * through SetHomePage, and fill the pool via LoadMoreOldsFinished and CreateItemList.
 * OnInitializeItem then binds each recycled row to a story or card by index, and pulling past the
 * end calls MoreOldsCallback for more. Clicking a row, or the follow or fans counts, writes shared
 * manager state before switching windows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HomePageWindow : LoopAndRefreshBase
{	
	string ouid;
	bool isCare = false;
	
	public UITexture OWNBG;
	public HomePageHeadInit HeadItem;
	public GameObject AuthorLv;
	public GameObject BBSLabel;
	public GameObject SerialsLabel;
	public GameObject KOLPresent;
	public UISprite flag;
	public GameObject lvLabel;
	/// <summary>
	/// FirstLogin sets this once from the shown user's type, and nothing else here changes it. It
	/// decides whether infoAuthor or infoBase backs the list; only that one is ever assigned, and
	/// the other stays null.
	/// </summary>
	bool isAuthor = false;
	AuthorUserInfo infoAuthor;
	UserBaseInfo infoBase;
	/// <summary>
	/// A copy of the shared user, taken in Start, so OnEnable can put it back after OnClickFollow
	/// or OnClickFans replace the shared value.
	/// </summary>
	AuthorUserInfo tempAuthor;
	public UILabel presentLabel;
	public UILabel OutHomePageURL;
	public UILabel HomepresentLabel;
	
	void Start()
	{
		tempAuthor = Factory.CreateAuthorInfo(OtherUserInfoManager.sInstance.tempNowShowUserInfo);
		StartCoroutine(FirstLogin());
		// BBSLabel is only a template that CreateItem clones into each row, so the original stays
		// hidden.
		BBSLabel.SetActive(false);
		SerialsLabel.SetActive(false);
		HomepresentLabel.gameObject.SetActive(false);
		GetRefreshTool();
	}

	void OnEnable()
	{
		// This is null on the first activation because Unity runs OnEnable before Start. On later
		// returns it restores the shared user that the follow or fans buttons overwrote.
		if(tempAuthor != null)
		{
			OtherUserInfoManager.sInstance.tempNowShowUserInfo=Factory.CreateAuthorInfo(tempAuthor);
		}
		WindowManager.sInstance.HideFish();
		// Registers OnClickBackButton as the back callback each time the page is enabled.
		CoroutineProvider.sInstance.theBack = new WindowManager.CallBack(OnClickBackButton);
	}
	
	void OnDisable()
	{
		//清除格子里的图片资源	
		ToolScript.CleanMemery();
	}

	void OnGUI()
	{
	}
	
	IEnumerator FirstLogin()
	{
		// The request starts half a second after Start. ShowFish here is paired with HideFish in
		// the success and failure methods.
		yield return new WaitForSeconds(0.5f);
		WindowManager.sInstance.ShowFish();
		
		//进主页请求服务器
		if(OtherUserInfoManager.sInstance.tempNowShowUserInfo.userType==UserType.normal)
		{
			// Normal users send uTy 0 and author users send uTy 1. A user of any other type sends
			// nothing, so the list stays empty.
			isAuthor = false;
			Debug.LogWarning(OtherUserInfoManager.sInstance.tempNowShowUserInfo.uuId);
			GetServerDataControler.GDC.GetNormalUserInfo(gameObject,OtherUserInfoManager.sInstance.tempNowShowUserInfo.uuId,new Dictionary<string,string>(){
				{"uTy","0"},
				{"name",OtherUserInfoManager.sInstance.tempNowShowUserInfo.otherName},
				{"url",OtherUserInfoManager.sInstance.tempNowShowUserInfo.headUrl},
				{"version",OtherUserInfoManager.sInstance.tempNowShowUserInfo.headVersion},
				{"kd",OtherUserInfoManager.sInstance.tempNowShowUserInfo.userKind},
				{"lv",OtherUserInfoManager.sInstance.tempNowShowUserInfo.lv},
				{"aHead",OtherUserInfoManager.sInstance.tempNowShowUserInfo.animationHeadId},
				{"frame",OtherUserInfoManager.sInstance.tempNowShowUserInfo.outFrameId}
			});
		}
		else if(OtherUserInfoManager.sInstance.tempNowShowUserInfo.userType==UserType.kol)
		{
			isAuthor = true;
			Debug.LogWarning(OtherUserInfoManager.sInstance.tempNowShowUserInfo.uuId);
			// The trailing true is the flag that MoreOldsCallback passes as false when it
			// re-requests author data to get more stories.
			GetServerDataControler.GDC.GetAuthorUserInfo(gameObject,OtherUserInfoManager.sInstance.tempNowShowUserInfo.uuId,new Dictionary<string,string>(){
				{"uTy","1"},
				{"name",OtherUserInfoManager.sInstance.tempNowShowUserInfo.otherName},
				{"url",OtherUserInfoManager.sInstance.tempNowShowUserInfo.headUrl},
				{"version",OtherUserInfoManager.sInstance.tempNowShowUserInfo.headVersion},
				{"kd",OtherUserInfoManager.sInstance.tempNowShowUserInfo.userKind},
				{"lv",OtherUserInfoManager.sInstance.tempNowShowUserInfo.lv},
				{"aHead",OtherUserInfoManager.sInstance.tempNowShowUserInfo.animationHeadId},
				{"frame",OtherUserInfoManager.sInstance.tempNowShowUserInfo.outFrameId}
			},
			true);
		}
	}
	
	protected override void SetRefreshLineValue()
	{
		if(refreshTool!=null)
		{
			if(isAuthor)
			{
				// The line sits at minus (content height minus visible height plus header).
				// Example: cards 1200 plus stories 800, clip height 1000, background 300 and KOL
				// block 150 give -(2000 - 1000 + 300 + 50 + 150) = -1500.
				refreshTool.SetLineValue(-Mathf.RoundToInt((ToolScript.GetAllSize(infoAuthor.cardList)+ToolScript.GetAllSize(infoAuthor.storySamplelist))-myUIScrollView.panel.baseClipRegion.w+OWNBG.height+50+KOLPresent.GetComponent<UIWidget>().height),0);
			}
			else
			{
				// Same as the author case without stories or the KOL block: cards 1200, clip 1000
				// and background 300 give -550.
				refreshTool.SetLineValue(-Mathf.RoundToInt(ToolScript.GetAllSize(infoBase.cardList)-myUIScrollView.panel.baseClipRegion.w+OWNBG.height+50),0);
			}
		}
	}
	
	protected override void SetWrapContentMinAndMaxValue()
	{		
		if(isAuthor)
		{
			// Indices span stories then cards, so 3 stories and 4 cards give maxIndex 6. A null
			// story list counts as none, and no rows at all give maxIndex -1.
			if(infoAuthor.storySamplelist!=null)
			{
				myUIWrapContent.maxIndex = infoAuthor.cardList.Count+infoAuthor.storySamplelist.Count-1;
			}
			else
			{
				myUIWrapContent.maxIndex = infoAuthor.cardList.Count-1;
			}
			
		}
		else
		{
			myUIWrapContent.maxIndex = infoBase.cardList.Count-1;
		}
		
		myUIWrapContent.minIndex = 0;
	}
	
	protected override void CreateItemList(bool needResetPosition)
	{
		int relNumber = 0;
		if(isAuthor)
		{
			// The pool holds at most itemMaxNumber objects (8 after SetHomePage). With 6 stories
			// and 5 cards, 11 > 8 gives 8 objects and forced recycling. With 7 rows the pool gets
			// 7 objects and CheckDownPushState decides whether wrapping is enabled.
			if(infoAuthor.cardList.Count+infoAuthor.storySamplelist.Count>itemMaxNumber)
			{
				relNumber = itemMaxNumber;
				myUIWrapContent.enabled = true;
			}
			else
			{
				relNumber = infoAuthor.cardList.Count+infoAuthor.storySamplelist.Count;
				myUIWrapContent.enabled = CheckDownPushState();
			}
		}
		else
		{
			if(infoBase.cardList.Count>itemMaxNumber)
			{
				relNumber = itemMaxNumber;
				myUIWrapContent.enabled = true;
			}
			else
			{
				relNumber = infoBase.cardList.Count;
				myUIWrapContent.enabled = CheckDownPushState();
			}
		}
		
		
		// This only grows the pool. If it already holds more objects than needed, i is negative
		// and none are removed.
		int i = relNumber-itemObjList.Count;
		for(int j=0; j<i; j++)
		{
			CreateItem();
		}
		i = itemObjList.Count;
		for(int j=0; j<i; j++)
		{
			// Renaming by position makes SortAlphabetically match index order. That holds while
			// names stay single digits, as they do with a pool of 8.
			itemObjList[j].name = j.ToString();
		}
		// Order matters here. The bounds are set before WrapContent so the rows are laid out in
		// the new range. The refresh line is set afterwards from the list sizes.
		SetWrapContentMinAndMaxValue();
		myUIWrapContent.SortAlphabetically();
		myUIWrapContent.WrapContent();
		SetRefreshLineValue();
		CheckDownPushState();
		
		if(needResetPosition)
		{
			// Only the first fill snaps the scroll view to the top; later loads keep the user's
			// position.
			myUIScrollView.ResetPositionZero();
		}
		
	}
	
	protected override void CreateItem()
	{
		GameObject go = (GameObject)Instantiate(itemPrefab);
		go.transform.parent = myUIWrapContent.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localEulerAngles = Vector3.zero;
		go.transform.localScale = Vector3.one;
		// The object is named and indexed by the list count before it is appended, so it gets the
		// next free index.
		go.name = itemObjList.Count.ToString();
		
		// Each row gets its own clone of the section heading. It stays hidden until
		// OnInitializeItem shows it on the first card row.
		GameObject label = (GameObject)Instantiate(BBSLabel);
		label.transform.parent = go.transform;
		label.transform.localScale = new Vector3(1,1,1);
		go.GetComponent<CardSampleInfoItemController>().bbslabel = label;
		go.GetComponent<CardSampleInfoItemController>().bbslabel.SetActive(false);
		
		UIEventListener.Get(go).onClick=new UIEventListener.VoidDelegate(OnClickItem);
		go.GetComponent<LoopWidget>().realIndex = itemObjList.Count;
		go.GetComponent<LoopWidget>().parentScrollView = myUIScrollView;
		itemObjList.Add(go);
	}
	
	public void OnClickItem(GameObject go)
	{
		// OnInitializeItem writes this id when the row is bound.
		string id = go.GetComponent<LoopWidget>().id;
		
		// Story ids are looked up first, and only when author data exists. Any other id falls back
		// to the card list of the user being shown.
		if(infoAuthor!=null && infoAuthor.StoryListOwnedStoryId(id)!=null)
		{
			CardDetailInfoManager.sInstance.NowShowStoryInfoId = id;
			CardDetailInfoManager.sInstance.tempSampleCard = infoAuthor.StoryListOwnedStoryId(id);
		}
		else
		{
			if(isAuthor)
			{	
				CardDetailInfoManager.sInstance.tempSampleCard = infoAuthor.CardListOwnedCardId(id);
			}
			else
			{	
				CardDetailInfoManager.sInstance.tempSampleCard = infoBase.CardListOwnedCardId(id);			
			}
		}
		
		// An unknown id leaves tempSampleCard null and nothing happens. A card type missing from
		// the switch also keeps the current window.
		if(CardDetailInfoManager.sInstance.tempSampleCard != null)
		{
			// Several display types share the generic card window; each of the remaining types
			// opens its own window.
			switch(CardDetailInfoManager.sInstance.tempSampleCard.type)
			{
			case CardType.theme:		// 主题
			case CardType.candidates:	// 人气		
			case CardType.relation:		// 相关	
			case CardType.top:			// 置顶
			case CardType.kolTalk:		//KOL评论	
			case CardType.vote:			// 投票		
			case CardType.video:		//视频
			case CardType.storyIntroduce:	//故事简介
			case CardType.oneByOneCard:
				WindowManager.sInstance.ChangeState(WindowManagerState.WMS_CardShow);
				break;
			case CardType.crowdfunding:	//众筹
				WindowManager.sInstance.ChangeState(WindowManagerState.WMS_Crowdfunding);
				break;
			case CardType.collect:		//收集
				WindowManager.sInstance.ChangeState(WindowManagerState.WMS_Candidates);
				break;
			case CardType.chains:			//故事线
			case CardType.serials:		//章节
				WindowManager.sInstance.ChangeState(WindowManagerState.WMS_StoryInfo);
				break;
			case CardType.buy:			//购买			
				WindowManager.sInstance.ChangeState(WindowManagerState.WMS_BuyCardShow);
				break;
			case CardType.storeCard:
				WindowManager.sInstance.ChangeState(WindowManagerState.WMS_ShowStoreGoodsInfo);
				break;
			}
		}
	}
	
	//返回键的回调

	public void OnClickBackButton()
	{
		WindowManager.sInstance.HideFish();
		WindowManager.sInstance.GoToLastState();
	}
	
	public void OnClickFollow()
	{
		// Visitors get the login tip instead of the list.
		if(AllTempData.sInstance.isVisitor)
		{
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_VistorLogin);
			return;
		}	
			
		if(isAuthor && infoAuthor!=null)
		{
			// This overwrites the shared user before switching windows. OnEnable puts this page's
			// snapshot back when the page returns.
			OtherUserInfoManager.sInstance.tempNowShowUserInfo = infoAuthor;
			WindowManager.sInstance.ChangeState(WindowManagerState.WMS_FollowList);	
		}
		else if(infoBase!=null)
		{
			// A normal user is converted through Factory.CreateAuthorInfo from its identity
			// fields, so both branches store the same kind of object.
			OtherUserInfoManager.sInstance.tempNowShowUserInfo = Factory.CreateAuthorInfo(infoBase.uuId,infoBase.headUrl,infoBase.headVersion,infoBase.otherName,infoBase.lv,infoBase.userType,infoBase.userKind, infoBase.animationHeadId,infoBase.outFrameId);
			WindowManager.sInstance.ChangeState(WindowManagerState.WMS_FollowList);		
		}
		
	}
	
	public void OnClickFans()
	{
		if(AllTempData.sInstance.isVisitor)
		{
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_VistorLogin);
			return;
		}	
		
		// Same flow as OnClickFollow, but it ends in the fans list.
		if(isAuthor && infoAuthor!=null)
		{
			OtherUserInfoManager.sInstance.tempNowShowUserInfo = infoAuthor;
			WindowManager.sInstance.ChangeState(WindowManagerState.WMS_FansList);	
		}
		else if(infoBase!=null)
		{
			OtherUserInfoManager.sInstance.tempNowShowUserInfo = Factory.CreateAuthorInfo(infoBase.uuId,infoBase.headUrl,infoBase.headVersion,infoBase.otherName,infoBase.lv,infoBase.userType,infoBase.userKind, infoBase.animationHeadId,infoBase.outFrameId);
			WindowManager.sInstance.ChangeState(WindowManagerState.WMS_FansList);		
		}
		
	}
	
	#region 父类的虚函数
	
	public override void OnInitializeItem(GameObject go, int wrapIndex,int realIndex)
	{
		// A recycled row may still show a heading from an earlier binding, so the heading is
		// hidden before rebinding.
		go.GetComponent<CardSampleInfoItemController>().bbslabel.SetActive(false);
		// Real indices from the wrap content can be negative, so the absolute value is used as the
		// data position.
		int realIndex2 = Mathf.Abs(realIndex);
		//墙壁填充	
		if(isAuthor)
		{
			// Indices past the last story and card row leave the row unbound.
			if(realIndex2<0 || realIndex2>=infoAuthor.cardList.Count+infoAuthor.storySamplelist.Count)
			{
				return;
			}
			
			go.name = realIndex2.ToString();
			
			go.GetComponent<CardSampleInfoItemController>().Line.SetActive(true);
			// The author header text and the list offset are reapplied on every bind. The list
			// starts 8 units plus both header label heights below its origin.
			SetOutHomePageInfo(infoAuthor.sampleIntroduct,infoAuthor.otherBlogInfo);
			HomepresentLabel.gameObject.SetActive(true);
			myUIWrapContent.transform.localPosition = new Vector3(0,-8 - OutHomePageURL.height-presentLabel.height,0);
			// Rows run stories first, then cards. With 3 stories, rows 0-2 are stories and row 2
			// has no divider line. Row 3 is cardList[0] with the heading, and row 4 is
			// cardList[1].
			if(infoAuthor.storySamplelist.Count-realIndex2>0)
			{
				if(realIndex2==0)
				{
					// The serials heading appears when row 0 is a story.
					SerialsLabel.SetActive(true);
				}
				LoopWidget lw = go.GetComponent<LoopWidget>();
				lw.id = infoAuthor.storySamplelist[realIndex2].id;
				go.GetComponent<CardSampleInfoItemController>().SetHomePageInfo(infoAuthor.storySamplelist[realIndex2],lw.id);
				go.GetComponent<CardSampleInfoItemController>().RemoveHeadClick();
				if(infoAuthor.storySamplelist.Count-realIndex2==1 )
				{
					go.GetComponent<CardSampleInfoItemController>().Line.SetActive(false);
				}
	 		}
			else if(infoAuthor.storySamplelist.Count-realIndex2==0)
			{
				LoopWidget lw = go.GetComponent<LoopWidget>();
				lw.id = infoAuthor.cardList[realIndex2-infoAuthor.storySamplelist.Count].id;
				go.GetComponent<CardSampleInfoItemController>().Line.SetActive(true);
				// The heading sits at x -280, with y set to half of the first card's WidgetSize.
				go.GetComponent<CardSampleInfoItemController>().bbslabel.transform.localPosition = new Vector3(-280,infoAuthor.cardList[0].WidgetSize/2,0);
				go.GetComponent<CardSampleInfoItemController>().bbslabel.SetActive(true);
				go.GetComponent<CardSampleInfoItemController>().SetInfo(infoAuthor.cardList[realIndex2-infoAuthor.storySamplelist.Count],lw.id,true);
	 		}
			else
			{
				LoopWidget lw = go.GetComponent<LoopWidget>();
				lw.id = infoAuthor.cardList[realIndex2-infoAuthor.storySamplelist.Count].id;
				go.GetComponent<CardSampleInfoItemController>().Line.SetActive(true);
				go.GetComponent<CardSampleInfoItemController>().bbslabel.SetActive(false);
				go.GetComponent<CardSampleInfoItemController>().SetInfo(infoAuthor.cardList[realIndex2-infoAuthor.storySamplelist.Count],lw.id,true);
	 		}	 		 		
		}
		else
		{
			// Normal pages have only cards. Out-of-range indices are logged and skipped.
			if(realIndex2<0 || realIndex2>=infoBase.cardList.Count)
			{
				Debug.Log(realIndex.ToString());
				return;
			}
			
			LoopWidget lw = go.GetComponent<LoopWidget>();
			lw.id = infoBase.cardList[realIndex2].id;
			if(realIndex2==0)
			{
				// Row 0 gets the heading, re-parented to the row and placed 5 units higher than on
				// author pages. The serials and intro labels are hidden.
				go.GetComponent<CardSampleInfoItemController>().bbslabel.SetActive(true);
				go.GetComponent<CardSampleInfoItemController>().bbslabel.transform.parent = go.transform;
				go.GetComponent<CardSampleInfoItemController>().bbslabel.transform.localPosition = new Vector3(-280,infoBase.cardList[0].WidgetSize/2+5,0);
				SerialsLabel.SetActive(false);
				HomepresentLabel.gameObject.SetActive(false);
			}
			go.GetComponent<CardSampleInfoItemController>().SetInfo(infoBase.cardList[realIndex2],lw.id,true);
	 	}
			
	}
	
	public void SetOutHomePageInfo(string present,string Homepage)
	{
		// These are NGUI colour tags: the hex code tints the text and [-] ends the colour.
		presentLabel.text = "[828282]"+present+"[-]";
		OutHomePageURL.text = "[393939]"+Homepage+"[-]";
		// The link is stacked 58 units below the bottom of the intro, and the KOL block is sized
		// to fit both. Example: intro height 40 and link height 30 give a block height of 130 + 40
		// + 30 - 58 = 142.
		OutHomePageURL.transform.localPosition = new Vector3(-283,presentLabel.transform.localPosition.y-presentLabel.height-58,0);
		KOLPresent.GetComponent<UIWidget>().height = 130+presentLabel.height+OutHomePageURL.height-58;
	}
	
	public override void NewsCallback()
	{
		// Pulling from the top sends no request; it only runs the base class's wait handling.
		SetRefreshValueWait();		
	}
	
	public override void MoreOldsCallback()
	{
		// canRefresh blocks duplicate pulls while a request is pending. This class only ever
		// clears it.
		if(canRefresh)
		{
			canRefresh = false;
			if(isAuthor)
			{
				// Until the loaded stories match WorkNumber, more author data (stories) is
				// requested. After that, further pulls page through cards.
				if(infoAuthor.storySamplelist.Count != infoAuthor.WorkNumber)
				{					
					GetServerDataControler.GDC.GetAuthorUserInfo(this.gameObject,infoAuthor.uuId,
						new Dictionary<string, string>(){
							{"uTy","1"},
							{"name",infoAuthor.otherName},
							{"url",infoAuthor.headUrl},
							{"version",infoAuthor.headVersion},
							{"kd",infoAuthor.userKind},
							{"lv",infoAuthor.lv}
					},
					false);
				}
				else
				{					
					GetServerDataControler.GDC.GetCardListInfo(this.gameObject,infoAuthor,
						new Dictionary<string, string>(){
						{"uTy","1"},
						{"name",infoAuthor.otherName},
						{"url",infoAuthor.headUrl},
						{"version",infoAuthor.headVersion},
						{"lv",infoAuthor.lv},
					}
					);
				}
			}
			else
			{					
				GetServerDataControler.GDC.GetCardListInfo(this.gameObject,infoBase,
					new Dictionary<string, string>(){
						{"uTy","0"},
						{"name",infoBase.otherName},
						{"url",infoBase.headUrl},
						{"version",infoBase.headVersion},
						{"lv",infoBase.lv}
					});
			}
			
		}
	}
	
	public override void LoadMoreOldsFinished()
	{
		// With a full pool, new data only widens the index range and moves the refresh line, and
		// the existing rows are recycled. Otherwise the pool is rebuilt, and the scroll position
		// resets only on the first load.
		if(itemObjList.Count>=itemMaxNumber)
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
	#endregion
	
	#region 添加的函数
	/// <summary>
	/// Failure and end-of-data both show the no-more marker, hide the loading indicator and reset
	/// the refresh state through SetRefreshValue.
	/// </summary>
	public void GetSeverDataFail()
	{
		if(refreshTool!=null)
		{
			refreshTool.ShowNoMore();
		}
		WindowManager.sInstance.HideFish();
		SetRefreshValue();
	}
	public void GetStoryDataSuccess()
	{
		WindowManager.sInstance.HideFish();	
		LoadMoreOldsFinished();
	}
	
	public void GetStoryAndCardDataSuccess()
	{
		WindowManager.sInstance.HideFish();
		LoadMoreOldsFinished();
	}
	
	public void GetCardDataSuccess()
	{
		WindowManager.sInstance.HideFish();
		LoadMoreOldsFinished();
	}
	
	public void NoMoreInfo()
	{
		if(refreshTool!=null)
		{
			refreshTool.ShowNoMore();
		}
		SetRefreshValue();
		WindowManager.sInstance.HideFish();
	}	
	/// <summary>
	/// 获取详细信息数据
	/// </summary>
	public void GetUserDetailInfoSuccess()
	{
		// The result is read from the manager's cache by the shown user's id. A missing or null
		// entry changes nothing and leaves the loading indicator up.
		if(OtherUserInfoManager.sInstance.tempUserInfo.ContainsKey(OtherUserInfoManager.sInstance.tempNowShowUserInfo.uuId))
		{
			infoBase = OtherUserInfoManager.sInstance.tempUserInfo[OtherUserInfoManager.sInstance.tempNowShowUserInfo.uuId];
			if(infoBase!=null)
			{
				SetHomePage();		
				GetCardDataSuccess();
			}
		}
	}
	
	void SetHomePage()
	{
		// This runs on each successful detail response, so mFirst is set again and the next fill
		// resets the scroll to the top.
		itemMaxNumber = 8;
		singlePageMaxNumber = 4;
		mFirst = true;
		
		// Wrapping stays disabled until CreateItemList decides whether recycling is needed.
		myUIWrapContent.enabled = false;
		
		GetRefreshTool();
		refreshTool.NewsCallback=new RefreshTool.CallBack(NewsCallback);
		refreshTool.MoreOldsCallback=new RefreshTool.CallBack(MoreOldsCallback);
		refreshTool.SetBaseInfo(myUIScrollView,true,false);		
		myUIWrapContent.onInitializeItem = OnInitializeItem;
		
		SetHomePageInfo();
	}
	
	/// <summary>
	/// 获取作者数据
	/// </summary>
	public void GetAuthorDetailInfoSuccess()
	{
		if(OtherUserInfoManager.sInstance.authorList.ContainsKey(OtherUserInfoManager.sInstance.tempNowShowUserInfo.uuId))
		{
			infoAuthor = OtherUserInfoManager.sInstance.authorList[OtherUserInfoManager.sInstance.tempNowShowUserInfo.uuId];
			if(infoAuthor!=null)
			{
				SetHomePage();
				// Both branches hide the indicator and call LoadMoreOldsFinished; the test only
				// picks which callback runs.
				if(infoAuthor.storySamplelist.Count == infoAuthor.WorkNumber && infoAuthor.cardList.Count!=0)
				{	
					
					GetStoryAndCardDataSuccess();
				}
				else
				{
					
					GetStoryDataSuccess();
				}
			}
		}
	}
	
	public void SetHomePageInfo()
	{
		if(isAuthor)
		{
			ouid = infoAuthor.uuId;
			AuthorLv.SetActive(true);
			HeadItem.SetWriterHeadInit(isAuthor,infoAuthor.careState,infoAuthor.headUrl,infoAuthor.otherName,infoAuthor.mainImage,infoAuthor.CareNumber,infoAuthor.FansNumber,
				infoAuthor.lv,infoAuthor.uuId,infoAuthor.headVersion,infoAuthor.animationHeadId,infoAuthor.outFrameId);
			flag.spriteName = ToolScript.GetUserTypeSpriteName(UserType.kol,infoAuthor.userKind);
			flag.MakePixelPerfect();
			// Author pages show the type flag, the level badge and the level label. Normal pages
			// pass a null level and show only the flag.
			List<GameObject> l = new List<GameObject>(){flag.gameObject,AuthorLv.gameObject,lvLabel};
			ToolScript.ActiveObj(l);
		}
		else
		{		
			ouid = infoBase.uuId;
			AuthorLv.SetActive(false);
			HeadItem.SetWriterHeadInit(isAuthor,infoBase.careState,infoBase.headUrl,infoBase.otherName,infoBase.mainImage,infoBase.CareNumber,infoBase.FansNumber,
				null,infoBase.uuId,infoBase.headVersion,infoBase.animationHeadId,infoBase.outFrameId);
			flag.spriteName = ToolScript.GetUserTypeSpriteName(UserType.normal,infoBase.userKind);
			flag.MakePixelPerfect();
			List<GameObject> l = new List<GameObject>(){flag.gameObject};
			ToolScript.ActiveObj(l);
			l = new List<GameObject>(){AuthorLv.gameObject,lvLabel};
			ToolScript.DisActiveObj(l);
		}
	}
	#endregion
}
