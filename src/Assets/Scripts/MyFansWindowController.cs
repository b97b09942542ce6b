/*
 * Shows the followers of the user held in OtherUserInfoManager.tempNowShowUserInfo, in a scrolling
 * list that reuses a pool of up to 15 item objects, each with a follow button. Start copies that
 * user into tempAuthor, because opening a follower's page replaces tempNowShowUserInfo. OnEnable
 * uses this copy to put the shown user back when the window is enabled again. Server replies
 * arrive in GetFansListDataSuccess, which either rebuilds the list ("0") or extends it. The
 * success and follow handlers then copy the loaded lists back into tempAuthor so a later restore
 * keeps them.
 */
using UnityEngine;

public class MyFansWindowController : LoopAndRefreshBase
{
    public UILabel CountNumberLabel;
    public UILabel TitleLabel;
    private AuthorUserInfo tempAuthor;
    public MyFansWindowController() { }
    private void Start()
    {
        itemMaxNumber = 15;
        singlePageMaxNumber = 9;
        mFirst = true;
        myUIWrapContent.enabled = false;
        myUIWrapContent.onInitializeItem = OnInitializeItem;
        GetRefreshTool();
        refreshTool.NewsCallback = NewsCallback;
        refreshTool.MoreOldsCallback = MoreOldsCallback;
        refreshTool.SetBaseInfo(myUIScrollView);
        // tempAuthor is a copy of the user shown when the window started; OnEnable restores from
        // it.
        tempAuthor = Factory.CreateAuthorInfo(OtherUserInfoManager.sInstance.tempNowShowUserInfo);
        SetTitle();
        FirstLogin();
    }
    private void Update()
    {
    }
    private void OnEnable()
    {
        if(tempAuthor != null)
        {
            // If the copy is the current user, the user is rebuilt from MyUserInfoManager instead
            // of the copy, so the user's own data is current.
            if (tempAuthor.uuId == MyUserInfoManager.sInstance.uuId)
            {
                OtherUserInfoManager.sInstance.tempNowShowUserInfo = Factory.CreateAuthorInfo(MyUserInfoManager.sInstance);
            }
            else
            {
                OtherUserInfoManager.sInstance.tempNowShowUserInfo = Factory.CreateAuthorInfo(tempAuthor);
            }
        }
        WindowManager.sInstance.HideFish();
        CoroutineProvider.sInstance.theBack = OnClickBackButton;
    }
    private void OnDisable()
    {
        ToolScript.CleanMemery();
        // Pending state is reset on disable so the window can fetch again the next time it opens.
        canRefresh = true;
        if (refreshTool != null)
        {
            refreshTool.StopRefresh();
        }
    }
    public override void FirstLogin()
    {
        WindowManager.sInstance.ShowFish();
        // The fans list is emptied so the first fetch starts from an empty list.
        OtherUserInfoManager.sInstance.tempNowShowUserInfo.fansList.Clear();
        GetServerDataControler.GDC.GetMyFansList(gameObject);
        
    }
    protected override void SetRefreshLineValue()
    {
        if (refreshTool != null && OtherUserInfoManager.sInstance.tempNowShowUserInfo != null)
        {
            // The line value is the negated, rounded difference between ToolScript.GetAllSize of
            // the fans list and the clip height. For example, 900 and 600 give -300.
            refreshTool.SetLineValue(-Mathf.RoundToInt(ToolScript.GetAllSize(OtherUserInfoManager.sInstance.tempNowShowUserInfo.fansList) - myUIScrollView.panel.baseClipRegion.w));
        }
    }
    protected override void SetWrapContentMinAndMaxValue()
    {
        myUIWrapContent.maxIndex = OtherUserInfoManager.sInstance.tempNowShowUserInfo.fansList.Count - 1;
        myUIWrapContent.minIndex = 0;
    }
    private void SetTitle()
    {
        CountNumberLabel.text = ToolScript.GetFansUserNumber(OtherUserInfoManager.sInstance.tempNowShowUserInfo);
        TitleLabel.text = ToolScript.GetFansTitleNumber(OtherUserInfoManager.sInstance.tempNowShowUserInfo);
    }
    protected override void CreateItemList(bool needResetPosition)
    {
        int newNumber = 0;
        if (OtherUserInfoManager.sInstance.tempNowShowUserInfo.fansList.Count > itemMaxNumber)
        {
            newNumber = this.itemMaxNumber;
            myUIWrapContent.enabled = true;
        }
        else
        {
            newNumber = OtherUserInfoManager.sInstance.tempNowShowUserInfo.fansList.Count;
            if (CheckDownPushState() == true)
            {
                myUIWrapContent.enabled = true;
            }
            else
            {
                myUIWrapContent.enabled = false;
            }
        }
        // The guide tip appears only when the user's own fans list is empty; an empty list of
        // another user shows nothing.
        if (newNumber == 0 && OtherUserInfoManager.sInstance.tempNowShowUserInfo.uuId == MyUserInfoManager.sInstance.uuId)
        {
            WindowManager.sInstance.ShowTip(TipManagerState.WMS_Guide);
        }
        // Only missing objects are created; a larger pool is kept as it is.
        newNumber -= itemObjList.Count;
        for (int i = 0; i < newNumber; ++i)
        {
            this.CreateItem();
        }
        newNumber = itemObjList.Count;
        for (int i = 0; i < newNumber; ++i)
        {
            itemObjList[i].name = i.ToString();

        }
        this.SetWrapContentMinAndMaxValue();
        myUIWrapContent.SortAlphabetically();
        myUIWrapContent.WrapContent();
        this.SetRefreshLineValue();
        CheckDownPushState();
        if (needResetPosition == true)
        {
            // Unlike the delayed reset in the collect list, the position is reset at once here.
            myUIScrollView.ResetPositionZero();
        }
    }
    protected override void CreateItem()
    {
        GameObject newItem = Instantiate(itemPrefab) as GameObject;
        newItem.transform.parent = myUIWrapContent.transform;
        newItem.transform.localPosition = Vector3.zero;
        newItem.transform.localEulerAngles = Vector3.zero;
        newItem.transform.localScale = Vector3.one;
        newItem.name = itemObjList.Count.ToString();
        UIEventListener.Get(newItem).onClick = OnClickItem;
        // The button is found by the child name "followButton", so renaming that child in the
        // prefab breaks this hook.
        UIEventListener.Get(newItem.transform.FindChild("followButton").gameObject).onClick = OnClickFollow;
        newItem.GetComponent<LoopWidget>().realIndex = itemObjList.Count;
        newItem.GetComponent<LoopWidget>().parentScrollView = myUIScrollView;
        itemObjList.Add(newItem);
    }
    public virtual void OnClickItem(GameObject go)
    {
        // Clicking oneself does nothing. Any other click replaces tempNowShowUserInfo, and only
        // normal and kol users open a page.
        if (go.GetComponent<UserSampleInfoItemController>().tempUserBaseInfo.uuId == MyUserInfoManager.sInstance.uuId)
        {
            return;
        }
        OtherUserInfoManager.sInstance.tempNowShowUserInfo = go.GetComponent<UserSampleInfoItemController>().tempUserBaseInfo;

        if (go.GetComponent<UserSampleInfoItemController>().tempUserBaseInfo.userType == UserType.normal)
        {
            WindowManager.sInstance.ChangeState(WindowManagerState.WMS_NormalUserInfo, true);
        }
        else if (go.GetComponent<UserSampleInfoItemController>().tempUserBaseInfo.userType == UserType.kol)
        {
            WindowManager.sInstance.ChangeState(WindowManagerState.WMS_AuthorUserInfo, true);
        }
    }
    public void OnClickFollow(GameObject go)
    {
       // The button's parent item holds the LoopWidget whose id is the follower's uuId; the
       // request passes "0" with that id.
       GetServerDataControler.GDC.FollowOrNot(gameObject, "0", go.transform.parent.GetComponent<LoopWidget>().id);
    }
    public void OnClickNotFollow(GameObject go)
    {
        GetServerDataControler.GDC.FollowOrNot(gameObject, "1", go.GetComponent<LoopWidget>().id);
    }
    public void OnClickBackButton()
    {
        WindowManager.sInstance.HideFish();
        if (OtherUserInfoManager.sInstance.tempNowShowUserInfo != null)
        {
            // The null check guards the clear; the window then returns to the previous state.
            OtherUserInfoManager.sInstance.tempNowShowUserInfo.fansList.Clear();
        }
        WindowManager.sInstance.GoToLastState();
    }
    public override void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        int newIndex = Mathf.Abs(realIndex);
        if (newIndex < 0 || newIndex >= OtherUserInfoManager.sInstance.tempNowShowUserInfo.fansList.Count)
        {
            Debug.Log(realIndex);
            return;
        }
        go.name = newIndex.ToString();
        LoopWidget loopWidget = go.GetComponent<LoopWidget>();
        // The follower's uuId is stored so follow requests and care-state refreshes can find the
        // follower.
        loopWidget.id = OtherUserInfoManager.sInstance.tempNowShowUserInfo.fansList[newIndex].uuId;
        go.GetComponent<UserSampleInfoItemController>().SetInfo(OtherUserInfoManager.sInstance.tempNowShowUserInfo.fansList[newIndex], UserSampleInfoShowType.follow, loopWidget.id);
    }
    public override void NewsCallback()
    {
        if (canRefresh == true)
        {
            canRefresh = false;
            // A pull for newer items clears the list so the fetch reloads from the start;
            // GetFansListDataSuccess then receives "0" and rebuilds.
            OtherUserInfoManager.sInstance.tempNowShowUserInfo.fansList.Clear();
            GetServerDataControler.GDC.GetMyFansList(gameObject);
        }
    }
    public override void MoreOldsCallback()
    {
        if (canRefresh == true)
        {
            canRefresh = false;
            GetServerDataControler.GDC.GetMyFansList(gameObject);
        }
    }
    public override void LoadNewsFinished()
    {
        this.CreateItemList(true);
    }
    public override void LoadMoreOldsFinished()
    {
        // When the pool is full, only the range and the refresh line change; otherwise objects are
        // created, with a position reset only the first time.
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
    private void LoadNew()
    {
        // All pooled objects are destroyed before the rebuild, so CreateItemList makes a fresh
        // set.
        ToolScript.DestoryGameobjectList(itemObjList);
        this.LoadNewsFinished();
    }
    private void LoadOld()
    {
        this.LoadMoreOldsFinished();
    }
    public void GetFansListDataSuccess(string state)
    {
        // State "0" means a full reload: the old objects are destroyed and the list is rebuilt.
        // Any other state extends the current list.
        if (state == "0")
        {
            ToolScript.DestoryGameobjectList(itemObjList);
            LoadNewsFinished();
        }
        else
        {
            LoadMoreOldsFinished();
        }
        // The loaded lists are copied into tempAuthor so a later OnEnable restore keeps them.
        tempAuthor.SetCardList(OtherUserInfoManager.sInstance.tempNowShowUserInfo.cardList);
        tempAuthor.SetCareList(OtherUserInfoManager.sInstance.tempNowShowUserInfo.careList);
        tempAuthor.SetFansList(OtherUserInfoManager.sInstance.tempNowShowUserInfo.fansList);
        // The no-more marker shows once the loaded count reaches FansNumber. For example, 20
        // loaded of 20 shows it. A FansNumber of 0 never shows it.
        if (OtherUserInfoManager.sInstance.tempNowShowUserInfo.fansList.Count >= OtherUserInfoManager.sInstance.tempNowShowUserInfo.FansNumber && OtherUserInfoManager.sInstance.tempNowShowUserInfo.FansNumber != 0)
        {
            refreshTool.ShowNoMore();
        }
        SetTitle();
        SetRefreshValue();
        WindowManager.sInstance.HideFish();
    }
    public void GetFansListDataFail()
    {
        SetRefreshValue();
        WindowManager.sInstance.HideFish();
        WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, TipImageType.error);
    }
    public void CareOrCancelSuccess()
    {
        for (int i = 0, imax = itemObjList.Count;i< imax;++i)
        {
            // Each pooled item looks up its follower by uuId to redraw its follow state.
            itemObjList[i].GetComponent<UserSampleInfoItemController>().RefreshCareState(OtherUserInfoManager.sInstance.tempNowShowUserInfo.FansListOwnedUserId(itemObjList[i].GetComponent<LoopWidget>().id));
        }
        WindowManager.sInstance.HideFish();
        tempAuthor.SetCardList(OtherUserInfoManager.sInstance.tempNowShowUserInfo.cardList);
        tempAuthor.SetCareList(OtherUserInfoManager.sInstance.tempNowShowUserInfo.careList);
        tempAuthor.SetFansList(OtherUserInfoManager.sInstance.tempNowShowUserInfo.fansList);
    }
    public void CareOrCancelFail()
    {
        WindowManager.sInstance.HideFish();
        WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, TipImageType.error);
    }
}
