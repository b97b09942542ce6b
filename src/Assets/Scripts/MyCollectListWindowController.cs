/*
 * Shows the current user's collected cards in a scrolling list that reuses a small pool of item
 * objects, and lets each card be collected or uncollected. Start sets the pool size and the
 * refresh-tool hooks, then FirstLogin clears the shared MyUserInfoManager collectList and asks the
 * server for it. The Success, NoMore and Fail methods each finish a request: they build or extend
 * the pool, update the refresh state and hide the loading indicator. OnInitializeItem fills
 * whichever pooled object scrolls into view with the collectList entry for its index. itemObjList
 * holds the pooled objects.
 */
using UnityEngine;

public class MyCollectListWindowController : MyCardListWindowController
{
    public MyCollectListWindowController() { }
    private void Start()
    {
        // At most 8 item objects are ever created; longer lists are shown by wrapping these 8 over
        // the data.
        itemMaxNumber = 8;
        singlePageMaxNumber = 4;
        // mFirst lets only the first loaded page reset the scroll position; LoadMoreOldsFinished
        // passes it once and then clears it.
        mFirst = true;
        // Wrapping stays off until CreateItemList finds more entries than the pool holds, or
        // CheckDownPushState returns true.
        myUIWrapContent.enabled = false;
        myUIWrapContent.onInitializeItem = OnInitializeItem;
        GetRefreshTool();
        refreshTool.NewsCallback = NewsCallback;
        refreshTool.MoreOldsCallback = MoreOldsCallback;
        refreshTool.SetBaseInfo(myUIScrollView, true, false);
        FirstLogin();
    }
    private void Update()
    {

    }
    private void OnEnable()
    {
        // While this window is enabled, the shared back action calls OnClickBackButton.
        WindowManager.sInstance.HideFish();
        CoroutineProvider.sInstance.theBack = OnClickBackButton;
    }
    private void OnDisable()
    {
        ToolScript.CleanMemery();
    }
    public override void FirstLogin()
    {
        WindowManager.sInstance.ShowFish();
        // The list is emptied first so the fetch fills it from nothing rather than adding to stale
        // entries.
        MyUserInfoManager.sInstance.collectList.Clear();
        GetServerDataControler.GDC.GetCollectList(gameObject);
    }
    protected void SetRefreshLineValue()
    {
        if (refreshTool != null)
        {
            // The value is the negated, rounded result of ToolScript.GetAllSize for the list,
            // minus 5 and minus the panel's clip height. For example, 700 and a clip of 400 give
            // -(700 - 5 - 400) = -295.
            refreshTool.SetLineValue(-Mathf.RoundToInt(ToolScript.GetAllSize(MyUserInfoManager.sInstance.collectList) - 5 - myUIScrollView.panel.baseClipRegion.w));
        }
    }
    protected override void SetWrapContentMinAndMaxValue()
    {
        // An empty list gives a range of 0 to -1.
        myUIWrapContent.maxIndex = MyUserInfoManager.sInstance.collectList.Count - 1;
        myUIWrapContent.minIndex = 0;
    }
    protected override void CreateItemList(bool needResetPosition)
    {
        // The count label shows CollectNumber, not the number of loaded entries.
        CountNumberLabel.text = "(" + MyUserInfoManager.sInstance.CollectNumber.ToString() + ")";
        int newNumber = 0;
        // This picks the pool size. With 12 entries, 8 objects are made and wrapping is on. With 3
        // entries, 3 objects are made and wrapping follows CheckDownPushState.
        if (MyUserInfoManager.sInstance.collectList.Count > itemMaxNumber)
        {
            newNumber = this.itemMaxNumber;
            myUIWrapContent.enabled = true;
        }
        else
        {
            newNumber = MyUserInfoManager.sInstance.collectList.Count;
            if (CheckDownPushState() == true)
            {
                myUIWrapContent.enabled = true;
            }
            else
            {
                myUIWrapContent.enabled = false;
            }
        }
        if (newNumber == 0)
        {
            WindowManager.sInstance.ShowTip(TipManagerState.WMS_Guide);
        }
        // Only the shortfall is created. If the pool is already larger, the difference is
        // negative, the loop is skipped and nothing is removed.
        newNumber -= itemObjList.Count;
        for (int i = 0; i < newNumber; ++i)
        {
            this.CreateItem();
        }
        // Each object is renamed to its index. Names stay single digits (at most 8 objects), so
        // SortAlphabetically puts them in numeric order before WrapContent lays them out.
        newNumber = itemObjList.Count;
        for (int i = 0; i < newNumber; ++i)
        {
            itemObjList[i].name = i.ToString();

        }
        // The index range is set before wrapping so WrapContent only asks for entries that exist.
        this.SetWrapContentMinAndMaxValue();
        myUIWrapContent.SortAlphabetically();
        myUIWrapContent.WrapContent();
        this.SetRefreshLineValue();
        CheckDownPushState();
        if (needResetPosition == true)
        {
            // ResetThePosition is called by name one second later, so renaming that method
            // silently breaks this call.
            Invoke("ResetThePosition", 1.0f);
        }
    }
    private void ResetThePosition()
    {
        myUIScrollView.ResetPositionZero();
        return;    
    }
    protected override void CreateItem()
    {
        // Each new object is parented to the wrap content with a zeroed local transform. Its
        // realIndex equals its position in itemObjList, and its collect toggle reports to
        // OnClickCollectCard.
        GameObject newItem = Instantiate(itemPrefab) as GameObject;
        newItem.transform.parent = myUIWrapContent.transform;
        newItem.transform.localPosition = Vector3.zero;
        newItem.transform.localEulerAngles = Vector3.zero;
        newItem.transform.localScale = Vector3.one;
        newItem.name = itemObjList.Count.ToString();
        UIEventListener.Get(newItem).onClick = OnClickItem;
        newItem.GetComponent<LoopWidget>().realIndex = itemObjList.Count;
        newItem.GetComponent<LoopWidget>().parentScrollView = myUIScrollView;
        itemObjList.Add(newItem);
        newItem.GetComponent<CardSampleInfoItemController>().ShowCollect();
        newItem.GetComponent<CardSampleInfoItemController>().collectCallBack = OnClickCollectCard;
    }
    public void OnClickItem(GameObject go)
    {
        // The card is looked up by the LoopWidget id that OnInitializeItem set. If nothing is
        // found, the click does nothing.
        CardDetailInfoManager.sInstance.tempSampleCard = MyUserInfoManager.sInstance.CollectListCollectCardId(go.GetComponent<LoopWidget>().id);
        if (CardDetailInfoManager.sInstance.tempSampleCard == null)
        {
            return;
        }
        // The card type picks the window to open. For example, chains and serials both open the
        // story reader, and types not listed do nothing.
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
                WindowManager.sInstance.ChangeState(WindowManagerState.WMS_CardShow, true);
                break;
            case CardType.crowdfunding:
                WindowManager.sInstance.ChangeState(WindowManagerState.WMS_Crowdfunding, true);
                break;
            case CardType.collect:
                WindowManager.sInstance.ChangeState(WindowManagerState.WMS_Candidates, true);
                break;
            case CardType.chains:
            case CardType.serials:
                WindowManager.sInstance.ChangeState(WindowManagerState.WMS_StoryRead, true);
                break;
            case CardType.buy:
                WindowManager.sInstance.ChangeState(WindowManagerState.WMS_BuyCardShow, true);
                break;
            case CardType.storeCard:
                WindowManager.sInstance.ChangeState(WindowManagerState.WMS_ShowStoreGoodsInfo, true);
                break;
            default:
                break;
        }
    }
    public void OnClickBackButton()
    {
        WindowManager.sInstance.HideFish();
        MyUserInfoManager.sInstance.collectionList.Clear();
        MyUserInfoManager.sInstance.cardList.Clear();
        WindowManager.sInstance.ChangeState(WindowManagerState.WMS_UserInfo, true);
    }
    public void OnClickCollectCard(CardSampleInfoClass temp)
    {
        // A collectState of "0" sends a collect request; any other value sends a delete request
        // that also carries temp.id. Collect-type cards pass string.Empty in place of their
        // userId.
        if (temp.collectState == "0")
        {
            if (temp.type == CardType.collect)
            {
                GetServerDataControler.GDC.CollectCard(gameObject, string.Empty, temp.sId, ((int)temp.type).ToString());
            }
            else
            {
                GetServerDataControler.GDC.CollectCard(gameObject, temp.userId, temp.sId, ((int)temp.type).ToString());
            }
        }
        else
        {
            if (temp.type == CardType.collect)
            {
                GetServerDataControler.GDC.DeleteCollectCard(gameObject, string.Empty, temp.sId, ((int)temp.type).ToString(), temp.id);
            }
            else
            {
                GetServerDataControler.GDC.DeleteCollectCard(gameObject, temp.userId, temp.sId, ((int)temp.type).ToString(), temp.id);
            }
        }
    }
    public void OnClickMyCard()
    {
        WindowManager.sInstance.ChangeState(WindowManagerState.WMS_MyCardList, true);
    }
    public override void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Abs maps a realIndex of -3 to entry 3. Indices past the end of the list are logged, and
        // the object is left as it was.
        int newIndex = Mathf.Abs(realIndex);
        if (newIndex < 0 || newIndex >= MyUserInfoManager.sInstance.collectList.Count)
        {
            Debug.Log(realIndex);
            return;
        }
        go.name = newIndex.ToString();
        LoopWidget loopWidget = go.GetComponent<LoopWidget>();
        // The entry id is stored on the object so clicks can find the card later.
        loopWidget.id = MyUserInfoManager.sInstance.collectList[newIndex].id;
        go.GetComponent<CardSampleInfoItemController>().SetInfo(MyUserInfoManager.sInstance.collectList[newIndex], loopWidget.id, true);
        go.GetComponent<CardSampleInfoItemController>().RefreshCollect();
    }
    /// <summary>
    /// Pulling for newer items only moves the refresh tool back; no reload is requested.
    /// </summary>
    public override void NewsCallback()
    {
        refreshTool.MoveBack();
    }
    public override void MoreOldsCallback()
    {
        // canRefresh blocks a second fetch while one is already pending.
        if (canRefresh == true)
        {
            canRefresh = false;
            GetServerDataControler.GDC.GetCollectList(gameObject);
        }
    }
    public override void LoadMoreOldsFinished()
    {
        // Once the pool is full, new data only widens the index range and the refresh line; the
        // new entries appear through OnInitializeItem as the user scrolls.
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
        refreshTool.MoveBack();
    }
    public void GetMyCollectListSuccess()
    {
        LoadMoreOldsFinished();
        SetRefreshValue();
        WindowManager.sInstance.HideFish();
    }
    public void NoMoreInfo()
    {
        refreshTool.ShowNoMore();
        SetRefreshValue();
        WindowManager.sInstance.HideFish();
    }
    public void GetMyCollectListFail()
    {
        SetRefreshValue();
        WindowManager.sInstance.HideFish();
        WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, TipImageType.error);
    }
    /// <summary>
    /// Every pooled item redraws its collect marker. collectList itself is not changed here.
    /// </summary>
    public void DeleteCollectListSuccess()
    {
        for (int i = 0, imax = itemObjList.Count; i < imax; ++i)
        {
            itemObjList[i].GetComponent<CardSampleInfoItemController>().RefreshCollect();
        }
        WindowManager.sInstance.HideFish();
    }
    public void DeleteCollectListFail()
    {
        WindowManager.sInstance.HideFish();
        WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, TipImageType.error);
    }
    public void CollectCardSuccess(string id)
    {
        // Only the first entry whose sId matches is marked as "1"; then every pooled item redraws
        // its marker.
        for (int i = 0, imax = MyUserInfoManager.sInstance.collectList.Count; i < imax; ++i)
        {
            if (MyUserInfoManager.sInstance.collectList[i].sId == id)
            {
                MyUserInfoManager.sInstance.collectList[i].collectState = "1";
                break;
            }
        }
        for (int i = 0, imax = itemObjList.Count; i < imax; ++i)
        {
            itemObjList[i].GetComponent<CardSampleInfoItemController>().RefreshCollect();
        }
        WindowManager.sInstance.HideFish();
    }
    public void CollectCardFail()
    {
        WindowManager.sInstance.HideFish();
        WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, TipImageType.error);
    }
}
