/*
 * Lets the user pick an amount of in-game money and spend it on a crowdfunding, a game, a story
 * chapter or a card, then sends that request. Start reads WindowManager's current state and the
 * previous window to choose the target, the step size and the wording. The add and subtract
 * buttons move nowValue in whole steps. Join sends the request for the current state, and sendLock
 * blocks a second send. The result methods call SetInfo to switch the panel between picking ("0"),
 * short of money ("1") and finished ("2"), and SetLabelInfo picks crowdfunding/game or reward
 * wording throughout.
 */
using System.Collections.Generic;
using UnityEngine;

public class RewardTipWindowController : TipWindowParent
{
    /// <summary>
    /// Start tints this backdrop at alpha 70 of 255 for most states and at alpha 1 when the tip is
    /// opened from the game state.
    /// </summary>
    public UITexture hideBackground;
    public GameObject normal;

    public GameObject over;

    public UILabel upBubbleInfo;

    public UILabel downBubbleInfo;

    public UILabel upMaoneyNumber;

    public UILabel downMoneyNumber;

    public UILabel showMoneyNumber;

    /// <summary>
    /// Amount per button press. Start sets it to the crowdfunding's stepGold when that data exists,
    /// and to 1 for the game, story and card states; in any other case the 10 stays.
    /// </summary>
    private int stepNumber = 10;

    public GameObject normalTitle;

    public GameObject errorInfo;

    public GameObject joinButton;

    public GameObject storeButton;

    public GameObject knowButton;

    public UISprite addButtonSprite;

    public UISprite subButtonSprite;

    public UILabel addButtonStepInfo;
    public UILabel subButtonStepInfo;

    public UITexture role;

    public UILabel titleLabel;

    public UILabel overLabel;

    public UILabel joinInfoLabel;

    /// <summary>
    /// The chosen amount. Start sets it to one step and only the add and subtract handlers change
    /// it, so it stays a multiple of stepNumber.
    /// </summary>
    private int nowValue;

    private StoryChapterInfoClass tempStory;

    private CrowdfundingInfoClass tempCrow;

    private TopicInfoClass tempCardInfo;

    private WindowManager.CallBack callback;

    void Start()
    {
        nowValue = 0;
        // Shows the picking layout first. Its money text shows 0 until the end of Start, when
        // nowValue is set.
        SetInfo("0");
        SetLabelInfo(titleLabel, "请选择参与金额", "请选择打赏金额");

        if (WindowManager.sInstance.CurrentState == WindowManagerState.WMS_Crowdfunding)
        {
            // The crowdfunding is read from the window that opened this tip. If it is null,
            // stepNumber keeps its default of 10.
            tempCrow = WindowManager.sInstance.lastWindow.GetComponent<CrowdfundingInfoWindowController>().tempCrow;
            
            if (tempCrow != null)
            {
                stepNumber = tempCrow.stepGold;
            }
            hideBackground.color = new Color32(0, 0, 0, 70);
            joinInfoLabel.text = "马上参与";
        }
        else if (WindowManager.sInstance.CurrentState == WindowManagerState.WMS_Game)
        {
            stepNumber = 1;
            hideBackground.color = new Color32(0, 0, 0, 1);
            joinInfoLabel.text = "支持建设";
        }
        else if (WindowManager.sInstance.CurrentState == WindowManagerState.WMS_StoryRead)
        {
            tempStory = WindowManager.sInstance.lastWindow.GetComponent<StoryReadWindowController>().tempStoryChapterInfo;
            stepNumber = 1;
            hideBackground.color = new Color32(0, 0, 0, 70);
            joinInfoLabel.text = "马上打赏";
        }
        else if (WindowManager.sInstance.CurrentState == WindowManagerState.WMS_StoryInfo)
        {
            StoryInfo temp = WindowManager.sInstance.lastWindow.GetComponent<StoryInfoWindowController>().tempStoryInfo;
            // The last entry of storySampleInfo is the chapter key. If the cache lacks that key,
            // tempStory stays null and Join sends nothing for this state.
            if (CardDetailInfoManager.sInstance.StoryChapterList.ContainsKey(temp.storySampleInfo[temp.storySampleInfo.Count-1]))
            {
                tempStory = CardDetailInfoManager.sInstance.StoryChapterList[temp.storySampleInfo[temp.storySampleInfo.Count - 1]];
                // Puts the story's author id on the chapter before tempStory is handed to
                // RewardGold in Join.
                tempStory.authorId = temp.singleAuthor;
            }
            stepNumber = 1;
            hideBackground.color = new Color32(0, 0, 0, 70);
            joinInfoLabel.text = "马上打赏";
        }
        else if (WindowManager.sInstance.CurrentState == WindowManagerState.WMS_CardShow)
        {
            // The card info is read later by Join to pick the recipient and the card type.
            tempCardInfo = WindowManager.sInstance.lastWindow.GetComponent<CardShowWindow>().info;
            stepNumber = 1;
            hideBackground.color = new Color32(0, 0, 0, 70);
            joinInfoLabel.text = "马上打赏";
        }

        addButtonStepInfo.text = stepNumber.ToString();
        subButtonStepInfo.text = stepNumber.ToString();
        // The amount starts at one step; for example, a stepGold of 10 shows 10.
        nowValue = stepNumber;
        showMoneyNumber.text = nowValue.ToString();
        SetButtonImage();
        // Makes the back action close this tip.
        CoroutineProvider.sInstance.tipBack = OnClickClose;
    }
    private float timeValue;

    public UIPanel clipPanel;

    private float clipoffsetX;
    /// <summary>
    /// Slides the clip panel in once 0.8 s have passed. At 0.8 s the offset is -560 + 560 × (0.8 −
    /// 1) = -672, and it reaches 0 at 2 s, after which it is clamped to 0.
    /// </summary>
    void Update()
    {
        timeValue += Time.deltaTime;
        if (timeValue >= 0.8f)
        {
            clipoffsetX = -560f + (560f * (timeValue - 1f));
            if (clipoffsetX >= 0)
            {
                clipoffsetX = 0;
            }
            clipPanel.GetComponent<UIPanel>().clipOffset = new Vector2(clipoffsetX, 0);
        }
    }

    public void SetCallback(WindowManager.CallBack tempCallback)
    {
        callback = tempCallback;
    }


    /// <summary>
    /// Switches the layout by a string code: "0" is the amount picker, "1" is the short-of-money
    /// view with the store button, and "2" is the finished view.
    /// </summary>
    public void SetInfo(string type)
    {
        switch (type)
        {
            case "0":
                SetLabelInfo(upBubbleInfo, "想参与几人份的众筹？每多一份就多一个抽奖机会~", "一个咸钱在异世界就是一块钱哦，那么，想赏他几个？");
                SetMoneyNumber();
                role.mainTexture = ToolScript.GetImage("npc_yfn_02");

                // The objects to hide are switched off before the objects to show are switched on.
                List<GameObject> tempNoActive = new List<GameObject>();
                tempNoActive.Add(over);
                tempNoActive.Add(errorInfo);
                tempNoActive.Add(storeButton);
                tempNoActive.Add(knowButton);
                ToolScript.DisActiveObj(tempNoActive);

                tempNoActive = new List<GameObject>();
                tempNoActive.Add(normal);
                tempNoActive.Add(joinButton);
                tempNoActive.Add(normalTitle);
                ToolScript.ActiveObj(tempNoActive);
                break;
            // The same card as "0", with the join button and title swapped for the error text and
            // the store button.
            case "1":
                SetLabelInfo(upBubbleInfo, "没关系，先充个值再来吧，等你~", "这个咸钱币并不代表什么~~但是能让我多看你一眼，还不快去充值~");
                SetMoneyNumber();
                role.mainTexture = ToolScript.GetImage("npc_yfn_03");

                tempNoActive = new List<GameObject>();
                tempNoActive.Add(over);
                tempNoActive.Add(joinButton);
                tempNoActive.Add(normalTitle);
                tempNoActive.Add(knowButton);
                ToolScript.DisActiveObj(tempNoActive);

                tempNoActive = new List<GameObject>();
                tempNoActive.Add(normal);
                tempNoActive.Add(errorInfo);
                tempNoActive.Add(storeButton);
                ToolScript.ActiveObj(tempNoActive);
                break;
            case "2":
                SetLabelInfo(upBubbleInfo, "感谢参与！众筹结束后别忘了来玩哦！", "这还差不多——感谢惠顾~~等下次蓄满后再来吧~");
                SetMoneyNumber();
                role.mainTexture = ToolScript.GetImage("npc_yfn_01");
                SetLabelInfo(overLabel, "参与众筹成功", "打赏成功");

                // Only the game state also triggers an effect on the game window behind the tip.
                if (WindowManager.sInstance.CurrentState == WindowManagerState.WMS_Game)
                {
                    WindowManager.sInstance.lastWindow.GetComponent<GameWindowController>().PlayFront();
                }

                ToolScript.DisActiveObj(normal);
                ToolScript.ActiveObj(over);
                WaitClose();
                break;

        }
        // Every case ends by showing nowValue again.
        showMoneyNumber.text = nowValue.ToString();
    }

    public void SetMoneyNumber()
    {
        upMaoneyNumber.text = MyUserInfoManager.sInstance.moneyNumber.ToString();
        downMoneyNumber.text = MyUserInfoManager.sInstance.moneyNumber.ToString();
    }

    public void OnClickStore()
    {
        // Passes SetMoney as the callback so both balance labels can be refreshed after the shop.
        WindowManager.sInstance.ShowTip(TipManagerState.WMS_ShopFromCrow, SetMoney, null);
    }

    public void SetMoney()
    {
        upMaoneyNumber.text = MyUserInfoManager.sInstance.moneyNumber.ToString();
        downMoneyNumber.text = MyUserInfoManager.sInstance.moneyNumber.ToString();
    }

    /// <summary>
    /// Greys a button when its next press would be refused, using the same tests as the click
    /// handlers. With a step of 10, a balance of 25 and nowValue 20, add is grey because 30 &gt;
    /// 25. Subtract is grey at 10 because 10 − 10 ≤ 0, so the amount never drops below one step.
    /// </summary>
    public void SetButtonImage()
    {
        if (nowValue + stepNumber > MyUserInfoManager.sInstance.moneyNumber)
        {
            addButtonSprite.spriteName = "money_button_add_g";
        }
        else
        {
            addButtonSprite.spriteName = "money_button_add";
        }

        if (nowValue - stepNumber <= 0)
        {
            subButtonSprite.spriteName = "money_button_minus_g";
        }
        else
        {
            subButtonSprite.spriteName = "money_button_minus";
        }
    }

    public void OnClickAddMoney()
    {
        // A press on the greyed button does nothing, so the amount can't go past the balance.
        if (nowValue + stepNumber > MyUserInfoManager.sInstance.moneyNumber)
        {
            return;
        }
        nowValue = nowValue + stepNumber;
        showMoneyNumber.text = nowValue.ToString();
        SetButtonImage();
    }

    public void OnClickSubMoney()
    {
        if (nowValue - stepNumber <= 0)
        {
            return;
        }
        nowValue = nowValue - stepNumber;
        showMoneyNumber.text = nowValue.ToString();
        SetButtonImage();
    }

    private bool sendLock = false;

    /// <summary>
    /// The lock is set before any request and is released only in RewardSuccess, RewardNoMoney and
    /// RewardFail.
    /// </summary>
    public void Join()
    {
        if (sendLock)
        {
            return;
        }

        sendLock = true;


        if (WindowManager.sInstance.CurrentState == WindowManagerState.WMS_Crowdfunding)
        {
            // The last argument is the number of shares; for example, 30 gold with a stepGold of
            // 10 sends "3". The division is exact because nowValue moves in stepGold steps.
            GetServerDataControler.GDC.JoinCrowdfunding(this.gameObject, tempCrow.id, nowValue.ToString(), "1", (nowValue / tempCrow.stepGold).ToString());
        }
        else if (WindowManager.sInstance.CurrentState == WindowManagerState.WMS_Game)
        {
            // In the game state the step is 1, so the amount and the count are the same value.
            GetServerDataControler.GDC.JoinCrowdfunding(this.gameObject, AllTempData.sInstance.gameId, nowValue.ToString(), "2", nowValue.ToString());
        }
        else if (WindowManager.sInstance.CurrentState == WindowManagerState.WMS_CardShow)
        {
            if (tempCardInfo != null)
            {
                // The recipient is the first entry in replayList, so that list must hold at least
                // one entry. Only relation cards also send mainId; other card types send an empty
                // string.
                if (tempCardInfo.cardType == CardType.relation)
                {
                    GetServerDataControler.GDC.RewardCard(this.gameObject, tempCardInfo.replayList[0].userId, tempCardInfo.replayList[0].userType, tempCardInfo.id, ((int)tempCardInfo.cardType).ToString(), nowValue.ToString(),tempCardInfo.mainId);
                }
                else
                {
                    GetServerDataControler.GDC.RewardCard(this.gameObject, tempCardInfo.replayList[0].userId, tempCardInfo.replayList[0].userType, tempCardInfo.id, ((int)tempCardInfo.cardType).ToString(), nowValue.ToString(),string.Empty);
                }
            }
        }
        else
        {
            if (tempStory != null)
            {
                GetServerDataControler.GDC.RewardGold(this.gameObject, nowValue.ToString(), tempStory);
            }
        }
    }

    /// <summary>
    /// Unlocks sending, shows the finished view, reports the amount and then runs any callback set
    /// through SetCallback.
    /// </summary>
    public void RewardSuccess()
    {
        sendLock = false;
        SetInfo("2");
        AndroidAndIos.sInstance.UmengReward(nowValue.ToString());
        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// Unlocks sending and shows the short-of-money view with the store button.
    /// </summary>
    public void RewardNoMoney()
    {
        sendLock = false;
        SetInfo("1");
    }

    /// <summary>
    /// Unlocks sending but keeps the picker open, so the user can try again.
    /// </summary>
    public void RewardFail()
    {
        sendLock = false;
        WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, TipImageType.error);
    }

    /// <summary>
    /// Shows the finished view. In the game state it also refreshes the game window and uses a
    /// different report call than the other states.
    /// </summary>
    public void JoinSuccess()
    {
        SetInfo("2");
        if (WindowManager.sInstance.CurrentState == WindowManagerState.WMS_Game)
        {
            WindowManager.sInstance.lastWindow.GetComponent<GameWindowController>().Refresh();
            AndroidAndIos.sInstance.UmengJoinCrow1(nowValue.ToString());
        }
        else
        {
            AndroidAndIos.sInstance.UmengJoinCrow2(nowValue.ToString());
        }
    }

    public void JoinFail()
    {
        SetInfo("1");
    }

    /// <summary>
    /// Uses str1 for the crowdfunding and game states and str2 for the story, card and any other
    /// states.
    /// </summary>
    public void SetLabelInfo(UILabel label, string str1, string str2)
    {
        if ((WindowManager.sInstance.CurrentState == WindowManagerState.WMS_Crowdfunding) || (WindowManager.sInstance.CurrentState == WindowManagerState.WMS_Game))
        {
            label.text = str1;
        }
        else
        {
            label.text = str2;
        } 
    }
}
