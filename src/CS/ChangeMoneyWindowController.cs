/*
 * A popup that buys a store item or a head or frame item with either of two currencies, or
 * exchanges money for tickets. It is driven by a string state code given to SetInfo. The SetValue
 * overloads store the item and a finish callback, then choose the first state by comparing the
 * user's balances with the item's costs. The player picks a currency (moneyPay) and presses pay,
 * which sends a server request or falls back to the shortage state "2". The server replies through
 * BuySuccess, BuyFailed, ChangeSuccess and ChangeFailed, which show a completion state, pass a
 * result code to the callback and clear the paying flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChangeMoneyWindowController: TipWindowParent
{
	#region 界面相关
	public UILabel talkInfo;
	public UILabel moneyLabel;
	public UILabel ticketLabel;
	public UISprite background;
	public Transform bubble;
	//平时界面
	public GameObject normalObj;
	//完成界面
	public GameObject overObj;
	public Transform moneyParent;
	public UITexture overBackground;
	public UILabel overInfo;
	public UILabel changePayMethodTip;
	public UISprite moneyChangeIcon;
	public UISprite ticketChangeIcon;
	public UILabel needMoneyNumberLabel;
	public UILabel needTicketNumberLabel;
	public UISprite moneySaleIcon;
	public UISprite ticketSaleIcon;
	public GameObject backToChangePayMethodButton;
	public GameObject levelInfoLabel;
	public GameObject cancelButton;
	public GameObject changePayMethodParent;
	public GameObject moneyOrTicketEmpty;
	public GameObject ExchangeTicket;
	#endregion

	/// <summary>
	/// Store item being bought; set only by the store-item SetValue and read when buyGoodsType is
	/// "0".
	/// </summary>
	StoreItemInfoClass tempStoreItemInfo;
	/// <summary>
	/// Head or frame item being bought; read when buyGoodsType is "1".
	/// </summary>
	ChangeUserBaseInfoHeadInfo tempChangeUserBaseInfoHeadInfo;
	/// <summary>
	/// Receives "0" for buy success, "1" for buy failure, "2" for exchange success and "3" for
	/// exchange failure; state "9" does not call it.
	/// </summary>
	WindowManager.CallBackIn callBack;
	/// <summary>
	/// True from an exchange request until its reply; it blocks mask closing and a second exchange
	/// request.
	/// </summary>
	bool paying = false;
	/// <summary>
	/// Chooses which balance OnClickPay checks and spends: true for moneyNumber, false for
	/// ticketNumber.
	/// </summary>
	bool moneyPay = true;
	/// <summary>
	/// "0" selects tempStoreItemInfo and "1" selects tempChangeUserBaseInfoHeadInfo in OnClickPay
	/// and OnClickBackToChangPayMethod; the no-item SetValue leaves it as it was.
	/// </summary>
	string buyGoodsType = "0";
	/// <summary>
	/// Visitors get the window closed after one second through Invoke by method name, so renaming
	/// OnClickClose would break this silently; otherwise balances are drawn and the back action is
	/// pointed at OnClickClose.
	/// </summary>
	void Start()
	{
		if(AllTempData.sInstance.isVisitor)
		{
			Invoke("OnClickClose" , 1);
			return;
		}
		SetMoney();
		CoroutineProvider.sInstance.tipBack = OnClickClose;
	}
	
	// Update is called once per frame
	void Update () {	
	}
	/// <summary>
	/// nowState "1" leads to state "0", "2" to "1" and "3" to "9", but when both balances are below
	/// their costs state "2" is shown instead. For example, with money 50 against a cost of 80 and
	/// tickets 10 against 8, tickets suffice, so the shortage state is skipped. Any other nowState
	/// leaves the screen as it is.
	/// </summary>
	public void SetValue( StoreItemInfoClass temp , WindowManager.CallBackIn finishCallBack = null)
	{
		if(temp == null || StoreManager.tempStorePayInfo == null)
		{
			OnClickClose();
		}
		// Reset so that a reused window does not keep the head or frame mode.
		buyGoodsType = "0";
		tempStoreItemInfo = temp;
		callBack = finishCallBack;
		if(tempStoreItemInfo!=null)
		{
			switch(temp.nowState)
			{
			case "1":
				if(MyUserInfoManager.sInstance.moneyNumber < temp.NeedPayMoneyNumber(ToolScript.GetImageWOrH(StoreManager.tempStorePayInfo.num ,1) ) 
				   && MyUserInfoManager.sInstance.ticketNumber < temp.NeedPayTicketNumber(ToolScript.GetImageWOrH(StoreManager.tempStorePayInfo.num ,1) ) )
				{
					SetInfo("2");
				}
				else
				{
					SetInfo("0");
				}
				break;
			case "2":
				if(MyUserInfoManager.sInstance.moneyNumber < temp.NeedPayMoneyNumber(ToolScript.GetImageWOrH(StoreManager.tempStorePayInfo.num ,1) ) 
				   && MyUserInfoManager.sInstance.ticketNumber < temp.NeedPayTicketNumber(ToolScript.GetImageWOrH(StoreManager.tempStorePayInfo.num ,1) ) )
				{
					SetInfo("2");
				}
				else
				{
					SetInfo("1");
				}
				break;
			case "3":
				SetInfo("9");
				break;
			default:
				break;
			}
			
		}
		else
		{
			// With no item, the exchange screen is shown.
			SetInfo("3");
		}
	}
	/// <summary>
	/// Opens straight on the exchange screen; buyGoodsType is not touched.
	/// </summary>
	public void SetValue(WindowManager.CallBackIn finishCallBack = null)
	{
		callBack = finishCallBack;
		SetInfo("3");
	}
	public void SetValue( ChangeUserBaseInfoHeadInfo temp , WindowManager.CallBackIn finishCallBack = null)
	{
		if(temp == null)
		{
			OnClickClose();
		}
		buyGoodsType = "1";
		tempChangeUserBaseInfoHeadInfo = temp;
		callBack = finishCallBack;
		if(tempChangeUserBaseInfoHeadInfo!=null)
		{
			// State "2" is shown only if neither balance covers its price; otherwise the payment
			// choice "10" is shown.
			if( MyUserInfoManager.sInstance.moneyNumber < tempChangeUserBaseInfoHeadInfo.needMoney && 
			   MyUserInfoManager.sInstance.ticketNumber < tempChangeUserBaseInfoHeadInfo.needTicket)
			{
				SetInfo("2");
			}
			else
			{
				SetInfo("10");
			}
		}
		else
		{
			SetInfo("3");
		}
	}
	/// <summary>
	/// Each state sets the bubble text, panel height, positions and active panels. "0", "1" and
	/// "10" offer a payment choice, "2" reports a shortage and "3" is the exchange screen. "4" to
	/// "7" and "9" are completion screens that redraw balances and call WaitClose. Unknown codes do
	/// nothing.
	/// </summary>
	public void SetInfo(string state)
	{
		switch(state)
		{
		case "0"://立即入手
			talkInfo.text = "预售期间入手的宝物需要到正式发售时间才会发货，要有耐心~";
			ToolScript.ActiveObj(bubble.gameObject);
			// Money is selected first as the default; the check below switches to tickets when
			// money cannot cover the price.
			OnClickMoneyBuy();
			if(tempStoreItemInfo!=null)
			{
				// saleValue is shown times ten as the discount, e.g. 0.5 displays as 5.
				changePayMethodTip.text = "预售阶段享受原价"+ (tempStoreItemInfo.saleValue * 10 ).ToString()
					+ "折优惠\n请选择支付方式";
				needMoneyNumberLabel.text = tempStoreItemInfo.NeedPayMoneyNumber(ToolScript.GetImageWOrH(StoreManager.tempStorePayInfo.num ,1)).ToString();
				needTicketNumberLabel.text = tempStoreItemInfo.NeedPayTicketNumber(ToolScript.GetImageWOrH(StoreManager.tempStorePayInfo.num,1)).ToString();
				if(MyUserInfoManager.sInstance.moneyNumber >= tempStoreItemInfo.NeedPayMoneyNumber(ToolScript.GetImageWOrH(StoreManager.tempStorePayInfo.num ,1)))
				{
					OnClickMoneyBuy();
				}
				else
				{
					OnClickTicketBuy();
				}
			}
			// The pre-sale layout moves the price labels to x 108 and shows the sale icons; states
			// "1" and "10" use 64 and hide them.
			needMoneyNumberLabel.transform.parent.SetPositionX(108);
			needTicketNumberLabel.transform.parent.SetPositionX(108);
			moneySaleIcon.alpha = 1;
			ticketSaleIcon.alpha = 1;
			background.height = 285;
			bubble.SetPositionY(-11);
			moneyParent.SetPositionXY(99 , -160 );
			ToolScript.DisActiveObj( new List<GameObject>{overObj , moneyOrTicketEmpty , ExchangeTicket});
			ToolScript.ActiveObj( new List<GameObject>{normalObj , changePayMethodParent});
			break;
		case "1"://抢购
			talkInfo.text = "走过路过不要错过，过这村就没这店咯~";
			ToolScript.ActiveObj(bubble.gameObject);
			OnClickMoneyBuy();
			if(tempStoreItemInfo!=null)
			{
				changePayMethodTip.text ="请选择支付方式";
				needMoneyNumberLabel.text = tempStoreItemInfo.NeedPayMoneyNumber(ToolScript.GetImageWOrH(StoreManager.tempStorePayInfo.num ,1)).ToString();
				needTicketNumberLabel.text = tempStoreItemInfo.NeedPayTicketNumber(ToolScript.GetImageWOrH(StoreManager.tempStorePayInfo.num,1)).ToString();
				if(MyUserInfoManager.sInstance.moneyNumber >= tempStoreItemInfo.NeedPayMoneyNumber(ToolScript.GetImageWOrH(StoreManager.tempStorePayInfo.num ,1)))
				{
					OnClickMoneyBuy();
				}
				else
				{
					OnClickTicketBuy();
				}
			}
			needMoneyNumberLabel.transform.parent.SetPositionX(64);
			needTicketNumberLabel.transform.parent.SetPositionX(64);
			moneySaleIcon.alpha = 0;
			ticketSaleIcon.alpha = 0;
			background.height = 285;
			bubble.SetPositionY(-11);
			moneyParent.SetPositionXY(99 , -160 );
			ToolScript.DisActiveObj( new List<GameObject>{overObj , moneyOrTicketEmpty , ExchangeTicket});
			ToolScript.ActiveObj( new List<GameObject>{normalObj , changePayMethodParent});
			break;
		case "2"://点币不足，返回期望支付方式
			ToolScript.DisActiveObj(bubble.gameObject);
			// The back-to-payment button is hidden only when both balances fall short, since no
			// method could be paid.
			if(buyGoodsType == "0")
			{
				if(tempStoreItemInfo!=null && MyUserInfoManager.sInstance.moneyNumber < tempStoreItemInfo.NeedPayMoneyNumber(ToolScript.GetImageWOrH(StoreManager.tempStorePayInfo.num ,1) ) 
				   && MyUserInfoManager.sInstance.ticketNumber < tempStoreItemInfo.NeedPayTicketNumber(ToolScript.GetImageWOrH(StoreManager.tempStorePayInfo.num ,1) ))
				{
					ToolScript.DisActiveObj(backToChangePayMethodButton);
				}
			}
			else if(buyGoodsType == "1")
			{
				if(tempChangeUserBaseInfoHeadInfo!=null && 
				   MyUserInfoManager.sInstance.moneyNumber < tempChangeUserBaseInfoHeadInfo.needMoney && 
				   MyUserInfoManager.sInstance.ticketNumber < tempChangeUserBaseInfoHeadInfo.needTicket)
				{
					ToolScript.DisActiveObj(backToChangePayMethodButton);
				}
			}
			background.height = 285;
			bubble.SetPositionY(-11);
			moneyParent.SetPositionXY(99 , -160 );
			ToolScript.DisActiveObj( new List<GameObject>{overObj , changePayMethodParent , ExchangeTicket});
			ToolScript.ActiveObj( new List<GameObject>{normalObj , moneyOrTicketEmpty});
			break;
		case "3"://想要多少骷髅点
			talkInfo.text = "欢迎光临~请问需要兑换多少骷髅点呢？";
			ToolScript.ActiveObj(bubble.gameObject);
			background.height = 285;
			bubble.SetPositionY(-11);
			moneyParent.SetPositionXY(99 , -160 );
			// The exchange screen shows cancelButton and hides levelInfoLabel; OnClickCancel swaps
			// them back.
			ToolScript.DisActiveObj( new List<GameObject>{overObj , changePayMethodParent , moneyOrTicketEmpty , levelInfoLabel});
			ToolScript.ActiveObj( new List<GameObject>{normalObj , ExchangeTicket , cancelButton});
			break;
		case "4"://表示点币兑换骷髅点成功，达到"完成"状态
			ToolScript.DisActiveObj(bubble.gameObject);
			overBackground.alpha = 1;
			overInfo.text = "兑换成功";
			background.height = 205;
			bubble.SetPositionY(-109);
			moneyParent.SetPositionXY(0 , -425 );
			SetMoney();
			ToolScript.DisActiveObj( new List<GameObject>{normalObj , changePayMethodParent , moneyOrTicketEmpty , ExchangeTicket});
			ToolScript.ActiveObj( new List<GameObject>{overObj});
			// The caller is notified before WaitClose runs.
			if(callBack!=null)
			{
				callBack("2");
			}
			WaitClose();
			break;
		case "5"://点币兑换骷髅点失败，达到"完成"状态
			ToolScript.DisActiveObj(bubble.gameObject);
			overBackground.alpha = 0;
			overInfo.text = "兑换失败";
			background.height = 205;
			bubble.SetPositionY(-109);
			moneyParent.SetPositionXY(0 , -425 );
			SetMoney();
			ToolScript.DisActiveObj( new List<GameObject>{normalObj , changePayMethodParent , moneyOrTicketEmpty , ExchangeTicket});
			ToolScript.ActiveObj( new List<GameObject>{overObj});
			if(callBack!=null)
			{
				callBack("3");
			}
			WaitClose();
			break;
		case "6"://表示入手成功，达到"完成"状态
			ToolScript.DisActiveObj(bubble.gameObject);
			overBackground.alpha = 1;
			overInfo.text = "成功入手";
			background.height = 205;
			bubble.SetPositionY(-109);
			moneyParent.SetPositionXY(0 , -425 );
			SetMoney();
			ToolScript.DisActiveObj( new List<GameObject>{normalObj , changePayMethodParent , moneyOrTicketEmpty , ExchangeTicket});
			ToolScript.ActiveObj( new List<GameObject>{overObj});
			if(callBack!=null)
			{
				callBack("0");
			}
			WaitClose();
			break;
		case "7"://入手失败，达到"完成"状态
			ToolScript.DisActiveObj(bubble.gameObject);
			overBackground.alpha = 0;
			overInfo.text = "入手失败";
			background.height = 205;
			bubble.SetPositionY(-109);
			moneyParent.SetPositionXY(0 , -425 );
			SetMoney();
			ToolScript.DisActiveObj( new List<GameObject>{normalObj , changePayMethodParent , moneyOrTicketEmpty , ExchangeTicket});
			ToolScript.ActiveObj( new List<GameObject>{overObj});
			if(callBack!=null)
			{
				callBack("1");
			}
			WaitClose();
			break;
		case "9"://表示结束售卖，达到"完成"状态
			ToolScript.DisActiveObj(bubble.gameObject);
			// Sale-ended is the only completion state that gives no callback code.
			overBackground.alpha = 0;
			overInfo.text = "已经结束售卖了哦~";
			background.height = 205;
			bubble.SetPositionY(-109);
			moneyParent.SetPositionXY(0 , -425 );
			SetMoney();
			ToolScript.DisActiveObj( new List<GameObject>{normalObj , changePayMethodParent , moneyOrTicketEmpty , ExchangeTicket});
			ToolScript.ActiveObj( new List<GameObject>{overObj});
			WaitClose();
			break;
		case "10"://购买头像昵称框不足后，返回期望支付方式
			talkInfo.text = "已经选择好了吗？";
			ToolScript.ActiveObj(bubble.gameObject);
			OnClickMoneyBuy();
			if(tempChangeUserBaseInfoHeadInfo!=null)
			{
				changePayMethodTip.text ="请选择支付方式";
				needMoneyNumberLabel.text = tempChangeUserBaseInfoHeadInfo.needMoney.ToString();
				needTicketNumberLabel.text = tempChangeUserBaseInfoHeadInfo.needTicket.ToString();
				if(MyUserInfoManager.sInstance.moneyNumber >= tempChangeUserBaseInfoHeadInfo.needMoney)
				{
					OnClickMoneyBuy();
				}
				else
				{
					OnClickTicketBuy();
				}
			}
			needMoneyNumberLabel.transform.parent.SetPositionX(64);
			needTicketNumberLabel.transform.parent.SetPositionX(64);
			moneySaleIcon.alpha = 0;
			ticketSaleIcon.alpha = 0;
			background.height = 285;
			bubble.SetPositionY(-11);
			moneyParent.SetPositionXY(99 , -160 );
			ToolScript.DisActiveObj( new List<GameObject>{overObj , moneyOrTicketEmpty , ExchangeTicket});
			ToolScript.ActiveObj( new List<GameObject>{normalObj , changePayMethodParent});
			break;
		default:
			break;
		}
	}
	/// <summary>
	/// Redraws both balance labels and is skipped when the user manager instance is null; it is
	/// also passed to the shop tip so balances redraw on return.
	/// </summary>
	void SetMoney()
	{
		if(MyUserInfoManager.sInstance!=null)
		{
			moneyLabel.text = MyUserInfoManager.sInstance.moneyNumber.ToString();
			ticketLabel.text = MyUserInfoManager.sInstance.ticketNumber.ToString();
		}
	}
	#region OnClickClose重写
	//点击mask关闭窗口
	public void OnClickHide()
	{
		// A mask click is ignored while an exchange request is pending.
		if(paying == false)
		{
			OnClickClose();
		}
	}
	//点击腰包右上方"X"关闭
	public void OnClickCancel()
	{
		//"兑换骷髅点"界面的取消按钮事件
		ToolScript.DisActiveObj( cancelButton);
		ToolScript.ActiveObj( levelInfoLabel);
		// Closing is left to WaitClose, as in the completion states.
		WaitClose();
	}
	#endregion
	//点击支付按钮
	public void OnClickPay()
	{
		//以金币或点币入手皮肤商品
		if(buyGoodsType == "0")
		{
			if(tempStoreItemInfo!=null)
			{
				// A store purchase writes the amount into tempStorePayInfo.pay before the request
				// and sends "0" for money or "1" for tickets. Head or frame purchases send "1" or
				// "2" and pass the amount directly. A short balance leads to state "2", and paying
				// is not set on this path.
				if(moneyPay)
				{//点击金币入手按钮
					if(MyUserInfoManager.sInstance.moneyNumber >= tempStoreItemInfo.NeedPayMoneyNumber(ToolScript.GetImageWOrH(StoreManager.tempStorePayInfo.num ,1) ) )
					{
						StoreManager.tempStorePayInfo.pay = tempStoreItemInfo.NeedPayMoneyNumber(ToolScript.GetImageWOrH(StoreManager.tempStorePayInfo.num ,1) ).ToString();
						GetServerDataControler.GDC.BuyStoreItemPayMoneyOrTicket(this.gameObject, "0");
					}
					else
					{
						SetInfo("2");
					}
				}
				else
				{//点击点币入手按钮
					if(MyUserInfoManager.sInstance.ticketNumber >= tempStoreItemInfo.NeedPayTicketNumber(ToolScript.GetImageWOrH(StoreManager.tempStorePayInfo.num ,1) ))
					{
						StoreManager.tempStorePayInfo.pay = tempStoreItemInfo.NeedPayTicketNumber(ToolScript.GetImageWOrH(StoreManager.tempStorePayInfo.num  ,1)).ToString();
						GetServerDataControler.GDC.BuyStoreItemPayMoneyOrTicket(this.gameObject, "1");
					}
					else
					{
						SetInfo("2");
					}
				}
			}
		}
		else if(buyGoodsType == "1")
		{
			if(tempChangeUserBaseInfoHeadInfo!=null)
			{
				if(moneyPay)
				{//点击金币入手按钮
					if(MyUserInfoManager.sInstance.moneyNumber >= tempChangeUserBaseInfoHeadInfo.needMoney )
					{
						GetServerDataControler.GDC.BuyAnimationHeadOrFrame(this.gameObject, "1" ,tempChangeUserBaseInfoHeadInfo.needMoney.ToString() , 
						                                                   tempChangeUserBaseInfoHeadInfo.type ,tempChangeUserBaseInfoHeadInfo.id);
					}
					else
					{
						SetInfo("2");
					}
				}
				else
				{//点击点币入手按钮
					if(MyUserInfoManager.sInstance.ticketNumber >= tempChangeUserBaseInfoHeadInfo.needTicket)
					{
						GetServerDataControler.GDC.BuyAnimationHeadOrFrame(this.gameObject, "2" ,tempChangeUserBaseInfoHeadInfo.needTicket.ToString() , 
						                                                   tempChangeUserBaseInfoHeadInfo.type ,tempChangeUserBaseInfoHeadInfo.id);
					}
					else
					{
						SetInfo("2");
					}
				}
			}
		}
	}
	//点击金币入手选择按钮
	public void OnClickMoneyBuy()
	{
		// The sprite swap marks the selected currency.
		moneyChangeIcon.spriteName = "test_select";
		ticketChangeIcon.spriteName = "test_select2";
		moneyPay = true;
	}
	//点击点币入手选择按钮
	public void OnClickTicketBuy()
	{
		moneyChangeIcon.spriteName = "test_select2";
		ticketChangeIcon.spriteName = "test_select";
		moneyPay = false;
	}
	//点击"重新选择支付方式"按钮
	public void OnClickBackToChangPayMethod()
	{
		// Repeats the SetValue choice using current balances, so a top-up made meanwhile can
		// reopen a payment state.
		if(buyGoodsType == "0")
		{
			
			if(tempStoreItemInfo!=null)
			{
				switch(tempStoreItemInfo.nowState)
				{
				case "1":
					if(MyUserInfoManager.sInstance.moneyNumber < tempStoreItemInfo.NeedPayMoneyNumber(ToolScript.GetImageWOrH(StoreManager.tempStorePayInfo.num ,1) ) 
					   && MyUserInfoManager.sInstance.ticketNumber < tempStoreItemInfo.NeedPayTicketNumber(ToolScript.GetImageWOrH(StoreManager.tempStorePayInfo.num ,1) ) )
					{
						SetInfo("2");
					}
					else
					{
						SetInfo("0");
					}
					break;
				case "2":
					if(MyUserInfoManager.sInstance.moneyNumber < tempStoreItemInfo.NeedPayMoneyNumber(ToolScript.GetImageWOrH(StoreManager.tempStorePayInfo.num ,1) ) 
					   && MyUserInfoManager.sInstance.ticketNumber < tempStoreItemInfo.NeedPayTicketNumber(ToolScript.GetImageWOrH(StoreManager.tempStorePayInfo.num ,1) ) )
					{
						SetInfo("2");
					}
					else
					{
						SetInfo("1");
					}
					break;
				case "3":
					SetInfo("9");
					break;
				default:
					break;
				}
			}
		}
		else if(buyGoodsType == "1")
		{
			if(tempChangeUserBaseInfoHeadInfo!=null)
			{
				if(MyUserInfoManager.sInstance.moneyNumber < tempChangeUserBaseInfoHeadInfo.needMoney && 
				   MyUserInfoManager.sInstance.ticketNumber < tempChangeUserBaseInfoHeadInfo.needTicket)
				{
					SetInfo("2");
				}
				else
				{
					SetInfo("10");
				}
			}
		}
	}
	//点击"金币不足"按钮
	public void OnClickBuyMoney()
	{
		// Opens the shop tip to get more money.
		WindowManager.sInstance.ShowTip(TipManagerState.WMS_ShopFromNormal);
	}
	//点击"点币不足"按钮
	public void OnClickGetTicket()
	{
		// A ticket shortage leads to the exchange screen.
		SetInfo("3");
	}
	//在"兑换骷髅点"界面，根据点击的按钮选择兑换骷髅点数量
	public void OnClickBuyTicket(GameObject go)
	{
		// The button name gives the money needed: "10001" 5, "10002" 30, "10003" 100, "10004" 300.
		// Any other name leaves 0, which passes the balance check for any non-negative balance.
		int buyTicketNumber = 0;
		switch(go.name)
		{
		case "10001":
			buyTicketNumber = 5;
			break;
		case "10002":
			buyTicketNumber = 30;
			break;
		case "10003":
			buyTicketNumber = 100;
			break;
		case "10004":
			buyTicketNumber = 300;
			break;
		default:
			break;
		}
		if(paying == false)
		{
			paying = true;
			//点击"兑换骷髅点"界面的确认按钮，首先检测目前的金币是否足够兑换
			if(MyUserInfoManager.sInstance.moneyNumber < buyTicketNumber)
			{
				//如果金币不足，跳转到收入界面
				WindowManager.sInstance.ShowTip(TipManagerState.WMS_ShopFromNormal , SetMoney);
				// No request was sent, so the flag is cleared at once.
				paying = false;
			}
			else
			{
				// The server gets the button name, not the amount; paying stays true until
				// ChangeSuccess or ChangeFailed.
				GetServerDataControler.GDC.MoneyToTicket(this.gameObject , go.name);
			}
		}
	}
	/// <summary>
	/// Server reply handlers show the result before clearing paying.
	/// </summary>
	public void BuySuccess()
	{
		SetInfo("6");
		paying = false;
	}
	public void BuyFailed()
	{
		SetInfo("7");
		paying = false;
	}
	public void ChangeSuccess()
	{
        // An analytics event is logged before the success screen.
        AndroidAndIos.sInstance.UmengEventAnyly("8", "兑换骷髅点次数");
		SetInfo("4");
		paying = false;
	}
	public void ChangeFailed()
	{
		SetInfo("5");
		paying = false;
	}
}
