/*
 * Shows the user's own sent cards in a recycled NGUI scroll list. At most itemMaxNumber (8) item
 * objects are created, and UIWrapContent reuses them while scrolling. Each item is named after its
 * index in MyUserInfoManager.sInstance.cardList and bound to the card at that index. FirstLogin
 * clears the list and requests cards. MyCardSampleInfoListSuccess then runs LoadMoreOldsFinished,
 * which either creates missing items through CreateItemList and CreateItem or just updates the
 * wrap bounds and the pull line. Deleting goes through a confirm tip whose callback rebinds the
 * items with RefreshItemNew2. Item names double as card indices, so renaming and parsing must stay
 * in step.
 */
#region

using System.Collections.Generic;
using UnityEngine;

#endregion

public class MyCardListWindowController : LoopAndRefreshBase
{
    /// <summary>
    /// Shows CardNumber in parentheses, for example "(12)", and is rewritten after every list
    /// rebuild or refresh.
    /// </summary>
    public UILabel CountNumberLabel;

    private void Start()
    {
        //init itemMaxNumber and singlePageMaxNumber before use it
        itemMaxNumber = 8;
        // A pool of 8 keeps every item name a single digit, so SortAlphabetically orders the items
        // the same as numerically.
        singlePageMaxNumber = 4;
        mFirst = true;
        // Wrapping stays off until CreateItemList decides, from the card count, whether it is
        // needed.
        myUIWrapContent.enabled = false;
        myUIWrapContent.onInitializeItem = OnInitializeItem;
        GetRefreshTool();
        // The refresh callbacks are assigned before SetBaseInfo, and FirstLogin comes last so the
        // request starts only after the list tooling is ready.
        refreshTool.NewsCallback = NewsCallback;
        refreshTool.MoreOldsCallback = MoreOldsCallback;
        refreshTool.SetBaseInfo(myUIScrollView, true);
        FirstLogin();
    }

    private void Update()
    {
    }

    private void OnEnable()
    {
        WindowManager.sInstance.HideFish();
        // Re-registered on every enable so the back action routes to this window while it is
        // shown.
        CoroutineProvider.sInstance.theBack = OnClickBackButton;
    }

    private void OnDisable()
    {
        ToolScript.CleanMemery();
    }

    public override void FirstLogin()
    {
        WindowManager.sInstance.ShowFish();
        // The cached list is emptied so the server response fills it from scratch.
        MyUserInfoManager.sInstance.cardList.Clear();
        GetServerDataControler.GDC.GetMySendCardList(gameObject);
    }

    protected override void SetRefreshLineValue()
    {
        // The line is minus the rounded value of (total item size - 5 - clip height). For example,
        // 1200 total and an 800 clip height give -395.
        if (refreshTool != null)
            refreshTool.SetLineValue(
                -Mathf.RoundToInt(ToolScript.GetAllSize(MyUserInfoManager.sInstance.cardList) - 5 -
                                  myUIScrollView.panel.baseClipRegion.w), 0);
    }

    protected override void SetWrapContentMinAndMaxValue()
    {
        // Index bounds match cardList exactly. An empty list gives maxIndex -1, below minIndex 0.
        myUIWrapContent.maxIndex = MyUserInfoManager.sInstance.cardList.Count - 1;
        myUIWrapContent.minIndex = 0;
    }

    protected override void CreateItemList(bool needResetPosition)
    {
        CountNumberLabel.text = "(" + MyUserInfoManager.sInstance.CardNumber + ")";
        // Target pool size: with 11 cards and 3 existing items the target is 8, so 5 are created.
        // With 5 cards the target is 5, and wrapping depends on CheckDownPushState. A negative
        // difference creates nothing.
        var realCreateItemNumber = 0;
        if (MyUserInfoManager.sInstance.cardList.Count > itemMaxNumber)
        {
            realCreateItemNumber = itemMaxNumber;
            myUIWrapContent.enabled = true;
        }
        else
        {
            realCreateItemNumber = MyUserInfoManager.sInstance.cardList.Count;
            myUIWrapContent.enabled = CheckDownPushState();
        }
        if (realCreateItemNumber == 0)
        {
            // The guide tip appears only when there are no cards at all.
            WindowManager.sInstance.ShowTip(TipManagerState.WMS_Guide);
        }
        realCreateItemNumber -= itemObjList.Count;
        for (var i = 0; i < realCreateItemNumber; i++)
        {
            CreateItem();
        }

        //每创建一个item后刷新一次item rename
        var leng = itemObjList.Count;
        // Items are renamed 0..n-1 so their names line up with the card indices that
        // SortAlphabetically and the refresh methods parse.
        for (var i = 0; i < leng; i++)
        {
            itemObjList[i].name = i.ToString();
        }
        //如果初始化里的创建了itemSize个物品之后又rebuild了UIScrollView
        //那么该方法必须在UIScrollView.rebuild()之后被执行
        SetWrapContentMinAndMaxValue();
        myUIWrapContent.SortAlphabetically();
        myUIWrapContent.WrapContent();
        SetRefreshLineValue();
        CheckDownPushState();
        // Callers pass mFirst, so the list scrolls to the top only on the first build.
        if (needResetPosition)
        {
            myUIScrollView.ResetPositionZero();
        }
    }

    protected override void CreateItem()
    {
        var tempItem = Instantiate(itemPrefab);
        tempItem.transform.parent = myUIWrapContent.transform;
        tempItem.transform.localPosition = Vector3.zero;
        tempItem.transform.localEulerAngles = Vector3.zero;
        tempItem.transform.localScale = Vector3.one;
        //每创建一个item就应该根据list列表长度对该item进行name的初始化
        tempItem.name = itemObjList.Count.ToString();
        // The first item is named "0". Later items get the highest existing numeric name plus one,
        // for example names 0, 1, 2 give "3". int.Parse throws on a non-numeric name.
        if (itemObjList.Count == 0)
        {
            tempItem.name = "0";
            tempItem.GetComponent<LoopWidget>().realIndex = 0;
        }
        else
        {
            var tempNumber2 = 0;
            var leng2 = itemObjList.Count;
            for (var i = 0; i < leng2; i++)
            {
                var tempNumber = int.Parse(itemObjList[i].name);
                if (tempNumber > tempNumber2)
                {
                    tempNumber2 = tempNumber;
                }
            }
            tempItem.name = (tempNumber2 + 1).ToString();
            tempItem.GetComponent<LoopWidget>().realIndex = tempNumber2 + 1;
        }

        UIEventListener.Get(tempItem).onClick = OnClickItem;
        // This replaces the realIndex set in the branch above. With items named 0..n-1, both
        // values equal n.
        tempItem.GetComponent<LoopWidget>().realIndex = itemObjList.Count;
        tempItem.GetComponent<LoopWidget>().parentScrollView = myUIScrollView;
        itemObjList.Add(tempItem);
        // Every item shows its delete control and reports deletions to OnClickDeleteCard.
        tempItem.GetComponent<CardSampleInfoItemController>().ShowDelete();
        tempItem.GetComponent<CardSampleInfoItemController>().deleteCallBack = OnClickDeleteCard;
    }


    public void RefreshItem()
    {
        var leng = itemObjList.Count;
        SetRefreshLineValue();
        var tempLastIndex = -1;
        // Visits items in list order and rebinds each active one to the card at its parsed name.
        // The first active item whose index is past the end of cardList is hidden, and the loop
        // stops there, leaving later items untouched.
        for (var i = 0; i < leng; i++)
            if (itemObjList[i].activeSelf)
            {
                var tempIndex = int.Parse(ToolScript.GetNumberString(itemObjList[i].name));
                if (tempLastIndex == -1)
                {
                    tempLastIndex = tempIndex;
                }
                else
                {
                    tempLastIndex = tempLastIndex < tempIndex ? tempLastIndex : tempIndex;
                }
                var temp = itemObjList[i].GetComponent<LoopWidget>();
                if (tempIndex < MyUserInfoManager.sInstance.cardList.Count)
                {
                    temp.id = MyUserInfoManager.sInstance.cardList[tempIndex].id;
                    itemObjList[i].GetComponent<CardSampleInfoItemController>()
                        .SetInfo(MyUserInfoManager.sInstance.cardList[tempIndex], temp.id);
                }
                else
                {
                    ToolScript.DisActiveObj(itemObjList[i]);
                    break;
                }
            }
        // 重新设置数值的限定值
        SetWrapContentMinAndMaxValue();

        ToolScript.SortWidgetList(itemObjList);
        CountNumberLabel.text = "(" + MyUserInfoManager.sInstance.CardNumber + ")";
    }

    public void RefreshItemNew()
    {
        SetRefreshLineValue();
        var leng = itemObjList.Count;
        var tempInfoListCount = MyUserInfoManager.sInstance.cardList.Count;
        // With more items than cards, the loop walks backward so that RemoveAt does not shift
        // items still to be visited. Items past the end are destroyed and the rest are rebound.
        if (leng > tempInfoListCount)
        {
            for (var i = leng - 1; i >= 0; i--)
            {
                var tempIndex = int.Parse(ToolScript.GetNumberString(itemObjList[i].name));
                if (tempIndex < tempInfoListCount)
                {
                    var temp = itemObjList[i].GetComponent<LoopWidget>();
                    temp.id = MyUserInfoManager.sInstance.cardList[tempIndex].id;
                    itemObjList[i].GetComponent<CardSampleInfoItemController>()
                        .SetInfo(MyUserInfoManager.sInstance.cardList[tempIndex], temp.id);
                }
                else
                {
                    ToolScript.DestoryGameobjectList(itemObjList[i]);
                    itemObjList.RemoveAt(i);
                }
            }
            leng = itemObjList.Count;
        }
        else
        {
            var tempDic = new Dictionary<int, GameObject>();
            // Names parse to non-negative indices, so -100 marks "not yet set" for the min and max
            // scan. Dictionary.Add throws if two items share a name.
            var tempMinNumber = -100;
            var tempMaxNumber = -100;
            for (var i = 0; i < leng; i++)
            {
                var tempNumber = int.Parse(ToolScript.GetNumberString(itemObjList[i].name));
                tempDic.Add(tempNumber, itemObjList[i]);
                if (tempMinNumber == -100)
                {
                    tempMinNumber = tempNumber;
                }
                else
                {
                    if (tempMinNumber > tempNumber)
                        tempMinNumber = tempNumber;
                }
                if (tempMaxNumber == -100)
                {
                    tempMaxNumber = tempNumber;
                }
                else
                {
                    if (tempMaxNumber < tempNumber)
                        tempMaxNumber = tempNumber;
                }
            }
            // In this branch leng ≤ card count. So when cards from the lowest index onward cannot
            // fill every item, that lowest index is at least 1 and index min-1 below is valid.
            if (tempInfoListCount - tempMinNumber >= leng)
            {
                for (var i = 0; i < leng; i++)
                {
                    var tempNumber = int.Parse(ToolScript.GetNumberString(itemObjList[i].name));
                    if (tempNumber < tempInfoListCount)
                    {
                        var temp = itemObjList[i].GetComponent<LoopWidget>();
                        temp.id = MyUserInfoManager.sInstance.cardList[tempNumber].id;
                        itemObjList[i].GetComponent<CardSampleInfoItemController>()
                            .SetInfo(MyUserInfoManager.sInstance.cardList[tempNumber], temp.id);
                    }
                }
            }
            else
            {
                var tempSampleCardInfo = MyUserInfoManager.sInstance.cardList[tempMinNumber - 1];
                // The highest-named item moves to sit directly above the lowest. Its new y is the
                // lowest item's y plus half that item's size plus half the new card's size. For
                // example, items 3..7 with 7 cards give 7-3 < 5, so item "7" becomes "2".
                var tempY = tempDic[tempMinNumber].transform.localPosition.y +
                            tempDic[tempMinNumber].GetComponent<LoopWidget>().WidgetSize * 0.5f;
                tempY += tempSampleCardInfo.WidgetSize*0.5f;
                Extend.SetPositionY(tempDic[tempMaxNumber].transform, tempY);
                tempDic[tempMaxNumber].name = (tempMinNumber - 1).ToString();
                if (tempDic[tempMaxNumber].GetComponent<LoopWidget>())
                    tempDic[tempMaxNumber].GetComponent<LoopWidget>().realIndex = tempMinNumber - 1;
                for (var i = 0; i < leng; i++)
                {
                    var tempNumber = int.Parse(ToolScript.GetNumberString(itemObjList[i].name));
                    if (tempNumber < tempInfoListCount)
                    {
                        var temp = itemObjList[i].GetComponent<LoopWidget>();
                        temp.id = MyUserInfoManager.sInstance.cardList[tempNumber].id;
                        itemObjList[i].GetComponent<CardSampleInfoItemController>()
                            .SetInfo(MyUserInfoManager.sInstance.cardList[tempNumber], temp.id);
                    }
                }
            }
        }
        SetWrapContentMinAndMaxValue();
        ToolScript.SortWidgetList(itemObjList);
        CountNumberLabel.text = "(" + MyUserInfoManager.sInstance.CardNumber + ")";
    }
    /// <summary>
    /// 要注意 每张卡比较少的情况是动态的，当鉴赏的卡减少到一个滑动条一下子全能看完就要复位
    /// </summary>
    public void RefreshItemNew2()
    {
        // Used after a delete. Surplus items are removed from the tail, and the survivors are
        // renamed 0..count-1 and rebound in order. For example, 6 items and 4 cards leave items
        // 0..3.
        SetRefreshLineValue();
        var leng = itemObjList.Count;
        var tempInfoListCount = MyUserInfoManager.sInstance.cardList.Count;
        if (tempInfoListCount > 0)
        {
            if (leng > tempInfoListCount)
            {
                // The surplus is computed once before the loop because leng shrinks on each
                // removal.
                var tempNumber3 = leng - tempInfoListCount;
                for (var i = 0; i < tempNumber3; i++)
                {
                    ToolScript.DestoryGameobjectList(itemObjList[leng - 1]);
                    itemObjList.RemoveAt(leng - 1);
                    leng = itemObjList.Count;
                }
                if (leng > 0)
                {
                    for (var i = 0; i < tempInfoListCount; i++)
                    {
                        itemObjList[i].name = i.ToString();
                        var temp = itemObjList[i].GetComponent<LoopWidget>();
                        temp.id = MyUserInfoManager.sInstance.cardList[i].id;
                        itemObjList[i].GetComponent<CardSampleInfoItemController>()
                            .SetInfo(MyUserInfoManager.sInstance.cardList[i], temp.id);
                    }
                    //删除了以后进行复位操作
                    Extend.SetPositionY(itemObjList[0].transform,
                        -(MyUserInfoManager.sInstance.cardList[0].WidgetSize/2));
                }
            }
            else
            {
                var tempDic = new Dictionary<int, GameObject>();
                var tempNumberList = new List<int>();
                var tempMinNumber = 0;
                var tempMaxNumber = 0;
                for (var i = 0; i < leng; i++)
                {
                    var tempNumber = int.Parse(ToolScript.GetNumberString(itemObjList[i].name));
                    tempDic.Add(tempNumber, itemObjList[i]);
                    tempNumberList.Add(tempNumber);
                }
                tempNumberList.Sort();
                tempMinNumber = tempNumberList[0];
                tempMaxNumber = tempNumberList[tempNumberList.Count - 1];
                // Same lift as in RefreshItemNew. Since leng ≤ card count here, the minimum name
                // is at least 1 when this branch runs.
                if (tempInfoListCount - tempNumberList[0] < leng)
                {
                    var tempSampleCardInfo = MyUserInfoManager.sInstance.cardList[tempMinNumber - 1];
                    var tempY = tempDic[tempMinNumber].transform.localPosition.y +
                                tempDic[tempMinNumber].GetComponent<LoopWidget>().WidgetSize*0.5f;
                    tempY += tempSampleCardInfo.WidgetSize*0.5f;
                    Extend.SetPositionY(tempDic[tempMaxNumber].transform, tempY);
                    tempDic[tempMaxNumber].name = (tempMinNumber - 1).ToString();
                    if (tempDic[tempMaxNumber].GetComponent<LoopWidget>())
                        tempDic[tempMaxNumber].GetComponent<LoopWidget>().realIndex = tempMinNumber - 1;
                }
                for (var i = 0; i < leng; i++)
                {
                    var tempNumber = int.Parse(ToolScript.GetNumberString(itemObjList[i].name));
                    if (tempNumber < tempInfoListCount)
                    {
                        var temp = itemObjList[i].GetComponent<LoopWidget>();
                        temp.id = MyUserInfoManager.sInstance.cardList[tempNumber].id;
                        // Unlike the other refresh methods, this one also rewrites realIndex, so
                        // LoadMoreOldsFinished later reads the rebound indices.
                        temp.realIndex = tempNumber;
                        itemObjList[i].GetComponent<CardSampleInfoItemController>()
                            .SetInfo(MyUserInfoManager.sInstance.cardList[tempNumber], temp.id);
                    }
                }
            }
        }
        else
        {
            // With no cards left, every item object is destroyed.
            ToolScript.DestoryGameobjectList(itemObjList);
        }
        SetWrapContentMinAndMaxValue();
        ToolScript.SortWidgetList(itemObjList);
        CountNumberLabel.text = "(" + MyUserInfoManager.sInstance.CardNumber + ")";
    }


    public void OnClickItem(GameObject go)
    {
        // The card is found by the id stored on the LoopWidget, not by the item's name index.
        CardDetailInfoManager.sInstance.tempSampleCard =
            MyUserInfoManager.sInstance.CardListOwnedCardId(go.GetComponent<LoopWidget>().id);
        WindowManager.sInstance.ChangeState(WindowManagerState.WMS_CardShow);
    }

    public void OnClickBackButton()
    {
        WindowManager.sInstance.HideFish();
        // Both cached lists are cleared so the next visit refetches from the server.
        MyUserInfoManager.sInstance.cardList.Clear();
        MyUserInfoManager.sInstance.collectionList.Clear();
        WindowManager.sInstance.ChangeState(WindowManagerState.WMS_UserInfo);
    }

    public void OnClickDeleteCard(CardSampleInfoClass temp)
    {
        CardDetailInfoManager.sInstance.deleteCardId = temp.id;
        // The id is stored before the tip opens, and DeleteCardSuccess is passed to the tip as its
        // callback.
        WindowManager.sInstance.ShowTip(TipManagerState.WMS_DeleteCard, DeleteCardSuccess);
    }

    public void OnClickEdit()
    {
        // Visitors get a login prompt. Other users open the native new-topic editor, which reports
        // back to SendCallback.
        if (AllTempData.sInstance.isVisitor)
        {
            WindowManager.sInstance.ShowTip(TipManagerState.WMS_VistorLogin);
        }
        else
        {
            AndroidAndIos.sInstance.OpenNewTopic(MyUserInfoManager.sInstance.uuId, "1",
                string.Empty, string.Empty, "1", SendCallback);
        }
    }

    public void OnClickMyCollect()
    {
        WindowManager.sInstance.ChangeState(WindowManagerState.WMS_MyCollectList);
    }

    /// <summary>
    ///     自定义初始化方法重写Update方法中的初始化过程
    /// </summary>
    /// <param name="go">item</param>
    /// <param name="wrapIndex">item的序号</param>
    /// <param name="realIndex">item真实的序号</param>
    public override void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // realIndex can arrive negative, so its absolute value is used as the card index; for
        // example, -3 binds card 3. An index past the list is logged and the item is left
        // unchanged.
        var tempIndex = Mathf.Abs(realIndex);
        if (tempIndex < 0 || tempIndex >= MyUserInfoManager.sInstance.cardList.Count)
        {
            Debug.Log(realIndex.ToString());
            return;
        }
        go.name = tempIndex.ToString();
        var temp = go.GetComponent<LoopWidget>();
        temp.id = MyUserInfoManager.sInstance.cardList[tempIndex].id;
        go.GetComponent<CardSampleInfoItemController>()
            .SetInfo(MyUserInfoManager.sInstance.cardList[tempIndex], temp.id);
    }
    //滑动item后刷香滚动视图的回调函数，注意区分函数即可

    public override void NewsCallback()
    {
        // Pulling at the top only scrolls back to zero and sends no request.
        myUIScrollView.ResetPositionZero();
    }

    public override void MoreOldsCallback()
    {
        if (canRefresh)
        {
            // The flag is cleared before requesting, so repeated pulls do not send overlapping
            // page requests.
            canRefresh = false;
            GetServerDataControler.GDC.GetMySendCardList(gameObject);
        }
    }

    public override void LoadNewsFinished()
    {
        refreshTool.MoveBack(false);
    }

    public override void LoadMoreOldsFinished()
    {
        var flag = false;
        var leng = itemObjList.Count;
        for (var i = 0; i < leng; i++)
            if (!itemObjList[i].activeSelf)
            {
                flag = true;
                break;
            }
        // Items hidden by RefreshItem are reactivated here. The threshold tempActiveMaxNumber +
        // tempRealMinNumber equals count-1, so every item whose realIndex falls inside cardList is
        // shown and rebound. For example, with 10 cards and a highest active index of 6, the
        // threshold is 9.
        if (flag)
        {
            var tempActiveNumber = 0;
            var tempInActiveNumber = 65534;
            var tempActiveMaxNumber = 0;
            //算出item减到最少情况下的index
            leng = itemObjList.Count;
            for (var i = 0; i < leng; i++)
            {
                if (itemObjList[i].activeSelf)
                {
                    var tempRealIndex = itemObjList[i].GetComponent<LoopWidget>().realIndex;
                    if (tempActiveMaxNumber < tempRealIndex) tempActiveMaxNumber = tempRealIndex;
                }
                else
                {
                    var tempRealIndex = itemObjList[i].GetComponent<LoopWidget>().realIndex;
                    if (tempInActiveNumber > tempRealIndex) tempInActiveNumber = tempRealIndex;
                    ++tempActiveNumber;
                }
            }
            var tempRealMinNumber = MyUserInfoManager.sInstance.cardList.Count - 1 - tempActiveMaxNumber;
            for (var i = 0; i < leng; i++)
            {
                var tempRealIndex = itemObjList[i].GetComponent<LoopWidget>().realIndex;
                if (tempRealIndex <= tempActiveMaxNumber + tempRealMinNumber)
                {
                    ToolScript.ActiveObj(itemObjList[i]);
                    itemObjList[i].GetComponent<LoopWidget>().id = MyUserInfoManager.sInstance.cardList[tempRealIndex].id;
                    itemObjList[i].GetComponent<CardSampleInfoItemController>()
                        .SetInfo(MyUserInfoManager.sInstance.cardList[tempRealIndex],
                            MyUserInfoManager.sInstance.cardList[tempRealIndex].id);
                }
            }
        }
        // Once the full pool of 8 exists, only the bounds and pull line are updated. Otherwise
        // CreateItemList builds the missing items, and clearing mFirst limits the scroll reset to
        // the first build.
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

    public void MyCardSampleInfoListSuccess()
    {
        // The items are built before SetRefreshValue runs and the loading fish is hidden.
        LoadMoreOldsFinished();
        SetRefreshValue();
        WindowManager.sInstance.HideFish();
    }

    public void NoMoreInfo()
    {
        // Shows the no-more marker and leaves the items as they are.
        refreshTool.ShowNoMore();
        SetRefreshValue();
        WindowManager.sInstance.HideFish();
    }
    public void MyCardSampleInfoListFail()
    {
        SetRefreshValue();
        WindowManager.sInstance.HideFish();
        WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, TipImageType.error);
    }
    public void DeleteCardSuccess()
    {
        // Rebinds the items from the current cardList and then hides the loading fish.
        RefreshItemNew2();
        WindowManager.sInstance.HideFish();
    }

    public void DeleteCardFail()
    {
        WindowManager.sInstance.HideFish();
        WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, TipImageType.error);
    }


    public void SendCallback(string info)
    {
        //如果编辑发送成功，更新一下界面
        if (info == "0")
        {
            //这儿不校验 ，直接重新加载全部了,先删除掉界面上的，再加
            MyUserInfoManager.sInstance.cardList.Clear();
            // Only an info value of "0" triggers a reload. The items are destroyed and the view is
            // scrolled to the top before the fresh request, so the response builds the list from
            // empty.
            ToolScript.DestoryGameobjectList(itemObjList);
            myUIScrollView.ResetPositionZero();
            GetServerDataControler.GDC.GetMySendCardList(gameObject);
        }
    }
}
