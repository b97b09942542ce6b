/*
 * Drives the player's own profile panel on the main menu. On enable it requests the user's data
 * from the server, greys out restricted buttons for visitors or when nowCheck is set, and resets
 * the invite-code box. The success callbacks call SetUI, which copies counts, avatar, frame and
 * badge from MyUserInfoManager. loadFinish and the cached head and frame ids make later SetUI
 * calls download images again only when those ids change. Click handlers switch windows or open
 * tips and send visitors to a login tip, and the invite section sends a typed code and shows the
 * server's result.
 */
using UnityEngine;
using System.Collections.Generic;

public class UserInfoController : MonoBehaviour 
{
	public GameObject mainMenuPrefab;
	public UILabel moneyNumber;
	public UILabel careNumber;
	public UILabel fansNumber;
	public UILabel WuliNum;

	public UITexture mainBackground;
	public UITexture head;
	public UITexture frameTexture;
	public UISprite outFrame;
	public UISprite flag;
	public UILabel lv;
	public UILabel name;
	public UISprite activeButton;

	public UILabel noticeNumber;

	public GameObject inviteButton;
	public GameObject widget0;

	public UILabel codeLabel;
	public GameObject SendParent;
	public GameObject ErrorTip;
	public UILabel errorInfoLabel;

	public GameObject goToAskButton;
	public GameObject BtnSouvenir;
	public GameObject ChangeUserInfo;

	/// <summary>
	/// Values from the last SetUI call; later calls compare against them so the head and frame are
	/// requested again only when they differ.
	/// </summary>
	string tempHeadUrl = string.Empty;
	string tempAHeadId = string.Empty;
	string tempFrameId = string.Empty;

	/// <summary>
	/// False until a GetMyUserInfoSuccess callback has run SetUI once; it decides whether SetUI
	/// does a full image load or a change check.
	/// </summary>
	bool loadFinish = false;
    
	protected GameObject mainMenu;	
	
	void Start () 
	{
		GetMainMenu();
	}
	
	void OnEnable()
	{
		WindowManager.sInstance.HideFish();
		CoroutineProvider.sInstance.RunBackground();
		GetServerDataControler.GDC.GetMyUserInfo0(this.gameObject);
		GetServerDataControler.GDC.GetMyUserInfo1(this.gameObject);

		ResetInvite();
		// Visitors and the nowCheck state get greyed sprites and disabled colliders on the
		// souvenir, ask and activity buttons, and lose the profile edit button and widget0; SetUI
		// later sets the activity button again from NowActiveManager.nowShowId alone.
		if(AllTempData.sInstance.isVisitor || AllTempData.sInstance.nowCheck)
		{
			BtnSouvenir.GetComponent<UISprite>().spriteName = "icon_jnp_ykms";
			goToAskButton.GetComponent<UISprite>().spriteName = "icon_wssj_ykzt";
			goToAskButton.GetComponent<BoxCollider>().enabled = false;
			BtnSouvenir.GetComponent<BoxCollider>().enabled = false;

			activeButton.spriteName = "icon_jrhd_hs";
			activeButton.GetComponent<BoxCollider>().enabled = false;

			ChangeUserInfo.SetActive(false);
			widget0.DisActiveObj();
		}
		else
		{
			BtnSouvenir.GetComponent<UISprite>().spriteName = "icon_jnp";
			goToAskButton.GetComponent<UISprite>().spriteName = "icon_wssj";
			goToAskButton.GetComponent<BoxCollider>().enabled = true;
			BtnSouvenir.GetComponent<BoxCollider>().enabled = true;

			activeButton.spriteName = "icon_jrhd";
			activeButton.GetComponent<BoxCollider>().enabled = true;
			ChangeUserInfo.SetActive(true);
			widget0.ActiveObj();
		}
	}
	
	void OnDisable()
	{
	}

	void Update()
	{

	}

	public void SetUI(bool ownActive)
	{
		moneyNumber.text = MyUserInfoManager.sInstance.moneyNumber.ToString();
		careNumber.text = MyUserInfoManager.sInstance.CareNumber.ToString();
		fansNumber.text = MyUserInfoManager.sInstance.FansNumber.ToString();
		WuliNum.text = MyUserInfoManager.sInstance.ticketNumber.ToString();

		SetNotice ();
		
		// First load: queue the background, head and frame downloads unconditionally and remember
		// the ids used.
		if(!loadFinish)
		{
			ToolScript.AddTextureToDownloadList(mainBackground, MyUserInfoManager.sInstance.mainImage, DownloadImageType.Thumbnail);

			//在线用户 UI刷新
			ChangeUserBaseInfoHeadInfo chuf = ChangeUserBaseInfoManager.GetConfigAnimationHead(MyUserInfoManager.sInstance.animationHeadId);
			// An animated head config takes priority over the static head image; without one, the
			// head is fetched by user id, url and version.
			if(chuf != null)
				ToolScript.AddTextureToDownloadList(head.gameObject.GetComponent<AnimationHeadController>(), chuf, string.Empty);
			else
				ToolScript.AddTextureToDownloadList(head, MyUserInfoManager.sInstance.uuId, MyUserInfoManager.sInstance.headUrl, MyUserInfoManager.sInstance.headVersion, DownloadImageType.HeadImage);
			
			//头像框
			ChangeUserBaseInfoHeadInfo cufn = ChangeUserBaseInfoManager.GetConfigFrame(MyUserInfoManager.sInstance.outFrameId);
			// A configured frame is downloaded and the default outFrame sprite is hidden; outFrame
			// shows only when no frame config exists.
			if(cufn != null)
			{
				ToolScript.AddTextureToDownloadList(frameTexture,cufn.url, DownloadImageType.frame);
				outFrame.enabled = false;
			}
			else
			{
				outFrame.enabled = true;
			}

			tempHeadUrl = MyUserInfoManager.sInstance.headUrl;
			tempAHeadId = MyUserInfoManager.sInstance.animationHeadId;
			tempFrameId = MyUserInfoManager.sInstance.outFrameId;
		}
		else
		{
			//在线用户 UI刷新
			if((tempHeadUrl != MyUserInfoManager.sInstance.headUrl) || (tempAHeadId != MyUserInfoManager.sInstance.animationHeadId)) 
			{
				// Reached only when the head url or the animation id changed since the last call;
				// for example, the same url with the id going from "a" to "b" still reloads.
				ChangeUserBaseInfoHeadInfo chuf = ChangeUserBaseInfoManager.GetConfigAnimationHead(MyUserInfoManager.sInstance.animationHeadId);
				if(chuf != null)
					ToolScript.AddTextureToDownloadList(head.gameObject.GetComponent<AnimationHeadController>(), chuf, string.Empty);
				else
				{
					// Only on this refresh path, PlaySingle is called on the animation controller
					// before the static image is queued.
					head.gameObject.GetComponent<AnimationHeadController>().PlaySingle();
					ToolScript.AddTextureToDownloadList(head, MyUserInfoManager.sInstance.uuId, MyUserInfoManager.sInstance.headUrl, MyUserInfoManager.sInstance.headVersion, DownloadImageType.HeadImage);
				}
			}

			//头像框
			if(tempFrameId != MyUserInfoManager.sInstance.outFrameId)
			{
				// The frame is looked up again only when outFrameId differs from the cached one.
				ChangeUserBaseInfoHeadInfo cufn = ChangeUserBaseInfoManager.GetConfigFrame(MyUserInfoManager.sInstance.outFrameId);
				if(cufn != null)
				{
					ToolScript.AddTextureToDownloadList(frameTexture,cufn.url, DownloadImageType.frame);
					outFrame.enabled = false;
				}
				else
				{
					outFrame.enabled = true;
				}
			}
	
			// The cache is updated on every refresh, so the next call compares against the current
			// values.
			tempHeadUrl = MyUserInfoManager.sInstance.headUrl;
			tempAHeadId = MyUserInfoManager.sInstance.animationHeadId;
			tempFrameId = MyUserInfoManager.sInstance.outFrameId;
		}

		flag.spriteName = ToolScript.GetUserTypeSpriteName(MyUserInfoManager.sInstance.userType, MyUserInfoManager.sInstance.userKind);
		flag.MakePixelPerfect();

		// kol users show the level label and move the flag to a fixed position; normal users hide
		// the level; other types hide the flag here.
		if(MyUserInfoManager.sInstance.userType == UserType.kol)
		{
			lv.text = MyUserInfoManager.sInstance.lv;
			flag.transform.localPosition = new Vector3(230,117,0);
			List<GameObject> objsss = new List<GameObject>();
			objsss.Add(flag.gameObject);
			objsss.Add(lv.gameObject);
			objsss.ActiveObj();
		}
		else if(MyUserInfoManager.sInstance.userType == UserType.normal)
		{
			lv.gameObject.DisActiveObj();
			flag.gameObject.ActiveObj();
		}
		else
			flag.gameObject.DisActiveObj();
		
		// This overrides the branch above: a non-visitor always ends with the flag active,
		// whatever the user type.
		if(AllTempData.sInstance.isVisitor)
		{
			flag.gameObject.DisActiveObj();
		}
		else
		{
			flag.gameObject.ActiveObj();
		}

		name.text = MyUserInfoManager.sInstance.otherName;

		// The activity button is enabled only while there is a current activity id.
		if(!string.IsNullOrEmpty(NowActiveManager.nowShowId))
		{			
			activeButton.spriteName = "icon_jrhd";
			activeButton.GetComponent<BoxCollider>().enabled = true;
		}
		else
		{
			activeButton.spriteName = "icon_jrhd_hs";
			activeButton.GetComponent<BoxCollider>().enabled = false;
		}
	}
	
	void SetNotice()
	{
		// The badge parent is shown only for a count above zero; zero or a negative count hides
		// it.
		if(MyUserInfoManager.sInstance.noticeNumber > 0)
		{
			noticeNumber.text = MyUserInfoManager.sInstance.noticeNumber.ToString();
			noticeNumber.transform.parent.gameObject.ActiveObj();
		}
		else
		{
			noticeNumber.transform.parent.gameObject.DisActiveObj();
		}
		CoroutineProvider.sInstance.SetTheMainMenuNotice();
	}
	
	void SetFansNewNum()
	{
	}

    /// <summary>
    /// Visitors get the login tip; others open a tip whose callback refreshes the money and ticket
    /// counts.
    /// </summary>
    public void  OnClickWuliStore()
    {
		if(AllTempData.sInstance.isVisitor)
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_VistorLogin);
		else	
			WindowManager.sInstance.ShowTip(BuyFinishCallback);
    }




	public void OnClickStore()
	{
		if(AllTempData.sInstance.isVisitor)
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_VistorLogin);
		else
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_ShopFromNormal, SetMoney);
	}

	//收起窗口时设置主窗口的文字数据
	public void SetMoney()
	{
		// Passed as a callback from OnClickStore; it refreshes money and, for non-visitors, the
		// flag sprite, hiding the level only for normal users.
		moneyNumber.text = MyUserInfoManager.sInstance.moneyNumber.ToString();
		
		if(AllTempData.sInstance.isVisitor)
		{
			flag.gameObject.DisActiveObj();
		}
		else
		{
			flag.spriteName = ToolScript.GetUserTypeSpriteName(MyUserInfoManager.sInstance.userType, MyUserInfoManager.sInstance.userKind);
			flag.MakePixelPerfect();
			if(MyUserInfoManager.sInstance.userType == UserType.normal)
			{
				lv.gameObject.DisActiveObj();
				flag.gameObject.ActiveObj();
			}
		}
	}

	public void OnClickInvite()
	{
		// The tip data is a five-item list: the literal "u", the user's invite code, then three
		// empty strings.
		WindowManager.sInstance.ShowTip (TipManagerState.WMS_Invite2, new List<string>(){"u",MyUserInfoManager.sInstance.inviteCode,string.Empty, string.Empty, string.Empty}, ShareSuccessForThree);
	}

	public void OnClickSetting()
	{
		WindowManager.sInstance.ChangeState(WindowManagerState.WMS_Setting);
	}

	public void OnClickGoToAsk()
	{
		WindowManager.sInstance.ChangeState(WindowManagerState.WMS_AskGame);
	}

	public void OnClickGoChangeUserInfo()
	{
		WindowManager.sInstance.ChangeState(WindowManagerState.WMS_UserInfoChange);
	}

	/// <summary>
	/// User收藏
	/// </summary>
	public void OnClickcollect()
	{
		if(AllTempData.sInstance.isVisitor)
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_VistorLogin);
		else
			WindowManager.sInstance.ChangeState(WindowManagerState.WMS_MyCollectList);
	}
	
	/// <summary>
	/// 自己的卡片列表
	/// </summary>
	public void OnClickOwnBBS()
	{
		if(AllTempData.sInstance.isVisitor)
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_VistorLogin);
		else
		{
			// Old card and collection list objects are cleared before switching to the card list.
			WindowManager.sInstance.CleanMyCardListAndMyCollectListObj();
			WindowManager.sInstance.ChangeState(WindowManagerState.WMS_MyCardList);
		}
		
	}
	
	
	/// <summary>
	/// 消息提醒
	/// </summary>
	public void OnClickNotic()
	{
		if(AllTempData.sInstance.isVisitor)
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_VistorLogin);
		else
		{
			// noticeState "0", "1" and "3" open the general notice list and "2" opens the card
			// notice list; any other value does nothing.
			switch(MyUserInfoManager.sInstance.noticeState)
			{
			case "0":
			case "1":
			case "3":
				WindowManager.sInstance.ChangeState(WindowManagerState.WMS_NoticeList);
				break;
			case "2":
				WindowManager.sInstance.ChangeState(WindowManagerState.WMS_CardNoticeList);
				break;
			}
		}
		
	}
	
	/// <summary> 活动信息
	/// 
	/// </summary>
	public void OnClickActive()
	{
		if(AllTempData.sInstance.isVisitor)
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_VistorLogin);
		else	
			WindowManager.sInstance.ChangeState(WindowManagerState.WMS_Active);
	}

	protected void GetMainMenu()
	{
		// Builds the main menu only once per controller, parents it here and resets local position
		// and scale so it sits at this object's origin at unit size.
		if(mainMenu == null)
		{
			mainMenu = Instantiate(mainMenuPrefab) as GameObject;
			mainMenu.transform.parent = this.transform;
			mainMenu.transform.localPosition = Vector3.zero;
			mainMenu.transform.localScale = Vector3.one;
		}
	}

	public void OnClickBtnSouvenir()
	{
		if(AllTempData.sInstance.isVisitor)
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_VistorLogin);
		else
		{
			// Card and order list objects are cleared before switching to the goods window.
			WindowManager.sInstance.CleanPayCardAndStoreOrderListObj();
			WindowManager.sInstance.ChangeState(WindowManagerState.WMS_GoodsBuyInfo);
		}
	}

	public void OnClickFollow()
	{
		if(AllTempData.sInstance.isVisitor)
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_VistorLogin);
		else
		{
			// The own user info is stored as the user to show before switching to the follow list.
			OtherUserInfoManager.sInstance.tempNowShowUserInfo = MyUserInfoManager.sInstance;
			
			WindowManager.sInstance.ChangeState(WindowManagerState.WMS_FollowList);
		}
	}
	
	public void OnClickFans()
	{
		if(AllTempData.sInstance.isVisitor)
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_VistorLogin);
		else
		{
			OtherUserInfoManager.sInstance.tempNowShowUserInfo = MyUserInfoManager.sInstance;
			WindowManager.sInstance.ChangeState(WindowManagerState.WMS_FansList);
		}
	}

	public void GetMyUserInfoSuccess()
	{
		// loadFinish is set after SetUI, so this first call takes the full-load branch and later
		// calls take the change check.
		SetUI(true);
		loadFinish = true;
	}
	
	public void GetMyUserInfoSuccessNoActive()
	{
		SetUI(false);
		loadFinish = true;
	}
	
	public void GetMyUserInfoFail()
	{
	}


	//分享成功后的回调
	public void ShareSuccessForThree(string Platform)
	{
	}

	public void ShareReceived()
	{
	}

	/// <summary>
	/// The result string is not read; both counts are simply reloaded from MyUserInfoManager.
	/// </summary>
	public void BuyFinishCallback(string result)
	{
		moneyNumber.text = MyUserInfoManager.sInstance.moneyNumber.ToString();
		WuliNum.text = MyUserInfoManager.sInstance.ticketNumber.ToString();
	}

	/// <summary>
	/// Called on every enable: unlocks sending, hides the error, empties the code and hides the
	/// send button.
	/// </summary>
	void ResetInvite()
	{
		inviteLock = false;
		ErrorTip.DisActiveObj();

		OnClickCleanCode ();
		SendParent.DisActiveObj ();
	}



	public void OnValueChange()
	{
		// Spaces are stripped first, so a code made only of spaces, such as "  ", keeps the send
		// button hidden.
		string str = codeLabel.text.Replace (" ", string.Empty);
		
		if(string.IsNullOrEmpty(str))
		{
			SendParent.DisActiveObj();
		}
		else
		{
			SendParent.ActiveObj();
		}
	}

	public void OnClickCleanCode()
	{
		codeLabel.text = string.Empty;
		// Both the label and its parent UIInput value are cleared so the shown text and the input
		// value match.
		codeLabel.transform.parent.GetComponent<UIInput> ().value = string.Empty;
	}

	/// <summary>
	/// Blocks repeat sends; it is set when a code is sent and cleared two seconds later or on
	/// reset.
	/// </summary>
	bool inviteLock = false;
	public void OnClickSendInviteCode()
	{
		// The emptiness check uses the raw label text, but the code that is sent has its spaces
		// removed.
		if(ToolScript.StrIsNotEmpty(codeLabel.text) && !inviteLock)
		{
			inviteLock = true;
			// Invoke finds the method by its name string, so renaming ResetInviteLock would stop
			// the unlock.
			Invoke("ResetInviteLock", 2F);

			ErrorTip.DisActiveObj();		
			GetServerDataControler.GDC.SetInvite(this.gameObject, codeLabel.text.Replace(" ", string.Empty));
		}
	}

	void ResetInviteLock()
	{
		inviteLock = false;
	}

	/// <summary>
	/// Shows the box-opening tip and hides any earlier inline error.
	/// </summary>
	public void SetInvCodeSuccess()
	{		
		Debug.Log("success");
		WindowManager.sInstance.ShowTip (TipManagerState.WMS_OpenBoxAnimationTip);
		ErrorTip.DisActiveObj ();
	}

	/// <summary>
	/// Each code failure handler writes its own message to errorInfoLabel and shows ErrorTip.
	/// </summary>
	public void SetInvCodeFail()
	{
		errorInfoLabel.text = "填写有误，请重新输入。";
		ErrorTip.ActiveObj ();
		
	}

	public void SetInvCodeUsedFail()
	{
		errorInfoLabel.text = "兑换码已被使用。";
		ErrorTip.ActiveObj ();
	}

	public void OwnedPrizeFail()
	{
		errorInfoLabel.text = "该物品您已经解锁，兑换码依然有效。您可以送给您的朋友或来一场PY交易！";
		ErrorTip.ActiveObj ();
	}

	/// <summary>
	/// Unlike the code failures, this shows a tip window rather than the inline ErrorTip.
	/// </summary>
	public void NetFail()
	{
		WindowManager.sInstance.ShowTip (TipManagerState.WMS_Center, TipImageType.error);
	}

	static Dictionary<string, int> hn;
}
