/*
 * Hot-author list on LoopAndRefreshBase with a recycling wrap content. The first three authors get
 * a row each, and later authors share rows two at a time. GetAuthorItemNumber turns the author
 * count into a row count, which drives the wrap index range, the pull-refresh line and how many
 * row objects exist, capped at itemMaxNumber. Authors come from WordMapManager.hotAuthorList and
 * are fetched through GetServerDataControler when the list is empty or more is requested. The
 * public GetHotAuthor methods handle the three outcomes, rebuilding rows and hiding the loading
 * indicator.
 */
using UnityEngine;

public class PanelWorldHotAuthorController : LoopAndRefreshBase
{
    /// <summary>
    /// Author count after the previous successful fetch; an unchanged non-zero count means the
    /// fetch added nothing.
    /// </summary>
    private int tempLastNumber = 0;

	void Start () 
    {
        Init();
        FirstLogin();
	}
	
    void Update () 
	{
	    
	}

    /// <summary>
    /// Unity calls OnEnable before Start, so on the first enable refreshTool is still null and
    /// FirstLogin is left to Start; later enables refetch or rebuild here.
    /// </summary>
    void OnEnable()
    {
        WindowManager.sInstance.HideFish();
        //marquee on the background
        CoroutineProvider.sInstance.RunBackground();

        if (refreshTool != null)
        {
            FirstLogin();
        }
    }

    /// <summary>
    /// At most 8 row objects are ever created and recycled, with 6 per page. The wrap content stays
    /// off until CreateItemList decides whether it is needed.
    /// </summary>
    private void Init()
    {
        //set for the first login
        itemMaxNumber = 8;
        singlePageMaxNumber = 6;

        mFirst = true;
        //close the wrapcontent at first
        myUIWrapContent.enabled = false;

        myUIWrapContent.onInitializeItem = OnInitializeItem;

        GetRefreshTool();

        refreshTool.NewsCallback = NewsCallback;
        refreshTool.MoreOldsCallback = MoreOldsCallback;

        refreshTool.SetBaseInfo(this.myUIScrollView);
    }

    //the First Time to Get Message
    public void FirstLogin()
    {
        // An empty author list triggers a server fetch with the loading indicator; otherwise rows
        // are built only if none exist yet.
        if (WordMapManager.hotAuthorList.Count == 0)
        {
            WindowManager.sInstance.ShowFish();
            GetServerDataControler.GDC.GetWorldHotAuthorList(this.gameObject);
        }
        else
        {
            if (itemObjList.Count == 0)
            {
                CreateItemList(false);
            }
        }
    }

    protected override void SetRefreshLineValue()
    {
        if (refreshTool != null)
        {
            // Line value is -(rows * 160 - 30 - clip height), treating each row as 160 units tall.
            // For example, 8 rows in a 600-high clip give -650.
            refreshTool.SetLineValue(-Mathf.RoundToInt(GetAuthorItemNumber() * 160 - 30 - myUIScrollView.panel.baseClipRegion.w), 0);
        }
    }

    protected override void SetWrapContentMinAndMaxValue()
    {
        myUIWrapContent.maxIndex = GetAuthorItemNumber() - 1;
        myUIWrapContent.minIndex = 0;
    }

    /// <summary>
    /// Worked examples: 10 authors give 10 - 3 = 7, then (7 - 1) / 2 + 1 = 4 paired rows, so 7
    /// rows; 4 authors give 4 rows. Up to 3 authors the count is returned unchanged, including 0.
    /// </summary>
    int GetAuthorItemNumber()
    {
        int tempNumber = WordMapManager.hotAuthorList.Count;

        //in the 3 number we use only 1 
        if (tempNumber > 3)
        {
            tempNumber -= 3;
            tempNumber = (tempNumber - 1) / 2 + 1;

            tempNumber += 3;
        }

        return tempNumber;
    }

    //creat the first itemList
    protected override void CreateItemList(bool needResetPosition)
    {
        int addItemNumber = GetAuthorItemNumber();

        //keep the max number 
        if (addItemNumber > itemMaxNumber)
        {
            addItemNumber = itemMaxNumber;
            myUIWrapContent.enabled = true;
        }
        else {
            myUIWrapContent.enabled = CheckDownPushState();
        }

        // Only the shortfall is created; when rows already cover the need, this is zero or
        // negative and the loop does nothing.
        addItemNumber -= itemObjList.Count;

        for (int i = 0; i < addItemNumber; i++)
        {
            //keep the unique
            int tempIndex = itemObjList.Count;
            GameObject go = CreateItem(tempIndex.ToString(), itemPrefab, myUIWrapContent.transform);
            itemObjList.Add(go);
        }

        // Renames every row to its position so that SortAlphabetically orders them correctly. With
        // at most 8 rows the names stay single digits, so alphabetical order matches numeric
        // order.
        addItemNumber = itemObjList.Count;
        for (int i = 0; i < addItemNumber; i++)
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

    //Create the item
    private GameObject CreateItem(string name, GameObject tempPrefab, Transform tempParent)
    {
        GameObject tempIcon = Instantiate(tempPrefab) as GameObject;

        tempIcon.transform.parent = tempParent;
        tempIcon.transform.localPosition = Vector3.zero;
        tempIcon.transform.localEulerAngles = Vector3.zero;
        tempIcon.transform.localScale = Vector3.one;
        tempIcon.name = name;

        // itemObjList.Count is read before the caller adds this row, so realIndex equals the row's
        // own index.
        tempIcon.GetComponent<LoopWidget>().realIndex = itemObjList.Count;
        tempIcon.GetComponent<LoopWidget>().parentScrollView = myUIScrollView;

        return tempIcon;
    }

    /// <summary>
    /// Maps a row index to authors: rows 0-2 show authors 0-2, and row r from 3 up shows authors (r
    /// - 3) * 2 + 3 and the next one. For example, row 4 shows authors 5 and 6. When the first of
    /// the pair is the last author, the second slot gets null.
    /// </summary>
    public void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        realIndex = Mathf.Abs(realIndex);

        if (realIndex >= 0)
        {
            //in the top 3  
            if (realIndex < 3)
            {
                go.GetComponent<hotAuthorItemController>().SetInfo(WordMapManager.hotAuthorList[realIndex], realIndex,refreshTool);
            }
            else
            {
                int tempIndex = (realIndex - 3) * 2 + 3;

                if (tempIndex == (WordMapManager.hotAuthorList.Count - 1))
                {
                    go.GetComponent<hotAuthorItemController>().SetInfo(WordMapManager.hotAuthorList[tempIndex], null, realIndex,refreshTool);
                }
                else {
                    go.GetComponent<hotAuthorItemController>().SetInfo(WordMapManager.hotAuthorList[tempIndex],
                        WordMapManager.hotAuthorList[tempIndex + 1], realIndex,refreshTool);
                }
            }

            //keep it 
            go.name = realIndex.ToString();
        }
    }

    public override void NewsCallback()
    {
        SetRefreshValue();

        WindowManager.sInstance.HideFish();
        myUIScrollView.ResetPositionZero();
    }

    //see more
    public override void MoreOldsCallback()
    {
        // canRefresh blocks a second request while one is outstanding; it is cleared here before
        // the fetch.
        if (canRefresh)
        {
            canRefresh = false;
            GetServerDataControler.GDC.GetWorldHotAuthorList(this.gameObject);
        }
    }

    //creat the itemlist
    public override void LoadMoreOldsFinished()
    {
        // Once the pool is full, new data only widens the wrap index range and moves the refresh
        // line. Before that, rows are created, and the scroll position resets only on the first
        // build.
        if (itemObjList.Count >= itemMaxNumber)
        {
            //reset the position
            SetWrapContentMinAndMaxValue();
            SetRefreshLineValue();
        }
        else
        {
            CreateItemList(mFirst);
            mFirst = false;
        }
    }

    public void GetHotAuthorSuccess()
    {
        LoadMoreOldsFinished();

        // An unchanged non-zero author count shows the no-more state. The first successful load
        // closes the more indicator instead.
        if ((WordMapManager.hotAuthorList.Count == tempLastNumber) && (tempLastNumber != 0))
        {
            refreshTool.ShowNoMore();
        }
        else if (tempLastNumber == 0)
        {
            refreshTool.CloseMore();
        }

        tempLastNumber = WordMapManager.hotAuthorList.Count;

        SetRefreshValue();

        WindowManager.sInstance.HideFish();
    }

    public void GetHotAuthorNoMore()
    {
        refreshTool.ShowNoMore();

        SetRefreshValue();

        WindowManager.sInstance.HideFish();
    }

    public void GetHotAuthorFail()
    {
        SetRefreshValue();

        WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, TipImageType.error);
        WindowManager.sInstance.HideFish();
    }
}
