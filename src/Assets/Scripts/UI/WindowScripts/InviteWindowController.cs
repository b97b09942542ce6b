/*
 * Drives the invite-code panel. OnClickSet strips spaces from the typed code, then either shows
 * the error state locally or sends the code through GetServerDataControler. The public success and
 * failure methods each map to a SetInfo state, which swaps the message, the picture and the error
 * icon. On success the panel returns to the recommend window after two seconds.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class InviteWindowController : MonoBehaviour {
	public GameObject cleanButton;
	public UIInput theInput;
	public UILabel infoLabel;
	public UILabel inviteCodeLabel;
	public GameObject errorIcon;
	public UITexture NPCImg;
	public GameObject button0;
	public GameObject button1;
	
	// Use this for initialization
	void Start () {
		SetInfo();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// The states are 0 for the initial prompt, 1 for an empty or wrong code, and 2 for done, with
	/// the input and buttons hidden. State 3 is a code already used and 4 an item already owned;
	/// any other value changes nothing.
	/// </summary>
	public void SetInfo(int state = 0)
	{
		switch (state)
		{
			case 0:
				infoLabel.text = "有邀请码吗？填写邀请码可以获得咸钱奖励哟~\n忘记了邀请码也没关系，\n之后可以在设置界面补填。";
				ToolScript.DisActiveObj(errorIcon);
				NPCImg.mainTexture = ToolScript.GetImage("kphm_zy_1");
				Extend.SetPrefectPixel(NPCImg);
				break;
			case 1:
				infoLabel.text = "啧啧~错了错了，不是这个！\n重填试试吧。";
				NPCImg.mainTexture = ToolScript.GetImage("kphm_zy_3");
				Extend.SetPrefectPixel(NPCImg);
				ToolScript.ActiveObj(errorIcon);
				break;
			case 2:
				infoLabel.text = "填码完成！\n祝您玩的愉♂快~";
				List<GameObject> l = new List<GameObject>(){errorIcon,theInput.gameObject,button0,button1,cleanButton};
				ToolScript.DisActiveObj(l);
				NPCImg.mainTexture = ToolScript.GetImage("kphm_zy_2");
				Extend.SetPrefectPixel(NPCImg);
				break;
			case 3:
				infoLabel.text = "兑换码已被使用。";
				NPCImg.mainTexture = ToolScript.GetImage("kphm_zy_3");
				Extend.SetPrefectPixel(NPCImg);
				ToolScript.ActiveObj(errorIcon);
				break;
			case 4:
				infoLabel.text = "该物品您已经解锁，兑换码依然有效。您可以送给您的朋友或来一场PY交易！";
				NPCImg.mainTexture = ToolScript.GetImage("kphm_zy_3");
				Extend.SetPrefectPixel(NPCImg);
				ToolScript.ActiveObj(errorIcon);
				break;
		}
	}
	
	public void OnClickCancel()
	{
		WindowManager.sInstance.ChangeState(WindowManagerState.WMS_Recommend);
	}
	
	public void OnClickSet()
	{
		// Spaces are removed anywhere in the text. An empty result shows state 1 without
		// contacting the server.
		string temp1 = inviteCodeLabel.text.Replace(" ","");
		if(string.IsNullOrEmpty(temp1))
		{
			SetInfo(1);
			return;
		}
		GetServerDataControler.GDC.SetInvite(gameObject,temp1);
	}
	
	public void SetInvCodeSuccess()
	{
		SetInfo(2);
		// Repeated success calls schedule only one return.
		if(!IsInvoking("OnClickCancel"))
		{
			Invoke("OnClickCancel",2);
		}
	}
	
	public void SetInvCodeFail()
	{
		SetInfo(1);
	}
	public void SetInvCodeUsedFail()
	{
		SetInfo(3);
	}
	public void OwnedPrizeFail()
	{
		SetInfo(4);
	}
	public void NetFail()
	{
		WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center,TipImageType.error);
	}
	
	public void SetButton()
	{
		// The clear button shows only while the code has characters other than spaces.
		string temp = inviteCodeLabel.text.Replace(" ","");
		if(!string.IsNullOrEmpty(temp))
		{		
			ToolScript.ActiveObj(cleanButton);
		}
		else
		{
			ToolScript.DisActiveObj(cleanButton);
		}
	}
	
	public void OnClickClean()
	{
		inviteCodeLabel.text = string.Empty;
		theInput.value = string.Empty;
		SetButton();
	}
}
