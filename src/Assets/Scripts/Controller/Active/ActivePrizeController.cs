/*
 * Fills one prize cell from a prize record and its activity, then routes the cell's single button
 * either to the caller's exchange callback or to a share tip. SetInfo must run first: it stores
 * the callback, the prize and activity ids and the owned flag that OnClickBuyOrShare reads. A
 * finished share comes back through ShareSuccessForThree, which reports it to the server with the
 * stored ids.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActivePrizeController : MonoBehaviour
{
	public UILabel mainTitle;
	public UITexture mImageTex;
	public UILabel numberLabel;
	public UITexture activeTicketIcon;
	public UILabel activeTicketNumberLabel;
	
	WindowManager.CallBackIn callback;
	
	/// <summary>
	/// Id of the prize last shown; SetInfo compares it so the image is only queued for download
	/// when the prize changes.
	/// </summary>
	string tempId=string.Empty;

	string tempActiveId = string.Empty;
	
	/// <summary>
	/// True when the activity's own-id list holds the prize; decides whether the button shares or
	/// exchanges.
	/// </summary>
	bool owned=true;
	
	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}
	
	public void SetInfo(ActiveBaseInfo.prizeInfo temp,ActiveBaseInfo tempActiveBaseInfo,WindowManager.CallBackIn tempCallback)
	{
		callback=tempCallback;
		if(temp!=null)
		{
			mainTitle.text=temp.name;
			numberLabel.text="剩余"+temp.number.ToString()+"个";
			// Skips re-queuing the thumbnail when the same prize is set again.
			if(tempId!=temp.id)
			{
				ToolScript.AddTextureToDownloadList(mImageTex,temp.image,DownloadImageType.Thumbnail);
			}
			if(tempActiveBaseInfo!=null)
			{
				tempActiveId=tempActiveBaseInfo.id;
				// An owned prize shows a share label with no ticket icon; otherwise the price and
				// the activity's ticket icon are shown for exchange.
				if(tempActiveBaseInfo.myOwnIdList.Contains(temp.id))
				{
					owned=true;
					activeTicketIcon.mainTexture=null;
					activeTicketNumberLabel.text="       分享       ";
				}
				else
				{
					owned=false;
					if(tempActiveBaseInfo.theTicket!=null)
					{
						activeTicketIcon.mainTexture=tempActiveBaseInfo.theTicket;
					}
					else
					{
						// Without a cached ticket texture, the activity downloads it into the icon
						// through a coroutine run on this component.
						StartCoroutine(tempActiveBaseInfo.MakeDownloadImage(activeTicketIcon));
					}
					activeTicketNumberLabel.text=" "+temp.price.ToString()+"         兑换";
				}
			}
			tempId=temp.id;
		}

	}
	
	public void OnClickBuyOrShare()
	{
		// The flag comes from the last SetInfo; if no activity was passed, it keeps its earlier
		// value, which starts as true.
		if(!owned)
		{
			//活动-购买处理
			if(callback!=null&&callback.Target!=null)
			{
				callback(tempId);
			}
		}
		else
		{
			//活动-自己有的奖品处理-发送三方
			WindowManager.sInstance.ShowTip(TipManagerState.TMS_Info_For_Share,new List<string>{"ac",tempActiveId,tempId,string.Empty,mainTitle.text}, new WindowManager.CallBackIn(ShareSuccessForThree));
		}

	}
	
	public void ShareSuccessForThree(string Platform)
	{
		// Nothing is reported if no prize was ever set.
		if(!string.IsNullOrEmpty(tempId))
		{
			GetServerDataControler.GDC.Share(this.gameObject,"b",Platform,tempActiveId,tempId);
		}
	}
}
