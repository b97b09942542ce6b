/*
 * Shows the details of one crowdfunding entry in a scrolling NGUI window. Start takes the id from
 * the sample card, creates and wires a pull-to-refresh tool, then either uses the cached entry or
 * requests it from the server. GetCrowdfundingInfoSuccess later reads that entry into tempCrow and
 * calls SetUIInfo. SetUIInfo stacks the widgetList sections vertically, placing each one from the
 * height of the one above, and starts a one-second SetTime timer. Pulling up in state "2" fetches
 * the winner list and shows it below BLPoint. The flags canRefresh, GetWinerList and isMoveRef
 * keep those requests and scrolls from repeating.
 */
using System.Collections.Generic;
using UnityEngine;

public class CrowdfundingInfoWindowController : MonoBehaviour
{
    //附加组件
    public MyUIScrollView MyScroolView;
    public UITable allUITable;
    public UILabel TitleLabel;
    public GameObject ShowJoinButton;
    public GameObject GetPrizeButton;
    public GameObject ShowWinerListButton;

    /// <summary>
    /// Sections of the page by index: 0 main image, 1 supporters, 2 progress, 3 intro images, 4
    /// sponsors, 5 and 6 winner lists. Seven entries are required.
    /// </summary>
    public List<Transform> widgetList = new List<Transform>();

    //两个桌面核心组件
    public UITexture mainTexture;

    public UIGrid widget1Grid;
    public GameObject UserPrefab;

    public UILabel widget2Title;
    public UILabel nowMoney;
    public UILabel timeInfo1;
    public UILabel timeInfo2;
    public UILabel timeInfo3;
    public UISlider progressValue;
    public Transform stageGroup;
    public GameObject stagePrefab;
    public UIGrid resultGrid;
    public GameObject resultPrefab;

    public UILabel introductionInfo;
    public UITable infoUITable;

    public UIGrid widget4Grid;
    public UIGrid widget5Grid;
    public UIGrid widget6Grid;

    //弹出界面
    public GameObject JoinPanel;
    public GameObject SureJoinPanel;
    public GameObject PrizePanel;

    public UILabel joinLabel;

    //横向刷新
    public GameObject refreshPrefab;
    public Transform TargetBottom;
    /// <summary>
    /// x becomes the relative value and y, cast to int, the absolute offset of the refresh
    /// background's bottom anchor. TargetUpValue works the same way for the top anchor.
    /// </summary>
    public Vector2 TargetBottomValue;
    public Transform TargetUp;
    public Vector2 TargetUpValue;
    /// <summary>
    /// Local positions given to the refresh tool's DownRefreshState and UpRefreshState children.
    /// </summary>
    public Vector3 BottomRefPosition;
    public Vector3 TopRefPosition;
    /// <summary>
    /// Turns the refresh tool's Panel/RefParent child on or off when the tool is created.
    /// </summary>
    public bool haveRefButton;

    //抽奖
    public UIGrid prizeGrid;
    public GameObject prizePrefab;
    public UILabel prizeCountLabel;
    protected RefreshTool refreshTool;
    /// <summary>
    /// Its local y marks the bottom of the content. It is used for the refresh line, the scroll to
    /// the winner list and the winner list's position.
    /// </summary>
    public Transform BLPoint;

    public GameObject imagePrefab;

    public UITexture listBackground;

    private static Dictionary<string, int> hc;
    private static Dictionary<string, int> hd;

    #region try

    private void Start()
    {
        // The id is taken only when a sample card is set; otherwise crowdfundingId keeps its
        // initial value. The refresh tool must exist before FirstLogin, because FirstLogin writes
        // to it.
        if (CardDetailInfoManager.sInstance.tempSampleCard!=null)
        {
            crowdfundingId = CardDetailInfoManager.sInstance.tempSampleCard.sId;
        }
        GetRefreshTool();
        refreshTool.NewsCallback = NewsCallback;
        refreshTool.MoreOldsCallback = MoreOldsCallback;
        refreshTool.SetBaseInfo(MyScroolView);

        FirstLogin();
        GuideManager.CheckGuid();
    }

    private void Update()
    {
    }

    private void OnEnable()
    {
        // Registers OnClickBack as this window's back handler each time it is enabled.
        WindowManager.sInstance.HideFish();
        CoroutineProvider.sInstance.theBack = OnClickBack;
    }

    private void OnDisable()
    {
        ToolScript.CleanMemery();
    }
    #endregion

    public void FirstLogin()
    {
        // A cached entry is drawn at once. Otherwise ShowFish is called and a request is sent, and
        // GetCrowdfundingInfoSuccess or GetCrowdfundingInfoFail then calls HideFish.
        if (CardDetailInfoManager.sInstance.CrowdfundingInfoList.ContainsKey(crowdfundingId))
        {
            tempCrow = CardDetailInfoManager.sInstance.CrowdfundingInfoList[crowdfundingId];
            SetUIInfo();
        }
        else
        {
            WindowManager.sInstance.ShowFish();
            GetServerDataControler.GDC.GetCrowdfundingInfo(gameObject, crowdfundingId);
        }
        // Set to true in both cases. MoreOldsCallback and OnClickShowWinerList read it together
        // with GetWinerList to choose between requesting the winner list and scrolling to it.
        refreshTool.cloudMakeDownPush = true;

        
    }


    #region refresh

    protected virtual void GetRefreshTool()
    {
        // Creates the tool only once, as a child of this window, and anchors its background
        // between TargetBottom and TargetUp.
        if (refreshTool == null)
        {
            GameObject temp = Instantiate(refreshPrefab) as GameObject;
            temp.transform.parent = transform;
            temp.transform.localPosition = Vector3.zero;
            temp.transform.localScale = Vector3.one;
            refreshTool = temp.GetComponent<RefreshTool>();



            UITexture backgroundTexture = refreshTool.transform.FindChild("background").GetComponent<UITexture>();

            //设置横线锚点
            backgroundTexture.bottomAnchor.target = TargetBottom;
            backgroundTexture.bottomAnchor.relative = TargetBottomValue.x;
            backgroundTexture.bottomAnchor.absolute = (int)TargetBottomValue.y;

            backgroundTexture.topAnchor.target = TargetUp;
            backgroundTexture.topAnchor.relative = TargetUpValue.x;
            backgroundTexture.topAnchor.absolute = (int)TargetUpValue.y;

            refreshTool.transform.FindChild("DownRefreshState").transform.localPosition = BottomRefPosition;
            refreshTool.transform.FindChild("UpRefreshState").transform.localPosition = TopRefPosition;

            if (haveRefButton)
            {
                ToolScript.ActiveObj(refreshTool.transform.FindChild("Panel/RefParent").gameObject);
            }
            else
            {
                ToolScript.DisActiveObj(refreshTool.transform.FindChild("Panel/RefParent").gameObject);
            }
        }
    }
    protected void SetRefreshLineValue()
    {
        if (refreshTool != null)
        {

            // Distance from the top of the clip area down to BLPoint. Example: BLPoint y -1200,
            // clip height 1000, clip centre 0, scroll view y 0 gives -1200 + 500 = -700. The value
            // is then passed as a negative whole number.
            float temp = BLPoint.transform.localPosition.y + MyScroolView.panel.baseClipRegion.w / 2 - MyScroolView.panel.baseClipRegion.y - MyScroolView.transform.localPosition.y;
            refreshTool.SetLineValue(-Mathf.Abs(Mathf.RoundToInt(temp)), 0);
        }
    }

    #endregion

    #region UIInfo
    private void SetTime()
    {
        List<GameObject> tempList = new List<GameObject>();
        tempList.Add(timeInfo1.gameObject);
        tempList.Add(timeInfo2.gameObject);
        tempList.Add(timeInfo3.gameObject);
        // All three labels are hidden first, so only the one that matches the state is visible. An
        // unknown state leaves all three hidden.
        ToolScript.DisActiveObj(tempList);

        if (tempCrow != null)
        {
            if (timeInfo1 != null && timeInfo2 != null && timeInfo3 != null)
            {
                // Runs every second through InvokeRepeating, so the countdown text in states "0"
                // and "1" updates live. States "2" and "3" share timeInfo2 with fixed text.
                switch (tempCrow.nowState)
                {
                    //众筹中
                    case "0":
                        timeInfo1.text = ToolScript.GetNowSubTimeFormat(tempCrow.endTimePay);
                        ToolScript.ActiveObj(timeInfo1.gameObject);
                        break;
                    //抽奖中
                    case "1":
                        timeInfo3.text = ToolScript.GetNowSubTimeFormat(tempCrow.endTimePrize);
                        ToolScript.ActiveObj(timeInfo3.gameObject);
                        break;
                    //已结束
                    case "2":
                        timeInfo2.text = "活动已结束";
                        ToolScript.ActiveObj(timeInfo2.gameObject);
                        break;
                    case "3":
                        timeInfo2.text = "众筹结束，等待抽奖";
                        ToolScript.ActiveObj(timeInfo2.gameObject);
                        break;
                    default:
                        break;
                }
            }
        }


        // Recomputed on every tick, which keeps the refresh line in step with layout changes.
        SetRefreshLineValue();

    }

    //3个按钮
    private void SetWidgetButton()
    {
        List<GameObject> tempList = new List<GameObject>();
        tempList.Add(ShowJoinButton);
        tempList.Add(GetPrizeButton);
        tempList.Add(ShowWinerListButton);
        // Same pattern as SetTime: hide all three buttons, then show one by state. States "0" and
        // "3" both show the join button.
        ToolScript.DisActiveObj(tempList);
        if (tempCrow != null)
        {
            switch (tempCrow.nowState)
            {
                case "0":
                    ToolScript.ActiveObj(ShowJoinButton);
                    break;
                case "1":
                    ToolScript.ActiveObj(GetPrizeButton);
                    break;
                case "2":
                    ToolScript.ActiveObj(ShowWinerListButton);
                    break;
                case "3":
                    ToolScript.ActiveObj(ShowJoinButton);
                    break;
                default:
                    break;
            }
        }
    }

    private void SetaPrizeInfo()
    {
        if (tempCrow != null)
        {
            // Shows the remaining draw count. GetPrizeSuccess decrements it and then calls this.
            prizeCountLabel.text = tempCrow.GetPrizeNumber.ToString();
        }
    }

    private void SetJoinMoneyInfo()
    {
        joinLabel.text = joinMoney.ToString(); ;
    }

    private void SetUIInfo()
    {
        if (tempCrow != null)
        {
            // The IsInvoking check stops repeated calls from stacking timers. The method is
            // invoked by name, so renaming SetTime breaks it without a compile error.
            if (!IsInvoking("SetTime"))
                InvokeRepeating("SetTime", 0f, 1f);
            //UI布局
            //与众筹有关的固定数据
            TitleLabel.text = tempCrow.mainTitle;//名称
            SetWidgetButton();//钮开启状态


            //主效果图片
            Extend.SetPositionY(widgetList[0].transform, 15);
            ToolScript.AddTextureToDownloadList(mainTexture, tempCrow.mainImage, DownloadImageType.Thumbnail, false, FinishCallback);//图片

            //目前支持玩家
            Extend.SetPositionY(widgetList[1].transform, -305);
            int number = tempCrow.AuthorList.Count;
            for (int i = 0; i < number; i++)
            {
                CreateUserItem(i, tempCrow.AuthorList[i]);
            }

            // Two avatars per row. Example: 5 authors give (4/2)+1 = 3 rows and a height of
            // 135+240-80 = 295. With 0 authors, -1/2 truncates to 0, so one row is still reserved.
            int rows = ((int)(number - 1) / 2) + 1;
            widgetList[1].GetComponent<UIWidget>().height = 135 + rows * 80 - 80;

            //目前众筹状态
            Extend.SetPositionY(widgetList[2].transform, widgetList[1].transform.localPosition.y - 135 + 80 - 80 * rows);
            widget2Title.text = tempCrow.sTitle;

            nowMoney.text = tempCrow.nowGold.ToString();
            SetTime();//众筹目标文字 滑动条 
            // Marker 0 is the fixed "start" marker. Each progress step gets index i+1, so
            // positionItemList[k] belongs to progressList[k-1].
            CreatePositionItem(0, new CrowdfundingInfoClass.ProgressInfo(), true);
            number = tempCrow.progressList.Count;
            for (int i = 0; i < number; i++)
            {
                CreatePositionItem(i + 1, tempCrow.progressList[i]);
                CreateResultItem(i, tempCrow.progressList[i], tempCrow.nowGold);
            }

            RefreshPositionItem();
            // Each progress step adds 30 to a base height of 225. Section 3 is then placed
            // directly below using the same sum.
            widgetList[2].GetComponent<UIWidget>().height = number * 30 + 225;

            //目前众筹目标及其奖励
            Extend.SetPositionY(widgetList[3].transform, widgetList[2].transform.localPosition.y - 225 - number * 30);
            introductionInfo.text = tempCrow.text;//投资人简介
            introductionInfo.MakePixelPerfect();

            // Images start 10 below the bottom of the intro label.
            float y = introductionInfo.transform.localPosition.y - introductionInfo.height - 10;
            for (int i = 0, j = bigImageList.Count; i < j; i++)
            {
                ToolScript.DestoryGameobjectList(bigImageList[i].gameObject);
            }


            number = tempCrow.imageList.Count;
            for (int i = 0; i < number; i++)
            {
                GameObject temp = GameObject.Instantiate(imagePrefab) as GameObject;
                temp.transform.parent = infoUITable.transform;
                UITexture currentBackTexture = temp.GetComponent<UITexture>();
                currentBackTexture.pivot = UIWidget.Pivot.Top;

                // 881 is only a first spacing. FinishCallback restacks the images by their real
                // heights once each texture finishes loading.
                temp.transform.localPosition = new Vector3(0, y - 881 * i, 0);
                temp.transform.localEulerAngles = Vector3.zero;
                temp.transform.localScale = Vector3.one;
                ToolScript.AddTextureToDownloadList(currentBackTexture, tempCrow.imageList[i], DownloadImageType.Thumbnail, true, FinishCallback);

                bigImageList.Add(currentBackTexture);
            }
            // Height reaches from the section top to 20 below the last image. With no images, the
            // height is left as it was.
            if (number > 0)
                widgetList[3].GetComponent<UIWidget>().height = (int)Mathf.Abs(bigImageList[number - 1].transform.localPosition.y - bigImageList[number - 1].height - 20);//画框
            //宣传图片文字

            Extend.SetPositionY(widgetList[4].transform, widgetList[3].transform.localPosition.y - widgetList[3].GetComponent<UIWidget>().height - 20);

            //赞助商
            number = tempCrow.topUserList.Count;
            Transform tempObj = null;
            for (int i = 0; i < number; i++)
            {
                // Sponsors go into widget4Grid through the sampleUser overload, which also shows
                // each sponsor's countGold.
                tempObj = CreateUserItem(i, tempCrow.topUserList[i]);
            }

            ToolScript.AddTextureToDownloadList(listBackground, tempCrow.backgroundInfo, DownloadImageType.Thumbnail);

            SetRefreshLineValue();
        }



    }

    private void CreateUserItem(int i, AuthorUserInfo info)
    {
        // Supporter avatars go into widget1Grid. The object name is the index, which
        // OnClickUserInfo logs.
        GameObject currentObject = GameObject.Instantiate(UserPrefab) as GameObject;

        currentObject.transform.parent = widget1Grid.transform;
        currentObject.transform.localPosition = Vector3.zero;
        currentObject.transform.localEulerAngles = Vector3.zero;
        currentObject.transform.localScale = Vector3.one;
        currentObject.name = i.ToString();

        //设置用户头像
        currentObject.GetComponent<UserHeadItemController>().SetInfo(info);


        UIEventListener.Get(currentObject).onClick = OnClickUserInfo;
        widget1Grid.repositionNow = true;

    }
    private Transform CreateUserItem(int i, CrowdfundingInfoClass.sampleUser info)
    {
        // Same as the author version, but the avatar goes into widget4Grid and also shows the
        // sponsor's gold.
        GameObject currentObject = GameObject.Instantiate(UserPrefab) as GameObject;

        currentObject.transform.parent = widget4Grid.transform;
        currentObject.transform.localPosition = Vector3.zero;
        currentObject.transform.localEulerAngles = Vector3.zero;
        currentObject.transform.localScale = Vector3.one;
        currentObject.name = i.ToString();
        //设置用户头像
        currentObject.GetComponent<UserHeadItemController>().SetInfo(info, info.countGold);


        UIEventListener.Get(currentObject).onClick = OnClickUserInfo;
        widget4Grid.repositionNow = true;

        return currentObject.transform;
    }
    private Transform CreateUserItem(int i, CrowdfundingInfoClass.sampleUser info, UIGrid grid)
    {
        // Builds an avatar in the given grid without gold. RefWinerList uses it for both winner
        // sections.
        GameObject currentObject = GameObject.Instantiate(UserPrefab) as GameObject;

        currentObject.transform.parent = grid.transform;
        currentObject.transform.localPosition = Vector3.zero;
        currentObject.transform.localEulerAngles = Vector3.zero;
        currentObject.transform.localScale = Vector3.one;
        currentObject.name = i.ToString();
        //设置用户头像
        currentObject.GetComponent<UserHeadItemController>().SetInfo(info);


        UIEventListener.Get(currentObject).onClick = OnClickUserInfo;
        grid.repositionNow = true;

        return currentObject.transform;
    }
    private void CreatePositionItem(int i, CrowdfundingInfoClass.ProgressInfo info, bool isFirst = false)
    {
        // Marker on the progress bar. Only the start marker gets its x here (-250, the left end).
        // RefreshPositionItem places the others along a 500-wide span.
        GameObject currentObject = GameObject.Instantiate(stagePrefab) as GameObject;

        currentObject.transform.parent = stageGroup.transform;
        currentObject.transform.localPosition = Vector3.zero;
        currentObject.transform.localEulerAngles = Vector3.zero;
        currentObject.transform.localScale = Vector3.one;
        currentObject.name = i.ToString();
        if (isFirst)
        {
            currentObject.transform.FindChild("up").GetComponent<UILabel>().text = "开始";
            currentObject.transform.FindChild("down").GetComponent<UILabel>().text = "0";
            Extend.SetPositionX(currentObject.transform, -250);
        }
        else
        {
            currentObject.transform.FindChild("up").GetComponent<UILabel>().text = info.info;
            currentObject.transform.FindChild("down").GetComponent<UILabel>().text = info.result;
        }
        positionItemList.Add(currentObject);
    }
    private void RefreshPositionItem()
    {
        // Finds the current target, which is the first threshold at or above nowGold, or the last
        // threshold once nowGold passes them all. The scan assumes the thresholds ascend.
        UILabel tempLabel = progressValue.transform.FindChild("Label").GetComponent<UILabel>();
        int nowTargetNumber = 0;
        //第n个
        int minIndex = 0;
        // Example: thresholds 100, 300, 600 and nowGold 250. At i=0, 250 > 100 and 250 <= 300, so
        // the target is 300 and minIndex is 1.
        for (int i = 0, j = tempCrow.progressList.Count; i < j; i++)
        {
            if (i == 0)
            {
                if (tempCrow.nowGold <= tempCrow.progressList[0].number)
                {
                    nowTargetNumber = tempCrow.progressList[0].number;
                    minIndex = 0;
                    break;
                }
                if (j == 1)
                {
                    nowTargetNumber = tempCrow.progressList[0].number;
                    minIndex = i;
                    break;
                }
                if (tempCrow.nowGold > tempCrow.progressList[i].number)
                {
                    if (tempCrow.nowGold <= tempCrow.progressList[i + 1].number)
                    {
                        nowTargetNumber = tempCrow.progressList[i + 1].number;
                        minIndex = i + 1;
                        break;
                    }
                }
            }
            else if (i == (j - 1))
            {
                if (tempCrow.nowGold > tempCrow.progressList[i].number)
                {
                    nowTargetNumber = tempCrow.progressList[i].number;
                    minIndex = i;
                    break;
                }
            }
            else
            {
                if (tempCrow.nowGold > tempCrow.progressList[i].number)
                {
                    if (tempCrow.nowGold <= tempCrow.progressList[i + 1].number)
                    {
                        nowTargetNumber = tempCrow.progressList[i + 1].number;
                        minIndex = i + 1;
                        break;
                    }
                }
            }
        }

        // Shifts the index by one because positionItemList[0] is the start marker.
        minIndex = minIndex + 1;
        float temp = (float)tempCrow.nowGold / (float)nowTargetNumber;

        // The label shows the raw ratio, which can exceed 100%. The slider is capped at 1. In the
        // example, 250/300 rounds to "83%".
        tempLabel.text = Mathf.RoundToInt(temp * 100) + "%";
        progressValue.value = temp > 1 ? 1 : temp;

        for (int i = 1; i < positionItemList.Count; i++)
        {
            if (i <= minIndex)
            {
                // Maps each reached threshold onto -250..250 relative to the target. In the
                // example, marker 1 goes to -250+100/300*500 ≈ -83 and marker 2 to 250, while
                // marker 3 is hidden.
                float x = -250 + (float)tempCrow.progressList[i - 1].number / (float)nowTargetNumber * 500;
                Extend.SetPositionX(positionItemList[i].transform, x);
                ToolScript.ActiveObj(positionItemList[i]);
            }
            else
            {
                ToolScript.DisActiveObj(positionItemList[i]);
            }
        }
    }
    private void CreateResultItem(int i, CrowdfundingInfoClass.ProgressInfo info, int nowNumber)
    {
        GameObject currentObject = GameObject.Instantiate(resultPrefab) as GameObject;

        currentObject.transform.parent = resultGrid.transform;
        currentObject.transform.localPosition = Vector3.zero;
        currentObject.transform.localEulerAngles = Vector3.zero;
        currentObject.transform.localScale = Vector3.one;
        currentObject.name = i.ToString();

        currentObject.GetComponent<UILabel>().text = info.result;

        // The tick Sprite appears once nowGold is at or above this step's threshold.
        if (nowNumber >= info.number)
        {
            ToolScript.ActiveObj(currentObject.transform.FindChild("Sprite").gameObject);
        }
        else
        {
            ToolScript.DisActiveObj(currentObject.transform.FindChild("Sprite").gameObject);
        }

        resultGrid.repositionNow = true;

    }

    //窗口打开时，创建抽到的奖励数量
    private void CreatePrizeItemList()
    {
        SetaPrizeInfo();

        // Old prize objects are destroyed and the list is emptied before rebuilding, so the count
        // matches GetPrizeNumber. A count of 0 creates nothing.
        ToolScript.DestoryGameobjectList(prizeList);
        prizeList.Clear();
        for (int i = tempCrow.GetPrizeNumber, j = 0; j < i; j++)
        {
            CreatePrizeItem(j);
        }
    }

    //创建抽奖奖励
    private void CreatePrizeItem(int i)
    {
        GameObject currentObject = GameObject.Instantiate(prizePrefab) as GameObject;

        currentObject.transform.parent = prizeGrid.transform;
        currentObject.transform.localPosition = Vector3.zero;
        currentObject.transform.localEulerAngles = Vector3.zero;
        currentObject.transform.localScale = Vector3.one;
        currentObject.name = i.ToString();
        prizeList.Add(currentObject);
        prizeGrid.repositionNow = true;
    }



    //设置获胜者列表
    private void ShowWinerList()
    {
        // Shows sections 5 and 6 and resets the refresh tool. Turning cloudMakeDownPush off makes
        // later pulls scroll to the list instead of requesting it again.
        List<GameObject> tempList = new List<GameObject>();
        tempList.Add(widgetList[5].gameObject);
        tempList.Add(widgetList[6].gameObject);
        ToolScript.ActiveObj(tempList);
        refreshTool.MoveBack();
        refreshTool.cloudMakeDownPush = false;
        // RefWinerList runs 0.5 s later, invoked by name.
        Invoke("RefWinerList", 0.5f);
    }

    private void RefWinerList()
    {
        int number = tempCrow.topUserList.Count;
        for (int i = 0; i < number; i++)
        {
            CreateUserItem(i, tempCrow.topUserList[i], widget5Grid);
        }
        // Section 5 starts at BLPoint. Example: 4 users and a cellHeight of 100 give a height of
        // 480, so section 6 starts 480 lower.
        Extend.SetPositionY(widgetList[5], BLPoint.localPosition.y);
        widgetList[5].GetComponent<UIWidget>().height = (int)(number * widget5Grid.cellHeight + 80);

        number = tempCrow.winerList.Count;
        for (int i = 0; i < number; i++)
        {
            CreateUserItem(i, tempCrow.winerList[i], widget6Grid);
        }
        Extend.SetPositionY(widgetList[6], BLPoint.localPosition.y - widgetList[5].GetComponent<UIWidget>().height);
        widgetList[6].GetComponent<UIWidget>().height = (int)(number * widget6Grid.cellHeight + 80);

        // When the request came from a pull, isMoveRef is true and no scroll happens here.
        // Otherwise OnClickShowWinerList runs; with GetWinerList true and cloudMakeDownPush false,
        // it scrolls to the list.
        if (!isMoveRef)
        {
            OnClickShowWinerList();
        }
    }

    private void RefAllUITable()
    {
    }

    /// <summary>
    /// 刷新界面1
    /// </summary>
    public virtual void NewsCallback()
    {
        // Pulling down only springs the view back.
        refreshTool.MoveBack();
    }

    /// <summary>
    /// 刷新界面2
    /// </summary>
    public virtual void MoreOldsCallback()
    {
        // Pulling up does work only in state "2", and canRefresh blocks re-entry until SetValue
        // resets it. The first pull requests the winner list; later pulls scroll to it. In other
        // states the view springs back.
        if (tempCrow != null && tempCrow.nowState == "2")
        {
            if (canRefresh)
            {
                canRefresh = false;
                isMoveRef = true;
                if (!GetWinerList && refreshTool.cloudMakeDownPush)
                {
                    GetServerDataControler.GDC.GetCrowdfundingWinerList(gameObject, tempCrow.id);
                }
                else if (GetWinerList && !refreshTool.cloudMakeDownPush)
                {
                    MoveToWinerList();
                    SetRefreshValue();
                }
                GetWinerList = true;
            }
        }
        else
        {
            refreshTool.MoveBack();
        }
    }




    #endregion

    #region widget5
    private void MoveToWinerList()
    {
        // Same distance as SetRefreshLineValue, less one clip height. Example: -700 - 1000 =
        // -1700.
        float heightTemp = BLPoint.transform.localPosition.y + MyScroolView.panel.baseClipRegion.w / 2 - MyScroolView.panel.baseClipRegion.y - MyScroolView.transform.localPosition.y - MyScroolView.panel.baseClipRegion.w;
        // Moves the panel and its clip offset by opposite amounts, so the clip stays in place on
        // screen while the content moves.
        Extend.SetPositionY(MyScroolView.transform, -heightTemp);
        MyScroolView.panel.clipOffset = new Vector2(MyScroolView.panel.clipOffset.x, heightTemp);
    }
    #endregion


    #region button Click
    public void OnClickBack()
    {
        // Hides the loading indicator before going back, in case a request is still pending.
        WindowManager.sInstance.HideFish();
        WindowManager.sInstance.GoToLastState();
    }

    public void OnClickShare()
    {
        //分享
        if (tempCrow != null)
        {
            // Fixed order: "c", id, main image, title, empty string. ShareSuccessForThree runs as
            // the callback.
            List<string> shareInfo = new List<string>();
            shareInfo.Add("c");
            shareInfo.Add(tempCrow.id);
            shareInfo.Add(tempCrow.mainImage);
            shareInfo.Add(tempCrow.mainTitle);
            shareInfo.Add(string.Empty);
            WindowManager.sInstance.ShowTip(TipManagerState.WMS_Share3, shareInfo, ShareSuccessForThree);
        }
    }
    public void OnClickShowJoin()
    {
        if (tempCrow != null && tempCrow.nowState == "0")
        {
            // Opens only while the state is "0".
            WindowManager.sInstance.ShowTip(TipManagerState.WMS_Reward);
        }
    }
    //抽奖提醒窗口
    public void OnClickShowGetPrize()
    {
        if (tempCrow != null && tempCrow.nowState == "1")
        {
            // Opens only while the state is "1".
            WindowManager.sInstance.ShowTip(TipManagerState.WMS_Prize);
        }
    }
    //结果列表显示
    public void OnClickShowWinerList()
    {

        if (tempCrow.nowState == "2")
        {
            // Same decision as MoreOldsCallback, without the canRefresh gate. The first call sends
            // the request; after the list is built, the call scrolls to it.
            if (!GetWinerList && refreshTool.cloudMakeDownPush)
            {
                GetServerDataControler.GDC.GetCrowdfundingWinerList(gameObject, tempCrow.id);
            }
            else if (GetWinerList && !refreshTool.cloudMakeDownPush)
            {
                MoveToWinerList();
            }

            GetWinerList = true;
        }
    }

    public void OnClickUserInfo(GameObject go)
    {
        Debug.Log(go.name);
    }
    #endregion

    #region callback

    public void FinishCallback()
    {

        //简介图片刷新
        float y = introductionInfo.transform.localPosition.y - introductionInfo.height - 10;
        int j = bigImageList.Count;
        for (int i = 0; i < j; i++)
        {
            bigImageList[i].transform.localPosition= new Vector3(0, y, 0);
            // Example: label y -100 and height 50 give a start of -160. Heights of 400 and 300
            // give positions -160 and -570, and a section 3 height of |-570-300-20| = 890.
            y = y - bigImageList[i].height-10;
        }

        if (j > 0)
            widgetList[3].GetComponent<UIWidget>().height = (int)Mathf.Abs(bigImageList[j - 1].transform.localPosition.y - bigImageList[j - 1].height - 20);//画框

        Extend.SetPositionY(widgetList[4].transform, widgetList[3].transform.localPosition.y - widgetList[3].GetComponent<UIWidget>().height - 20);
    }
    #endregion

    /// <summary>
    /// Key into CardDetailInfoManager.sInstance.CrowdfundingInfoList.
    /// </summary>
    private string crowdfundingId = string.Empty;
    List<GameObject> positionItemList = new List<GameObject>();
    List<GameObject> prizeList = new List<GameObject>();
    List<GameObject> winerList = new List<GameObject>();

    /// <summary>
    /// 正在抽奖
    /// </summary>
    bool prizing = false;

    /// <summary>
    /// Set once the winner list has been requested. Cleared again by RefWinerListFail so the next
    /// pull retries.
    /// </summary>
    bool GetWinerList = false;
    /// <summary>
    /// Set by the first pull in state "2". It stops RefWinerList from scrolling automatically.
    /// </summary>
    bool isMoveRef = false;
    List<UITexture> bigImageList = new List<UITexture>();

    private int joinMoney;

    //传导用参数
    public CrowdfundingInfoClass tempCrow;

    [HideInInspector]
    protected bool canRefresh = true;


    #region 服务器请求回调
    public void GetCrowdfundingInfoSuccess()
    {
        // Reads the entry that was cached under crowdfundingId, then draws the page.
        tempCrow = CardDetailInfoManager.sInstance.CrowdfundingInfoList[crowdfundingId];
        SetUIInfo();

        WindowManager.sInstance.HideFish();
    }
    public void GetCrowdfundingInfoFail()
    {
        WindowManager.sInstance.HideFish();
    }

    public void GetPrizeNumberSuccess()
    {
        WindowManager.sInstance.HideFish();
    }
    public void GetPrizeNumberFail()
    {
        WindowManager.sInstance.HideFish();
    }
    public void JoinSuccess()
    {
        WindowManager.sInstance.HideFish();
    }
    public void JoinFail()
    {
        WindowManager.sInstance.HideFish();
    }

    PrizeItemController tempPrizeObj;
    public void GetPrizeSuccess(string info)
    {

        // Lowers the remaining draw count locally and clears prizing.
        tempCrow.GetPrizeNumber--;

        SetaPrizeInfo();
        prizing = false;
        WindowManager.sInstance.HideFish();
    }
    public void GetPrizeFail()
    {
        Debug.Log("抽奖发生错误");
        prizing = false;
        WindowManager.sInstance.HideFish();
    }

    public void RefWinerListSuccess()
    {
        // Builds the winner list and re-enables pulling after the SetValue delay.
        ShowWinerList();
        SetRefreshValue();
        WindowManager.sInstance.HideFish();
    }
    public void RefWinerListFail()
    {
        // Clearing the flag makes the next pull send the request again.
        GetWinerList = false;
        SetRefreshValue();
        WindowManager.sInstance.HideFish();
    }
    protected void SetRefreshValue()
    {
        
            // SetValue is invoked by name after 0.5 s, so renaming it breaks this without a
            // compile error.
            Invoke("SetValue", 0.5f);
        
        
        
    }
    protected void SetValue()
    {
            refreshTool.MoveBack();

        // Re-enables MoreOldsCallback after the view has sprung back.
        canRefresh = true;
    }

    public void ShareSuccessForThree(string Platform)
    {
        // Reports the share with type "3", the platform name and this entry's id. Nothing is sent
        // when no entry is loaded.
        if (tempCrow != null)
            GetServerDataControler.GDC.Share(gameObject, 3.ToString(), Platform, tempCrow.id, string.Empty);
    }
    public void ShareReceived()
    {

    }
    #endregion
}
