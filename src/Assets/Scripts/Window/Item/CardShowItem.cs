/*
 * Fills one floor of a thread view, either the opening post or a reply, from a ReplyInfoClass
 * record. It sets the author head, frame, name and badges, the text, image and video attachments
 * and nested replies, and then either vote, tipping and KOL widgets for floor "1" or a hot, new or
 * all-replies header for other floors. The owning window calls SetTippingInfo and SetRedPacketInfo
 * first, then SetCardShowWindow, which skips a record already shown, or ResetCardInfo, which
 * always rebuilds. Both schedule TableReset, and click handlers report back through WindowManager,
 * AndroidAndIos and the window held in Mwindow, sharing info, images and the tipping counters.
 */
using UnityEngine;
using System.Collections.Generic;
 
public class CardShowItem : MonoBehaviour
{
    public UITexture Icon;
    public UITexture frameTexture;
    public GameObject CardImage;

    public UILabel NikeName;
    public UILabel Title;
    public UILabel CardDetaileds;
    public UILabel PushTime;
    public UITable itemTable;
    public UISprite Authinfo;
    /// <summary>
    /// Image urls copied from info.imageList; their indices line up with info.wList, info.hList and
    /// info.gotoTargetUrlList, which CreatNewImage and ImageOnClick read by the same index.
    /// </summary>
    private List<string> images;
    public GameObject Replys;
    public GameObject Line;

    /// <summary>
    /// Id passed through to AndroidAndIos.OpenReply when the user replies to this floor.
    /// </summary>
    private string mainUserID;
    /// <summary>
    /// The record currently shown; SetCardShowWindow compares its id and replyType with the
    /// incoming record to decide whether to rebuild.
    /// </summary>
    public ReplyInfoClass info;
    public GameObject BtnMore;
    /// <summary>
    /// Owning window object; the handlers look up CardShowWindow, NoticeFloorDetils or FloorDetils
    /// components on it and call whichever exist.
    /// </summary>
    public GameObject Mwindow;
    private WindowManager.CallBackIn call;
    public GameObject BtnReply;
    public GameObject ADCollider;
    public UISprite flag;
    public UILabel lv;
    public UILabel floorNum;
    /// <summary>
    /// Window object stored by SetTippingInfo; Btnpraise reads its CardShowWindow, and
    /// RewardSuccessCallback passes it back into SetTippingInfo.
    /// </summary>
    private GameObject cardWindow;
    
    public GameObject TipWidth;
    public UILabel tipsInfo;
    public GameObject NormalSendBtnObj;
    public GameObject TipSendBtnObj;
    public UILabel tipNum;
    public UITexture tipHeadImg;
    public GameObject TipHeads;
    public UILabel MoreHeadLabel;

    /// <summary>
    /// Zero means the current user has not tipped this card yet; RewardSuccessCallback only counts
    /// a new tip in that state and then sets it to the new total.
    /// </summary>
    private int MiWasRewardIndex;
    /// <summary>
    /// Tip count shown as the "已赏" label; SetHeadList adds the extra "more" label when it exceeds
    /// 9.
    /// </summary>
    private int MtipNums;
    public CardType mcardType;
    /// <summary>
    /// Title text for the tipping area, read once in Awake and reused by every SetTipping call.
    /// </summary>
    private string tipShowtext;
    /// <summary>
    /// Head urls of tippers, newest first after RewardSuccessCallback inserts at index 0.
    /// </summary>
    private List<string> MrewardHeadImgs;

    public GameObject VoteDetails;
    public UILabel VoteTimes;
    public UILabel VoteTimeInfo;
    public GameObject VoteTimeShow;
    /// <summary>
    /// Passed unchanged to VoteController.SetVoteWidgetInfo for vote cards.
    /// </summary>
    public string idInfo;

    public GameObject redPacketObj;
    public UILabel rePacketText;
    public UISprite rePacketIcon;
    /// <summary>
    /// Red packet flag and the two counts are only stored by SetRedPacketInfo and take effect on
    /// the next SetCardShowWindow or ResetCardInfo.
    /// </summary>
    private bool isredPacket;
    private int beginMoneyNumber;
    private int remainMoneyNumber;
    public GameObject newOrHotlogo;
	public UILabel leftLabel;
	public UILabel RightLabel;
	public UILabel middleLabel;
    public GameObject KOLTalkInfo;
    public GameObject KolHeadImgGrid;
    public GameObject KOLHeadImgItem;
    public List<UserBaseInfo> KolTalkUserInfo;

    public GameObject VideoImg;
    /// <summary>
    /// Set to the index of the latest image created by CreatNewImage.
    /// </summary>
    private int mindex;
    void Awake()
    {
        // Loaded once here so SetTipping does not query ToolScript on every rebuild.
        tipShowtext = ToolScript.GetCardRewardTitle();
    }

    /// <summary>
    /// Builds the whole floor from temp; count is the reply threshold above which BtnMore is shown,
    /// while the nested ReplyList is initialised with a fixed 5.
    /// </summary>
    public void SetCardShowWindow(ReplyInfoClass temp, string mainUid, GameObject go, int count)
    {
        // Returns early when the same reply is shown again; the same id with a different
        // replyType, such as a hot or new copy of a reply, is still rebuilt.
        if (info != null && info.id == temp.id && info.replyType == temp.replyType)
            return;
        
		mainUserID = mainUid;
        info = temp;
        Mwindow = go;
		// Widget height comes from the precomputed info.WidgetSize and is set again after layout,
		// near the end of this method.
		gameObject.GetComponent<UITexture>().height = info.WidgetSize;
        // Places the table half the widget height below the origin, for example y = -200 for a
        // WidgetSize of 400.
        itemTable.transform.position = new Vector3(0, -info.WidgetSize / 2, 0);//加速刷新widget数据
        // NGUI color tags wrap the relative time; SetDel below overwrites this text with a delete
        // or report suffix.
        PushTime.text = "[a1a1a1ff]" + ToolScript.GetSubNowTimeFormat(info.releaseTime, false, 1)+"[-]";
        // Floor number shown in the NGUI color tag followed by the floor suffix.
        floorNum.text = "[FA928EFF] "+info.floornumber+"楼[-]";
        floorNum.gameObject.SetActive(true);
        Title.gameObject.SetActive(false);
        this.KOLTalkInfo.SetActive(false);
        // Name x is reset on every build because the same widget is filled with different records.
        NikeName.transform.localPosition =new Vector3(-195,NikeName.transform.localPosition.y ,NikeName.transform.localPosition.z);
        
        //是否楼主
        if (!temp.isSender)
            flag.transform.localPosition = new Vector3(-190, flag.transform.localPosition.y, flag.transform.localPosition.z);
        else
        {
            // The sender's flag moves right to -130 to make room for the Authinfo badge; KOL talk
            // cards use -114 and swap the badge sprite.
            flag.transform.localPosition = new Vector3(-130, flag.transform.localPosition.y, flag.transform.localPosition.z);

            if (mcardType == CardType.kolTalk)
            {
                flag.transform.localPosition = new Vector3(-114, flag.transform.localPosition.y, flag.transform.localPosition.z);
                this.Authinfo.spriteName = "icon_landlord2";
                this.Authinfo.MakePixelPerfect();
            }
        } 
            
        NikeName.text = info.userName;
		// Badge visible only on the sender's floors; floor "1" forces it on again below.
		Authinfo.gameObject.SetActive(info.isSender);//楼主回复
        //得到该卡片对应图片并加载出来
		var changeHeadInfo = ChangeUserBaseInfoManager.GetConfigAnimationHead(temp.animationHeadId);
		if(changeHeadInfo!=null)
			ToolScript.AddTextureToDownloadList(Icon.gameObject.GetComponent<AnimationHeadController>(), changeHeadInfo, gameObject.GetComponent<LoopWidget>().id, false);
        else
			ToolScript.AddTextureToDownloadList(Icon, info.userId, info.userHead, info.userHeadVersion, DownloadImageType.HeadImage, gameObject.GetComponent<LoopWidget>().id);

		// The frame is only requested when a frame config exists for outFrameId.
		var changeFrameInfo = ChangeUserBaseInfoManager.GetConfigFrame(temp.outFrameId);
		if(changeFrameInfo!=null)
			ToolScript.AddTextureToDownloadList(frameTexture, changeFrameInfo.url, DownloadImageType.frame, gameObject.GetComponent<LoopWidget>().id);
		// SetDel sets PushTime's text and click handler; for floor "1" the handler is replaced
		// just below but the text stays.
		SetDel();
        // Floor "1" is the opening post: it shows the title, hides the reply button and forces the
        // badge.
        if (temp.floornumber == "1")//楼主
        {
            BtnReply.SetActive(false);
            Title.transform.localPosition = new Vector3(0, -15, 0);

            Title.text = temp.pTitle;
            Title.gameObject.SetActive(true);
            // Text width 560 and y -15 are the base layout; a userType "1" author moves details to
            // y 0 later, except on floor "1".
            CardDetaileds.GetComponent<UIWidget>().width = 560;
            CardDetaileds.transform.localPosition = new Vector3(0, -15, 0);
			Authinfo.gameObject.SetActive(true);//楼主
            flag.transform.localPosition = new Vector3(-130, flag.transform.localPosition.y, flag.transform.localPosition.z);
            if (mcardType == CardType.kolTalk)
            {
                flag.transform.localPosition = new Vector3(-114, flag.transform.localPosition.y, flag.transform.localPosition.z);
                this.Authinfo.spriteName = "icon_landlord2";
                this.Authinfo.MakePixelPerfect();
            }
            // The card owner clicking the time label deletes the whole card through OnBtnOneDel;
            // anyone else reports it.
            if (temp.userId == MyUserInfoManager.sInstance.uuId)
                UIEventListener.Get(PushTime.gameObject).onClick = OnBtnOneDel;
            else
                UIEventListener.Get(PushTime.gameObject).onClick = OnBtnReport;
        }
        else
        {
            // Blocked replies lose the reply button here; the ad and non-ad block near the end
            // sets BtnReply again.
            if (temp.isBlock)
                ToolScript.DisActiveObj(BtnReply);
            else
                ToolScript.ActiveObj(BtnReply);
            VoteTimeShow.SetActive(false);
            CardDetaileds.GetComponent<UIWidget>().width = 560;
            CardDetaileds.transform.localPosition = new Vector3(0, -15, 0);
        }

		// Attachments sit 5 units lower when there is no text above them and 5 units higher when
		// there is.
		if (string.IsNullOrEmpty(info.text))
			CardImage.transform.localPosition = new Vector3(0.0f, -5.0f);
		else
			CardImage.transform.localPosition = new Vector3(0.0f, 5.0f);
        // Sprite chosen from userType and userKind; the switch then decides which of flag and
        // level label are visible.
        flag.spriteName=ToolScript.GetUserTypeSpriteName(temp.userType,temp.userKind);
        flag.MakePixelPerfect();
        switch(temp.userType)
        {
            case "0":
                ToolScript.ActiveObj(flag.gameObject);
                ToolScript.DisActiveObj(lv.gameObject);
                break;
            // Only userType "1" shows the level label, and it also lifts the title and the details
            // of non-first floors to y 0.
            case "1":
                {
                    ToolScript.ActiveObj(flag.gameObject);
                    lv.text = temp.userLv;
                    Title.transform.localPosition = new Vector3(0, 0, 0);
                    if(temp.floornumber != "1") 
                        CardDetaileds.transform.localPosition = new Vector3(0, 0, 0);
                    ToolScript.ActiveObj(lv.gameObject);
                    break;
                }
            case "2":
                ToolScript.ActiveObj(flag.gameObject);
                ToolScript.DisActiveObj(lv.gameObject);
                break;
            // Unknown user types hide the flag; lv keeps whatever state it had.
            default:
                ToolScript.DisActiveObj(flag.gameObject);
                break;
        }
        
        // MarkAsChanged makes NGUI rebuild the label geometry for the new text.
        if(!string.IsNullOrEmpty(info.text))
        {
            CardDetaileds.text = info.text;
            CardDetaileds.MarkAsChanged();
            CardDetaileds.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            // Hiding the parent collapses the whole text container for image-only floors.
            CardDetaileds.transform.parent.gameObject.SetActive(false);
        }

        images = info.imageList;

        // Destroys attachments and reply labels from the previous record; it must run before the
        // Creat calls or old children would remain next to the new ones.
        ClearInfo();
        // A record with no videos hides both the video table and its parent.
        if(info.videoInfo.Count<=0)
        { 
            VideoImg.SetActive(false);
            VideoImg.transform.parent.gameObject.SetActive(false);
        }else
        {
           
            VideoImg.transform.parent.gameObject.SetActive(true);
            VideoImg.SetActive(true);
            for (var i = 0; i < info.videoInfo.Count; i++)
            {
                CreatVideoImage(info.videoInfo[i]);
            }
        }
            
        //创建图片附件
        if (images.Count <= 0)
        {
            CardImage.SetActive(false);
            CardImage.transform.parent.gameObject.SetActive(false);
        }
           
        else
        {
            CardImage.transform.parent.gameObject.SetActive(true);
            CardImage.SetActive(true);
            for (var i = 0; i < images.Count; i++)
            { 
                // Empty urls are skipped but the loop index is kept, so each item name still
                // matches its slot in wList, hList and gotoTargetUrlList.
                if(images[i] != string.Empty)
                    CreatNewImage(i);
            }
        }
           
        // Nested replies are limited to 5 here; BtnMore shows when the reply list is longer than
        // count, for example 4 replies with count 3.
        Replys.GetComponent<ReplyList>().InitReplys(temp, 5);
        //更多回复
        if (info.info.Count <= count)
            BtnMore.SetActive(false);
        else
            BtnMore.SetActive(true);
        // Vote widgets are hidden first so that only the vote branch below turns them back on.
        VoteTimeShow.SetActive(false);     
        VoteDetails.SetActive(false);      
        if (info.floornumber == "1")//楼主
        {
            BtnReply.gameObject.SetActive(false);
            Replys.SetActive(false);
            Line.SetActive(false);
            newOrHotlogo.SetActive(false);
            // Vote cards replace tipping with the vote widget; a finished vote shows a fixed
            // result text with the right anchor at 75, otherwise a countdown starts.
            if (mcardType == CardType.vote)
            {
                TipWidth.SetActive(false);
                VoteDetails.GetComponent<VoteController>().SetVoteWidgetInfo(gameObject,info,idInfo);
                VoteDetails.SetActive(true);
                VoteTimeShow.SetActive(true);
                if (info.voteFinish)
                {
                    VoteTimeInfo.gameObject.SetActive(true);
                    VoteTimeInfo.text = "[626262]投票结果已出[-]";
                    VoteTimeInfo.rightAnchor.absolute = 75;
                    VoteTimes.gameObject.SetActive(false);
                } else {
                    VoteTimeInfo.gameObject.SetActive(true);
                    // IsInvoking keeps repeated builds from stacking several one-second
                    // SetVoteTime timers.
                    if (!IsInvoking("SetVoteTime"))
                        InvokeRepeating("SetVoteTime", 0.0f, 1.0f);
                }
            }
            else if (mcardType == CardType.kolTalk)
            {
                // KOL talk cards show tipping plus the row of participant heads built by
                // SetKOLTalkInfo.
                VoteTimeShow.SetActive(false);
                VoteDetails.SetActive(false);
                TipWidth.SetActive(true);
                SetTipping();
                SetKOLTalkInfo(info.joinTalkUserList);
            }
            else
            {
                VoteTimeShow.SetActive(false);
                VoteDetails.SetActive(false);
                TipWidth.SetActive(true);
                SetTipping();
            }
        }
        else
        {
            // Non-first floors drop tipping and show the separator and nested replies unless a
            // replyType header replaces the line.
            TipWidth.SetActive(false);
            Line.SetActive(true);
            Replys.SetActive(true);


            // replyType picks the header: 2 is hot, 1 is new, 0 is a plain all-replies title, 3 is
            // a clickable "view all" row, anything else keeps the line. CheckAllReply is added
            // with += only for 3 and removed with -= in the other branches.
            if (info.replyType == 2)
            {
                    Line.SetActive(false);
                    newOrHotlogo.SetActive(true);
					leftLabel.text = "Hot";
					RightLabel.text = "◆最热回复";
					leftLabel.gameObject.SetActive(true);
					RightLabel.gameObject.SetActive(true);
					middleLabel.gameObject.SetActive(false);
                UIEventListener.Get(newOrHotlogo).onClick -= CheckAllReply;
            }
            else
                if (info.replyType == 1)
                {
                    Line.SetActive(false);
                    newOrHotlogo.SetActive(true);
                    leftLabel.text = "New";
                    RightLabel.text = "◆最新回复";
					leftLabel.gameObject.SetActive(true);
					RightLabel.gameObject.SetActive(true);
					middleLabel.gameObject.SetActive(false);
                    UIEventListener.Get(newOrHotlogo).onClick -= CheckAllReply;
                }
                else if (info.replyType == 0)
                    {
                        Line.SetActive(false);
                        newOrHotlogo.SetActive(true);
					leftLabel.gameObject.SetActive(false);
					RightLabel.gameObject.SetActive(false);
					middleLabel.gameObject.SetActive(true);
					middleLabel.text = "全部回复";
                        UIEventListener.Get(newOrHotlogo).onClick -= CheckAllReply;
                    }
                    else if (info.replyType == 3)
                    {
                        Line.SetActive(false);
                        newOrHotlogo.SetActive(true);
					leftLabel.gameObject.SetActive(false);
					RightLabel.gameObject.SetActive(false);
					middleLabel.text = "点击查看全部回复";
					middleLabel.gameObject.SetActive(true);
                        UIEventListener.Get(newOrHotlogo).onClick += CheckAllReply;
                    }
                    else
                    {
                        Line.SetActive(true);
                        newOrHotlogo.SetActive(false);
                        UIEventListener.Get(newOrHotlogo).onClick -= CheckAllReply;
                }
        }
        // Height is applied again after the layout changes above.
        gameObject.GetComponent<UITexture>().height = info.WidgetSize;
        // Ads stretch the collider over the whole widget, hide reply, floor and time, and show the
        // ad sprite for userKind "0" or a transparent sprite otherwise.
        if (info.isAD)
        {
            ADCollider.GetComponent<UISprite>().height = info.WidgetSize;
            BtnReply.gameObject.SetActive(false);
            floorNum.gameObject.SetActive(false);
            ADCollider.SetActive(true);
            ToolScript.ActiveObj(flag.gameObject);
            ToolScript.DisActiveObj(lv.gameObject);
            ToolScript.DisActiveObj(PushTime.gameObject);
            if (info.userKind == "0")
            {
                flag.spriteName = "icon_cm";
                flag.MakePixelPerfect();
            }
            else
                flag.spriteName = "ty_transparency";
        }
        else
        {
            // Non-ad floors get the reply button back only when they are not floor "1" and not
            // marked isHotOrNew.
            if (info.floornumber != "1" && !info.isHotOrNew)
                BtnReply.gameObject.SetActive(true);
            floorNum.gameObject.SetActive(true);
            ADCollider.SetActive(false);
            ToolScript.ActiveObj(PushTime.gameObject);
        }

        // Floor "1" shows either the remaining packet count or, when remainMoneyNumber is 0, a
        // message using beginMoneyNumber; other floors show the packet only if this reply got
        // money.
        if (isredPacket)
        {
            redPacketObj.SetActive(true);
            if (info.floornumber == "1")
            {
                if (remainMoneyNumber == 0)
                {
                    rePacketText.color = new Color32(199, 135, 21, 255);
                    rePacketText.text = "本帖  " + beginMoneyNumber.ToString() + "  个红包已全被捕获";
                    rePacketIcon.spriteName = "posts_icon_redpacket";
                    rePacketIcon.MakePixelPerfect();
                }
                else
                {
                    rePacketText.color = new Color32(255, 117, 117, 255);
                    rePacketText.text = "本贴红包剩余  " + remainMoneyNumber.ToString() + "  个";
                    rePacketIcon.spriteName = "posts_icon_redpacket";
                    rePacketIcon.MakePixelPerfect();
                }               
            }
            else
            {
                if (info.GetMoney)
                {
                    rePacketText.color = new Color32(255, 117, 117, 255);
                    rePacketText.text = "捕获了一只野生的红包";
                    rePacketIcon.spriteName = "posts_icon_redpacket1";
                    rePacketIcon.MakePixelPerfect();
                }
                else
                    redPacketObj.SetActive(false);
            }                  
        }
        else
            redPacketObj.SetActive(false);

        // Time label x follows the badge: flag x plus level width plus 110 for userType "1",
        // otherwise flag x plus flag width plus 10, for example -130 + 30 + 10 = -90.
        if (info.userType == "1")
            PushTime.transform.SetPositionX(flag.transform.localPosition.x + lv.width + 110);
        else
            PushTime.transform.SetPositionX(flag.transform.localPosition.x + flag.width + 10);
        // Tables are repositioned 0.1 seconds later, once the children created above are attached.
        Invoke("TableReset", 0.1f);
    }
    // 更新一些信息
    public void ResetCardInfo(ReplyInfoClass temp, string mainUid, GameObject window, int count)
    {
        mainUserID = mainUid;
        info = temp;
        Mwindow = window;
        gameObject.GetComponent<UITexture>().height = info.WidgetSize;
        itemTable.transform.position = new Vector3(0, -info.WidgetSize / 2, 0);//加速刷新widget数据
        PushTime.text = "[a1a1a1ff]" + ToolScript.GetSubNowTimeFormat(info.releaseTime, false, 1)+"[-]";
        floorNum.gameObject.SetActive(true);
        Title.gameObject.SetActive(false);
        this.KOLTalkInfo.SetActive(false);
        NikeName.transform.localPosition = new Vector3(-195, NikeName.transform.localPosition.y, NikeName.transform.localPosition.z);

        if (!temp.isSender)
            flag.transform.localPosition = new Vector3(-190, flag.transform.localPosition.y, flag.transform.localPosition.z);
        else
        {
            flag.transform.localPosition = new Vector3(-130, flag.transform.localPosition.y, flag.transform.localPosition.z);

            if (mcardType == CardType.kolTalk)
            {
                flag.transform.localPosition = new Vector3(-114, flag.transform.localPosition.y, flag.transform.localPosition.z);
                this.Authinfo.spriteName = "icon_landlord2";
                this.Authinfo.MakePixelPerfect();
            }
        }

		if (string.IsNullOrEmpty(info.text))
			CardImage.transform.localPosition = new Vector3(0.0f, -5.0f);
		else
			CardImage.transform.localPosition = new Vector3(0.0f, 5.0f);

        NikeName.text = info.userName;
		// Unlike SetCardShowWindow, floor "1" does not force the badge on here, so it follows
		// isSender only.
		Authinfo.gameObject.SetActive(info.isSender);
        floorNum.text = "[FA928EFF] " + info.floornumber + "楼[-]";
        var changeHeadInfo = ChangeUserBaseInfoManager.GetConfigAnimationHead(temp.animationHeadId);
        if(changeHeadInfo!=null)
            ToolScript.AddTextureToDownloadList(Icon.gameObject.GetComponent<AnimationHeadController>(), changeHeadInfo, gameObject.GetComponent<LoopWidget>().id, false);
        else
		    ToolScript.AddTextureToDownloadList(Icon, info.userId, info.userHead, info.userHeadVersion, DownloadImageType.HeadImage, gameObject.GetComponent<LoopWidget>().id);
		var changeFrameInfo = ChangeUserBaseInfoManager.GetConfigFrame(temp.outFrameId);
		if(changeFrameInfo!=null)
			ToolScript.AddTextureToDownloadList(frameTexture, changeFrameInfo.url, DownloadImageType.frame, gameObject.GetComponent<LoopWidget>().id);
        SetDel();
        if (temp.floornumber == "1")
        {
            BtnReply.SetActive(false);
            Title.transform.localPosition = new Vector3(0, -15, 0);

            Title.text = temp.pTitle;
            Title.gameObject.SetActive(true);
            CardDetaileds.GetComponent<UIWidget>().width = 560;
            CardDetaileds.transform.localPosition = new Vector3(0, -15, 0);

            flag.transform.localPosition = new Vector3(-130, flag.transform.localPosition.y, flag.transform.localPosition.z);
 
            if (mcardType == CardType.kolTalk)
            {
                flag.transform.localPosition = new Vector3(-114, flag.transform.localPosition.y, flag.transform.localPosition.z);
                this.Authinfo.spriteName = "icon_landlord2";
                this.Authinfo.MakePixelPerfect();
            }
            // The time text is built here directly, with the same delete or report suffix as
            // SetDel, but the owner's handler is OnBtnOneDel for the whole card.
            if (temp.userId == MyUserInfoManager.sInstance.uuId)
            {
                PushTime.text = "[a1a1a1ff]" + ToolScript.GetSubNowTimeFormat(info.releaseTime, false, 1)+"[-]  [599EC8FF]删除[-]";
                UIEventListener.Get(PushTime.gameObject).onClick = OnBtnOneDel;
            }
            else
            {
                // Blocked floors show no report suffix, although the report handler is still
                // attached; OnBtnReport returns early for them.
                if (info.isBlock)
                    PushTime.text = "[a1a1a1ff]" + ToolScript.GetSubNowTimeFormat(info.releaseTime, false, 1)+"[-]";
                else
                    PushTime.text = "[a1a1a1ff]" + ToolScript.GetSubNowTimeFormat(info.releaseTime, false, 1)+"[-]  [5CA249FF]举报[-]";
                UIEventListener.Get(PushTime.gameObject).onClick = OnBtnReport;
            }
        }
        else
        {
            BtnReply.SetActive(true);
            CardDetaileds.GetComponent<UIWidget>().width = 560;
            CardDetaileds.transform.localPosition = new Vector3(0, -15, 0);
        }

        if (!string.IsNullOrEmpty(info.text))
        {
            CardDetaileds.text = info.text;
            CardDetaileds.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            CardDetaileds.transform.parent.gameObject.SetActive(false);
        }

        flag.spriteName = ToolScript.GetUserTypeSpriteName(temp.userType, temp.userKind);
        flag.MakePixelPerfect();
        switch (temp.userType)
        {
            case "0":
                ToolScript.ActiveObj(flag.gameObject);
                ToolScript.DisActiveObj(lv.gameObject);
                break;
            case "1":
                {
                    ToolScript.ActiveObj(flag.gameObject);
                    lv.text = temp.userLv;
                    Title.transform.localPosition = new Vector3(0, 0, 0);
                    if (temp.floornumber != "1")
                        CardDetaileds.transform.localPosition = new Vector3(0, 0, 0);
                    ToolScript.ActiveObj(lv.gameObject);
                    break;
                }
            case "2":
                {
                    ToolScript.ActiveObj(flag.gameObject);
                    ToolScript.DisActiveObj(lv.gameObject);
                }
                break;
            // userType "3" keeps the flag visible and leaves the level label untouched.
            case "3":
                {
                    ToolScript.ActiveObj(flag.gameObject);
                    break;
                }
            default:
                ToolScript.DisActiveObj(flag.gameObject);
                break;
        }

        images = info.imageList;

        ClearInfo();
        if (info.videoInfo.Count <= 0)
        {
            VideoImg.SetActive(false);
            VideoImg.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            VideoImg.SetActive(true);
            VideoImg.gameObject.transform.parent.gameObject.SetActive(true);
            for (var i = 0; i < info.videoInfo.Count; i++)
            {
                CreatVideoImage(info.videoInfo[i]);
            }
        }

        if (images.Count <= 0)
        {
            CardImage.SetActive(false);
            CardImage.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            CardImage.SetActive(true);
            CardImage.gameObject.transform.parent.gameObject.SetActive(true);
            for (int i = 0; i < images.Count; i++)
            {
                if (images[i] != string.Empty)
                    CreatNewImage(i);

                
            }
        }           

        // Unlike SetCardShowWindow, the nested reply list uses the caller's count.
        Replys.GetComponent<ReplyList>().InitReplys(temp, count);
        if (info.info.Count <= count)
        {
            BtnMore.SetActive(false);
        }
        else
        {
            BtnMore.SetActive(true);
        }
        VoteTimeShow.SetActive(false);
        VoteDetails.SetActive(false);
        if (info.floornumber == "1")
        {
            BtnReply.gameObject.SetActive(false);
            Replys.SetActive(false);
            Line.SetActive(false);
            newOrHotlogo.SetActive(false);
            if (mcardType == CardType.vote)
            {
                TipWidth.SetActive(false);
                VoteDetails.GetComponent<VoteController>().SetVoteWidgetInfo(gameObject, info,idInfo);
                VoteDetails.SetActive(true);
                VoteTimeShow.SetActive(true);
                if (info.voteFinish)
                {
                    VoteTimeInfo.gameObject.SetActive(true);
                    VoteTimeInfo.text = "投票结果已出";
                    VoteTimeInfo.rightAnchor.absolute = 75;
                    VoteTimes.gameObject.SetActive(false);
                }
                else
                {
                    VoteTimeInfo.gameObject.SetActive(true);
                    if (!IsInvoking("SetVoteTime"))
                        InvokeRepeating("SetVoteTime", 0.0f, 1.0f);
                }
            }
            else if (mcardType == CardType.kolTalk)
            {
                VoteTimeShow.SetActive(false);
                VoteDetails.SetActive(false);
                TipWidth.SetActive(true);
                SetTipping();
                SetKOLTalkInfo(info.joinTalkUserList);
            }
            else
            {
                VoteTimeShow.SetActive(false);
                VoteDetails.SetActive(false);
                TipWidth.SetActive(true);
                SetTipping();
            }
        }
        else
        {
            TipWidth.SetActive(false);
            Line.SetActive(true);
            Replys.SetActive(true);
			// Clearing the handler first means only the replyType 3 branch ends with a click
			// handler.
			UIEventListener.Get(newOrHotlogo).onClick = null;
			if (info.replyType == 2)
			{
				Line.SetActive(false);
				newOrHotlogo.SetActive(true);
				leftLabel.text = "Hot";
				RightLabel.text = "◆最热回复";
				leftLabel.gameObject.SetActive(true);
				RightLabel.gameObject.SetActive(true);
				middleLabel.gameObject.SetActive(false);
			}
			else if (info.replyType == 1)
			{
				Line.SetActive(false);
				newOrHotlogo.SetActive(true);
				leftLabel.text = "New";
				RightLabel.text = "◆最新回复";
				leftLabel.gameObject.SetActive(true);
				RightLabel.gameObject.SetActive(true);
				middleLabel.gameObject.SetActive(false);
			}
			else if(info.replyType == 0)
			{
				Line.SetActive(false);
				newOrHotlogo.SetActive(true);
				leftLabel.gameObject.SetActive(false);
				RightLabel.gameObject.SetActive(false);
                middleLabel.gameObject.SetActive(true);
                middleLabel.text = "全部回复";
            }
            else if(info.replyType == 3)
            {
				Line.SetActive(false);
            	newOrHotlogo.SetActive(true);
				leftLabel.gameObject.SetActive(false);
				RightLabel.gameObject.SetActive(false);
				middleLabel.text = "点击查看全部回复";
				middleLabel.gameObject.SetActive(true);
				UIEventListener.Get(newOrHotlogo).onClick = CheckAllReply;
            }else
			{
				Line.SetActive(true);
				newOrHotlogo.SetActive(false);
			}
        }
        gameObject.GetComponent<UITexture>().height = info.WidgetSize;

       

        // For ads, only userKind "0" swaps in the ad sprite and hides the level and time; other
        // kinds keep the type sprite and the time label state set earlier.
        if (info.isAD)
        {
            ADCollider.GetComponent<UISprite>().height = info.WidgetSize;
            BtnReply.gameObject.SetActive(false);
            floorNum.gameObject.SetActive(false);
            ADCollider.SetActive(true);
            ToolScript.ActiveObj(flag.gameObject);
            if (info.userKind == "0")
            {
                flag.spriteName = "icon_cm";
                flag.MakePixelPerfect();
                ToolScript.DisActiveObj(lv.gameObject);
                ToolScript.DisActiveObj(PushTime.gameObject);
            }
        }
        else
        { 
            if (info.floornumber != "1" && !info.isHotOrNew)
                BtnReply.gameObject.SetActive(true);
            floorNum.gameObject.SetActive(true);
            ADCollider.SetActive(false);
            ToolScript.ActiveObj(PushTime.gameObject);
        }

        // Same red packet rules as SetCardShowWindow, without the spacing in the text or the icon
        // sprite change.
        if (isredPacket)
        {
            redPacketObj.SetActive(true);
            if (info.floornumber == "1")
            {
                if (remainMoneyNumber == 0)
                {
                    rePacketText.color = new Color32(199, 135, 21, 255);
                    rePacketText.text = "本帖" + beginMoneyNumber.ToString() + "个红包已全被捕获";
                }
                else
                {
                    rePacketText.color = new Color32(255, 117, 117, 255);
                    rePacketText.text = "本贴红包剩余" + remainMoneyNumber.ToString() + "个";
                }              
            }
            else
            {
                if (info.GetMoney)
                {
                    rePacketText.color = new Color32(255, 117, 117, 255);
                    rePacketText.text = "捕获了一只野生的红包";
                }
                else
                    redPacketObj.SetActive(false);
            }
        }
        else
            redPacketObj.SetActive(false);

        if (info.userType == "1")
            PushTime.transform.SetPositionX(flag.transform.localPosition.x + lv.width + 110);
        else
            PushTime.transform.SetPositionX(flag.transform.localPosition.x + flag.width + 10);
        Invoke("TableReset", 0.1f);
    }
    /// <summary>
    /// Shows a loading text and hands the label to CardShowWindow.GotoAllReply, which loads all
    /// replies and can update the label; Mwindow must carry a CardShowWindow.
    /// </summary>
    public void CheckAllReply(GameObject go)
    {
        middleLabel.text = "正在加载中...";
        Mwindow.GetComponent<CardShowWindow>().GotoAllReply(middleLabel);
    }


    /// <summary>
    /// Lays participant heads out in rows of five, centering a partial last row, and places the
    /// DownLine under the last row.
    /// </summary>
    private void SetKOLTalkInfo(List<UserBaseInfo> userList)
    {
        if (this.KOLTalkInfo)
        {
            KOLTalkInfo.SetActive(true);
            // Row count: count/5, plus one when there is a remainder, then truncated. For 7 users
            // 1.4 becomes 2.4, which gives 2 rows; for 5 users 1.0 stays 1 row.
            float temp = (float)userList.Count / 5;
            if (temp > userList.Count / 5)
            {
                temp += 1;
            }
            // Six users are a special case drawn as one row of six.
            if (userList.Count == 6)
                temp = 1;
            // DownLine y is -48 minus 95 per row, for example -238 for 2 rows.
            float tempheight = -48 - (95 * (int)temp);
            KOLTalkInfo.transform.FindChild("DownLine").SetPositionY(tempheight);
            for (int i = 0; i < userList.Count; i++)
            {
                GameObject tempitem = GameObject.Instantiate(KOLHeadImgItem) as GameObject;
                ToolScript.ActiveObj(tempitem);
                ToolScript.AddTextureToDownloadList(tempitem.transform.Find("Texture").GetComponent<UITexture>(), userList[i], DownloadImageType.HeadImage);
                tempitem.transform.parent = KolHeadImgGrid.transform;
                tempitem.transform.localScale = Vector3.one;
                tempitem.GetComponent<KOLTalkInfo>().SetbaseInfo(userList[i]);
                if (userList.Count == 6)
                {
                    // In the six-user row heads sit 96 apart starting at x -235.
                    tempitem.transform.localPosition = new Vector3(-235 + 96 * i, -48, 0);
                }
                else
                {
                    // Grid position: column i % 5 at 96 spacing from x -186, row i / 5 at 95
                    // spacing down from y -48.
                    tempitem.transform.localPosition = new Vector3(-186 + 96 * (i % 5), (-48 - 95 * (int)(i / 5)), 0);
                    // Heads in an incomplete last row shift right by 48 per missing slot. With 7
                    // users, i = 5 lands at -186 + 144 = -42 and i = 6 at 54.
                    if (userList.Count % 5 != 0 && i / 5 == userList.Count / 5) 
                    {
                        float width = -186 + 96 * (i % 5) + 48 * (5 - userList.Count % 5);
                        tempitem.transform.SetPositionX(width);
                    }
                }
                    UIEventListener.Get(tempitem.gameObject).onClick = KOLTalkImgOnClick;
            }       
        }
        // The line below the heads is hidden when the post has no images.
        if (info.imageList.Count <= 0)
            this.KOLTalkInfo.transform.FindChild("DownLine").gameObject.SetActive(false);
    }
    /// <summary>
    /// Opens a participant's profile, ignoring clicks on the current user; normal users get the
    /// normal page and KOL users the author page, and other types change nothing.
    /// </summary>
    public void KOLTalkImgOnClick(GameObject go)
    {
        UserBaseInfo temp = go.GetComponent<KOLTalkInfo>().GetBaseInfo();
        if (temp.uuId == MyUserInfoManager.sInstance.uuId)
            return;
        OtherUserInfoManager.sInstance.tempNowShowUserInfo = Factory.CreateAuthorInfo(temp);
        if (temp.userType == UserType.normal)
            WindowManager.sInstance.ChangeState(WindowManagerState.WMS_NormalUserInfo, true);
        else if (temp.userType == UserType.kol)
            WindowManager.sInstance.ChangeState(WindowManagerState.WMS_AuthorUserInfo, true);
    }


    /// <summary>
    /// Stores red packet state; call it before building so the red packet block reads current
    /// values.
    /// </summary>
    public void SetRedPacketInfo(bool isrp, int beginNum, int remainNum)
    {
        isredPacket = isrp;
        beginMoneyNumber = beginNum;
        remainMoneyNumber = remainNum;
    }


    /// <summary>
    /// Stores the tipping data and the card type; mcardType also drives layout choices in the build
    /// methods, so this must run before them.
    /// </summary>
    public void SetTippingInfo(int tipNums, List<string> rewardHeadImgs, int iWasRewardIndex, CardType type,GameObject go)
    {
        cardWindow = go;
        MrewardHeadImgs = rewardHeadImgs;
        MiWasRewardIndex = iWasRewardIndex;
        MtipNums = tipNums;
        mcardType = type;
    }

    /// <summary>
    /// candidates cards show the tip-send button instead of the normal one; the head list is then
    /// rebuilt from MrewardHeadImgs.
    /// </summary>
    public void SetTipping() {
        tipsInfo.text = tipShowtext;
        tipNum.text = MtipNums + "人已赏";
        if (mcardType == CardType.candidates)
        {
            NormalSendBtnObj.SetActive(false);
            TipSendBtnObj.SetActive(true);
        }
        else
        {
            NormalSendBtnObj.SetActive(true);
            TipSendBtnObj.SetActive(false);
        }

        SetHeadList(MrewardHeadImgs);
        TipWidth.SetActive(true);
    }

    /// <summary>
    /// Rebuilds the tipper heads under TipHeads. Heads are named "00001" and up so the UITable
    /// orders them by name, and the "more" label named "00011" sorts after them.
    /// </summary>
    public void SetHeadList(List<string> rewardHeadImgs)
    {
        // Every existing head texture is destroyed before new ones are added.
        UITexture[] TipHeadsObjs = TipHeads.GetComponentsInChildren<UITexture>();
        for(int j=0;j<TipHeadsObjs.Length;j++)
        {
            Destroy(TipHeadsObjs[j].gameObject);
        }

        TipHeads.transform.localPosition = new Vector3(-5, 0, 0);
        for(int i=0;i<rewardHeadImgs.Count;i++)
        {
            // Only the first ten entries, indices 0 to 9, get a head texture.
            if(i<=9)
            {
                UITexture headImgTex= (UITexture)Instantiate(tipHeadImg);
                headImgTex.gameObject.SetActive(true);
                headImgTex.gameObject.name = (i + 1).ToString("d5");
                headImgTex.transform.parent = TipHeads.transform;
                headImgTex.transform.localScale = Vector3.one;
                headImgTex.transform.localPosition = Vector3.zero;
                headImgTex.transform.localRotation = Quaternion.identity;
                ToolScript.AddTextureToDownloadList(headImgTex, rewardHeadImgs[i]);
                // The row shifts to x -10 once at least one head exists; with none it stays at -5.
                TipHeads.transform.localPosition = new Vector3(-10, 0, 0);
            }
        }

        // More than 9 tips shows the "more" label, reusing an existing label with that name or
        // creating one from MoreHeadLabel.
        if (MtipNums > 9)
        {
            UILabel[] TipLabel = TipHeads.GetComponentsInChildren<UILabel>();
            for (int i = 0; i < TipLabel.Length; i++)
            {
                if (TipLabel[i].gameObject.name == (9 + 2).ToString("d5"))
                {
                    TipLabel[i].gameObject.SetActive(true);
                    ResetTipHeadsTable();
                    return;
                }
            }
            UILabel Morelabel = (UILabel)Instantiate(MoreHeadLabel);
            Morelabel.gameObject.SetActive(true);
            Morelabel.gameObject.name = (9 + 2).ToString("d5");
            Morelabel.transform.parent = TipHeads.transform;
            Morelabel.transform.localScale = Vector3.one;
            Morelabel.transform.localPosition = Vector3.zero;
            Morelabel.transform.localRotation = Quaternion.identity;
            ResetTipHeadsTable();
        }
        else
        {
            // At 9 tips or fewer, an existing "more" label is hidden.
            UILabel[] TipLabel = TipHeads.GetComponentsInChildren<UILabel>();
            for (int i = 0; i < TipLabel.Length; i++)
            {
                if(TipLabel[i].gameObject.name ==(9+2).ToString("d5"))
                {
                    TipLabel[i].gameObject.SetActive(false);
                    ResetTipHeadsTable();
                    return;
                }
            }
        }
        ResetTipHeadsTable();
    }

    void ResetTipHeadsTable()
    {
        TipHeads.GetComponent<UITable>().repositionNow = true;
    }

    /// <summary>
    /// Visitors are asked to log in, and tipping your own card shows a refusal message; otherwise
    /// the reward tip opens with RewardSuccessCallback.
    /// </summary>
    public void BtnSendReward()
    {
        if (AllTempData.sInstance.isVisitor)
            WindowManager.sInstance.ShowTip(TipManagerState.WMS_VistorLogin);
        else
        {
            if (info.userId == MyUserInfoManager.sInstance.uuId)
                WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, new List<string>() { "不乖哦~居然想自攻自受~这样的交易是不被允许的~" });
            else
                WindowManager.sInstance.ShowTip(TipManagerState.WMS_Reward, RewardSuccessCallback);
        }
    }

    void RewardSuccessCallback()
    {
        // Only the first tip by this user changes the count: it increments MtipNums, records it as
        // MiWasRewardIndex and puts the user's head first.
        if (MiWasRewardIndex == 0)
        {
            MtipNums++;
            MiWasRewardIndex = MtipNums;
            MrewardHeadImgs.Insert(0, MyUserInfoManager.sInstance.headUrl);
            // Trims after insertion. With 9 heads, inserting gives 10 and RemoveAt(9) returns it
            // to 9; with 10 heads it returns to 10.
            if (MrewardHeadImgs.Count >= 10)
            {
                MrewardHeadImgs.RemoveAt(9);
            }
            SetTippingInfo(MtipNums, MrewardHeadImgs, MiWasRewardIndex, mcardType, cardWindow);          
            SetTipping();
        }
        // Runs for every successful tip, including repeat tips that did not change the count.
        if (info != null)
            BoxOpenManager.SetActiveItemState("0", info.userId);
    }

    public void Btnpraise()
    {
        // Delegates the like toggle to the card window using that window's own likes value.
        cardWindow.GetComponent<CardShowWindow>().BtnlikeOrCancel(cardWindow.GetComponent<CardShowWindow>().likes);
    }

    public void btnReplyFloor()
    {
        if (AllTempData.sInstance.isVisitor)
            WindowManager.sInstance.ShowTip(TipManagerState.WMS_VistorLogin);
        else
        {
            // int.Parse throws on a non-numeric floor number; floor 1 never opens the native reply
            // box, and "-1" is passed as the parent reply id.
            if (int.Parse(info.floornumber) != 1)
                AndroidAndIos.sInstance.OpenReply(MyUserInfoManager.sInstance.uuId, info.cardId, mainUserID, info.id, info.userId, "-1", ReplyCall);
        }
    }

    public void ReplySuccess(string state)
    {
        // state is split on '_'; parts 1 and 2 are used, and part 2 is parsed as an int for
        // CardShowWindow.
        string[] temp = state.Split('_');
        #region
        // Each window type present on Mwindow is notified, so one call can reach several of them.
        if (Mwindow.GetComponent<CardShowWindow>() != null)
            Mwindow.GetComponent<CardShowWindow>().ReplyOver(info.info.Count.ToString(), info.id, temp[1], int.Parse(temp[2]), gameObject, info.isHotOrNew);
        if (Mwindow.GetComponent<NoticeFloorDetils>() != null)
            Mwindow.GetComponent<NoticeFloorDetils>().ReplyOver(info.id,temp[1]);
        if (Mwindow.GetComponent<FloorDetils>() != null)
            Mwindow.GetComponent<FloorDetils>().ReplyOver(info.id,temp[1]);
        #endregion
    }

    /// <summary>
    /// The owner sees a delete link bound to OnBtnDel; others see a report link unless the floor is
    /// blocked, and OnBtnReport is bound in both cases.
    /// </summary>
    public void SetDel()
    {
        if (info.userId == MyUserInfoManager.sInstance.uuId)
        {
            PushTime.text = "[a1a1a1ff]" + ToolScript.GetSubNowTimeFormat(info.releaseTime, false, 1) + "[-]  [599EC8FF]删除[-]";
            UIEventListener.Get(PushTime.gameObject).onClick = OnBtnDel;
        }
        else
        {
            if (info.isBlock)
                PushTime.text = "[a1a1a1ff]" + ToolScript.GetSubNowTimeFormat(info.releaseTime, false, 1) + "[-]";
            else
                PushTime.text = "[a1a1a1ff]" + ToolScript.GetSubNowTimeFormat(info.releaseTime, false, 1) + "[-]  [5CA249FF]举报[-]";
            UIEventListener.Get(PushTime.gameObject).onClick = OnBtnReport;
        }
    }

    public void OnBtnOneDel(GameObject go)
    {
        if (AllTempData.sInstance.isVisitor)
            WindowManager.sInstance.ShowTip(TipManagerState.WMS_VistorLogin);
        else
        {
            // Deletes the whole card: the id is stored on the shared manager before the confirm
            // tip, and GotoLast runs on success.
            CardDetailInfoManager.sInstance.deleteCardId = info.cardId;
            WindowManager.sInstance.ShowTip(TipManagerState.WMS_DeleteCard, GotoLast);
        }
    }

    public void GotoLast()
    {
        // Whether the previous window is the BBS list is recorded before leaving, since
        // GoToLastState changes what "last" refers to.
        WindowManager.sInstance.deleteCardBBSNeedRefresh = WindowManager.sInstance.LastWindowIsBBS();
        WindowManager.sInstance.GoToLastState();
    }

    public void OnClickADUrl()
    {
        // Logs an analytics event and reports the view to the server before opening the ad url.
        AndroidAndIos.sInstance.UmengEventAnyly("4", "点击广告次数");
        //查看广告
		GetServerDataControler.GDC.ReadADCount(gameObject, info.adOpenUrl);
        ToolScript.OpenURL(info.adOpenUrl);
    }


    public void OnBtnDel(GameObject go)
    {
        if (AllTempData.sInstance.isVisitor)
            WindowManager.sInstance.ShowTip(TipManagerState.WMS_VistorLogin);
        else
        {
            // Both ids are stored for the delete request; DeleHotOrNew is called before the user
            // confirms in the tip.
            CardDetailInfoManager.sInstance.deleteCardId = info.cardId;
            CardDetailInfoManager.sInstance.deleteReplayId = info.id;
            Mwindow.GetComponent<CardShowWindow>().DeleHotOrNew(info);
            WindowManager.sInstance.ShowTip(TipManagerState.WMS_DeleteReplay, DeleSusccess);
        }
    }

    public void DeleSusccess()
    {
        // Uses Mwindow's CardShowWindow when present; otherwise it notifies the window at
        // stateHistory[0], if that is a CardShowWindow, and navigates back.
        CardShowWindow lastwindow = Mwindow.GetComponent<CardShowWindow>();
        if (lastwindow != null)
            Mwindow.GetComponent<CardShowWindow>().DeleCallBack(info);
        else if (WindowManager.sInstance.stateHistory.Count > 0)
        {
            lastwindow = WindowManager.sInstance.stateHistory[0].GetComponent<CardShowWindow>();
            if (lastwindow != null)
                lastwindow.GetComponent<CardShowWindow>().DeleCallBack(info);
           
            WindowManager.sInstance.GoToLastState();
        }
    }

    //刷新楼层
    public void RefreshFloor()
    {
        // Reapplies the stored height and asks the card window to relayout.
        gameObject.GetComponent<UITexture>().height = info.WidgetSize;
        Mwindow.GetComponent<CardShowWindow>().RefreshFloor();

    }

    public void OnClickText()
    {
        if (!AllTempData.sInstance.isVisitor)
        {
        }
    }

    public void ReplaySuccess(string msg)
    {
        // Notifies the card window with the fixed state "2".
        Mwindow.GetComponent<CardShowWindow>().replyCallBack("2");
    }

    public void ReplayFloorFail()
    {
        WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center,TipImageType.error);
    }

    /// <summary>
    /// Same routing as ReplySuccess, plus a success tip; state must have at least three '_' parts
    /// for the CardShowWindow call.
    /// </summary>
    public void ReplyCall(string state)
    {
        Debug.Log("回复成功" + state);
        string[] temp = state.Split('_');
        WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, TipImageType.replaySuccess);
        if (Mwindow.GetComponent<CardShowWindow>() != null)
            Mwindow.GetComponent<CardShowWindow>().ReplyOver(info.info.Count.ToString(), info.id, temp[1], int.Parse(temp[2]), gameObject, info.isHotOrNew);
        if (Mwindow.GetComponent<NoticeFloorDetils>() != null)
            Mwindow.GetComponent<NoticeFloorDetils>().ReplyOver(info.id, temp[1]);
        if (Mwindow.GetComponent<FloorDetils>() != null)
            Mwindow.GetComponent<FloorDetils>().ReplyOver(info.id, temp[1]);
    }

    public void OnBtnOneReport()
    {
        if (AllTempData.sInstance.isVisitor)
            WindowManager.sInstance.ShowTip(TipManagerState.WMS_VistorLogin);
        else
        {
            // Report payload is positional: "0", reply id, empty, author id; OnBtnReport sends
            // "1", card id, reply id, author id.
            List<string> templist = new List<string>();
            templist.Add("0");
            templist.Add(info.id);
			templist.Add(string.Empty);
            templist.Add(info.userId);
            WindowManager.sInstance.ShowTip(TipManagerState.WMS_Report, templist);
        }
    }

    public void OnBtnReport(GameObject go)
    {
        // Blocked floors cannot be reported even though SetDel binds this handler.
        if (info.isBlock)
            return;
        if (AllTempData.sInstance.isVisitor)
            WindowManager.sInstance.ShowTip(TipManagerState.WMS_VistorLogin);
        else
        {
            List<string> templist = new List<string>();
            templist.Add("1");
            templist.Add(info.cardId);
            templist.Add(info.id);
            templist.Add(info.userId);
            WindowManager.sInstance.ShowTip(TipManagerState.WMS_Report, templist);
        }
    }

    //侧边栏发帖人图标
    public void BtnGotoUserHomePage()
    {
        if (info.userId == MyUserInfoManager.sInstance.uuId)
            return;
        // The numeric userType string is shifted by one into UserType, so "0" becomes 1; int.Parse
        // throws on non-numeric types.
        OtherUserInfoManager.sInstance.tempNowShowUserInfo = Factory.CreateAuthorInfo(info.userId, info.userHead, info.userHeadVersion, info.userName, info.userLv, (UserType)(int.Parse(info.userType) + 1), info.userKind, info.animationHeadId, info.outFrameId);
        // Only types "0" and "1" open a page; other types still set tempNowShowUserInfo but change
        // no window.
        if (info.userType == "0")
        {
            WindowManager.sInstance.ChangeState(WindowManagerState.WMS_NormalUserInfo, true);
        }
        else if (info.userType == "1")
        {
            WindowManager.sInstance.ChangeState(WindowManagerState.WMS_AuthorUserInfo, true);
        }
    }

    void TableReset()
    {
        // Marks the image table, main table and video table for NGUI to reposition; the video
        // table only if VideoImg exists.
        CardImage.GetComponent<UITable>().repositionNow = true;
        itemTable.repositionNow = true;

        if(VideoImg)
            VideoImg.GetComponent<UITable>().repositionNow = true;
    }

    void OnGUI()
    {
    }

    public void ReplyCallTest()
    {
        ReplyCall("0_2");
    }

    //create image
    private void CreatVideoImage(VideoInfoClass videoinfo)
    {
        // Builds a clickable, draggable thumbnail: UITexture, listener, collider, drag view, and
        // ImgInfo holding the video data.
        GameObject item = new GameObject();
        var address = item.AddComponent<UITexture>();
        var touch = item.AddComponent<UIEventListener>();
        var box = item.AddComponent<BoxCollider>();
        var drag = item.AddComponent<UIDragScrollView>();
        item.AddComponent<ImgInfo>().SetImgInfo(videoinfo);
        address.autoResizeBoxCollider = true;
        UIEventListener.Get(item).onClick = VideoImageOnClick;
        item.GetComponent<UIWidget>().width = (int)videoinfo.imageSize.x;
        item.GetComponent<UIWidget>().height = (int)videoinfo.imageSize.y;
        // Wide thumbnails are scaled to 640 keeping the aspect ratio, for example 1280x720 becomes
        // 640x360.
        if (address.width > 640)
        {
            float scaleRatio = 640f / (float)address.width;
            address.width = Mathf.RoundToInt(scaleRatio * address.width);
            address.height = Mathf.RoundToInt(scaleRatio * address.height);
        }
        // The download callback repositions the tables once the texture arrives.
        ToolScript.AddTextureToDownloadList(address, videoinfo.imageUrl, DownloadImageType.Thumbnail, true, callback);

        if (VideoImg)
        {
            item.transform.parent = VideoImg.transform;
            item.transform.localPosition = Vector3.zero;
            item.transform.localRotation = Quaternion.identity;
            item.transform.localScale = Vector3.one;
            TableReset();
        }
    }

    private void VideoImageOnClick(GameObject go)
    {
        // Only opens a url when ImgInfo has a video url.
        if (go.GetComponent<ImgInfo>().GetVideoUrl() != null)
        {
            ToolScript.OpenURL(go.GetComponent<ImgInfo>().GetVideoUrl());
        }
    }
    //create image
    private void CreatNewImage(int index)
    {
        mindex = index;
        GameObject item = new GameObject();
        var address = item.AddComponent<UITexture>();
        address.autoResizeBoxCollider = true;
        var touch = item.AddComponent<UIEventListener>();
        var box = item.AddComponent<BoxCollider>();
        var drag = item.AddComponent<UIDragScrollView>();
        address.pivot = UIWidget.Pivot.TopLeft;
        // The index is encoded in the name, for example 3 becomes "00003"; ImageOnClick recovers
        // it from the name.
        item.name = index.ToString("d5");
        // Width falls back to 560 when wList has no entry, but height reads hList[index] directly.
        if (index >= info.wList.Count)
            item.GetComponent<UIWidget>().width = 560;
        else
            item.GetComponent<UIWidget>().width = info.wList[index];
        item.GetComponent<UIWidget>().height = info.hList[index];
        // Images wider than 640 are scaled down by the same ratio on both sides.
        if (address.width > 640)
        {
            float scaleRatio = 640f / (float)address.width;
            address.width = Mathf.RoundToInt(scaleRatio * address.width);
            address.height = Mathf.RoundToInt(scaleRatio * address.height);
        }

        // Images with a target url open that url through ImgInfo; the rest open the big-image
        // viewer and are added once to the shared showImageList.
        if (index < info.gotoTargetUrlList.Count)
        {
            if (string.IsNullOrEmpty(info.gotoTargetUrlList[index].url))
            {
                UIEventListener.Get(item).onClick = ImageOnClick;//准备当图片被点击的时候会调用ImageOnClick（）这个函数
				if(!CardDetailInfoManager.sInstance.showImageList.Contains(images[index]))
					CardDetailInfoManager.sInstance.showImageList.Add(images[index]);
            }
            else
            {
                item.AddComponent<ImgInfo>().SetImgUrl(info.gotoTargetUrlList[index]);
                UIEventListener.Get(item).onClick = GotoImageUrl;
            }
        }
        else
        {
            UIEventListener.Get(item).onClick = ImageOnClick;//准备当图片被点击的时候会调用ImageOnClick（）这个函数
			if(!CardDetailInfoManager.sInstance.showImageList.Contains(images[index]))
				CardDetailInfoManager.sInstance.showImageList.Add(images[index]);
        }
        ToolScript.AddTextureToDownloadList(address, images[index], DownloadImageType.Thumbnail, true, callback);
		
        // Parented under CardImage so the UITable lays it out and ClearInfo can find it later.
        item.transform.parent = CardImage.transform;
        item.transform.localPosition = Vector3.zero;
        item.transform.localRotation = Quaternion.identity;
        item.transform.localScale = Vector3.one;
        TableReset();
    }


    /// <summary>
    /// Records the story view on the server using the link id, then opens the link.
    /// </summary>
    public void GotoImageUrl(GameObject go)
    {
        if(go.GetComponent<ImgInfo>()!=null)
        {
            //添加查看网友故事统计
            GetServerDataControler.GDC.SaveReadWebStoryInfo(gameObject, go.GetComponent<ImgInfo>().GetImgUrl().id);
            ToolScript.OpenURL(go.GetComponent<ImgInfo>().GetImgUrl().url);
        }
    }
    //被点击是调用
    public void ImageOnClick(GameObject go)
    {
        // Builds the viewer list from images without a target url only, since linked images open a
        // page instead.
        List<string> tempList = new List<string>();
        for(int i=0, imax = images.Count; i<imax;i++)
        {
            if(i<info.gotoTargetUrlList.Count)
            {
                if (string.IsNullOrEmpty(info.gotoTargetUrlList[i].url))
                {
                    tempList.Add(images[i]);
                }
            }else
            {
                tempList.Add(images[i]);
            }
        }
        // The clicked image's index in imageList is recovered from its object name through
        // ToolScript helpers.
        int index = ToolScript.GetImageWOrH(ToolScript.GetNumberString(go.name), 0);
        if (info.imageList != null && info.imageList.Count > 0)
        {
            // The viewer index is the position within the filtered list. For images a, b, c where
            // b has a link, clicking c gives index 1 in [a, c].
            AllTempData.sInstance.ShowImageIndex=tempList.IndexOf(info.imageList[index]);
            AllTempData.sInstance.ShowImageArray = tempList;
            WindowManager.sInstance.ShowTip(TipManagerState.WMS_BigImage);
        }
    }
    #region//private method

    private void ClearInfo()
    {
        // Removes all attachment textures under CardImage.
        UITexture[] images = CardImage.GetComponentsInChildren<UITexture>();
        for (int i = 0; i < images.Length; i++)
        {
            Destroy(images[i].gameObject);
        }
        UILabel[] labels = Replys.GetComponentsInChildren<UILabel>();
        for (int i = 0; i < labels.Length; i++)
        {
            // Reply labels are destroyed except those named "Label".
            if (labels[i].gameObject.name != "Label")
                Destroy(labels[i].gameObject);
        }
        // Video thumbnails are cleared as well, so rebuilds start from empty tables.
        UITexture[] videoImgs = VideoImg.GetComponentsInChildren<UITexture>();
        for (int i = 0; i < videoImgs.Length; i++)
        {
            Destroy(videoImgs[i].gameObject);
        }
    }

    private void SetVoteTime()
    {
        // Called every second by InvokeRepeating and shows the remaining time until voteEndTime in
        // an NGUI color tag.
        VoteTimes.text = "[770101]" + ToolScript.GetNowSubTimeFormat(info.voteEndTime, false, 1)+"[-]";

    }

/// <summary>
/// Passed to texture downloads so that each finished download repositions the tables.
/// </summary>
public void callback() {
    TableReset();
}

    #endregion

}
