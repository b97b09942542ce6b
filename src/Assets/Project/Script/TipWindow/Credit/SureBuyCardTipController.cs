/*
 * A confirmation popup for bidding currency on a target. SetInfo either prepares the confirm view
 * ("normal") with the price and current balance, or, when given a negative amount, switches
 * straight to the finished view ("over") with the success or fail art. OnClickJoin sends one join
 * request at a time, using sendLock as the guard. JoinSuccess, JoinFail and JoinNetFail each clear
 * the lock. The first two also refresh the balance, report "0" or "1" to the callback stored by
 * SetInfo, and show the over view before WaitClose.
 */
using UnityEngine;

/// <summary>
/// 点击抢购malou卡弹窗
/// </summary>
public class SureBuyCardTipController : TipWindowParent {
	public GameObject		normal;				//正常
	public GameObject		over;				//结束
	public GameObject		successObj;			//成功
	public GameObject		failObj;			//失败
	public UILabel			bubbleInfo;			//气泡提示
	public UILabel			upMoneyNumber;		//上方当前余额
	public UILabel			downMoneyNumber;	//商店里余额
	public GameObject		joinButton;			//竞拍按钮
	public GameObject		storeButton;		//去商店按钮
	public UILabel			overTipLabel;		//结束弹窗提示
	public UILabel			title;				//竞拍标题

	/// <summary>
	/// Set by OnClickJoin and cleared only by JoinSuccess, JoinFail or JoinNetFail, so clicks made
	/// while a request is pending are ignored.
	/// </summary>
	private bool			sendLock;			//网络锁
	private int				payNumber;			//花费多少钱
	private string			targetId;			//参与竞拍的目标

	/// <summary>
	/// Kept from the last non-negative SetInfo call; it receives "0" after a successful join and
	/// "1" after a failed one.
	/// </summary>
	private WindowManager.CallBackIn callBack;			//竞拍结果

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// 出价
	/// </summary>
	/// <param name="tempPayNumber">`当前需要花费的咸钱`,传入`<0`则为弹窗关闭动作</param>
	/// <param name="tempTargetId">目标ID</param>
	/// <param name="tempCallBack">竞拍结束回调</param>
	public void SetInfo(int tempPayNumber,string tempTargetId,WindowManager.CallBackIn tempCallBack){
		// Negative amounts never start a bid: -1 shows success, -2 shows fail, and any other
		// negative value leaves both objects as they were but still switches to the over view.
		if (tempPayNumber < 0) {
			if (tempPayNumber == -1) {
				ToolScript.ActiveObj (successObj);
				ToolScript.DisActiveObj (failObj);
				bubbleInfo.text = "感谢参与！\n愿污力赠与你幸运！";
			}else if(tempPayNumber == -2){
				ToolScript.ActiveObj (failObj);
				ToolScript.DisActiveObj (successObj);
				bubbleInfo.text = "莫慌，弹窗关闭后自动刷新当前价，抓紧时间！";
			}
			SetMoney ();
			ToolScript.ActiveObj (over);
			ToolScript.DisActiveObj (normal);
			WaitClose ();
		} else {
			this.payNumber = tempPayNumber;
			this.targetId = tempTargetId;
			this.callBack = tempCallBack;
			title.text = "是否花费" + payNumber.ToString () + "咸钱参与竞拍？";
			SetMoney ();
			// If the price exceeds the balance, only the store button is offered, e.g. price 50
			// with balance 30 hides join; an equal balance still allows joining.
			if (payNumber > MyUserInfoManager.sInstance.moneyNumber) {
				ToolScript.DisActiveObj (joinButton);
				ToolScript.ActiveObj (storeButton);
			} else {
				ToolScript.DisActiveObj (storeButton);
				ToolScript.ActiveObj (joinButton);
			}
			ToolScript.DisActiveObj (over);
			ToolScript.ActiveObj (normal);
		}
	}

	/// <summary>
	/// 刷新余额
	/// </summary>
	public void SetMoney(){
		upMoneyNumber.text = MyUserInfoManager.sInstance.moneyNumber.ToString ();
		downMoneyNumber.text = MyUserInfoManager.sInstance.moneyNumber.ToString ();
	}

	public void OnClickGoToStore(){
		WindowManager.sInstance.ShowTip (TipManagerState.WMS_ShopFromCrow,new WindowManager.CallBack(SetMoney));
	}

	public void OnClickJoin(){
		if(!sendLock){
			sendLock = true;
			// The price is sent as text, and targetId is whatever the last non-negative SetInfo
			// stored.
			GetServerDataControler.GDC.JoinBuyCard(this.gameObject,payNumber.ToString(),targetId, null, null);
		}
	}

	public void JoinSuccess(){
		sendLock = false;		//解锁
		SetMoney();				//刷新余额
		if(callBack != null){	//有回调
			callBack.Invoke("0");
		}
		overTipLabel.text = "参与竞拍成功！";
		ToolScript.DisActiveObj (normal);
		ToolScript.ActiveObj (over);
		WaitClose ();
	}

	public void JoinFail(){
		sendLock = false;		//解锁
		SetMoney();				//刷新余额
		if(callBack != null){	//有回调
			callBack.Invoke("1");
		}
		overTipLabel.text = "出价失败，有人比你出的更多！";
		ToolScript.DisActiveObj (normal);
		ToolScript.ActiveObj (over);
		WaitClose ();
	}

	public void JoinNetFail(){
		sendLock = false;
		// A network failure keeps the current view and skips the callback; it only unlocks and
		// shows the error tip.
		WindowManager.sInstance.ShowTip (TipManagerState.WMS_Center,TipImageType.error);
		WindowManager.sInstance.HideFish ();
	}
}
