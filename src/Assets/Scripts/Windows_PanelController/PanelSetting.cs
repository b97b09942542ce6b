/*
 * Runs the settings page. It shows a folder size after a delay, shows the version, and enables one
 * of three bottom layouts depending on nowCheck or visitor status. It also handles invite-code
 * entry and its result handlers, image cache cleaning, account switching, and quitting. The three
 * size labels always copy fileSize.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PanelSetting : MonoBehaviour {
	
	public Transform DownTransform;
	public GameObject DownTransformVistor;
	public GameObject DownTransformCheck;
	public UILabel fileSize;
	public UILabel fileSize1;
	public UILabel fileSize2;
	public UILabel codeLabel;
	public UILabel versionLabel;
	public GameObject SendParent;
	public GameObject widget0;
	public GameObject cleanTip;
	public GameObject ErrorTip;
	public UILabel errorInfoLabel;
	private string theFolderVaqlue = string.Empty;
	
	// Use this for initialization
	private void Start () {
		SetInfo();
		List<GameObject> newList;
		// nowCheck is tested first, so it takes priority over isVisitor. Each branch enables
		// exactly one of the three bottom layouts.
		if(AllTempData.sInstance.nowCheck){
			newList = new List<GameObject>();
			newList.Add(DownTransform.gameObject);
			newList.Add(DownTransformVistor);
			ToolScript.DisActiveObj(newList);
			ToolScript.ActiveObj(DownTransformCheck);
		}else if(AllTempData.sInstance.isVisitor){
			DownTransformVistor.SetActive(true);
			newList = new List<GameObject>();
			newList.Add(DownTransform.gameObject);
			newList.Add(DownTransformCheck);
			ToolScript.DisActiveObj(newList);
		}else{
			newList = new List<GameObject>();
			newList.Add(DownTransformCheck);
			newList.Add(DownTransformVistor);
			ToolScript.DisActiveObj(newList);
			DownTransform.gameObject.SetActive(true);
		}
		ToolScript.DisActiveObj(cleanTip);
	}
	// Update is called once per frame
	private void Update () {
	
	}
	
	private void OnEnable(){
		CoroutineProvider.sInstance.theBack = new WindowManager.CallBack(GoBack);
	}
	
	public void SetInfo(){
		// The coroutine sets the "calculating" text before its first yield, so the two copies
		// below pick up that placeholder.
		StartCoroutine(SetFolderSize());
		fileSize1.text = fileSize.text;
		fileSize2.text = fileSize.text;
		versionLabel.text = AllTempData.sInstance.version;
		DownTransform.SetPositionY(145);
		ToolScript.DisActiveObj(widget0);
	}
	
	private IEnumerator SetFolderSize(){
		fileSize.text = "计算中...";
		fileSize1.text = fileSize.text;
		fileSize2.text = fileSize.text;
		yield return new WaitForSeconds(2);
		// CheckTheFolderInfo runs when this line is reached and stores the size in
		// theFolderVaqlue. Yielding the returned string only delays the coroutine by a frame.
		yield return CheckTheFolderInfo();
		fileSize.text = theFolderVaqlue;
		fileSize1.text = fileSize.text;
		fileSize2.text = fileSize.text;
	}
	
	private string CheckTheFolderInfo(){
		theFolderVaqlue = ToolScript.CheckFolderSize();
		return theFolderVaqlue;
	}
	
	public void GoBack(){
		WindowManager.sInstance.GoToLastState();
	}

	public void OnValueChange(){
		// Spaces are removed first, so input made only of spaces also leaves SendParent off.
		string tempInfo = codeLabel.text.Replace(" ",string.Empty);
		if(string.IsNullOrEmpty(tempInfo)){
			ToolScript.DisActiveObj(SendParent);
		}else{
			ToolScript.ActiveObj(SendParent);
		}
	}
	
	public void OnClickCleanCode(){
		codeLabel.text = string.Empty;
		// Clears the UIInput's value as well as the label, so the input does not keep the old
		// text.
		codeLabel.transform.parent.GetComponent<UIInput>().value = string.Empty;
	}
	
	public void OnClickSendInviteCode(){
		if(ToolScript.StrIsNotEmpty(codeLabel.text)){
			ToolScript.DisActiveObj(ErrorTip);
			// The code is sent with spaces removed. ErrorTip is cleared first so a new result
			// handler can set it again.
			GetServerDataControler.GDC.SetInvite(this.gameObject,codeLabel.text.Replace(" ",string.Empty),null,null);
		}
	}
	
	public void OnClickSetUserInfo(){
		WindowManager.sInstance.ChangeState(WindowManagerState.WMS_ChangeOwnInfo,true);
	}
	
	public void OnClickClean (){
		ToolScript.ActiveObj(cleanTip);
		ToolScript.CleanImageData(CleanFinosh);
	}
	
	public void CleanFinosh(){
		ToolScript.DisActiveObj(cleanTip);
		// After cleaning, the size is measured at once, without the two-second delay used by
		// SetFolderSize.
		fileSize.text = ToolScript.CheckFolderSize();
		fileSize1.text = fileSize.text;
		fileSize2.text = fileSize.text;
		WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center,TipImageType.cleanSuccess);
	}
	
	public void ChangeUser(){
		// Clears the stored login, user data, back handlers and token, and saves with
		// isdirectLogin set, before logging out and switching to the login state. Old window
		// states are dropped after that switch.
		OtherUserInfoManager.sInstance.tempLoginHistory = null;
		MyUserInfoManager.sInstance.Reset();
		CoroutineProvider.sInstance.theBack = null;
		CoroutineProvider.sInstance.tipBack = null;
		AllTempData.sInstance.token = string.Empty;
		AllTempData.sInstance.isdirectLogin = true;
		AllTempData.sInstance.SaveData();
		AndroidAndIos.sInstance.LogOut();
		WindowManager.sInstance.ChangeState(WindowManagerState.WMS_Login,true);
	//		收回框架
		WindowManager.sInstance.CleanOldState();
	}
	
	public void WriteSomeThingToUs(){
		Application.OpenURL("http://a.app.qq.com/o/simple.jsp?pkgname=com.Brirofen.WOOOH");
	}
	
	public void Logout(){
		Application.Quit();
	}
	
	public void VistorLogin(){
		// Unlike ChangeUser, this keeps the token and user data.
		AllTempData.sInstance.isdirectLogin = true;
		WindowManager.sInstance.ChangeState(WindowManagerState.WMS_Login,true);
	}
	
	public void ShowProtocol(){
		WindowManager.sInstance.ShowTip(TipManagerState.WMS_Protocol, (WindowManager.CallBack)null, null);
	}
	
		
	public void SetInvCodeSuccess(){
		Debug.Log("success");
		WindowManager.sInstance.ShowTip(TipManagerState.WMS_OpenBoxAnimationTip, (WindowManager.CallBack)null, null);
		ToolScript.DisActiveObj(ErrorTip);
	}
	public void SetInvCodeFail(){
		// Each failure handler sets its own message and then shows ErrorTip.
		errorInfoLabel.text = "填写有误，请重新输入。";
		ToolScript.ActiveObj(ErrorTip);
	}
	public void SetInvCodeUsedFail(){
		errorInfoLabel.text = "兑换码已被使用。";
		ToolScript.ActiveObj(ErrorTip);
	}
	public void OwnedPrizeFail(){
		errorInfoLabel.text = "该物品您已经解锁，兑换码依然有效。您可以送给您的朋友或来一场PY交易！";
		ToolScript.ActiveObj(ErrorTip);
	}
	public void NetFail(){
		WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center,TipImageType.error);
	}
	
	
}
