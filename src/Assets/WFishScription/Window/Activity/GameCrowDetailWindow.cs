/*
 * Shows the detail of one crowdfunding entry taken from GameBaseManager.nowShowCrow: funding
 * progress, supporter count, end time, the user's own stake and one join item per privilege level.
 * Start fills the view once, and SetGameCrowDetailInfo rebuilds it from scratch each time.
 * Clicking an item's button stores it in CurrentBtn and opens the EnterJoin confirm panel.
 * Confirming either sends a join request or sends the user to the shop when their money is short.
 * The server-side callbacks on this object close the panel, show a tip and, after a successful
 * join, fetch the entry again so the view is rebuilt.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class GameCrowDetailWindowController : MonoBehaviour {
	
	/// <summary>
	/// Set only in Start; when nowShowCrow is null, Start returns early and nothing is filled or
	/// wired.
	/// </summary>
	private GameCrowBaseInfoClass mInfo;
	
	public UILabel LabelTitle;
	public UILabel AddCoinNumInfo;
	public UILabel  	SuppoterNum;
	public UILabel 	EndTime;
	public UILabel 	MyAddCoinNum;
	
	public UISlider SupportProgress;
	public UILabel SliderNunLabel;
	public UIGrid mGrid;
	
	public GameObject BtnAddCoin;
	
	public GameObject GameCrowDetail;
	public UITable mtable;
	public UIScrollView mView;
	
	public GameObject EnterJoin;
	
	private float currentProgrem;
	
	/// <summary>
	/// Join item whose button was clicked last. OnClickConfirmJoin and GetInfoSuccess read its
	/// GameCrowJoinItem, so OnClickAddCoin must have run before either of them.
	/// </summary>
	private GameObject CurrentBtn;
	
	/// <summary>
	/// Holds the items created by SetprivilegeItem, so each rebuild can destroy the previous set
	/// instead of stacking new items on top of it.
	/// </summary>
	private List<GameObject> ListObjPrivilegeItems = new List<GameObject>();

	void Start () {
		if(GameBaseManager.nowShowCrow != null)
		{
			mInfo = GameBaseManager.nowShowCrow;
		}
		else
		{
			return;
		}
		
		SetGameCrowDetailInfo();
		// The confirm panel starts hidden and opens only through OnClickAddCoin.
		EnterJoin.SetActive(false);
	}
	
	
	
	public void SetGameCrowDetailInfo()
	{
		
		// Tear down the old level items before recreating them, because this method runs again
		// after every refetch.
		ToolScript.DestoryGameobjectList(ListObjPrivilegeItems);
		ListObjPrivilegeItems.Clear();
		
		
		LabelTitle.text = "参与支持" + mInfo.title + "的故事";
		CoroutineProvider.sInstance.theBack = GoBack;
		
		// Guards against division by zero: a maximum of 0 leaves the slider and the percentage
		// label as they were. int.Parse throws on non-numeric counts.
		if(int.Parse(mInfo.CrowMaxNumber) != 0)
		{
			SupportProgress.value = (float)(int.Parse(mInfo.CrowNowNumber)) / (float)(int.Parse(mInfo.CrowMaxNumber));
// For example, 30 raised of 120 gives a slider value of 0.25 and the label "25%".
SliderNunLabel.text = Mathf.RoundToInt(((float)(int.Parse(mInfo.CrowNowNumber)) / (float)(int.Parse(mInfo.CrowMaxNumber))*100.0f)) +"%";
		}
		
		AddCoinNumInfo.text = mInfo.CrowNowNumber +"/" + mInfo.CrowMaxNumber;
		
		SuppoterNum.text = "当前支持人数" + mInfo.joinNumber + "人";
		
		// Appends the deadline suffix only when the text lacks it, so it never appears twice.
		if(mInfo.endTime.Contains("截止"))
		{
			EndTime.text =   mInfo.endTime;
		}
		else
		{
			EndTime.text =  mInfo.endTime + "截止";
		}
		
		MyAddCoinNum.text = "我已投入" + mInfo.iJoinNumber + "咸钱参与众筹";
		
		for(int i = 0; i < mInfo.preLvList.Count; i++)
		{
			SetprivilegeItem(mInfo.preLvList[i],i);
		}
		
		// The panel grows by 210 per level; with 3 levels the height is 370 + 630 = 1000.
		GameCrowDetail.GetComponent<UIWidget>().height = 370 + 210 * mInfo.preLvList.Count;
		
		// Both layouts are repositioned after the items are added, so the new children are laid
		// out.
		mtable.Reposition();
		mGrid.Reposition();
	}
	
	public void OnClickAddCoin(GameObject go)
	{
		CurrentBtn = go;
		EnterJoin.SetActive(true);
	}
	
	public void OnClickConfirmJoin()
	{
		// The join request, carrying the entry id, the level id and the amount, is sent only when
		// the balance covers that level's num.
		if(MyUserInfoManager.sInstance.moneyNumber >= int.Parse(CurrentBtn.GetComponent<GameCrowJoinItem>().prelvinfo.num))
		{
			GetServerDataControler.GDC.JoinGameCrow(gameObject,CurrentBtn.GetComponent<GameCrowJoinItem>().minfo.id,
			CurrentBtn.GetComponent<GameCrowJoinItem>().prelvinfo.id,CurrentBtn.GetComponent<GameCrowJoinItem>().prelvinfo.num);
		}
		else
		{
			// When the balance is short, the user gets the shop (or the visitor prompt) and the
			// confirm panel closes.
			OnClickStore();
			
			EnterJoin.SetActive(false);
		}
	}
	
	public void OnClickCancelJoin()
	{
		EnterJoin.SetActive(false);
	}
	
	public void JoinSuccess()
	{
		EnterJoin.SetActive(false);
		WindowManager.sInstance.ShowTip(TipManagerState.WMS_Default,new List<string>(){"加入特权成功"});		
		// Refetches the entry; GetInfoSuccess then rebuilds the view.
		GetServerDataControler.GDC.GetGameCrowInfo(gameObject,GameBaseManager.nowShowCrow.id);
	}
	
	public void GetInfoSuccess()
	{
		CurrentBtn.GetComponent<GameCrowJoinItem>().minfo = GameBaseManager.nowShowCrow;
		SetGameCrowDetailInfo();
	}
	
	public void JoinFail()
	{
		EnterJoin.SetActive(false);
		WindowManager.sInstance.ShowTip(TipManagerState.WMS_Default,new List<string>(){"加入特权失败"});
	}
	
	public void CrowOver()
	{
		EnterJoin.SetActive(false);
		WindowManager.sInstance.ShowTip(TipManagerState.WMS_Default,new List<string>(){"活动已经结束"});
	}
	
	public void OnClickStore ()
	{
		// Visitors get a login prompt instead of the shop.
		if(AllTempData.sInstance.isVisitor)
		{
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_VistorLogin);
		}
		else
		{
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_ShopFromNormal,BuyFinishCallback);
		}
	}
	
	public void BuyFinishCallback()
	{
		
	}
	
	public void SetprivilegeItem(GameCrowBaseInfoClass.preLvInfo itemInfo,int index)
	{
		GameObject obj = Instantiate(BtnAddCoin) as GameObject;
		
		obj.transform.parent = mGrid.transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		obj.SetActive(true);
		
		obj.GetComponent<GameCrowJoinItem>().SetJoinItemInfo(itemInfo,mInfo,gameObject,index);
		
		// UIEventListener passes the clicked button's GameObject to OnClickAddCoin, which stores
		// it as CurrentBtn.
		UIEventListener.Get(obj.GetComponent<GameCrowJoinItem>().BtnAddCoin.gameObject).onClick = OnClickAddCoin;
		
		ListObjPrivilegeItems.Add(obj);
	}
	
	public void OnClickShare()
	{
		// Opens the share tip tagged "gc" with this entry's id; ShareSuccessForThree receives the
		// chosen platform.
		WindowManager.sInstance.ShowTip(TipManagerState.WMS_Share,new List<string>(){"gc",mInfo.id,string.Empty,string.Empty,string.Empty},ShareSuccessForThree);
	}
	
	
	public void ShareSuccessForThree(string plat)
	{
		// An empty platform means nothing is reported to the server.
		if(!string.IsNullOrEmpty(plat))
		{
			GetServerDataControler.GDC.Share(gameObject,"b",plat,mInfo.id,string.Empty);
		}
	}
	
	
	
	public void OnClickGoTop()
	{
		mView.ResetPosition();
	}
	
	public void GoBack()
	{
		WindowManager.sInstance.GoToLastState();
	}

}
