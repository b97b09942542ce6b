/*
 * Shows a scrolling list of recommended user entries held in a shared list on
 * OtherUserInfoManager, reusing a small pool of item objects through the wrap content.
 * Pull-to-refresh replaces the shared list and pull-up appends to it, and each waits three seconds
 * before the matching rebuild runs. A full refresh destroys every item object and rebuilds from
 * zero, while a page append only widens the wrap index range once the pool is full. FirstLogin
 * runs the refresh path straight away, without the delay.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SearchWindowController : MyFollowWindowController
{
    private void Start()
    {
        // At most 15 item objects are ever created; once the data exceeds that, the wrap content
        // recycles them.
        itemMaxNumber = 15;
        singlePageMaxNumber = 9;
        mFirst = true;
        // The wrap content stays disabled until CreateItemList decides that there is enough data
        // to recycle.
        myUIWrapContent.enabled = false;
        myUIWrapContent.onInitializeItem = OnInitializeItem;
        GetRefreshTool();

        refreshTool.NewsCallback = NewsCallback;
        refreshTool.MoreOldsCallback = MoreOldsCallback;
        refreshTool.SetBaseInfo(myUIScrollView);

        FirstLogin();
    }

    void Update() 
    {
        
    }

    private void OnDisable()
    {
        ToolScript.CleanMemery();
    }

    public override void FirstLogin()
    {
        OtherUserInfoManager.sInstance.tempSearchRecommendList.Clear();
        List<UserBaseInfo> simpleList = FakeInfo.sInstance.GetUserSampleInfo("搜索");
        for (int i = 0, max = simpleList.Count; i < max; i++)
        {
            OtherUserInfoManager.sInstance.tempSearchRecommendList.Add(simpleList[i]);
        }
        GetSearchRecommendListSuccess("0");
    }

    protected override void SetRefreshLineValue()
    {
        if (refreshTool != null)
        {
            // The pull-up threshold is the negative overflow of the total content size beyond the
            // clip height, e.g. size 1200 and clip height 800 give -400.
            refreshTool.SetLineValue(-Mathf.RoundToInt(ToolScript.GetAllSize(OtherUserInfoManager.sInstance.tempSearchRecommendList) - myUIScrollView.panel.baseClipRegion.w), 0);
        }
    }

    protected override void SetWrapContentMinAndMaxValue()
    {
        myUIWrapContent.maxIndex = OtherUserInfoManager.sInstance.tempSearchRecommendList.Count - 1;
        myUIWrapContent.minIndex = 0;
    }

    protected override void CreateItemList(bool needResetPosition)
    {
        int createNumber = 0;
        if (OtherUserInfoManager.sInstance.tempSearchRecommendList.Count > itemMaxNumber)
        {
            createNumber = itemMaxNumber;
            myUIWrapContent.enabled = true;
        }
        else
        {
            createNumber = OtherUserInfoManager.sInstance.tempSearchRecommendList.Count;
            myUIWrapContent.enabled = CheckDownPushState();
        }

        // Only the missing items are created: with 20 entries and 6 existing items, 9 are made. If
        // the result is negative, the loop does nothing and no items are removed.
        createNumber -= itemObjList.Count;

        for (int i = 0; i < createNumber; i++)
        {
            CreateItem();
        }

        createNumber = itemObjList.Count;
        for (int i = 0; i < createNumber; i++)
        {
            // Names are set to indices so that SortAlphabetically orders the children before
            // WrapContent positions them.
            itemObjList[i].name = i.ToString();
        }

        SetWrapContentMinAndMaxValue();
        myUIWrapContent.SortAlphabetically();
        myUIWrapContent.WrapContent();

        SetRefreshLineValue();

        CheckDownPushState();

        if (needResetPosition == true)
        {
            myUIScrollView.ResetPositionZero();
        }
    }

    #region UI点击事件
    public void OnClickBackButton()
    {
    }
    #endregion

    public override void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // realIndex can be negative from the wrap content, so its absolute value is used. Indices
        // outside the list are logged and skipped.
        int trueRealIndex = Mathf.Abs(realIndex);
        if (trueRealIndex < 0 || trueRealIndex >= OtherUserInfoManager.sInstance.tempSearchRecommendList.Count)
        {
            Debug.Log(realIndex.ToString());
            return;
        }

        go.name = trueRealIndex.ToString();

        LoopWidget loopWidget = go.GetComponent<LoopWidget>();

        loopWidget.id = OtherUserInfoManager.sInstance.tempSearchRecommendList[trueRealIndex].uuId;

        go.GetComponent<UserSampleInfoItemController>().SetInfo(OtherUserInfoManager.sInstance.tempSearchRecommendList[trueRealIndex], UserSampleInfoShowType.follow, loopWidget.id);
    }

    public override void NewsCallback()
    {
        OtherUserInfoManager.sInstance.tempSearchRecommendList.Clear();
        List<UserBaseInfo> simpleList = FakeInfo.sInstance.GetUserSampleInfo("搜索");
        for (int i = 0, max = simpleList.Count; i < max; i++)
        {
            OtherUserInfoManager.sInstance.tempSearchRecommendList.Add(simpleList[i]);
        }
        // Invoke looks the method up by its name string, so renaming LoadNew breaks the delayed
        // call without a compile error.
        Invoke("LoadNew", 3f);
    }

    public override void MoreOldsCallback()
    {
        List<UserBaseInfo> simpleList = FakeInfo.sInstance.GetUserSampleInfo("搜索");
        for (int i = 0, max = simpleList.Count; i < max; i++)
        {
            OtherUserInfoManager.sInstance.tempSearchRecommendList.Add(simpleList[i]);
        }
        Invoke("LoadOld", 3f);
    }

    public override void LoadNewsFinished()
    {
        CreateItemList(true);
        refreshTool.MoveBack(false);
    }

    public override void LoadMoreOldsFinished()
    {
        // A full pool only needs a wider index range and a new threshold. Otherwise more items are
        // built, and mFirst lets only the first such build reset the scroll position.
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

        refreshTool.MoveBack(false);
    }

    void LoadNew()
    {
        // Destroying the items first makes CreateItemList create the whole pool again for the
        // replaced list.
        ToolScript.DestoryGameobjectList(itemObjList);
        LoadNewsFinished();
    }

    void LoadOld()
    {
        LoadMoreOldsFinished();
    }

    #region 显示系统人推荐回调
    public void GetSearchRecommendListSuccess(string state)
    {
        // state
        // 0刷        3取下一页
        // 其他都认为取下一页
        if (state == "0")
        {
            ToolScript.DestoryGameobjectList(itemObjList);
            LoadNewsFinished();
        }
        else
        {
            LoadMoreOldsFinished();
        }
    }

    public void GetSearchRecommendListFail()
    {
        // On failure the list is left unchanged and only the refresh indicator is moved back.
        refreshTool.MoveBack(false);
    }
    #endregion
}
