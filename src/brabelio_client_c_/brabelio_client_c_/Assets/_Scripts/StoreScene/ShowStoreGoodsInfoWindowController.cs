/*
 * Shows one store item's detail page and runs the buy flow that goes from choosing options and a
 * quantity, to confirming a delivery address, to payment. Start picks the item id and FirstLogin
 * asks the server for the item detail and the user's contact info; the success callbacks then
 * store the item in tempStoreItemInfo and build the UI from it. While the page is active and an
 * item is loaded, FixedUpdate asks for a partial refresh every 30 seconds. ChoosePanel and
 * AddressPanel are mutually exclusive overlays, and OnClickToPay fills
 * StoreManager.tempStorePayInfo for the payment step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Most public fields are scene references assigned in the Inspector; the code dereferences them
/// without null checks, apart from theScrollView.
/// </summary>
public class ShowStoreGoodsInfoWindowController : MonoBehaviour {

	public GameObject InfoPanel;
	public UILabel topTitleLabel;
	public TweenPosition topTitleTweenPosition;
	public UISprite BottomSaleIcon;
	public Transform BottomPriceParent;
	public UILabel BottomTitleLabel;
	public UILabel BottomMoneyLabel;
	public UILabel BottomTicketLabel;
	public UISprite BottomBuyButton;
	public UILabel BottomBuyInfoLabel;
	public UITexture mainTexture;
	public UILabel titleLabel;
	public Transform widget0;
	public Transform widget1;
	public Transform widget2;

	public GameObject ChoosePanel;
	public GameObject AddressPanel;
	public UILabel mainTitleLabel;
	public UISprite moneyBackgroundSprite;
	public UILabel moneyLabel;
	public UILabel ticketLabel;
	public UILabel saleStateMoneyLabel;
	public UILabel saleStateTicketLabel;
	public UILabel saleInfoLabel;
	public UILabel timeTitleLabel;
	public UILabel numberTitleLabel;
	public UILabel titleInfoLabel;
	public UILabel numberInfoLabel;
	public GameObject overIcon;
	public GameObject ChangeTypeObj;
	public Transform ShowInfoObj;
	public UILabel userBuyInfo;
	public UITexture buyFirstUserHeadTex;
	public UIScrollView theScrollView;
	public UIGrid buyUserHeadParent;
	public GameObject ownMoreTip;

	/// <summary>
	/// Extra buyer head icons cloned from buyFirstUserHeadTex; they are kept and reused across
	/// refreshes, and the list only grows.
	/// </summary>
	private List<GameObject> buyUserObjList = new List<GameObject>();

	public UITexture choosePanelMainImage;
	public UILabel choosePanelNumberTitle;
	public UILabel choosePanelMoney;
	public UILabel choosePanelTicket;
	public UILabel choosePanelSaleInfoLabel;
	public UILabel choosePanelLastNumberLabel;
	public UILabel choosePanelBuyShortMoney;
	public UILabel choosePanelBuyShortTicket;
	public GameObject choosePanelBuyLength;
	public GameObject choosePanelBuyShort;
	public GameObject choosePanelErrorTip;
	public UILabel choosePanelErrorTipLabel;
	public UIScrollView choosePanelTypeScrollView;
	public Transform choosePanelTypeParent;
	public Transform choosePanelNumberChooseItem;
	public UILabel choosePanelNumberChooseLabel;
	public UISprite choosePanelAddButton;
	public UISprite choosePanelSubButton;
	
	public GameObject choosePanelTypeItem;

	private StoreItemInfoClass tempStoreItemInfo;
	/// <summary>
	/// Holds one entry per buy-condition row, in row order. An empty string means that row has no
	/// choice yet, and OnClickShowAddress and OnClickToPay both refuse to continue while any entry
	/// is empty.
	/// </summary>
	private List<string> chooseTypeList = new List<string>();
	private List<GameObject> chooseTypeObjList = new List<GameObject>();
	/// <summary>
	/// The chosen quantity. The add and subtract handlers keep it at 1 or more, and GetTopLineValue
	/// gives the upper bound when one exists.
	/// </summary>
	private int myBuyNumber = 1;

	public GameObject SureWindow;
	public GameObject ChangeWindow;
	public UILabel AddressPanelName;
	public UILabel AddressPanelAddress;
	public UILabel AddressPanelPhoneNumber;
	public UILabel AddressPanelChangeName;
	public UILabel AddressPanelChangeAddress;
	public UILabel AddressPanelChangePhoneNumber;
	public UIInput AddressPanelChangeNameInput;
	public UIInput AddressPanelChangeAddressInput;
	public UIInput AddressPanelChangePhoneNumberInput;
	public UISprite AddressPanelMiddleTipName;
	public UISprite AddressPanelMiddleTipAddress;
	public UISprite AddressPanelMiddleTipPhoneNumber;

	public GameObject DetailPrefab;
	private List<GameObject> detailTexList = new List<GameObject> ();

	/*needAutoRefresh*/
	private float nowTime;
	/// <summary>
	/// Seconds between automatic partial refreshes in FixedUpdate. nowTime counts toward it and is
	/// reset after each refresh and after a successful purchase.
	/// </summary>
	private float refreshMaxTime = 30f;

	/// <summary>
	/// Key into StoreManager.storeInfoDic. Both detail callbacks look the item up by this key
	/// rather than trusting what the server call returned.
	/// </summary>
	private string  nowShowStoryItemInfoId = string.Empty;

	// Use this for initialization
	void Start () {
		// Visitors only get a scheduled OnClickBack after one second. Because of the early return,
		// no scroll hook is set and no data is requested.
		if (AllTempData.sInstance.isVisitor) {
			Invoke("OnClickBack",1f);
			return;
		}

		if (theScrollView != null) {
			// Lets OnDragFinished know when the user has dragged past the end of the summary, so
			// the detail images can be built lazily.
			theScrollView.onDragFinished = OnDragFinished;
		}

		// Takes sId when it is set and otherwise falls back to id, so either field can identify
		// the item.
		if (!string.IsNullOrEmpty (CardDetailInfoManager.sInstance.tempSampleCard.sId)) {
			nowShowStoryItemInfoId = CardDetailInfoManager.sInstance.tempSampleCard.sId;
		} else {
			nowShowStoryItemInfoId = CardDetailInfoManager.sInstance.tempSampleCard.id;
		}
		StartCoroutine (FirstLogin ());
	}

	void Update () {
	}

	void FixedUpdate () {
		// Unity gives Time.deltaTime the fixed step inside FixedUpdate, so nowTime counts real
		// seconds. Nothing runs until tempStoreItemInfo has been loaded.
		if (this.gameObject != null && this.gameObject.activeSelf && tempStoreItemInfo != null) {
			nowTime += Time.deltaTime;
			if (nowTime >= refreshMaxTime) {
				nowTime = 0f;
				GetServerDataControler.GDC.GetStoreItemSomeInfoList(this.gameObject,tempStoreItemInfo.id,
				                                                    null,null);
			}
		}
	}

	void OnEnable () {
		WindowManager.sInstance.HideFish ();
		// Sends the shared back action to this window's OnClickBack while it is enabled.
		CoroutineProvider.sInstance.theBack = OnClickBack;
	}

	void OnDisable () {
		ToolScript.CleanMemery ();
	}

	IEnumerator FirstLogin () {
		// Waits half a second before the first requests.
		yield return new WaitForSeconds(0.5f);
		if (!string.IsNullOrEmpty(nowShowStoryItemInfoId)) {
			GetServerDataControler.GDC.GetStoreItemDetailList(this.gameObject,nowShowStoryItemInfoId,null,null);
		}
		// Contact info is fetched only when no name is cached. Otherwise the cached values in
		// AllTempData go straight into the address labels; the fetch path fills them later in
		// GetInfoSuccess.
		if (MyUserInfoManager.sInstance != null && string.IsNullOrEmpty(AllTempData.sInstance.tempTrueInfo.name)) {
			GetServerDataControler.GDC.GetMyTrueInfo(this.gameObject,null,null);
		} else {
			SetAddressInfo();
		}
		WindowManager.sInstance.ShowFish ();
	}

	/// <summary>
	/// Returns the most the user may buy now, never below 0. With MaxBuyNumber 0 only stock limits
	/// it. Otherwise it is the smaller of the remaining personal allowance and stock. Example:
	/// MaxBuyNumber 5, MyOwnNumber 2, stock 10 gives 3; with stock 1 it gives 1; with MyOwnNumber 5
	/// it gives 0.
	/// </summary>
	private int GetTopLineValue () {
		int value = 0;

		if (tempStoreItemInfo != null) {
			if (tempStoreItemInfo.MaxBuyNumber == 0) {
				value = ToolScript.GetImageWOrH (tempStoreItemInfo.surplusNumber, 0);
			} else {
				value = tempStoreItemInfo.MaxBuyNumber - tempStoreItemInfo.MyOwnNumber;
				if (value <= 0) {
					value = 0;
				} else {
					value = ToolScript.GetImageWOrH (tempStoreItemInfo.surplusNumber, 0) > value ? value : ToolScript.GetImageWOrH (tempStoreItemInfo.surplusNumber, 0);
				}
			}
		} 

		return value;
	}

	private void SetUI () {
		if (tempStoreItemInfo != null) {
			// The same thumbnail is queued for both the summary view and the choose panel.
			ToolScript.AddTextureToDownloadList(mainTexture,tempStoreItemInfo.mainTextureUrl,
			                               DownloadImageType.Thumbnail,false,null,null);

			ToolScript.AddTextureToDownloadList(choosePanelMainImage,tempStoreItemInfo.mainTextureUrl,
			                                    DownloadImageType.Thumbnail,false,null,null);

			topTitleLabel.text = tempStoreItemInfo.title;
			// MakePixelPerfect sizes the label to its text, so the width read next is the real
			// text width.
			topTitleLabel.MakePixelPerfect ();
			float topTitleLabelWidth = topTitleLabel.width;
			// Short titles sit centred without motion. Long titles scroll across a 460-wide
			// window, with duration scaled to width. Example: width 600 tweens x from -230 to -370
			// over 3 × 600 / 460 ≈ 3.9 seconds; width 300 stays still at x = -150.
			if (topTitleLabelWidth <= 460f) {
				topTitleTweenPosition.enabled = false;
				topTitleLabel.transform.localPosition = new Vector3 (-topTitleLabelWidth * 0.5f, 0f, 0f);
			} else {
				topTitleTweenPosition.from = new Vector3 (-230f, 0f, 0f);
				topTitleTweenPosition.to = new Vector3 (230f - topTitleLabelWidth, 0f, 0f);
				topTitleTweenPosition.duration = 3f * topTitleLabelWidth / 460f;
				topTitleTweenPosition.ResetToBeginning();
				topTitleTweenPosition.PlayForward ();
			}

			titleLabel.text = tempStoreItemInfo.title;
			int totalCoumpt = 0;
			// widget2 holds the detail images stacked vertically, so its height is set to the sum
			// of their heights before any image is created.
			for (int q = 0; q < tempStoreItemInfo.imageHList.Count; q++) {
				totalCoumpt += tempStoreItemInfo.imageHList [q];
			}
			widget2.GetComponent<UIWidget> ().height = totalCoumpt;
			// The order matters: the prices and state text come first, then the option rows are
			// rebuilt, and both overlays are closed before the info panel is shown.
			RefreshSomeUI();
			SetGoodsType();
			OnClickHide();
			ToolScript.ActiveObj(InfoPanel);
		}
	}

	/// <summary>
	/// Rebuilds one option row per buy condition and resets chooseTypeList to match, so that entry
	/// i always belongs to row i.
	/// </summary>
	private void SetGoodsType () {
		if (tempStoreItemInfo != null) {
			chooseTypeList.Clear();
			ToolScript.DestoryGameobjectList(chooseTypeObjList);
			chooseTypeObjList.Clear();

			int nowHeight = 0;
			for (int i = 0,max = tempStoreItemInfo.buyConditionList.Count;i < max;i++) {
				// Each row gets i as its name argument. OnClickTypeItem reads the row object's
				// name back to find its index in chooseTypeList.
				GameObject buyGoTemp = CoroutineProvider.sInstance.CreateObj(choosePanelTypeItem,choosePanelTypeParent,i.ToString());
				buyGoTemp.transform.SetPositionY(nowHeight * -80);
				ChooseTypeController thisController = buyGoTemp.GetComponent<ChooseTypeController>();
				// SetInfo returns how many 80-pixel units the row uses, and the next row is placed
				// below them. Example: if the first row returns 2, the second row goes to y =
				// -160. The quantity picker ends up below the last row.
				nowHeight += thisController.SetInfo(tempStoreItemInfo.buyConditionList[i],OnClickTypeItem);
				chooseTypeList.Add(string.Empty);//数量等于类型条数
				chooseTypeObjList.Add(buyGoTemp);
			}
			choosePanelNumberChooseItem.SetPositionY(nowHeight * -80);

			choosePanelNumberChooseLabel.text = myBuyNumber.ToString();
			// Called to refresh the quantity label and the add and subtract button sprites after
			// the rows are rebuilt.
			OnClickSubBuyNumber();
		}
	}

	/// <summary>
	/// Draws the price and status areas for nowState "1", "2" or "3"; any other value leaves them
	/// as they were. Only state "1" shows widget0 with the struck-through original prices and
	/// discount, which pushes widget1 70 further down. State "3" is the sold-out layout, and its
	/// choose panel is never opened because OnClickShowGoodsType rejects it.
	/// </summary>
	private void RefreshSomeUI () {
		if (tempStoreItemInfo != null) {
			string payMoneyText;
			string payTicketText;
			switch (tempStoreItemInfo.nowState) {
			case "1":
				ToolScript.ActiveObj(widget0.gameObject);
				widget0.SetPositionY(titleLabel.transform.localPosition.y - tempStoreItemInfo.titleRectHeigth);
				widget1.SetPositionY(widget0.localPosition.y - 70f);
				// NGUI's [s] tag strikes through the original price, and the prices shown
				// elsewhere come from NeedPayMoneyNumber and NeedPayTicketNumber for one unit.
				saleStateMoneyLabel.text = "[s]" + tempStoreItemInfo.needMoney + "[-]";
				saleStateTicketLabel.text = "[s]" + tempStoreItemInfo.needTicket + "[-]";
				// The discount label is saleValue × 10 with the 折 suffix. Example: 0.8 shows as
				// 8折.
				saleInfoLabel.text = (tempStoreItemInfo.saleValue * 10f).ToString() + "折";

				mainTitleLabel.text = "预售价";
				moneyBackgroundSprite.color = new Color32(227,34,35,255);
				payMoneyText = tempStoreItemInfo.NeedPayMoneyNumber(1).ToString();
				BottomMoneyLabel.text = payMoneyText;
				moneyLabel.text = payMoneyText;
				payTicketText = tempStoreItemInfo.NeedPayTicketNumber(1).ToString();
				BottomTicketLabel.text = payTicketText;
				ticketLabel.text = payTicketText;
				timeTitleLabel.color = new Color32(226,35,35,255);
				timeTitleLabel.text = "◆ 预售时间剩余 ";
				numberTitleLabel.text = "◆ 限量库存剩余 [-]";
				titleInfoLabel.text = ToolScript.GetNowSubTimeFormat(tempStoreItemInfo.endTime,false,1);
				numberInfoLabel.text = tempStoreItemInfo.surplusNumber + "件";
				ToolScript.DisActiveObj(overIcon);
				ToolScript.ActiveObj(ChangeTypeObj);
				ShowInfoObj.SetPositionY(0f);
				SetBuyUserInfo();
				BottomSaleIcon.alpha = 1f;
				// This relies on a child named "Label" under BottomSaleIcon; FindChild returns
				// null when it is missing, and the GetComponent call would then fail.
				BottomSaleIcon.transform.FindChild("Label").GetComponent<UILabel>().text = "限时" + (tempStoreItemInfo.saleValue * 10f).ToString() + "折";
				BottomPriceParent.SetPositionX(35f);
				BottomTitleLabel.color = new Color32(226,35,35,255);
				BottomTitleLabel.text = "预售价：";
				BottomBuyInfoLabel.text = "马上入手";
				BottomBuyButton.spriteName = "button_kj_red";

				/*choose panel*/
				string buyReMark = string.Empty;
				// The per-person limit note is added only when MaxBuyNumber is non-zero, which is
				// the same "0 means no personal limit" rule that GetTopLineValue uses.
				if (tempStoreItemInfo.MaxBuyNumber != 0) {
					buyReMark = "（每人限购" + tempStoreItemInfo.MaxBuyNumber + "件，已购" + tempStoreItemInfo.MyOwnNumber + "件）";
				}
				choosePanelNumberTitle.text = "预售价：";

				choosePanelMoney.text = tempStoreItemInfo.NeedPayMoneyNumber(1).ToString();
				choosePanelTicket.text = tempStoreItemInfo.NeedPayTicketNumber(1).ToString();
				choosePanelSaleInfoLabel.text = (tempStoreItemInfo.saleValue * 10f).ToString() + "折";

				choosePanelLastNumberLabel.text = "库存： " + tempStoreItemInfo.surplusNumber + "件 " + buyReMark;

				choosePanelBuyShortMoney.text = "[s]" + tempStoreItemInfo.needMoney + "[-]";
				choosePanelBuyShortTicket.text = "[s]" + tempStoreItemInfo.needTicket + "[-]";

				ToolScript.DisActiveObj(choosePanelBuyLength);
				ToolScript.DisActiveObj(choosePanelErrorTip);

				ToolScript.ActiveObj(choosePanelBuyShort);

				ToolScript.ActiveObj(choosePanelSaleInfoLabel.transform.parent.gameObject);
				break;
			case "2":
				ToolScript.DisActiveObj(widget0.gameObject);
				widget1.SetPositionY(titleLabel.transform.localPosition.y - tempStoreItemInfo.titleRectHeigth - 20f);

				mainTitleLabel.text = "珍藏价";
				moneyBackgroundSprite.color = new Color32(227,15,33,255);
				payMoneyText = tempStoreItemInfo.NeedPayMoneyNumber(1).ToString();
				BottomMoneyLabel.text = payMoneyText;
				moneyLabel.text = payMoneyText;
				payTicketText = tempStoreItemInfo.NeedPayTicketNumber(1).ToString();
				BottomTicketLabel.text = payTicketText;
				ticketLabel.text = payTicketText;
				timeTitleLabel.color = new Color32(226,35,35,255);
				timeTitleLabel.text = "◆ 限时发售时间剩余 ";
				numberTitleLabel.text = "◆ 限量库存剩余 ";
				titleInfoLabel.text = ToolScript.GetNowSubTimeFormat(tempStoreItemInfo.endTime,false,1);
				numberInfoLabel.text = tempStoreItemInfo.surplusNumber + "件";
				ToolScript.DisActiveObj(overIcon);
				ToolScript.ActiveObj(ChangeTypeObj);
				ShowInfoObj.SetPositionY(0f);
				SetBuyUserInfo();
				BottomSaleIcon.alpha = 0f;
				BottomPriceParent.SetPositionX(0);
				BottomTitleLabel.color = new Color32(226,35,35,255);
				BottomTitleLabel.text = "珍藏价：";
				BottomBuyInfoLabel.text = "马上入手";
				BottomBuyButton.spriteName = "button_kj_red";

				/*choose panel*/
				string buyReMark2 = string.Empty;
				if (tempStoreItemInfo.MaxBuyNumber != 0) {
					buyReMark2 = "（每人限购" + tempStoreItemInfo.MaxBuyNumber + "件，已购" + tempStoreItemInfo.MyOwnNumber + "件）";
				}
				choosePanelNumberTitle.text = "珍藏价：";

				choosePanelMoney.text = tempStoreItemInfo.NeedPayMoneyNumber(1).ToString();
				choosePanelTicket.text = tempStoreItemInfo.NeedPayTicketNumber(1).ToString();
				choosePanelSaleInfoLabel.text = string.Empty;

				choosePanelLastNumberLabel.text = "库存： " + tempStoreItemInfo.surplusNumber + "件 " + buyReMark2;
				
				choosePanelBuyShortMoney.text = string.Empty;
				choosePanelBuyShortTicket.text = string.Empty;

				ToolScript.DisActiveObj(choosePanelSaleInfoLabel.transform.parent.gameObject);

				ToolScript.DisActiveObj(choosePanelErrorTip);
				ToolScript.DisActiveObj(choosePanelBuyShort);

				ToolScript.ActiveObj(choosePanelBuyLength);
				break;
			case "3":
				ToolScript.DisActiveObj(widget0.gameObject);
				widget1.SetPositionY(titleLabel.transform.localPosition.y - tempStoreItemInfo.titleRectHeigth - 20f);

				mainTitleLabel.text = "珍藏价";
				moneyBackgroundSprite.color = new Color32(227,15,33,255);
				payMoneyText = tempStoreItemInfo.NeedPayMoneyNumber(1).ToString();
				BottomMoneyLabel.text = payMoneyText;
				moneyLabel.text = payMoneyText;
				payTicketText = tempStoreItemInfo.NeedPayTicketNumber(1).ToString();
				BottomTicketLabel.text = payTicketText;
				ticketLabel.text = payTicketText;
				timeTitleLabel.color = new Color32(130,130,130,255);
				// The end date is built from the unpadded Year, Month and Day fields joined with
				// dots, so single-digit months and days appear as one digit.
				timeTitleLabel.text = "[sub]◆ 结束于 " + tempStoreItemInfo.endTime.Year + "." + tempStoreItemInfo.endTime.Month + "." + tempStoreItemInfo.endTime.Day + "[-]";
				numberTitleLabel.text = string.Empty;
				titleInfoLabel.text = string.Empty;
				numberInfoLabel.text = string.Empty;
				ToolScript.ActiveObj(overIcon);
				ToolScript.DisActiveObj(ChangeTypeObj);
				// In the sold-out layout the option chooser is hidden and the info block moves up
				// 70 to fill its place.
				ShowInfoObj.SetPositionY(70f);
				SetBuyUserInfo();
				BottomSaleIcon.alpha = 0f;
				BottomPriceParent.SetPositionX(0);
				BottomTitleLabel.color = new Color32(180,180,180,255);
				BottomTitleLabel.text = "珍藏价：";
				BottomBuyInfoLabel.text = "全部售罄";
				BottomBuyButton.spriteName = "button_kj_gray02";
				break;
			}
		}
	}

	/*购买用户列表*/
	private void SetBuyUserInfo () {
		if (tempStoreItemInfo != null) {
			// The total buyer count comes from buyUserNumber and can be larger than the number of
			// heads in buyUserList.
			userBuyInfo.text = ToolScript.FormatNumber(ToolScript.GetImageWOrH(tempStoreItemInfo.buyUserNumber,0)) + "人已购";

			/*两种极端情况特殊处理*/
			if(tempStoreItemInfo.buyUserList.Count == 1){
				buyFirstUserHeadTex.GetComponent<SetBaseUserHeadTexture>().SetInfo(tempStoreItemInfo.buyUserList[0]);
				ToolScript.DisActiveObj(ownMoreTip);
			}else if(tempStoreItemInfo.buyUserList.Count > 1){
				int exitUserObjNumber = buyUserObjList.Count;
				// Creates only the icons that are still missing. buyFirstUserHeadTex shows user 0
				// and icon i shows user i + 1. Example: 4 buyers and 1 existing icon means 4 − 1 −
				// 1 = 2 new icons; then icons 0 to 2 show buyers 1 to 3.
				exitUserObjNumber =  tempStoreItemInfo.buyUserList.Count - 1 - exitUserObjNumber;
				for(int i = 0;i < exitUserObjNumber;i++){
					GameObject newIcon = CoroutineProvider.sInstance.CreateObj(buyFirstUserHeadTex.gameObject,buyUserHeadParent.transform,buyUserObjList.Count.ToString());
					UITexture newTex = newIcon.GetComponent<UITexture>();
					if(newTex != null){
                        // The clones copy the first head texture, so they are shrunk to 30×30.
                        newTex.height = 30;
                        newTex.width = 30;
                    }
					buyUserObjList.Add(newIcon);
				}
				buyFirstUserHeadTex.gameObject.GetComponent<SetBaseUserHeadTexture>().SetInfo(tempStoreItemInfo.buyUserList[0]);
				exitUserObjNumber = buyUserObjList.Count;
				for(int i = 0;i < exitUserObjNumber;i++){
					if(i + 1 < tempStoreItemInfo.buyUserList.Count){
						buyUserObjList[i].GetComponent<SetBaseUserHeadTexture>().SetInfo(tempStoreItemInfo.buyUserList[i+1]);
					}
				}

				// The "more" tip appears only when the server count is above 9.
				if(ToolScript.GetImageWOrH(tempStoreItemInfo.buyUserNumber,0) > 9){
					ToolScript.ActiveObj(ownMoreTip);
				}else{
					ToolScript.DisActiveObj(ownMoreTip);
				}

				// Asks the UIGrid to lay out the new icons again.
				buyUserHeadParent.repositionNow = true;
			}
		}
	}
			
	/// <summary>
	/// Fills the confirmation labels from the cached contact info in AllTempData.
	/// OnClickShowAddress calls this every time, so any values entered through OnClickSaveAddress
	/// are replaced by the cached ones when the panel is opened again.
	/// </summary>
	private void SetAddressInfo () {
		AddressPanelName.text = AllTempData.sInstance.tempTrueInfo.name;
		AddressPanelAddress.text = AllTempData.sInstance.tempTrueInfo.address;
		AddressPanelPhoneNumber.text = AllTempData.sInstance.tempTrueInfo.number;
	}

	/// <summary>
	/// Puts edited values into the display labels only; AllTempData is left unchanged.
	/// </summary>
	private void SetAddressInfo (string name,string address,string number) {
		AddressPanelName.text = name;
		AddressPanelAddress.text = address;
		AddressPanelPhoneNumber.text = number;
	}

	private void SetChangeAddressInfo () {
		AddressPanelChangeName.text = string.Empty;
		AddressPanelChangeAddress.text = string.Empty;
		AddressPanelChangePhoneNumber.text = string.Empty;
	}

	/// <summary>
	/// Builds the long detail images under widget2, stacking them downward from its top. Each image
	/// is centred at minus (height above it + half its own height). Example: heights 400 and 300
	/// place the images at y = -200 and y = -550. Images without a matching width and height entry
	/// are created but not sized, positioned or loaded, and they add nothing to the offset.
	/// </summary>
	private void SetDetailInfo () {
		if (theScrollView != null) {
			int nowHeight = 0;
			for(int i = 0;i<tempStoreItemInfo.imageList.Count;i++){
				GameObject newTexGo = CoroutineProvider.sInstance.CreateObj(DetailPrefab,widget2,i.ToString());
				if(i < tempStoreItemInfo.imageWList.Count && i < tempStoreItemInfo.imageHList.Count){
					newTexGo.transform.SetPositionY( - (nowHeight + tempStoreItemInfo.imageHList[i] / 2));
					UITexture newTex = newTexGo.GetComponent<UITexture>();
					if(newTex != null){
						newTex.width = tempStoreItemInfo.imageWList[i];
						newTex.height = tempStoreItemInfo.imageHList[i];
					}
					ToolScript.AddTextureToDownloadList(newTex,tempStoreItemInfo.imageList[i],
					                                    DownloadImageType.Thumbnail,false,null,null);
					nowHeight += tempStoreItemInfo.imageHList[i];
				}
				// The click handler is bound by its method name, so renaming ShowOrHideInfoPanel
				// would silently break tapping the images.
				EventDelegate tempEvent = new EventDelegate(this,"ShowOrHideInfoPanel");
				newTexGo.GetComponent<UIEventTrigger>().onClick.Add(tempEvent);
			}
		}
	}

	public void OnClickBack () {
		WindowManager.sInstance.HideFish ();
		WindowManager.sInstance.GoToLastState ();
	}

	public void OnClickShare () {

	}

	/// <summary>
	/// Tapping a detail image toggles the info panel, so the images can be viewed without the
	/// overlay.
	/// </summary>
	public void ShowOrHideInfoPanel () {
		if (InfoPanel.activeSelf) {
			ToolScript.DisActiveObj(InfoPanel);
		} else {
			ToolScript.ActiveObj(InfoPanel);
		}
	}

	/// <summary>
	/// Opens the chooser with a clean slate: all row buttons are cleared, every choice is emptied
	/// and the quantity goes back to 1. The following OnClickSubBuyNumber leaves 1 unchanged and
	/// only refreshes the label and button sprites.
	/// </summary>
	public void OnClickShowGoodsType () {
		if (tempStoreItemInfo != null && tempStoreItemInfo.nowState != "3") {
			ToolScript.DisActiveObj(AddressPanel);
			ToolScript.ActiveObj(ChoosePanel);
			choosePanelTypeScrollView.ResetPosition();
			for(int i = 0;i<chooseTypeObjList.Count;i++){
				chooseTypeObjList[i].GetComponent<ChooseTypeController>().ResetAllButton();
			}
			for(int q = 0;q<chooseTypeList.Count;q++){
				chooseTypeList[q] = string.Empty;
			}
			myBuyNumber = 1;

			choosePanelNumberChooseLabel.text = myBuyNumber.ToString();
			OnClickSubBuyNumber();
		}
	}

	/// <summary>
	/// Runs the checks in order, and a later failure replaces the earlier error code. The priority
	/// is therefore: no stock ("3"), then over the limit ("2"), then bad quantity ("1"), then a
	/// missing option ("0"). Example: a missing option while stock is "0" shows the no-stock
	/// message.
	/// </summary>
	public void OnClickShowAddress () {
		bool canBuy = true;
		string whatEorr = "0";
		for (int i = 0; i < chooseTypeList.Count;i++){
			if(string.IsNullOrEmpty(chooseTypeList[i])){
				canBuy = false;
				whatEorr = "0";
				break;
			}
		}
		if(myBuyNumber <= 0){
			canBuy = false;
			whatEorr = "1";
		}
		// When GetTopLineValue is 0, such as when the personal limit is used up, every quantity
		// fails here.
		if(myBuyNumber > GetTopLineValue()){
			canBuy = false;
			whatEorr = "2";
		}
		// Stock is compared as the text "0", so only that exact string counts as out of stock.
		if(tempStoreItemInfo.surplusNumber == "0"){
			canBuy = false;
			whatEorr = "3";
		}
		if (canBuy) {
			SetAddressInfo();
			ToolScript.ActiveObj(SureWindow);
			ToolScript.DisActiveObj(ChangeWindow);
			ToolScript.ActiveObj(AddressPanel);
			ToolScript.DisActiveObj(ChoosePanel);
		} else {
			ToolScript.ActiveObj(choosePanelErrorTip);
			switch(whatEorr){
			case "0":
				choosePanelErrorTipLabel.text = "请正确选择类型";
				break;
			case "1":
				choosePanelErrorTipLabel.text = "请正确选择数量";
				break;
			case "2":
				choosePanelErrorTipLabel.text = "已超出购买限制";
				break;
			case "3":
				choosePanelErrorTipLabel.text = "暂时无货";
				break;
			default:
				choosePanelErrorTipLabel.text = "请正确选择类型及数量";
				break;
			}
		}
	}

	/// <summary>
	/// Clears both the display labels and the input fields and hides the three validation icons,
	/// then swaps the confirmation view for the edit view.
	/// </summary>
	public void OnClickChangeAddress () {
		SetChangeAddressInfo();
		AddressPanelChangeName.text = string.Empty;
		AddressPanelChangeAddress.text = string.Empty;
		AddressPanelChangePhoneNumber.text = string.Empty;

		AddressPanelChangeNameInput.value = string.Empty;
		AddressPanelChangeAddressInput.value = string.Empty;
		AddressPanelChangePhoneNumberInput.value = string.Empty;

		List<GameObject> goTemp = new List<GameObject>();
		goTemp.Add(AddressPanelMiddleTipName.gameObject);
		goTemp.Add(AddressPanelMiddleTipAddress.gameObject);
		goTemp.Add(AddressPanelMiddleTipPhoneNumber.gameObject);
		ToolScript.DisActiveObj(goTemp);
		ToolScript.DisActiveObj(SureWindow);
		ToolScript.ActiveObj(ChangeWindow);
	}

	/// <summary>
	/// Validation reads the labels, not the UIInput values. The name and address only need to be
	/// non-empty; the phone is checked by ToolScript.IsPhoneNum. Each icon shows ok or error, but
	/// the icons are made visible only when at least one field fails.
	/// </summary>
	public void OnClickSaveAddress () {
		bool good = true;
		if (string.IsNullOrEmpty(AddressPanelChangeName.text)) {
			AddressPanelMiddleTipName.spriteName = "icon_error";
			good = false;
		} else {
			AddressPanelMiddleTipName.spriteName = "icon_ok";
		}
		if (string.IsNullOrEmpty(AddressPanelChangeAddress.text)) {
			AddressPanelMiddleTipAddress.spriteName = "icon_error";
			good = false;
		} else {
			AddressPanelMiddleTipAddress.spriteName = "icon_ok";
		}
		if (!ToolScript.IsPhoneNum(AddressPanelChangePhoneNumber.text)) {
			AddressPanelMiddleTipPhoneNumber.spriteName = "icon_error";
			good = false;
		} else {
			AddressPanelMiddleTipPhoneNumber.spriteName = "icon_ok";
		}

		if (good) {
			SetAddressInfo(AddressPanelChangeName.text,AddressPanelChangeAddress.text,
			               AddressPanelChangePhoneNumber.text);
			ToolScript.ActiveObj(SureWindow);
			ToolScript.DisActiveObj(ChangeWindow);
		} else {
			List<GameObject> goTemp = new List<GameObject>();
			goTemp.Add(AddressPanelMiddleTipName.gameObject);
			goTemp.Add(AddressPanelMiddleTipAddress.gameObject);
			goTemp.Add(AddressPanelMiddleTipPhoneNumber.gameObject);
			ToolScript.ActiveObj(goTemp);
		}
	}

	public void OnClickToPay () {
		// Payment is silently skipped when any of the three address labels is empty.
		if (string.IsNullOrEmpty (AddressPanelName.text)
		    || string.IsNullOrEmpty (AddressPanelAddress.text)
		    || string.IsNullOrEmpty (AddressPanelPhoneNumber.text)) {
			return;
		}

		string chooseType = string.Empty;
		bool good = true;
		// Joins the chosen options with ";" in row order. Each option comes from OnClickTypeItem
		// as "rowTitle:cellName", giving for example "A:x;B:y". The loop stops at the first empty
		// choice, and that choice blocks the purchase.
		for (int i = 0; i < chooseTypeList.Count; i++) {
			if(i == 0){
				chooseType += chooseTypeList[i];
			}else{
				chooseType = chooseType + ";"+ chooseTypeList[i];
			}
			if(string.IsNullOrEmpty(chooseTypeList[i])){
				good = false;
				break;
			}
		}

		if (tempStoreItemInfo != null && good && tempStoreItemInfo.nowState != "3") {
			// A new StorePayInfo replaces any earlier one. It carries the item id, the options,
			// the quantity as text and the delivery details. ShowTip receives BuyFinishCallback to
			// report the outcome.
			StoreManager.tempStorePayInfo = new StorePayInfo();
			StoreManager.tempStorePayInfo.gdid = tempStoreItemInfo.id;
			StoreManager.tempStorePayInfo.kd = chooseType;
			StoreManager.tempStorePayInfo.num = myBuyNumber.ToString();
			StoreManager.tempStorePayInfo.na = AddressPanelName.text;
			StoreManager.tempStorePayInfo.addr = AddressPanelAddress.text;
			StoreManager.tempStorePayInfo.ph = AddressPanelPhoneNumber.text;
			WindowManager.sInstance.ShowTip(tempStoreItemInfo,BuyFinishCallback);
		}
	}

	public void OnClickHide () {
		ToolScript.DisActiveObj (AddressPanel);
		ToolScript.DisActiveObj (ChoosePanel);
	}

	/// <summary>
	/// The clicked cell finds its row and its cell through parent components. The row's buttons are
	/// reset before the clicked cell is marked, so each row has one visible choice.
	/// </summary>
	public void OnClickTypeItem (GameObject go) {
		ChooseTypeController cont0 = go.GetComponentInParent<ChooseTypeController>();
		ChooseTypeCellController cont1 = go.GetComponentInParent<ChooseTypeCellController>();
		if (cont0 != null) {
			cont0.ResetAllButton();
		}

		if (cont1 != null) {
			cont1.SetChoose();
		}
		// The row index comes from the row object's name. Indexes outside chooseTypeList are
		// ignored, and the stored choice is "rowTitle:cellName".
		int index = ToolScript.GetImageWOrH(cont0.gameObject.name,0);
		if (index >= 0 && index < chooseTypeList.Count) {
			chooseTypeList[index] = cont0.titleLabel.text + ":" + cont1.gameObject.name;
		}
	}

	/// <summary>
	/// Steps the quantity up by one until it reaches GetTopLineValue. If the cap is 0 or less, the
	/// quantity is forced to 1. Example: with a cap of 3, taps go 1 → 2 → 3 → 3.
	/// </summary>
	public void OnClickAddBuyNumber () {
		if (tempStoreItemInfo != null) {
			int maxNumber = GetTopLineValue();
			if(maxNumber <= 0){
				myBuyNumber = 1;
			}else {
				if(myBuyNumber >= maxNumber){
					myBuyNumber = maxNumber;
				}else{
					myBuyNumber ++;
				}
			}
			choosePanelNumberChooseLabel.text = myBuyNumber.ToString();
			SetBuyButton();
		}
	}

	/// <summary>
	/// Steps the quantity down and never goes below 1.
	/// </summary>
	public void OnClickSubBuyNumber () {
		if (tempStoreItemInfo != null) {
			if(myBuyNumber <= 1){
				myBuyNumber = 1;
			}else{
				myBuyNumber --;
			}
			choosePanelNumberChooseLabel.text = myBuyNumber.ToString();
			SetBuyButton();
		}
	}

	/// <summary>
	/// Picks the button sprites from the current quantity. Subtract shows its disabled look at 1 or
	/// less, and add shows its disabled look once the cap is reached, including when the cap is 0.
	/// The colour is the same grey in every case.
	/// </summary>
	private void SetBuyButton () {
		if (tempStoreItemInfo != null) {
			if(myBuyNumber <= 1){
				choosePanelSubButton.spriteName = "store_button_minus1";
				choosePanelSubButton.color = new Color32 (137,137,137,255);
			}else{
				choosePanelSubButton.spriteName = "store_button_minus2";
				choosePanelSubButton.color = new Color32 (137,137,137,255);
			}

			int maxNumber = GetTopLineValue();
			if(myBuyNumber >= maxNumber){
				choosePanelAddButton.spriteName = "store_button_minus3";
				choosePanelAddButton.color = new Color32 (137,137,137,255);
			}else{
				choosePanelAddButton.spriteName = "store_button_add";
				choosePanelAddButton.color = new Color32 (137,137,137,255);
			}
		}
	}

	/// <summary>
	/// Reached from outside this class, such as by the detail request started in FirstLogin. The
	/// item is taken from StoreManager.storeInfoDic and the whole UI is built only when the key is
	/// present; the loading indicator is hidden either way.
	/// </summary>
	public void GetItemDetailSuccess () {
		if (StoreManager.storeInfoDic.ContainsKey (nowShowStoryItemInfoId)) {
			tempStoreItemInfo = StoreManager.storeInfoDic [nowShowStoryItemInfoId];
			SetUI ();
		}
		WindowManager.sInstance.HideFish();
	}

	public void GetItemDetailFail () {
		WindowManager.sInstance.ShowTip (TipManagerState.WMS_Center, TipImageType.error);
        WindowManager.sInstance.HideFish();
    }

	/// <summary>
	/// Partial refresh result. It only checks that the key exists, then redraws prices, stock and
	/// buyers from tempStoreItemInfo as currently held; the option rows are not rebuilt.
	/// </summary>
	public void GetSomeItemDetailSuccess () {
		if (StoreManager.storeInfoDic.ContainsKey (nowShowStoryItemInfoId)) {
			RefreshSomeUI();
		}
	}

	public void GetSomeItemDetailFail () {
        WindowManager.sInstance.HideFish();
    }

	/// <summary>
	/// Runs once per drag. After the first switch widget2's parent is the scroll view, so the check
	/// blocks it from running again. Example: with content height 3000 the threshold is (3000 −
	/// 1136) / 2 = 932; past it, widget2 is moved under the scroll view at y = −(3000 − 568) =
	/// −2432.
	/// </summary>
	public void OnDragFinished () {
		if(theScrollView != null && widget2.parent != theScrollView.transform){
			float mathFloat = theScrollView.bounds.size.y - 1136f;
			mathFloat *= 0.5f;
			
			if(theScrollView.transform.localPosition.y > mathFloat){
				widget2.parent = theScrollView.transform;
				widget2.SetPositionXY(0 , -(theScrollView.bounds.size.y - 568));

				/*UI变化后，正式执行下拉详情改变*/
				if(detailTexList.Count == 0){
					SetDetailInfo();
				}
				StartCoroutine(MakeDetailMove(theScrollView.bounds.size.y));
			}
		}
	}

	/// <summary>
	/// Stops the current drag momentum and spring. It then waits two frame ends so the re-parented
	/// widget2 is in place, and then springs the panel to the old content height with strength 8.
	/// </summary>
	IEnumerator MakeDetailMove (float value) {
		if (theScrollView != null) {
			//震荡弹簧效果
			theScrollView.currentMomentum = Vector3.zero;
			theScrollView.DisableSpring ();
			yield return new WaitForEndOfFrame ();
			yield return new WaitForEndOfFrame ();
			SpringPanel.Begin (theScrollView.gameObject,
			                   new Vector3 (0f, value, 0f), 8f);
		}
	}

	/// <summary>
	/// Only result "0" is treated as success. It closes the overlays, resets the refresh timer and
	/// asks for an immediate partial refresh so stock and buyers update.
	/// </summary>
	public void BuyFinishCallback (string result) {
		if (result == "0") {
			OnClickHide();

			if (this.gameObject != null && this.gameObject.activeSelf && tempStoreItemInfo != null) {
				/*刷新单项详情*/
				nowTime = 0f;
				GetServerDataControler.GDC.GetStoreItemSomeInfoList(this.gameObject,tempStoreItemInfo.id,
				                                                    null,null);
			}
		}
	}

	/// <summary>
	/// Called after GetMyTrueInfo has filled AllTempData, so the cached contact info can be copied
	/// into the address labels.
	/// </summary>
	public void GetInfoSuccess () {
		SetAddressInfo ();
	}

	public void GetInfoFail () {
	}
}
