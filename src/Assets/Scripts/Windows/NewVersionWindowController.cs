using UnityEngine;

// New-version tip (TipManagerState.WMS_VersionTip): its OK button closes it and calls the caller's callBack.
public class NewVersionWindowController : TipWindowParent
{
	public GameObject okButton;

	public WindowManager.CallBack callBack;

	private void Start()
	{
		CoroutineProvider.sInstance.tipBack = OnClickOk;
		UIEventListener.Get(okButton).onClick = OnClickOkButton;
	}

	private void OnClickOkButton(GameObject go)
	{
		OnClickOk();
	}

	public void OnClickOk()
	{
		WindowManager.CallBack finish = callBack;
		callBack = null;
		OnClickClose();
		if (finish != null)
		{
			finish();
		}
	}
}
