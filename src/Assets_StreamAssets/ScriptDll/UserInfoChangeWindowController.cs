using System.Collections.Generic;
using System.Collections;
using UnityEngine;

/// <summary>
/// Window for editing the user's name, head image (static or animated), frame and title. Each value
/// is kept as an old copy and a Now copy, and SaveInfo sends the Now values.
/// </summary>
public class UserInfoChangeWindowController : MonoBehaviour {
	//0 不修改 1 修改邮箱 2 修改手机号 3 修改密码 4动态头像框 5 相框 6 称号 7头像框
	private string currentScrollState = "4";
	//旧数据
	private string oldName;
	private string oldHeadUrl;
	private string oldKind;
	/// <summary>
	/// Empty means no animated head. SaveInfo compares this against NowDynamicHeadID.
	/// </summary>
	private string oldDynamicHeadID = string.Empty;
	private string oldOutFrame = string.Empty;
	//新数据
	private string NowName = string.Empty;
	private string NowKind = string.Empty;
	private string NowHeadUrl = string.Empty;
	private string NowDynamicHeadID = string.Empty;
	private string NowOutFrame = string.Empty;
	//所有数据

	private List<ChangeUserBaseInfoHeadInfo> OwnAllAnimationHeadList = new List<ChangeUserBaseInfoHeadInfo>(); 
	private List<ChangeUserBaseInfoHeadInfo> OwnFrameList = new List<ChangeUserBaseInfoHeadInfo>(); 
	private List<ChangeUserBaseInfoKindInfo> OwnuserTitleList = new List<ChangeUserBaseInfoKindInfo>(); 

	private List<ChangeUserBaseInfoKindInfo> AlllvNameList;


	public UITexture currentframe;
	public UITexture currentHeadTexture;
	public UIInput mainNameInput;

	public UIGrid mGrid;
	public List<GameObject> BtnChangeScroll;

	public UserInfoHeadImg userheadImg;
	public UserChangeTitleItem userTitle;

	public UISprite Selected;

	GameObject ItemBuyObj;//购买选中的按钮对象

	//控制切换频率
	public bool CanChangeScroll = true;
	/// <summary>
	/// Owned items in owned-list order. GetInfoSuccess indexes it with the same i as the owned
	/// list, so both must be built in one pass.
	/// </summary>
	private List<GameObject> ScrollObjList = new List<GameObject>();
	private List<GameObject> ScrollObjListNotOwn = new List<GameObject>();
	/// <summary>
	/// The first tab-switch lock lasts 1 second. Each lock after that lasts 0.5 seconds, unless the
	/// animated-head tab sets it back to 1.
	/// </summary>
	private float waitTime = 1f;

	void Start () {

		// Same grid layout that ChooseScroll applies for tab "4", which is the starting tab.
		mGrid.maxPerLine = 3;
		mGrid.cellWidth = 190f;
		mGrid.cellHeight = 230f;
		Extend.SetPositionX(mGrid.transform, -185f);
		Extend.SetPositionY(mGrid.transform, -80f);

        CoroutineProvider.sInstance.theBack = new WindowManager.CallBack(GoBack);
        //设置按钮默认初始状态
		//innit scroll buttons
		for(int i = 0; i < BtnChangeScroll.Count; i++){
		UIEventListener.Get(BtnChangeScroll[i]).onClick = ChooseScroll;
		BtnChangeScroll[i].GetComponent<UISprite>().spriteName = "grxx_bqwxzzt";
		BtnChangeScroll[i].GetComponent<UISprite>().depth = 19;
		BtnChangeScroll[i].GetComponent<UISprite>().MakePixelPerfect();
		BtnChangeScroll[i].GetComponentInChildren<UILabel>().fontSize = 20;
		}
		// The first button is shown as selected because the window opens on state "4".
		BtnChangeScroll[0].GetComponent<UISprite>().spriteName = "grxx_bqxzzt";
		BtnChangeScroll[0].GetComponent<UISprite>().depth = 21;
		BtnChangeScroll[0].GetComponent<UISprite>().MakePixelPerfect();
		BtnChangeScroll[0].GetComponentInChildren<UILabel>().fontSize = 24;
		StartCoroutine(SSetUserInfo());
	}

	IEnumerator SSetUserInfo(){
		yield return new WaitForSeconds(0.5f);
		GetServerDataControler.GDC.GetIOwnHeadInfoList(gameObject, "4");

		//获取基本信息和头像信息
		oldName = MyUserInfoManager.sInstance.otherName;
		oldHeadUrl = MyUserInfoManager.sInstance.headUrl;
		// Seeded with the current URL so that saving without changes sees no head change.
		NowHeadUrl = MyUserInfoManager.sInstance.headUrl;
		oldKind = MyUserInfoManager.sInstance.userKind;
		NowKind = MyUserInfoManager.sInstance.userKind;

		ChangeUserBaseInfoHeadInfo tempFrameInfo = ChangeUserBaseInfoManager.GetConfigFrame(MyUserInfoManager.sInstance.outFrameId);
		ChangeUserBaseInfoHeadInfo tempChangeUserBaseInfoHeadInfo = ChangeUserBaseInfoManager.GetConfigAnimationHead(MyUserInfoManager.sInstance.animationHeadId);

		//如果有动态头像
		if(tempChangeUserBaseInfoHeadInfo != null){
			ToolScript.AddTextureToDownloadList(currentHeadTexture.gameObject.GetComponent<AnimationHeadController>(),tempChangeUserBaseInfoHeadInfo, string.Empty);
			oldDynamicHeadID = tempChangeUserBaseInfoHeadInfo.id;
			NowDynamicHeadID = tempChangeUserBaseInfoHeadInfo.id;
		}else{
			ToolScript.AddTextureToDownloadList(currentHeadTexture,oldHeadUrl,DownloadImageType.HeadImage,false);
		}

		if(tempFrameInfo != null){
			ToolScript.AddTextureToDownloadList(currentframe,tempFrameInfo.url,DownloadImageType.frame,false);
			oldOutFrame = tempFrameInfo.id;
			NowOutFrame = tempFrameInfo.id;
		}


		mainNameInput.value = oldName;
	}

	public void GetInfoFail(){
		WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center,TipImageType.error);
	}

	/// <summary>
	/// Builds the grid for the current tab. Owned entries come first, then unowned ones that are
	/// marked normalShow.
	/// </summary>
	public void GetInfoSuccess(){
		if(currentScrollState == "4"){
			//获取动态自己拥有的头像加入到一个列表里面 [有的在前 没有的在后]
			for(int i = 0; i < ChangeUserBaseInfoManager.configAnimationHeadList.Count; i++){
				if(MyUserInfoManager.sInstance.myOwnAnimationHeadIdList.Contains(ChangeUserBaseInfoManager.configAnimationHeadList[i].id)){
					OwnAllAnimationHeadList.Add(ChangeUserBaseInfoManager.configAnimationHeadList[i]);
				}	
			}
			
			// Items are created in owned-list order, so ScrollObjList[i] matches
			// OwnAllAnimationHeadList[i].
			for(int i = 0; i < OwnAllAnimationHeadList.Count; i++){
				CreatImgItem(i);
			}

			for(int i = OwnAllAnimationHeadList.Count -1; i >=0; i--){
				//设置图片
				if(OwnAllAnimationHeadList[i] != null){
					ScrollObjList[i].GetComponent<UserInfoHeadImg>().SetDynamicImage(OwnAllAnimationHeadList[i]);
					//设置选中框
					if(OwnAllAnimationHeadList[i].id.Equals(NowDynamicHeadID)){
						SetSelecetedIcon(ScrollObjList[i], new Vector3(60f, 83f, 0f));
						ScrollObjList[i].GetComponent<UserInfoHeadImg>().PlayMultiples();
					}
				}
			}

			// One not-owned slot is created per unowned config entry marked normalShow.
			for(int i = 0; i < ChangeUserBaseInfoManager.configAnimationHeadList.Count; i++){
				if(!OwnAllAnimationHeadList.Contains(ChangeUserBaseInfoManager.configAnimationHeadList[i]) && ChangeUserBaseInfoManager.configAnimationHeadList[i].normalShow){
					CreatImgItem(i, true);
				}
			}
			
			int nindex = 0;
			// Slots are filled walking the config list from the end, so the first not-owned slot
			// shows the last matching entry. The nindex check keeps the index within the slots
			// created above.
			for(int i = ChangeUserBaseInfoManager.configAnimationHeadList.Count - 1; i >= 0; i--){
				if(!OwnAllAnimationHeadList.Contains(ChangeUserBaseInfoManager.configAnimationHeadList[i]) && ChangeUserBaseInfoManager.configAnimationHeadList[i].normalShow && nindex < ScrollObjListNotOwn.Count){
					// Priced items keep the BuyItem click from CreatImgItem. Free unowned ones get
					// ChooseHeadImg, so they can be picked without buying.
					if(ChangeUserBaseInfoManager.configAnimationHeadList[i].needMoney > 0 || ChangeUserBaseInfoManager.configAnimationHeadList[i].needTicket > 0){
						ScrollObjListNotOwn[nindex].GetComponent<UserInfoHeadImg>().SetDynamicImage( ChangeUserBaseInfoManager.configAnimationHeadList[i], true);
					}else{
						ScrollObjListNotOwn[nindex].GetComponent<UserInfoHeadImg>().SetDynamicImage( ChangeUserBaseInfoManager.configAnimationHeadList[i], false);
						UIEventListener.Get(ScrollObjListNotOwn[nindex]).onClick = ChooseHeadImg;
					}
					nindex++;
				}
				
			}
			
			mGrid.Reposition();
		}else if(currentScrollState == "7"){
			//已有头像进入主页面
			for(int i = 0; i < ChangeUserBaseInfoManager.headList.Count; i++){
				CreatImgItem(i);
			}

			// ScrollObjList was cleared by ChooseScroll, so its count equals headList's count.
			// Selection was already marked by URL in CreatImgItem.
			for(int i = ScrollObjList.Count -1; i >=0; i--){
				if(ChangeUserBaseInfoManager.headList[i] != null){
					ScrollObjList[i].GetComponent<UserInfoHeadImg>().SetHeadImgInfo(ChangeUserBaseInfoManager.headList[i]);
				}
				
			}
			mGrid.Reposition();
		}else if(currentScrollState == "5"){
			//获取动态自己拥有的相框加入到一个列表里面 [有的在前 没有的在后]
			for(int i = 0; i < ChangeUserBaseInfoManager.configFrameList.Count; i++){
				if(MyUserInfoManager.sInstance.myOwnFrameIdList.Contains(ChangeUserBaseInfoManager.configFrameList[i].id)){
					OwnFrameList.Add(ChangeUserBaseInfoManager.configFrameList[i]);
				}	
			}
			
			for(int i = 0; i < OwnFrameList.Count; i++){
				CreatImgItem(i);
			}

			for(int i = OwnFrameList.Count -1; i >=0; i--){
				//设置图片
				if(OwnFrameList[i] != null){
					//设置选中框
					if(OwnFrameList[i].id.Equals(NowOutFrame)){
						SetSelecetedIcon(ScrollObjList[i], new Vector3(60f, 83f, 0f));
					}
					ScrollObjList[i].GetComponent<UserInfoHeadImg>().SetOutFrameInfo(OwnFrameList[i]);
				}
				
			}

			for(int i = 0; i < ChangeUserBaseInfoManager.configFrameList.Count; i++){
				if(!OwnFrameList.Contains(ChangeUserBaseInfoManager.configFrameList[i]) && ChangeUserBaseInfoManager.configFrameList[i].normalShow){
					CreatImgItem(i, true);
				}
			}
			
			int nindex = 0;
			for(int i = ChangeUserBaseInfoManager.configFrameList.Count - 1; i >= 0; i--){
				if(!OwnFrameList.Contains(ChangeUserBaseInfoManager.configFrameList[i]) && ChangeUserBaseInfoManager.configFrameList[i].normalShow && nindex < ScrollObjListNotOwn.Count){
					if(ChangeUserBaseInfoManager.configFrameList[i].needMoney > 0 || ChangeUserBaseInfoManager.configFrameList[i].needTicket > 0){
						ScrollObjListNotOwn[nindex].GetComponent<UserInfoHeadImg>().SetOutFrameInfo( ChangeUserBaseInfoManager.configFrameList[i], true);
					}else{
						ScrollObjListNotOwn[nindex].GetComponent<UserInfoHeadImg>().SetOutFrameInfo( ChangeUserBaseInfoManager.configFrameList[i]);
						UIEventListener.Get(ScrollObjListNotOwn[nindex]).onClick = ChooseHeadImg;
					}
					nindex++;
				}
				
			}
			
			mGrid.Reposition();
			
		}else if(currentScrollState == "6"){
			// The title list is chosen by the user's type.
			AlllvNameList = ChangeUserBaseInfoManager.lvNameList[MyUserInfoManager.sInstance.userType];
			OwnuserTitleList = MyUserInfoManager.sInstance.GetUserKindNameList();
			for(int i = 0; i < AlllvNameList.Count; i++){
				CreatTitleItem(i);
				// The Use button is hidden by default. It is shown only for owned titles other
				// than "0".
				ScrollObjList[i].GetComponent<UserChangeTitleItem>().BtnUse.SetActive(false);
			}
			for(int i = 0; i < ScrollObjList.Count; i++){
				string tempTitle = ScrollObjList[i].GetComponent<UserChangeTitleItem>().GetTitleName();
				if(NowKind == tempTitle){
					// oldKind is aligned with the title actually displayed as selected.
					oldKind = tempTitle;
					SetSelecetedIcon(ScrollObjList[i], new Vector3(-240f, 60f, 0f));
				}
				if(MyUserInfoManager.sInstance.myOwnUserKind.Contains(tempTitle) && tempTitle!="0"){
					ScrollObjList[i].GetComponent<UserChangeTitleItem>().BtnUse.SetActive(true);
					UIEventListener.Get(ScrollObjList[i].GetComponent<UserChangeTitleItem>().BtnUse).onClick = ChangeTitle;
				}
			}
			mGrid.Reposition();
		}
	}

	//点击切换头像、相框、称号
	//按钮管理
	public void ChooseScroll(GameObject go){
		// Throttles tab switching until FixedUpdate releases the lock.
		if(!CanChangeScroll){
			return;
		}
		// The lock is taken before the same-tab checks below, so clicking the active tab also
		// starts a cooldown.
		CanChangeScroll = false;
		
		if(go.name == "BtnDynamicImage"){
			if(currentScrollState == "4") return;
			currentScrollState = "4";
			mGrid.maxPerLine = 3;
			mGrid.cellWidth = 190f;
			mGrid.cellHeight = 230f;
			Extend.SetPositionX(mGrid.transform, -185f);
			Extend.SetPositionY(mGrid.transform, -80f);
			waitTime = 1;
		}
		else if(go.name == "BtnPictureFrame"){
			if(currentScrollState == "5") return;
			currentScrollState = "5";
			mGrid.maxPerLine = 3;
			mGrid.cellWidth = 190f;
			mGrid.cellHeight = 230f;
			Extend.SetPositionX(mGrid.transform, -185f);
			Extend.SetPositionY(mGrid.transform, -80f);
		}
		else if(go.name == "BtnTitle"){
			if(currentScrollState == "6") return;
			currentScrollState = "6";
			mGrid.maxPerLine = 1;
			mGrid.cellWidth = 560f;
			mGrid.cellHeight = 170f;
			Extend.SetPositionX(mGrid.transform, 0f);
			Extend.SetPositionY(mGrid.transform, -40f);
		}
		else if(go.name == "BtnImage"){
			if(currentScrollState == "7") return;
			currentScrollState = "7";
			mGrid.maxPerLine = 3;
			mGrid.cellWidth = 190f;
			mGrid.cellHeight = 200f;
			Extend.SetPositionX(mGrid.transform, -195f);
			Extend.SetPositionY(mGrid.transform, -60f);
		}

		// Parks the Selected marker on this window, off screen, so it is not a child of the list
		// items about to be removed.
		SetSelecetedIcon(gameObject, new Vector3(-1000f, -100f, 0f));
		//删除之前界面上的列表
		ToolScript.DestoryGameobjectList(ScrollObjList);
		ScrollObjList.Clear();
		ToolScript.DestoryGameobjectList(ScrollObjListNotOwn);
		ScrollObjListNotOwn.Clear();

		// These lists are appended to in GetInfoSuccess. Without clearing, entries would repeat on
		// every revisit.
		OwnAllAnimationHeadList.Clear();
		OwnFrameList.Clear();
		OwnuserTitleList.Clear();
		for(int i = 0; i < BtnChangeScroll.Count; i++){
			BtnChangeScroll[i].GetComponent<UISprite>().spriteName = "grxx_bqwxzzt";
			BtnChangeScroll[i].GetComponent<UISprite>().depth = 19;
			BtnChangeScroll[i].GetComponent<UISprite>().MakePixelPerfect();
			BtnChangeScroll[i].GetComponentInChildren<UILabel>().fontSize = 20;
		}
		go.GetComponent<UISprite>().spriteName = "grxx_bqxzzt";
		go.GetComponent<UISprite>().MakePixelPerfect();
		go.GetComponent<UISprite>().depth = 21;
		go.GetComponentInChildren<UILabel>().fontSize = 24;
		// Resets scroll position and clip offset so the new list starts at the top.
		Extend.SetPositionY(mGrid.transform.parent.GetComponent<UIScrollView>().transform,0);
		mGrid.transform.parent.GetComponent<UIPanel>().clipOffset = Vector2.zero;
		// The new tab's data is requested only when the grid has no children left.
		if(mGrid.GetChildList().Count > 0) return;
		GetServerDataControler.GDC.GetIOwnHeadInfoList(gameObject, currentScrollState);
		
	}

	public void ChangeTitle(GameObject go){
		// go is the Use button, and its parent is the title row.
		NowKind = go.transform.parent.GetComponent<UserChangeTitleItem>().GetTitleName();

		SetSelecetedIcon(go.transform.parent.gameObject, new Vector3(-240f, 60f, 0f));
	}
	//修改昵称输入框
	public void OnInputChange(){
		// An emptied name box is restored to the last saved name.
		if(mainNameInput.value.Equals(string.Empty)){
			mainNameInput.value = oldName;
		}
	}
	public void CreatTitleItem(int index){
		UserChangeTitleItem tempUserChangeTitleItem = Instantiate(userTitle) as UserChangeTitleItem;
		tempUserChangeTitleItem.transform.parent = mGrid.transform;
		tempUserChangeTitleItem.transform.localPosition = Vector3.zero;
		tempUserChangeTitleItem.transform.localScale = Vector3.one;
		tempUserChangeTitleItem.transform.localRotation = Quaternion.identity;
		// AlllvNameList must already be assigned, and index must be inside it.
		tempUserChangeTitleItem.SetTitleInfo(AlllvNameList[index]);
		ScrollObjList.Add(tempUserChangeTitleItem.gameObject);
	}
	//创建头像相框预制件
	public void CreatImgItem(int index,bool isNotOwn = false){
		
        UserInfoHeadImg tempUserInfoHeadImg = Instantiate(userheadImg) as UserInfoHeadImg;
		tempUserInfoHeadImg.transform.parent = mGrid.transform;
		tempUserInfoHeadImg.transform.localPosition = Vector3.zero;
		tempUserInfoHeadImg.transform.localScale = Vector3.one;
		tempUserInfoHeadImg.transform.localRotation = Quaternion.identity;
		// Default click is select. Not-owned items switch to BuyItem below.
		UIEventListener.Get(tempUserInfoHeadImg.gameObject).onClick = ChooseHeadImg;
		tempUserInfoHeadImg.transform.name = index.ToString();
		// Only the static tab marks selection here, by URL. The state check runs first, so
		// headList is indexed only on tab "7".
		if(currentScrollState == "7" && !NowHeadUrl.Equals(string.Empty) && NowHeadUrl.Equals(ChangeUserBaseInfoManager.headList[index].url)){
			SetSelecetedIcon(tempUserInfoHeadImg.gameObject, new Vector3(60f, 83f, 0f));
		}
		if(isNotOwn){
			ScrollObjListNotOwn.Add(tempUserInfoHeadImg.gameObject);
			UIEventListener.Get(tempUserInfoHeadImg.gameObject).onClick = BuyItem;
		}else{
			ScrollObjList.Add(tempUserInfoHeadImg.gameObject);
		}
	}
	//购买头像相框
	public void BuyItem(GameObject go){
		// Visitors get a login tip instead of a purchase.
		if(AllTempData.sInstance.isVisitor){
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_VistorLogin);
			return;
		}

		// Remembered so BuyFinishCallback knows which slot was bought.
		ItemBuyObj = go;
		
		WindowManager.sInstance.ShowTip(go.GetComponent<UserInfoHeadImg>().Getinfo(), BuyFinishCallback);
	}

	public void BuyFinishCallback(string msg){
		// Only "0" unlocks the slot. Reapplying the info without the price flag hides the price,
		// and the click switches to select.
		if(msg == "0"){
			//摄制为可选中
			if(currentScrollState == "4"){
				ItemBuyObj.GetComponent<UserInfoHeadImg>().SetDynamicImage(ItemBuyObj.GetComponent<UserInfoHeadImg>().Getinfo());
				UIEventListener.Get(ItemBuyObj).onClick = ChooseHeadImg;
			}
			else if(currentScrollState == "5"){
				ItemBuyObj.GetComponent<UserInfoHeadImg>().SetOutFrameInfo(ItemBuyObj.GetComponent<UserInfoHeadImg>().Getinfo());
				UIEventListener.Get(ItemBuyObj).onClick = ChooseHeadImg;
			}
		}
	}

	//点击更换头像或者相框
	public void ChooseHeadImg(GameObject go){

		ChangeUserBaseInfoHeadInfo tempInfo =  go.GetComponent<UserInfoHeadImg>().Getinfo();

		if(currentScrollState == "4"){
			//动态头像需要后台图片索引
			currentHeadTexture.GetComponent<AnimationHeadController>().StopPlay();
			if(tempInfo != null){
				ToolScript.AddTextureToDownloadList(currentHeadTexture.gameObject.GetComponent<AnimationHeadController>(),tempInfo);
			}
			//旧头像单纯暂停播放
			if(Selected.transform.parent.GetComponent<UserInfoHeadImg>() != null){
				Selected.transform.parent.GetComponent<UserInfoHeadImg>().headImg.GetComponent<AnimationHeadController>().PlaySingle();
			}
			//新头像暂停加播放
			go.GetComponent<UserInfoHeadImg>().headImg.GetComponent<AnimationHeadController>().PlayMultiple();
			// Cleared for an animated head. SaveInfo then falls back to oldHeadUrl so a URL is
			// still sent.
			NowHeadUrl = string.Empty;
			NowDynamicHeadID = tempInfo.id;
			//显示选中状态
			SetSelecetedIcon(go, new Vector3(60f, 83f, 0f));
		}else if(currentScrollState == "7"){
			//静态
			NowHeadUrl = go.GetComponent<UserInfoHeadImg>().Getinfo().url;
			// Clears the animated ID so the static URL takes effect.
			NowDynamicHeadID = string.Empty;
			currentHeadTexture.GetComponent<AnimationHeadController>().StopPlay();
			ToolScript.AddTextureToDownloadList(currentHeadTexture,NowHeadUrl,DownloadImageType.headBase,false);
			//显示选中状态
			SetSelecetedIcon(go, new Vector3(60f, 83f, 0f));
		}else if(currentScrollState == "5"){
			if(tempInfo != null){
				ToolScript.AddTextureToDownloadList(currentframe,tempInfo.url,DownloadImageType.frame,false);
			}
			
			NowOutFrame = tempInfo.id;
			
			//显示选中状态
			SetSelecetedIcon(go, new Vector3(60f, 83f, 0f));
		}
		
	}

	public void SaveInfo(){
		// "1" marks a head change. Example: no animated head before, X chosen now → the URL stays
		// old, but "X" differs from "" → "1".
		string tempUpdateHead = "0";

		//如果为空使用之前数据
		if(NowHeadUrl.Equals(string.Empty)){
			NowHeadUrl = oldHeadUrl;
		}

		if(NowHeadUrl != oldHeadUrl || !NowDynamicHeadID.Equals(oldDynamicHeadID)){
			tempUpdateHead = "1";
			oldHeadUrl = NowHeadUrl;
		}
		
		NowName = mainNameInput.value;
		//判断是否为空
		if(NowName.Equals(string.Empty)){
			NowName = oldName;
			mainNameInput.value = oldName;
		}
		GetServerDataControler.GDC.ChangeMyNameAndHeadUrl(gameObject,
		                                                  NowName, 
		                                                  NowHeadUrl, 
		                                                  tempUpdateHead, 
		                                                  NowKind, 
		                                                  NowDynamicHeadID, 
		                                                  NowOutFrame);
	}


	public void ChangeUserTitle(){
		NowKind = string.Empty;
	}
	public void ChangeFail(){
		WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center,new List<string>(){"保存失败，请正确填写"});
	}
	public void ChangeSuccess(){

		//信息赋值
		MyUserInfoManager.sInstance.animationHeadId = NowDynamicHeadID;
		MyUserInfoManager.sInstance.headUrl = NowHeadUrl;
		
		// With an animated head, the stored headUrl becomes that animation's single-frame image.
		if(!NowDynamicHeadID.Equals(string.Empty)){
			MyUserInfoManager.sInstance.headUrl = ChangeUserBaseInfoManager.GetConfigAnimationHead(NowDynamicHeadID).singleHeadUrl;
		}
			
		MyUserInfoManager.sInstance.otherName = NowName;
		MyUserInfoManager.sInstance.outFrameId = NowOutFrame;
		MyUserInfoManager.sInstance.userKind = NowKind;
		// Later saves compare against what was just saved.
		oldName = NowName;
		oldHeadUrl = NowHeadUrl;
		oldKind = NowKind;
		WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center,TipImageType.saveSuccess);
	}
	
	public void GoBack(){
		WindowManager.sInstance.GoToLastState();
	}
	//选中状态的修改
	public void SetSelecetedIcon(GameObject go, Vector3 ve){
		// Disabling before reparenting and enabling after lets the widget pick up its new parent's
		// panel.
		Selected.enabled = false;
		Selected.transform.parent = go.transform;
		Selected.transform.localPosition = ve;
		Selected.transform.localScale = Vector3.one;
		Selected.transform.localRotation = Quaternion.identity;
		Selected.enabled = true;
	}

	void FixedUpdate(){
		if(!CanChangeScroll){
			// In FixedUpdate, Time.deltaTime gives the fixed step.
			waitTime -= Time.deltaTime;
			if(waitTime <= 0){
				waitTime = 0.5f;
				CanChangeScroll = true;
			}
		}
	}
}
