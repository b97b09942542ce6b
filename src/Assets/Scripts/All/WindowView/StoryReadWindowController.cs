/*
 * Drives a chapter-reading window: it loads one chapter's data, lays out its downloaded strip
 * images top to bottom, and adds like, share, reward and navigation controls, post and shop
 * carousels, and a paged list of comment floors below them. Control starts in Start, which builds
 * the pull-to-refresh helper and, after a short delay, asks the server for the chapter. Replies
 * come back through the public Success, Fail and NoMore methods, which call SetUI or
 * LoadMoreOldsFinished and then SetRefreshValue to re-arm loading. All of these methods share
 * tempStoryChapterInfo as their state. The frame callbacks toggle the top and bottom banners, time
 * the reading session, and advance the two carousels.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class StoryReadWindowController : MonoBehaviour {

	public GameObject refreshPrefab;

	public Transform TargetBottom;
	public Vector2 TargetBottomValue;

	public Transform TargetUp;
	public Vector2 TargetUpValue;

	public Vector3 BottomRefPosition;
	public Vector3 TopRefPosition;

	public bool haveRefButton;

	/// <summary>
	/// Created lazily by GetRefreshTool; its pull-up callback pages in more comment floors and its
	/// line value marks where that pull starts.
	/// </summary>
	protected RefreshTool refreshTool;

	public StoryChapterInfoClass tempStoryChapterInfo;
	public Transform BLPoint;

	public MyUIScrollView MainScroolView;
	public UIScrollView LittleChapterScrollView;
    public GameObject CloseButton;

	/// <summary>
	/// Local scroll-view y beyond which the banners are forced on; SetUI computes it from BLPoint,
	/// the panel clip region and the current scroll offset.
	/// </summary>
	private float mainYValue;
	public Transform upBanner;
	public Transform downBanner;

	public UILabel titleLabel;
	public UILabel chapterNumberLabel;

	private float oldYValue;
	private float newYValue;
	/// <summary>
	/// Banner visibility flag read by ShowBanner; clicks, swipes and scroll position change it.
	/// </summary>
	private bool show;

	/// <summary>
	/// Stops a second like request from being sent while one is pending; LikeSuccess, LikeFail and
	/// FirstLogin clear it.
	/// </summary>
	private bool likeRequest;

	public UITable allUITable;
	public UIGrid widget0UITable;
	public GameObject ChapterImagePrefab;

	public GameObject ChapterImagePrefabLittle;

	private float lineValue;

	public UILabel likeNumberLabel;
	public UILabel shareNumberLabel;

	public UISprite downLikeButton;

	public UIGrid widget2UIGrid;

	/// <summary>
	/// Seconds the window has been enabled, built up in FixedUpdate and sent to the server in
	/// OnDisable.
	/// </summary>
	private double readTime;
	private bool makeTime;


	public GameObject toTargetItem;
	public GameObject toTargetPoint;

	public UIGrid widget4UIGrid;
	public UIGrid widget4PointUIGrid;

	public UIGrid widget5UIGrid;
	public UIGrid widget5PointUIGrid;

	/// <summary>
	/// Becomes true once every chapter image has reported in FinishCallback; until then LateUpdate
	/// ignores swipe gestures.
	/// </summary>
	private bool loodOver;
	private int nowLoadImageNumber;

	public UICenterOnChild widget4Center;
	public UICenterOnChild widget5Center;

	/// <summary>
	/// Countdowns in seconds until each carousel advances; SetImageChange lowers them and the
	/// centre callbacks reset them.
	/// </summary>
	private float widget4NowValue;
	private float widget5NowValue;

	public LoopUIWrapContent myUIWrapContent;

	/// <summary>
	/// Gate for MoreOldsCallback so that only one floor request runs at a time; SetValue reopens it
	/// after the 0.2 s delay.
	/// </summary>
	private bool canRefresh = true;

	public GameObject itemPrefab;

	/// <summary>
	/// Fallback pixel height for a chapter image when heightList has no entry for its index; it is
	/// also the table's cell height.
	/// </summary>
	private int imageHeigth = 1810;

	private List<GameObject> itemObjList=new List<GameObject>();

	public UIGrid chapterListUIGrid;
	public GameObject chapterListPrefab;
	public UITexture chapterListBackground;

	private List<GameObject> chapterObjList=new List<GameObject>();

	public GameObject chapterFloorPrefab;

	[HideInInspector]
	public string nowReadNumber = string.Empty;

	/// <summary>
	/// The recycled floor pool grows to at most 13 objects; beyond that LoopUIWrapContent reuses
	/// them for larger floor lists.
	/// </summary>
	protected int itemMaxNumber = 13;
	protected int singlePageMaxNumber = 7;

	public UISprite lastImage;
	public UILabel lastLabel;
	public UISprite nextImage;
	public UILabel nextLabel;

	public UILabel CardListTitle;

    public GameObject MenuButton;

	
	/// <summary>
	/// Carousel tick: FixedUpdate counts this down from 0.1 s and then calls SetImageChange, which
	/// subtracts the same 0.1 from each carousel timer.
	/// </summary>
	private float tempTimeValue=0.1f;
	private float maxTimeValue=0.1f;

	public GameObject storyADPrefab;

	public List<Transform> widgetList = new List<Transform>();

	/// <summary>
	/// Seconds a post carousel page stays centred before the next one is shown; the shop carousel
	/// below uses 3.3.
	/// </summary>
	private float widget4MaxValue = 3;
	private List<GameObject> widget4ImageList = new List<GameObject>();
	private List<UISprite> widget4PointList = new List<UISprite>();

	private float widget5MaxValue = 3.3f;
	private List<GameObject> widget5ImageList = new List<GameObject>();
	private List<UISprite> widget5PointList = new List<UISprite>();
    public UILabel rewardNumberLabel;
	public UILabel talkNumberLabel;

	public List<imageLoad> rewardHeadList = new List<imageLoad>();
    public GameObject rewardMoreObj;
    public UILabel rewardTitle;

	private storyAdController adController;
	// Use this for initialization
	void Start () {
        // The wrap content calls OnInitializeItem whenever it moves a pooled floor object to a new
        // data index.
        myUIWrapContent.onInitializeItem = OnInitializeItem;
		GetRefreshTool();
		// A pull-down only snaps the tool back, while a pull-up requests more floors.
		refreshTool.NewsCallback = NewsCallback;
		refreshTool.MoreOldsCallback = MoreOldsCallback;
		refreshTool.SetBaseInfo(MainScroolView ,true);

		// Images are laid out by hand in SetUI, so this cell height applies only where the table
		// places items itself.
		widget0UITable.cellHeight = imageHeigth;

		// The chapter request is delayed on purpose so that the refresh tool and layout exist
		// before any reply can arrive.
		StartCoroutine(FirstLogin());

		if (widget4Center != null) {
			widget4Center.onCenter = OnCenterCallbackWidget4;
		}
		if (widget5Center != null) {
			widget5Center.onCenter = OnCenterCallbackWidget5;
		}

		GuideManager.CheckGuid ();
	}

	void Update () {
	}

	void LateUpdate(){
		// Once the view has scrolled past lineValue, the banners stay shown and the panel's bottom
		// edge leaves 118 px for the lower bar; otherwise, after all images have loaded and while
		// the chapter list is not open, swipe direction decides.
		if (MainScroolView.transform.localPosition.y > lineValue) {
			show = true;
			ShowBanner ();
			MainScroolView.panel.bottomAnchor.absolute = 118;
		} else if(loodOver){
			if (transform.localPosition.x > -100) {
				OnMoving ();
				MainScroolView.panel.bottomAnchor.absolute = 0;
			}
		}
	}


	void FixedUpdate(){
		// RealTime.deltaTime is used, so the measured read time does not depend on Time.timeScale.
		if (makeTime) {
			readTime += RealTime.deltaTime;
		}

		// This accumulator runs on Time.deltaTime, so with a 0.1 s tick SetImageChange runs about
		// ten times per second of game time.
		tempTimeValue-=Time.deltaTime;
		if (tempTimeValue <= 0) {
			tempTimeValue=maxTimeValue;
			SetImageChange();
		}
	}

	void OnEnable(){
        WindowManager.sInstance.HideFish();
		// Points the device back action at this window each time it is enabled;
		// OnClickShowChapterList and OnClickCloseChapterList swap it while the side list is open.
		CoroutineProvider.sInstance.theBack = OnClickBack;
		readTime = 0;
		makeTime = true;
	}

	void OnDisable(){
		ToolScript.CleanMemery ();
		makeTime = false;
		
		// The read time is reported only if a chapter was loaded, with the chapter id as the key.
		if (tempStoryChapterInfo != null) {
			GetServerDataControler.GDC.SendReadTime (gameObject, readTime,tempStoryChapterInfo.id );
		}
	}

	void OnDestory(){
		ToolScript.DestoryGameobjectList (itemObjList);
	}
	#region 刷新
	
	/// <summary>
	/// Waits 0.5 s, then requests the chapter whose id CardDetailInfoManager holds;
	/// GetStoryChapterInfoSuccess or GetStoryChapterInfoFail comes back later.
	/// </summary>
	IEnumerator FirstLogin(){
		yield return new WaitForSeconds(0.5f);
		if (!string.IsNullOrEmpty (CardDetailInfoManager.sInstance.NowShowStoryChapterInfoId)) {
			GetServerDataControler.GDC.GetStoryChapterInfo (this.gameObject, CardDetailInfoManager.sInstance.NowShowStoryChapterInfoId);
		}
		refreshTool.cloudMakeDownPush = true;
		likeRequest = false;
	}

	/// <summary>
	/// Builds the refresh tool once and hangs it under this window. Its background is anchored to
	/// the two targets, using each Vector2's x as the relative anchor and its y, cut to an int, as
	/// the pixel offset.
	/// </summary>
	protected void GetRefreshTool(){
		if (refreshTool == null) {
			GameObject obj = GameObject.Instantiate (refreshPrefab) as GameObject;
			obj.transform.parent = transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			refreshTool = obj.GetComponent<RefreshTool> ();
			UITexture back = refreshTool.transform.FindChild ("background").GetComponent<UITexture> ();
			back.bottomAnchor.target = TargetBottom;
			back.bottomAnchor.relative = TargetBottomValue.x;
			back.bottomAnchor.absolute = (int)TargetBottomValue.y;

			back.topAnchor.target = TargetUp;
			back.topAnchor.relative = TargetUpValue.x;
			back.topAnchor.absolute = (int)TargetUpValue.y;

			refreshTool.transform.FindChild ("DownRefreshState").transform.localPosition = BottomRefPosition;
			refreshTool.transform.FindChild ("UpRefreshState").transform.localPosition = TopRefPosition;
			// haveRefButton alone decides whether the tool's refresh button group is shown.
			if (haveRefButton) {
				ToolScript.ActiveObj(refreshTool.transform.FindChild("Panel/RefParent").gameObject);
			} else{
				ToolScript.DisActiveObj(refreshTool.transform.FindChild("Panel/RefParent").gameObject);
			}
		}
	}

	/// <summary>
	/// Builds the advert overlay once; when its timer ends, ADTimeOver shows the menu button that
	/// GetStoryChapterInfoSuccess hid.
	/// </summary>
	protected void GetADTool(){
		if (adController == null) {
			GameObject obj = GameObject.Instantiate (storyADPrefab) as GameObject;
			obj.transform.parent = transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			adController = obj.GetComponent<storyAdController> ();
            adController.timeOverDelegate = ADTimeOver;
		}
	}
	
	/// <summary>
	/// Sets the pull-up threshold to the distance from the visible bottom edge to BLPoint. Example:
	/// BLPoint y -3000, clip height 1136, clip centre 0, scroll 0 gives -3000+568 = -2432, and the
	/// line is set to -2432. It is recomputed every second by SetHeigth while the content grows.
	/// </summary>
	protected void SetRefreshLineValue(){
		if (refreshTool != null && tempStoryChapterInfo != null) {
			float tempValue = BLPoint.transform.localPosition.y+MainScroolView.panel.baseClipRegion.w * 0.5f-MainScroolView.panel.baseClipRegion.y-MainScroolView.transform.localPosition.y;
			refreshTool.SetLineValue (-Mathf.Abs(Mathf.RoundToInt(tempValue)),0);
		}
	}
	
	protected void SetWrapContentMinAndMaxValue(){
		if (tempStoryChapterInfo != null) {
			// An empty floor list gives a maxIndex of -1, so the wrap content has no valid range.
			myUIWrapContent.maxIndex = tempStoryChapterInfo.floorList.Count-1;
			myUIWrapContent.minIndex = 0;
		}

	}

	/// <summary>
	/// The 0.2 s delay lets the tool finish its current state before it is snapped back and
	/// canRefresh is reopened.
	/// </summary>
	protected void SetRefreshValue(){
		Invoke("SetValue",0.2f);
	}
	
	protected void SetValue(){
		refreshTool.MoveBack (false);
		canRefresh = true;
	}
	
	private void SetHeigth(){
		SetRefreshLineValue ();
	}

    /// <summary>
    /// Shows the reward count and centres up to rewardHeadArray.Count avatars in rewardHeadList
    /// slots. The first slot is 4 - ((n+1)/2 - 1). For n=3 it is 3, so slots 3 to 5 are filled. For
    /// n=9 it is 0, so slots 0 to 8 are filled. For n=0 it is 5, so no slot is filled and every
    /// slot is cleared.
    /// </summary>
    private void SetRewardInfo() {
        if (tempStoryChapterInfo != null) {
            rewardNumberLabel.text = ToolScript.GetSampleNumber(tempStoryChapterInfo.rewardNumber) + "人已赏";
            if (tempStoryChapterInfo.rewardNumber > 10) {
                ToolScript.ActiveObj(rewardMoreObj);
            } else {
                ToolScript.DisActiveObj(rewardMoreObj);
            }
            int nowHeadNumber = tempStoryChapterInfo.rewardHeadArray.Count;
            int startIndex = 4 - ((nowHeadNumber+1)/2 - 1);
            // The count label shifts 40 px for each leading empty slot so that it stays beside the
            // first avatar.
            rewardNumberLabel.transform.SetPositionX(startIndex*40);
            for(int i=0,j = rewardHeadList.Count;i<j;i++){
                if (i < startIndex || i >= startIndex + nowHeadNumber) {
                    rewardHeadList[i].SetInfo(false,string.Empty);
                } else {
                    rewardHeadList[i].SetInfo(true, tempStoryChapterInfo.rewardHeadArray[i - startIndex]);
                }
            }
        }
	}
	#endregion
	
	#region 设置UI

	#region 创建直播间UI


    /// <summary>
    /// Along with the banners, it moves the panel's bottom anchor between 118 and 0 so the list
    /// does not run under the lower bar.
    /// </summary>
    public void ShowBanner() {
        if (show) {
            ToolScript.ActiveObj(upBanner.gameObject);
            ToolScript.ActiveObj(downBanner.gameObject);
            MainScroolView.panel.bottomAnchor.absolute = 118;
		} else{
            ToolScript.DisActiveObj(upBanner.gameObject);
            ToolScript.DisActiveObj(downBanner.gameObject);
            MainScroolView.panel.bottomAnchor.absolute = 0;
        }
    }


	public void SetLikeState(){
		if (tempStoryChapterInfo != null) {
			// A likeState of "0" means not liked, shown as a grey icon; any other value shows the
			// liked icon in white. Both the counter's parent sprite and the bottom bar button are
			// updated.
			if (tempStoryChapterInfo.likeState == "0") {
				likeNumberLabel.transform.parent.GetComponent<UISprite>().spriteName = "posts_icon_like0";
				likeNumberLabel.transform.parent.GetComponent<UISprite>().color = new Color32(162,162,162,255);
				
				downLikeButton.spriteName = "posts_icon_like0";
				downLikeButton.color = new Color32(162,162,162,255);
			} else {
				likeNumberLabel.transform.parent.GetComponent<UISprite>().spriteName = "posts_icon_liked";
				likeNumberLabel.transform.parent.GetComponent<UISprite>().color = new Color(1,1,1,1);
				
				downLikeButton.spriteName = "posts_icon_liked";
				downLikeButton.color = new Color(1,1,1,1);
			}
		}
		// Called outside the null check; SetLikeAndShareNumber does its own check.
		SetLikeAndShareNumber ();
	}

	public void SetLikeAndShareNumber(){
		if (tempStoryChapterInfo != null) {
			likeNumberLabel.text = tempStoryChapterInfo.likeNumber;
			shareNumberLabel.text = tempStoryChapterInfo.shareNumber;
		}
	}

	/// <summary>
	/// Navigation arrows are grey when there is no neighbouring chapter id and blue otherwise. This
	/// needs tempStoryChapterInfo to be set, which SetUI makes sure of.
	/// </summary>
	private void SetLastAndNext(){
		if (string.IsNullOrEmpty (tempStoryChapterInfo.afterId)) {
			nextImage.color = new Color32(141,141,141,255);
			nextLabel.color = new Color32(141,141,141,255);
		} else {
			nextImage.color = new Color32(0,125,213,255);
			nextLabel.color = new Color32(0,125,213,255);
		}
		if (string.IsNullOrEmpty (tempStoryChapterInfo.beforeId)) {
			lastImage.color = new Color32(141,141,141,255);
			lastLabel.color = new Color32(141,141,141,255);
		} else {
			lastImage.color = new Color32(0,125,213,255);
			lastLabel.color = new Color32(0,125,213,255);
		}
	}

	/// <summary>
	/// Builds the reading page from tempStoryChapterInfo: header text, stacked strip images, then
	/// the like and reward block, the post carousel and the shop carousel, each placed below the
	/// one before. Finally BLPoint and lineValue are set from the result.
	/// </summary>
	private void SetUI(){
		if (tempStoryChapterInfo != null) {
			show = true;
			ShowBanner();

            rewardTitle.text = ToolScript.GetStoryRewardTitle();

			// Starts a once-per-second refresh of the pull line, only if one is not already
			// running, because the content height changes as images and floors arrive.
			if (!IsInvoking("SetHeigth")) {
				InvokeRepeating("SetHeigth", 0f, 1f);
			}
			titleLabel.text = tempStoryChapterInfo.title;
			chapterNumberLabel.text = "第" + tempStoryChapterInfo.ChapterName + "话";

			SetLastAndNext ();

			talkNumberLabel.text = tempStoryChapterInfo.talkNumber;

			Transform tempTransform = null;
			int allNumber = tempStoryChapterInfo.imageInfo.Count;

			// Total strip height: each image after the first overlaps the one above by 1 px.
			// Heights 1000 and 800 give 1000 + 799 = 1799.
			int tempHeigth = 0;
			for(int i=0;i<allNumber;i++){
				int cellHei = i<tempStoryChapterInfo.heightList.Count?tempStoryChapterInfo.heightList[i]:imageHeigth;

				if (i == 0) {
					tempHeigth+= cellHei;
				} else {
					tempHeigth+= cellHei-1;
				}
			}
			int allHeigth = tempHeigth;

			// Works upward from the bottom to each image's centre, given as a negative y. With
			// 1000 and 800: the last centre is at 1799 - 400 = 1399, then 1399 - (500 + 400 - 1) =
			// 500. So image 0 spans 0 to -1000 and image 1 spans -999 to -1799.
			int alreadyNumber = 0;
			for(int i=allNumber-1;i>=0;i--){
				
				int cellHei = i<tempStoryChapterInfo.heightList.Count?tempStoryChapterInfo.heightList[i]:imageHeigth;
				
				if (i == allNumber-1) {
					tempHeigth-=cellHei/2+alreadyNumber;
				} else {
					tempHeigth-=cellHei/2+alreadyNumber-1;
				}

				tempTransform = CreateChapterImageList(i, tempStoryChapterInfo.imageInfo[i], cellHei ,-tempHeigth);
				alreadyNumber = cellHei/2;
			}
			widgetList [0].GetComponent<UIWidget> ().height = allHeigth;
			// The like and reward block sits 45 px below the bottom of the image strip.
			widgetList [1].transform.SetPositionY (widgetList [0].transform.localPosition.y - widgetList [0].GetComponent<UIWidget> ().height - 45);

			SetLikeState ();
            SetRewardInfo();

			widgetList [4].transform.SetPositionY (widgetList [1].localPosition.y - 300);

			widget4ImageList.Clear();
			if (tempStoryChapterInfo != null && tempStoryChapterInfo.toPostList.Count > 0) {
				widget4PointList.Clear();
				allNumber = tempStoryChapterInfo.toPostList.Count;
				
				for(int i=0;i<allNumber;i++){
					CreateToCard(i, tempStoryChapterInfo.toPostList[i].type,tempStoryChapterInfo.toPostList[i].id,tempStoryChapterInfo.toPostList[i].url );
					
					widget4PointList.Add(CreatePoint(i,widget4PointUIGrid.transform).GetComponent<UISprite>());
				}
				// A single page needs no indicator, so its dot is destroyed. With two or more, the
				// first dot is highlighted and the auto-advance timer is started.
				if (widget4PointList.Count>0) {
					if (widget4PointList.Count == 1) {
						ToolScript.DestoryGameobjectList(widget4PointList[0].gameObject);
						widget4PointList.RemoveAt(0);
					} else {
						OnCenterCallbackWidget4(widget4PointList[0].gameObject);
					}
				}

				
				// Dots are 40 px apart up to 14 of them; beyond that they share 560 px with
				// integer division, so 20 dots give 28 px.
				float tempCellWidth = 40;
				if (widget4PointList.Count > 14) {
					tempCellWidth = 560/widget4PointList.Count;
				} 
				widget4PointUIGrid.cellWidth = tempCellWidth;
				
				// Moves the dot row left by half its span so it is centred. Five dots at 40 px
				// give -80.
				widget4PointUIGrid.transform.SetPositionX (-(tempCellWidth*0.5f) * (widget4PointList.Count - 1));
				widget4UIGrid.repositionNow = true;
				widget4PointUIGrid.repositionNow = true;
			} else {
				// With no posts, the carousel shrinks to 2 px so that later blocks close the gap.
				widgetList [4].GetComponent<UIWidget>().height = 2;
			}

			widget5ImageList.Clear();
			if (tempStoryChapterInfo != null) {
				if (tempStoryChapterInfo.toPostList.Count > 0) {
					// The shop carousel sits 335 px below the post carousel, or 300 px below the
					// like block when there are no posts.
					widgetList [5].transform.SetPositionY (widgetList [4].transform.localPosition.y - 335);
				} else {
					widgetList [5].transform.SetPositionY (widgetList [1].localPosition.y - 300);
				}

				if (tempStoryChapterInfo.toShopList.Count > 0) {
					widget5PointList.Clear();
					allNumber = tempStoryChapterInfo.toShopList.Count;
					
					for(int i=0;i<allNumber;i++){
						CreateToShop(i, tempStoryChapterInfo.toShopList[i].type,tempStoryChapterInfo.toShopList[i].id,tempStoryChapterInfo.toShopList[i].url );
						
						widget5PointList.Add(CreatePoint(i,widget5PointUIGrid.transform).GetComponent<UISprite>());
					}

					if (widget5PointList.Count>0) {
						if (widget5PointList.Count == 1) {
							ToolScript.DestoryGameobjectList(widget5PointList[0].gameObject);
							widget5PointList.RemoveAt(0);
						} else {
							OnCenterCallbackWidget5(widget5PointList[0].gameObject);
						}
					}
					
					float tempCellWidth = 40;
					if (widget5PointList.Count > 14) {
						tempCellWidth = 560/widget5PointList.Count;
					}
					widget5PointUIGrid.cellWidth = tempCellWidth;

					widget5PointUIGrid.transform.SetPositionX (-(tempCellWidth*0.5f) *(widget5PointList.Count - 1));
					
					widget5UIGrid.repositionNow = true;
					widget5PointUIGrid.repositionNow = true;

					widgetList[3].GetComponent<UIAnchor>().pixelOffset = new Vector2(0, 0);
				} else {
					widgetList [5].GetComponent<UIWidget>().height = 2;
				}
			}
			// BLPoint now follows the last block, so both the pull line and lineValue measure to
			// the end of the shop section.
			BLPoint.GetComponent<UIWidget> ().SetAnchor (widgetList [5]);
			
			lineValue = Mathf.Abs(BLPoint.transform.localPosition.y+MainScroolView.panel.baseClipRegion.w * 0.5f-MainScroolView.panel.baseClipRegion.y-MainScroolView.transform.localPosition.y);
		}
	}

	/// <summary>
	/// Adds one strip image at the given centre y. Its two-digit name keeps the table sorted by
	/// index. Its texture is queued for download, and FinishCallback counts its completion. Width
	/// is fixed at 640 and height comes from the chapter data.
	/// </summary>
	private Transform CreateChapterImageList(int i,string url, int cellHei,int nowPosition){
		GameObject obj = GameObject.Instantiate (ChapterImagePrefab) as GameObject;
		obj.transform.parent = widget0UITable.transform;
		obj.transform.localPosition = new Vector3 (0, nowPosition, 0);
		obj.transform.localEulerAngles = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		obj.name = i.ToString("00");
		UIEventListener.Get (obj).onClick = OnClickImage;

		ToolScript.AddTextureToDownloadList (obj.GetComponent<ChapterImageItemController> ().image, url, DownloadImageType.StoryImage, false, FinishCallback);
		obj.GetComponent<ChapterImageItemController> ().needCheckPosition = true;
		obj.GetComponent<ChapterImageItemController> ().tempStoryReadWindowController = this;

		obj.GetComponent<ChapterImageItemController> ().image.width = 640;
		obj.GetComponent<ChapterImageItemController> ().image.height = cellHei;
		
		return obj.transform;
	}

	/// <summary>
	/// Places expression thumbnails three per row, 180 px apart. For example, index 4 lands at
	/// (180, -180). A click opens SaveImage, which reads the index back from the name.
	/// </summary>
	private Transform CreateExpressionList(int i,string url){
		GameObject obj = GameObject.Instantiate (ChapterImagePrefabLittle) as GameObject;
		obj.transform.parent = widget2UIGrid.transform;
		obj.transform.localPosition = new Vector3 (i % 3*180, -180*(i/3), 0);
		obj.transform.localEulerAngles = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		obj.name = i.ToString("00");
		UIEventListener.Get (obj).onClick = SaveImage;

		ToolScript.AddTextureToDownloadList (obj.GetComponent<ChapterImageItemController> ().image, url, DownloadImageType.Expression,false,FinishCallback2);
		
		obj.GetComponent<ChapterImageItemController> ().image.width = 160;
		obj.GetComponent<ChapterImageItemController> ().image.height = 160;
		return obj.transform;
	}
	
	/// <summary>
	/// The plain index is used as the name because OnCenterCallbackWidget4 gets the page number
	/// from the centred object's name.
	/// </summary>
	private void CreateToCard(int i,string type,string id,string url){
		GameObject obj = GameObject.Instantiate (toTargetItem) as GameObject;
		obj.transform.parent = widget4UIGrid.transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localEulerAngles = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		obj.name = i.ToString();

		ImageToTargetItemController tempController = obj.GetComponent<ImageToTargetItemController> ();
		if (tempController != null) {
			tempController.SetInfo(type,id,url,MainScroolView);
		}
		widget4ImageList.Add (obj);
	}

	private void CreateToShop(int i,string type,string id,string url){
		GameObject obj = GameObject.Instantiate (toTargetItem) as GameObject;
		obj.transform.parent = widget5UIGrid.transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localEulerAngles = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		obj.name = i.ToString();
		
		ImageToTargetItemController tempController = obj.GetComponent<ImageToTargetItemController> ();
		if (tempController != null) {
			tempController.SetInfo(type,id,url,MainScroolView);
		}
		widget5ImageList.Add (obj);
	}

	/// <summary>
	/// Dot names follow the same index scheme, so OnCenterCallbackWidget4/5 can be passed a dot
	/// directly, as SetUI does.
	/// </summary>
	private GameObject CreatePoint(int i,Transform theParent){
		GameObject obj = GameObject.Instantiate (toTargetPoint) as GameObject;
		obj.transform.parent = theParent;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localEulerAngles = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		obj.name = i.ToString();
		return obj;
	}

	/// <summary>
	/// Grows the floor pool to min(floorList.Count, 13) objects, creating only what is missing.
	/// With 20 floors and 5 existing, 8 are created. If the pool is already large enough the loop
	/// does not run. Objects are then renamed 0..n-1 so that the alphabetical sort and the wrap see
	/// them in order.
	/// </summary>
	protected void CreateItemList(){
		int tempCreateNumber = 0;
		//本次新出现几个item
		if (tempStoryChapterInfo.floorList.Count > itemMaxNumber) {
			tempCreateNumber = itemMaxNumber;
			myUIWrapContent.enabled = true;
		} else {
			tempCreateNumber = tempStoryChapterInfo.floorList.Count;
			myUIWrapContent.enabled = true;
		}
		//新增了几个Item
		tempCreateNumber -= itemObjList.Count;
		for (int i = 0; i < tempCreateNumber;i++) {
			CreateItem();
		}
		
		int tempAllNumber = itemObjList.Count;
		for (int i = 0; i < tempAllNumber;i++) {
			itemObjList[i].name = i.ToString();
		}
		SetWrapContentMinAndMaxValue();
		myUIWrapContent.SortAlphabetically();
		
		myUIWrapContent.WrapContent();
		SetRefreshLineValue();
	}
	
	protected void CreateItem(){
		GameObject go = GameObject.Instantiate (chapterFloorPrefab) as GameObject;
		go.transform.parent = myUIWrapContent.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localEulerAngles = Vector3.zero;
		go.transform.localScale = Vector3.one;
		// The name and realIndex both take the pool size before the add, so they are the new
		// object's index.
		go.name = itemObjList.Count.ToString();

		UIEventListener.Get (go).onClick = OnClickCardItem;
		go.GetComponent<LoopWidget> ().realIndex = itemObjList.Count;
		go.GetComponent<LoopWidget> ().parentScrollView = MainScroolView;
		go.GetComponent<UIDragScrollView> ().scrollView = MainScroolView;
		
		itemObjList.Add (go);
	}

	/// <summary>
	/// Lists every chapter of the current story in the side panel, in the order of the work's
	/// storySampleInfo ids, each resolved through StoryChapterList.
	/// </summary>
	private void CreateChapterList(){
		Transform tempTransform = null;
		int allNumber = CardDetailInfoManager.sInstance.WorkList[tempStoryChapterInfo.storyId].storySampleInfo.Count;
		for(int i=0;i<allNumber;i++){
			tempTransform = CreateChapter(i,CardDetailInfoManager.sInstance.StoryChapterList[CardDetailInfoManager.sInstance.WorkList[tempStoryChapterInfo.storyId].storySampleInfo[i]]);
		}

	}
	
	private Transform CreateChapter(int i,StoryChapterInfoClass temp){
		GameObject obj = GameObject.Instantiate (chapterListPrefab) as GameObject;
		obj.transform.parent = chapterListUIGrid.transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localEulerAngles = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		// The chapter id becomes the object name, and OnClickGoToChapter reads it back to open
		// that chapter.
		obj.name = temp.id;
		
		UIEventListener.Get (obj).onClick = OnClickGoToChapter;

		obj.GetComponent<ChapterShowItemController> ().SetInfo (temp);
		
		chapterObjList.Add(obj);
		
		chapterListUIGrid.repositionNow = true;
		return obj.transform;
	}
	
	
	/// <summary>
	/// Goes backwards through the pool so that removing an entry does not skip the next one.
	/// Objects whose name index is no longer inside floorList are destroyed, for example after a
	/// reply is deleted, and the rest get their data again.
	/// </summary>
	public void RefreshItem(){
		int minZero = -1;
		int allItemNumber = itemObjList.Count;
		for(int i=allItemNumber-1;i>=0;i--){

			int tempNumber = int.Parse(itemObjList[i].name);
			if(minZero == -1){
				minZero = tempNumber;
			}else if(tempNumber < minZero){
				minZero =  tempNumber;
			}
			
			LoopWidget tempWidget = itemObjList[i].GetComponent<LoopWidget>();
			if(tempNumber < tempStoryChapterInfo.floorList.Count){
				tempWidget.id = tempStoryChapterInfo.floorList[tempNumber].id;
				
				ChapterFloorInfoItemController tempController = itemObjList[i].GetComponent<ChapterFloorInfoItemController> ();
				if (tempController != null) {
					tempController.SetInfo(tempStoryChapterInfo.floorList[tempNumber],tempWidget.id,OnClickDeleteCard);
				}
			} else{
				ToolScript.DestoryGameobjectList(itemObjList[i]);
				itemObjList.Remove(itemObjList[i]);
				myUIWrapContent.RefreshChildren();
			}
		}
		
		//自动排列位置
		ToolScript.SortWidgetList(itemObjList);
	}

	/// <summary>
	/// Runs each 0.1 s tick. When a carousel's countdown reaches zero and it has at least two
	/// pages, it centres the next page, wrapping so that index 3 of 4 goes to 0. Centring fires the
	/// onCenter callback, which resets the countdown, so pages advance about every 3 s or 3.3 s.
	/// </summary>
	private void SetImageChange(){
		widget4NowValue-=maxTimeValue;
		if (widget4NowValue <= 0) {
			if (widget4ImageList.Count > 1) {
				widget4Center.CenterOn(widget4ImageList[(nowWidget4Index+1) % widget4ImageList.Count].transform);
			}
		}
		widget5NowValue-=maxTimeValue;
		if (widget5NowValue <= 0) {
			if (widget5ImageList.Count > 1) {
				widget5Center.CenterOn(widget5ImageList[(nowWidget5Index+1) % widget5ImageList.Count].transform);
			}
		}
	}
	
	#endregion
	#region 通用按钮方法
	public void OnClickBack () {

        WindowManager.sInstance.HideFish();
		WindowManager.sInstance.GoToLastState ();
	}
	
	public void OnClickCardItem(GameObject go){
		
	}
	
	public void OnClickImage(GameObject go){
		// Taps that end a drag of the refresh tool do not toggle the banners.
		if (!refreshTool.nowMove) {
			show = !show;
			ShowBanner ();
		}
	}

	/// <summary>
	/// Opening a neighbour chapter just changes the shown id and enters the reading state again,
	/// and the new instance loads it through FirstLogin.
	/// </summary>
	public void OnClickLast(){
		if (tempStoryChapterInfo != null) {
            if (!string.IsNullOrEmpty(tempStoryChapterInfo.beforeId)) {
                CardDetailInfoManager.sInstance.NowShowStoryChapterInfoId = tempStoryChapterInfo.beforeId;
                WindowManager.sInstance.ChangeState(WindowManagerState.WMS_StoryRead, true);
            } else {
                WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, TipImageType.noMore);
            }
        }
	}

	public void OnClickNext(){
		if (tempStoryChapterInfo != null) {
            if (!string.IsNullOrEmpty(tempStoryChapterInfo.afterId))
            {
                CardDetailInfoManager.sInstance.NowShowStoryChapterInfoId = tempStoryChapterInfo.afterId;
                WindowManager.sInstance.ChangeState(WindowManagerState.WMS_StoryRead, true);
            }
            else {
                WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, TipImageType.noMore);
            }
		}           
	}

	/// <summary>
	/// Opens the side chapter list only when it is not already open, checked by x &gt; -100. The
	/// window slides to -330 while the advert child moves +330 the opposite way. Old rows are
	/// cleared before the server list request, and the back action is pointed at closing the list.
	/// </summary>
	public void OnClickShowChapterList(){

		if (tempStoryChapterInfo != null) {
			if (transform.localPosition.x > -100) {
				transform.SetPositionX(-330);
				
				if(adController!=null){
					adController.transform.SetPositionX(330);
				}

				ToolScript.DestoryGameobjectList(chapterObjList);
				
				ToolScript.DisActiveObj(MenuButton);
				ToolScript.ActiveObj(CloseButton);
				
				show = false;
				ShowBanner();

				GetServerDataControler.GDC.GetRaiseInWord(this.gameObject,tempStoryChapterInfo.storyId);

				CoroutineProvider.sInstance.theBack = OnClickCloseChapterList;
			} 
		}
	}

	/// <summary>
	/// Reverses OnClickShowChapterList: the buttons are swapped back, the window and advert return
	/// to x 0, and back goes to OnClickBack again.
	/// </summary>
	public void OnClickCloseChapterList(){
		ToolScript.DisActiveObj(CloseButton);
        ToolScript.ActiveObj(MenuButton);

		transform.SetPositionX(0);

		if(adController!=null){
			adController.transform.SetPositionX(0);
		}

		CoroutineProvider.sInstance.theBack = OnClickBack;
	}

	public void OnClickGoToMain(){
		if (tempStoryChapterInfo != null) {
			CardDetailInfoManager.sInstance.NowShowStoryInfoId = tempStoryChapterInfo.storyId;
			WindowManager.sInstance.ChangeState(WindowManagerState.WMS_StoryInfo, true);
		}
	}

	public void OnClickGoToChapter(GameObject go){
		CardDetailInfoManager.sInstance.NowShowStoryChapterInfoId = go.name;
		WindowManager.sInstance.ChangeState(WindowManagerState.WMS_StoryRead, true);
	}

	/// <summary>
	/// Visitors get the login prompt. A like is sent only when the chapter is not already liked and
	/// no request is pending, so this button never sends an unlike.
	/// </summary>
	public void OnClickLike(){
		if (tempStoryChapterInfo != null) {
			if (AllTempData.sInstance.isVisitor) {
				WindowManager.sInstance.ShowTip (TipManagerState.WMS_VistorLogin);
			} else {
				if (tempStoryChapterInfo.likeState == "0" && !likeRequest) {
					likeRequest = true;
					GetServerDataControler.GDC.SetLike (this.gameObject, tempStoryChapterInfo.id, tempStoryChapterInfo.storyId, CardType.chains, tempStoryChapterInfo.likeState);
				} 
			}
		}
	}

	public void OnClickShare(){
		if (tempStoryChapterInfo != null) {
			string tempRead = tempStoryChapterInfo.readNumber;
			string tempLike = tempStoryChapterInfo.likeNumber;
			
			// Passes the share data as a positional string list, with the chapter id, image path,
			// combined title, author, like and read summary, and story id; ShareSuccessForThree
			// reports a completed share.
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_Share,new List<string>{"s",tempStoryChapterInfo.id,"share/w/"+tempStoryChapterInfo.id+".jpg",tempStoryChapterInfo.storyTitle+" "+tempStoryChapterInfo.title,tempStoryChapterInfo.authorName,ToolScript.GetShareLikeAndReadInfo(tempRead,tempLike),tempStoryChapterInfo.storyId},ShareSuccessForThree);
		}
	}

	public void OnClickSendGold(){
		if (AllTempData.sInstance.isVisitor) {
			WindowManager.sInstance.ShowTip (TipManagerState.WMS_VistorLogin);
		} else {
			if (tempStoryChapterInfo != null) {
				// Rewarding one's own chapter is refused with a tip; otherwise the reward dialog
				// opens and RewardSuccessCallback refreshes the counts.
				if (tempStoryChapterInfo.authorId == MyUserInfoManager.sInstance.uuId) {
					WindowManager.sInstance.ShowTip (TipManagerState.WMS_Center,new List<string>{"不乖哦~居然想自攻自受~这样的交易是不被允许的~"});
				} else {
					WindowManager.sInstance.ShowTip (TipManagerState.WMS_Reward,RewardSuccessCallback);
				}
			}
		}
	}
	
	public void SaveImage(GameObject go){
		if (tempStoryChapterInfo != null) {
			// The index comes from the digits in the clicked thumbnail's name, set by
			// CreateExpressionList.
			AllTempData.sInstance.ShowImageIndex =int.Parse(ToolScript.GetNumberString(go.name));
			AllTempData.sInstance.ShowImageArray = tempStoryChapterInfo.expressionList;
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_BigImage);
		}
	}

	public void OnClickSendCard(){
		if (AllTempData.sInstance.isVisitor) {
			WindowManager.sInstance.ShowTip (TipManagerState.WMS_VistorLogin);
		} else {
			if (tempStoryChapterInfo != null && !string.IsNullOrEmpty (tempStoryChapterInfo.pId)) {
			}
		}
	}
	#endregion
	#region 话Item按钮
	public void OnClickGotoTalk(){
		if (tempStoryChapterInfo != null) {
			// Opens the chapter's linked post by building a minimal sample card that carries only
			// pId.
			CardSampleInfoClass tempSampleCardInfo = new CardSampleInfoClass();
			tempSampleCardInfo.sId = tempStoryChapterInfo.pId;
			CardDetailInfoManager.sInstance.tempSampleCard = tempSampleCardInfo;
			WindowManager.sInstance.ChangeState (WindowManagerState.WMS_CardShow, true);
		}
	}

	public void OnClickDeleteCard(List<string> info){
		if (tempStoryChapterInfo != null) {
			// info[0] is used as the reply id for the delete request; DeleteReplySuccess or
			// DeleteReplyFail answers.
			GetServerDataControler.GDC.DeleteChapterReplay(this.gameObject,info[0],tempStoryChapterInfo.id);
		}
	}
	#endregion
	#endregion

	#region 事件监听
	
	/// <summary>
	/// Called when a post page is centred, or by SetUI with the first dot. The index comes from the
	/// object's name. Out-of-range indices are ignored. Otherwise the matching dot is shown at full
	/// alpha and the others at half, and the auto-advance countdown restarts.
	/// </summary>
	public void OnCenterCallbackWidget4(GameObject go){
		int number = ToolScript.GetImageWOrH (go.name,0);
		if (number < widget4PointList.Count) {
			for(int i=0;i<widget4PointList.Count;i++){
				if (i == number) {
					widget4PointList[i].alpha = 1;
				} else {
					widget4PointList[i].alpha = 0.5f;
				}
			}
			nowWidget4Index = number;
			widget4NowValue = widget4MaxValue;
		}
	}

	public void OnCenterCallbackWidget5(GameObject go){
		int number = ToolScript.GetImageWOrH (go.name,0);
		if (number < widget5PointList.Count) {
			for(int i=0;i<widget5PointList.Count;i++){
				if (i == number) {
					widget5PointList[i].alpha = 1;
				} else {
					widget5PointList[i].alpha = 0.5f;
				}
			}
			nowWidget5Index = number;
			widget5NowValue = widget5MaxValue;
		}
	}

	private int nowWidget4Index;
	private int nowWidget5Index;

	public void ADTimeOver(){
		ToolScript.ActiveObj(MenuButton);
	}
	#endregion

	#region 特殊方法
	/// <summary>
	/// Swipe detection on the first touch: the start y is stored when the touch begins. Moving the
	/// finger down by more than 10 px from it shows the banners, and moving up by more than 10 px
	/// hides them.
	/// </summary>
	private void OnMoving(){
		if (Input.touchCount > 0) {
			if(Input.GetTouch(0).phase == TouchPhase.Began){
				oldYValue = Input.GetTouch(0).position.y;
				newYValue = Input.GetTouch(0).position.y;
			}else if(Input.GetTouch(0).phase == TouchPhase.Moved){
				newYValue = Input.GetTouch(0).position.y;
				if (oldYValue > Input.GetTouch(0).position.y + 10) {
					show = true;
					ShowBanner ();
				} else if(oldYValue < Input.GetTouch(0).position.y - 10){
					show = false;
					ShowBanner ();
				}
			}
		}
		if (Input.touchCount > 0) {
			if(Input.GetTouch(0).phase == TouchPhase.Began){
				oldYValue = Input.GetTouch(0).position.y;
				newYValue = Input.GetTouch(0).position.y;
			}else if(Input.GetTouch(0).phase == TouchPhase.Moved){
				newYValue = Input.GetTouch(0).position.y;
				if (oldYValue > Input.GetTouch(0).position.y + 10) {
					show = true;
					ShowBanner ();
				} else if(oldYValue < Input.GetTouch(0).position.y - 10){
					show = false;
					ShowBanner ();
				}
			}
		}
	}

	/// <summary>
	/// Counts finished strip downloads. The advert slider gets the loaded fraction, so 3 of 12
	/// gives 0.25. When the count equals imageInfo.Count, loodOver turns on the swipe handling in
	/// LateUpdate.
	/// </summary>
	public void FinishCallback(){
		nowLoadImageNumber++;
		if (nowLoadImageNumber == tempStoryChapterInfo.imageInfo.Count) {
			loodOver = true;
			if(adController!=null){
				adController.setSlider((float)nowLoadImageNumber / (float)tempStoryChapterInfo.imageInfo.Count);
			}
		} else {
			if(adController!=null){
				adController.setSlider((float)nowLoadImageNumber / (float)tempStoryChapterInfo.imageInfo.Count);
			}
		}
	}

	public void FinishCallback2(){
	}

	private void RefAllUITable(){
	}
	#endregion

    #region ReflashCard
    /// <summary>
    /// realIndex can be negative when the wrap runs backwards, so its absolute value is used.
    /// Indices outside floorList are only logged and leave the object as it was; valid ones rename
    /// it with four digits and bind that floor's data.
    /// </summary>
    public void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
		int tempRealIndex = Mathf.Abs(realIndex);
		if (tempRealIndex < 0 || tempRealIndex >= tempStoryChapterInfo.floorList.Count) {
            LoopWidget tempWidget = go.GetComponent<LoopWidget>();
			Debug.Log(realIndex.ToString());
		} else {

			go.name = tempRealIndex.ToString("0000");
			LoopWidget tempWidget = go.GetComponent<LoopWidget>();
			tempWidget.id = tempStoryChapterInfo.floorList[tempRealIndex].id;

			ChapterFloorInfoItemController tempController = go.GetComponent<ChapterFloorInfoItemController>();
			if (tempController != null)
			{
				tempController.SetInfo(tempStoryChapterInfo.floorList[tempRealIndex], tempWidget.id, OnClickDeleteCard);
			}
		}
	}

	public void NewsCallback(){
		refreshTool.MoveBack (false);
	}
	
	/// <summary>
	/// Pull-up handler: requests the next floor page only when canRefresh is open and closes it
	/// until SetRefreshValue reopens it. With no chapter loaded it just re-arms.
	/// </summary>
	public void MoreOldsCallback(){
        if (canRefresh) {
            canRefresh = false;
            if (tempStoryChapterInfo != null) {
                GetServerDataControler.GDC.GetStoryChapterFloorInfo(this.gameObject, tempStoryChapterInfo);            
			} else {
				SetRefreshValue ();
			}
		}

	}

	/// <summary>
	/// After floors arrive, the floor block's height is set to the size of all floors plus 60 px
	/// and BLPoint is re-anchored to it. A full pool only needs new index bounds and a new line; a
	/// smaller pool grows first.
	/// </summary>
	private void LoadMoreOldsFinished(){
		//显示单帖界面的高度
		widgetList [3].GetComponent<UIWidget> ().height = ToolScript.GetAllSize (tempStoryChapterInfo.floorList)+60;
		BLPoint.GetComponent<UIWidget> ().SetAnchor (widgetList [3]);

		if (itemObjList.Count >= itemMaxNumber) {
			SetWrapContentMinAndMaxValue();
			SetRefreshLineValue();
		} else {
			CreateItemList();
		}
	}

	/// <summary>
	/// Builds a comma-separated batch of up to 8 card ids not yet fetched, starting at
	/// cardTable.Count. With 20 ids and 8 loaded it sends ids 8 to 15; with 10 ids and 8 loaded it
	/// sends 2. An empty batch finishes the load locally with no request.
	/// </summary>
	private void GetCardListInfo(){
		int tempStartValue = 0;
		int tempLastValue = tempStoryChapterInfo.cardTable.Count;
		if (tempStoryChapterInfo.cardIdList.Count-tempStoryChapterInfo.cardTable.Count>8) {
			tempStartValue = 8;
		} else {
			tempStartValue = tempStoryChapterInfo.cardIdList.Count-tempStoryChapterInfo.cardTable.Count;
		}
		string result = string.Empty;
		for(int i=0;i<tempStartValue;i++){
			result+=tempStoryChapterInfo.cardIdList[tempLastValue+i];
			if (i != tempStartValue - 1) {
				result+=",";
			}
		}
		if (result == string.Empty) {
            LoadMoreOldsFinished();
            SetRefreshValue ();
		} else {
			GetServerDataControler.GDC.GetAboutCardInfo(this.gameObject,result,tempStoryChapterInfo.id);
		}
	}

    public void GetStoryChapterInfoSuccess()
    {
        // The reply is read from the shared cache by the same id that FirstLogin requested.
        tempStoryChapterInfo = CardDetailInfoManager.sInstance.StoryChapterList[CardDetailInfoManager.sInstance.NowShowStoryChapterInfoId];

        ToolScript.ActiveObj(MenuButton);
        if (tempStoryChapterInfo != null)
        {
            // adState "1" hides the menu button and shows the advert overlay until its timer calls
            // ADTimeOver.
            if (tempStoryChapterInfo.adState == "1")
            {
                ToolScript.DisActiveObj(MenuButton);
                GetADTool();
                if(adController!=null){
                    adController.SetInfo(tempStoryChapterInfo.targetADId);
                }
            }
            else if (tempStoryChapterInfo.adState == "2")
            { 
            }
            BoxOpenManager.SetActiveItemState("6", tempStoryChapterInfo.id);
        }

		//本地存历史
		if (AllTempData.sInstance.storyReadHistory.Contains (tempStoryChapterInfo.storyId)) {
			AllTempData.sInstance.storyReadHistory[tempStoryChapterInfo.storyId] = tempStoryChapterInfo.id;
			AllTempData.sInstance.SaveData();
		} else {
			AllTempData.sInstance.storyReadHistory.Add (tempStoryChapterInfo.storyId,tempStoryChapterInfo.id);
			AllTempData.sInstance.SaveData();
		}

        // Layout is built before the refresh tool is re-armed, so the first pull line is measured
        // on the finished page.
        SetUI();
        SetRefreshValue ();
        WindowManager.sInstance.HideFish();
    }

    public void GetStoryChapterInfoFail()
    {
        SetRefreshValue ();
        WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, TipImageType.error);
        WindowManager.sInstance.HideFish();
    }

	public void GetStoryCardIdListSuccess(){
		GetCardListInfo ();

		CardListTitle.text = "本话热帖（" + tempStoryChapterInfo.cardCountNumber.ToString() + "）";
		ToolScript.ActiveObj (CardListTitle.gameObject);

		WindowManager.sInstance.HideFish();
	}

	public void NoMoreInfo(){
		refreshTool.ShowNoMore();
		SetRefreshValue ();
		WindowManager.sInstance.HideFish();
	}

	public void GetStoryCardIdListFail(){
		// If the pool is still empty but some cards are cached, those are shown anyway.
		if (itemObjList.Count==0 && tempStoryChapterInfo.cardTable.Count != 0) {
			GetCardListInfo ();
			SetRefreshValue ();
		} else {
			SetRefreshValue ();
		}
		if (tempStoryChapterInfo.cardTable.Count == 0) {
			ToolScript.DisActiveObj(CardListTitle.gameObject);
		} else {
			CardListTitle.text = "本话热帖（" + tempStoryChapterInfo.cardCountNumber.ToString() + "）";
			ToolScript.ActiveObj (CardListTitle.gameObject);
		}

		GuideManager.CheckGuid (true);
		
		refreshTool.ShowNoMore();
		WindowManager.sInstance.HideFish();
	} 
	
	public void GetFloorInfoSuccess(){
		// The section title reads comments when floors exist and is hidden when there are none.
		GuideManager.CheckGuid (true);
		if (tempStoryChapterInfo.floorList.Count == 0) {
			ToolScript.DisActiveObj(CardListTitle.gameObject);
		} else {
			CardListTitle.text = "评论吐槽";
			ToolScript.ActiveObj (CardListTitle.gameObject);
		}
		talkNumberLabel.text = tempStoryChapterInfo.talkNumber;
		LoadMoreOldsFinished ();
		SetRefreshValue ();
		WindowManager.sInstance.HideFish();
	}
	
	public void GetFloorInfoNoMore(){
		refreshTool.ShowNoMore();
		SetRefreshValue ();
		WindowManager.sInstance.HideFish();
	}
	
	public void GetFloorInfoFail(){
		if (itemObjList.Count == 0 && tempStoryChapterInfo.floorList.Count != 0) {
			GetCardListInfo ();
			SetRefreshValue ();
		} else {
			SetRefreshValue ();
		}
		if (tempStoryChapterInfo.floorList.Count == 0) {
			ToolScript.DisActiveObj(CardListTitle.gameObject);
		} else {
			CardListTitle.text = "评论吐槽";
			ToolScript.ActiveObj (CardListTitle.gameObject);
		}

		GuideManager.CheckGuid (true);
		
		refreshTool.ShowNoMore();
		SetRefreshValue ();
		WindowManager.sInstance.HideFish();
	}
	
	public void GetAboutCardInfoSuccess(){
		LoadMoreOldsFinished ();
		SetRefreshValue ();
		WindowManager.sInstance.HideFish();
	}
	
	public void GetAboutCardInfoFail(){
		SetRefreshValue ();
		WindowManager.sInstance.HideFish();
	}
	
	public void GetChapterListSuccess(){
		CreateChapterList ();
		WindowManager.sInstance.HideFish();	
	}
	
	public void GetChapterListFail(){
		WindowManager.sInstance.ShowTip (TipManagerState.WMS_Center,TipImageType.error);
		WindowManager.sInstance.HideFish();
	}

	
	/// <summary>
	/// Switches the stored like state and changes the number string by one. A new like also shows a
	/// tip and passes box state "4" with the chapter id. likeRequest is cleared so the button works
	/// again.
	/// </summary>
	public void LikeSuccess(){
		if (tempStoryChapterInfo.likeState == "0") {
			tempStoryChapterInfo.likeState = "1";
			tempStoryChapterInfo.likeNumber = (int.Parse (tempStoryChapterInfo.likeNumber) + 1).ToString ();
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center,TipImageType.likeSuccess);

            if (tempStoryChapterInfo != null) {
                BoxOpenManager.SetActiveItemState("4", tempStoryChapterInfo.id);
            }
		} else {
			tempStoryChapterInfo.likeState = "0";
			tempStoryChapterInfo.likeNumber = (int.Parse (tempStoryChapterInfo.likeNumber) - 1).ToString ();
		}
		SetLikeState ();
		likeRequest = false;
		WindowManager.sInstance.HideFish();
	}
	
	public void LikeFail(){
		likeRequest = false;
		WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center,TipImageType.error);
		WindowManager.sInstance.HideFish();
	}
	
	/// <summary>
	/// Called by the share dialog with the platform name, and reports the share with type "7";
	/// ShareReceived raises the local share count when the server confirms.
	/// </summary>
	public void ShareSuccessForThree(string Platform){
		if (tempStoryChapterInfo != null) {
			GetServerDataControler.GDC.Share (gameObject, 7.ToString (), Platform, tempStoryChapterInfo.id, tempStoryChapterInfo.storyId);
		}
	}
	
	public void ShareReceived(){
		tempStoryChapterInfo.shareNumber = (int.Parse (tempStoryChapterInfo.shareNumber) + 1).ToString ();
		SetLikeAndShareNumber ();
	}

	[ContextMenu("ref")]
	public void SendCallback(string info){
		if (info == "0") {
			MoreOldsCallback();
		} else {
			MoreOldsCallback();
		}
	}

	/// <summary>
	/// After a reply is deleted, surplus pool objects are dropped, the wrap bounds shrink, and the
	/// floor block height and BLPoint anchor are recomputed the same way as in
	/// LoadMoreOldsFinished.
	/// </summary>
	public void DeleteReplySuccess(){
		RefreshItem();
		SetWrapContentMinAndMaxValue ();

		widgetList [3].GetComponent<UIWidget> ().height = ToolScript.GetAllSize (tempStoryChapterInfo.floorList)+60;
		BLPoint.GetComponent<UIWidget> ().SetAnchor (widgetList [3]);

		SetRefreshValue ();

		WindowManager.sInstance.HideFish();
	}

	public void DeleteReplyFail(){
		WindowManager.sInstance.HideFish();
		WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center,TipImageType.error);
	}

	/// <summary>
	/// Only the user's first reward on this chapter (iWasRewardIndex 0) changes the local data. It
	/// raises the count, records the user's position, and puts their avatar first. At 10 or more
	/// avatars the one at index 9 is removed, so 9 plus the new one goes back to 9. Box state "1"
	/// is passed with the author id.
	/// </summary>
	public void RewardSuccessCallback(){
		if (tempStoryChapterInfo != null) {
			if(tempStoryChapterInfo.iWasRewardIndex==0){
				tempStoryChapterInfo.rewardNumber++;
				tempStoryChapterInfo.iWasRewardIndex = tempStoryChapterInfo.rewardNumber;
				tempStoryChapterInfo.rewardHeadArray.Insert(0,MyUserInfoManager.sInstance.headUrl);
				if(tempStoryChapterInfo.rewardHeadArray.Count >= 10){
					tempStoryChapterInfo.rewardHeadArray.RemoveAt(9);
				}
			}
            BoxOpenManager.SetActiveItemState("1", tempStoryChapterInfo.authorId);
		}
		SetRewardInfo ();
	}
	#endregion
}
