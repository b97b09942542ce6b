using UnityEngine;

// Guide tip (GuideWindow, GuideWindowCheck): shows the guide of the current window (GuideManager.GetGuide) page by page; a tap turns the page.
public class GuideWindowController : TipWindowParent
{
	public UILabel nameLabel;
	public UILabel textLabel;
	public UITexture npc;
	public UITexture mask;
	public GameObject nextButton;

	// 遮罩底图: the caller's picture shown under the guide
	[HideInInspector]
	public UITexture background;

	// the end-of-reading guide (GuideManager.CheckGuid(true)) rather than the window's guide
	[HideInInspector]
	public bool isReadEnd = false;

	private Guidinfo guide;
	private int pageIndex;

	private void Start()
	{
		CoroutineProvider.sInstance.tipBack = EndGuide;
		UIEventListener.Get(nextButton).onClick = OnClickNext;
	}

	public void ShowNormalInfo()
	{
		if (background != null && mask != null)
		{
			mask.mainTexture = background.mainTexture;
		}
		ShowGuide(GuideManager.GetGuide());
	}

	public void ShowEndInfo()
	{
		ShowGuide(GuideManager.GetGuide(true));
	}

	private void ShowGuide(Guidinfo info)
	{
		guide = info;
		pageIndex = 0;
		if (guide == null || guide.TextList.Count == 0)
		{
			EndGuide();
			return;
		}
		ShowPage();
	}

	private void ShowPage()
	{
		GuidText page = guide.TextList[pageIndex];
		nameLabel.text = page.name;
		textLabel.text = page.Text;
		if (page.iconList.Count > 0)
		{
			npc.mainTexture = ToolScript.GetImage(page.iconList[0]);
		}
		// location "1": the speaker stands on the right; mirrorState "1": the picture is flipped
		Vector3 position = npc.transform.localPosition;
		position.x = Mathf.Abs(position.x) * (page.location == "1" ? 1f : -1f);
		npc.transform.localPosition = position;
		Vector3 scale = npc.transform.localScale;
		scale.x = Mathf.Abs(scale.x) * (page.mirrorState == "1" ? -1f : 1f);
		npc.transform.localScale = scale;
		if (!string.IsNullOrEmpty(page.BackGroundImage) && mask != null)
		{
			mask.mainTexture = ToolScript.GetImage(page.BackGroundImage);
		}
	}

	private void OnClickNext(GameObject go)
	{
		pageIndex++;
		if (guide != null && pageIndex < guide.TextList.Count)
		{
			ShowPage();
		}
		else
		{
			EndGuide();
		}
	}

	private void EndGuide()
	{
		GuideManager.SetGuidState(isReadEnd);
		OnClickClose();
	}
}
