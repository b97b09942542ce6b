/*
 * Runs a recommendation screen with three image carousels (ad, office, story) that turn on their
 * own, each with page dots, plus three fixed "hot" entries and a scrolling list of recommended
 * cards built from a small pool of reused items, with refresh and load-more. On start it either
 * requests hot and card data from GetServerDataControler or, when the recommend card sample list
 * is already filled, builds everything from the data the managers hold. FixedUpdate ticks the
 * carousels in 0.1 s steps; each carousel's center callback lights its dots, records the centered
 * index and restarts its countdown. GetHotInfoSuccess and GetRecommendCardInfoSuccess rebuild the
 * carousels and the item pool, and clicks switch WindowManager states chosen by card type or by a
 * hot entry's openType. canRefresh is cleared whenever a request is sent from the refresh
 * callbacks, so a second refresh waits until it is true again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RecommendWindowController : LoopAndRefreshBase
{
    public GameObject imagePrefab;
    public GameObject pointPrefab;

    public UIGrid adParent;
    public UIGrid adPointParent;
    public UICenterOnChild adCenter;

    public UIGrid officeParent;
    public UIGrid officePointParent;
    public UICenterOnChild officeCenter;
    public UILabel officeTitleLabel;

    public UIGrid storyParent;
    public UIGrid storyPointParent;
    public UICenterOnChild storyCenter;
    public UILabel storyTitleLabel;
    public UILabel storyNumberLabel;

    public UITexture hotAuthorTexture;
    public UITexture hotSetTexture;
    public UITexture hotNewsTexture;
    public UILabel hotAuthorLabel;
    public UILabel hotSetLabel;
    public UILabel hotNewsLabel;

    /// <summary>
    /// Textures created for each carousel, in the same order as the matching RecommendHotManager
    /// list, so a list position equals the number stored in the image's name.
    /// </summary>
    List<UITexture> adImage = new List<UITexture>();
    List<UITexture> officeImage = new List<UITexture>();
    List<UITexture> storyImage = new List<UITexture>();

    /// <summary>
    /// Index of the image each carousel last centered on, set by the center callbacks and used to
    /// pick the next image to turn to.
    /// </summary>
    int nowADIndex;
    int nowOfficeIndex;
    int nowStoryIndex;

    /// <summary>
    /// Page-dot sprites, one per carousel image; the centered one gets alpha 1 and the rest 0.5.
    /// </summary>
    List<UISprite> adPointList = new List<UISprite>();
    List<UISprite> officePointList = new List<UISprite>();
    List<UISprite> storyPointList = new List<UISprite>();

    /// <summary>
    /// While true, the next center callback for that carousel adds extra delay, so office and story
    /// do not turn at the same rhythm as the ad carousel at first; NewsCallback sets them true
    /// again.
    /// </summary>
    bool officeFirst = true;
    bool storyFirst = true;

    /// <summary>
    /// Seconds each carousel stays on an image before turning; different values keep the three
    /// carousels out of step.
    /// </summary>
    float adMaxValue = 3.0f;
    float officeMaxValue = 3.3f;
    float storyMaxValue = 3.7f;

    /// <summary>
    /// Countdowns in seconds until each carousel turns; SetImageChange lowers them and the center
    /// callbacks reset them.
    /// </summary>
    float adNowValue;
    float officeNowValue;
    float storyNowValue;

    /// <summary>
    /// Tick length for the carousel timer; tempTimeValue counts down to the next tick.
    /// </summary>
    float maxTimeValue = 0.1f;
    float tempTimeValue;

    // Use this for initialization
    void Start()
    {
        // Keep at most 8 pooled list items, 4 to a page; CreateItemList and LoadMoreOldsFinished
        // compare against itemMaxNumber.
        itemMaxNumber = 8;
        singlePageMaxNumber = 4;

        mFirst = true;

        // Wrapping stays off until CreateItemList decides whether the pool must wrap.
        myUIWrapContent.enabled = false;
        SetWrapContentMinAndMaxValue();

        myUIWrapContent.onInitializeItem = OnInitializeItem;

        adCenter.onCenter = ADOnCenterCallback;
        officeCenter.onCenter = OfficeOnCenterCallback;
        storyCenter.onCenter = StoryOnCenterCallback;

        GetRefreshTool();
        refreshTool.NewsCallback = NewsCallback;
        refreshTool.MoreOldsCallback = MoreOldsCallback;
        refreshTool.SetBaseInfo(myUIScrollView);

        GetMainMenu();

        // Blocks pull-to-refresh requests until canRefresh is set true again.
        canRefresh = false;

        FirstLogin();
        GuideManager.CheckGuid();
    }

    // Update is called once per frame
    void Update()
    {



    }

    /// <summary>
    /// Counts real time down in 0.1 s ticks and calls SetImageChange once per tick, so each
    /// countdown loses exactly maxTimeValue per call.
    /// </summary>
    void FixedUpdate()
    {
        tempTimeValue -= Time.deltaTime;
        if (tempTimeValue <= 0)
        {
            tempTimeValue = maxTimeValue;
            SetImageChange();		
        }
    }

    void OnEnable()
    {
        // Resets nowMove so item clicks are not ignored when the window is shown again.
        if (refreshTool != null)
            refreshTool.nowMove = false;
        CoroutineProvider.sInstance.RunBackground();
    }

    void OnDisable()
    {
        if (refreshTool != null)
            refreshTool.StopRefresh();
        // Lets the next showing of the window send a refresh request.
        canRefresh = true;
        ToolScript.CleanMemery();
    }

    public override void FirstLogin()
    {
        // An empty cached recommend list means nothing is loaded yet, so both hot and card data
        // are requested; otherwise the window is rebuilt from cached data, with "0" handled as a
        // new-list load.
        if (CardSampleInfoManager.sInstance.RecommendCardSampleList.Count == 0)
        {
            GetServerDataControler.GDC.GetRecommendHot(gameObject);
            GetServerDataControler.GDC.GetRecommendCardList(gameObject);
        }
        else
        {
            SetHotInfo();
            GetRecommendCardInfoSuccess("0");
        }
    }

    protected override void SetRefreshLineValue()
    {
        if (refreshTool != null)
        {
            // Places the refresh line from the total item size and the clip height; for example a
            // total of 3000 with a clip height of 1600 gives -(3000 - 5 - 1600 + 911) = -2306.
            refreshTool.SetLineValue(-Mathf.RoundToInt(ToolScript.GetAllSize(CardSampleInfoManager.sInstance.RecommendCardSampleList) - 5 - myUIScrollView.panel.baseClipRegion.w + 911), 0);
        }
    }

    protected override void SetWrapContentMinAndMaxValue()
    {
        // Real indices run from 0 to count-1; with an empty list maxIndex becomes -1.
        myUIWrapContent.maxIndex = CardSampleInfoManager.sInstance.RecommendCardSampleList.Count-1;
        myUIWrapContent.minIndex = 0;
    }

    /// <summary>
    /// When a carousel's countdown reaches zero it centers on the next image, wrapping round: with
    /// 3 images and index 2, (2 + 1) % 3 = 0. The countdown is restarted only by the center
    /// callback, and carousels with one image or none never turn.
    /// </summary>
    void SetImageChange()
    {
        adNowValue -= maxTimeValue;
        if (adNowValue <= 0)
        {
            if (adImage.Count > 1)
                adCenter.CenterOn(adImage[(nowADIndex + 1) % adImage.Count].transform);
        }

        officeNowValue -= maxTimeValue;
        if (officeNowValue <= 0)
        {
            if (officeImage.Count > 1)
                officeCenter.CenterOn(officeImage[(nowOfficeIndex + 1) % officeImage.Count].transform);
        }

        storyNowValue -= maxTimeValue;
        if (storyNowValue <= 0)
        {
            if (storyImage.Count > 1)
                storyCenter.CenterOn(storyImage[(nowStoryIndex + 1) % storyImage.Count].transform);
        }
    }

    /// <summary>
    /// Destroys and rebuilds all three carousels and their dots from the RecommendHotManager lists,
    /// then fills the three hot textures and labels; called on the hot-data reply and on cached
    /// start.
    /// </summary>
    void SetHotInfo()
    {
        adImage = ToolScript.DestoryGameobjectList(adImage);
        adPointList = ToolScript.DestoryGameobjectList(adPointList);

        // Image names are their list positions ("0", "1", ...); the click and center handlers
        // parse them back to index the manager lists.
        for (int i = 0, imax = RecommendHotManager.adList.Count; i < imax; i++)
        {
            adImage.Add(CreateImage(i.ToString(), adParent.transform, "0", RecommendHotManager.adList[i].url));
            adImage[i].width = 560;
            adImage[i].height = 315;
            adPointList.Add(CreatePoint(i.ToString(), adPointParent.transform));
        }
        // Grids lay out the new children on their next update.
        adParent.repositionNow = true;
        adPointParent.repositionNow = true;

        if (adImage.Count > 0)
            adCenter.CenterOn(adImage[0].transform);

        //office

        officeImage = ToolScript.DestoryGameobjectList(officeImage);
        officePointList = ToolScript.DestoryGameobjectList(officePointList);

        for (int i = 0, imax = RecommendHotManager.officeList.Count; i < imax; i++)
        {
            officeImage.Add(CreateImage(i.ToString(), officeParent.transform, "1", RecommendHotManager.officeList[i].url));
            officeImage[i].width = 270;
            officeImage[i].height = 230;
            officePointList.Add(CreatePoint(i.ToString(), officePointParent.transform));
        }
        officeParent.repositionNow = true;
        officePointParent.repositionNow = true;

        if (officeImage.Count > 0)
            officeCenter.CenterOn(officeImage[0].transform);

        //story
        
        storyImage = ToolScript.DestoryGameobjectList(storyImage);
        storyPointList = ToolScript.DestoryGameobjectList(storyPointList);

        for (int i = 0, imax = RecommendHotManager.storyList.Count; i < imax; i++)
        {
            storyImage.Add(CreateImage(i.ToString(), storyParent.transform, "2", RecommendHotManager.storyList[i].url));
            storyImage[i].width = 270;
            storyImage[i].height = 230;
            storyPointList.Add(CreatePoint(i.ToString(), storyPointParent.transform));
        }
        storyParent.repositionNow = true;
        storyPointParent.repositionNow = true;
        if (storyImage.Count > 0)
            storyCenter.CenterOn(storyImage[0].transform);

        //hot

        if (!string.IsNullOrEmpty(RecommendHotManager.author.url))
        {
            ToolScript.AddTextureToDownloadList(hotAuthorTexture, RecommendHotManager.author.url, DownloadImageType.Thumbnail);
        }
        hotAuthorLabel.text = RecommendHotManager.author.text;

        if (!string.IsNullOrEmpty(RecommendHotManager.set.url))
        {
            ToolScript.AddTextureToDownloadList(hotSetTexture, RecommendHotManager.set.url, DownloadImageType.Thumbnail);
        }
        hotSetLabel.text = RecommendHotManager.set.text;

        if (!string.IsNullOrEmpty(RecommendHotManager.news.url))
        {
            ToolScript.AddTextureToDownloadList(hotNewsTexture, RecommendHotManager.news.url, DownloadImageType.Thumbnail);
        }
        hotNewsLabel.text = RecommendHotManager.news.text;
    }

    /// <summary>
    /// Builds one carousel image under parent, named so the handlers can parse its index; type "0",
    /// "1" or "2" picks the ad, office or story click handler, and any other type adds no click
    /// handler. The texture is queued for download as a thumbnail.
    /// </summary>
    UITexture CreateImage(string name, Transform parent, string type,string url)
    {
        GameObject obj = (GameObject)Instantiate(imagePrefab);
        obj.transform.parent = parent;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localEulerAngles = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        obj.name = name;
        if (type == "0")
        {
            UIEventListener.Get(obj).onClick = OnClickAD;
        }
        else if (type == "1")
        {
            UIEventListener.Get(obj).onClick = OnClickOffice;
        }
        else if (type == "2")
        {
            UIEventListener.Get(obj).onClick = OnClickStory;
        }

        UITexture texture = obj.GetComponent<UITexture>();
        
        ToolScript.AddTextureToDownloadList(texture, url, DownloadImageType.Thumbnail);
        return texture;
    }

    UISprite CreatePoint(string name, Transform parent)
    {
        GameObject obj = (GameObject)Instantiate(pointPrefab);
        obj.transform.parent = parent;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localEulerAngles = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        obj.name = name;
        return obj.GetComponent<UISprite>();
    }

    /// <summary>
    /// Makes the pool hold min(sample count, itemMaxNumber) items, creating only the missing ones:
    /// 20 samples with 3 existing items creates 5 more. Surplus items are never removed here.
    /// </summary>
    protected override void CreateItemList(bool needResetPosition)
    {
        int createNumber = 0;

        // Wrapping is needed only when there are more samples than pooled items; otherwise
        // CheckDownPushState decides.
        if (CardSampleInfoManager.sInstance.RecommendCardSampleList.Count > itemMaxNumber)
        {
            createNumber = itemMaxNumber;
            myUIWrapContent.enabled = true;
        }
        else
        {
            createNumber = CardSampleInfoManager.sInstance.RecommendCardSampleList.Count;
            myUIWrapContent.enabled = CheckDownPushState();
        }

        createNumber -= itemObjList.Count;

        for (int i = 0; i < createNumber; i++)
        {
            CreateItem();
        }

        // Renames items 0..n-1 so SortAlphabetically orders them by index; this holds while names
        // are single digits, as with itemMaxNumber 8.
        createNumber = itemObjList.Count;

        for (int i = 0; i < createNumber; i++)
        {
            itemObjList[i].name = i.ToString();
        }
        
        SetWrapContentMinAndMaxValue();
        myUIWrapContent.SortAlphabetically();
        myUIWrapContent.WrapContent();
        SetRefreshLineValue();
        CheckDownPushState();
        if (needResetPosition)
            myUIScrollView.ResetPositionZero();
    }

    /// <summary>
    /// New items take their pool position as both name and realIndex, and register with the scroll
    /// view.
    /// </summary>
    protected override void CreateItem()
    {
        GameObject obj = (GameObject)Instantiate(itemPrefab);
        obj.transform.parent = myUIWrapContent.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localEulerAngles = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        obj.name = itemObjList.Count.ToString();
        UIEventListener.Get(obj).onClick = OnClickItem;
        obj.GetComponent<LoopWidget>().realIndex = itemObjList.Count;
        obj.GetComponent<LoopWidget>().parentScrollView = myUIScrollView;
        itemObjList.Add(obj);
    }

    /// <summary>
    /// Opens the card behind a list item by looking up its sample by the LoopWidget id set in
    /// OnInitializeItem.
    /// </summary>
    public virtual void OnClickItem(GameObject go)
    {
        // Clicks are ignored while the refresh tool reports movement, so a drag does not open a
        // card.
        if (refreshTool.nowMove)
            return;
        CardDetailInfoManager.sInstance.tempSampleCard = CardSampleInfoManager.sInstance.RecommendCardSampleListOwnedCardId(go.GetComponent<LoopWidget>().id);

        // Ad cards only count the click, report the read and open the item's ad URL; they never
        // reach the type switch.
        if (CardDetailInfoManager.sInstance.tempSampleCard != null && CardDetailInfoManager.sInstance.tempSampleCard.isAD)
        {
            if (go.GetComponent<CardSampleInfoItemController>() != null)
            {
                AndroidAndIos.sInstance.UmengEventAnyly("4", "点击广告次数");
                string url = go.GetComponent<CardSampleInfoItemController>().openAdUrl;
                GetServerDataControler.GDC.ReadADCount(gameObject, url);
                ToolScript.OpenURL(url);
            }
            return;
        }

        if (CardDetailInfoManager.sInstance.tempSampleCard != null)
        {
            // Picks the target window from the card type; types not listed do nothing.
            switch (CardDetailInfoManager.sInstance.tempSampleCard.type)
            {
                case CardType.theme:
                case CardType.candidates:
                case CardType.relation:
                case CardType.top:
                case CardType.kolTalk:
                case CardType.vote:
                case CardType.video:
                case CardType.storyIntroduce:
                case CardType.oneByOneCard:
                    WindowManager.sInstance.ChangeState(WindowManagerState.WMS_CardShow);
                    break;
                case CardType.crowdfunding:
                    WindowManager.sInstance.ChangeState(WindowManagerState.WMS_Crowdfunding);
                    break;
                case CardType.collect:
                    WindowManager.sInstance.ChangeState(WindowManagerState.WMS_Candidates);
                    break;
                // Chain and serial cards open the story reader at the card's sId.
                case CardType.chains:
                case CardType.serials:
                    CardDetailInfoManager.sInstance.NowShowStoryChapterInfoId = CardDetailInfoManager.sInstance.tempSampleCard.sId;
                    WindowManager.sInstance.ChangeState(WindowManagerState.WMS_StoryRead);
                    break;
                case CardType.buy:
                    WindowManager.sInstance.ChangeState(WindowManagerState.WMS_BuyCardShow);
                    break;
                case CardType.storeCard:
                    WindowManager.sInstance.ChangeState(WindowManagerState.WMS_ShowStoreGoodsInfo);
                    break;
                default:
                    break;
            }
        }
    }

    public void OnClickRecommendButton()
    {

    }

    public void OnClickCareButton()
    {
        WindowManager.sInstance.ChangeState(WindowManagerState.WMS_Care);
    }

    public void OnClickSearchButton()
    {
        WindowManager.sInstance.ChangeState(WindowManagerState.WMS_Search);
    }

    public void OnClickHistory()
    {
        WindowManager.sInstance.ChangeState(WindowManagerState.WMS_Recommend);
    }

    public void OnClickWorld()
    {
        WindowManager.sInstance.ChangeState(WindowManagerState.WMS_World1);
    }

    public void OnClickMe()
    {
        WindowManager.sInstance.ChangeState(WindowManagerState.WMS_UserInfo);
    }

    public void OnClickGame()
    {
    }

    public void OnClickForum()
    {
        // Visitors get a login tip instead of the forum.
        if (AllTempData.sInstance.isVisitor)
            WindowManager.sInstance.ShowTip(TipManagerState.WMS_VistorLogin);
        else
            WindowManager.sInstance.ChangeState(WindowManagerState.WMS_BBS);
    }

    //hotad
    public void OnClickAD(GameObject go)
    {
        // Index comes from the image name; the bound check skips clicks once the list has shrunk
        // below that index.
        int index = int.Parse(go.name);
        if (index < RecommendHotManager.adList.Count)
        {
            RecommendHotInfoClass info = RecommendHotManager.adList[index];
            // Each hot section reports the read with its own code and the entry's reBackinfo
            // before jumping.
            GetServerDataControler.GDC.SendRecommendHotReadState(gameObject, "0", info.reBackinfo);

            ClickJumpSet(info);
        }
    }

    public void OnClickOffice(GameObject go)
    {
        int index = int.Parse(go.name);
        if (index < RecommendHotManager.officeList.Count)
        {
            RecommendHotInfoClass info = RecommendHotManager.officeList[index];
            GetServerDataControler.GDC.SendRecommendHotReadState(gameObject, "4", info.reBackinfo);

            ClickJumpSet(info);
        }
    }

    /// <summary>
    /// Story entries skip openType and always open the story reader at the entry's id.
    /// </summary>
    public void OnClickStory(GameObject go)
    {
        int index = int.Parse(go.name);
        if (index < RecommendHotManager.storyList.Count)
        {
            RecommendHotInfoClass info = RecommendHotManager.storyList[index];
            GetServerDataControler.GDC.SendRecommendHotReadState(gameObject, "5", info.reBackinfo);

            CardDetailInfoManager.sInstance.NowShowStoryChapterInfoId = info.id;

            WindowManager.sInstance.ChangeState(WindowManagerState.WMS_StoryRead);            
        }
    }

    /// <summary>
    /// The read report is sent even when the id is empty; only an id other than string.Empty opens
    /// a card.
    /// </summary>
    public void OnClickHotAuthor()
    {
        GetServerDataControler.GDC.SendRecommendHotReadState(gameObject, "1", RecommendHotManager.author.reBackinfo);

        if (RecommendHotManager.author.id != string.Empty)
        {
            CardSampleInfoClass _sample = new CardSampleInfoClass();
            _sample.sId = RecommendHotManager.author.id;
            CardDetailInfoManager.sInstance.tempSampleCard = _sample;
            WindowManager.sInstance.ChangeState(WindowManagerState.WMS_CardShow);
        }

    }

    public void OnClickHotSet()
    {
        GetServerDataControler.GDC.SendRecommendHotReadState(gameObject, "2", RecommendHotManager.set.reBackinfo);
        if (RecommendHotManager.set.id != string.Empty)
        {
            CardSampleInfoClass _sample = new CardSampleInfoClass();
            _sample.sId = RecommendHotManager.set.id;
            CardDetailInfoManager.sInstance.tempSampleCard = _sample;
            WindowManager.sInstance.ChangeState(WindowManagerState.WMS_CardShow);
        }
    }

    public void OnClickHotNews()
    {
        GetServerDataControler.GDC.SendRecommendHotReadState(gameObject, "3", RecommendHotManager.news.reBackinfo);
        if (RecommendHotManager.news.id != string.Empty)
        {
            CardSampleInfoClass _sample = new CardSampleInfoClass();
            _sample.sId = RecommendHotManager.news.id;
            CardDetailInfoManager.sInstance.tempSampleCard = _sample;
            WindowManager.sInstance.ChangeState(WindowManagerState.WMS_CardShow);
        }
    }

    /// <summary>
    /// Routes by openType: "0" counts and opens openValue as a URL; "1", "3", "7" and "8" open
    /// card, candidates, buy and store views for a sample with that id; "2" and "6" open a story
    /// chapter or story info. Types "1" to "9" do nothing when openValue is empty, and unknown
    /// types are ignored.
    /// </summary>
    void ClickJumpSet(RecommendHotInfoClass info)
    {
        switch (info.openType)
        {
            case "0":
                GetServerDataControler.GDC.ReadADCount(gameObject, info.openValue);
                ToolScript.OpenURL(info.openValue);
                break;
            case "1":
                if (!string.IsNullOrEmpty(info.openValue))
                {
                    CardSampleInfoClass _sample = new CardSampleInfoClass();
                    _sample.sId = info.openValue;
                    CardDetailInfoManager.sInstance.tempSampleCard = _sample;
                    WindowManager.sInstance.ChangeState(WindowManagerState.WMS_CardShow);
                }
                break;
            case "2":
                if (!string.IsNullOrEmpty(info.openValue))
                {
                    CardDetailInfoManager.sInstance.NowShowStoryChapterInfoId = info.openValue;
                    WindowManager.sInstance.ChangeState(WindowManagerState.WMS_StoryRead);
                }
                break;
            case "3":
                if (!string.IsNullOrEmpty(info.openValue))
                {
                    CardSampleInfoClass _sample = new CardSampleInfoClass();
                    _sample.sId = info.openValue;
                    CardDetailInfoManager.sInstance.tempSampleCard = _sample;
                    WindowManager.sInstance.ChangeState(WindowManagerState.WMS_Candidates);
                }
                break;
            case "4":
                if (!string.IsNullOrEmpty(info.openValue))
                {
                    // "4" and "5" open another user's profile as a normal or kol user; the current
                    // user's own uuId opens nothing.
                    if (info.openValue != MyUserInfoManager.sInstance.uuId)
                    {
                        OtherUserInfoManager.sInstance.tempNowShowUserInfo = Factory.CreateAuthorInfo(info.openValue, string.Empty, string.Empty, string.Empty, string.Empty, UserType.normal,string.Empty,string.Empty,string.Empty);
                        WindowManager.sInstance.ChangeState(WindowManagerState.WMS_NormalUserInfo);
                    }
                }
                break;
            case "5":
                if (!string.IsNullOrEmpty(info.openValue))
                {
                    if (info.openValue != MyUserInfoManager.sInstance.uuId)
                    {
                        OtherUserInfoManager.sInstance.tempNowShowUserInfo = Factory.CreateAuthorInfo(info.openValue, string.Empty, string.Empty, string.Empty, string.Empty, UserType.kol,string.Empty,string.Empty,string.Empty);
                        WindowManager.sInstance.ChangeState(WindowManagerState.WMS_AuthorUserInfo);
                    }
                }
                break;
            case "6":
                if (!string.IsNullOrEmpty(info.openValue))
                {
                    CardDetailInfoManager.sInstance.NowShowStoryInfoId = info.openValue;
                    WindowManager.sInstance.ChangeState(WindowManagerState.WMS_StoryInfo);
                }
                break;
            case "7":
                if (!string.IsNullOrEmpty(info.openValue))
                {
                    CardSampleInfoClass _sample = new CardSampleInfoClass();
                    _sample.sId = info.openValue;
                    CardDetailInfoManager.sInstance.tempSampleCard = _sample;
                    WindowManager.sInstance.ChangeState(WindowManagerState.WMS_BuyCardShow);
                }
                break;
            case "8":
                if (!string.IsNullOrEmpty(info.openValue))
                {
                    CardSampleInfoClass _sample = new CardSampleInfoClass();
                    _sample.sId = info.openValue;
                    CardDetailInfoManager.sInstance.tempSampleCard = _sample;
                    WindowManager.sInstance.ChangeState(WindowManagerState.WMS_ShowStoreGoodsInfo);
                }
                break;
            // "9" opens an activity by id, but visitors only get the login tip.
            case "9":
                if (!string.IsNullOrEmpty(info.openValue))
                {
                    if (AllTempData.sInstance.isVisitor)
                        WindowManager.sInstance.ShowTip(TipManagerState.WMS_VistorLogin);
                    else
                    {
                        NowActiveManager.nowShowId = info.openValue;
                        WindowManager.sInstance.ChangeState(WindowManagerState.WMS_Active);
                    }
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Fills a pooled item for a real index from the wrap content.
    /// </summary>
    public override void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Negative real indices map to their absolute value: -3 shows sample 3.
        int index = Mathf.Abs(realIndex);

        // Out-of-range indices only log and leave the item as it was.
        if (index < 0 || index >= CardSampleInfoManager.sInstance.RecommendCardSampleList.Count)
        {
            Debug.Log(realIndex);
            return;
        }

        // The item takes the real index as its name and the sample id as its widget id, which
        // OnClickItem uses for lookup.
        go.name = realIndex.ToString();
        LoopWidget widget = go.GetComponent<LoopWidget>();
        widget.id = CardSampleInfoManager.sInstance.RecommendCardSampleList[index].id;
        go.GetComponent<CardSampleInfoItemController>().SetInfo(CardSampleInfoManager.sInstance.RecommendCardSampleList[index], widget.id, true);
    }

    /// <summary>
    /// Lights the dot for the centered ad image, dims the rest, and restarts the 3.0 s countdown;
    /// names outside the dot range change nothing.
    /// </summary>
    public void ADOnCenterCallback(GameObject centeredObject)
    {
        int index = int.Parse(centeredObject.name);
        if (index < adPointList.Count)
        {
            for (int i = 0, imax = adPointList.Count; i < imax; i++)
            {
                if (i == index)
                {
                    adPointList[i].alpha = 1;
                }
                else
                {
                    adPointList[i].alpha = 0.5f;
                }
            }
            nowADIndex = index;
            adNowValue = adMaxValue;
        }
    }
    /// <summary>
    /// Shows the centered office entry's title and updates its dots and countdown like the ad
    /// carousel.
    /// </summary>
    public void OfficeOnCenterCallback(GameObject centeredObject)
    {
        int index = int.Parse(centeredObject.name);

        if (index < RecommendHotManager.officeList.Count)
        {
            RecommendHotInfoClass info = RecommendHotManager.officeList[index];
            officeTitleLabel.text = info.text;
        }

        if (index < officePointList.Count)
        {
            for (int i = 0, imax = officePointList.Count; i < imax; i++)
            {
                if (i == index)
                {
                    officePointList[i].alpha = 1;
                }
                else
                {
                    officePointList[i].alpha = 0.5f;
                }
            }
            nowOfficeIndex = index;
            officeNowValue = officeMaxValue;

            // The first centering after a build or refresh waits 3.3 + 1.0 = 4.3 s.
            if (officeFirst)
            {
                officeFirst = false;
                officeNowValue += 1.0f;
            }
        }
    }
    /// <summary>
    /// Shows the centered story's title in 《》 and its number, then updates dots and countdown.
    /// </summary>
    public void StoryOnCenterCallback(GameObject centeredObject)
    {
        int index = int.Parse(centeredObject.name);

        if (index < RecommendHotManager.storyList.Count)
        {
            RecommendHotInfoClass info = RecommendHotManager.storyList[index];
            storyTitleLabel.text = "《" + info.text + "》";
            storyNumberLabel.text = info.number;
        }

        if (index < storyPointList.Count)
        {
            for (int i = 0, imax = storyPointList.Count; i < imax; i++)
            {
                if (i == index)
                {
                    storyPointList[i].alpha = 1;
                }
                else
                {
                    storyPointList[i].alpha = 0.5f;
                }
            }
            nowStoryIndex = index;
            storyNowValue = storyMaxValue;

            // The first centering waits 3.7 + 2.0 = 5.7 s.
            if (storyFirst)
            {
                storyFirst = false;
                storyNowValue += 2.0f;
            }
        }
    }


    /// <summary>
    /// Pull-to-refresh: clears cached samples and re-requests hot and card data; ignored while
    /// canRefresh is false.
    /// </summary>
    public override void NewsCallback()
    {
        if (canRefresh)
        {
            canRefresh = false;
            CardSampleInfoManager.sInstance.RecommendCardSampleList.Clear();

            // Restores the longer first delay for the rebuilt carousels.
            officeFirst = true;
            storyFirst = true;

            GetServerDataControler.GDC.GetRecommendHot(gameObject);
            GetServerDataControler.GDC.GetRecommendCardList(gameObject);
        }
    }

    /// <summary>
    /// Load-more requests only further card data; the carousels are not touched.
    /// </summary>
    public override void MoreOldsCallback()
    {
        if (canRefresh)
        {
            canRefresh = false;
            GetServerDataControler.GDC.GetRecommendCardList(gameObject);
        }
    }

    public override void LoadNewsFinished()
    {
        CreateItemList(true);
    }

    /// <summary>
    /// A full pool is reused by wrapping, so only the index range and refresh line need updating; a
    /// smaller pool gets the missing items, resetting scroll position only on the first call.
    /// </summary>
    public override void LoadMoreOldsFinished()
    {
        if (itemObjList.Count >= itemMaxNumber)
        {
            SetWrapContentMinAndMaxValue();
            SetRefreshLineValue();
        }
        else
        {
            CreateItemList(mFirst);
            mFirst = false;
        }
    }

    /// <summary>
    /// state is split on the shared separator: first field "0" rebuilds the list as new data;
    /// otherwise it is a load-more, and a second field of "0" shows the no-more marker. Non-"0"
    /// states must carry a second field.
    /// </summary>
    public void GetRecommendCardInfoSuccess(string state)
    {

        string[] stateArr = state.Split(AllTempData.sInstance.Separator);
        if (stateArr[0] == "0")
        {
            ToolScript.DestoryGameobjectList(itemObjList);
            LoadNewsFinished();
            refreshTool.CloseMore();
        }
        else
        {
            LoadMoreOldsFinished();
            if (stateArr[1] == "0")
            {
                refreshTool.ShowNoMore();
            }
            else
            {
                refreshTool.ShowOwnMore();
            }
        }

        SetRefreshValue();
        WindowManager.sInstance.HideFish();
    }

    /// <summary>
    /// A failed load shows the no-more marker and hides the loading indicator.
    /// </summary>
    public void GetRecommendCardInfoFail()
    {
        refreshTool.ShowNoMore();
        SetRefreshValue();
        WindowManager.sInstance.HideFish();
    }


    /// <summary>
    /// Rebuilds the carousels and hot entries from the RecommendHotManager data.
    /// </summary>
    public void GetHotInfoSuccess()
    {
        SetHotInfo();
    }

    public void GetHotInfoFail()
    {

    }
}
