/*
 * Runs a currency purchase window whose whole look is chosen by a string state given to SetInfo.
 * States "0" and "1" show the item list, "2" a leaving view, "3" success, "4" failure, and "5" a
 * greyed waiting view while a payment runs. A purchase flows from OnClickItem, which stores the
 * chosen item's name, to OnChoosePayMethod, which moves to state "5" and passes item and method
 * names to BuyGold. RechargeSuccess and RechargeFail then show the result and close the window.
 * Meanwhile FixedUpdate slides both clip panels into view once, at open.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

/// <summary>
/// 买买买窗口.
/// </summary>
public class BuyWindowController : TipWindowParent {
	/// <summary>
	/// 描述(title)
	/// </summary>
	public UILabel talkInfo;
	
	/// <summary>
	/// 咸钱(title);<br/>
	/// 报价(商品处)
	/// </summary>
	public UILabel money;

	/// <summary>
	/// 对话框(title)
	/// </summary>
	public UISprite background;

	/// <summary>
	/// 对话框的位置<br/>
	/// 报价的位置
	/// </summary>
	public Transform bubble,moneyRect;

	/// <summary>
	/// 角色图片
	/// </summary>
	public UITexture role;

	/// <summary>
	/// 用咸钱?button
	/// </summary>
	public GameObject cancelButton;

	/// <summary>
	///放弃咸钱
	/// </summary>
	public GameObject leaveInfo,normal,over,over2,over3;

	/// <summary>
	/// 交易成功 or  交易失败
	/// </summary>
	public UILabel resultInfo;

	/// <summary>
	/// 等待动画
	/// </summary>
	public UIPanel btnClipPanel,SVClipPanel;

	/// <summary>
	/// 3件商品的父物体
	/// </summary>
	public GameObject itemParent;

	/// <summary>
	/// 支付方式
	/// </summary>
	public GameObject changePayMethodObj;

	private string buyItem = string.Empty;
	
	private string payMethod = string.Empty;
	
	/// <summary>
	/// Colliders, sprites and labels of the item cells, which SetColor enables and tints together.
	/// </summary>
	public List<BoxCollider> cellList = new List<BoxCollider>();
	
	public List<UISprite> spriteList = new List<UISprite>();
	
	public List<UILabel> labelList = new List<UILabel>();

	private float timeValue;

	private float clipoffsetX;
	
	/// <summary>
	/// Last entry state ("0" or "1"), restored one second after state "5" is shown; starts as "0".
	/// </summary>
	private string tempState = "0";

	/// <summary>
	/// Kept across states "2" to "5" because only "0", "1" and "5" replace it; it is run on
	/// success.
	/// </summary>
	private WindowManager.CallBack theFinish;

	private void Start(){
		// Visitors get no purchase view; the window closes itself after one second.
		if(AllTempData.sInstance.isVisitor){ //游客
            Invoke("OnClickClose", 1);
			return;
		}else{ 
			SetMoney ();
			// Routes the shared tip back action to this window's close.
			CoroutineProvider.sInstance.tipBack = OnClickClose;
		}
	}

	private void FixedUpdate(){
		// Inside FixedUpdate, Time.deltaTime gives the fixed step, so this counts seconds since
		// the window started.
		timeValue += Time.deltaTime;
		// Offset grows from -560 by 1960 per second and stops at 0 after about 0.29 s; at 0.1 s it
		// is -364.
		clipoffsetX = - 560 + 560* timeValue*3.5f;
		if(clipoffsetX >= 0){
			clipoffsetX = 0;
		}
		SVClipPanel.clipOffset = new Vector2(clipoffsetX ,0 );
		btnClipPanel.clipOffset = new Vector2(clipoffsetX ,0 );
	}
	
	private void SetMoney(){
		if(MyUserInfoManager.sInstance != null){
			money.text = MyUserInfoManager.sInstance.moneyNumber.ToString();
		}
	}

	public void SetInfo(string state, WindowManager.CallBack finishCallBack = null){
		// Only entry states are remembered, so the timed return never lands back on state "5".
		if(state == "0" || state == "1"){
			tempState = state;
		}

		switch(state) {
		case "0":
			theFinish = finishCallBack;
			talkInfo.text = "欢迎光临~咸钱可以实现很多愿望~请问需要多少咸钱呢？";
			background.height = 285;
			Extend.SetPositionY(bubble,5);
			Extend.SetPositionXY(moneyRect,99,-160);
			role.mainTexture = ToolScript.GetImage("npc_dolores_01");
			SetColor(true);
			ToolScript.DisActiveObj(new List<GameObject>(){over,over2,over3});
			ToolScript.ActiveObj(new List<GameObject>{normal,bubble.gameObject, moneyRect.gameObject,cancelButton, itemParent});
			break;
		case "1":
			theFinish = finishCallBack;
			talkInfo.text = "啊……客人，您的闲钱已经花完了的样子，我来帮您充值吧？";
			background.height = 285;
            Extend.SetPositionY(bubble,5);
			Extend.SetPositionXY(moneyRect,99,-160);
			role.mainTexture = ToolScript.GetImage("npc_dolores_01");
			SetColor(true);
			ToolScript.DisActiveObj(new List<GameObject>(){over,over2,over3});
			ToolScript.ActiveObj(new List<GameObject>{normal,bubble.gameObject, moneyRect.gameObject,cancelButton, itemParent});
			break;
		case "2":
			talkInfo.text = "咦？要走了吗……？那我在这里等您下次再来……";
			background.height = 285;
			Extend.SetPositionY(bubble,5);
			Extend.SetPositionXY(moneyRect,99,-160);
			role.mainTexture = ToolScript.GetImage("npc_dolores_03");
			ToolScript.DisActiveObj(new List<GameObject>(){cancelButton,over,over2,over3});
			ToolScript.ActiveObj(new List<GameObject>{leaveInfo,normal,bubble.gameObject, moneyRect.gameObject, itemParent});
			break;
		case "3":
			talkInfo.text = "谢谢惠顾。营业额又增加了呢~";
			background.height = 205;
			Extend.SetPositionY(bubble,-115);
			Extend.SetPositionXY(moneyRect,0,-423);
			role.mainTexture = ToolScript.GetImage("npc_dolores_02");
			SetMoney();
			// Success is the only state that fires the stored finish callback.
			if(theFinish != null){
				theFinish();
			}
			ToolScript.DisActiveObj(new List<GameObject>(){normal,over2,over3});
			ToolScript.ActiveObj(new List<GameObject>{over,bubble.gameObject, moneyRect.gameObject});
			// If the window shown before this one has a UserInfoController, its money display is
			// refreshed too.
			if(WindowManager.sInstance.lastWindow.GetComponent<UserInfoController>() != null){
				WindowManager.sInstance.lastWindow.GetComponent<UserInfoController>().SetMoney();
			}
			break;
		case "4":
			background.height = 205;
			ToolScript.DisActiveObj(new List<GameObject>(){over,over3,normal,bubble.gameObject, moneyRect.gameObject});
			ToolScript.ActiveObj(over2);
			break;
		case "5": //支付
			theFinish = finishCallBack;
			talkInfo.text = "心急看不了萌胖次哦~~耐心是绅士的第一品格~";
			background.height = 285;
			Extend.SetPositionY(bubble,5);
			Extend.SetPositionXY(moneyRect,99,-160);
			role.mainTexture = ToolScript.GetImage("npc_dolores_04");
			SetColor(false);
			ToolScript.DisActiveObj(new List<GameObject>(){over2,over,cancelButton, itemParent});
			ToolScript.ActiveObj(new List<GameObject>{normal,over3,bubble.gameObject, moneyRect.gameObject});
            // Holds the waiting view for one second, then restores the entry state with the same
            // callback.
            StartCoroutine(TheCancelState());
			break;
		}
	}

    IEnumerator TheCancelState()
    {
        yield return new WaitForSeconds(1.0f);
        // Skips the restore if the window object has been destroyed by then.
        if (gameObject != null)
        {
            SetInfo(tempState, theFinish);
        }
    }

	/// <summary>
	/// false disables every cell collider and tints sprites and labels grey (141,141,141), so items
	/// can't be clicked during payment.
	/// </summary>
	public void SetColor(bool white){
		Color32 canClickColor = new Color32(255, 255, 255, 255);
		if(white == false){
			canClickColor = new Color32(141, 141, 141, 255);
		}
		for(int i = 0, imax = cellList.Count; i < imax; i++){
			cellList[i].enabled = white;
		}
		for(int i = 0, imax = spriteList.Count; i < imax; i++){
			spriteList[i].color = canClickColor;
		}
		for(int i = 0, imax = labelList.Count; i < imax; i++){
			labelList[i].color = canClickColor;
		}
	}
    public void OnClickItem(GameObject go)
    {
        // The clicked object's name is the item identifier later sent to BuyGold.
        buyItem = go.name;
        ToolScript.DisActiveObj(itemParent);
        ToolScript.ActiveObj(changePayMethodObj);
    }
    public void OnChoosePayMethod(GameObject go)
    {
        ToolScript.DisActiveObj(changePayMethodObj);
        // Passes theFinish so state "5" keeps it, as that case overwrites the field.
        SetInfo("5", theFinish);
        // The payment method is likewise the clicked object's name.
        AndroidAndIos.sInstance.BuyGold(buyItem, go.name);
    }
	public void OnClickCancel(){
		SetInfo("2");
		WaitClose();
	}

	public void OnClickAddMoney(){
		// Reopens the tip for the current tip state with no callbacks.
		WindowManager.sInstance.ShowTip(WindowManager.sInstance.currentTipState, (WindowManager.CallBack)null, null);
	}

	public void RechargeSuccess(){
		SetInfo("3");
		resultInfo.text = "充值成功！";
		WaitClose();
	}

	public void RechargeFail(){
		SetInfo("4");
		resultInfo.text = "充值失败！";
		// Failure closes after a fixed three seconds, unlike success, which uses WaitClose.
		Invoke("OnClickClose", 3);
	}

}
