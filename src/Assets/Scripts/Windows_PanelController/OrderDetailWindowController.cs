/*
 * Fills an order detail window for OrderManager.nowShowOrderInfo. Start picks the card-order or
 * store-order detail request from the order's type, and GetInfoSuccess then runs SetUI. SetUI
 * fills the labels, chooses one or two price lines, describes the delivery state, and only then
 * turns on the detail sections. The talk and copy buttons act on the same stored order.
 */
using UnityEngine;
using System.Collections.Generic;

public class OrderDetailWindowController : MonoBehaviour {
	public UILabel orderInfoLabel;
	public UITexture mianImage;
	public UILabel buyTitle;
	public UILabel buyTypeTitle1;
	public UILabel buyTypeTitle2;
	public UILabel buyTypeInfo1;
	public UILabel buyTypeInfo2;
	public UILabel buyNumberInfo;
	public UILabel timeInfo;
	public UISprite icon1;
	public UISprite icon2;
	public UILabel moneyInfo1;
	public UILabel moneyInfo2;
	
	public UILabel realNameInfo;
	public UILabel realNumberInfo;
	public UILabel realAddressInfo;
	
	public UILabel expressageInfo;
	
	public GameObject goodsObj;
	public GameObject payInfoObj;
	public GameObject realInfoObj;
	public GameObject expressageInfoObj;
	public GameObject copyButton;
	public GameObject talkButton;
	
	private OrderInfoClass tempOrderInfo;
	
	// Use this for initialization
	private void Start () {
		// With no current order, no request is sent and the window stays unfilled. Type "0" uses
		// the card-order request; any other type uses the store-order request.
		if(OrderManager.nowShowOrderInfo!=null){
			tempOrderInfo = OrderManager.nowShowOrderInfo;
			if(tempOrderInfo.type == "0"){
				GetServerDataControler.GDC.GetBuyCardOrderDetail(this.gameObject,tempOrderInfo.orderId,null,null);
			}else{
				GetServerDataControler.GDC.GetStorePayOrderDetail(this.gameObject,tempOrderInfo.orderId,null,null);
			}
		}
	}
	// Update is called once per frame
	private void Update () {
	
	}

	private void OnEnable(){
		WindowManager.sInstance.HideFish();
		// Registers OnClickBack as the shared back handler while this window is enabled.
		CoroutineProvider.sInstance.theBack = new WindowManager.CallBack(OnClickBack);
	}
	
	public void GetInfoSuccess(){
		SetUI();
	}
	public void GetInfoFail(){
		WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center,TipImageType.error);
	}
	
	private void SetUI(){
		if(OrderManager.nowShowOrderInfo!=null){
			orderInfoLabel.text = "订单号："+tempOrderInfo.orid;  ///对应文字  不需要对应数据
			
			ToolScript.AddTextureToDownloadList(mianImage,tempOrderInfo.image,DownloadImageType.Thumbnail,false,null,null);
			
			buyTitle.text = tempOrderInfo.title;
			
			// Each entry has the form "title:value", and the title is shown with a full-width
			// colon, e.g. "Color:Red" becomes "Color：" and "Red". With one entry, the first slot
			// is blanked and the entry goes in the second slot. With none, both slots keep their
			// earlier text.
			int tempInfoCount = tempOrderInfo.buyTypeInfo.Count;
			if(tempInfoCount>=2){
				string[] tempInfo1 = tempOrderInfo.buyTypeInfo[0].Split(':');
				buyTypeTitle1.text = tempInfo1[0]+"：";
				buyTypeInfo1.text = tempInfo1[1];
				
				string[] tempInfo2 = tempOrderInfo.buyTypeInfo[1].Split(':');
				buyTypeTitle2.text = tempInfo2[0]+"：";
				buyTypeInfo2.text = tempInfo2[1];
			}else if(tempInfoCount==1){
				string[] tempInfo1 = tempOrderInfo.buyTypeInfo[0].Split(':');
				buyTypeTitle1.text = string.Empty;
				buyTypeInfo1.text = string.Empty;
				
				buyTypeTitle2.text = tempInfo1[0]+"：";
				buyTypeInfo2.text = tempInfo1[1];
			}
			
			buyNumberInfo.text = "数量："+tempOrderInfo.buyNumber+"个";
			
			// Pads the year to four digits and the month and day to two, so month 3 shows as "03".
			timeInfo.text = tempOrderInfo.finishTime.Year.ToString("0000")+"-"+tempOrderInfo.finishTime.Month.ToString("00")+"-"+tempOrderInfo.finishTime.Day.ToString("00");
			
			// Converts the unit price and the quantity through GetImageWOrH with a default of 0.
			// For example, unit price 30 times quantity 2 gives 60, which is compared with the
			// listed price.
			int goldNumber = ToolScript.GetImageWOrH(tempOrderInfo.turePrice,0)*ToolScript.GetImageWOrH(tempOrderInfo.buyNumber,0);
			int theOriginalPrice = ToolScript.GetImageWOrH(tempOrderInfo.price,0);
			
			// Type "0", or type "1" where the product equals the price, shows one price line.
			// Otherwise a second line shows the product: with a gold second icon at full alpha
			// when payType is "0", and with the faded icon_wd_30 at 0.4 otherwise.
			if(tempOrderInfo.type == "0"){
				moneyInfo1.text = tempOrderInfo.price;
				icon1.spriteName = "icon_gold_30";
				List<GameObject> disObjList = new List<GameObject>();
				disObjList.Add(moneyInfo2.gameObject);
				disObjList.Add(icon2.gameObject);
				ToolScript.DisActiveObj(disObjList);
			}else if(tempOrderInfo.type == "1" && goldNumber ==theOriginalPrice){
				if(tempOrderInfo.payType == "0"){
					moneyInfo1.text = tempOrderInfo.price;
					icon1.spriteName = "icon_gold_30";
				}else{
					moneyInfo1.text = tempOrderInfo.price;
					icon1.spriteName = "icon_wd_30";
				}
				List<GameObject> disObjList = new List<GameObject>();
				disObjList.Add(moneyInfo2.gameObject);
				disObjList.Add(icon2.gameObject);
				ToolScript.DisActiveObj(disObjList);
			}else{
				if(tempOrderInfo.payType == "0"){
					moneyInfo1.text = tempOrderInfo.price;
					icon1.spriteName = "icon_gold_30";
					moneyInfo2.text = goldNumber.ToString();
					icon2.spriteName = "icon_gold_hs";
					icon2.alpha = 1;
				}else{
					moneyInfo1.text = tempOrderInfo.price;
					icon1.spriteName = "icon_wd_30";
					moneyInfo2.text = goldNumber.ToString();
					icon2.spriteName = "icon_wd_30";
					icon2.alpha = 0.4f;
				}
				List<GameObject> disObjList = new List<GameObject>();
				disObjList.Add(moneyInfo2.gameObject);
				disObjList.Add(icon2.gameObject);
				ToolScript.ActiveObj(disObjList);
			}
			
			realNameInfo.text = "收货人："+tempOrderInfo.realName;
			realNumberInfo.text = tempOrderInfo.realNumber;
			realAddressInfo.text = "收货地址："+tempOrderInfo.realAddress;
			
			// State "1" shows the carrier and tracking number and "2" shows a received notice, and
			// both offer the copy button. State "0" shows a preparing notice, and any other state
			// leaves the text blank; neither offers the button.
			if(tempOrderInfo.goodsState == "1"){
				expressageInfo.text = tempOrderInfo.name+"    "+tempOrderInfo.number;
				ToolScript.ActiveObj(copyButton);
			}else if(tempOrderInfo.goodsState =="0"){
				expressageInfo.text = "货物正在准备中，请等待";
				ToolScript.DisActiveObj(copyButton);
			}else if(tempOrderInfo.goodsState =="2"){
				expressageInfo.text = "已签收";
				ToolScript.ActiveObj(copyButton);
			}else{
				expressageInfo.text = string.Empty;
				ToolScript.DisActiveObj(copyButton);
			}
			
			// The sections are turned on only after the data has been written into them.
			List<GameObject> list = new List<GameObject>();
			list.Add(goodsObj);
			list.Add(payInfoObj);
			list.Add(realInfoObj);
			list.Add(expressageInfoObj);
			list.Add(talkButton);
			
			ToolScript.ActiveObj(list);
		}
	}
	
	
	public void OnClickBack(){
		WindowManager.sInstance.GoToLastState();
	}
	
	public void OnClickTalk(){
		if(tempOrderInfo!=null){
			AndroidAndIos.sInstance.OpenNewTopic(MyUserInfoManager.sInstance.uuId,"1",string.Empty,string.Empty,"2",SendCallback,"订单："+tempOrderInfo.orid+"问题反馈");
		}
	}
	
	public void OnClickCopy(){
		if(tempOrderInfo!=null){
			// Copies the same number that state "1" shows as the tracking number.
			AndroidAndIos.sInstance.CopyText(tempOrderInfo.number);
		}
	}
	
	public void SendCallback(string info){
		if(info=="0"){
		}
	}
}
