using UnityEngine;

// Protocol tip whose title and text come from its caller (TipManagerState.WMS_NormalProtocolTip).
public class NormalProtocolWindowController : TipWindowParent
{
	public UILabel titleLabel;
	public UILabel infoLabel;
	public GameObject closeButton;

	private void Start()
	{
		CoroutineProvider.sInstance.tipBack = OnClickClose;
		UIEventListener.Get(closeButton).onClick = OnClickCloseButton;
	}

	public void SetInfo(string title, string info)
	{
		titleLabel.text = title;
		infoLabel.text = info;
	}

	private void OnClickCloseButton(GameObject go)
	{
		OnClickClose();
	}
}
