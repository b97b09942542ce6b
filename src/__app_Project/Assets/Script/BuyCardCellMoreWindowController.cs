/*
 * Lists the pay items of one buy card, chosen by
 * CardDetailInfoManager.sInstance.ShowBuyCardMoreId, in a pooled pull-to-refresh scroll view. Each
 * load goes through GetBuyCardCellMoreInfo. RefreshInfoSuccess reads the reply state to choose
 * between rebuilding and appending and to decide whether more items remain. The items live in the
 * BuyCardInfoClass cached in BuyCardInfoList, and the canRefresh flag makes pulls do nothing while
 * it is false.
 */
using UnityEngine;
using System;

public class BuyCardCellMoreWindowController : LoopAndRefreshBase
{
    private BuyCardInfoClass info;
    private string tempId = string.Empty;

    void Start()
    {
        // Up to 20 item objects are pooled; after that the wrap content recycles them.
        itemMaxNumber = 20;
        singlePageMaxNumber = 15;
        mFirst = true;
        myUIWrapContent.enabled = false;
        // info is still null here, so this call changes nothing; the range is set once
        // CreateItemList runs.
        SetWrapContentMinAndMaxValue();
        myUIWrapContent.onInitializeItem = OnInitializeItem;

        GetRefreshTool();
        refreshTool.NewsCallback = NewsCallback;
        refreshTool.MoreOldsCallback = MoreOldsCallback;
        refreshTool.SetBaseInfo(myUIScrollView);

        canRefresh = false;

        tempId = CardDetailInfoManager.sInstance.ShowBuyCardMoreId;
        WindowManager.sInstance.HideFish();
        // The shared back action is routed to OnClickBack.
        CoroutineProvider.sInstance.theBack = OnClickBack;
        FirstLogin();
    }

    void Update()
    {
    }

    public override void FirstLogin()
    {
        // Without cached info for the id, the window goes back to the last state; otherwise the
        // items for that id are fetched.
        if (CardDetailInfoManager.sInstance.BuyCardInfoList.ContainsKey(tempId))
        {
            info = CardDetailInfoManager.sInstance.BuyCardInfoList[tempId];
            GetServerDataControler.GDC.GetBuyCardCellMoreInfo(gameObject, tempId, null, null);
        }
        else
        {
            OnClickBack();
        }
    }

    protected override void SetRefreshLineValue()
    {
        if (refreshTool != null && info != null)
        {
            // Same as the forum list but without the 5 offset: a size of 1000 and a clip height of
            // 600 give -400.
            refreshTool.SetLineValue(-Mathf.RoundToInt(ToolScript.GetAllSize(info.payItemList) - myUIScrollView.panel.baseClipRegion.w), 0);
        }
    }

    protected override void SetWrapContentMinAndMaxValue()
    {
        if (info != null)
        {
            myUIWrapContent.maxIndex = info.payItemList.Count - 1;
            myUIWrapContent.minIndex = 0;
        }
    }

    protected override void CreateItemList(bool needResetPosition)
    {
        int num = 0;
        // With more than 20 items, 20 objects are pooled and wrapping is on; otherwise each item
        // gets its own object.
        if (info.payItemList.Count > itemMaxNumber)
        {
            num = itemMaxNumber;
            myUIWrapContent.enabled = true;
        }
        else
        {
            num = info.payItemList.Count;
            myUIWrapContent.enabled = CheckDownPushState();
        }


        // Only the missing objects are created; RefreshInfoSuccess destroys the old ones before a
        // fresh load.
        num = num - itemObjList.Count;
        for (int i = 0; i < num; i++)
        {
            CreateItem();
        }
        num = itemObjList.Count;
        for (int i = 0; i < num; i++)
        {
            itemObjList[i].name = i.ToString();
        }
        SetWrapContentMinAndMaxValue();

        myUIWrapContent.SortAlphabetically();
        myUIWrapContent.WrapContent();
        SetRefreshLineValue();
        CheckDownPushState();

        if (needResetPosition)
        {
            myUIScrollView.ResetPositionZero();
        }
    }

    protected override void CreateItem()
    {
        GameObject tempObj = GameObject.Instantiate(itemPrefab);
        tempObj.transform.parent = myUIWrapContent.transform;
        tempObj.transform.localPosition = Vector3.zero;
        tempObj.transform.localEulerAngles = Vector3.zero;
        tempObj.transform.localScale = Vector3.one;
        tempObj.name = itemObjList.Count.ToString();

        tempObj.GetComponent<LoopWidget>().realIndex = itemObjList.Count;
        tempObj.GetComponent<LoopWidget>().parentScrollView = myUIScrollView;

        itemObjList.Add(tempObj);
    }


    public void OnClickBack()
    {
        WindowManager.sInstance.GoToLastState();
    }

    public override void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        int tempIndex = Mathf.Abs(realIndex);
        if (tempIndex < 0 || tempIndex >= info.payItemList.Count)
        {
            Debug.Log(realIndex.ToString());
            return;
        }
        // Unlike the index used for data, the name keeps the raw realIndex, sign included.
        go.name = realIndex.ToString();
        LoopWidget tempLoopWidget = go.GetComponent<LoopWidget>();
        tempLoopWidget.id = info.payItemList[tempIndex].id;
        // Each cell also gets the card's buyState along with its item.
        go.GetComponent<BuyCardCellController>().SetInfo(info.payItemList[tempIndex], info.buyState);
    }       

    public override void NewsCallback()
    {
        if (canRefresh)
        {
            canRefresh = false;
            // A pull-down clears the cached items before fetching again, while MoreOldsCallback
            // fetches without clearing.
            info.payItemList.Clear();
            GetServerDataControler.GDC.GetBuyCardCellMoreInfo(gameObject, tempId, null, null);
        }
    }

    public override void MoreOldsCallback()
    {
        if (canRefresh)
        {
            canRefresh = false;
            GetServerDataControler.GDC.GetBuyCardCellMoreInfo(gameObject, tempId, null, null);
        }
    }

    public override void LoadNewsFinished()
    {
        CreateItemList(true);
    }

    public override void LoadMoreOldsFinished()
    {
        if (itemObjList.Count >= itemMaxNumber)//如果大于最大值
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

    public void RefreshInfoSuccess(string state)
    {
        // The local array named info hides the field. When field 0 is "0", all items are replaced;
        // otherwise they are appended and field 1 "0" means nothing more remains, so such a reply
        // needs at least two fields.
        string[] info = state.Split(new char[] { AllTempData.sInstance.Separator });

        if (info[0] == "0")
        {
            ToolScript.DestoryGameobjectList(itemObjList);
            LoadNewsFinished();
            refreshTool.CloseMore();
        }
        else
        {
            LoadMoreOldsFinished();
            if (info[1] == "0")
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

    public void RefreshInfoFail()
    {
        // A failure shows no-more and then calls SetRefreshValue and HideFish, as the success path
        // does.
        refreshTool.ShowNoMore();
        SetRefreshValue();

        WindowManager.sInstance.HideFish();
    }
}
