/*
 * Shows a lottery window for the crowdfunding entry held by the previous window, and Start asks
 * the server for the remaining draw count through CheckLotteryState. GetPrizeNumberSuccess and
 * GetPrizeNumberFail are the public entry points that build the UI. Nothing in this class calls
 * them; CheckLotteryState is handed this object. On success, RefreshUI creates one scratch item
 * per remaining chance, or a single finished item when none remain. Each item reports back through
 * PrizeOk or PrizeFail, which lower the shared count on tempCrow and pick the message state
 * through SetInfo.
 */
using System.Collections.Generic;
using UnityEngine;

public class PrizeWindowController : TipWindowParent
{
	public UISprite background;

	public UITexture role;

	public UILabel info;

	public UILabel title;

	public GameObject own;

	public GameObject no;

	public UICenterOnChild center;

	public UIGrid itemParent;

	public GameObject itemPrefab;

	private CrowdfundingInfoClass tempCrow;

	private List<GameObject> prizeList = new List<GameObject>();

	private void Start()
	{
		if (WindowManager.sInstance.CurrentState == WindowManagerState.WMS_Crowdfunding)
		{
			// tempCrow is only assigned when the window opens in the crowdfunding state, and every
			// other method reads it, so all of them depend on this branch having run.
			tempCrow = WindowManager.sInstance.lastWindow.GetComponent<CrowdfundingInfoWindowController>().tempCrow;
			GetServerDataControler.GDC.CheckLotteryState(base.gameObject, tempCrow.id, null, null);
		}
		CoroutineProvider.sInstance.tipBack = OnClickClose;
	}

	private void Update()
	{
	}

	private void RefreshUI()
	{
		// With no chances left, one end-state item is made. It is not added to prizeList, so
		// CreatePrizeItemList's cleanup never removes it.
		if (tempCrow.GetPrizeNumber == 0)
		{
			SetInfo(3);
			GameObject gameObject = (GameObject)Object.Instantiate(itemPrefab);
			gameObject.transform.parent = itemParent.transform;
			gameObject.transform.localPosition = Vector3.zero;
			gameObject.transform.localEulerAngles = Vector3.zero;
			gameObject.transform.localScale = Vector3.one;
			gameObject.GetComponent<PrizeItemController>().SetEnd();
		}
		else
		{
			CreatePrizeItemList();
			SetInfo();
		}
	}

	private void RefCount()
	{
		title.text = "您有" + tempCrow.GetPrizeNumber + "抽奖机会";
	}

	/// <summary>
	/// type picks the state: 0 initial, 1 after a miss, 2 after a win, 3 no chances left, 4 count
	/// request failed. Only 0, 3 and 4 resize the background and swap the own and no groups. Cases
	/// 1 and 2 change only the text and the picture, and 4 leaves the title count unchanged.
	/// </summary>
	private void SetInfo(int type = 0)
	{
		switch (type)
		{
		case 0:
			RefCount();
			background.height = 285;
			ToolScript.DisActiveObj(no);
			ToolScript.ActiveObj(own);
			info.text = "来试试手气？";
			role.mainTexture = ToolScript.GetImage("npc_cow_02");
			break;
		case 1:
			RefCount();
			info.text = "真可惜呐……不过还有机会！再接再厉吧！";
			role.mainTexture = ToolScript.GetImage("npc_cow_02");
			break;
		case 2:
			RefCount();
			info.text = "哈哈！中奖啦！运气真不错呐！留意获奖通知吧！点击刮奖区域继续刮奖~";
			role.mainTexture = ToolScript.GetImage("npc_cow_03");
			break;
		case 3:
			RefCount();
			background.height = 285;
			ToolScript.DisActiveObj(no);
			ToolScript.ActiveObj(own);
			info.text = "抽奖次数用完了！下次再来试试手气吧！";
			role.mainTexture = ToolScript.GetImage("npc_cow_04");
			break;
		case 4:
			background.height = 205;
			ToolScript.DisActiveObj(own);
			ToolScript.ActiveObj(no);
			info.text = "机会不是每次都有，下次一定要留心！";
			role.mainTexture = ToolScript.GetImage("npc_cow_01");
			break;
		}
	}

	private void CreatePrizeItemList()
	{
		// Old items are destroyed first so repeated refreshes don't stack them. A count of 3 then
		// yields items named 0, 1 and 2.
		ToolScript.DestoryGameobjectList(prizeList);
		prizeList.Clear();
		int getPrizeNumber = tempCrow.GetPrizeNumber;
		for (int i = 0; i < getPrizeNumber; i++)
		{
			CreatePrizeItem(i);
		}
	}

	private void CreatePrizeItem(int i)
	{
		GameObject gameObject = (GameObject)Object.Instantiate(itemPrefab);
		gameObject.transform.parent = itemParent.transform;
		gameObject.transform.localPosition = Vector3.zero;
		gameObject.transform.localEulerAngles = Vector3.zero;
		gameObject.transform.localScale = Vector3.one;
		gameObject.name = i.ToString();
		gameObject.GetComponent<PrizeItemController>().SetInfo(PrizeOk, PrizeFail, tempCrow.id);
		prizeList.Add(gameObject);
		// Every item starts at the local origin, so the grid has to lay its children out again.
		itemParent.repositionNow = true;
	}

	/// <summary>
	/// Each finished scratch uses up one chance. Reaching zero shows the out-of-chances state
	/// instead of the win message.
	/// </summary>
	public void PrizeOk()
	{
		tempCrow.GetPrizeNumber--;
		if (tempCrow.GetPrizeNumber == 0)
		{
			SetInfo(3);
		}
		else
		{
			SetInfo(2);
		}
	}

	public void PrizeFail()
	{
		// Same bookkeeping as PrizeOk, but a remaining count shows the miss message.
		tempCrow.GetPrizeNumber--;
		if (tempCrow.GetPrizeNumber == 0)
		{
			SetInfo(3);
		}
		else
		{
			SetInfo(1);
		}
	}

	public void GetPrizeNumberSuccess()
	{
		RefreshUI();
	}

	public void GetPrizeNumberFail()
	{
		SetInfo(4);
	}
}
