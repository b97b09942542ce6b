using UnityEngine;

// New-version tip (TipManagerState.WMS_VersionTip): shows the server's newVersionInfo; its OK button opens newVersionUrl,
// closes it and calls the caller's callBack.
public class NewVersionWindowController : TipWindowParent
{
	public GameObject okButton;

	public UILabel infoLabel;

	public WindowManager.CallBack callBack;

	private void Start()
	{
		infoLabel.text = AllTempData.sInstance.newVersionInfo;
		CoroutineProvider.sInstance.tipBack = OnClickOk;
		UIEventListener.Get(okButton).onClick = OnClickOkButton;
	}

	private void OnClickOkButton(GameObject go)
	{
		ToolScript.OpenURL(AllTempData.sInstance.newVersionUrl);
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
