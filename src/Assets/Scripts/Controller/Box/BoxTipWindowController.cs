/*
 * Shows the task list and progress for opening a box, opens it through the server, and reports one
 * outcome code to the caller. SetInfo stores the callback and fills each item row; the open button
 * is shown only when average progress is complete, and Start separately reads readiness for the
 * click. The server result arrives through OpenBoxSuccess, OpenBoxFail or OpenBoxOvered; success,
 * hide and overed report "0", "1" and "2", and if the window is disabled before any report,
 * OnDisable sends "1".
 */
using UnityEngine;
using System.Collections.Generic;

public class BoxTipWindowController : TipWindowParent
{
	public UISlider theSlider;

	public GameObject openButton;

	public UISprite normalImage;
	
	public UISprite openImage;
	
	public UISprite overImage;

	public GameObject tipObj;
	
	public List<GameObject> itemList=new List<GameObject>();

	WindowManager.CallBackIn callBack;

	/// <summary>
	/// Readiness from BoxOpenManager, read once at Start; a click does nothing unless it is true.
	/// </summary>
	bool isFinish;

	/// <summary>
	/// Blocks repeat open requests until a failure releases it.
	/// </summary>
	bool theBoxLock;
	
	/// <summary>
	/// Set once a code is reported so OnDisable doesn't report again.
	/// </summary>
	bool callBackFinish;

	void Start ()
	{
		isFinish = BoxOpenManager.CheckItemFinish();
	}
	
	void Update ()
	{
	
	}

	void OnDisable()
	{
		if(!callBackFinish&&callBack!=null&&callBack.Target!=null)
		{
			callBack("1");
		}
	}

	public void SetInfo(WindowManager.CallBackIn finish)
	{ 
		callBack=finish;
		float tempValue=0;
		int activeCount=0;
		for(int i=0;i<itemList.Count;i++)
		{
			BoxActiveItemInfoClass info=BoxOpenManager.GetIndedxOfActiveItemInfo(i);
			if(info!=null)
			{
				activeCount++;
			}
			tempValue+=SetItemInfo(itemList[i],info);
		}
		// Progress is averaged over active items only, with at least one as divisor. Example:
		// items at 1 and 0.5 give 0.75; no active items give 0.
		tempValue/=Mathf.Max(activeCount,1);
      
		theSlider.value=tempValue;
		// Exactly 1 needs every active item complete, since each contributes at most 1.
		if(tempValue==1)
		{
			ToolScript.ActiveObj(openButton);
		}
		else
		{
			ToolScript.DisActiveObj(openButton);
		}
		ToolScript.DisActiveObj(tipObj);
		// Sprites are chosen by the shared activity flag; any value other than "1" uses the
		// default sprite.
		switch(AllTempData.sInstance.huod)
		{
		case "1":
			normalImage.spriteName="icon_sdbxsy_kbx";
			openImage.spriteName="icon_sdbxsy_kbx";
			overImage.spriteName="icon_sdbxsy_kbx";
			break;
		default:
			normalImage.spriteName="icon_bx_bxtc";
			openImage.spriteName="icon_bx_bxtc";
			overImage.spriteName="icon_bx_bxtc";
			break;
		}
		normalImage.MakePixelPerfect();
		openImage.MakePixelPerfect();
		overImage.MakePixelPerfect();
	}

	public void OnClickOpenButton()
	{
		if(isFinish&&!theBoxLock)
		{
			theBoxLock=true;
			GetServerDataControler.GDC.GetOpenBoxResult(this.gameObject,null,null);
		}
	}
	
	float SetItemInfo(GameObject go,BoxActiveItemInfoClass info)
	{
		float tempFloat=0f;
		if(info==null)
		{
			ToolScript.DisActiveObj(go);
		}
		else
		{
			ToolScript.ActiveObj(go);
			int tempCount=BoxOpenManager.GetActiveCountInfo(info.id);
			go.transform.FindChild("Label").GetComponent<UILabel>().text=info.info;
			// Complete items hide the count and show the state child, contributing 1; others show
			// count / need, such as 3 / 5, and contribute 0.6.
			if(info.needNumber<=tempCount)
			{
				go.transform.FindChild("stateLabel").GetComponent<UILabel>().text=string.Empty;
				ToolScript.ActiveObj(go.transform.FindChild("stateLabel/state").gameObject);
				tempFloat=1f;
			}
			else
			{
				go.transform.FindChild("stateLabel").GetComponent<UILabel>().text=tempCount.ToString()+" / "+info.needNumber.ToString();
				ToolScript.DisActiveObj(go.transform.FindChild("stateLabel/state").gameObject);
				tempFloat=(float)tempCount/(float)info.needNumber;
			}
		}
		return tempFloat;
	}

	public void OnClickHide()
	{
		if(callBack!=null&&callBack.Target!=null)
		{
			callBack("1");
			callBackFinish=true;
		}
		OnClickClose();
	}

	public void OpenBoxSuccess()
	{
		if(callBack!=null&&callBack.Target!=null)
		{
			AndroidAndIos.sInstance.UmengEventAnyly("3","开首屏热门箱子次数");
			callBack("0");
			callBackFinish=true;
		}
		OnClickClose();
	}

	public void OpenBoxFail()
	{
		ToolScript.ActiveObj(tipObj);
		// Shows the tip and releases the lock so the user can try again.
		theBoxLock=false;
	}

	public void OpenBoxOvered()
	{
		if(callBack!=null&&callBack.Target!=null)
		{
			callBack("2");
			callBackFinish=true;
		}
		OnClickClose();
	}

}
