/*
 * Fills one bidder row in an auction list and opens another user's profile when the head is
 * clicked. SetInfo stores the bid and the buy state, shows the remaining time derived from the end
 * time, and SetIcon styles the row: the first bid gets gold colors and a top or win icon depending
 * on the state, other bids are greyed out. A head click is ignored for the viewer's own entry and
 * otherwise picks the profile window by user type.
 */
using UnityEngine;

public class BuyCardCellController : MonoBehaviour
{
	public UserHeadItemController userCell;

	public UISprite topIcon;

	public UISprite moneyIcon;

	public UILabel titleLabel;

	public UILabel moneyLabel;

	public UISprite frame;

	public GameObject hideTex;

	public UILabel hideLabel;

	BuyCardItemInfo info;

	string buyState="0";
	
	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}

	public void SetInfo(BuyCardItemInfo temp,string isOver)
	{
		buyState=isOver;
		info=temp;
		string time=ToolScript.GetSubNowTimeFormat(temp.endTime,false,1);
		userCell.SetInfoAndTime(temp.userInfo,time);
		hideLabel.text=time;
		hideLabel.MakePixelPerfect();
		SetIcon();

	}

	void SetIcon()
	{
		if(info!=null)
		{
			if(info.isFirst)
			{
				// With state "0" the first bid shows the top icon and hideTex; any other value
				// shows the win icon and hides hideTex.
				topIcon.spriteName=buyState=="0"?"posts_icon_auction_top":"posts_icon_auction_win";
				moneyIcon.spriteName="icon_gold_30";
				moneyLabel.color=new Color32(150,82,21,255);
				titleLabel.color=new Color32(150,82,21,255);
				frame.color=new Color32(150,82,21,255);
				if(buyState=="0")
				{
					ToolScript.ActiveObj(hideTex);
				}
				else
				{
					ToolScript.DisActiveObj(hideTex);
				}
			}
			else
			{
				// Non-first bids are greyed and never show hideTex, whatever the state.
				topIcon.spriteName="posts_icon_auction_out";
				moneyIcon.spriteName="icon_gold_30_gray";
				moneyLabel.color=new Color32(115,115,115,255);
				titleLabel.color=new Color32(115,115,115,255);
				frame.color=new Color32(115,115,115,255);
				ToolScript.DisActiveObj(hideTex);
			}
			topIcon.MakePixelPerfect();
			moneyLabel.text=info.payNumber;
		}
	}


	public void OnClickUserHead(GameObject go)
	{
		if(info!=null)
		{
			// No profile is opened for the viewer's own bid.
			if(info.userInfo.uuId==MyUserInfoManager.sInstance.uuId)
			{
				return;
			}
			OtherUserInfoManager.sInstance.tempNowShowUserInfo=Factory.CreateAuthorInfo(info.userInfo);
			// Users of any other type open no window.
			if(OtherUserInfoManager.sInstance.tempNowShowUserInfo.userType==UserType.normal)
			{
				WindowManager.sInstance.ChangeState(WindowManagerState.WMS_NormalUserInfo,true);
			}
			else if(OtherUserInfoManager.sInstance.tempNowShowUserInfo.userType==UserType.kol)
			{
				WindowManager.sInstance.ChangeState(WindowManagerState.WMS_AuthorUserInfo,true);
			}
		}

	}

}
