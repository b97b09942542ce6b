/*
 * Fills a user summary card with background height, avatar, optional outer frame, name, follow and
 * fan counts, a user-type flag and a level, then shows follow-state buttons. SetInfo keeps an
 * AuthorUserInfo built from the input and does nothing when the same uuId is already shown.
 * RefreshCareState can be called on its own to switch which follow-state object is visible.
 */
using UnityEngine;
using System.Collections.Generic;

public class UserSampleInfoItemController : MonoBehaviour {
	public UITexture backgroundTexture;
	public UITexture headImage;
	public UITexture frameTexture;
	public UILabel name;
	public UILabel lv;
	public UILabel followNumber;
	public UILabel fansNumber;
	public GameObject each;
	public GameObject over;
	public GameObject me;
	public GameObject followButton;
	public UISprite flag;
	public AuthorUserInfo tempUserBaseInfo;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetInfo(UserBaseInfo temp, UserSampleInfoShowType type, string signId){
		// For a repeated user no field is updated, including the follow state; a changed careState
		// must go through RefreshCareState directly.
		if(tempUserBaseInfo != null && tempUserBaseInfo.uuId == temp.uuId){
			return;
		}
		tempUserBaseInfo = Factory.CreateAuthorInfo(temp);
		backgroundTexture.height = temp.WidgetSize;
		ToolScript.AddTextureToDownloadList(headImage,temp,DownloadImageType.HeadImage,signId);
		//头像框
		ChangeUserBaseInfoHeadInfo tempFrameInfo = ChangeUserBaseInfoManager.GetConfigFrame(temp.outFrameId);
		// If no frame is configured for outFrameId, frameTexture is left as it was.
		if(tempFrameInfo != null){
			ToolScript.AddTextureToDownloadList(frameTexture,tempFrameInfo.url,DownloadImageType.frame,signId,false);
		}
		
		name.text = temp.otherName;
		// The labels read "Follow:" and "Fans:" before the formatted counts.
		followNumber.text = "关注：" + ToolScript.FormatNumber(temp.CareNumber);
		fansNumber.text = "粉丝：" + ToolScript.FormatNumber(temp.FansNumber);

		//获取类型图标
		flag.spriteName =  ToolScript.GetUserTypeSpriteName(temp.userType, temp.userKind);
		flag.MakePixelPerfect();
		// The flag is activated in every branch; only kol users get the level label shown and
		// filled.
		if(temp.userType == UserType.kol){
			ToolScript.ActiveObj(flag.gameObject);
			ToolScript.ActiveObj(lv.gameObject);
			lv.text = temp.lv;
		}else if(temp.userType == UserType.official){
			ToolScript.ActiveObj(flag.gameObject);
			ToolScript.DisActiveObj(lv.gameObject);
		}else{
			ToolScript.ActiveObj(flag.gameObject);
			ToolScript.DisActiveObj(lv.gameObject);
		}
		
		RefreshCareState(temp);
	}

	public void RefreshCareState(UserBaseInfo temp){
		// A null user changes nothing.
		if(temp != null){
			List<GameObject> temGoList;
			// Exactly one of four objects ends up active: the viewer's own card shows me whatever
			// its careState, "0" shows over, "2" shows followButton, and any other value, such as
			// "1", shows each.
			if(MyUserInfoManager.sInstance.uuId == temp.uuId){
				temGoList = new List<GameObject>();
				temGoList.Add(each);
				temGoList.Add(over);
				temGoList.Add(followButton);
				
				ToolScript.DisActiveObj(temGoList);
				ToolScript.ActiveObj(me);
			}
			else if(temp.careState == "0"){
				temGoList = new List<GameObject>();
				temGoList.Add(each);
				temGoList.Add(me);
				temGoList.Add(followButton);
				
				ToolScript.DisActiveObj(temGoList);
				ToolScript.ActiveObj(over);
			}
			else if(temp.careState == "2"){
				temGoList = new List<GameObject>();
				temGoList.Add(each);
				temGoList.Add(me);
				temGoList.Add(over);
				
				ToolScript.DisActiveObj(temGoList);
				ToolScript.ActiveObj(followButton);
			}
			else{
				temGoList = new List<GameObject>();
				temGoList.Add(over);
				temGoList.Add(me);
				temGoList.Add(followButton);
				
				ToolScript.DisActiveObj(temGoList);
				ToolScript.ActiveObj(each);
			}
		}
	}
}
