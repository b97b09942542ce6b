/*
 * Runs a festival-event window: it loads the current event from NowActiveManager, fills labels and
 * prize rows, and sends draw, exchange, rule and share requests to GetServerDataControler with
 * this gameObject. The methods in the callback regions react to those requests by refreshing
 * counts, re-requesting event detail or showing tips. The sprite name on multipleStateSprite holds
 * the single/ten toggle that drives both price and draw count. exchangeId remembers the last prize
 * sent for exchange so the success and share steps can find it. CoroutineProvider.theBack is
 * switched between OnClickBack and OnClickHideShowChangeSuccess depending on whether the exchange
 * popup is open.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActiveWindowController : MonoBehaviour {

	public UILabel				mainTitle;
	public UILabel				ticketNumberLabel;

	public UITexture			activeTicketIcon;
	public UILabel				activeTicketNumberLabel;

	public UITexture			mImageTex;
	public UILabel				changeNumberLabel;
	/// <summary>
	/// Its spriteName doubles as the toggle state: "jrhd_button_dg2" means a single draw at
	/// changePrice, any other name means ten draws at ten times the price.
	/// </summary>
	public UISprite				multipleStateSprite;

	public UIGrid				PrizeParent;
	public GameObject			PrizePrefab;

	public GameObject			exchangeWindow;
	public UITexture			exchangeImage;
	public UILabel				exchangeTitle;
	public UILabel				exchangeInfo;

	public GameObject			ticketObj;
	public GameObject			ruleButtonObj;
	public GameObject			centerImageObj;

	/// <summary>
	/// Pool of prize row objects reused across SetUI calls; row i always displays
	/// mInfo.prizeList[i].
	/// </summary>
	List<GameObject> 			prizeList = new List<GameObject>();

	/// <summary>
	/// Id of the prize last sent for exchange in OnClickItem; it stays empty until then, so the
	/// lookups in ShowChangeSuccess, OnClickShare and ShareSuccessForThree find nothing.
	/// </summary>
	string  					exchangeId = string.Empty;

	void Start ()
	{
		// Visitors get no server request; Invoke calls OnClickBack by its string name after one
		// second, so renaming that method silently breaks this exit.
		if(AllTempData.sInstance.isVisitor)
		{
			Invoke ("OnClickBack", 1);
		}
		else
		{
			FirstLogin ();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	void OnEnable ()
	{
		WindowManager.sInstance.HideFish ();
		// Re-registered on every enable so the back action leaves the window even if the exchange
		// popup had replaced it.
		CoroutineProvider.sInstance.theBack = OnClickBack;
	}

	void OnDisable ()
	{
		ToolScript.CleanMemery();
	}

	#region 网络请求返回

	public void FirstLogin()
	{
		//ActiveDetail
		OnClickHideShowChangeSuccess ();
		// Hiding the popup first keeps a stale exchange result from showing while fresh detail
		// loads.
		GetServerDataControler.GDC.GetActiveDetail (gameObject);
	}

	#endregion

	public void SetUI ()
	{
		ActiveBaseInfo mInfo = NowActiveManager.GetNowShowActive ();
		if (mInfo != null) 
		{
			List<GameObject> mList = new List<GameObject>();
			mList.Add (ticketObj);
			mList.Add (ruleButtonObj);
			mList.Add (centerImageObj);
			ToolScript.ActiveObj (mList);

			mainTitle.text = mInfo.name + "活动";
			ticketNumberLabel.text = MyUserInfoManager.sInstance.ticketNumber.ToString();
			activeTicketNumberLabel.text = mInfo.ticketNumber.ToString();

			// Downloads only when no texture is set yet, so repeated SetUI calls do not queue the
			// center image again.
			if(mImageTex.mainTexture == null)
			{
				ToolScript.AddTextureToDownloadList (mImageTex, mInfo.mImageUrl, DownloadImageType.Thumbnail);
			}

			if(mInfo.theTicket != null)
			{
				activeTicketIcon.mainTexture = mInfo.theTicket;
			}
			else
			{
				StartCoroutine (mInfo.MakeDownloadImage (activeTicketIcon));
			}

			ShowPrizeNumber ();

			// Resizes the pool to the prize count: with 3 rows and 5 prizes it creates rows named
			// "3" and "4"; with 5 rows and 2 prizes it destroys and removes the last 3. The grid
			// is only repositioned when rows are added.
			if(prizeList.Count < mInfo.prizeList.Count)
			{
				for(int i = prizeList.Count;i < mInfo.prizeList.Count; i ++)
				{
					prizeList.Add (CoroutineProvider.sInstance.CreateObj (PrizePrefab, PrizeParent.transform, i.ToString()));
				}
				PrizeParent.repositionNow = true;
			}
			else
			{
				for(int i = 0, count = prizeList.Count - mInfo.prizeList.Count;i < count; i ++)
				{
					ToolScript.DestoryGameobjectList (prizeList[prizeList.Count - 1]);
					prizeList.RemoveAt (prizeList.Count - 1);
				}
			}

			// After resizing, the row and prize counts match, so indexing mInfo.prizeList[i] stays
			// in range.
			for(int i = 0,size = prizeList.Count; i < size; i ++)
			{
				prizeList[i].GetComponent<ActivePrizeController> ().SetInfo (mInfo.prizeList[i], mInfo, OnClickItem);
			}
		}
	}

	public void ShowPrizeNumber ()
	{
		ActiveBaseInfo mInfo = NowActiveManager.GetNowShowActive ();
		if (mInfo != null) 
		{
			if(multipleStateSprite.spriteName == "jrhd_button_dg2")
			{
				// With changePrice 30, single mode shows 30 and ten mode shows 300.
				changeNumberLabel.text = mInfo.changePrice.ToString() + "骷髅点";
			}
			else
			{
				changeNumberLabel.text = (mInfo.changePrice * 10).ToString() + "骷髅点";
			}
		}
	}

	#region 规则界面

	public void ShowRule ()
	{
		ActiveBaseInfo mInfo = NowActiveManager.GetNowShowActive ();
		if (mInfo != null) 
		{
			List<string> mList = new List<string>();
			mList.Add ("规则说明");
			mList.Add (mInfo.info);
			WindowManager.sInstance.ShowTip (TipManagerState.WMS_ContestRule, mList);
		}
	}

	#endregion

	#region 抽奖的结果展示

	public void ShowPrize ()
	{
		ActiveBaseInfo mInfo = NowActiveManager.GetNowShowActive ();
		if (mInfo != null) 
		{
			if(multipleStateSprite.spriteName == "jrhd_button_dg2")
			{
				// Reports an analytics event keyed "1" for a single draw or "2" for a ten draw,
				// chosen by the current toggle.
				AndroidAndIos.sInstance.UmengEventAnyly ("1", "抽节日代币次数");
			}
			else
			{
				AndroidAndIos.sInstance.UmengEventAnyly ("2", "十连抽节日代币次数");
			}
			// Counts are refreshed before the box-opening tip so the labels already show the spent
			// balance.
			ticketNumberLabel.text = MyUserInfoManager.sInstance.ticketNumber.ToString();
			activeTicketNumberLabel.text = mInfo.ticketNumber.ToString();
			WindowManager.sInstance.ShowTip (TipManagerState.WMS_OpenBoxAnimationTip);
		}
	}

	#endregion

	#region 兑换界面展示

	public void ShowChangeSuccess ()
	{
		ActiveBaseInfo mInfo = NowActiveManager.GetNowShowActive ();
		if (mInfo != null) 
		{
			ActiveBaseInfo.prizeInfo mCell = null;
			// Linear search for the prize recorded by OnClickItem; if none matches, no popup opens
			// but the back handler below is still switched.
			for(int i = 0, size = mInfo.prizeList.Count; i < size; i ++)
			{
				if(mInfo.prizeList[i].id == exchangeId)
				{
					mCell = mInfo.prizeList[i];
					break;
				}
			}
			if(mCell != null)
			{
				ToolScript.ActiveObj (exchangeWindow);
				ToolScript.AddTextureToDownloadList (exchangeImage, mCell.image,DownloadImageType.Thumbnail);
				exchangeTitle.text = "恭喜获得" + mInfo.name + "奖励";
				exchangeInfo.text = mCell.name;

				// Detail is requested again after a successful exchange so the event ticket count
				// and prize rows can be rebuilt.
				GetServerDataControler.GDC.GetActiveDetail (gameObject);
			}
			// While the popup is open, back closes it; OnClickHideShowChangeSuccess restores
			// OnClickBack.
			CoroutineProvider.sInstance.theBack = OnClickHideShowChangeSuccess;
		}
	}

	#endregion

	#region UI回调

	public void OnClickBack ()
	{
		WindowManager.sInstance.HideFish ();
		WindowManager.sInstance.GoToLastState ();
	}

	public void OnClickRule ()
	{
		ActiveBaseInfo mInfo = NowActiveManager.GetNowShowActive ();
		if (mInfo != null) 
		{
			// Rule text is fetched only when the event has none; otherwise the cached text is
			// shown directly.
			if(string.IsNullOrEmpty (mInfo.info))
			{
				GetServerDataControler.GDC.GetActiveRuleDetail (gameObject, mInfo.id);
			}
			else
			{
				ShowRule ();
			}
		}
	}

	public void OnClickMultiple ()
	{
		if(multipleStateSprite.spriteName == "jrhd_button_dg2")
		{
			multipleStateSprite.spriteName = "jrhd_button_dg1";
		}
		else
		{
			multipleStateSprite.spriteName = "jrhd_button_dg2";
		}
		// Resizes the sprite to the native size of the newly chosen sprite before the price label
		// is updated.
		multipleStateSprite.MakePixelPerfect ();
		ShowPrizeNumber ();
	}

	public void OnClickTicketStore ()
	{
		if(AllTempData.sInstance.isVisitor)
		{
			WindowManager.sInstance.ShowTip (TipManagerState.WMS_VistorLogin);
		}
		else
		{
			WindowManager.sInstance.ShowTip (BuyFinishCallback);
		}
	}

	public void OnClickChange ()
	{
		ActiveBaseInfo mInfo = NowActiveManager.GetNowShowActive ();
		if (mInfo != null) 
		{
			if(multipleStateSprite.spriteName == "jrhd_button_dg2")
			{
				// Checks the account balance, not the event ticket count. With changePrice 30 and
				// a balance of 200, a single draw is sent but ten draws need 300, so the store
				// opens instead.
				if(MyUserInfoManager.sInstance.ticketNumber >= mInfo.changePrice)
					GetServerDataControler.GDC.ActiveTicketExchange (gameObject, mInfo.id, "1");
				else
					OnClickTicketStore ();
			}
			else
			{
				if(MyUserInfoManager.sInstance.ticketNumber >= mInfo.changePrice * 10)
					GetServerDataControler.GDC.ActiveTicketExchange (gameObject, mInfo.id, "10");
				else
					OnClickTicketStore ();
			}
		}
	}

	public void OnClickItem (string id)
	{
		ActiveBaseInfo mInfo = NowActiveManager.GetNowShowActive ();
		if (mInfo != null) 
		{
			ActiveBaseInfo.prizeInfo mCell = null;
			for(int i = 0, size = mInfo.prizeList.Count; i < size; i ++)
			{
				if(mInfo.prizeList[i].id == id)
				{
					mCell = mInfo.prizeList[i];
					break;
				}
			}
			if(mCell != null)
			{
				// Compares the event's own ticket count with the prize price; with price 8 and 5
				// tickets the tip reports a shortfall of 3.
				if(mInfo.ticketNumber >= mCell.price)
				{
					// Recorded before the request so the success path can find which prize was
					// exchanged.
					exchangeId = id;
					GetServerDataControler.GDC.ActiveChange (gameObject, mInfo.id, id);
				}
				else
				{
					WindowManager.sInstance.ShowTip (TipManagerState.WMS_Center, new List<string>(){"数量不够哦，再有" + (mCell.price - mInfo.ticketNumber).ToString () + "个就可以兑换了！"});
				}
			}
		}
	}

	public void OnClickHideShowChangeSuccess ()
	{
		ToolScript.DisActiveObj (exchangeWindow);
		CoroutineProvider.sInstance.theBack = OnClickBack;
	}

	public void OnClickShare ()
	{
		ActiveBaseInfo mInfo = NowActiveManager.GetNowShowActive ();
		if (mInfo != null) 
		{
			ActiveBaseInfo.prizeInfo mCell = null;
			for(int i = 0, size = mInfo.prizeList.Count; i < size; i ++)
			{
				if(mInfo.prizeList[i].id == exchangeId)
				{
					mCell = mInfo.prizeList[i];
					break;
				}
			}
			if(mCell != null)
			{
				// Share payload in fixed order: "ac", event id, prize id, an empty slot, prize
				// name.
				List<string> strList = new List<string>();
				strList.Add ("ac");
				strList.Add (mInfo.id);
				strList.Add (mCell.id);
				strList.Add (string.Empty);
				strList.Add (mCell.name);

				WindowManager.sInstance.ShowTip (TipManagerState.WMS_ShareThree, strList, ShareSuccessForThree);
			}
		}
	}

	#endregion

	#region 网络请求回调

	#region 获得活动详情

	public void ActiveOver ()
	{
		WindowManager.sInstance.ShowTip (TipManagerState.WMS_Center, new List<string>(){"活动已经结束了！"});
	}

	public void GetDetailSuccess ()
	{
		SetUI ();
	}

	public void GetDetailFail ()
	{
		WindowManager.sInstance.ShowTip (TipManagerState.WMS_Center, TipImageType.error);
	}

	#endregion

	#region 获得规则详情

	public void GetRuleSuccess ()
	{
		ShowRule ();
	}

	public void GetRuleFail ()
	{
		WindowManager.sInstance.ShowTip (TipManagerState.WMS_Center, TipImageType.error);
	}

	#endregion

	#region 兑换

	public void ChangeSuccess ()
	{
		ShowChangeSuccess ();
	}

	public void PrizeSendOver ()
	{
		WindowManager.sInstance.ShowTip (TipManagerState.WMS_Center, new List<string>(){"奖品已经发完了，下次要趁早哦！"});
		// This refusal and the ones below re-request detail so the displayed counts and rows
		// resync with the server.
		GetServerDataControler.GDC.GetActiveDetail (gameObject);
	}

	public void ActiveTicketNoEnouth ()
	{
		WindowManager.sInstance.ShowTip (TipManagerState.WMS_Center, new List<string>(){"数量不足哦，再去赚一些吧！"});
		GetServerDataControler.GDC.GetActiveDetail (gameObject);
	}

	public void ExchangeAgain ()
	{
		WindowManager.sInstance.ShowTip (TipManagerState.WMS_Center, new List<string>(){"这个已经兑换过了，换别的试试吧！"});
		GetServerDataControler.GDC.GetActiveDetail (gameObject);
	}

	public void ChangeFail ()
	{
		WindowManager.sInstance.ShowTip (TipManagerState.WMS_Center, TipImageType.error);
	}

	#endregion

	#region 抽奖

	public void BuyFinishCallback (string result)
	{
		// The result string is ignored; only the balance label is refreshed after a purchase.
		ticketNumberLabel.text = MyUserInfoManager.sInstance.ticketNumber.ToString();
	}

	public void ExchangeSuccess ()
	{
		ShowPrize ();
	}

	public void TicketNoEnough ()
	{
		WindowManager.sInstance.ShowTip (TipManagerState.WMS_Center, new List<string>(){"您的骷髅点不足，快去兑换吧！"});
		GetServerDataControler.GDC.GetActiveDetail (gameObject);
	}

	public void ExchangeFail ()
	{
		WindowManager.sInstance.ShowTip (TipManagerState.WMS_Center, TipImageType.error);
	}

	#endregion

	#region 分享

	public  void ShareSuccessForThree(string Platform)
	{
		ActiveBaseInfo mInfo = NowActiveManager.GetNowShowActive ();
		if (mInfo != null) 
		{
			ActiveBaseInfo.prizeInfo mCell = null;
			for(int i = 0, size = mInfo.prizeList.Count; i < size; i ++)
			{
				if(mInfo.prizeList[i].id == exchangeId)
				{
					mCell = mInfo.prizeList[i];
					break;
				}
			}
			if(mCell != null)
			{
				// Because the prize is found by exchangeId, the reported share always names the
				// most recently exchanged prize.
				GetServerDataControler.GDC.Share (gameObject, "b", Platform, mInfo.id, mCell.id);
			}
		}
	}

	#endregion
	#endregion
}
