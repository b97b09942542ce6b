/*
 * Shows one card auction and lets the user bid on it, collect it or share it. Start requests the
 * auction data by card id. GetBuyCardInfoSuccess then reads it from BuyCardInfoList and SetUI
 * stacks the sections from top to bottom. While buyState is "0", FixedUpdate redraws the countdown
 * and asks for fresh data every refreshMaxTime seconds, and SetRefreshUI applies that data in
 * place. Every request passes this gameObject to GetServerDataControler. The flags refreshLock,
 * sendLock and waitCollect block a second request of the same kind until the matching Success or
 * Fail method clears them.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuyCardWindowController : MonoBehaviour
{
	public UILabel payUserNumberLabel;
	public UILabel payState;
	public UILabel cardTitle;
	public UILabel cardText;
	public UISprite collectButton;
	public GameObject imagePrefab;
	public Transform imageParent;

	public UILabel nowMoneyTitleLabel;
	public UILabel nowMoneyLabel;
	public UILabel timeLabel;

	public UISprite subButton;
	public BoxCollider subCollider;
	public UISprite addButton;
	public BoxCollider addCollider;
	public UILabel inputMoneyLabel;
	public UILabel baseMoneyLabel;
	public UILabel stepMoneyLabel;

	public UILabel payNumberLabel;
	public Transform payCellParent;
	public GameObject payCellPrefab;
	public GameObject GoToMoreButton;

	public GameObject Widget3Normal;
	public GameObject Widget3Over;
	public UserHeadItemController Widget3UserInfo;
	public UILabel Widget3Number;

	public UILabel refreshButtonLabel;

	//---------------变量
	BuyCardInfoClass info;
	/// <summary>
	/// SetUI uses indices 0 to 4 as the card image, basic info, large images, bid panel and bid
	/// records, so the list needs at least five entries. Each section's Y is taken from the one
	/// above it.
	/// </summary>
	public List<Transform> widgetList = new List<Transform>();
	/// <summary>
	/// The same key is sent with the first request and used again in GetBuyCardInfoSuccess to look
	/// the result up in BuyCardInfoList.
	/// </summary>
	string idInfo = string.Empty;

	/// <summary>
	/// Set when a collect or uncollect request goes out and cleared by all four collect callbacks,
	/// so repeated taps send nothing in between.
	/// </summary>
	bool waitCollect;
	/// <summary>
	/// Bid record rows kept between refreshes; SetPayCellList only adds or removes rows to match
	/// the new count.
	/// </summary>
	List<GameObject> itemObjList = new List<GameObject> ();
	/// <summary>
	/// Large image instances, destroyed and rebuilt on every SetUI call.
	/// </summary>
	List<UITexture> bigImageList = new List<UITexture>();

	/// <summary>
	/// Running total that limits SetTime to about one call every 0.1 seconds.
	/// </summary>
	float nowMakeTime;

	/// <summary>
	/// Counts up toward refreshMaxTime while refreshLock is false; it is reset to zero whenever a
	/// refresh starts or ends.
	/// </summary>
	float refreshMakeTime;
	float refreshMaxTime = 10;
	bool refreshLock;

	/// <summary>
	/// Stays true from the moment a bid is sent until JoinSuccess, JoinFail or JoinNetFail.
	/// </summary>
	bool sendLock;
	//--------------生命周期函数
	// Use this for initialization
	void Start ()
	{
		// Visitors leave the window after one second through OnClickBack, and no auction data is
		// requested.
		if (AllTempData.sInstance.isVisitor) {
			Invoke("OnClickBack", 1.0f);
			return;
		}

		FirstLogin ();
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	/// <summary>
	/// Runs only while the auction is loaded and open (buyState "0"); Time.deltaTime inside
	/// FixedUpdate gives the fixed step.
	/// </summary>
	void FixedUpdate(){
		//如果没有结束，计时
		if (info != null && info.buyState == "0") {

			nowMakeTime += Time.deltaTime;
			if(nowMakeTime >= 0.1f){
				nowMakeTime = 0;
				SetTime();
			}

			//自动刷新
			if(!refreshLock){
				refreshMakeTime += Time.deltaTime;
				// The label shows whole seconds left, for example 3.7 seconds elapsed gives 10 - 3
				// = "7s".
				refreshButtonLabel.text = "刷新 (" + (refreshMaxTime - (int)refreshMakeTime) + "s)";

				if(refreshMakeTime >= refreshMaxTime){
					// The lock is set before GetRefreshData, which sets it again if info exists,
					// so the timer stops until a refresh callback clears it.
					refreshLock  = true;
					refreshMakeTime = 0;
					GetRefreshData();

					refreshButtonLabel.text = "刷新...";
				}
			}
		}
	}
	
	void OnEnable ()
	{
		WindowManager.sInstance.HideFish ();
		
		// Routes the shared back action to this window's OnClickBack while it is enabled.
		CoroutineProvider.sInstance.theBack = new WindowManager.CallBack (OnClickBack);
	}
	
	void OnDisable ()
	{
		ToolScript.CleanMemery ();
	}
	//--------------功能函数

	public void FirstLogin(){
		//取id,sId是临时数据，因为在抽卡点进来时可能没写id
		if(!string.IsNullOrEmpty(CardDetailInfoManager.sInstance.tempSampleCard.sId)){
			// sId is preferred; id is used only when sId is null or empty.
			idInfo = CardDetailInfoManager.sInstance.tempSampleCard.sId;
		}else{
			idInfo = CardDetailInfoManager.sInstance.tempSampleCard.id;
		}
		
		GetServerDataControler.GDC.GetBuyCardInfo(gameObject, idInfo);
	}

	/// <summary>
	/// With no info loaded, it releases the lock and sends nothing, so the auto-refresh timer can
	/// run again.
	/// </summary>
	void GetRefreshData(){
		if (info != null) {
			refreshLock = true;
			refreshMakeTime  = 0;

			GetServerDataControler.GDC.GetBuyCardRefreshInfo(gameObject, info.id);
		} else {
			refreshLock  = false;
		}
	}


	//收集
	void SetCollectInfo(){
		if (info != null) {
			// Any state other than "0" shows the collected icon, but OnClickCollect treats only
			// "1" as collected.
			if (info.collectState != "0") {
				collectButton.spriteName = "posts_icon_collected";
			} else {
				collectButton.spriteName = "posts_icon_collect";
			}
		}
	}

	//秒表
	void SetTime(){
		if (info != null) {
			timeLabel.text = ToolScript.GetNowSubTimeFormatSubAndMilliseconds(info.subTime, info.endTime);
		}
	}


	//加减钻石按钮
	void SetMoneyButton(){
		if (info != null) {
			// The bid amount is stored only as the label's text and is read back by parsing it.
			int input = int.Parse(inputMoneyLabel.text);

			// The highest allowed bid is nowGold plus the larger of stepGold and nowGold *
			// maxAddPayValue. For example, nowGold 1000, maxAddPayValue 0.5 and stepGold 100 give
			// 500, so add stays on while input < 1500. With nowGold 100 the product is 50 < 100,
			// so the cap is 200.
			float dynamicStepGold = info.nowGold * info.maxAddPayValue;
			if(dynamicStepGold < info.stepGold){
				if(input < info.nowGold + info.stepGold){
					addButton.spriteName = "money_button_add";
					addCollider.enabled = true;
				}else{
					addButton.spriteName = "money_button_add_g";
					addCollider.enabled = false;
				}
			}else{
				if(input < info.nowGold + dynamicStepGold){
					addButton.spriteName = "money_button_add";
					addCollider.enabled = true;
				}else{
					addButton.spriteName = "money_button_add_g";
					addCollider.enabled = false;
				}
			}

			// Minus turns off once the input is at or below the lowest valid bid, nowGold +
			// stepGold.
			if(input <= info.nowGold + info.stepGold){
				subButton.spriteName = "money_button_minus_g";
				subCollider.enabled = false;

				inputMoneyLabel.color = new Color32(150, 82, 21, 255);
			}else{
				subButton.spriteName = "money_button_minus";
				subCollider.enabled = true;
				
				inputMoneyLabel.color = new Color32(150, 82, 21, 255);
			}
		}
	}
	
	void SetUI ()
	{
		if (info != null) {

			//--------------------基本信息
			//一个纵坐标用于计算
			int m_Height = 0;

			//设置收集信息
			SetCollectInfo ();

			//设置卡牌
			widgetList[0].SetPositionY(0);
			ToolScript.AddTextureToDownloadList(widgetList[0].GetComponent<UITexture>(), info.mainImage, DownloadImageType.Thumbnail, false, null, null);

			//设置基本信息
			widgetList[1].SetPositionY(widgetList[0].localPosition.y - 335);

			m_Height = 0;

			//卡牌名
			cardTitle.text = info.title;
			// Adds the title's text height for width 560 and font 30, then swaps the 10 of line
			// spacing for a 15 gap.
			m_Height += CoroutineProvider.sInstance.GetNormalHeight(info.title, 560, 30, 0, 10) - 10 + 15;

			//参与人数和参与状态
			payUserNumberLabel.transform.SetPositionY (-m_Height);
			payUserNumberLabel.text = "参与人数  " + info.joinUserNumber;
			payState.transform.SetPositionY (-m_Height);
			if (info.buyState == "0") {
				payState.text = "[770101]拍卖进行中[-]";
			} else {
				payState.text = "[626262]拍卖已结束[-]";
			}
			m_Height += payUserNumberLabel.height + 15;

			//卡牌描述
			cardText.text = "[494949]" + info.text + "[-]";
			m_Height += CoroutineProvider.sInstance.GetNormalHeight(info.text, 560, 24, 0, 10) - 10 + 15;

			//设置大图
			widgetList[2].SetPositionY(widgetList[1].localPosition.y - m_Height);

			m_Height = 0;

			//使用刷新列表时清空数据
			for(int i = 0, imax = bigImageList.Count; i < imax; i++){
				ToolScript.DestoryGameobjectList(bigImageList[i].gameObject);
			}
			bigImageList.Clear ();

			int bigImageCount = info.imageList.Count;
			for (int i = 0; i < bigImageCount; i++) {
				GameObject tem = Instantiate (imagePrefab) as GameObject;
				tem.transform.parent = imageParent;
				ToolScript.ActiveObj (tem);

				UITexture theImage = tem.GetComponent<UITexture>();
				theImage.width = 560;
				theImage.height = 871;
				// An image with no entry in imageHeightList keeps the default height of 871.
				if(i < info.imageHeightList.Count){
					theImage.height = info.imageHeightList[i];
				}
				theImage.pivot = UIWidget.Pivot.Top;
				tem.transform.localPosition = new Vector3 (0, -m_Height, 0);
				tem.transform.localEulerAngles = Vector3.zero;
				tem.transform.localScale = Vector3.one;

				// Images stack downward with 10 between them. With heights 800 and 600, the second
				// sits at -810 and m_Height ends at 1420.
				m_Height += theImage.height + 10;

				//读原图
				ToolScript.AddTextureToDownloadList(theImage, info.imageList[i], DownloadImageType.Thumbnail, true, null, null);

				bigImageList.Add(theImage);
			}

			if(!widgetList[3].gameObject.activeSelf){
				ToolScript.ActiveObj(widgetList[3].gameObject);
			}

			// With no images the bid panel takes the image section's Y; otherwise it sits below
			// all images plus 5.
			if(bigImageCount == 0){
				widgetList[3].SetPositionY(widgetList[2].localPosition.y);
			}else{
				widgetList[3].SetPositionY(widgetList[2].localPosition.y - m_Height - 5);
			}

			//--------------------加价信息
			//一个纵坐标用于计算
			m_Height = 0;

			//加价信息
			//出价系统信息
			if (info.buyState == "0") {
				if (info.nowGold == info.beginGold) {
					nowMoneyTitleLabel.text = "起拍价";
				} else {
					nowMoneyTitleLabel.text = "当前价";
				}
				nowMoneyLabel.text = info.nowGold.ToString ();

				SetTime ();

				// The input starts at the lowest valid bid, which SetMoneyButton then treats as
				// the floor.
				inputMoneyLabel.text = (info.nowGold + info.stepGold).ToString();
				SetMoneyButton();

				baseMoneyLabel.text = info.beginGold.ToString();
				stepMoneyLabel.text = info.stepGold.ToString();

				ToolScript.DisActiveObj(Widget3Over);
				ToolScript.ActiveObj(Widget3Normal);
			} else {
				// After the auction ends, the finished panel shows the first entry of payItemList,
				// if there is one.
				if(info.payItemList.Count > 0){
					Widget3Number.text = info.payItemList[0].payNumber;
					Widget3UserInfo.SetInfo(info.payItemList[0].userInfo, null);
				}

				ToolScript.DisActiveObj(Widget3Normal);
				ToolScript.ActiveObj(Widget3Over);
			}

			//位置
			if (info.buyState == "0") {
				// The next section's offset depends on which bid panel is visible: 345 when open,
				// 310 when ended.
				widgetList[4].SetPositionY(widgetList[3].localPosition.y - 345);
			} else {
				widgetList[4].SetPositionY(widgetList[3].localPosition.y - 310);
			}

			//竞拍记录
			m_Height = 0;

			//出价记录
			payNumberLabel.text = "竞拍记录（" + info.payNumber + "）";

			SetPayCellList();
		}
	}


	/// <summary>
	/// Shows at most 15 rows. For example, 20 records and 3 existing rows give setCount 15, so 12
	/// rows are added; 4 records then remove 11.
	/// </summary>
	void SetPayCellList(){
		int payCount = info.payItemList.Count;	

		int setCount = payCount >= 15 ? 15 : payCount;
		int needAdd = setCount - itemObjList.Count;
		if(needAdd > 0){
			//调整数据
			for(int i = 0; i < needAdd; i++){
				SetPayCell();
			}
		}else{
			//调整数据
			for(int i = 0; i < -needAdd; i++){
				ToolScript.DestoryGameobjectList(itemObjList[itemObjList.Count - 1]);
				itemObjList.RemoveAt(itemObjList.Count - 1);
			}
		}

		for(int i = 0; i < setCount; i++){
			itemObjList[i].GetComponent<BuyCardCellController>().SetInfo(info.payItemList[i], info.buyState);
		}

		//置于底部
		if(payCount == 15){
			GoToMoreButton.transform.SetPositionY(-105 * (itemObjList.Count - 1) - 207.5f);
			ToolScript.ActiveObj(GoToMoreButton);
		}else{
			ToolScript.DisActiveObj(GoToMoreButton);
		}

		//出价系统信息
		if (info.buyState == "0") {
			if (info.nowGold == info.beginGold) {
				nowMoneyTitleLabel.text = "起拍价";
			} else {
				nowMoneyTitleLabel.text = "当前价";
			}
			nowMoneyLabel.text = info.nowGold.ToString ();

			SetTime ();

			baseMoneyLabel.text = info.beginGold.ToString();
			stepMoneyLabel.text = info.stepGold.ToString();

			ToolScript.DisActiveObj(Widget3Over);
			ToolScript.ActiveObj(Widget3Normal);
		} else {
			if(info.payItemList.Count > 0){
				Widget3Number.text = info.payItemList[0].payNumber;
				Widget3UserInfo.SetInfo(info.payItemList[0].userInfo, null);
			}
			
			ToolScript.DisActiveObj(Widget3Normal);
			ToolScript.ActiveObj(Widget3Over);
		}
	}

	//添加单个记录
	void SetPayCell(){
		GameObject tem = Instantiate (payCellPrefab) as GameObject;
		tem.transform.parent = payCellParent;
		// A row's slot comes from the pool size before adding, so rows are spaced 105 apart in
		// creation order.
		tem.transform.localPosition = new Vector3(0, -105 * itemObjList.Count, 0);
		tem.transform.localScale = Vector3.one;
		itemObjList.Add(tem);
	}

	/// <summary>
	/// Updates the parts that change on refresh and leaves the images and text laid out by SetUI
	/// alone.
	/// </summary>
	void SetRefreshUI(){
		//参与人数
		payUserNumberLabel.text = "参与人数  " + info.joinUserNumber;

		//参与状态
		if (info.buyState == "0") {
			payState.text = "[770101]拍卖进行中[-]";
		} else {
			payState.text = "[626262]拍卖已结束[-]";
		}

		//出价系统信息
		if (info.nowGold == info.beginGold) {
			nowMoneyTitleLabel.text = "起拍价";
		} else {
			nowMoneyTitleLabel.text = "当前价";
		}
		nowMoneyLabel.text = info.nowGold.ToString ();

		//竞拍记录
		payNumberLabel.text = "竞拍记录（" + info.payNumber + "）";


		//检测加价按钮
		int input = int.Parse(inputMoneyLabel.text);
		if(input < info.nowGold + info.stepGold){
			inputMoneyLabel.text = (info.nowGold + info.stepGold).ToString();
		}
		SetMoneyButton();

		//位置
		if (info.buyState == "0") {
			widgetList[4].SetPositionY(widgetList[3].localPosition.y - 345);
		} else {
			widgetList[4].SetPositionY(widgetList[3].localPosition.y - 310);
		}

		//出价记录
		SetPayCellList();
	}
	//--------------按钮功能函数
	public void OnClickBack ()
	{
		WindowManager.sInstance.HideFish ();
		WindowManager.sInstance.GoToLastState ();
	}

	public void OnClickCollect ()
	{
		if(AllTempData.sInstance.isVisitor){
			// Visitors get the login tip and no request is sent.
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_VistorLogin, (WindowManager.CallBack)null, null);
		}else{
			if (info != null && !waitCollect) {
				waitCollect = true;
				if (info.collectState == "1") {
					//取消收藏
					GetServerDataControler.GDC.DeleteCollectCard (gameObject, string.Empty, info.id, ((int)ShareTypeManager.STM_BuyCard).ToString (), string.Empty);
				} else {
					//收藏
					GetServerDataControler.GDC.CollectCard (gameObject, string.Empty, info.id, ((int)ShareTypeManager.STM_BuyCard).ToString ());
				}
			}
		}
	}
	
	public void OnClickShare ()
	{
		if (info != null) {
			// Passes the share tip a list of five values; ShareSuccessForThree reports the chosen
			// platform to the server.
			WindowManager.sInstance.ShowTip (TipManagerState.WMS_ShareThree, new List<string>{"y", info.id, info.mainImage, info.title, string.Empty}, ShareSuccessForThree);
		}
	}
	public void ShareSuccessForThree(string Platform){
		if (info != null) {
			GetServerDataControler.GDC.Share(gameObject, ((int)ShareTypeManager.STM_BuyCard).ToString(), Platform, info.id, string.Empty);
		}
	}

	public void CollectCardSuccess (string id)
	{
		// Sets the state locally after the server accepts it, so the icon changes without a
		// refresh.
		info.collectState = "1";
		SetCollectInfo ();
		
		waitCollect = false;

		WindowManager.sInstance.HideFish ();
	}
	
	public void CollectCardFail ()
	{
		WindowManager.sInstance.ShowTip (TipManagerState.WMS_Center, TipImageType.error);
		waitCollect = false;

		WindowManager.sInstance.HideFish ();
	}
	
	public void DeleteCollectListSuccess ()
	{
		info.collectState = "0";
		SetCollectInfo ();
		
		waitCollect = false;

		WindowManager.sInstance.HideFish ();
	}
	
	public void DeleteCollectListFail ()
	{
		WindowManager.sInstance.ShowTip (TipManagerState.WMS_Center, TipImageType.error);
		waitCollect = false;

		WindowManager.sInstance.HideFish ();
	}

	//减
	public void OnClickSubButton(){
		if (info != null) {
			// Both buttons move the bid by stepGold; SetMoneyButton then turns the colliders off
			// at the limits.
			inputMoneyLabel.text = (int.Parse(inputMoneyLabel.text) - info.stepGold).ToString();

			SetMoneyButton();
		}
	}
	//加
	public void OnClickAddButton(){
		if (info != null) {		
			inputMoneyLabel.text = (int.Parse(inputMoneyLabel.text) + info.stepGold).ToString();

			SetMoneyButton();
		}
	}

	public void OnClickJoin(){
		if(info != null && !sendLock){
			//最大加价次数限制
			if (info.maxPayTimes <= info.iHadPayTimes) {
				WindowManager.sInstance.ShowTip (TipManagerState.WMS_Center, new List<string>{"本次拍卖最多只能出价" + info.maxPayTimes + "次哦~"}, null, null);
				return;
			}
			
			if (info.buyState == "0") {
				//普通出价界面
				sendLock = true;
				
				int input = int.Parse(inputMoneyLabel.text);
				// A bid above the user's balance opens the shop tip and releases the lock without
				// sending anything.
				if (input > MyUserInfoManager.sInstance.moneyNumber) {
					//找商城
					WindowManager.sInstance.ShowTip(TipManagerState.WMS_ShopFromCrow, StoreCallBack, null);
					sendLock = false;
					return;
				} else if(input >= 0){
					GetServerDataControler.GDC.JoinBuyCard(gameObject, inputMoneyLabel.text, info.id);
				}else {
					// A negative bid also releases the lock without sending.
					sendLock = false;
				}
			} else {
				// sendLock is only set in the open branch, so it stays false here.
				WindowManager.sInstance.ShowTip (TipManagerState.WMS_Center, new List<string>{"本次拍卖已经结束喽~"}, null, null);
			}
		}
	}

	//展示更多出价界面
	public void OnClickGoToMore(){
		if (info != null) {
			// The id goes through CardDetailInfoManager because the next window is opened by a
			// state change alone.
			CardDetailInfoManager.sInstance.ShowBuyCardMoreId = info.id;
			WindowManager.sInstance.ChangeState (WindowManagerState.WMS_BuyCardMoreCellInfo, true);
		}
	}

	//刷新按钮
	public void OnClickRefreshButton(){
		// Ignored while a refresh is in flight; otherwise it restarts the auto-refresh countdown
		// from zero.
		if (!refreshLock) {
			refreshLock = true;
			refreshMakeTime  = 0;
			
			//修改界面
			GetRefreshData ();

			refreshButtonLabel.text = "刷新...";
		}
	}

	//出价提示回调
	public void JoinCallBack(string state){
		// Only the tip's "0" result starts a refresh.
		if (info != null && state == "0") {
			GetRefreshData();
		}
	}
	
	//刷新
	public void RefreshBuyCardInfoSuccess(){
		// Both refresh results release the lock, so the auto-refresh countdown starts again from
		// zero.
		refreshMakeTime  = 0;
		refreshLock = false;
		
		SetRefreshUI ();
	}

	public void RefreshBuyCardInfoFail(){
		refreshMakeTime  = 0;
		refreshLock = false;
	}

	//第一次取拍卖信息
	public void GetBuyCardInfoSuccess(){
		// SetUI and every later method rely on info, which is set only here.
		info = CardDetailInfoManager.sInstance.BuyCardInfoList [idInfo];

		SetUI ();

		WindowManager.sInstance.HideFish ();
	}

	public void GetBuyCardInfoFail(){
		WindowManager.sInstance.ShowTip (TipManagerState.WMS_Center, TipImageType.error);
		WindowManager.sInstance.HideFish ();
	}


	//出价成功
	public void JoinSuccess(){
		sendLock = false;

		WindowManager.sInstance.ShowTip (TipManagerState.WMS_BuyCardTip, -1, info.id, JoinCallBack);
		if (info != null) {
			// The local count goes up at once, so the maxPayTimes check in OnClickJoin holds
			// before the refresh arrives.
			info.iHadPayTimes++;

			GetRefreshData();
		}
	}
	
	//出价失败
	public void JoinFail(){
		sendLock = false;
		
		WindowManager.sInstance.ShowTip (TipManagerState.WMS_BuyCardTip, -2, info.id, JoinCallBack);
		if (info != null) {
			GetRefreshData();
		}
	}
	
	//出价网络错误
	public void JoinNetFail(){
		// A network error only unlocks bidding and shows an error; no refresh is requested.
		sendLock = false;
		
		WindowManager.sInstance.ShowTip (TipManagerState.WMS_Center, TipImageType.error);
		WindowManager.sInstance.HideFish ();
	}

	//商店的回调函数
	public void StoreCallBack(){
	}
}
