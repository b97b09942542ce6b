/*
 * Fills one notice-list row from a NoticeInfoClass and sends the row's buttons to other windows.
 * SetInfo hides every template in infoObjList, stores the notice in theInfo and sizes the
 * background. It then picks a template and a Setinfo method by notice type. Each Setinfo method
 * writes the time, title and body labels, shows the "newState" marker when nowState is "0", and
 * makes its template visible. The click handlers run later and read theInfo, so they act on
 * whichever notice was passed to SetInfo last. Before asking WindowManager to change state, they
 * pass target ids through the CardDetailInfoManager, OtherUserInfoManager or NowActiveManager
 * singletons.
 */
using UnityEngine;
using System.Collections.Generic;

public class NoticeInfoItemController : MonoBehaviour
{

	/// <summary>
	/// Layout templates indexed by the switch in SetInfo; indices 0 through 5 are used, so the list
	/// needs at least six entries.
	/// </summary>
	public List<GameObject> infoObjList = new List<GameObject>();
	/// <summary>
	/// Icons by index: Setinfo0 to Setinfo3 use entries 0 to 3, and Setinfo8 reuses entry 2.
	/// </summary>
	public List<Texture2D> imageList = new List<Texture2D>();

	/// <summary>
	/// Its height is set to the notice's WidgetSize on every SetInfo call.
	/// </summary>
	public UITexture backgroundTexture;
	
	/// <summary>
	/// Notice most recently given to SetInfo; every click handler reads it, and it stays null until
	/// SetInfo runs.
	/// </summary>
	private NoticeInfoClass theInfo;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void SetInfo(NoticeInfoClass temp, string signId)
	{
		// Hiding all templates first means only the one chosen below stays visible when a reused
		// row gets a new notice type; for NoticeType.none or an unlisted type, every template
		// stays hidden.
		ToolScript.DisActiveObj(infoObjList);
		// Stored before the switch, so any button bound below acts on this notice.
		theInfo = temp;
		backgroundTexture.height = temp.WidgetSize;
		switch (temp.type) 
		{
		case NoticeType.none:
			break;
		case NoticeType.crowdfundingChance:
			Setinfo0(temp,infoObjList[0].transform);
			break;
		case NoticeType.crowdfundingWiner:
			Setinfo1(temp,infoObjList[1].transform);
			break;
		case NoticeType.candidatesWiner:
			Setinfo2(temp,infoObjList[2].transform);
			break;
		case NoticeType.inviteResult:
			Setinfo3(temp,infoObjList[3].transform);
			break;
		
		// message and buyGold share template 4, replyCard and replyFloorCard share template 5, and
		// buyCardSuccess reuses template 2 from candidatesWiner.
		case NoticeType.message:
			Setinfo4(temp,infoObjList[4].transform);
			break;
		case NoticeType.buyGold:
			Setinfo5(temp,infoObjList[4].transform);
			break;
		case NoticeType.replyCard:
			Setinfo6(temp,infoObjList[5].transform);
			break;

		case NoticeType.replyFloorCard:
			Setinfo7(temp,infoObjList[5].transform);
			break;

        case NoticeType.buyCardSuccess:
            Setinfo8(temp, infoObjList[2].transform);
            break;
		default:
			break;
		}
	}

	/// <summary>
	/// Crowdfunding-chance layout, where btn0 opens the card view for targetId. Assigning onClick
	/// with = replaces the previous handler, so a reused row does not keep handlers from an earlier
	/// notice.
	/// </summary>
	private void Setinfo0(NoticeInfoClass temp,Transform obj)
	{
		obj.FindChild("Image").GetComponent<UITexture>().mainTexture = imageList[0];
		obj.FindChild("time").GetComponent<UILabel>().text = ToolScript.GetTimeFormat(temp.sendTime,false);
		obj.FindChild("title").GetComponent<UILabel>().text = ToolScript.GetNoticeTitle(temp);
		obj.FindChild("info").GetComponent<UILabel>().text = ToolScript.GetNoticeInfo(temp);
		// A nowState of "0" shows the marker; any other value, including null, hides it.
		if (temp.nowState == "0") {
			ToolScript.ActiveObj(obj.FindChild("newState").gameObject);
		}else{
			ToolScript.DisActiveObj(obj.FindChild("newState").gameObject);
		}
		UIEventListener.Get(obj.FindChild("btn0").gameObject).onClick = OnClickShowCard;
		ToolScript.ActiveObj(obj.gameObject);
	}

	private void Setinfo1(NoticeInfoClass temp,Transform obj)
	{
		obj.FindChild("Image").GetComponent<UITexture>().mainTexture = imageList[1];
		obj.FindChild("time").GetComponent<UILabel>().text = ToolScript.GetTimeFormat(temp.sendTime,false);
		obj.FindChild("title").GetComponent<UILabel>().text = ToolScript.GetNoticeTitle(temp);
		obj.FindChild("info").GetComponent<UILabel>().text = ToolScript.GetNoticeInfo(temp);
		if (temp.nowState == "0") {
			ToolScript.ActiveObj(obj.FindChild("newState").gameObject);
		} else {
			ToolScript.DisActiveObj(obj.FindChild("newState").gameObject);
		}
		// btn0 opens crowdfunding for targetId, and btn1 opens the user's own info window.
		UIEventListener.Get(obj.FindChild("btn0").gameObject).onClick = OnClickCrowCard;
		UIEventListener.Get(obj.FindChild("btn1").gameObject).onClick = OnClickChangeUserInfo;
		ToolScript.ActiveObj(obj.gameObject);
	}

	private void Setinfo2(NoticeInfoClass temp,Transform obj)
	{
		obj.FindChild("Image").GetComponent<UITexture>().mainTexture = imageList[2];
		obj.FindChild("time").GetComponent<UILabel>().text = ToolScript.GetTimeFormat(temp.sendTime,false);
		obj.FindChild("title").GetComponent<UILabel>().text = ToolScript.GetNoticeTitle(temp);
		obj.FindChild("info").GetComponent<UILabel>().text = ToolScript.GetNoticeInfo(temp);
		if (temp.nowState == "0") {
			ToolScript.ActiveObj(obj.FindChild("newState").gameObject);
		} else {
			ToolScript.DisActiveObj(obj.FindChild("newState").gameObject);
		}
		// Same as Setinfo1 except that btn0 leads to the candidates window.
		UIEventListener.Get(obj.FindChild("btn0").gameObject).onClick = OnClickCandCard;
		UIEventListener.Get(obj.FindChild("btn1").gameObject).onClick = OnClickChangeUserInfo;
		ToolScript.ActiveObj(obj.gameObject);
	}

	private void Setinfo3(NoticeInfoClass temp,Transform obj)
	{
		obj.FindChild("Image").GetComponent<UITexture>().mainTexture = imageList[3];
		obj.FindChild("time").GetComponent<UILabel>().text = ToolScript.GetTimeFormat(temp.sendTime,false);
		obj.FindChild("title").GetComponent<UILabel>().text = ToolScript.GetNoticeTitle(temp);
		obj.FindChild("info").GetComponent<UILabel>().text = ToolScript.GetNoticeInfo(temp);
		// The gold amount gets a leading plus sign, so gold 50 shows as "+50".
		obj.FindChild("goldNumber").GetComponent<UILabel>().text = "+" + temp.gold.ToString();

		if (temp.nowState == "0") {
			ToolScript.ActiveObj(obj.FindChild("newState").gameObject);
		}else{
			ToolScript.DisActiveObj(obj.FindChild("newState").gameObject);
		}
		// This layout binds no buttons.
		ToolScript.ActiveObj(obj.gameObject);
	}

	/// <summary>
	/// Message layout with no image. The "see" child is shown only when showGoTo is true, and its
	/// label text depends on whether targetType is "7". No click handler is bound to it here.
	/// </summary>
	private void Setinfo4(NoticeInfoClass temp,Transform obj)
	{
		theInfo = temp;
		obj.FindChild("time").GetComponent<UILabel>().text = ToolScript.GetTimeFormat(temp.sendTime,false);
		obj.FindChild("title").GetComponent<UILabel>().text = ToolScript.GetNoticeTitle(temp);
		obj.FindChild("info").GetComponent<UILabel>().text = ToolScript.GetNoticeInfo(temp);
		if (temp.showGoTo) {
			ToolScript.ActiveObj(obj.FindChild("see").gameObject);
			if(temp.targetType == "7")
			{
				obj.FindChild("see/Label").GetComponent<UILabel>().text = "看一眼壕";
			}else{
				
				obj.FindChild("see/Label").GetComponent<UILabel>().text = "去看看";
			}
		}else{
			ToolScript.DisActiveObj(obj.FindChild("see").gameObject);
		}
		

		if (temp.nowState == "0") {
			ToolScript.ActiveObj(obj.FindChild("newState").gameObject);
		}else{
			ToolScript.DisActiveObj(obj.FindChild("newState").gameObject);
		}
		ToolScript.ActiveObj(obj.gameObject);
	}

	private void Setinfo5(NoticeInfoClass temp,Transform obj)
	{
		obj.FindChild("time").GetComponent<UILabel>().text = ToolScript.GetTimeFormat(temp.sendTime,false);
		// The title is a fixed literal, and the gold amount is inserted between two fixed text
		// parts of the body; gold 100 puts "100" there.
		obj.FindChild("title").GetComponent<UILabel>().text = "购买金币成功";
		obj.FindChild("info").GetComponent<UILabel>().text = "您购买的" + temp.gold.ToString() + "金币已到帐";

		if (temp.nowState == "0") {
			ToolScript.ActiveObj(obj.FindChild("newState").gameObject);
		}else{
			ToolScript.DisActiveObj(obj.FindChild("newState").gameObject);
		}
		ToolScript.ActiveObj(obj.gameObject);
	}

	private void Setinfo6(NoticeInfoClass temp,Transform obj)
	{
		obj.FindChild("time").GetComponent<UILabel>().text = ToolScript.GetTimeFormat(temp.sendTime,false);
		obj.FindChild("title").GetComponent<UILabel>().text = "回帖通知";
		// The body places temp.title as the quoted user, temp.info as the post name and
		// temp.number as the floor; with title "A", info "B" and number 3, those values fill the
		// three slots in that order.
		obj.FindChild("info").GetComponent<UILabel>().text = "用户“" + temp.title + "”承包了您的帖子《" + temp.info + "》的第" + temp.number + "楼。";
		
		if (temp.nowState == "0") {
			ToolScript.ActiveObj(obj.FindChild("newState").gameObject);
		} else {
			ToolScript.DisActiveObj(obj.FindChild("newState").gameObject);
		}
		ToolScript.ActiveObj(obj.gameObject);
	}

	private void Setinfo7(NoticeInfoClass temp,Transform obj)
	{
		obj.FindChild("time").GetComponent<UILabel>().text = ToolScript.GetTimeFormat(temp.sendTime,false);
		obj.FindChild("title").GetComponent<UILabel>().text = "回帖通知";
		// Uses the same three fields as Setinfo6 but in a different order: info, number, then
		// title.
		obj.FindChild("info").GetComponent<UILabel>().text = "您承包的《" + temp.info + "》的第" + temp.number + "楼被“" + temp.title+ "”吐槽了。";
		
		if (temp.nowState == "0") {
			ToolScript.ActiveObj(obj.FindChild("newState").gameObject);
		} else {
			ToolScript.DisActiveObj(obj.FindChild("newState").gameObject);
		}
		ToolScript.ActiveObj(obj.gameObject);
	}

    /// <summary>
    /// Mirrors Setinfo2, with the same image index and btn1, but btn0 opens the buy-card window.
    /// </summary>
    private void Setinfo8(NoticeInfoClass temp, Transform obj)
    {
        obj.FindChild("Image").GetComponent<UITexture>().mainTexture = imageList[2];
        obj.FindChild("time").GetComponent<UILabel>().text = ToolScript.GetTimeFormat(temp.sendTime,false);
        obj.FindChild("title").GetComponent<UILabel>().text = ToolScript.GetNoticeTitle(temp);
        obj.FindChild("info").GetComponent<UILabel>().text = ToolScript.GetNoticeInfo(temp);
        if (temp.nowState == "0")
        {
            ToolScript.ActiveObj(obj.FindChild("newState").gameObject);
        }
        else
        {
            ToolScript.DisActiveObj(obj.FindChild("newState").gameObject);
        }
        UIEventListener.Get(obj.FindChild("btn0").gameObject).onClick = OnClickBuyCard;
        UIEventListener.Get(obj.FindChild("btn1").gameObject).onClick = OnClickChangeUserInfo;
        ToolScript.ActiveObj(obj.gameObject);
    }

	public void OnClickShowCard (GameObject go)
	{
                // Replaces tempSampleCard with whatever CardListOwnedCardId returns for targetId.
                // The other card handlers instead overwrite only the sId of the existing object.
                CardDetailInfoManager.sInstance.tempSampleCard = MyUserInfoManager.sInstance.CardListOwnedCardId(theInfo.targetId);

                WindowManager.sInstance.ChangeState(WindowManagerState.WMS_CardShow, true);
	}

	public void OnClickCrowCard (GameObject go)
	{
                // Changes sId on the shared tempSampleCard object, so that object must already
                // exist or this line throws.
                CardDetailInfoManager.sInstance.tempSampleCard.sId = theInfo.targetId;
                WindowManager.sInstance.ChangeState(WindowManagerState.WMS_Crowdfunding, true);
	}

	public void OnClickCandCard (GameObject go)
	{
                // Same pattern as OnClickCrowCard, but it opens the candidates window.
                CardDetailInfoManager.sInstance.tempSampleCard.sId = theInfo.targetId;
                WindowManager.sInstance.ChangeState(WindowManagerState.WMS_Candidates, true);
	}

	public void OnClickBuyCard (GameObject go)
	{
                // Same pattern, but it opens the buy-card window.
                CardDetailInfoManager.sInstance.tempSampleCard.sId = theInfo.targetId;

                WindowManager.sInstance.ChangeState(WindowManagerState.WMS_BuyCardShow, true);
	}

	public void OnClickChangeUserInfo (GameObject go)
	{
		// Does not depend on theInfo, so it works even before SetInfo runs.
		WindowManager.sInstance.ChangeState(WindowManagerState.WMS_ChangeOwnInfo, true);
	}

	public void OnClickGoToCard(GameObject go)
	{
		// Cleared first so that, if the factory call throws, no detail from an earlier notice
		// remains in the field.
		CardDetailInfoManager.sInstance.tempNoticeUsedCardDetailInfo = null;
		
		
		// Builds the floor detail from the notice's targetId and floorId and the current user's
		// uuId.
		CardDetailInfoManager.sInstance.tempNoticeUsedCardDetailInfo = Factory.CreateNoticeFloorDeatilInfo(theInfo.targetId,theInfo.floorId,MyUserInfoManager.sInstance.uuId);
		WindowManager.sInstance.ChangeState(WindowManagerState.WMS_NoticFloorInfo, true);
	}

	/// <summary>
	/// Does nothing unless a notice is set and its showGoTo is true. targetType picks the
	/// destination and targetValue carries the URL or id.
	/// </summary>
	public void OnClickGoToTarget()
	{
		if (theInfo == null || !theInfo.showGoTo) {
			return;
		}

		switch(theInfo.targetType)
		{
		// Type "0" passes targetValue to OpenURL without the empty check that the other cases
		// apply.
		case "0":
			ToolScript.OpenURL(theInfo.targetValue);
			break;
		case "1":
			if(!string.IsNullOrEmpty(theInfo.targetValue))
			{
                // A new card object with only sId set, so the card window gets no other fields
                // from this notice.
                CardSampleInfoClass card1 = new CardSampleInfoClass();
                card1.sId = theInfo.targetValue;
                CardDetailInfoManager.sInstance.tempSampleCard = card1;
                WindowManager.sInstance.ChangeState(WindowManagerState.WMS_CardShow, true);
			}
			break;
		case "2":
            if (!string.IsNullOrEmpty(theInfo.targetValue))
            {
                // Type "2" passes targetValue as a story chapter id.
                CardDetailInfoManager.sInstance.NowShowStoryChapterInfoId = theInfo.targetValue;
                WindowManager.sInstance.ChangeState(WindowManagerState.WMS_StoryRead, true);
			}
			break;
		case "3":
            if (!string.IsNullOrEmpty(theInfo.targetValue))
            {
                CardSampleInfoClass card3 = new CardSampleInfoClass();
                card3.sId = theInfo.targetValue;
                CardDetailInfoManager.sInstance.tempSampleCard = card3;
                // Type "3" uses the same new-card pattern as type "1" but opens the candidates
                // window.
                WindowManager.sInstance.ChangeState(WindowManagerState.WMS_Candidates, true);
			}
			break;
		case "4":
			// Types "4" and "5" ignore a targetValue equal to the current user's uuId, so tapping
			// your own id opens nothing. Type "4" builds a normal-user profile with empty fields.
			if(!string.IsNullOrEmpty(theInfo.targetValue) && theInfo.targetValue != MyUserInfoManager.sInstance.uuId)
			{
				OtherUserInfoManager.sInstance.tempNowShowUserInfo = Factory.CreateAuthorInfo(theInfo.targetValue,string.Empty,string.Empty,string.Empty,string.Empty,UserType.normal,string.Empty,string.Empty,string.Empty);
                WindowManager.sInstance.ChangeState(WindowManagerState.WMS_NormalUserInfo, true);
			}
			break;
		case "5":
			if(!string.IsNullOrEmpty(theInfo.targetValue) && theInfo.targetValue != MyUserInfoManager.sInstance.uuId)
			{
                // Type "5" differs from type "4" only in UserType.kol and the author window.
                OtherUserInfoManager.sInstance.tempNowShowUserInfo = Factory.CreateAuthorInfo(theInfo.targetValue,string.Empty,string.Empty,string.Empty,string.Empty,UserType.kol,string.Empty,string.Empty,string.Empty);
                WindowManager.sInstance.ChangeState(WindowManagerState.WMS_AuthorUserInfo, true);
			}
			break;
		case "6":
			if(!string.IsNullOrEmpty(theInfo.targetValue))
			{
				// Type "6" passes targetValue as a story id.
				CardDetailInfoManager.sInstance.NowShowStoryInfoId = theInfo.targetValue;
                WindowManager.sInstance.ChangeState(WindowManagerState.WMS_StoryInfo, true);
			}
			break;
		case "7":
			if(!string.IsNullOrEmpty(theInfo.targetValue))
			{
                CardSampleInfoClass card7 = new CardSampleInfoClass();
                card7.sId = theInfo.targetValue;
                CardDetailInfoManager.sInstance.tempSampleCard = card7;
                // Types "7" and "8" both build a bare card; "7" opens the buy-card window, and "8"
                // opens the store goods window.
                WindowManager.sInstance.ChangeState(WindowManagerState.WMS_BuyCardShow, true);
			}
			break;
		case "8":
			if(!string.IsNullOrEmpty(theInfo.targetValue))
			{
                CardSampleInfoClass card8 = new CardSampleInfoClass();
                card8.sId = theInfo.targetValue;
                CardDetailInfoManager.sInstance.tempSampleCard = card8;
				WindowManager.sInstance.ChangeState(WindowManagerState.WMS_ShowStoreGoodsInfo, true);
			}
			break;
		case "9":
			if(!string.IsNullOrEmpty(theInfo.targetValue))
			{
				// Visitors get the visitor-login tip instead of the activity window. For everyone
				// else, the id is written to the static NowActiveManager.nowShowId before the
				// switch.
				if(AllTempData.sInstance.isVisitor)
				{
					WindowManager.sInstance.ShowTip(TipManagerState.WMS_VistorLogin, (WindowManager.CallBack)null, null);
				}
				else
				{
					NowActiveManager.nowShowId = theInfo.targetValue;
					WindowManager.sInstance.ChangeState(WindowManagerState.WMS_Active, true);
				}
			}
			break;
		// Any other targetType does nothing.
		default:
			break;
		}
	}
}
