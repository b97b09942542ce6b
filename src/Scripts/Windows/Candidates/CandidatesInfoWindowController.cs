/*
 * Shows one candidate-collection post (state, countdown, introduction, images and a scrolling list
 * of submitted posts) and handles collect, share, join and load-more for it. Start reads the post
 * id from CardDetailInfoManager.tempSampleCard, builds a RefreshTool, clears the shared cache and
 * calls FirstLogin, so the first showing always asks the server. Server results arrive through the
 * public *Success and *Fail methods, which call SetUIInfo for the header or LoadMoreOldsFinished
 * for the list. Load-more pages ids with GetPostsIdList and then fetches details in batches of at
 * most 8 with GetPostsInfo. The canRefresh and waitCollect flags keep overlapping load and collect
 * requests from starting.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CandidatesInfoWindowController : MonoBehaviour
{

	public GameObject refreshPrefab;//加载
	public Transform TargetBottom;//底部刷新的位置
	public Vector2 TargetBottomValue;//底部刷新的位置值
	public Transform TargetUp;//顶部刷新的位置
	public Vector2 TargetUpValue;//顶部刷新的位置值
	/// <summary>
	/// Local positions given to the refresh tool's DownRefreshState and UpRefreshState children
	/// when GetRefreshTool creates it.
	/// </summary>
	public Vector3 BottomRefPosition;
	public Vector3 TopRefPosition;
	/// <summary>
	/// Decides whether GetRefreshTool shows or hides the tool's Panel/RefParent child.
	/// </summary>
	public bool haveRefButton;
	/// <summary>
	/// Indices 0, 1 and 3 are used: 0 and 1 are placed in SetUIInfo, 1 is resized to fit the images
	/// and 3 is resized to fit the candidate list.
	/// </summary>
	public List<Transform> widgetList = new List<Transform>();
	/// <summary>
	/// Anchored to widgetList[3]; its y is where SetRefreshLineValue measures from.
	/// </summary>
	public Transform BLPoint;
	public UITable allUITable;
	//uiwrapcontent
	public MyUIWrapContent myUIWrapContent;
	public MyUIScrollView MainScroolView;
	public UIScrollView CardScroolView;
	public UILabel TitleLabel;
	public UITexture mainTexture;
	public GameObject ShowJoinButton;
	public GameObject WinerListButton;
	public UILabel stateLabel;
	public UILabel timeInfo;
	public UILabel introductionInfo;
	public UITable infoUITable;
	public UITable prizeParent;
	/// <summary>
	/// Stays empty unless Start finds a tempSampleCard; it keys every lookup in CandidatesInfoList.
	/// </summary>
	string candidatesId = string.Empty;
	public GameObject prizeItem;

	public GameObject itemPrefab;
	public UISprite collectButton;

	public GameObject imagePrefab;

	public UILabel cardCountLabel;

	List<GameObject> prizeObjList = new List<GameObject>();
	/// <summary>
	/// Cap on pooled list item objects; longer lists are served by recycling these through the wrap
	/// content.
	/// </summary>
	protected int itemMaxNumber = 7;
	protected int singlePageMaxNumber = 4;
	List<GameObject> itemObjList = new List<GameObject>();

	/// <summary>
	/// One thumbnail per entry in tempCand.imageList, in order; FinishCallback restacks them.
	/// </summary>
	List<UITexture> bigImageList = new List<UITexture>();
	protected RefreshTool refreshTool;
	CandidatesInfoClass tempCand;

	/// <summary>
	/// Set while a collect or uncollect request is outstanding; each of the four collect callbacks
	/// clears it.
	/// </summary>
	bool waitCollect;
	float lineValue;
	/// <summary>
	/// Blocks a second load-more while one is running; SetValue sets it back.
	/// </summary>
	bool canRefresh = true;
	void Start()
	{
		// The id is read first because FirstLogin keys its lookup on it.
		if (CardDetailInfoManager.sInstance.tempSampleCard != null)
		{
			candidatesId = CardDetailInfoManager.sInstance.tempSampleCard.sId;
		}
		myUIWrapContent.onInitializeItem = OnInitializeItem;

		//刷新工具类
		GetRefreshTool();
		refreshTool.NewsCallback = NewsCallback;
		refreshTool.MoreOldsCallback = MoreOldsCallback;
		refreshTool.SetBaseInfo(MainScroolView);
		// Clearing the cache makes the ContainsKey check in FirstLogin fail on this path, so data
		// is always requested from the server here.
		CardDetailInfoManager.sInstance.CandidatesInfoList.Clear();
		FirstLogin();

		GuideManager.CheckGuid();
	}
	void Update()
	{

	}

	void OnEnable()
	{
		WindowManager.sInstance.HideFish();
		// Makes OnClickBack the shared back handler while this window is enabled.
		CoroutineProvider.sInstance.theBack = OnClickBack;

	}
	void OnDisable()
	{
		ToolScript.CleanMemery();
	}
	bool theFirstMake = true;
	/// <summary>
	/// Uses cached data when present; otherwise shows the loading indicator and requests it, with
	/// the reply going to GetCandidatesInfoSuccess or GetCandidatesInfoFail.
	/// </summary>
	public void FirstLogin()
	{
		if (CardDetailInfoManager.sInstance.CandidatesInfoList.ContainsKey(candidatesId))
		{
			tempCand = CardDetailInfoManager.sInstance.CandidatesInfoList[candidatesId];

			SetUIInfo();
		}
		else
		{
			WindowManager.sInstance.ShowFish();
			GetServerDataControler.GDC.GetCandidatesInfo(gameObject, candidatesId, null, null);
		}
		refreshTool.cloudMakeDownPush = true;
	}

	/// <summary>
	/// Creates the refresh tool only once, as a child of this window, and anchors its background
	/// between TargetBottom and TargetUp, using each value's x as the relative part and its y,
	/// truncated to int, as the absolute offset.
	/// </summary>
	protected void GetRefreshTool()
	{
		if (refreshTool == null)
		{
			GameObject tempRefresh = (GameObject)Instantiate(refreshPrefab);
			tempRefresh.transform.parent = transform;
			tempRefresh.transform.localPosition = Vector3.zero;
			tempRefresh.transform.localScale = Vector3.one;
			refreshTool = tempRefresh.GetComponent<RefreshTool>();
			

			UITexture tempTexture = refreshTool.transform.FindChild("background").GetComponent<UITexture>();
			tempTexture.bottomAnchor.target = TargetBottom;
			tempTexture.bottomAnchor.relative = TargetBottomValue.x;
			tempTexture.bottomAnchor.absolute = (int)TargetBottomValue.y;
			tempTexture.topAnchor.target = TargetUp;
			tempTexture.topAnchor.relative = TargetUpValue.x;
			tempTexture.topAnchor.absolute = (int)TargetUpValue.y;
			
			refreshTool.transform.FindChild("DownRefreshState").transform.localPosition = BottomRefPosition;
			refreshTool.transform.FindChild("UpRefreshState").transform.localPosition = TopRefPosition;
			
			if (haveRefButton)
			{
				ToolScript.ActiveObj(refreshTool.transform.FindChild ("Panel/RefParent").gameObject);
			}
			else
			{
				ToolScript.DisActiveObj(refreshTool.transform.FindChild ("Panel/RefParent").gameObject);
			}
		}
	}
	protected void SetRefreshLineValue()
	{
		if (refreshTool != null)
		{
			// Distance from the clip area's top edge down to BLPoint: BLPoint y plus half the clip
			// height, minus the clip centre y and the view's own y. For example, BLPoint at -1200
			// with a clip height of 800 centred at 0 and the view at 0 gives -800; the value
			// passed on is always zero or negative.
			float tempValue = BLPoint.transform.localPosition.y + MainScroolView.panel.baseClipRegion.w * 0.5f - MainScroolView.panel.baseClipRegion.y - MainScroolView.transform.localPosition.y;
			refreshTool.SetLineValue(-Mathf.Abs(Mathf.RoundToInt(tempValue))); 
		}
	}

	protected void SetWrapContentMinAndMaxValue()
	{
		if (tempCand != null)
		{
			// An empty table gives maxIndex -1.
			myUIWrapContent.maxIndex = tempCand.candidatesTable.Count - 1;
			myUIWrapContent.minIndex = 0;
		}
	}
	protected void SetRefreshValue()
	{
		// SetValue runs one second later, which both retracts the refresh tool and allows
		// load-more again.
		Invoke("SetValue", 1);
	}
	protected void SetValue()
	{
		refreshTool.MoveBack(false);
		canRefresh = true;
	}

	/// <summary>
	/// Runs every second through InvokeRepeating. States "0" and "1" show a countdown to endTime,
	/// "2" hides it, and any other value leaves the labels as they are.
	/// </summary>
	void SetTime()
	{
		if (tempCand != null)
		{
			switch (tempCand.nowState)
			{
			case "0":
				stateLabel.text = "征集中";
				timeInfo.text = ToolScript.GetNowSubTimeFormat(tempCand.endTime, true,1);
				ToolScript.ActiveObj(timeInfo.gameObject);
				break;
			case "1":
				stateLabel.text = "评审中";
				timeInfo.text = ToolScript.GetNowSubTimeFormat(tempCand.endTime, true,1);
				ToolScript.ActiveObj(timeInfo.gameObject);
				break;
			case "2":
				stateLabel.text = "已评奖";
				ToolScript.DisActiveObj(timeInfo.gameObject);
				break;
			default:
				break;
			}
		}
		// The line value is recomputed on every tick, even when tempCand is null.
		SetRefreshLineValue();
	}

	void SetWidgetButton()
	{
		// Both buttons are hidden first, so afterwards only the one for the current state can be
		// visible.
		List<GameObject> tempGoList = new List<GameObject>();
		tempGoList.Add(ShowJoinButton);
		tempGoList.Add(WinerListButton);
		ToolScript.DisActiveObj(tempGoList);

		if (tempCand != null)
		{
			switch (tempCand.nowState)
			{
			case "0":
				ToolScript.ActiveObj(ShowJoinButton);
				// State 0 shows the join button and gives the scroll panel a larger bottom offset
				// than states 1 and 2 do.
				MainScroolView.GetComponent<UIPanel>().bottomAnchor.absolute = 95;
				break;
			case "1":
				MainScroolView.GetComponent<UIPanel>().bottomAnchor.absolute = 17;
				break;
			case "2":
				MainScroolView.GetComponent<UIPanel>().bottomAnchor.absolute = 17;
				break;
			default:
				break;
			}
		}
	}

	void SetCollectInfo()
	{
		if (tempCand != null)
		{
			if (tempCand.collectionState)
			{
				collectButton.spriteName = "posts_icon_collected";
			}
			else
			{
				collectButton.spriteName = "posts_icon_collect";
			}
		}
	}
	/// <summary>
	/// Lays out the header from the top down: title, then the state and time labels below the
	/// title's height, then the introduction, then the image column. It then resizes the sections
	/// and recomputes the refresh line.
	/// </summary>
	void SetUIInfo()
	{
		if (tempCand != null)
		{
			// Keeps repeated SetUIInfo calls from stacking extra SetTime timers.
			if (!IsInvoking("SetTime"))
			{
				InvokeRepeating("SetTime", 0, 1.0f);
			}
			SetWidgetButton();
			if (tempCand.nowState == "1")
			{
				// GetRefreshTool reads TargetBottomValue only when it creates the tool, which
				// Start has already done.
				TargetBottomValue = Vector2.zero;
			}
			SetCollectInfo();

			//设置上下键的位置
			Extend.SetPositionY(widgetList[0], 0);
			ToolScript.AddTextureToDownloadList(mainTexture, tempCand.mainImage);
			Extend.SetPositionY(widgetList[1], widgetList[0].transform.localPosition.y - 315);

			// Outside state 0, a non-empty introduct is shown above the text with a divider line;
			// the [rrggbb]…[-] tags are NGUI colour markup.
			if (tempCand.nowState != "0" && !string.IsNullOrEmpty(tempCand.introduct))
			{
				introductionInfo.text = "[000000]" + tempCand.introduct + "[-]\n[128746]---------------------祝大家好运分割线---------------------[-]\n[000000]" + tempCand.text + "[-]";
			}
			else
			{
				introductionInfo.text = "[000000]" + tempCand.text + "[-]";
			}
			introductionInfo.MakePixelPerfect();
			TitleLabel.text = tempCand.title;
			// Height of the title once wrapped; the state and time labels are pushed below it.
			float titleHeight =  CoroutineProvider.sInstance.GetNormalHeight(tempCand.title,565,30,0,9);
			Extend.SetPositionY(stateLabel.transform, -titleHeight);
			Extend.SetPositionY(timeInfo.transform, -titleHeight);
			Extend.SetPositionY(introductionInfo.transform, stateLabel.transform.localPosition.y - 43);

			// Images start 10 units below the bottom of the introduction label.
			float tempLocalPositionY = introductionInfo.transform.localPosition.y - introductionInfo.height  - 10;
			// Destroys image objects from an earlier layout before building new ones.
			for (int i = 0,lenth = bigImageList.Count;i != lenth;i++)
			{
				ToolScript.DestoryGameobjectList(bigImageList[i].gameObject);
			}
			int tempCount = tempCand.imageList.Count;
			for (int i = 0; i < tempCount; i++)
			{
				GameObject tempGo = (GameObject)Instantiate(imagePrefab);
				tempGo.transform.parent = infoUITable.transform;
					UITexture tempTexture = tempGo.GetComponent<UITexture>();
					tempTexture.pivot = UIWidget.Pivot.Top;
					// Gives each image a first guess of 881 units of spacing; FinishCallback later
					// restacks them using their real heights.
					tempGo.transform.localPosition = new Vector3(0, tempLocalPositionY - i * 881, 0);
					tempGo.transform.localEulerAngles = Vector3.zero;
					tempGo.transform.localScale = Vector3.one;
				// Zero-padded index name such as "00002"; ImageOnClick parses these digits back
				// into the image index.
				tempGo.name = i.ToString("00000");
				UIEventListener.Get(tempGo).onClick = ImageOnClick;
					// FinishCallback is passed as the completion callback for each thumbnail
					// download.
					ToolScript.AddTextureToDownloadList(tempTexture, tempCand.imageList[i],DownloadImageType.Thumbnail,true,FinishCallback);
					bigImageList.Add(tempTexture);
			}
			if (tempCount > 0)
			{
				// The section reaches 20 units below the last image's bottom edge; for example, a
				// last image at y -900 with height 600 gives 1520.
				widgetList[1].GetComponent<UIWidget>().height = (int)Mathf.Abs(bigImageList[tempCount - 1].transform.localPosition.y - bigImageList[tempCount - 1].height  - 20);
			}
			// The list section is sized to the summed item size from GetAllSize plus 67.
			widgetList[3].GetComponent<UIWidget>().height = ToolScript.GetAllSize(tempCand.candidatesTable) + 67;
			// Re-anchoring BLPoint to the resized list section moves the point that
			// SetRefreshLineValue measures to.
			BLPoint.GetComponent<UIWidget>().SetAnchor(widgetList[3]);
			SetRefreshLineValue();

			cardCountLabel.text = "全部应征帖(" + tempCand.candidatesCount + ")";
		}
	}
	//奖品
	void RefWinerList()
	{
		prizeParent.repositionNow = true;
	}
	void CreatePrizeItem()
	{
	}
	void CreatePrizeItem(int i,PrizeInfo data)
	{
	}
	//得到card列表的信息
	protected void CreateItemList()
	{
		// Builds item objects up to the smaller of the table count and itemMaxNumber, adding only
		// those beyond the ones already pooled. For example, 10 candidates and 3 existing items
		// create 4 more, reaching 7.
		int tempCount = 0;

		if (tempCand.candidatesTable.Count > itemMaxNumber)
		{
			tempCount = itemMaxNumber;
			myUIWrapContent.enabled = true;
		}
		else
		{
			tempCount = tempCand.candidatesTable.Count;
			myUIWrapContent.enabled = true;
		}

		tempCount -= itemObjList.Count;
		for (int i = 0; i < tempCount; i++)
		{
			CreateItem();
		}

		tempCount = itemObjList.Count;
		for (int i = 0; i < tempCount; i++)
		{
			// Renaming to plain indices before SortAlphabetically gives the wrap content a known
			// child order.
			itemObjList[i].name = i.ToString();
		}
		// The index range is set before WrapContent so items map only to existing table entries.
		SetWrapContentMinAndMaxValue();
		myUIWrapContent.SortAlphabetically();
		myUIWrapContent.WrapContent();
		SetRefreshLineValue();
	}
	protected void CreateItem()
	{
		// Makes one pooled item under the wrap content, sends its clicks to OnClickItem and points
		// its LoopWidget and drag script at the main scroll view. Its realIndex and name both
		// equal its position in itemObjList.
		GameObject tempGo = (GameObject)Instantiate(itemPrefab);
		tempGo.transform.parent = myUIWrapContent.transform;
		tempGo.transform.localPosition = Vector3.zero;
		tempGo.transform.localEulerAngles = Vector3.zero;
		tempGo.transform.localScale = Vector3.one;
		tempGo.name = itemObjList.Count.ToString();
		UIEventListener.Get(tempGo).onClick = OnClickItem;
		tempGo.GetComponent<UIWidget>().depth = 2;
		tempGo.GetComponent<LoopWidget>().realIndex = itemObjList.Count;
		tempGo.GetComponent<LoopWidget>().parentScrollView = MainScroolView;
		tempGo.GetComponent<UIDragScrollView>().scrollView = MainScroolView;

		itemObjList.Add(tempGo);
	}

	//顶部的按钮
	public void OnClickBack()
	{
		WindowManager.sInstance.HideFish();
		WindowManager.sInstance.GoToLastState();
	}

	public void OnClickItem(GameObject go)
	{
		// Ignores taps while refreshTool.nowMove is set, so a drag that triggers loading does not
		// also open a post.
		if (refreshTool.nowMove)
		{
			return;
		}
		// Looks up the table by the LoopWidget id that OnInitializeItem stored and makes that post
		// the shared tempSampleCard. The window state is then chosen from its CardType; types with
		// no case leave the state unchanged.
		CardDetailInfoManager.sInstance.tempSampleCard = tempCand.candidatesTable[go.GetComponent<LoopWidget>().id];
		if (CardDetailInfoManager.sInstance.tempSampleCard != null)
		{
			switch (CardDetailInfoManager.sInstance.tempSampleCard.type)
			{
			case CardType.theme:
				WindowManager.sInstance.ChangeState(WindowManagerState.WMS_CardShow, true);
				break;
			case CardType.candidates:
				WindowManager.sInstance.ChangeState(WindowManagerState.WMS_CardShow, true);
				break;
			case CardType.relation:
				WindowManager.sInstance.ChangeState(WindowManagerState.WMS_CardShow, true);
				break;
			case CardType.top:
				WindowManager.sInstance.ChangeState(WindowManagerState.WMS_CardShow, true);
				break;
			case CardType.crowdfunding:
				WindowManager.sInstance.ChangeState(WindowManagerState.WMS_Crowdfunding, true);
				break;
			case CardType.collect:
				WindowManager.sInstance.ChangeState(WindowManagerState.WMS_Candidates, true);
				break;
			case CardType.kolTalk:
				WindowManager.sInstance.ChangeState(WindowManagerState.WMS_CardShow, true);
				break;
			case CardType.vote:
				WindowManager.sInstance.ChangeState(WindowManagerState.WMS_CardShow, true);
				break;
			case CardType.video:
				WindowManager.sInstance.ChangeState(WindowManagerState.WMS_CardShow, true);
				break;
			case CardType.chains:
				WindowManager.sInstance.ChangeState(WindowManagerState.WMS_StoryRead, true);
				break;
			case CardType.serials:
				WindowManager.sInstance.ChangeState(WindowManagerState.WMS_StoryRead, true);
				break;
			case CardType.storyIntroduce:
				WindowManager.sInstance.ChangeState(WindowManagerState.WMS_CardShow, true);
				break;
			case CardType.buy:
				WindowManager.sInstance.ChangeState(WindowManagerState.WMS_BuyCardShow, true);
				break;
			case CardType.storeCard:
				WindowManager.sInstance.ChangeState(WindowManagerState.WMS_ShowStoreGoodsInfo, true);
				break;
			case CardType.oneByOneCard:
				WindowManager.sInstance.ChangeState(WindowManagerState.WMS_CardShow, true);
				break;
			default:
				break;
			}
		}
	}

	public void ImageOnClick(GameObject go)
	{
		if (refreshTool.nowMove)
		{
			return;
		}
		if (tempCand != null && tempCand.imageList != null && tempCand.imageList.Count > 0)
		{
			// The digits of the object name, set in SetUIInfo, give the index of the image to
			// open.
			AllTempData.sInstance.ShowImageIndex = int.Parse(ToolScript.GetNumberString(go.name));
			AllTempData.sInstance.ShowImageArray = tempCand.imageList;
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_BigImage);
		}
	}

	public void OnClickCollect()
	{
		if (AllTempData.sInstance.isVisitor)
		{
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_VistorLogin);
			return;
		}
		if (tempCand != null)
		{
			// waitCollect drops further taps until a collect callback clears it.
			if (!waitCollect)
			{
				waitCollect = true;
				if (tempCand.collectionState)
				{
					// Removes or adds the collection depending on the current state; the result
					// arrives in the DeleteCollectList* or CollectCard* callbacks.
					GetServerDataControler.GDC.DeleteCollectCard(gameObject, string.Empty, tempCand.id, 2.ToString(), string.Empty, null, null);
				}
				else
				{
					GetServerDataControler.GDC.CollectCard(gameObject, string.Empty, tempCand.id, 2.ToString(), null, null);
				}
			}
		}

	}

	public void OnClickShare()
	{
		if (tempCand != null)
		{
			// ShareSuccessForThree is passed as the callback and reports a successful share to the
			// server.
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_KLShare,
								new List<string> { 
							"z",
							tempCand.id, 
							tempCand.mainImage, 
							tempCand.title, 
							string.Empty
						}, ShareSuccessForThree);
		}
	}

	public void OnClickJoin()
	{
		if (AllTempData.sInstance.isVisitor)
		{
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_VistorLogin);
			return;
		}
		// Passes SendCallback as the result callback, which resets the list when it receives "0".
		AndroidAndIos.sInstance.OpenNewTopic(MyUserInfoManager.sInstance.uuId, "4", tempCand.id, tempCand.mainImage, "1", new WindowManager.CallBackIn(SendCallback));

	}
	public void OnClickWinerList()
	{
	}
	//设置刷新 和 换item数据
	public void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
	{
		// realIndex is made non-negative. Indices past the loaded table are logged and skipped,
		// and the item keeps its old content.
		int index = Mathf.Abs(realIndex);
		if (index < 0 || index >= tempCand.candidatesTable.Count)
		{
			Debug.Log(realIndex.ToString());
			return;
		}
		go.name = index.ToString("000");
		LoopWidget tempLoopWidget = go.GetComponent<LoopWidget>();
		// candidatesIdList gives the id at this position, and candidatesTable is keyed by those
		// ids.
		tempLoopWidget.id = tempCand.candidatesTable[tempCand.candidatesIdList[index]].id;
		go.GetComponent<CardSampleInfoItemController>().SetInfo(tempCand.candidatesTable[tempCand.candidatesIdList[index]], tempLoopWidget.id,tempCand.nowState);

	}

	//刷新工具类的回调
	public void NewsCallback()
	{
		//刷新
		refreshTool.MoveBack(false);
	}
	//加载更多
	public void MoreOldsCallback()
	{
		// When every known id already has details, asks the server for the next id page, starting
		// at the current id count. Otherwise it fetches details for the next ids it already holds.
		if (tempCand != null && refreshTool != null)
		{
			if(canRefresh)
			{
				canRefresh = false;
				if (tempCand.candidatesIdList.Count == tempCand.candidatesTable.Count)
				{
					GetServerDataControler.GDC.GetPostsIdList(gameObject, tempCand.id, tempCand.candidatesIdList.Count.ToString());
				}
				else
				{
					GetCardListInfo();
				}
			}
		}
		else
		{
			// With no data or no tool, only retracts.
			refreshTool.MoveBack(false);
		}
	}
	void LoadMoreOldsFinished()
	{
		widgetList[3].GetComponent<UIWidget>().height = ToolScript.GetAllSize(tempCand.candidatesTable) + 67;
		BLPoint.GetComponent<UIWidget>().SetAnchor(widgetList[3]);
		// Once the pool is full, only the wrap range and the refresh line need updating; otherwise
		// more item objects are built.
		if (itemObjList.Count >= itemMaxNumber)
		{
			SetWrapContentMinAndMaxValue();
			SetRefreshLineValue();
		}
		else
		{
			CreateItemList();
		}
	}
	/// <summary>
	/// 获得卡牌列表信息
	/// </summary>
	void GetCardListInfo()
	{
		// Requests details for at most 8 of the ids after those already in the table, joined with
		// commas. For example, 20 ids with 15 loaded sends ids 15–19 as "a,b,c,d,e". With none
		// pending, it only resets the refresh tool.
		int tempCount = 0;
		int tempTableCount = tempCand.candidatesTable.Count;
		if (tempCand.candidatesIdList.Count - tempCand.candidatesTable.Count > 8)
		{
			tempCount = 8;
		}
		else
		{
			tempCount = tempCand.candidatesIdList.Count - tempCand.candidatesTable.Count;
		}
		if (tempCount != 0)
		{
			string tempString = string.Empty;
			for(int i = 0;i<tempCount;i++)
			{
				tempString += tempCand.candidatesIdList[tempTableCount + i];
				if(i!=tempCount-1)
				{
					tempString  += ",";
				}
			}
			GetServerDataControler.GDC.GetPostsInfo(gameObject, tempString, tempCand.id);
		}
		else
		{
			SetRefreshValue();
		}
	}
	//回调。。。
	public void GetCandidatesInfoSuccess()
	{
		// Expects CandidatesInfoList to hold an entry for candidatesId by this point.
		tempCand = CardDetailInfoManager.sInstance.CandidatesInfoList[candidatesId];
		SetUIInfo();
		WindowManager.sInstance.HideFish();
	}
	/// <summary>
	/// 获取候选帖失败
	/// </summary>
	public void GetCandidatesInfoFail()
	{
		WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, TipImageType.error);
		WindowManager.sInstance.HideFish();
	}
	/// <summary>
	/// 获得卡牌列表信息
	/// </summary>
	public void GetCandidatesListSuccess()
	{
		LoadMoreOldsFinished();
		SetRefreshValue();
		WindowManager.sInstance.HideFish();
	}
	public void GetCandidatesListFail()
	{
		SetRefreshValue();
		WindowManager.sInstance.HideFish();
	}

	/// <summary>
	/// 获得卡牌列表信息
	/// </summary>
	public void GetCandidatesIdListSuccess()
	{
		// New ids have arrived, so this fetches details for the next batch of them.
		GetCardListInfo();
		WindowManager.sInstance.HideFish();
	}
	public void NoMoreInfo()
	{
		SetRefreshValue();
		refreshTool.ShowNoMore();
		WindowManager.sInstance.HideFish();
	}
	IEnumerator SetShowNoMore()
	{
		// Waits for two end-of-frame points before resetting and showing the no-more marker.
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		SetRefreshValue();
		refreshTool.ShowNoMore();
		WindowManager.sInstance.HideFish();
	}
	public void GetCandidatesIdListFail()
	{
		// If no list items exist yet but some details are loaded, requests the next detail batch;
		// otherwise rebuilds the layout from what is loaded. In both cases the no-more marker is
		// shown.
		if (tempCand != null && itemObjList.Count == 0 && tempCand.candidatesTable.Count != 0)
		{

			GetCardListInfo();
		}
		else if (tempCand != null)
		{
			LoadMoreOldsFinished();
		}
		refreshTool.ShowNoMore();
		SetRefreshValue();
		WindowManager.sInstance.HideFish();
	}

	public void FinishCallback()
	{
		// Restacks every thumbnail from the top with 10 units between them, using real heights.
		// For example, a start of -500 with heights 300 and 200 places the images at -500 and
		// -810.
		float tempLocalPositionY = introductionInfo.transform.localPosition.y - introductionInfo.height  - 10;
		int l = bigImageList.Count;
		for (int i = 0; i < l; i++)
		{
			bigImageList[i].transform.localPosition = new Vector3(0, tempLocalPositionY, 0);
			tempLocalPositionY -= bigImageList[i].height + 10;
		}
		SetRefreshLineValue();
		// Reads the last image, so at least one entry must be in bigImageList.
		widgetList[1].GetComponent<UIWidget>().height = (int)Mathf.Abs(bigImageList[l - 1].transform.localPosition.y - bigImageList[l - 1].height  - 20);
	}

	public void DeleteCollectListSuccess()
	{
		// Copies the server result into collectionState, then refreshes the icon; success and
		// failure both clear waitCollect.
		tempCand.collectionState = false;
		SetCollectInfo();
		waitCollect = false;
		WindowManager.sInstance.HideFish();
	}
	public void DeleteCollectListFail()
	{
		WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, TipImageType.error);
		waitCollect = false;
		WindowManager.sInstance.HideFish();
	}

	public void CollectCardSuccess(string id)
	{
		tempCand.collectionState = true;
		SetCollectInfo();
		waitCollect = false;
		WindowManager.sInstance.HideFish();
	}
	public void CollectCardFail()
	{
		WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, TipImageType.error);
		waitCollect = false;
		WindowManager.sInstance.HideFish();
	}


	/// <summary>
	/// 三方平台分享成功后的回调
	/// </summary>
	/// <param name="Platform"></param>
	public void ShareSuccessForThree(string Platform)
	{
		if (tempCand != null)
		{
			GetServerDataControler.GDC.Share(gameObject, 2.ToString(), Platform, tempCand.id, string.Empty);
		}
	}
	public void ShareReceived()
	{

	}

	public void SendCallback(string info)
	{
		// "0" means a post was sent. This clears the ids, details and item objects, shrinks the
		// list section to 85 and recomputes the scroll position.
		if (info == "0")
		{
			AndroidAndIos.sInstance.UmengEventAnyly("7", "发布应征贴次数");
			tempCand.candidatesIdList.Clear();
			tempCand.candidatesTable.Clear();
			ToolScript.DestoryGameobjectList(itemObjList);
			widgetList[3].GetComponent<UIWidget>().height = 85;
			// Sets the scroll view's y and its clip offset y to opposite values, based on the list
			// section's y and the clip height.
			lineValue = -(widgetList[3].localPosition.y + MainScroolView.panel.baseClipRegion.w);
			Extend.SetPositionY(MainScroolView.transform, lineValue);
			MainScroolView.panel.clipOffset = new Vector2(MainScroolView.panel.clipOffset.x, -lineValue);
			myUIWrapContent.RefreshChildren();
			SetRefreshLineValue();
		}
	}
}
